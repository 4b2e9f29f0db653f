/*
 * Runs each output from AudioOutFactory and checks what it produced. The wave and WASAPI outputs
 * are pointed at a temp folder through WINMM_OUT_DIR, and the WAV they leave there is read back.
 * The realtime output is checked by catching its UDP datagrams. The recorder is checked through
 * its console report and by closing it while a reader is blocked. Stopwatch bounds require every
 * run to take about real time, and WINMM_OUT_DIR is cleared in finally blocks.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AudioEngineNet;
using AudioEngineNet.Output;
using Xunit;

namespace Backend.Tests.AudioEngine
{
    public class OutputTests : IClassFixture<TestAudio>
    {
        private readonly TestAudio _a;
        public OutputTests(TestAudio a) { _a = a; }

        /// <summary>
        /// Count is raised with Interlocked because SoundDone arrives on the playback thread, and
        /// Done lets the test thread wait for it with a timeout.
        /// </summary>
        private sealed class Report : IAudioOutReport
        {
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public int Count;
            public void SoundDone(uint device, int channel) { Interlocked.Increment(ref Count); Done.Set(); }
        }

        /// <summary>Samples of the one WAV the winmm stand-in wrote into dir.</summary>
        private static short[] PlayedWav(string dir)
        {
            string[] files = Directory.GetFiles(dir, "*.wav");
            Assert.Single(files);
            byte[] b = File.ReadAllBytes(files[0]);
            // Checks the canonical 44-byte WAV header, where offset 40 holds the data size and
            // offset 24 the sample rate. From byte 44 on, the data is 16-bit samples, so a 35
            // 328-byte file gives 17 642 shorts.
            Assert.Equal(b.Length - 44, BitConverter.ToInt32(b, 40));
            Assert.Equal(44100, BitConverter.ToInt32(b, 24));
            var s = new short[(b.Length - 44) / 2];
            Buffer.BlockCopy(b, 44, s, 0, s.Length * 2);
            return s;
        }

        [Fact]
        public void WaveOut_PlaysDecodedMp3InRealTime_WithVolumeAndFade()
        {
            using (var outDir = new TempDir())
            {
                Environment.SetEnvironmentVariable("WINMM_OUT_DIR", outDir.Path);
                try
                {
                    AudioOutCreation creation = AudioOutFactory.Create("waveOut: Stand-in Output (High Definition Audio) ");
                    Assert.IsType<CFinalWaveOut>(creation.Output);
                    IAudioOut output = creation.Output;
                    var report = new Report();
                    output.SetReporting(report);
                    // Left is set to 32768 of 65536 and right to full. The checks below expect
                    // left = decoded × 32768 / 65536 (1000 becomes 500) and right unchanged.
                    output.SetVolume(32768, 65536);

                    var file = new FfmpegDecodedFile();
                    file.Open(_a.Mp3);
                    var clock = Stopwatch.StartNew();
                    Assert.True(output.Play(file));
                    Thread.Sleep(400);
                    int playTime = output.GetPlayTime();
                    // After a 400 ms sleep, the reported play time must lie between 200 and 800
                    // ms, so playback runs at real pace.
                    Assert.InRange(playTime, 200, 800);
                    Assert.True(output.Fade());
                    Assert.True(report.Done.WaitOne(5000));
                    long elapsed = clock.ElapsedMilliseconds;
                    Assert.True(SpinWait.SpinUntil(() => !output.IsPlaying(), 2000)); // SoundDone comes from the playback thread before it ends
                    Assert.Equal(1, report.Count);
                    Assert.False(file.IsOpened);

                    short[] decoded = TestAudio.Decode(_a.Mp3);
                    short[] played = PlayedWav(outDir.Path);
                    // The fade started at about 0.4 s plus the queued buffers; it steps once per frame,
                    // so it takes the default 1 s.
                    int frames = played.Length / 2;
                    // Frames are interleaved stereo pairs, and 61 740 to 74 970 frames is 1.4 to
                    // 1.7 s at 44 100 Hz. Elapsed wall time may not fall more than 50 ms short of
                    // that audio length.
                    Assert.InRange(frames, (int)(1.4 * 44100), (int)(1.7 * 44100));
                    Assert.InRange(elapsed, frames * 1000L / 44100 - 50, frames * 1000L / 44100 + 1000);
                    // Before the fade: the decoded samples, left at half volume.
                    for (int i = 0; i < 8000; i++)
                    {
                        // Integer division truncates toward zero, so a decoded -3 becomes -1 on
                        // the left.
                        Assert.Equal((short)(decoded[i * 2] * 32768 / 65536), played[i * 2]);
                        Assert.Equal(decoded[i * 2 + 1], played[i * 2 + 1]);
                    }
                    // At the end of the fade the level is near silence.
                    Assert.InRange(TestAudio.Rms(played, 2, 1, frames - 2000, frames), 0, 600);
                    // A window before the fade must still be at normal level, so the near-silence
                    // bound above comes from the fade.
                    Assert.InRange(TestAudio.Rms(played, 2, 1, 4000, 8000), 6500, 7500);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("WINMM_OUT_DIR", null);
                }
            }
        }

        [Fact]
        public void Factory_ResolvesSpecs_AndWasapiReachesTheDevice()
        {
            // Each unresolvable spec yields no output and a Decision text for its case: an unknown
            // waveOut name, a wasapi spec without a device id, a rejected realtime spec and an
            // unknown renderer prefix.
            Assert.Null(AudioOutFactory.Create("waveOut:Nepostojeci").Output);
            Assert.Equal("waveOut ime nije razrijeseno", AudioOutFactory.Create("waveOut:Nepostojeci").Decision);
            Assert.Equal("wasapi spec nema deviceId", AudioOutFactory.Create("wasapi:Zvucnici").Decision);
            Assert.Equal("neispravan realtime spec", AudioOutFactory.Create("realtime:mix|rate=12345").Decision);
            Assert.Equal("nepoznat renderer", AudioOutFactory.Create("asio:1").Decision);

            using (var outDir = new TempDir())
            {
                Environment.SetEnvironmentVariable("WINMM_OUT_DIR", outDir.Path);
                try
                {
                    AudioOutCreation creation = AudioOutFactory.Create("wasapi:Zvucnici|{0.0.0.00000000}.{5f0c2a51-7d3e-4a8b-9c61-000000000001}");
                    Assert.IsType<CWasapiOut>(creation.Output);
                    var report = new Report();
                    creation.Output.SetReporting(report);
                    var cut = new CutlistFile();
                    var file = new FfmpegDecodedFile();
                    file.Open(_a.Wav);
                    cut.Attach(file, 0, 0, 200, 200);
                    Assert.True(creation.Output.Play(cut));
                    Assert.True(report.Done.WaitOne(3000));
                    // 200 ms of stereo at 44 100 Hz is 200 × 44100 / 1000 × 2 = 17 640 samples.
                    Assert.Equal(200 * 44100 / 1000 * 2, PlayedWav(outDir.Path).Length);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("WINMM_OUT_DIR", null);
                }
            }
        }

        [Fact]
        public void Realtime_SendsPcmToUdpAtItsRate()
        {
            // Port 0 lets the system pick a free loopback port, which then goes into the spec.
            using (var listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                int port = ((IPEndPoint)listener.Client.LocalEndPoint).Port;
                AudioOutCreation creation = AudioOutFactory.Create("realtime:mix|rate=44100|udp=127.0.0.1:" + port);
                var output = Assert.IsType<RealtimeAudioOut>(creation.Output);
                Assert.Equal(44100, ((IFixedSampleRateOutput)output).SampleRate);
                try
                {
                    var report = new Report();
                    output.SetReporting(report);
                    var cut = new CutlistFile();
                    var file = new FfmpegDecodedFile();
                    file.Open(_a.Wav);
                    cut.Attach(file, 0, 0, 500, 500);
                    var clock = Stopwatch.StartNew();
                    Assert.True(output.Play(cut));

                    var received = new MemoryStream();
                    // If datagrams stop, Receive throws after 2 s instead of hanging the test.
                    listener.Client.ReceiveTimeout = 2000;
                    // 500 ms of 16-bit stereo is 22 050 frames × 4 bytes = 88 200 bytes.
                    while (received.Length < 500 * 44100 / 1000 * 4)
                    {
                        IPEndPoint from = null;
                        byte[] datagram = listener.Receive(ref from);
                        received.Write(datagram, 0, datagram.Length);
                    }
                    Assert.True(report.Done.WaitOne(2000));
                    // At least 450 ms must pass, so the cut is paced at its rate rather than sent
                    // at once.
                    Assert.InRange(clock.ElapsedMilliseconds, 450, 2000);
                    byte[] data = received.ToArray();
                    var expected = new short[500 * 44100 / 1000 * 2];
                    Array.Copy(_a.WavSamples, expected, expected.Length);
                    Assert.Equal(expected, TestAudio.ToShorts(data, data.Length));
                }
                finally
                {
                    output.Dispose();
                }
            }
        }

        [Fact]
        public void RecorderTest_RecordsFiveSecondsOfSilence()
        {
            // A spec that differs from the accepted one below in its third and fourth fields is
            // refused with -3.
            Assert.Equal(-3, new CWaveInRecorder().Open("wavein://1;2;44101;176404;4;16;0;0;5000"));

            TextWriter console = Console.Out;
            var captured = new StringWriter();
            var clock = Stopwatch.StartNew();
            Console.SetOut(captured);
            try
            {
                RecorderTest.Main();
            }
            finally
            {
                Console.SetOut(console);
            }
            string text = captured.ToString();
            Assert.Contains("Recording started...", text);
            // The total 882 000 equals 5 × 176 400, and the 4.8 to 9 s window shows the recording
            // took real time.
            Assert.Contains("total: 882000" + Environment.NewLine + "Recording finished", text);
            Assert.InRange(clock.ElapsedMilliseconds, 4800, 9000);

            // A Read waiting for data returns when another thread closes the recorder.
            var recorder = new CWaveInRecorder();
            Assert.Equal(0, recorder.Open("wavein://1;2;44100;176400;4;16;0;0;5000"));
            // The reader loops until Read returns 0 or less. Close on the test thread must release
            // a blocked Read, or Join fails after 2 s.
            var reader = new Thread(() => { var data = new byte[8192]; while (recorder.Read(data, 8192) > 0) { } });
            reader.Start();
            Thread.Sleep(300);
            recorder.Close();
            Assert.True(reader.Join(2000));
        }
    }
}
