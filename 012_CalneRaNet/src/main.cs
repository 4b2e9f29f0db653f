using AudioEngineNet;
using AudioEngineNet.Utilities;
using CommandLine;
using CommandLine.Text;
using CalneRaNet.Properties;
using CalneRaNet.ResourceManager;
using MilaRo;
using Microsoft.Win32;
using Newtonsoft.Json;
using NLog;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;

namespace CalneRaNet
{
    /// <summary>
    /// Legacy v3 .soundx AudioIndex self-test.
    ///
    /// Writes a machine-readable pass/fail report to <c>soundx-test-result.txt</c>.
    /// </summary>
    internal static class SoundxTest
    {
        private const string ResultFileName = "soundx-test-result.txt";

        private const string SoundxExtension = ".soundx";

        /// <summary>
        /// Runs the self-test. <paramref name="target"/> is an optional audio file
        /// path (for the parity comparison) or, when the target is
        /// a directory, a folder to recursively inspect for existing .soundx files.
        /// Returns 0 only if no failure was recorded.
        /// </summary>
        public static int Run(string target)
        {
            StringBuilder report = new StringBuilder();
            List<string> failures = new List<string>();

            report.AppendLine("=== Legacy v3 .soundx AudioIndex self-test ===");
            report.AppendLine("Target: " + target);
            report.AppendLine();

            try
            {
                RunRoundTrip(report, failures);
                RunHeader20Fallback(report, failures);
                RunMarkerDetection(report, failures);
                RunExtractPathLogic(report, failures);
                InspectTarget(target, report, failures);
                RunParityIfApplicable(target, report, failures);
            }
            catch (Exception ex)
            {
                failures.Add("Unhandled exception: " + ex);
                report.AppendLine("UNHANDLED EXCEPTION: " + ex);
            }

            report.AppendLine();
            if (failures.Count == 0)
            {
                report.AppendLine("RESULT: PASS");
            }
            else
            {
                report.AppendLine("RESULT: FAIL (" + failures.Count + " failure(s))");
                foreach (string failure in failures)
                {
                    report.AppendLine("  - " + failure);
                }
            }

            File.WriteAllText(ResultFileName, report.ToString());

            return failures.Count == 0 ? 0 : 1;
        }

