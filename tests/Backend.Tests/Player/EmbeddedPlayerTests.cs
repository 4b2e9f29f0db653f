/*
 * Tests the embedded pre-listen player inside a shown WinForms form, on tone files written into a
 * per-test temporary directory. Each test builds a PlayerHost in a using block and then calls the
 * player. Because loading and playback finish in the background, each test polls with Ui.WaitFor
 * until the player or its waveform reports the expected state. The tests cover building and
 * reusing the .soundx index, extracting audio from video with ffmpeg, and hook playback captured
 * as WAV files in a directory named by WINMM_OUT_DIR. They also cover the transport controls and
 * mouse drags on the waveform, sent through Control's protected handlers by reflection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AudioEngineNet;
using AudioEngineNet.Utilities;
using Backend.Tests.AudioEngine;
using Backend.Tests.CalneRa;
using MilaRo;
using Xunit;

namespace Backend.Tests.Player
{
    /// <summary>The pre-listen player in a shown form, on audio the test writes.</summary>
    public sealed class PlayerHost : IDisposable
    {
        public readonly TempDir Dir = new TempDir();
        public readonly Form Form = new Form();
        public readonly EmbeddedPlayerControl Player = new EmbeddedPlayerControl();
        /// <summary>
        /// Single throws unless the player has exactly one WaveformControl child.
        /// </summary>
        public WaveformControl Wave => Player.Controls.OfType<WaveformControl>().Single();

        public PlayerHost()
        {
            Form.Controls.Add(Player);
            // Showing the form creates window handles for the form and the player inside it.
            Form.Show();
        }

        public void Dispose()
        {
            // Disposing the form also disposes its child controls, including the player, before
            // the temporary directory is removed.
            Form.Dispose();
            Dir.Dispose();
        }
    }

    public class EmbeddedPlayerTests
    {
        [Fact]
        public void SetFile_BuildsSidecarAndReadsAnalysis_ThenLoadsTheSidecar()
        {
            using (var h = new PlayerHost())
            {
                string wav = TestAudio.WriteTone(h.Dir.File("song.wav"), 2000);
                // The beat at 9.0 s lies past the end of the 2000 ms tone.
                File.WriteAllText(wav + ".analysis.json",
                    "{\"Success\":true,\"Bpm\":120,\"BeatTimesSeconds\":[0.5,1.0,9.0]}");

                h.Player.SetFile(wav);
                // AudioIndex stays null until loading finishes, so the test waits on it.
                Ui.WaitFor(() => h.Wave.AudioIndex != null);
                Assert.False(h.Wave.IsLoading);
                Assert.Equal(200, h.Wave.AudioIndex.Samples.Length);      // one per 10 ms
                // The index built from the WAV is saved next to it as a .soundx sidecar, which
                // CheckFile accepts.
                Assert.True(AudioIndex.CheckFile(wav + ".soundx"));
                // Beats past the end of the track (plus 0.5 s) are dropped.
                Assert.Equal(new[] { 0.5, 1.0 }, h.Wave.BeatTimesSeconds);

                // A sidecar newer than the file is taken as it is; the hook is clamped to its length.
                var samples = Enumerable.Repeat(new SampleInfo { Energy = 7 }, 50).ToArray();
                // The 500 given here is the value that the hook's cue-out of 1500 is clamped to
                // below.
                new AudioIndex(0, 0, 0, 50, 7, 500, samples).SaveToFile(wav + ".soundx");
                // Setting the timestamp a minute ahead makes the sidecar newer than the WAV, so it
                // is loaded as it is and not rebuilt.
                File.SetLastWriteTimeUtc(wav + ".soundx", DateTime.UtcNow.AddMinutes(1));
                h.Player.Hook = new HookDefinition { CueInMs = 100, FadeInMs = 200, EOMMs = 300, CueOutMs = 1500 };

                h.Player.SetFile(wav);
                Ui.WaitFor(() => h.Wave.AudioIndex != null);
                Assert.Equal(50, h.Wave.AudioIndex.Samples.Length);
                Assert.Equal(7, h.Wave.AudioIndex.Samples[0].Energy);
                Assert.Equal(500, h.Player.Hook.CueOutMs);
                // Player and waveform hold one hook instance, so the clamp changes the same object
                // both of them show.
                Assert.Same(h.Player.Hook, h.Wave.Hook);
            }
        }

        [Fact]
        public void SetFile_OnVideoWritesItsWavExtract()
        {
            using (var h = new PlayerHost())
            {
                string wav = TestAudio.WriteTone(h.Dir.File("clip-audio.wav"), 1000);
                string video = h.Dir.File("clip.mp4");
                // This muxes one second of 16x16 black video with the 1000 ms tone into an MP4.
                // -shortest ends the file at the shorter stream. It needs ffmpeg on the PATH.
                var psi = new ProcessStartInfo("ffmpeg", "-v error -y -f lavfi -i color=c=black:s=16x16:d=1 -i \"" + wav +
                    "\" -shortest -c:v mpeg4 -c:a aac \"" + video + "\"") { UseShellExecute = false };
                using (var p = Process.Start(psi)) { p.WaitForExit(); Assert.Equal(0, p.ExitCode); }

                h.Player.SetFile(video);
                Ui.WaitFor(() => h.Wave.AudioIndex != null);
                // Once loading is done, no .wav.tmp file is left, and the extract is found at
                // video + ".wav".
                Assert.False(File.Exists(video + ".wav.tmp"));
                Assert.Equal(video + ".wav", VideoFileTypes.ResolvePlaybackPath(video));
                var extract = new FfmpegDecodedFile();
                Assert.Equal(1, extract.Open(video + ".wav"));
                extract.GetInfo(out WaveInfo info);
                extract.Close();
                // The range leaves some slack around 1000 ms for the AAC encoding.
                Assert.InRange(info.TotalDuration, 950, 1100);
            }
        }

        /// <summary>Frames of the one WAV the winmm stand-in wrote into dir.</summary>
        private static int PlayedFrames(string dir)
        {
            string[] files = Directory.GetFiles(dir, "waveout-*.wav");
            Assert.Single(files);
            // In a canonical 44-byte WAV header, offset 40 holds the data chunk size, which is
            // divided here by 4 bytes per frame.
            return BitConverter.ToInt32(File.ReadAllBytes(files[0]), 40) / 4;
        }

        [Fact]
        public void PlayHook_PlaysExactlyCueInToCueOut_OnTheChosenDevice()
        {
            using (var h = new PlayerHost())
            using (var outDir = new TempDir())
            {
                string wav = TestAudio.WriteTone(h.Dir.File("hook.wav"), 2000);
                // The variable is process-wide and names the directory that receives the output
                // WAVs, so it is cleared in finally.
                Environment.SetEnvironmentVariable("WINMM_OUT_DIR", outDir.Path);
                try
                {
                    h.Player.SetOutputDevice("waveOut:Stand-in Output (High Definition Audio)", 0);
                    h.Player.SetFile(wav);
                    // Cue-in 500 to cue-out 1500 gives 1000 ms of playback, which is
                    // TestAudio.Rate frames.
                    h.Player.Hook = new HookDefinition { CueInMs = 500, FadeInMs = 600, EOMMs = 1400, CueOutMs = 1500 };
                    h.Player.PlayHook();
                    Assert.True(h.Player.IsPlaying);
                    Assert.True(h.Wave.IsPlaying);
                    // Waiting past 600 ms, the fade-in point, makes sure audio has flowed for some
                    // time before the spectrum is read.
                    Ui.WaitFor(() => h.Player.PlaybackPositionMillis > 600);
                    // The spectrum is fed from the playing audio.
                    var spectrum = h.Player.Controls.OfType<SpectrumControl>().Single();
                    // The private _smoothedFft field is read by reflection. A non-empty array
                    // shows that the spectrum has received samples.
                    var fft = (Array)typeof(SpectrumControl).GetField("_smoothedFft", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spectrum);
                    Assert.NotEqual(0, fft.Length);

                    // Playback has to stop on its own at cue-out within 6000 ms.
                    Ui.WaitFor(() => !h.Player.IsPlaying && !h.Wave.IsPlaying, 6000);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("WINMM_OUT_DIR", null);
                }
                // Cue-in to cue-out is 1 s; the overlap-add stage ends on whole 512-frame hops.
                Assert.InRange(PlayedFrames(outDir.Path), TestAudio.Rate - 512, TestAudio.Rate);
            }
        }

        [Fact]
        public void PlayPauseSeekStop_MoveThePositionThroughTheDevice()
        {
            using (var h = new PlayerHost())
            {
                string wav = TestAudio.WriteTone(h.Dir.File("song.wav"), 4000);
                // An unknown device falls back to the wave mapper.
                h.Player.SetOutputDevice("waveOut:Nepostojeci", 3);
                h.Player.SetFile(wav);
                h.Player.Play();
                // The position moves only while the device is playing, so reaching 300 ms shows
                // that playback started.
                Ui.WaitFor(() => h.Player.PlaybackPositionMillis >= 300);
                Assert.True(h.Player.IsPlaying);

                h.Player.Pause();
                double paused = h.Player.PlaybackPositionMillis;
                Assert.False(h.Player.IsPlaying);
                // The upper bound of 1500 leaves room for slow polling between the two calls.
                Assert.InRange(paused, 300, 1500);
                var pause = Stopwatch.StartNew();
                Ui.WaitFor(() => pause.ElapsedMilliseconds >= 100);
                // The position is checked for exact equality after 100 ms of UI pumping, which
                // shows it does not move while paused.
                Assert.Equal(paused, h.Player.PlaybackPositionMillis);

                // Play resumes from the pause; a seek while playing restarts there.
                h.Player.Play();
                Ui.WaitFor(() => h.Player.PlaybackPositionMillis > paused + 100);
                h.Player.SeekAbsolute(2500);
                Assert.True(h.Player.IsPlaying);
                Ui.WaitFor(() => h.Player.PlaybackPositionMillis > 2600);

                h.Player.Stop();
                Assert.False(h.Player.IsPlaying);
                // Stop returns the position to 0 as well as stopping playback.
                Assert.Equal(0, h.Player.PlaybackPositionMillis);
            }
        }

        /// <summary>
        /// This invokes Control's protected mouse handler by reflection with a single click,
        /// instead of sending real input.
        /// </summary>
        private static void Mouse(Control c, string method, MouseButtons button, int x, int y)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(c, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
        }

        /// <summary>
        /// The drag has one move, so the control sees only the start and end points.
        /// </summary>
        private static void Drag(Control c, int x0, int y0, int x1, int y1)
        {
            Mouse(c, "OnMouseDown", MouseButtons.Left, x0, y0);
            Mouse(c, "OnMouseMove", MouseButtons.Left, x1, y1);
            Mouse(c, "OnMouseUp", MouseButtons.Left, x1, y1);
        }

        [Fact]
        public void DraggingHookGripsRaisesHookChanged_ClickingTheWaveSeeks()
        {
            using (var h = new PlayerHost())
            {
                // 10 s in 860 px: 0.86 px per 10 ms sample.
                h.Wave.AudioIndex = new AudioIndex(0, 0, 0, 1000, 100, 10000,
                    Enumerable.Repeat(new SampleInfo { Energy = 100 }, 1000).ToArray());
                // At 0.86 px per 10 ms, the hook points sit at x = 86, 172, 688 and 774.
                h.Player.Hook = new HookDefinition { CueInMs = 1000, FadeInMs = 2000, EOMMs = 8000, CueOutMs = 9000 };
                HookDefinition changed = null;
                // The handler keeps the last hook raised, so resetting changed to null shows
                // whether a gesture raised the event.
                h.Player.HookChanged += (s, hook) => changed = hook;

                // The EOM grip stands on the time scale at x = 688; dragged to x = 430 it is 5 s.
                Drag(h.Wave, 688, 100, 430, 100);
                Assert.NotNull(changed);
                // 430 px / 0.86 = 500 samples = 5000 ms, and only EOM moves.
                Assert.Equal(new[] { 1000, 2000, 5000, 9000 }, new[] { changed.CueInMs, changed.FadeInMs, changed.EOMMs, changed.CueOutMs });
                Assert.Same(changed, h.Player.Hook);

                // The cue-in grip hangs from the top at x = 86; it cannot pass fade-in.
                changed = null;
                // x = 500 would be about 5814 ms, which is past fade-in, so cue-in stops at 2000.
                Drag(h.Wave, 86, 5, 500, 5);
                Assert.Equal(2000, changed.CueInMs);

                // A click away from the grips moves the playback pointer there.
                changed = null;
                // 344 px / 0.86 = 400 samples = 4000 ms.
                Mouse(h.Wave, "OnMouseDown", MouseButtons.Left, 344, 50);
                Mouse(h.Wave, "OnMouseUp", MouseButtons.Left, 344, 50);
                Assert.Null(changed);
                // A precision of 0 rounds the position before the comparison.
                Assert.Equal(4000, h.Player.PlaybackPositionMillis, 0);
            }
        }
    }
}
