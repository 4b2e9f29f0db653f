/*
 * Runs a two-pass decoding latency benchmark over the video files in one directory, and writes one
 * CSV row per file and pass plus a Markdown summary next to the CSV. Run gathers and sorts the
 * files, then runs pass 1 and pass 2 for each file back to back. Each pass first times the
 * streaming decoder in MeasureStreamingPass, then times the whole-file open in MeasureWholeFile,
 * and both fill the same Row. Each row is written and flushed to the CSV as soon as it is filled
 * and is also kept in memory; WriteSummary later reduces that list per pass into medians,
 * percentiles, slowest files and failures. Fields left at -1 mean not measured: they print as
 * blank CSV cells and are skipped by the summary statistics.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using AudioEngineNet;
using NLog;

namespace CalneRaNet
{
    /// <summary>
    /// Batch benchmark audio dekodiranja — .NET strana (AudioEngineNet).
    ///
    /// B1 = FfmpegStreamingDecoder:
    ///   1. Open() — mjeri se openMs
    ///   2. GetFormat() — sample rate / channels; GetInfo() — duzina iz containera
    ///   3. prvi Read() odmah nakon Open() — firstReadMs
    ///   4. Seek na 50% (ili 30 s fallback ako container trajanje nije poznato / nije smisleno)
    ///   5. Read() dok se ne dekodira sustainSec sekundi sadrzaja, mjere se pojedinacni read-ovi
    ///
    /// B2 = FfmpegDecodedFile.Open() — whole-file decode, mjeri se wholeFileOpenMs.
    ///
    /// Rezultati idu u CSV (red po fileu i prolazu) i u .md sazetak po prolazu.
    /// </summary>
    internal static class AudioLatencyBatch
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Matched against the lowercased extension in Run, so ".MP4" also counts; files with any
        /// other extension are ignored.
        /// </summary>
        private static readonly string[] VideoExtensions = { ".mp4", ".mov", ".mpg", ".mpeg", ".vob", ".avi" };

        /// <summary>
        /// Bytes requested per Read call. It also sets the stall threshold, because one chunk of
        /// decoded output covers ChunkBytes / AvgBytesPerSec seconds of audio.
        /// </summary>
        private const int ChunkBytes = 8192;

        /// <summary>
        /// Each file is measured this many times in a row; the summary labels pass 1 as the cold
        /// candidate and every later pass as warm.
        /// </summary>
        private const int Passes = 2;

        /// <summary>
        /// Seek target as a fraction of the container duration, before it is clamped so the sustain
        /// window fits inside the file.
        /// </summary>
        private const double SeekPct = 0.5;

        /// <summary>
        /// Seek position used when the container duration is zero, negative or above
        /// MaxSaneDurationSec.
        /// </summary>
        private const double SeekFallbackSec = 30.0;

        /// <summary>
        /// 86400 s is 24 hours; a longer container duration is treated as not meaningful and the
        /// seek falls back to SeekFallbackSec.
        /// </summary>
        private const double MaxSaneDurationSec = 86400.0;

        /// <summary>
        /// Used by Run whenever the caller passes a sustain of zero or less.
        /// </summary>
        private const int DefaultSustainSec = 30;

        /// <summary>
        /// Converts a Stopwatch.GetTimestamp start value to elapsed milliseconds; e.g. at
        /// 10,000,000 ticks per second, 25,000 ticks give 2.5 ms. Callers take the timestamp right
        /// before the timed call, so only that call is measured.
        /// </summary>
        internal static double ElapsedMs(long startTimestamp)
        {
            return (Stopwatch.GetTimestamp() - startTimestamp) * 1000.0 / Stopwatch.Frequency;
        }

        /// <summary>
        /// Always quotes and doubles embedded quotes, so a"b becomes "a""b" and a comma inside a
        /// label or error message cannot split the column; null is written as an empty quoted
        /// field.
        /// </summary>
        private static string CsvString(string value)
        {
            if (value == null)
                value = "";

            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Negative values are the -1 not-measured sentinel and become an empty cell. Other values
        /// get three decimals in invariant culture, so the decimal separator never clashes with the
        /// comma delimiter.
        /// </summary>
        private static string CsvDouble(double value)
        {
            if (value < 0)
                return "";

            return value.ToString("F3", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Same sentinel rule as CsvDouble, for counts and sizes; int fields widen to long here.
        /// </summary>
        private static string CsvInt(long value)
        {
            if (value < 0)
                return "";

            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Column order must stay in step with the header line written in Run; adding a Row field
        /// means changing both places.
        /// </summary>
        private static void WriteCsvRow(StreamWriter csv, Row row)
        {
            var sb = new StringBuilder();
            sb.Append(CsvString(row.Label)).Append(',');
            sb.Append(row.Pass).Append(',');
            sb.Append(CsvString(row.File)).Append(',');
            sb.Append(CsvInt(row.SizeBytes)).Append(',');
            sb.Append(CsvString(row.Container)).Append(',');
            sb.Append(CsvString(row.AudioCodec)).Append(',');
            sb.Append(CsvInt(row.SrcChannels)).Append(',');
            sb.Append(CsvDouble(row.DurationSec)).Append(',');
            sb.Append(CsvString(row.DurationSource)).Append(',');
            sb.Append(CsvDouble(row.OpenMs)).Append(',');
            sb.Append(CsvDouble(row.FirstReadMs)).Append(',');
            sb.Append(CsvDouble(row.SeekTargetSec)).Append(',');
            sb.Append(CsvDouble(row.SeekMs)).Append(',');
            sb.Append(CsvDouble(row.FirstReadAfterSeekMs)).Append(',');
            sb.Append(row.SustainSecRequested).Append(',');
            sb.Append(CsvDouble(row.SustainSecDecoded)).Append(',');
            sb.Append(CsvDouble(row.SustainWallMs)).Append(',');
            sb.Append(CsvDouble(row.XRealtime)).Append(',');
            sb.Append(CsvInt(row.ReadCount)).Append(',');
            sb.Append(CsvDouble(row.ReadAvgMs)).Append(',');
            sb.Append(CsvDouble(row.ReadP99Ms)).Append(',');
            sb.Append(CsvDouble(row.ReadMaxMs)).Append(',');
            sb.Append(CsvDouble(row.MaxStallAtSec)).Append(',');
            sb.Append(CsvInt(row.StallsOverChunk)).Append(',');
            sb.Append(CsvInt(row.StallsOver100ms)).Append(',');
            sb.Append(CsvInt(row.EofReached)).Append(',');
            sb.Append(CsvDouble(row.WholeFileOpenMs)).Append(',');
            sb.Append(CsvString(row.WholeFileStatus)).Append(',');
            sb.Append(CsvString(row.Status)).Append(',');
            sb.Append(CsvString(row.Error));

            csv.WriteLine(sb.ToString());
            // Flushing after every row keeps the files already measured on disk if a later file
            // aborts the run.
            csv.Flush();
        }

        /// <summary>
        /// B1: streaming open/seek/sustain na FfmpegStreamingDecoder.
        /// </summary>
        private static void MeasureStreamingPass(string fullPath, int pass, int sustainSec, Row row)
        {
            row.Pass = pass;
            row.SustainSecRequested = sustainSec;

            var decoder = new FfmpegStreamingDecoder();

            long t0 = Stopwatch.GetTimestamp();

            try
            {
                // A non-positive return is turned into an exception, so it shares the catch below,
                // which records how long the failed open took.
                if (decoder.Open(fullPath) <= 0)
                    throw new InvalidOperationException("FfmpegStreamingDecoder.Open failed");
            }
            catch (Exception ex)
            {
                row.OpenMs = ElapsedMs(t0);
                row.Status = "OPEN_FAILED";
                row.Error = ex.Message;
                return;
            }

            row.OpenMs = ElapsedMs(t0);

            // AvgBytesPerSec from this format drives every conversion between bytes and seconds
            // below.
            decoder.GetFormat(out WaveFormatEx wfx);

            int bytesPerSec = (int)wfx.AvgBytesPerSec;
            row.SrcChannels = wfx.Channels;

            WaveInfo info = new WaveInfo();
            decoder.GetInfo(out info);
            // The container duration comes as whole seconds plus a millisecond part; e.g. 95 s and
            // 250 ms give 95.25.
            row.DurationSec = info.Seconds + info.Milliseconds / 1000.0;

            var buffer = new byte[ChunkBytes];

            // First Read straight after Open. It is timed before the error check, so FirstReadMs
            // is kept even when the read fails.
            t0 = Stopwatch.GetTimestamp();
            int read = decoder.Read(buffer, (uint)ChunkBytes);
            row.FirstReadMs = ElapsedMs(t0);

            if (read < 0)
            {
                row.Status = "READ_ERROR";
                decoder.Close();
                return;
            }

            double seekTargetSec;

            // With a 100 s file and sustain 30, the target is 50 s and maxSeekStart is 68 s, so 50
            // stays. A 40 s file gives 20, clamped to 8. A 20 s file gives a negative
            // maxSeekStart, floored to 0, so decoding starts at the beginning and may stop at EOF.
            if (row.DurationSec > 0 && row.DurationSec <= MaxSaneDurationSec)
            {
                row.DurationSource = "container";
                seekTargetSec = row.DurationSec * SeekPct;

                // očuvati cijeli sustain prozor unutar fileona (ako je file kraći od sustain prozora, dekodirat ćemo do EOF)
                double maxSeekStart = row.DurationSec - sustainSec - 2.0;

                if (maxSeekStart < 0)
                    maxSeekStart = 0;

                if (seekTargetSec > maxSeekStart)
                    seekTargetSec = maxSeekStart;
            }
            else
            {
                row.DurationSource = "fallback";
                seekTargetSec = SeekFallbackSec;
            }

            row.SeekTargetSec = seekTargetSec;

            t0 = Stopwatch.GetTimestamp();

            bool seeked;

            try
            {
                // Seek takes milliseconds as a float, so the target in seconds is scaled by 1000.
                seeked = decoder.Seek((float)(seekTargetSec * 1000.0));
            }
            catch (Exception ex)
            {
                row.SeekMs = ElapsedMs(t0);
                row.Status = "SEEK_FAILED";
                row.Error = ex.Message;
                decoder.Close();
                return;
            }

            row.SeekMs = ElapsedMs(t0);

            // A false return and a thrown exception both end as SEEK_FAILED; only the exception
            // path fills Error.
            if (!seeked)
            {
                row.Status = "SEEK_FAILED";
                decoder.Close();
                return;
            }

            // The first read after the seek is timed separately, so the post-seek decode cost is
            // kept out of the sustain statistics.
            t0 = Stopwatch.GetTimestamp();
            read = decoder.Read(buffer, (uint)ChunkBytes);
            row.FirstReadAfterSeekMs = ElapsedMs(t0);

            if (read < 0)
            {
                row.Status = "READ_ERROR";
                decoder.Close();
                return;
            }

            // A zero-byte read right after the seek means the target was at or past the end. The
            // sustain loop is then skipped, and the read counts come out as 0 while the timing
            // fields stay -1.
            row.EofReached = read == 0 ? 1 : 0;

            var reads = new List<double>();
            // Decoded bytes equal to sustainSec seconds; e.g. 44.1 kHz stereo 16-bit PCM is
            // 176,400 B/s, so 30 s is 5,292,000 bytes. The same rate gives a stall threshold of
            // 8192 * 1000 / 176,400 ≈ 46.4 ms.
            long targetBytes = (long)bytesPerSec * sustainSec;
            long decodedBytes = 0;

            // prag stalla: realtime trajanje jednog chunka (sizeof(chunk)/AvgBytesPerSec) u ms
            double stallThresholdMs = ChunkBytes * 1000.0 / bytesPerSec;

            // maxMs and maxAt start at -1, so the first read always becomes the maximum, and they
            // stay sentinels if no read happens.
            double maxMs = -1;
            double maxAt = -1;
            int stallsOverChunk = 0;
            int stallsOver100ms = 0;

            bool readError = false;

            // Stops at EOF, on a read error, or once the decoded bytes reach the target; the last
            // chunk can push the decoded total slightly past sustainSec.
            while (row.EofReached == 0 && decodedBytes < targetBytes)
            {
                // Audio position at the start of this read, estimated from the seek target plus
                // the audio decoded since; it is stored as MaxStallAtSec for the slowest read.
                double posAt = seekTargetSec + (double)decodedBytes / bytesPerSec;

                t0 = Stopwatch.GetTimestamp();
                read = decoder.Read(buffer, (uint)ChunkBytes);
                double ms = ElapsedMs(t0);

                if (read < 0)
                {
                    readError = true;
                    break;
                }

                // Zero bytes mean end of stream, and the time of that read is left out of the
                // statistics.
                if (read == 0)
                {
                    row.EofReached = 1;
                    break;
                }

                reads.Add(ms);
                decodedBytes += read;

                if (ms > maxMs)
                {
                    maxMs = ms;
                    maxAt = posAt;
                }

                // Counts reads slower than the real-time length of one chunk, and separately reads
                // over a fixed 100 ms.
                if (ms > stallThresholdMs)
                    stallsOverChunk++;

                if (ms > 100.0)
                    stallsOver100ms++;
            }

            // These counts are written even when no read succeeded, giving 0 rather than a blank
            // cell.
            row.ReadCount = reads.Count;
            row.StallsOverChunk = stallsOverChunk;
            row.StallsOver100ms = stallsOver100ms;

            if (reads.Count > 0)
            {
                double total = 0;

                for (int i = 0; i < reads.Count; i++)
                    total += reads[i];

                // SustainWallMs sums only the timed Read calls, not loop overhead, so xRealtime
                // reflects pure read time.
                row.SustainWallMs = total;
                row.SustainSecDecoded = (double)decodedBytes / bytesPerSec;
                row.ReadAvgMs = total / reads.Count;
                row.ReadMaxMs = maxMs;
                row.MaxStallAtSec = maxAt;

                var sorted = new List<double>(reads);
                sorted.Sort();
                // Nearest-rank 99th percentile, the same formula as Percentile. With 100 reads, 99
                // * 0.99 + 0.5 = 98.51 truncates to index 98, the second-largest value; with one
                // read the index is 0.
                int idx = (int)((sorted.Count - 1) * 0.99 + 0.5);
                row.ReadP99Ms = sorted[idx];

                if (row.SustainWallMs > 0)
                    row.XRealtime = row.SustainSecDecoded / (row.SustainWallMs / 1000.0);
            }

            // A read error inside the sustain loop keeps the partial statistics but marks the row
            // READ_ERROR, which keeps it out of the summary metrics.
            row.Status = readError ? "READ_ERROR" : "OK";
            decoder.Close();
        }

        /// <summary>
        /// B2: whole-file decode (FfmpegDecodedFile.Open).
        /// </summary>
        private static void MeasureWholeFile(string fullPath, Row row)
        {
            // Runs after the streaming measurement of the same pass, with a fresh
            // FfmpegDecodedFile instance.
            var decoded = new FfmpegDecodedFile();

            long t0 = Stopwatch.GetTimestamp();

            int opened;

            try
            {
                // The timed span covers Open only, and only a return value of 1 counts as OK.
                opened = decoded.Open(fullPath);
            }
            catch (Exception ex)
            {
                row.WholeFileOpenMs = ElapsedMs(t0);
                row.WholeFileStatus = "FAILED";
                Log.Info("Whole-file decode failed: {0} ({1})", fullPath, ex.Message);
                return;
            }

            row.WholeFileOpenMs = ElapsedMs(t0);
            row.WholeFileStatus = opened == 1 ? "OK" : "FAILED";

            // Close runs whether Open returned 1 or not, but not after an exception.
            decoded.Close();
        }

        /// <summary>
        /// Percentil (0..1) po najblizem rangu nad sortiranom kopijom liste.
        /// </summary>
        private static double Percentile(List<double> values, double pct)
        {
            // Returns -1 for an empty list, matching the not-measured sentinel; the caller's list
            // is copied rather than sorted in place.
            if (values.Count == 0)
                return -1;

            var sorted = new List<double>(values);
            sorted.Sort();
            // e.g. 10 values at 0.95: 9 * 0.95 + 0.5 = 9.05 gives index 9, the maximum; at 0.50,
            // 5.0 gives index 5, the sixth smallest.
            int idx = (int)((sorted.Count - 1) * pct + 0.5);
            return sorted[idx];
        }

        /// <summary>
        /// Only rows of the given pass whose streaming status is OK and whose metric is
        /// non-negative count, so wholeFileOpenMs is also dropped for files whose B1 run failed.
        /// </summary>
        private static void WriteMetricLine(StreamWriter f, string name, List<Row> rows, int pass,
            Func<Row, double> getter)
        {
            var vals = new List<double>();
            double maxVal = -1;
            string maxFile = "";

            for (int i = 0; i < rows.Count; i++)
            {
                Row r = rows[i];

                if (r.Pass != pass || r.Status != "OK")
                    continue;

                double v = getter(r);

                if (v < 0)
                    continue;

                vals.Add(v);

                // Strict greater-than keeps the earlier file in row order when two files share the
                // maximum.
                if (v > maxVal)
                {
                    maxVal = v;
                    maxFile = r.File;
                }
            }

            if (vals.Count == 0)
            {
                f.WriteLine("- " + name + ": nema podataka");
                return;
            }

            f.WriteLine(string.Format(CultureInfo.InvariantCulture,
                "- {0}: median={1:F1} ms, p95={2:F1} ms, max={3:F1} ms ({4})",
                name, Percentile(vals, 0.50), Percentile(vals, 0.95), maxVal, maxFile));
        }

        /// <summary>
        /// A row whose status matches none of the four known values adds only to the total.
        /// </summary>
        private static void WriteSummaryPass(StreamWriter f, List<Row> rows, int pass)
        {
            int total = 0, ok = 0, openFail = 0, seekFail = 0, readErr = 0;

            for (int i = 0; i < rows.Count; i++)
            {
                if (rows[i].Pass != pass)
                    continue;

                total++;

                if (rows[i].Status == "OK") ok++;
                else if (rows[i].Status == "OPEN_FAILED") openFail++;
                else if (rows[i].Status == "SEEK_FAILED") seekFail++;
                else if (rows[i].Status == "READ_ERROR") readErr++;
            }

            f.WriteLine(string.Format("## Pass {0} ({1})", pass, pass == 1 ? "cold-kandidat" : "warm"));
            f.WriteLine();
            f.WriteLine(string.Format("- fileova: {0}, OK: {1}, OPEN_FAILED: {2}, SEEK_FAILED: {3}, READ_ERROR: {4}",
                total, ok, openFail, seekFail, readErr));

            WriteMetricLine(f, "openMs", rows, pass, r => r.OpenMs);
            WriteMetricLine(f, "firstReadMs", rows, pass, r => r.FirstReadMs);
            WriteMetricLine(f, "seekMs", rows, pass, r => r.SeekMs);
            WriteMetricLine(f, "firstReadAfterSeekMs", rows, pass, r => r.FirstReadAfterSeekMs);
            WriteMetricLine(f, "wholeFileOpenMs (B2)", rows, pass, r => r.WholeFileOpenMs);

            // minXrt starts at -1 to mean no value yet; the first non-negative xRealtime replaces
            // it.
            double minXrt = -1;
            string minXrtFile = "";
            var xrtVals = new List<double>();
            long totStalls = 0, total100 = 0;

            for (int i = 0; i < rows.Count; i++)
            {
                Row r = rows[i];

                if (r.Pass != pass || r.Status != "OK")
                    continue;

                if (r.XRealtime >= 0)
                {
                    xrtVals.Add(r.XRealtime);

                    if (minXrt < 0 || r.XRealtime < minXrt)
                    {
                        minXrt = r.XRealtime;
                        minXrtFile = r.File;
                    }
                }

                if (r.StallsOverChunk > 0)
                    totStalls += r.StallsOverChunk;

                if (r.StallsOver100ms > 0)
                    total100 += r.StallsOver100ms;
            }

            if (minXrt >= 0)
            {
                f.WriteLine(string.Format(CultureInfo.InvariantCulture,
                    "- xRealtime: min={0:F1}x ({1}), median={2:F1}x",
                    minXrt, minXrtFile, Percentile(xrtVals, 0.50)));
            }
            else
            {
                f.WriteLine("- xRealtime: nema podataka");
            }

            f.WriteLine(string.Format("- stallsOverChunk (suma): {0}, stallsOver100ms (suma): {1}", totStalls, total100));

            var byMax = new List<Row>();

            for (int i = 0; i < rows.Count; i++)
            {
                Row r = rows[i];

                if (r.Pass != pass || r.Status != "OK")
                    continue;

                if (r.ReadMaxMs >= 0)
                    byMax.Add(r);
            }

            // Sorted by ReadMaxMs in descending order and cut to the five slowest files for the
            // table.
            byMax.Sort((a, b) => b.ReadMaxMs.CompareTo(a.ReadMaxMs));

            if (byMax.Count > 5)
                byMax.RemoveRange(5, byMax.Count - 5);

            if (byMax.Count > 0)
            {
                f.WriteLine();
                f.WriteLine("| file | readMaxMs | maxStallAtSec | container / codec |");
                f.WriteLine("|---|---|---|---|");

                for (int i = 0; i < byMax.Count; i++)
                {
                    Row r = byMax[i];
                    f.WriteLine(string.Format(CultureInfo.InvariantCulture,
                        "| {0} | {1:F1} | {2:F1} | {3} / {4} |",
                        r.File, r.ReadMaxMs, r.MaxStallAtSec, r.Container, r.AudioCodec));
                }
            }

            // The failure heading is written once, before the first failed row of this pass.
            bool anyFail = false;

            for (int i = 0; i < rows.Count; i++)
            {
                Row r = rows[i];

                if (r.Pass != pass || r.Status == "OK")
                    continue;

                if (!anyFail)
                {
                    f.WriteLine();
                    f.WriteLine("Failani:");
                    anyFail = true;
                }

                // Error is empty for failures that had no exception, such as a false Seek return
                // or a negative Read result.
                f.WriteLine(string.Format("- {0} ({1}: {2})", r.File, r.Status, r.Error));
            }

            f.WriteLine();
        }

        private static void WriteSummary(string summaryPath, string dir, string outCsv, int maxFiles, int sustainSec,
            int fileCount, List<Row> rows)
        {
            // UTF8Encoding(true) writes a byte order mark, and the file is overwritten on every
            // run.
            using (var f = new StreamWriter(summaryPath, false, new UTF8Encoding(true)))
            {
                f.WriteLine("# Audio latency batch (.NET / AudioEngineNet)");
                f.WriteLine();
                f.WriteLine("- datum: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture));
                f.WriteLine("- racunalo: " + Environment.MachineName);
                f.WriteLine("- dir: " + dir);
                f.WriteLine("- csv: " + outCsv);
                // A maxFiles of zero or less prints "svi"; in Run such a value keeps every file.
                f.WriteLine("- fileova u runu: " + fileCount + " (maxFiles=" + (maxFiles > 0 ? maxFiles.ToString() : "svi") + ")");

                f.WriteLine(string.Format(
                    "- parametri: passes={0}, chunkBytes={1}, seekPct={2:F0}%, seekFallbackSec={3:F0}, sustainSec={4}",
                    Passes, ChunkBytes, SeekPct * 100, SeekFallbackSec, sustainSec));

                f.WriteLine("- B1 = FfmpegStreamingDecoder (streaming, put preslusavanja); B2 = FfmpegDecodedFile.Open");
                f.WriteLine("  (whole-file decode, identican poziv kao DurationHandler; cache iskljucen)");
                f.WriteLine();

                f.WriteLine("Metodologija: pass 1 je cold-KANDIDAT (OS file cache se ne resetira). Pass 2 je zajamceno");
                f.WriteLine("warm. B2 se mjeri NAKON B1 istog prolaza -> B2 je I/O-warm a decode-cold, tj. DONJA");
                f.WriteLine("granica stvarnog browse troska po fileu. NAS: klijentski cold, NAS-side cache nepoznat.");

                f.WriteLine();

                // One section per pass, each built by filtering the full in-memory row list by
                // pass number.
                for (int pass = 1; pass <= Passes; pass++)
                    WriteSummaryPass(f, rows, pass);
            }
        }

        /// <summary>
        /// Returns 0 when at least one file finished pass 1 with status OK, and 1 otherwise,
        /// including when the directory is missing or has no matching files. The CSV goes to
        /// alb-net.csv inside dir unless outCsv is given.
        /// </summary>
        internal static int Run(string dir, string outCsv, int maxFiles, int sustainSec)
        {
            if (sustainSec <= 0)
                sustainSec = DefaultSustainSec;

            if (string.IsNullOrEmpty(outCsv))
                outCsv = Path.Combine(dir, "alb-net.csv");

            if (!Directory.Exists(dir))
            {
                Log.Info("Audio latency batch: dir ne postoji: {0}", dir);
                return 1;
            }

            var files = new List<string>();
            // Only the top directory is listed; subfolders are not searched.
            string[] all = Directory.GetFiles(dir);

            for (int i = 0; i < all.Length; i++)
            {
                string ext = Path.GetExtension(all[i]).ToLowerInvariant();

                if (Array.IndexOf(VideoExtensions, ext) >= 0)
                    files.Add(all[i]);
            }

            if (files.Count == 0)
            {
                Log.Info("Audio latency batch: nema video fileova u: {0}", dir);
                return 1;
            }

            // Ordinal case-insensitive order makes the processing order repeatable and decides
            // which files maxFiles keeps.
            files.Sort(StringComparer.OrdinalIgnoreCase);

            if (maxFiles > 0 && files.Count > maxFiles)
                files.RemoveRange(maxFiles, files.Count - maxFiles);

            Log.Info("Audio latency batch: {0} fileova, {1} prolaza, sustain {2} s, out {3}",
                files.Count, Passes, sustainSec, outCsv);

            var rows = new List<Row>();

            int pass1Ok = 0;

            // The CSV is created or overwritten, with a byte order mark, before any file is
            // measured.
            using (var csv = new StreamWriter(outCsv, false, new UTF8Encoding(true)))
            {
                csv.WriteLine("label,pass,file,sizeBytes,container,audioCodec,srcChannels,durationSec,durationSource,openMs,firstReadMs,seekTargetSec,seekMs,firstReadAfterSeekMs,sustainSecRequested,sustainSecDecoded,sustainWallMs,xRealtime,readCount,readAvgMs,readP99Ms,readMaxMs,maxStallAtSec,stallsOverChunk,stallsOver100ms,eofReached,wholeFileOpenMs,wholeFileStatus,status,error");
                csv.Flush();

                for (int fi = 0; fi < files.Count; fi++)
                {
                    string filePath = files[fi];
                    string fileName = Path.GetFileName(filePath);

                    long size = -1;

                    // Both passes of one file run back to back before the next file starts.
                    for (int pass = 1; pass <= Passes; pass++)
                    {
                        var row = new Row();
                        row.Label = dir;
                        row.File = fileName;

                        MeasureStreamingPass(filePath, pass, sustainSec, row);

                        // The size is read once, after the first streaming pass, and reused for
                        // pass 2.
                        if (size < 0)
                            size = new FileInfo(filePath).Length;

                        row.SizeBytes = size;

                        // B2 runs even when the streaming pass failed, and writes into the same
                        // row.
                        MeasureWholeFile(filePath, row);

                        WriteCsvRow(csv, row);
                        rows.Add(row);

                        if (pass == 1 && row.Status == "OK")
                            pass1Ok++;

                        Log.Info("[{0}/{1} p{2}] open {3:F1} first {4:F1} seek {5:F1} xRT {6:F1}x whole {7:F0} {8} {9}",
                            fi + 1, files.Count, pass, row.OpenMs, row.FirstReadMs, row.SeekMs, row.XRealtime,
                            row.WholeFileOpenMs, row.Status, fileName);
                    }
                }
            }

            // Replaces the CSV extension with .md, so results.csv gives results.md; a name without
            // an extension gets .md appended.
            string ext2 = Path.GetExtension(outCsv);

            string mdPath;

            if (!string.IsNullOrEmpty(ext2))
                mdPath = outCsv.Substring(0, outCsv.Length - ext2.Length) + ".md";
            else
                mdPath = outCsv + ".md";

            WriteSummary(mdPath, dir, outCsv, maxFiles, sustainSec, files.Count, rows);

            Log.Info("Audio latency batch gotov: OK pass1 = {0}/{1}. CSV: {2}  Summary: {3}",
                pass1Ok, files.Count, outCsv, mdPath);

            return pass1Ok > 0 ? 0 : 1;
        }

        /// <summary>
        /// One measurement of one file in one pass. The -1 defaults and empty strings mean not
        /// measured and render as blank CSV cells.
        /// </summary>
        private class Row
        {
            public string Label;
            public int Pass;
            public string File;
            public long SizeBytes = -1;
            public string Container = "";
            public string AudioCodec = "";
            public int SrcChannels = -1;
            public double DurationSec = -1;
            public string DurationSource = "";
            public double OpenMs = -1;
            public double FirstReadMs = -1;
            public double SeekTargetSec = -1;
            public double SeekMs = -1;
            public double FirstReadAfterSeekMs = -1;

            /// <summary>
            /// Stored as requested, even when EOF stops decoding earlier.
            /// </summary>
            public int SustainSecRequested;
            public double SustainSecDecoded = -1;
            public double SustainWallMs = -1;
            public double XRealtime = -1;
            public int ReadCount = -1;
            public double ReadAvgMs = -1;
            public double ReadP99Ms = -1;
            public double ReadMaxMs = -1;
            public double MaxStallAtSec = -1;
            public int StallsOverChunk = -1;
            public int StallsOver100ms = -1;
            /// <summary>
            /// 1 when the stream ended right after the seek or during the sustain loop, 0
            /// otherwise, and -1 if no read after the seek took place.
            /// </summary>
            public int EofReached = -1;
            public double WholeFileOpenMs = -1;
            public string WholeFileStatus = "";
            public string Status = "";
            public string Error = "";
        }
    }
}
