/*
 * Runs two headless self-tests, each writing a text report to a fixed file in the working
 * directory and returning an exit code that is 0 only on a pass. The clipboard test always writes
 * a NOT RUN report and returns 1. The stall test chains decoder, buffer, overlap-add file and a
 * timing wrapper, and plays the wrapper through the output from AudioOutFactory or a plain
 * CFinalWaveOut. It then polls until the time is up or playback stops, and reports the counters
 * the wrapper gathered from every read the output made.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using AudioEngineNet;
using AudioEngineNet.Output;
using AudioEngineNet.Utilities;
using NLog;

namespace CalneRaNet
{
    /// <summary>
    /// --test-hook-clipboard. The code holds nothing to test here: no class builds the
    /// clipboard content for hooks, and the program makes no clipboard call. The test writes
    /// that into its report and returns 1, so it is not read as a pass.
    /// </summary>
    internal static class ClipboardBuilderTest
    {
        private const string ResultFileName = "hook-clipboard-test-result.txt";

        public static int Run()
        {
            var report = new StringBuilder();
            report.AppendLine("=== Hook clipboard self-test ===");
            report.AppendLine("Nema predmeta testa: u kodu ne postoji graditelj clipboarda za hookove.");
            report.AppendLine("RESULT: NOT RUN");
            File.WriteAllText(ResultFileName, report.ToString());
            LogManager.GetCurrentClassLogger().Warn("--test-hook-clipboard: nema predmeta testa (ClipboardBuilder ne postoji)");
            return 1;
        }
    }

    /// <summary>
    /// --audition-stall-test FILE: the file is auditioned for the given number of seconds through
    /// the same chain as in the player (FfmpegStreamingDecoder, BufferedAudioFile,
    /// WeightedOverlapAddAudioFile, output from AudioOutFactory / CFinalWaveOut), and every read
    /// of the output from the chain is timed. A stall is, as in AudioLatencyBatch, a read longer
    /// than the real-time length of the part read, and separately a read longer than 100 ms. The
    /// report goes to audition-stall-test-result.txt; 0 means sound went and there was no stall.
    /// </summary>
    internal static class AuditionStallTest
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        private const string ResultFileName = "audition-stall-test-result.txt";

        public static int Run(string path, int seconds)
        {
            // Zero or negative seconds fall back to 30, the same value as the ast-seconds default.
            if (seconds <= 0)
                seconds = 30;
            var report = new StringBuilder();
            report.AppendLine("=== Audition stall test ===");
            report.AppendLine("Datoteka: " + path);
            report.AppendLine("Sekundi: " + seconds);
            // Result starts at 1, so an exception from Measure leaves the run marked FAIL; the
            // report is still written after the catch.
            int result = 1;
            try
            {
                result = Measure(path, seconds, report);
            }
            catch (Exception ex)
            {
                report.AppendLine("UNHANDLED EXCEPTION: " + ex);
                Log.Error(ex, "--audition-stall-test nije uspio");
            }
            report.AppendLine(result == 0 ? "RESULT: PASS" : "RESULT: FAIL");
            File.WriteAllText(ResultFileName, report.ToString());
            return result;
        }

        private static int Measure(string path, int seconds, StringBuilder report)
        {
            if (!File.Exists(path))
            {
                report.AppendLine("Datoteka ne postoji.");
                return 1;
            }
            var decoder = new FfmpegStreamingDecoder();
            // Open counts as failed on 0 or any negative return; the decoder is given the path
            // from ResolvePlaybackPath, not the raw argument.
            if (decoder.Open(VideoFileTypes.ResolvePlaybackPath(path)) <= 0)
            {
                report.AppendLine("FfmpegStreamingDecoder.Open nije uspio.");
                return 1;
            }
            var buffered = new BufferedAudioFile(16384, 16);
            buffered.Attach(decoder);
            // Attach comes before Open, and Open gets an empty path because the data comes from
            // the attached decoder.
            buffered.Open(string.Empty);
            var wola = new WeightedOverlapAddAudioFile(buffered, 1024, 0.5, FftTools.GenerateWindow(FftTools.hammingWindow, 1024), null);
            wola.Open(string.Empty);
            // The timing wrapper sits at the end of the chain, so only reads made by the output
            // are timed, each including all work done by the inner stages.
            var meter = new ReadTimingAudioFile(wola);

            AudioOutCreation creation = AudioOutFactory.Create(string.Empty);
            // When the factory gives no output, a default CFinalWaveOut is used and the report
            // names it WAVE_MAPPER.
            IAudioOut output = creation.Output ?? new CFinalWaveOut();
            report.AppendLine("Izlaz: " + (creation.Output != null ? creation.Decision : "WAVE_MAPPER"));
            if (!output.Play(meter))
            {
                report.AppendLine("Play nije uspio.");
                wola.Close();
                return 1;
            }
            var watch = Stopwatch.StartNew();
            // Polling every 50 ms; the loop also ends when playback stops by itself, for example
            // on a file shorter than the requested seconds.
            while (watch.Elapsed.TotalSeconds < seconds && output.IsPlaying())
            {
                Thread.Sleep(50);
            }
            // The output is stopped before the chain is closed, so no further read reaches a
            // closed chain.
            output.Stop();
            wola.Close();

            report.AppendLine(string.Format(CultureInfo.InvariantCulture,
                "Čitanja: {0}, pročitano {1:F1} s zvuka, avg {2:F2} ms, max {3:F2} ms (na {4:F1} s)",
                meter.ReadCount, meter.SecondsRead, meter.AverageMs, meter.MaxMs, meter.MaxAtSec));
            report.AppendLine("Zastoji dulji od trajanja čitanja: " + meter.StallsOverChunk);
            report.AppendLine("Zastoji dulji od 100 ms: " + meter.StallsOver100ms);
            Log.Info("--audition-stall-test: {0} čitanja, {1} zastoja, {2} preko 100 ms", meter.ReadCount, meter.StallsOverChunk, meter.StallsOver100ms);
            // A pass needs at least one read and no read slower than its chunk; reads over 100 ms
            // are reported but never fail the test.
            return meter.ReadCount > 0 && meter.StallsOverChunk == 0 ? 0 : 1;
        }

        /// <summary>
        /// Passes the output's reads on to the audition chain and times each of them.
        /// </summary>
        private sealed class ReadTimingAudioFile : AudioFileBase
        {
            private readonly IAudioFile _inner;
            private readonly uint _bytesPerSec;
            private long _bytes;
            private double _totalMs;

            public ReadTimingAudioFile(IAudioFile inner)
            {
                _inner = inner;
                _inner.GetFormat(out WaveFormatEx format);
                // With no format, _bytesPerSec is 0, which makes SecondsRead 0 and skips the
                // per-chunk stall check.
                _bytesPerSec = format?.AvgBytesPerSec ?? 0;
                // Marked open directly because the inner chain is already open; Open here only
                // returns 1.
                _isOpened = true;
            }

            public int ReadCount { get; private set; }
            public int StallsOverChunk { get; private set; }
            public int StallsOver100ms { get; private set; }
            public double MaxMs { get; private set; }
            public double MaxAtSec { get; private set; }
            public double AverageMs => ReadCount > 0 ? _totalMs / ReadCount : 0;
            public double SecondsRead => _bytesPerSec > 0 ? (double)_bytes / _bytesPerSec : 0;

            public override int Open(string path) => 1;
            public override int Close() => _inner.Close();
            public override bool Seek(float whereTo) => _inner.Seek(whereTo);
            public override int GetFormat(out WaveFormatEx format) => _inner.GetFormat(out format);
            public override int GetInfo(out WaveInfo waveInfo) => _inner.GetInfo(out waveInfo);

            public override int Read(byte[] buffer, uint count)
            {
                // The audio position is taken before the read, so MaxAtSec gives where in the
                // audio the slowest read began.
                double at = SecondsRead;
                long t0 = Stopwatch.GetTimestamp();
                int read = _inner.Read(buffer, count);
                double ms = AudioLatencyBatch.ElapsedMs(t0);
                // Reads returning 0 or less are not counted and change neither the average nor the
                // maximum.
                if (read > 0)
                {
                    ReadCount++;
                    _totalMs += ms;
                    _bytes += read;
                    if (ms > MaxMs)
                    {
                        MaxMs = ms;
                        MaxAtSec = at;
                    }
                    // The limit is the real-time length of the requested count, not of the bytes
                    // returned: at 176400 bytes/s, a 16384-byte request lasts about 92.9 ms, so a
                    // read slower than that counts as a stall.
                    if (_bytesPerSec > 0 && ms > count * 1000.0 / _bytesPerSec)
                        StallsOverChunk++;
                    // Checked independently of the chunk limit, so one slow read can raise both
                    // counters.
                    if (ms > 100.0)
                        StallsOver100ms++;
                }
                return read;
            }
        }
    }
}
