/*
 * Writes a batch of analysis results to one CSV file: a fixed 16-column header, then one row per
 * result in the same column order. The text is built in memory and written as UTF-8, after
 * creating the target folder if needed. Only the basic, fade and spectral-energy fields are
 * exported.
 */
using System;
using System.IO;
using System.Text;
using System.Globalization;
using System.Collections.Generic;
using BrimeTra.Analysis.Results;

namespace BrimeTra.Analysis.Storage
{
    public class CsvResultStorage
    {
        public void Save(string path, IEnumerable<AudioAnalysisResult> results)
        {
            if (path == null) throw new ArgumentNullException("path");
            if (results == null) throw new ArgumentNullException("results");

            var sb = new StringBuilder();
            sb.AppendLine(
                "FilePath,SampleRate,Channels,TotalDuration,OverallRms,PeakSample," +
                "EffectiveDuration,FadeInDuration,FadeOutDuration,BrightnessIndex,WarmthIndex,LowEnergy,MidEnergy,HighEnergy,Success,ErrorMessage");

            // Floating values use the invariant culture, so the decimal separator is always a dot
            // and cannot clash with the commas. The two free-text columns are quoted.
            foreach (var r in results)
            {
                sb.AppendLine(
                    "\"" + Escape(r.FilePath) + "\"," +
                    string.Format("{0},", r.SampleRate) +
                    string.Format("{0},", r.Channels) +
                    r.TotalDuration.ToString(CultureInfo.InvariantCulture) + "," +
                    r.OverallRms.ToString(CultureInfo.InvariantCulture) + "," +
                    r.PeakSample.ToString(CultureInfo.InvariantCulture) + "," +
                    r.EffectiveDuration.ToString(CultureInfo.InvariantCulture) + "," +
                    r.FadeInDuration.ToString(CultureInfo.InvariantCulture) + "," +
                    r.FadeOutDuration.ToString(CultureInfo.InvariantCulture) + "," +
                    string.Format("{0},", r.BrightnessIndex) +
                    string.Format("{0},", r.WarmthIndex) +
                    r.LowEnergy.ToString(CultureInfo.InvariantCulture) + "," +
                    r.MidEnergy.ToString(CultureInfo.InvariantCulture) + "," +
                    r.HighEnergy.ToString(CultureInfo.InvariantCulture) + "," +
                    string.Format("{0},", r.Success) +
                    "\"" + Escape(r.ErrorMessage) + "\"");
            }

            // A bare file name has no directory part, so no folder is created. An existing file is
            // overwritten.
            string directory = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // .NET 4.8: File.WriteAllText(path, content, Encoding)
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
        }

        /// <summary>
        /// CSV quoting doubles inner quotes, so say "hi" becomes say ""hi"". A null or empty value
        /// becomes an empty string, so a null error message is written as an empty quoted field.
        /// </summary>
        private static string Escape(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            return value.Replace("\"", "\"\"");
        }
    }
}
