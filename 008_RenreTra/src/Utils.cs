/*
 * SafeParse converts text to a value type through its TypeDescriptor converter, and returns
 * default, such as 0, when the converter rejects the text.
 */
using System.ComponentModel;

namespace RenreTra
{
    public class Utils
    {
        internal static T SafeParse<T>(string value) where T : struct
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
            if (converter.IsValid(value))
            {
                return (T)converter.ConvertFromString(value);
            }
            return default(T);
        }
    }
}
