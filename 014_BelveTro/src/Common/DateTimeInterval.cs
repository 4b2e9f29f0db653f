/*
 * Holds a from/to pair of date-times, giving the interval's length and testing whether two
 * intervals overlap.
 */
using System;

namespace BelveTro.Common
{
	public class DateTimeInterval
	{
		private DateTime from;
		private DateTime to;

		public DateTimeInterval(DateTime From, DateTime To)
		{
			from = From;
			to = To;
		}
        public TimeSpan Duration
        {
            get
            {
                return to - from;
            }
        }
		public static bool Overlaps(DateTimeInterval First, DateTimeInterval Second)
		{
			// The bounds are inclusive, so intervals that only touch, where one ends exactly when
			// the other starts, count as overlapping.
			if (First.from > Second.to || Second.from > First.to)
			{
				return false;
			}
			return true;
		}
	}
}
