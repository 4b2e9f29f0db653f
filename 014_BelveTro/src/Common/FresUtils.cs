/*
 * Pulls values out of text lines of key=value form with case-insensitive regular expressions, and
 * lowercases all captured text.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace BelveTro.Common
{
    public class FresUtils
    {
        public static void GetValueFromKey(string line, string key, ref string valueString)
        {
            // The key goes into the pattern as-is, and the line must start with optional
            // whitespace and ';'. The \b after '=' requires the value to begin with a word
            // character. On no match valueString keeps what the caller passed in, which is why it
            // is a ref parameter.
            Regex regex = new Regex(@"^\s*;\s*\b" + key + @"=\b(?<value>.*)", RegexOptions.IgnoreCase);
            Match match = regex.Match(line);
            if (match.Success == true)
            {
                valueString = match.Result("${value}").ToLower();
            }
        }

        public static string GetBitmapPathFromKey(string line, string key)
        {
            // Unanchored, so key=bitmap("...") may appear anywhere in the line; the greedy capture
            // runs to the last ") on it.
            Regex regex = new Regex(@"\s*\b" + key + @"=\b\s*\bbitmap\(""\b(?<value>.*)""\).*", RegexOptions.IgnoreCase);
            Match match = regex.Match(line);
            if (match.Success == true)
            {
                return match.Result("${value}").ToLower();
            }
            return null;
        }

        public static string FindBitmapFromKey(string[] fresLines, string key)
        {
            // The first matching line is found here and then matched a second time to extract the
            // path.
            string strLineBitmapTest = fresLines.FirstOrDefault(l => GetBitmapPathFromKey(l, key) != null);
            if (strLineBitmapTest != null)
            {
                return GetBitmapPathFromKey(strLineBitmapTest, key);
            }
            return null;
        }


    }
}