        /// <summary>
        /// Build a known AudioIndex, save it, reload it, and verify field-for-field
        /// equality plus byte-level layout of the result.
        /// </summary>
        private static void RunRoundTrip(StringBuilder report, List<string> failures)
        {
            report.AppendLine("--- Round-trip test (synthetic, 1000 samples) ---");

            SampleInfo[] samples = new SampleInfo[1000];
            for (int i = 0; i < samples.Length; i++)
            {
                samples[i] = new SampleInfo
                {
                    Energy = (byte)(i % 256),
                    Flags = (byte)((i % 7 == 0) ? 1 : 0)
                };
            }

            AudioIndex expected = new AudioIndex(123456789u, 32001, 31002, 1000u, 255, 10000, samples);

            string tempPath = Path.Combine(Path.GetTempPath(), "soundx-roundtrip-test.soundx");
            expected.SaveToFile(tempPath);

            // Byte-level verification of the saved file (independent of LoadFromFile).
            byte[] raw = File.ReadAllBytes(tempPath);
            long expectedLength = 28 + samples.Length * 2;
            Check(failures, report, "file length == " + expectedLength,
                raw.Length == expectedLength);
            Check(failures, report, "signature == 'iDx' + 3",
                raw.Length >= 4 && raw[0] == 0x69 &&
                raw[1] == 0x44 && raw[2] == 0x78 &&
                raw[3] == 0x03);
            Check(failures, report, "padding iza MaxEnergy (offset 17..19) == marker 0xA5,0x01,0x00",
                raw.Length >= 20 &&
                raw[17] == 0xA5 &&
                raw[18] == 0x01 &&
                raw[19] == 0x00);
            Check(failures, report, "tail padding (offset 24..27) == 0",
                raw.Length >= 28 &&
                raw[24] == 0 && raw[25] == 0 && raw[26] == 0 && raw[27] == 0);
            Check(failures, report, "EnergySamples na offsetu 12 (little-endian) == 1000",
                raw.Length >= 16 && BitConverter.ToUInt32(raw, 12) == 1000);
            Check(failures, report, "TotalDuration na offsetu 20 == 10000",
                raw.Length >= 24 && BitConverter.ToInt32(raw, 20) == 10000);

            Check(failures, report, "CheckFile prolazi", AudioIndex.CheckFile(tempPath));

            AudioIndex loaded = AudioIndex.LoadFromFile(tempPath);
            Check(failures, report, "SamplesTotal round-trip",
                loaded.SamplesTotal == expected.SamplesTotal);
            Check(failures, report, "PeakLeft round-trip",
                loaded.PeakLeft == expected.PeakLeft);
            Check(failures, report, "PeakRight round-trip",
                loaded.PeakRight == expected.PeakRight);
            Check(failures, report, "EnergySamples round-trip",
                loaded.EnergySamples == expected.EnergySamples);
            Check(failures, report, "MaxEnergy round-trip",
                loaded.MaxEnergy == expected.MaxEnergy);
            Check(failures, report, "TotalDuration round-trip",
                loaded.TotalDuration == expected.TotalDuration);
            Check(failures, report, "LoadedHeaderLength == 24",
                loaded.LoadedHeaderLength == 24);
            Check(failures, report, "HasRmsMarker == true (SaveToFile piše marker)",
                loaded.HasRmsMarker);
            Check(failures, report, "Samples niz alociran s " + samples.Length + " elemenata",
                loaded.Samples != null && loaded.Samples.Length == samples.Length);

            if (loaded.Samples != null && loaded.Samples.Length == samples.Length)
            {
                int mismatches = 0;
                for (int i = 0; i < samples.Length; i++)
                {
                    if (loaded.Samples[i].Energy != samples[i].Energy ||
                        loaded.Samples[i].Flags != samples[i].Flags ||
                        loaded.Samples[i].BPM != 0)
                    {
                        mismatches++;
                    }
                }
                Check(failures, report, "svi sampleovi identični (Energy+Flags, BPM=0)",
                    mismatches == 0);
            }

            File.Delete(tempPath);
            report.AppendLine();
        }

        /// <summary>
        /// Hand-craft a 20-byte header followed by 5 samples, and verify the
        /// loader detects that layout and rejects a truncated copy.
        /// </summary>
        private static void RunHeader20Fallback(StringBuilder report, List<string> failures)
        {
            report.AppendLine("--- 20-byte header fallback test (synthetic x86 layout) ---");

            string tempPath = Path.Combine(Path.GetTempPath(), "soundx-header20-test.soundx");

            using (FileStream stream = new FileStream(tempPath, FileMode.Create, FileAccess.Write))
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write((byte)0x69); writer.Write((byte)0x44);
                writer.Write((byte)0x78); writer.Write((byte)0x03);
                writer.Write((uint)4200);        // SamplesTotal
                writer.Write((ushort)111);       // PeakLeft
                writer.Write((ushort)222);       // PeakRight
                writer.Write((uint)5);           // EnergySamples
                writer.Write((byte)200);         // MaxEnergy
                writer.Write((byte)0);           // pad (no marker written)
                writer.Write((byte)0);
                writer.Write((byte)0);           // end of the 20-byte header
                writer.Write((int)5000);         // TotalDuration
                for (int i = 0; i < 5; i++)
                {
                    writer.Write((byte)(10 * (i + 1)));  // Energy
                    writer.Write((byte)0);               // Flags
                }
            }

            AudioIndex loaded = AudioIndex.LoadFromFile(tempPath);

