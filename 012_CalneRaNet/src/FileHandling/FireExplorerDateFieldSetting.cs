/*
 * Maps a setting string to a date field: "Modified" in any letter case gives Modified, and
 * anything else, including null, gives Created.
 */
using System;

namespace CalneRaNet.FileHandling
{
    public static class FireExplorerDateFieldSetting
    {
        public static FireExplorerDateField Parse(string value)
        {
            if (string.Equals(value, "Modified", StringComparison.OrdinalIgnoreCase))
            {
                return FireExplorerDateField.Modified;
            }

            return FireExplorerDateField.Created;
        }
    }
}
