/*
 * Appends lines stamped with the current time to the file named by the static LogPath; while
 * LogPath is null, every write is skipped.
 */
using System;
using System.IO;

namespace BelveTro.Common
{
	public class DebugLogWriterClass
	{
		public DebugLogWriterClass()
		{
		}

		public static string LogPath;

		public static void WriteDebugLog(string Text)
		{
			if (LogPath != null)
			{
				// The file is opened and closed for each line, and is created on the first write.
				StreamWriter sw = File.AppendText(LogPath);
				sw.WriteLine(DateTime.Now.ToString() + ": " + Text);
				sw.Close();
			}
		}

	}
}
