/*
 * Tests whether a date lies in an inclusive range; a null bound leaves that side open, and a null
 * date is never in range.
 */
using System;

namespace BelveTro.Common
{
    public static class Extensions
    {
        public static bool Between(this DateTime? date, DateTime? from, DateTime? to)
        {
            return (date >= (from ?? DateTime.MinValue)) && (date <= (to ?? DateTime.MaxValue));
        }
    }
}
