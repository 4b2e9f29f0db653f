using System;
using System.IO;
using AudioEngineNet;
using AudioEngineNet.Utilities;
using Xunit;

namespace Backend.Tests.AudioEngine
{
    public class DecodeTests : IClassFixture<TestAudio>
    {
        private readonly TestAudio _a;
        public DecodeTests(TestAudio a) { _a = a; }

        [Fact]
        public void WholeFileDecode_WavIsExact_Mp3HasItsLengthAndLevel()
        {
            var wav = new FfmpegDecodedFile();
            Assert.Equal(1, wav.Open(_a.Wav));
            Assert.Equal(1, wav.GetInfo(out WaveInfo info));
            Assert.Equal(2 * TestAudio.Rate * 4, info.ByteLength);
            Assert.Equal(2000, info.TotalDuration);
            Assert.Equal(2, info.Channels);
            byte[] data = TestAudio.ReadAll(wav);
            Assert.Equal(_a.WavSamples, TestAudio.ToShorts(data, data.Length));
            // Seek takes milliseconds like the other files: 1500 ms is frame 66150.
            Assert.True(wav.Seek(1500));
            var buf = new byte[8];
            wav.Read(buf, 8);
            Assert.Equal(_a.WavSamples[66150 * 2 + 1], BitConverter.ToInt16(buf, 2));
            wav.Close();

            var mp3 = new FfmpegDecodedFile();
            Assert.Equal(1, mp3.Open(_a.Mp3));
            mp3.GetInfo(out WaveInfo mp3Info);
            byte[] mp3Data = TestAudio.ReadAll(mp3);
            int frames = mp3Data.Length / 4;
            Assert.InRange(frames, 2 * TestAudio.Rate - 1152, 2 * TestAudio.Rate + 2304);
            short[] s = TestAudio.ToShorts(mp3Data, mp3Data.Length);
            Assert.InRange(TestAudio.Rms(s, 2, 0, 4410, 80000), 6700, 7450);   // 10000 / sqrt(2)
            Assert.InRange(TestAudio.Rms(s, 2, 1, 4410, 80000), 6700, 7450);
            mp3.Close();

            Assert.Equal(-1, new FfmpegDecodedFile().Open(_a.File("missing.mp3")));
        }

        [Fact]
        public void StreamingDecode_SeeksInMilliseconds_AndResamples()
        {
            var dec = new FfmpegStreamingDecoder();
            Assert.Equal(1, dec.Open(_a.Wav));
            Assert.Equal(1, dec.GetInfo(out WaveInfo info));
            Assert.Equal(2000, info.TotalDuration);
            Assert.True(dec.Seek(500));
            byte[] data = TestAudio.ReadAll(dec, 1000);
            Assert.Equal(1500 * TestAudio.Rate / 1000 * 4, data.Length);
            var expected = new short[data.Length / 2];
            Array.Copy(_a.WavSamples, 22050 * 2, expected, 0, expected.Length);
            Assert.Equal(expected, TestAudio.ToShorts(data, data.Length));
            dec.Close();

            // MP3 resampled to 48 kHz: the length estimate 012 uses, and the decoded length.
            var mp3 = new FfmpegStreamingDecoder();
            mp3.SetFreq(48000);
            Assert.Equal(1, mp3.Open(_a.Mp3));
            Assert.InRange(mp3.GetEstimatedDurationSeconds(), 1.95, 2.1);
            mp3.GetFormat(out WaveFormatEx fmt);
            Assert.Equal(48000u, fmt.SamplesPerSec);
            Assert.True(mp3.Seek(1000));
            int frames = TestAudio.ReadAll(mp3).Length / 4;
            Assert.InRange(frames, 48000 - 1500, 48000 + 2600);
            mp3.Close();
        }

