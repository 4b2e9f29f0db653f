/*
 * Between returns the text after the first Start and before the last End, so "(1,2)" yields "1,2".
 */
using System;

namespace RenreTra
{
    public static class StringUtils
    {
        public static string Between(this string InString, string Start, string End)
        {
            return InString.Substring(InString.IndexOf(Start) + Start.Length, InString.LastIndexOf(End) - InString.IndexOf(Start) - Start.Length);
        }
    }
}
