/*
 * Static conversions between durations and display strings in several layouts: m:ss.mmm, h:mm:ss,
 * mm:ss, and hh:mm:ss.ff, whose last field counts 40 ms units. The int overloads differ in unit:
 * some take milliseconds and others seconds, as each method notes.
 */
using System;

namespace BelveTro.Common
{
	/// <summary>
	/// Summary description for Formatter.
	/// </summary>
	public class Formatter
	{
		public Formatter()
		{
		}

		/// <summary>
		/// Parses m:ss.mmm into seconds; "1:02.500" gives 60 + 2 + 0.5 = 62.5. Input with fewer
		/// than three parts throws.
		/// </summary>
		public static float UnformatDuration(string formatted)
		{
			string[] parts = formatted.Split(new char[] { ':', '.' });
			return float.Parse(parts[0]) * 60.0f + float.Parse(parts[1]) + float.Parse(parts[2]) / 1000.0f;
		}

		/// <summary>
		/// Converts seconds to m:ss.mmm; 62.5 gives "1:02.500".
		/// </summary>
		public static string FormatDuration(float duration)
		{
			return string.Format("{0:d}:{1:d2}.{2:d3}",
				(int)(duration / 60.0f), (int)duration % 60,
          (int)(duration * 1000) % 1000);
		}

		/// <summary>
		/// Gives milliseconds from m:ss.mmm or m:ss: "1:02.500" gives 62500 and "1:02" gives 62000.
		/// Any other number of parts gives 0.
		/// </summary>
		public static int UnformatDurationAsInt(string formatted)
		{
			string[] parts = formatted.Split(new char[] { ':', '.' });
			if (parts.Length == 3)
			{
				return int.Parse(parts[0]) * 60 * 1000 + int.Parse(parts[1]) * 1000 + int.Parse(parts[2]);
			}
			else if (parts.Length == 2)
			{
				return int.Parse(parts[0]) * 60 * 1000 + int.Parse(parts[1]) * 1000;
			}
			return 0;
		}

		/// <summary>
		/// Gives milliseconds from h:mm:ss; "1:00:05" gives 3605000.
		/// </summary>
		public static int UnformatDurationHHMMSSAsInt(string formatted)
		{
			string[] parts = formatted.Split(new char[] { ':' });
			return int.Parse(parts[0]) * 60 * 60 * 1000 + int.Parse(parts[1]) * 60 * 1000 + int.Parse(parts[2]) * 1000;
		}

		/// <summary>
		/// Converts milliseconds to m:ss.mmm; 62500 gives "1:02.500".
		/// </summary>
		public static string FormatDuration(int duration)
		{
			return string.Format("{0:d}:{1:d2}.{2:d3}",
				duration / 60000, (duration / 1000) % 60, duration % 1000);
		}

		/// <summary>
		/// Takes seconds and gives h:mm:ss; 3725 gives "1:02:05".
		/// </summary>
		public static string FormatDurationHHMM(int duration)
		{
			return string.Format("{0:d}:{1:d2}:{2:d2}",
				duration / 3600, (duration / 60) % 60, duration % 60);
		}

		/// <summary>
		/// Uses only the Hours and Minutes components, so whole days are dropped: 1 day 2 h 5 min
		/// gives "2:05".
		/// </summary>
		public static string FormatDurationHHMM(TimeSpan duration)
		{
			return string.Format("{0:d}:{1:d2}", duration.Hours, duration.Minutes);
		}

		/// <summary>
		/// Converts seconds to mm:ss without wrapping the minutes, so 3725 gives "62:05".
		/// </summary>
		public static string FormatDurationMMSS(int DurationSeconds)
		{
			return string.Format("{0:d2}:{1:d2}", DurationSeconds / 60, DurationSeconds % 60);
		}

		/// <summary>
		/// Goes through TimeSpan, so the minutes wrap at 60: 3725000 ms gives "02:05".
		/// </summary>
		public static string FormatDurationMMSSFromMs(int DurationMiliseconds)
		{
			TimeSpan ts = new TimeSpan(0, 0, 0, 0, DurationMiliseconds);
			return string.Format("{0:d2}:{1:d2}", ts.Minutes, ts.Seconds);
		}

		/// <summary>
		/// Converts milliseconds to hh:mm:ss.ff, where ff counts 40 ms units (25 per second);
		/// 3725520 gives "01:02:05.13".
		/// </summary>
		public static string TimeFormater(int Miliseconds)
		{
			return string.Format("{0:d2}:{1:d2}:{2:d2}.{3:d2}",
				Miliseconds / 3600000,
				(Miliseconds % 3600000) / 60000,
				(Miliseconds / 1000) % 60,
				(Miliseconds % 1000 / 40));
		}

		/// <summary>
		/// Reverses the int overload: each part is padded to two digits, which leaves its value
		/// unchanged, then the result is hh*3600000 + mm*60000 + ss*1000 + ff*40. "01:02:05.13"
		/// gives 3725520. The input needs four parts separated by ':' or '.'.
		/// </summary>
		public static int TimeFormater(string Time) //00:00:00:00
		{
			int partCount = 0;
			char delimiter1 = char.Parse(":"), delimiter2 = char.Parse("."); 
			char[] delimiter = { delimiter1, delimiter2 };
			string[] timePart;

			timePart = Time.Split(delimiter);
			foreach (string part in timePart)
			{
				timePart[partCount] = part.PadLeft(2, char.Parse("0"));
				partCount++;
			}
			return int.Parse(timePart[0]) * 3600000 + int.Parse(timePart[1]) * 60000 + int.Parse(timePart[2]) * 1000 + int.Parse(timePart[3])*40;
		}
		/// <summary>
		/// Normalizes the same four-part input to hh:mm:ss.ff with two-digit parts; "1:2:5:13"
		/// gives "01:02:05.13".
		/// </summary>
		public static string TimeReFormater(string Time) //00:00:00:00
		{
			int partCount = 0;
			char delimiter1 = char.Parse(":"), delimiter2 = char.Parse(".");
			char[] delimiter = { delimiter1, delimiter2 };
			string[] timePart;

			timePart = Time.Split(delimiter);
			foreach (string part in timePart)
			{
				timePart[partCount] = part.PadLeft(2, char.Parse("0"));
				partCount++;
			}
			return timePart[0] + ":" + timePart[1] + ":" + timePart[2] + "." + timePart[3];
		}

		/// <summary>
		/// Converts milliseconds to ss.mmm without wrapping the seconds, so 62500 gives "62.500".
		/// </summary>
		public static string FormatSpotDuration(int duration)
		{
			return string.Format("{0:d2}.{1:d3}", duration / 1000, duration % 1000);
		}

		public static string FormatNumberToString(long Number)
		{
			return NumberToWords.CroatianFromNumber(Number);
		}
	}
}