            Check(failures, report, "LoadedHeaderLength == 20",
                loaded.LoadedHeaderLength == 20);
            Check(failures, report, "HasRmsMarker == false (nul-padding, bez markera)",
                loaded.HasRmsMarker == false);
            Check(failures, report, "SamplesTotal == 4200",
                loaded.SamplesTotal == 4200u);
            Check(failures, report, "EnergySamples == 5",
                loaded.EnergySamples == 5u);
            Check(failures, report, "TotalDuration == 5000",
                loaded.TotalDuration == 5000);
            Check(failures, report, "MaxEnergy == 200",
                loaded.MaxEnergy == 200);
            Check(failures, report, "prvi sample Energy == 10",
                loaded.Samples != null && loaded.Samples.Length == 5 &&
                loaded.Samples[0].Energy == 10);
            Check(failures, report, "zadnji sample Energy == 50",
                loaded.Samples != null && loaded.Samples.Length == 5 &&
                loaded.Samples[4].Energy == 50);

            // Corrupt-file guard: the file truncated by one byte must be rejected.
            byte[] raw = File.ReadAllBytes(tempPath);
            byte[] truncated = new byte[raw.Length - 1];
            Array.Copy(raw, truncated, truncated.Length);
            File.WriteAllBytes(tempPath, truncated);

            bool rejected = false;
            try
            {
                AudioIndex.LoadFromFile(tempPath);
            }
            catch (InvalidDataException)
            {
                rejected = true;
            }
            Check(failures, report, "korumpirana duljina odbijena (InvalidDataException)", rejected);

            File.Delete(tempPath);
            report.AppendLine();
        }

        /// <summary>
        /// RMS marker detection: 0xA5 magic + version 0x01 + algo 0x00.
        /// Neither garbage padding nor a marker with an unknown byte may be
        /// mistaken for the RMS marker.
        /// </summary>
        private static void RunMarkerDetection(StringBuilder report, List<string> failures)
        {
            report.AppendLine("--- RMS marker detection test (synthetic padding varijante) ---");

            string tempPath = Path.Combine(Path.GetTempPath(), "soundx-marker-test.soundx");

            WriteSynthetic24(tempPath, 199, 51, 153);   // garbage pad17/18/19, no magic
            Check(failures, report, "garbage padding -> HasRmsMarker == false",
                AudioIndex.LoadFromFile(tempPath).HasRmsMarker == false);

            WriteSynthetic24(tempPath, 165, 2, 0);      // magic 0xA5 but version 2
            Check(failures, report, "magic 0xA5 + algo 2 -> HasRmsMarker == false",
                AudioIndex.LoadFromFile(tempPath).HasRmsMarker == false);

            WriteSynthetic24(tempPath, 165, 1, 0);      // magic 0xA5 + v1 + algo 0
            Check(failures, report, "marker 0xA5 + 1 -> HasRmsMarker == true",
                AudioIndex.LoadFromFile(tempPath).HasRmsMarker == true);

            File.Delete(tempPath);
            report.AppendLine();
        }

