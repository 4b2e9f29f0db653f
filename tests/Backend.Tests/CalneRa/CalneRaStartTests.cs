/*
 * Exercises CalneRa from its entry points: option parsing, the soundx self-test, the latency
 * batch, the main window and the single-instance hand-over. The window tests seed a
 * CalneRaProfile. They drive the form with Ui.Click and Ui.WaitFor, which pump messages while
 * items load. The self-test and batch tests write real files into a TempDir and read their reports
 * back.
 */
using System;
using System.Diagnostics;
using System.IO;
using AudioEngineNet;
using AudioEngineNet.Utilities;
using Backend.Tests.AudioEngine;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CalneRaNet;
using CommandLine;
using Xunit;

namespace Backend.Tests.CalneRa
{
    public class CalneRaStartTests
    {
        private static Options Parse(params string[] args)
        {
            // WithParsed runs only on success, so parsed stays null for a failed parse, which the
            // unknown-option check relies on.
            Options parsed = null;
            Parser.Default.ParseArguments<Options>(args).WithParsed(o => parsed = o);
            return parsed;
        }

        [Fact]
        public void OptionsParseTheSingleDashProfileAndRejectUnknownOptions()
        {
            // The single-dash -profile form must parse alongside a double-dash switch.
            Assert.True(Parse("-profile", "Demo", "--test-hook-clipboard").TestHookClipboard);
            Assert.Null(Parse("--no-such-option"));
        }

        [Fact]
        public void SoundxSelfTestPassesOnAGeneratedFileWithItsSidecar()
        {
            using (var dir = new TempDir())
            {
                byte[] data = TestAudio.ToBytes(TestAudio.Sine(2 * 44100, 2, 440, 440, 7000));
                string wav = dir.File("ton.wav");
                WaveFileWriter.WriteToWave(wav, data, 44100, 2);
                var info = new WaveInfo { ByteLength = data.Length, Seconds = 2, Channels = 2, SamplingFrequency = 44100 };
                // The sidecar is built from the same PCM as the WAV, so the self-test compares a
                // file with an index of identical data.
                AudioIndex.CreateFromWaveData(data, info).SaveToFile(wav + ".soundx");
                string cwd = Environment.CurrentDirectory;
                // SoundxTest.Run writes its report into the current directory, which is why the
                // report is read by relative name and the directory is restored afterwards.
                Environment.CurrentDirectory = dir.Path;
                try
                {
                    Assert.Equal(0, SoundxTest.Run(wav));
                    string report = File.ReadAllText("soundx-test-result.txt");
                    Assert.Contains("parity mean-abs-diff", report);
                    Assert.EndsWith("RESULT: PASS", report.Trim());
                }
                finally
                {
                    Environment.CurrentDirectory = cwd;
                }
            }
        }

        [Fact]
        public void LatencyBatchGivesAnUnreadableVideoAnOpenFailedRowAndGoesOn()
        {
            using (var dir = new TempDir())
            {
                File.WriteAllText(dir.File("a.mp4"), "nije video");
                // a.mp4 holds text, not video, while b.mp4 is a real two-second clip made by
                // ffmpeg, which must be on the path.
                var psi = new ProcessStartInfo("ffmpeg", "-v error -f lavfi -i testsrc=size=64x48:duration=2 -f lavfi -i sine=duration=2 -c:v mpeg4 \"" +
                    dir.File("b.mp4") + "\"") { UseShellExecute = false };
                using (var p = Process.Start(psi)) { p.WaitForExit(); Assert.Equal(0, p.ExitCode); }
                // Run returns 0 although one file could not be opened.
                Assert.Equal(0, AudioLatencyBatch.Run(dir.Path, null, 0, 1));
                var rows = File.ReadAllLines(dir.File("alb-net.csv")).Skip(1).Select(r => r.Split(',')).ToArray();
                // Each file gives two rows, in name order, with the quoted name in column 2 and
                // the status in column 28. The summary counts files, not rows.
                Assert.Equal(new[] { "\"a.mp4\"", "\"a.mp4\"", "\"b.mp4\"", "\"b.mp4\"" }, rows.Select(r => r[2]));
                Assert.Equal(new[] { "\"OPEN_FAILED\"", "\"OPEN_FAILED\"", "\"OK\"", "\"OK\"" }, rows.Select(r => r[28]));
                Assert.Contains("OK: 1, OPEN_FAILED: 1", File.ReadAllText(dir.File("alb-net.md")));
            }
        }

