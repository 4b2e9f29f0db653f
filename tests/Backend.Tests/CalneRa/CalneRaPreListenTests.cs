/*
 * Runs the CalneRa Main window against a throwaway profile and follows data from the database
 * through the window and back. The tests cover four cases: clicking a tile's intro zone plays from
 * the intro, a hook edited in the player is saved and shown again, a setting written to the
 * settings database reaches the running window through the runtime client, and SongHistoryReader
 * classifies songs from play records in a named shared-memory block. ShowCategory is the shared
 * setup. It opens the window, clicks the first category and waits for the items before turning on
 * the overlay that the zone clicks need. Waits pump the WinForms message loop through Ui.WaitFor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Backend.Tests.AudioEngine;
using CalneRaNet;
using CalneRaNet.Controls;
using CalneRaNet.DataAccess;
using CalneRaNet.DataAccess.Model;
using MilaRo;
using RenreTra;
using RenreTra.Settings;
using Xunit;

namespace Backend.Tests.CalneRa
{
    public class CalneRaPreListenTests
    {
        /// <summary>
        /// songsExpected counts list items, so the wait is for index songsExpected - 1. A song with
        /// one hook counts as two items, its hook tile following it.
        /// </summary>
        private static Main ShowCategory(int songsExpected)
        {
            var main = new Main(new Options());
            main.Show();
            Ui.Click(main.Categories.Controls.OfType<Button>().First());
            Ui.WaitFor(() => main.Source.HasAnyItemAtOrAfter(songsExpected - 1));
            main.PlayItems.DisplayItems();
            // ClickSlot's start, intro and EOM zones only count while the overlay is shown.
            main.PlayItems.ShowOverlay = true;
            return main;
        }

        [Fact]
        public void ClickingTheIntroZonePlaysFromTheIntro()
        {
            using (var profile = new CalneRaProfile())
            using (var outDir = new TempDir())
            {
                // The file is 3000 ms of silence followed by 2000 ms of tone, 5 s in all, matching
                // the length given to Song below.
                string wav = TestAudio.WriteTone(profile.Dir.File("pjesma.wav"), 2000, 3000);
                profile.Song(1, "Pjesma", "Ana", 1, 5, wav, start: 0, intro: 3);
                // The test expects exactly one WAV of the played audio in outDir. The variable is
                // cleared in finally so later tests do not inherit it.
                Environment.SetEnvironmentVariable("WINMM_OUT_DIR", outDir.Path);
                try
                {
                    using (var main = ShowCategory(1))
                    {
                        // Slot 0 is the song; zone 1 is its intro zone.
                        Ui.ClickSlot(main.PlayItems, 0, 1);
                        Ui.WaitFor(() => main.Player.IsPlaying);
                        Thread.Sleep(700);
                        main.Player.Stop();
                    }
                }
                finally
                {
                    Environment.SetEnvironmentVariable("WINMM_OUT_DIR", null);
                }
                short[] samples = TestAudio.Decode(Directory.GetFiles(outDir.Path, "*.wav").Single());
                // Played from 0 s the first 3 s would be silence; from the intro the tone starts at once.
                Assert.True(samples.Length > TestAudio.Rate / 2);
                // Frames 2205 to 6615 cover 50 ms to 150 ms of output on the left channel. Tone of
                // amplitude 8000 has an RMS near 5657 and silence has 0, so 2000 separates them.
                Assert.True(TestAudio.Rms(samples, 2, 0, 2205, 6615) > 2000);
            }
        }

        [Fact]
        public void AHookIsPreListenedEditedSavedAndShownAgain()
        {
            using (var profile = new CalneRaProfile())
            {
                string wav = TestAudio.WriteTone(profile.Dir.File("pjesma.wav"), 3000);
                profile.Song(1, "Pjesma", "Ana", 1, 3, wav);
                var dal = new DataAccessLayer("Data Source=" + profile.BelveTroDb + ";Version=3", ArtistField.Autor);
                dal.SaveHooksForSong(1, new List<HookData> { new HookData { SongID = 1, HookIndex = 0, CueInMs = 500, FadeInMs = 1000, EOMMs = 1500, CueOutMs = 2500 } });
                using (var main = ShowCategory(2))
                {
                    Assert.Equal("Pjesma [H1]", main.Source.GetItem(1).Title);
                    // Slot 1 is the hook tile and zone 0 its start zone. The player loads that
                    // hook, whose cue-in is 500 ms.
                    Ui.ClickSlot(main.PlayItems, 1, 0);
                    Ui.WaitFor(() => main.Player.IsPlaying);
                    Assert.Equal(500, main.Player.Hook.CueInMs);

                    // The player's grips move EOM to 2 s and raise HookChanged.
                    var edited = main.Player.Hook.Clone();
                    edited.EOMMs = 2000;
                    // HookChanged is read by reflection as the player's private delegate field and
                    // invoked directly, the same call the grips make.
                    var changed = (EventHandler<HookDefinition>)typeof(EmbeddedPlayerControl)
                        .GetField("HookChanged", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main.Player);
                    changed(main.Player, edited);
                    main.Player.Stop();

                    // This is checked right after Stop without waiting, so the save happens during
                    // the handler call.
                    Assert.Equal(2000, dal.GetHooksForSong(1).Single().EOMMs);
                    // The list refreshes asynchronously, so it is polled until the hook item
                    // reflects the new EOM. Its title must stay the same.
                    Ui.WaitFor(() => main.Source.GetItem(1)?.EOMStart == 0.5);
                    Assert.Equal("Pjesma [H1]", main.Source.GetItem(1).Title);
                }
            }
        }

        [Fact]
        public void ASettingSavedOnDiskReachesTheRunningWindow()
        {
            // The profile folder lies under the data root with a random name, because the runtime
            // client is given that folder's name. The folder is deleted in finally.
            string profileDir = Path.Combine(DataPaths.GetDataRoot(), "T" + Guid.NewGuid().ToString("N").Substring(0, 10));
            Directory.CreateDirectory(profileDir);
            try
            {
                using (var profile = new CalneRaProfile(profileDir))
                {
                    profile.Song(1, "Pjesma", "Autor", 1, 3, null);
                    // DisplayArtist differs from Autor for every row, so switching the artist
                    // field changes the shown author visibly.
                    profile.Exec("UPDATE LIBRARY SET DisplayArtist = 'Prikazni izvođač'");
                    using (var main = ShowCategory(1))
                    using (var dispatcher = new RuntimeSettingsDispatcher(main))
                    using (var client = new ControlHostRuntimeClient(Path.GetFileName(profileDir), dispatcher))
                    {
                        Assert.Equal("Autor", main.Source.GetItem(0).Author);
                        // The handler is subscribed before the client starts, so no change
                        // delivered at start is missed.
                        dispatcher.Subscribe(main, main.ApplyRuntimeSettingsChanged);
                        client.Start();
                        new SettingsDataAccess(profile.RegistryConn).WriteSetting(new OptionsSettings { CalneRaArtistField = "DisplayArtist" }, "CalneRaArtistField");
                        Ui.WaitFor(() => main.Source.GetItem(0)?.Author == "Prikazni izvođač");
                    }
                }
            }
            finally
            {
                Directory.Delete(profileDir, true);
            }
        }

        [Fact]
        public void SongHistoryClassifiesByTheLastPlayInTheSharedMemory()
        {
            // A unique name keeps runs apart. The map and mutex are created under the upper-cased
            // name while the reader is given the name as it is.
            string name = "HIST" + Guid.NewGuid().ToString("N").Substring(0, 8);
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // The block is a 4-byte record count followed by 4 records of 18 bytes. Record i
            // starts at 4 + 18i, with an int song id at its start and a long Unix time 4 bytes
            // later.
            using (var map = MemoryMappedFile.CreateNew(name.ToUpperInvariant(), 4 + 18 * 4))
            using (var view = map.CreateViewAccessor())
            using (var mutex = new Mutex(false, name.ToUpperInvariant() + "MUTEX"))
            using (var reader = new SongHistoryReader(name, new[] { 2, 0, 0 }))
            {
                view.Write(0, 4);
                // Song 7 is played 10 minutes and 90 hours ago, song 8 three hours ago and song 9
                // thirty hours ago. Song 10 has no record.
                var plays = new[] { (7, now - 600), (8, now - 3 * 3600), (9, now - 30 * 3600), (7, now - 90 * 3600) };
                for (int i = 0; i < plays.Length; i++)
                {
                    view.Write(4 + 18 * i, plays[i].Item1);
                    view.Write(4 + 18 * i + 4, plays[i].Item2);
                }
                Assert.True(reader.Refresh());
                // One fixed instant is used for all classifications, so a slow test cannot move a
                // play across an interval boundary.
                var at = DateTime.UtcNow;
                // Intervals 2 h (given), 25 h and 49 h (defaults); a later record of a song wins.
                Assert.Equal(new[] { 0, 2, 3, 0 }, new[] { 7, 8, 9, 10 }.Select(id => reader.Classify(id, at)));
                // Refresh returns false when nothing in the block has changed.
                Assert.False(reader.Refresh());
                // A count of -1 is written. Refresh still returns false and song 8 keeps its
                // class, so the reader holds on to its last good data.
                view.Write(0, -1);
                Assert.False(reader.Refresh());
                Assert.Equal(2, reader.Classify(8, at));
            }
        }
    }
}