        /// <summary>A 24-byte header .soundx with 3 samples and custom padding bytes.</summary>
        private static void WriteSynthetic24(string path, byte pad17, byte pad18, byte pad19)
        {
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write((byte)0x69); writer.Write((byte)0x44);
                writer.Write((byte)0x78); writer.Write((byte)0x03);
                writer.Write((uint)100);     // SamplesTotal
                writer.Write((ushort)1);     // PeakLeft
                writer.Write((ushort)2);     // PeakRight
                writer.Write((uint)3);       // EnergySamples
                writer.Write((byte)50);      // MaxEnergy
                writer.Write(pad17);
                writer.Write(pad18);
                writer.Write(pad19);
                writer.Write((int)30);       // TotalDuration
                writer.Write((int)0);        // header tail padding
                for (int i = 0; i < 3; i++)
                {
                    writer.Write((byte)(i + 1));  // Energy
                    writer.Write((byte)0);        // Flags
                }
            }
        }

        /// <summary>
        /// Video audio-extract path logic, exercised on synthetic temp files only:
        /// the '.wav' side channel next to a video, its detection, and the resolve rule.
        /// </summary>
        private static void RunExtractPathLogic(StringBuilder report, List<string> failures)
        {
            report.AppendLine("--- Video audio-extract path logic (synthetic tmp files) ---");

            string videoPath = Path.Combine(Path.GetTempPath(), "soundx-extract-test.vob");
            string extractPath = VideoFileTypes.GetAudioExtractPath(videoPath);

            Check(failures, report, "GetAudioExtractPath == video + .wav",
                extractPath == videoPath + ".wav");
            Check(failures, report, "IsAudioExtract('x.vob.wav') == true",
                VideoFileTypes.IsAudioExtract(@"c:\music\x.vob.wav") == true);
            Check(failures, report, "IsAudioExtract('x.MP4.WAV') == true (case-insensitive)",
                VideoFileTypes.IsAudioExtract(@"c:\music\x.MP4.WAV") == true);
            Check(failures, report, "IsAudioExtract('plain.wav') == false",
                VideoFileTypes.IsAudioExtract(@"c:\music\plain.wav") == false);
            Check(failures, report, "IsAudioExtract('x.mp3.wav') == false",
                VideoFileTypes.IsAudioExtract(@"c:\music\x.mp3.wav") == false);
            Check(failures, report, "IsAudioExtract('x.vob') == false",
                VideoFileTypes.IsAudioExtract(@"c:\music\x.vob") == false);

            try
            {
                File.WriteAllBytes(videoPath, new byte[] { 0x01, 0x02, 0x03 });
                if (File.Exists(extractPath))
                {
                    File.Delete(extractPath);
                }

                Check(failures, report, "resolve bez ekstrakta -> video",
                    VideoFileTypes.ResolvePlaybackPath(videoPath) == videoPath);

                File.WriteAllBytes(extractPath, new byte[] { 0x04, 0x05, 0x06 });
                File.SetLastWriteTimeUtc(videoPath, DateTime.UtcNow.AddHours(-1));
                File.SetLastWriteTimeUtc(extractPath, DateTime.UtcNow);
                Check(failures, report, "resolve svjež ekstrakt -> ekstrakt",
                    VideoFileTypes.ResolvePlaybackPath(videoPath) == extractPath);

                DateTime now = DateTime.UtcNow;
                File.SetLastWriteTimeUtc(videoPath, now);
                File.SetLastWriteTimeUtc(extractPath, now);
                Check(failures, report, "resolve identičan mtime -> ekstrakt",
                    VideoFileTypes.ResolvePlaybackPath(videoPath) == extractPath);

                File.SetLastWriteTimeUtc(extractPath, DateTime.UtcNow.AddHours(-2));
                File.SetLastWriteTimeUtc(videoPath, DateTime.UtcNow);
                Check(failures, report, "resolve stale ekstrakt -> video",
                    VideoFileTypes.ResolvePlaybackPath(videoPath) == videoPath);

                string audioPath = Path.Combine(Path.GetTempPath(), "soundx-extract-test.mp3");
                Check(failures, report, "resolve ne-video -> original",
                    VideoFileTypes.ResolvePlaybackPath(audioPath) == audioPath);
            }
            finally
            {
                if (File.Exists(videoPath))
                {
                    File.Delete(videoPath);
                }
                if (File.Exists(extractPath))
                {
                    File.Delete(extractPath);
                }
            }

            report.AppendLine();
        }

        private static void InspectTarget(string target, StringBuilder report, List<string> failures)
        {
            report.AppendLine("--- Inspection of existing .soundx files ---");

            List<string> files = new List<string>();

            if (Directory.Exists(target))
            {
                files.AddRange(Directory.GetFiles(target, "*.soundx", SearchOption.AllDirectories));
            }
            else if (File.Exists(target) && target.EndsWith(SoundxExtension, StringComparison.OrdinalIgnoreCase))
            {
                files.Add(target);
            }
            else if (File.Exists(target + SoundxExtension))
            {
                files.Add(target + SoundxExtension);
            }
            else
            {
                report.AppendLine("Nema .soundx datoteka za cilj: " + target + " (inspekcija preskočena)");
                report.AppendLine();
                return;
            }

            report.AppendLine("Pronađeno " + files.Count + " .soundx datoteka.");
            foreach (string soundxPath in files)
            {
                try
                {
                    AudioIndex idx = AudioIndex.LoadFromFile(soundxPath);
                    report.AppendLine(string.Format(
                        "OK   {0}: EnergySamples={1}, TotalDuration={2} ms, MaxEnergy={3}, headerLen={4}",
                        soundxPath, idx.EnergySamples, idx.TotalDuration, idx.MaxEnergy, idx.LoadedHeaderLength));
                }
                catch (Exception ex)
                {
                    failures.Add("LoadFromFile failed for " + soundxPath + ": " + ex.Message);
                    report.AppendLine("FAIL " + soundxPath + ": " + ex.Message);
                }
            }
            report.AppendLine();
        }

        /// <summary>
        /// Parity check: when a .soundx sidecar sits next to the audio file, the
        /// file is decoded and indexed again, and both results are compared.
        /// </summary>
        private static void RunParityIfApplicable(string target, StringBuilder report, List<string> failures)
        {
            if (string.IsNullOrEmpty(target) || !File.Exists(target))
            {
                return;
            }

            // target given as the .soundx itself instead of the audio file: skip
            if (target.EndsWith(SoundxExtension, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            string soundxPath = target + SoundxExtension;
            if (!File.Exists(soundxPath))
            {
                return;
            }

            report.AppendLine("--- Parity: .soundx s diska vs C# build iz samog fajla ---");
            report.AppendLine("Audio fajl: " + target);
            report.AppendLine("Sidecar:    " + soundxPath);

            AudioIndex diskIndex = AudioIndex.LoadFromFile(soundxPath);
            report.AppendLine(string.Format(
                "Disk .soundx: EnergySamples={0}, TotalDuration={1} ms, HasRmsMarker={2}",
                diskIndex.EnergySamples, diskIndex.TotalDuration, diskIndex.HasRmsMarker));

            FfmpegStreamingDecoder decoder = new FfmpegStreamingDecoder();
            int openResult = decoder.Open(target);
            if (openResult <= 0)
            {
                failures.Add("Parity: FfmpegStreamingDecoder.Open failed (" + openResult + ") for " + target);
                report.AppendLine("FAIL decoder open (" + openResult + ")");
                return;
            }

            WaveInfo info = new WaveInfo();
            decoder.GetInfo(out info);

            byte[] rawData = ReadAllBytes(decoder);
            decoder.Close();

            AudioIndex builtIndex = AudioIndex.CreateFromWaveData(rawData, info);
            report.AppendLine(string.Format(
                "C# build:     EnergySamples={0}, TotalDuration={1} ms ({2} bajtova dekodirano)",
                builtIndex.EnergySamples, builtIndex.TotalDuration, rawData.Length));

            long lengthDelta = (long)diskIndex.EnergySamples - builtIndex.EnergySamples;
            report.AppendLine("Razlika duljina (disk - build): " + lengthDelta + " sampleova");

            int compareLength = (int)Math.Min(diskIndex.EnergySamples, builtIndex.EnergySamples);
            if (compareLength == 0)
            {
                failures.Add("Parity: nema sampleova za usporedbu (compareLength == 0)");
                report.AppendLine("FAIL compareLength == 0");
                return;
            }

            double sumAbsDiff = 0;
            int maxAbsDiff = 0;
            for (int i = 0; i < compareLength; i++)
            {
                int diff = diskIndex.Samples[i].Energy - builtIndex.Samples[i].Energy;
                if (diff < 0)
                {
                    diff = -diff;
                }
                sumAbsDiff += diff;
                if (diff > maxAbsDiff)
                {
                    maxAbsDiff = diff;
                }
            }
            double meanAbsDiff = sumAbsDiff / compareLength;

            report.AppendLine(string.Format(
                "Usporedba prvih {0} sampleova: mean-abs-diff={1:F3}, max-abs-diff={2}",
                compareLength, meanAbsDiff, maxAbsDiff));

            Check(failures, report,
                string.Format(
                    "parity mean-abs-diff <= 4 (mean={0:F3}, max={1})", meanAbsDiff, maxAbsDiff),
                meanAbsDiff <= 4.0);
            report.AppendLine();
        }

        /// <summary>
        /// Drains a decoder via the Read method until end of stream.
        /// </summary>
        private static byte[] ReadAllBytes(FfmpegStreamingDecoder decoder)
        {
            decoder.Seek(0);
            using (MemoryStream buffer = new MemoryStream())
            {
                byte[] chunk = new byte[4096];
                int read;
                while ((read = decoder.Read(chunk, (uint)chunk.Length)) > 0)
                {
                    buffer.Write(chunk, 0, read);
                }
                return buffer.ToArray();
            }
        }

        private static void Check(List<string> failures, StringBuilder report, string name, bool condition)
        {
            report.AppendLine((condition ? "PASS " : "FAIL ") + name);
            if (!condition)
            {
                failures.Add(name);
            }
        }
    }

    internal class Constants
    {
        public Constants()
        {
        }

        internal static string[] CalneRaButtons = new string[]
        {
            "sort_title_az", // Sort by Title.
            "sort_artist_az", // Sort by Author.
            "sort_year_za", // Sort by Year.
            "sort_duration_az", // Sort by Length.
            "prev", // Previous song.
            "next", // Next song.
            "ok", // OK.
            "category", // Category button.
            "calnerapuno", // Main library
            "5or2_5" // Speed selection of playback
        };

        internal static string[] FireExplorerButtons = new string[]
          {
            "sort_title_az", // Sort by Title.
            "sort_artist_az", // Sort by Author.
            "sort_year_za", // Sort by Year.
            "sort_album_az", // Sort by Album.
            "prev", // Previous song.
            "next", // Next song.
            "ok", // OK.
            "calnerapuno", // Main library
            "5or2_5", // Speed selection of playback
            "homedir" // Home directory
        };
    }

    internal static class Utils
    {
        // May return default(T) upon failure
        internal static T SafeParse<T>(string value) where T : struct
        {
            var typeConverter = TypeDescriptor.GetConverter(typeof(T));
            if (typeConverter.IsValid(value))
            {
                return (T)typeConverter.ConvertFromString(value);
            }

            return default(T);
        }

        internal static string ToIsoString(this DateTime? date)
        {
            if (date == null)
            {
                return null;
            }

            return date.Value.ToString("yyyy-MM-dd HH:mm:ss");
        }

        // Draws a part of the bitmap at its own size. Doesn't support image scaling.
        internal static void DrawBitmap(Graphics g, Bitmap bitmap, Rectangle rect, int offsetX, int offsetY)
        {
            g.DrawImage(bitmap, rect, offsetX, offsetY, rect.Width, rect.Height, GraphicsUnit.Pixel);
        }

        internal static void DrawBitmapWithAlphaBlending(Graphics g, Bitmap bitmap, Rectangle rect)
        {
            using (ImageAttributes imgAttr = new ImageAttributes())
            {
                g.DrawImage(bitmap, rect, 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel, imgAttr);
            }
        }

        public static Bitmap ConvertToArgb(Bitmap original)
        {
            var conv = new Bitmap(original.Width, original.Height, PixelFormat.Format32bppArgb);
            using (var gr = Graphics.FromImage(conv))
            {
                gr.DrawImage(original, new Rectangle(0, 0, conv.Width, conv.Height));
            }
            return conv;
        }
    }

    namespace Properties
    {
        [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
        [DebuggerNonUserCode]
        internal class Resources
        {
            private static System.Resources.ResourceManager resourceMan;

            private static CultureInfo resourceCulture;

            internal Resources()
            {
            }

            [EditorBrowsable(EditorBrowsableState.Advanced)]
            internal static System.Resources.ResourceManager ResourceManager
            {
                get
                {
                    if (object.ReferenceEquals(resourceMan, null))
                    {
                        resourceMan = new System.Resources.ResourceManager("CalneRaNet.Properties.Resources", typeof(Resources).Assembly);
                    }

                    return resourceMan;
                }
            }

            [EditorBrowsable(EditorBrowsableState.Advanced)]
            internal static CultureInfo Culture
            {
                get
                {
                    return resourceCulture;
                }

                set
                {
                    resourceCulture = value;
                }
            }

            internal static Bitmap _1slot5
            {
                get
                {
                    Bitmap _obj;
                    _obj = (Bitmap)(ResourceManager.GetObject("1slot5", resourceCulture));
                    return _obj;
                }
            }

            internal static Bitmap background
            {
                get
                {
                    Bitmap _obj;
                    _obj = (Bitmap)(ResourceManager.GetObject("background", resourceCulture));
                    return _obj;
                }
            }

            internal static string dbNotFoundError
            {
                get
                {
                    string _string;

                    _string = ResourceManager.GetString("dbNotFoundError", resourceCulture);
                    return _string;
                }
            }

            internal static string dbOpenMaxRetriesReached
            {
                get
                {
                    string _string;

                    _string = ResourceManager.GetString("dbOpenMaxRetriesReached", resourceCulture);
                    return _string;
                }
            }

            internal static string dbOpenProblem
            {
                get
                {
                    string _string;

                    _string = ResourceManager.GetString("dbOpenProblem", resourceCulture);
                    return _string;
                }
            }

            internal static Bitmap down
            {
                get
                {
                    Bitmap _obj;

                    _obj = (Bitmap)(ResourceManager.GetObject("down", resourceCulture));
                    return _obj;
                }
            }

            internal static Bitmap notice_activeAZ
            {
                get
                {
                    Bitmap _obj;

                    _obj = (Bitmap)(ResourceManager.GetObject("notice-activeAZ", resourceCulture));
                    return _obj;
                }
            }

            internal static Bitmap ok
            {
                get
                {
                    Bitmap _obj;

                    _obj = (Bitmap)(ResourceManager.GetObject("ok", resourceCulture));
                    return _obj;
                }
            }
        }
    }

    namespace Properties
    {
        [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.5.0.0")]
        internal sealed class Settings : ApplicationSettingsBase
        {
            private static Settings defaultInstance = (Settings)(SettingsBase.Synchronized(new Settings()));

            public static Settings Default
            {
                get
                {
                    return defaultInstance;
                }
            }

            [ApplicationScopedSetting]
            [DebuggerNonUserCode]
            [SpecialSetting(SpecialSetting.ConnectionString)]
            [DefaultSettingValue("Data Source=registry.db;Version=3")]
            public string dbSettingsConnString
            {
                get
                {
                    return (string)(this[nameof(dbSettingsConnString)]);
                }
            }

            [ApplicationScopedSetting]
            [DebuggerNonUserCode]
            [DefaultSettingValue("hr")]
            public string Language
            {
                get
                {
                    return (string)(this[nameof(Language)]);
                }
            }
        }
    }
}
namespace CalneRaNet.ResourceManager
{
    internal class ResourceDescriptor
    {
        public Point Pos { get; set; }
        public string Normal { get; set; }
        public string Hover { get; set; }
        public string Disabled { get; set; }
        public string Date { get; set; }
        public string Image { get; set; }
        public string Rect { get; set; }
        public string Background { get; set; }
        public string TextColor { get; set; }
        public string TextColor2 { get; set; }
        public string LeftUp { get; set; }
        public string LeftDown { get; set; }
        public string RightDown { get; set; }
        public string RightUp { get; set; }
        public string Up { get; set; }
        public string Down { get; set; }
        public string Left { get; set; }
        public string Right { get; set; }
        public string Center { get; set; }
        public int Upper { get; set; }
        public int Lower { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public Point Size { get; set; }
        public string Default { get; set; }
    }
}