        [Fact]
        public void MainShowsCategoriesAndListsASongsSortedAndFiltered()
        {
            using (var profile = new CalneRaProfile())
            {
                profile.Song(1, "Zebra", "Ana", 1, 200, null);
                profile.Song(2, "Alfa", "Marko", 1, 180, null);
                profile.Song(3, "Mjesec", "Ivo", 1, 190, null);
                profile.Song(4, "Kamen", "Zoran", 2, 210, "/glazba/rock/kamen.wav");
                // Attribute 5 gets 1995 for song 4 and 2005 for song 1, and the saved query is
                // then expected to list only Kamen.
                profile.Exec("INSERT INTO [VALUES] VALUES (4, 5, 1995, NULL), (1, 5, 2005, NULL)");
                using (var main = new Main(new Options()))
                {
                    main.Show();
                    // Buttons with empty text are skipped, leaving the two categories followed by
                    // the saved query.
                    var buttons = main.Categories.Controls.OfType<Button>().Where(b => b.Text != "").ToList();
                    Assert.Equal(new[] { "Pop", "Rock", "Devedesete" }, buttons.Select(b => b.Text));

                    Ui.Click(buttons[0]);
                    // Items load asynchronously, so the test waits until three are present.
                    Ui.WaitFor(() => main.Source.HasAnyItemAtOrAfter(2));
                    Assert.Equal(new[] { "Alfa", "Mjesec", "Zebra" }, Titles(main));
                    Assert.True(main.PlayItems.Visible);

                    Ui.Click(Toolbar(main, "sort_artist_az"));
                    Ui.WaitFor(() => main.Source.GetItem(0)?.Author == "Ana");
                    // Artist order Ana, Ivo, Marko gives the titles Zebra, Mjesec, Alfa.
                    Assert.Equal(new[] { "Zebra", "Mjesec", "Alfa" }, Titles(main));

                    var search = Toolbar(main).OfType<TextBox>().Single();
                    // ".ar" narrows the list to Alfa, while plain "ar" keeps all three titles.
                    search.Text = ".ar";
                    Assert.Equal(new[] { "Alfa" }, Titles(main));
                    search.Text = "ar";
                    Assert.Equal(3, Titles(main).Length);

                    // A saved query lists its songs with the path the pre-listen plays.
                    Ui.Click(Toolbar(main, "category"));
                    Assert.True(main.Categories.Visible);
                    Ui.Click(buttons[2]);
                    Ui.WaitFor(() => main.Source.GetItem(0)?.Title == "Kamen");
                    Assert.Equal(new[] { "Kamen" }, Titles(main));
                    // Song split the path into root, directory and file name, so FileName comes
                    // back as kamen.wav.
                    Assert.Equal("kamen.wav", main.Source.GetItem(0).DatabaseItem.FileName);
                }
            }
        }

        [Fact]
        public void SecondStartHandsItsArgumentsToTheFirstInstance()
        {
            using (var profile = new CalneRaProfile())
            {
                // A random name keeps this instance apart from other runs.
                string name = "T" + Guid.NewGuid().ToString("N").Substring(0, 10);
                Main first = null;
                var thread = new Thread(() => new SingleInstanceManager(new Options(), new string[0], name).Execute());
                // The first instance runs its window on its own STA thread, as Windows Forms
                // requires.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                Ui.WaitFor(() => (first = Application.OpenForms.OfType<Main>().FirstOrDefault(m => m.IsHandleCreated)) != null);
                try
                {
                    // A folder name with a comma is handed over whole.
                    string dir = Directory.CreateDirectory(Path.Combine(profile.Dir.Path, "a,b")).FullName;
                    new SingleInstanceManager(new Options { StartingDir = dir }, new[] { "--startingdir", dir }, name).Execute();
                    // Right after the second Execute returns, the first window must hold the whole
                    // folder path, comma included.
                    Assert.Equal(dir, first.CurrentOptions.StartingDir);
                }
                finally
                {
                    // Close must run on the window's thread, so it goes through Invoke, and the
                    // thread must then end within 10 s.
                    first.Invoke(new Action(first.Close));
                    Assert.True(thread.Join(10000));
                }
            }
        }

        private static Control.ControlCollection Toolbar(Main main)
        {
            return main.Controls.OfType<FlowLayoutPanel>().Single().Controls;
        }

        private static Control Toolbar(Main main, string name)
        {
            return Toolbar(main).OfType<Button>().Single(b => b.Name == name);
        }

        private static string[] Titles(Main main)
        {
            // Reads at most ten items and stops at the first null, so the result holds the loaded
            // titles up to ten.
            return Enumerable.Range(0, 10).Select(i => main.Source.GetItem(i)).TakeWhile(i => i != null).Select(i => i.Title).ToArray();
        }
    }
}