        [Fact]
        public void WeightedOverlapAdd_FeedsSpectraToBeatDetector_AndPassesAudioThrough()
        {
            // 3 s: 100 ms bursts of 60 Hz every 500 ms from 0.5 s on, silence between them.
            var pcm = new short[3 * TestAudio.Rate * 2];
            short[] burst = TestAudio.Sine(TestAudio.Rate / 10, 2, 60, 60, 20000);
            for (int beat = 1; beat < 6; beat++)
                Array.Copy(burst, 0, pcm, beat * TestAudio.Rate / 2 * 2, burst.Length);
            string path = _a.File("beats.wav");
            WaveFileWriter.WriteToWave(path, TestAudio.ToBytes(pcm), TestAudio.Rate, 2);

            var inner = new FfmpegDecodedFile();
            inner.Open(path);
            var detector = new BassStyleBeatDetector();
            IAudioFile wola = new WeightedOverlapAddAudioFile(inner, 1024, 0.5, FftTools.GenerateWindow(FftTools.hammingWindow, 1024), detector);
            wola.Open(string.Empty);
            byte[] data = TestAudio.ReadAll(wola);

            var beats = detector.GetBeatTimes();
            Assert.Equal(5, beats.Count);
            for (int i = 0; i < 5; i++)
                Assert.InRange(beats[i], 0.5 * (i + 1) - 0.03, 0.5 * (i + 1) + 0.03);
            // The processor only reads, so the audio comes out as it went in.
            short[] s = TestAudio.ToShorts(data, data.Length);
            Assert.InRange(s.Length / 2, 3 * TestAudio.Rate - 1024, 3 * TestAudio.Rate);
            for (int i = TestAudio.Rate / 2; i < TestAudio.Rate / 2 + 2000; i += 7)
                Assert.InRange(s[i * 2 + 1] - pcm[i * 2 + 1], -2, 2);
            // Close through the interface reaches the inner file; a second Close does not destroy
            // the plans again.
            wola.Close();
            Assert.False(inner.IsOpened);
            wola.Close();

            // Reads of a size that is not a whole number of hops neither drop nor insert samples.
            inner.Open(path);
            wola = new WeightedOverlapAddAudioFile(inner, 1024, 0.5, FftTools.GenerateWindow(FftTools.hammingWindow, 1024), null);
            wola.Open(string.Empty);
            data = TestAudio.ReadAll(wola, 3840);
            s = TestAudio.ToShorts(data, data.Length);
            Assert.InRange(s.Length / 2, 3 * TestAudio.Rate - 1024, 3 * TestAudio.Rate);
            for (int i = TestAudio.Rate / 2; i < s.Length / 2; i += 7)
                Assert.InRange(s[i * 2 + 1] - pcm[i * 2 + 1], -2, 2);
            wola.Close();
        }

        [Fact]
        public void Cutlist_PlaysCueInToCueOut_WithFadeIn()
        {
            var inner = new FfmpegDecodedFile();
            inner.Open(_a.Wav);
            var cut = new CutlistFile();
            Assert.Equal(0, cut.Attach(inner, 500, 500, 400, 400));
            Assert.Equal(1, cut.Attach(inner, 500, 700, 1500, 1500));
            Assert.Equal(1, cut.GetInfo(out WaveInfo info));
            Assert.Equal(1000, info.TotalDuration);
            byte[] data = TestAudio.ReadAll(cut, 4410);
            Assert.Equal(TestAudio.Rate * 4, data.Length);
            short[] s = TestAudio.ToShorts(data, data.Length);
            // Fade in over the first 200 ms (8820 frames), full level after it.
            double early = TestAudio.Rms(s, 2, 0, 0, 2205);
            double late = TestAudio.Rms(s, 2, 0, 8820, 44100);
            Assert.InRange(late, 7000, 7150);
            Assert.True(early < late * 0.3);
            Assert.True(TestAudio.Rms(s, 2, 0, 6615, 8820) > early * 2);
        }

        [Fact]
        public void AudioIndex_FromDecodedWave_SavesAndLoads()
        {
            var dec = new FfmpegDecodedFile();
            dec.Open(_a.Wav);
            dec.GetInfo(out WaveInfo info);
            byte[] data = TestAudio.ReadAll(dec);
            AudioIndex index = AudioIndex.CreateFromWaveData(data, info);
            Assert.Equal((uint)data.Length, index.SamplesTotal);
            Assert.Equal(10000, index.PeakLeft);

            string path = _a.File("sine.soundx");
            index.SaveToFile(path);
            Assert.True(AudioIndex.CheckFile(path));
            AudioIndex loaded = AudioIndex.LoadFromFile(path);
            Assert.True(loaded.HasRmsMarker);
            Assert.Equal(index.EnergySamples, loaded.EnergySamples);
            Assert.Equal(index.TotalDuration, loaded.TotalDuration);
            Assert.Equal(index.MaxEnergy, loaded.MaxEnergy);
            for (int i = 0; i < index.Samples.Length; i++)
                Assert.Equal(index.Samples[i].Energy, loaded.Samples[i].Energy);

            File.WriteAllBytes(path, new byte[] { (byte)'i', (byte)'D', (byte)'x', 3, 0, 0 });
            Assert.Throws<EndOfStreamException>(() => AudioIndex.LoadFromFile(path));
        }
    }
}
