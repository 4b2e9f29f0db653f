/*
 * Builds SQL text fragments by hand: quoted and escaped string literals, null-aware comparison
 * operators, and date and number literals.
 */
using System;

namespace BelveTro.Common
{
    public class SQLFormatter
    {
        /// <summary>
        /// Pairs with FormatStringNull: for null or "" the two give " Is " and "Null", otherwise
        /// "=" and a quoted literal, so a column followed by both reads as col Is Null or col="x".
        /// </summary>
        public static string FormatEqNull(string String)
        {
            if (String == null)
            {
                return $" Is ";
            }
            else if (String.Length == 0)
            {
                return $" Is ";
            }
            else
            {
                return "=";
            }
        }


        public static string FormatString(string String)
        {
            // Embedded double quotes are doubled, so a"b becomes "a""b".
            return "\"" + String.Replace("\"", "\"\"") + "\"";
        }


        public static string FormatString2(string String)
        {
            // Same escaping with single quotes, so it's becomes 'it''s'.
            return "'" + String.Replace("'", "''") + "'";
        }


        public static string FormatStringNull(string String)
        {
            if (String == null)
            {
                return "Null";
            }
            else if (String.Length == 0)
            {
                return "Null";
            }
            else
            {
                return "\"" + String.Replace("\"", "\"\"") + "\"";
            }
        }

        public static string FormatDateTime(DateTime dt)
        {
            // #-delimited literal in month/day/year order; the parts are not zero-padded, so
            // 9:05:03 becomes 9:5:3.
            return "#" + dt.Month.ToString() + "/" + dt.Day.ToString() + "/" + dt.Year.ToString() + " " + dt.Hour.ToString() + ":" + dt.Minute.ToString() + ":" + dt.Second.ToString() + "#";
        }

        public static string FormatDateTimeSQL(DateTime dt)
        {
            // Year-month-day in single quotes, with the same unpadded parts.
            return "'" + dt.Year.ToString() + "-" + dt.Month.ToString() + "-" + dt.Day.ToString() + " " + dt.Hour.ToString() + ":" + dt.Minute.ToString() + ":" + dt.Second.ToString() + "'";
        }

        public static string FormatDouble(double val)
        {
            // Converts with the current culture and then turns a comma decimal separator into a
            // dot, so 3,5 becomes 3.5.
            return val.ToString().Replace(',', '.');
        }

        public static string FormatDate(DateTime dt)
        {
            return "'" + dt.Year.ToString() + "-" + dt.Month.ToString() + "-" + dt.Day.ToString() + "'";
        }
    }
}
