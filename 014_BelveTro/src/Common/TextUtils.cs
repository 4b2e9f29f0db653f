/*
 * Shifts characters reversibly: TextSjebator adds 7 to each UTF-16 code unit and TextDeSjebator
 * subtracts 7, so 'A' becomes 'H' and then 'A' again.
 */
using System.Text;

namespace BelveTro.Common
{
    public static class TextUtils
    {
        public static string TextSjebator(string originalText)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char znak in originalText)
            {
                char izmijenjeniZnak = (char)(znak + 7);

                sb.Append(izmijenjeniZnak);
            }

            return sb.ToString();
        }

        public static string TextDeSjebator(string originalText)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char znak in originalText)
            {
                char izmijenjeniZnak = (char)(znak - 7);

                sb.Append(izmijenjeniZnak);
            }

            return sb.ToString();
        }
    }
}
