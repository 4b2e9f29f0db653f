/*
 * Drives Main in FireExplorer mode, where items are the folders and files of a directory tree,
 * against a throwaway profile. The first test lists a WAV described by an .ime.xml sidecar and an
 * MP3 tagged by ffmpeg. It checks their order, titles, authors and durations, and that going up
 * stops at LimitDir even when StartingDir lies outside it. It then checks that a second window
 * still has the WAV's metadata from the cache database after the sidecar is deleted. The second
 * test checks that a sidecar which fails to parse leaves the file listed by name without metadata
 * while other files are still scanned.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Backend.Tests.AudioEngine;
using CalneRaNet;
using RenreTra.Settings;
using Xunit;

namespace Backend.Tests.CalneRa
{
    public class FireExplorerTests
    {
        /// <summary>
        /// Gathers the first 30 list positions and drops empty ones; these tests show at most four
        /// items.
        /// </summary>
        private static PlayItem[] Items(Main main)
        {
            return Enumerable.Range(0, 30).Select(i => main.Source.GetItem(i)).Where(i => i != null).ToArray();
        }

        [Fact]
        public void ListsFoldersAndFilesWithTheirMetadataWithinTheLimitAndCachesIt()
        {
            using (var profile = new CalneRaProfile())
            {
                // root becomes LimitDir and pop the starting folder. The empty subfolder stari
                // shows as a folder item.
                string root = profile.Dir.File("glazba"), pop = Path.Combine(root, "pop");
                Directory.CreateDirectory(Path.Combine(pop, "stari"));
                TestAudio.WriteTone(Path.Combine(pop, "a.wav"), 1000);
                File.WriteAllText(Path.Combine(pop, "a.ime.xml"),
                    "<?xml version=\"1.0\"?><SongInfo ID=\"1\"><Title>Naslov A</Title><Author>Autor A</Author><Filename>a.wav</Filename>" +
                    "<LogicalStart><Duration>0</Duration></LogicalStart><LogicalEnd><Duration>1000</Duration></LogicalEnd>" +
                    "<Length><Duration>1000</Duration></Length></SongInfo>");
                // The lavfi sine source writes 2 s of stereo tone with title and artist tags, so
                // Naslov B and Autor B can only come from the file's own tags.
                var psi = new ProcessStartInfo("ffmpeg", "-v error -y -f lavfi -i sine=frequency=440:duration=2 -ac 2 -metadata title=\"Naslov B\" -metadata artist=\"Autor B\" \"" +
                    Path.Combine(pop, "b.mp3") + "\"") { UseShellExecute = false };
                using (var p = Process.Start(psi)) { p.WaitForExit(); Assert.Equal(0, p.ExitCode); }
                // The cache path is stored in settings so the second window can reuse what the
                // first one scanned.
                new SettingsDataAccess(profile.RegistryConn).WriteSetting(new FileLocationsSettings { FireExplorerCacheDb = profile.Dir.File("cache.db") }, "FireExplorerCacheDb");
                var options = new Options { FireExplorer = true, StartingDir = pop, LimitDir = root };

                using (var main = new Main(options))
                {
                    main.Show();
                    // The list can appear before metadata is filled in. The wait is until B has a
                    // duration and A has its sidecar author.
                    Ui.WaitFor(() => Items(main).Any(i => i.Author == "Autor B" && i.Duration > 0) && Items(main).Any(i => i.Author == "Autor A"));
                    var items = Items(main);
                    // The parent entry and folders come before files, and files show their
                    // metadata title rather than their file name.
                    Assert.Equal(new[] { "..", "stari", "Naslov A", "Naslov B" }, items.Select(i => i.Title));
                    // Durations are in seconds, compared to one decimal: the 1000 ms tone gives
                    // 1.0 and the 2 s sine gives 2.0.
                    Assert.Equal(1.0, items[2].Duration.Value, 1);
                    Assert.Equal(2.0, items[3].Duration.Value, 1);

                    // ".." goes up to the limit, and no further: no "..", no drives there.
                    Ui.ClickSlot(main.PlayItems, 0, 0);
                    Ui.WaitFor(() => Items(main).Select(i => i.Title).SequenceEqual(new[] { "pop" }));
                    // StartingDir "/" lies outside the limit. The window still shows root's
                    // listing, not the filesystem root.
                    main.ResetForm(new Options { FireExplorer = true, StartingDir = "/", LimitDir = root });
                    Ui.WaitFor(() => Items(main).Select(i => i.Title).SequenceEqual(new[] { "pop" }));
                }

                // The sidecar is gone, but the file is unchanged: its metadata comes from the cache.
                File.Delete(Path.Combine(pop, "a.ime.xml"));
                // Same options and therefore the same cache.db that the first window filled.
                using (var main = new Main(options))
                {
                    main.Show();
                    Ui.WaitFor(() => Items(main).Any(i => i.Title == "Naslov B"));
                    Assert.Contains(Items(main), i => i.Title == "Naslov A" && i.Author == "Autor A");
                }
            }
        }

        [Fact]
        public void AFileWhoseSidecarCannotBeReadStaysByItsNameAndTheScanGoesOn()
        {
            using (var profile = new CalneRaProfile())
            {
                string dir = profile.Dir.File("glazba");
                Directory.CreateDirectory(dir);
                TestAudio.WriteTone(Path.Combine(dir, "a.wav"), 1000);
                TestAudio.WriteTone(Path.Combine(dir, "b.wav"), 1000);
                // No Length, LogicalStart or LogicalEnd: SongInfoXmlReader throws on it.
                File.WriteAllText(Path.Combine(dir, "a.ime.xml"), "<?xml version=\"1.0\"?><SongInfo ID=\"1\"><Title>Naslov A</Title><Filename>a.wav</Filename></SongInfo>");
                using (var main = new Main(new Options { FireExplorer = true, StartingDir = dir, LimitDir = dir }))
                {
                    main.Show();
                    // b.wav has no sidecar, so it is titled by its file name and must still get a
                    // duration despite a.wav's failing sidecar.
                    Ui.WaitFor(() => Items(main).Any(i => i.Title == "b.wav" && i.Duration > 0));
                    // The failing file stays listed under its file name, and its Metadata stays
                    // null.
                    Assert.Null(Items(main).Single(i => i.Title == "a.wav").FileSystemItem.Metadata);
                }
            }
        }
    }
}
