/*
 * Builds audio fixtures in a temporary folder that is removed on Dispose: a two-second stereo sine
 * WAV written from samples computed here, and an MP3 made from that WAV by running the ffmpeg
 * command line. Static helpers generate interleaved 16-bit sine samples, convert between short and
 * byte arrays, read an IAudioFile to its end, decode a file through FfmpegDecodedFile and measure
 * one channel's RMS. Tests use these to check where tone or silence ended up. Wav, WavSamples and
 * Mp3 are all set by the constructor, which fails if ffmpeg fails.
 */
using System;
using System.Diagnostics;
using System.IO;
using AudioEngineNet;

namespace Backend.Tests.AudioEngine
{
    /// <summary>Test audio made by the tests: a sine WAV written by code, an MP3 from the ffmpeg CLI.</summary>
    public sealed class TestAudio : IDisposable
    {
        /// <summary>
        /// Every generated file and Sine's phase use this rate, so durations convert directly: 2 *
        /// Rate frames is 2 s.
        /// </summary>
        public const int Rate = 44100;
        private readonly TempDir _dir = new TempDir();

        public string Dir => _dir.Path;
        /// <summary>2 s stereo: 440 Hz left, 880 Hz right, amplitude 10000.</summary>
        public string Wav { get; }
        public short[] WavSamples { get; }
        public string Mp3 { get; }

        public TestAudio()
        {
            // 2 * 44100 frames times 2 channels gives 176400 shorts, kept so tests can compare
            // decoded output with the exact samples written.
            WavSamples = Sine(2 * Rate, 2, 440, 880, 10000);
            Wav = _dir.File("sine.wav");
            WaveFileWriter.WriteToWave(Wav, ToBytes(WavSamples), Rate, 2);

            Mp3 = _dir.File("sine.mp3");
            var psi = new ProcessStartInfo("ffmpeg", "-v error -y -i \"" + Wav + "\" -codec:a libmp3lame -b:a 192k \"" + Mp3 + "\"")
            { UseShellExecute = false, RedirectStandardError = true };
            using (var p = Process.Start(psi))
            {
                // Standard error is redirected, so it is drained before WaitForExit; otherwise a
                // full pipe could leave ffmpeg and the test waiting on each other.
                p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException("ffmpeg failed");
            }
        }

        public string File(string name) => _dir.File(name);

        /// <summary>
        /// Channel 0 takes freqLeft and every other channel takes freqRight. Each value is
        /// round(amplitude * sin(2π f i / Rate)), interleaved frame by frame. For 440 Hz, frame 25
        /// is about a quarter period, so it gives nearly the full amplitude. Amplitudes must fit a
        /// short.
        /// </summary>
        public static short[] Sine(int frames, int channels, double freqLeft, double freqRight, double amplitude)
        {
            var s = new short[frames * channels];
            for (int i = 0; i < frames; i++)
                for (int c = 0; c < channels; c++)
                    s[i * channels + c] = (short)Math.Round(amplitude * Math.Sin(2 * Math.PI * (c == 0 ? freqLeft : freqRight) * i / Rate));
            return s;
        }

        /// <summary>Writes a stereo 440 Hz WAV of amplitude 8000: silentMs of silence, then toneMs of tone.</summary>
        public static string WriteTone(string path, int toneMs, int silentMs = 0)
        {
            short[] tone = Sine(Rate * toneMs / 1000, 2, 440, 440, 8000);
            // Silence takes 4 bytes per frame (2 channels of 2 bytes). With silentMs 3000 that is
            // 132300 frames, or 529200 bytes. A new array is zeroed, so the part before the tone
            // is silence.
            var data = new byte[Rate * silentMs / 1000 * 4 + tone.Length * 2];
            // The tone is copied to the tail of the buffer, so the silence comes first.
            Buffer.BlockCopy(tone, 0, data, data.Length - tone.Length * 2, tone.Length * 2);
            WaveFileWriter.WriteToWave(path, data, Rate, 2);
            return path;
        }

        public static byte[] ToBytes(short[] s)
        {
            var b = new byte[s.Length * 2];
            Buffer.BlockCopy(s, 0, b, 0, b.Length);
            return b;
        }

        /// <summary>
        /// count is a byte count. An odd last byte is dropped because count / 2 rounds down.
        /// </summary>
        public static short[] ToShorts(byte[] b, int count)
        {
            var s = new short[count / 2];
            Buffer.BlockCopy(b, 0, s, 0, s.Length * 2);
            return s;
        }

        /// <summary>
        /// Reads until Read returns 0 or less. chunk only sets the buffer size, not the total read.
        /// </summary>
        public static byte[] ReadAll(IAudioFile file, int chunk = 4096)
        {
            using (var ms = new MemoryStream())
            {
                var buf = new byte[chunk];
                int n;
                while ((n = file.Read(buf, (uint)buf.Length)) > 0)
                    ms.Write(buf, 0, n);
                return ms.ToArray();
            }
        }

        public static short[] Decode(string path)
        {
            var f = new FfmpegDecodedFile();
            f.Open(path);
            byte[] d = ReadAll(f);
            f.Close();
            return ToShorts(d, d.Length);
        }

        /// <summary>RMS of one channel of interleaved samples.</summary>
        public static double Rms(short[] s, int channels, int channel, int from = 0, int to = -1)
        {
            if (to < 0) to = s.Length / channels;
            double sum = 0;
            for (int i = from; i < to; i++) sum += (double)s[i * channels + channel] * s[i * channels + channel];
            // Max(1, ...) makes an empty range return 0 instead of dividing by zero. A full sine
            // of amplitude 10000 gives about 7071.
            return Math.Sqrt(sum / Math.Max(1, to - from));
        }

        public void Dispose() => _dir.Dispose();
    }
}
