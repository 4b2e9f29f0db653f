/*
 * Exercises the plan browser end to end against a small XML test plan: the loader's model of
 * slots, blocks and spots, the block click that writes the IPC block file, the local HTTP
 * commands, and the standalone process running beside a BelveTro process. WritePlan writes tone
 * files and the plan into a TempDir and installs the plan through the static Program.Database and
 * Program.CompanyID, so each test calls it first. The viewer and server are later built without a
 * plan argument. Private fields and handlers are reached by reflection to drive clicks and pauses.
 * Plan durations are in milliseconds, as the asserted start times show.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Backend.Tests.AudioEngine;
using Backend.Tests.CalneRa;
using PlanBrowser;
using PlanEmitiranja.Model;
using Xunit;

namespace Backend.Tests.PlanBrowser
{
    public class PlanBrowserTests
    {
        /// <summary>Plan for today: one slot over the whole day with blocks at minute 30 and 90.</summary>
        private static void WritePlan(TempDir dir)
        {
            // Only four audio files are written; nema.wav, used by spot 13, stays absent, so that
            // spot counts as one without a file. The second argument comes back as the Trajanje of
            // the jingle rows in the block click test.
            TestAudio.WriteTone(dir.File("start.wav"), 1000);
            TestAudio.WriteTone(dir.File("kraj.wav"), 1250);
            TestAudio.WriteTone(dir.File("a.wav"), 2000);
            TestAudio.WriteTone(dir.File("b.wav"), 3000);
            File.WriteAllText(dir.File("plan.xml"),
@"<testplan company='7' datum='danas' jingleStart='start.wav' jingleKraj='kraj.wav'>
  <termin od='00:00' do='24:00' naziv='Dan'>
    <blok minuta='30'>
      <stavka id='11' naslov='A' audio='a.wav' trajanje='2000' narucitelj='Klijent A' agencija='Agencija' />
      <stavka id='12' naslov='B' audio='b.wav' trajanje='3000' narucitelj='Klijent B' />
      <stavka id='13' naslov='Bez datoteke' audio='nema.wav' trajanje='1000' />
    </blok>
    <blok minuta='90'>
      <stavka id='14' naslov='A' audio='a.wav' trajanje='2000' />
    </blok>
  </termin>
</testplan>");
            // The plan's company 7 is what GetTerminiForActiveCjenik(7) matches below, and 8
            // matches nothing.
            DatabaseTestPlan plan = DatabaseTestPlan.Load(dir.File("plan.xml"));
            Program.Database = plan;
            Program.CompanyID = plan.CompanyID;
        }

        [Fact]
        public void Loader_GivesSlotsBlocksAndSpotsOfTheTestPlan()
        {
            using (var dir = new TempDir())
            {
                WritePlan(dir);
                var loader = new PlanEmitiranjaLoader(Program.Database);
                PlanEmitiranjaModel model = loader.LoadPlanForDate(DateTime.Today);

                Assert.True(model.HasPlan);
                TerminDto dan = Assert.Single(model.GetTerminiForActiveCjenik(7));
                Assert.Equal("Dan", dan.Naziv);
                var stavke = model.GetStavkePlanaForTermin(dan.TerminID);
                // Spots come in plan order across both blocks, including spot 13 whose file is
                // missing.
                Assert.Equal(new[] { 11, 12, 13, 14 }, stavke.Select(s => s.StavkaPlanaID));
                Assert.Equal(2, model.GetIsplaniranihBlokovaZaTermin(dan.TerminID));
                // Block 1 is the minute-30 block with its three spots.
                Assert.Equal(3, model.GetReklamaUBloku(dan.TerminID, 1));
                // 8000 is 2000 + 3000 + 1000 + 2000 ms over both blocks, so spot 13 counts with
                // its declared length even though its file does not exist.
                Assert.Equal(8000, model.GetTrajanjeStavkiZaTermin(dan.TerminID));
                // Spot 12 starts at 00:30:02 because spot 11 before it lasts 2000 ms; its end adds
                // its own 3000 ms.
                Assert.Equal(DateTime.Today.AddMinutes(30).AddSeconds(2), stavke[1].Vrijeme);
                Assert.Equal(stavke[1].Vrijeme.AddSeconds(3), stavke[1].EndTime);

                // Follows plan item to sub-item to slot item to reach the spot, contract and
                // partners behind spot 11.
                StavkaTerminskogDto st = model.GetStavkaTerminskogById(model.GetPodstavkaById(stavke[0].PodStavkaID).StavkaTerminskogID);
                Assert.Equal("A", model.Spotovi[st.SpotID].SpotTitle);
                // The spot's path is resolved into the plan's folder, not kept as the bare name
                // a.wav.
                Assert.Equal(dir.File("a.wav"), model.Spotovi[st.SpotID].PathName);
                TerminskiUgovorDto ugovor = model.TerminskiUgovori[st.TerminskiUgovorID];
                Assert.Equal("Klijent A", model.Partneri[ugovor.KlijentID.Value].Naziv);
                Assert.Equal("Agencija", model.Partneri[ugovor.AgencijaID.Value].Naziv);

                // datum='danas' ties the plan to today, so tomorrow has no plan.
                Assert.False(loader.LoadPlanForDate(DateTime.Today.AddDays(1)).HasPlan);
                Assert.Empty(model.GetTerminiForActiveCjenik(8));

                // After a reload with fewer slots, a click still selects its slot.
                File.WriteAllText(dir.File("dva.xml"),
@"<testplan company='7' datum='danas'>
  <termin od='00:00' do='12:00' naziv='Jutro' />
  <termin od='12:00' do='24:00' naziv='Popodne' />
</testplan>");
                var termini = new TerminContainer();
                var klik = new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0);
                // OnMouseClick is protected on Control, so the click is raised through reflection;
                // the arguments are one left click at (1,1).
                MethodInfo onMouseClick = typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
                // The two-slot plan gets a click on its second tile before the one-slot model
                // replaces it.
                termini.SetPlan(new PlanEmitiranjaLoader(DatabaseTestPlan.Load(dir.File("dva.xml"))).LoadPlanForDate(DateTime.Today));
                onMouseClick.Invoke(termini.Controls[1], new object[] { klik });
                termini.SetPlan(model);
                onMouseClick.Invoke(termini.Controls[0], new object[] { klik });
                Assert.True(((TerminCtl)termini.Controls[0]).Selected);
                termini.Dispose();

                // A slot whose first block is empty shows its spots as one tile of block 2.
                File.WriteAllText(dir.File("prazan.xml"),
@"<testplan company='7' datum='danas'>
  <termin od='00:00' do='24:00' naziv='Dan'>
    <blok minuta='10' />
    <blok minuta='30'>
      <stavka id='21' naslov='A' audio='a.wav' trajanje='2000' />
      <stavka id='22' naslov='B' audio='b.wav' trajanje='3000' />
    </blok>
  </termin>
</testplan>");
                // The minute-10 block is empty, so the container shows a single tile, numbered 2
                // as the second block of the slot, with both spots of the minute-30 block.
                PlanEmitiranjaModel prazan = new PlanEmitiranjaLoader(DatabaseTestPlan.Load(dir.File("prazan.xml"))).LoadPlanForDate(DateTime.Today);
                // An empty StavkeOnPlaylist means no spot is on the playout list when the tiles
                // are built.
                var blokovi = new BlokContainer { StavkeOnPlaylist = new System.Collections.Generic.List<int>() };
                blokovi.SetTermin(prazan, prazan.GetTerminiForActiveCjenik(7).Single());
                var blok = (BlokControl)Assert.Single(blokovi.Controls.Cast<Control>());
                Assert.Equal(2, blok.Blok);
                Assert.Equal(2, blok.UkupnoSpotova);
                blokovi.Dispose();

                // A file that cannot be decoded is an error, not a cached zero length.
                File.WriteAllText(dir.File("los.wav"), "nije zvuk");
                Assert.True(AudioFileCache.Instance.GetDuration(dir.File("los.wav")).IsError);
            }
        }

        [Fact]
        public void BlockClick_WritesJinglesAroundSpotsNotYetAired()
        {
            using (var dir = new TempDir())
            {
                WritePlan(dir);
                var viewer = new PlanEmitiranjaViewer();
                try
                {
                    viewer.Initialize();
                    viewer.RunWithoutBelveTro = true;
                    viewer.InitializeIPC();
                    string ipcFile = global::RenreTra.DataPaths.AddFilenameToDataPath(Path.Combine("ipc", "ad_block.xml"));
                    // Deleting the IPC file first means the later load can only read rows written
                    // by the block click.
                    File.Delete(ipcFile);
                    viewer.Show();
                    // Spot 11 is marked aired at its block's minute, so block 1 counts one aired
                    // spot.
                    viewer.MarkPlayed(11, DateTime.Today.AddMinutes(30));

                    var blokContainer = (Control)typeof(PlanEmitiranjaViewer).GetField("blokContainer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewer);
                    // blokContainer is private and read by reflection; Blok 1 is the minute-30
                    // block.
                    var prvi = blokContainer.Controls.Cast<Control>().Single(c => ((BlokControl)c).Blok == 1);
                    Assert.Equal(1, ((BlokControl)prvi).OdradjenihSpotova);
                    // Spot 13 is the one without a file, because nema.wav was never written.
                    Assert.Single(((BlokControl)prvi).SpotoviBezDatoteke);
                    Ui.Click(prvi);

                    XNamespace ns = "http://tempuri.org/BlokReklama.xsd";
                    var rows = XDocument.Load(ipcFile).Root.Elements(ns + "Emitiranje").ToList();
                    // The written block holds only spot 12, since spot 11 has aired and spot 13
                    // has no file. Jingle rows wrap it with EmitiranjeID -1, named after their
                    // file and carrying the tone lengths from WritePlan.
                    Assert.Equal(new[] { "-1", "12", "-1" }, rows.Select(r => (string)r.Element(ns + "EmitiranjeID")));
                    Assert.Equal(new[] { "start.wav", "B", "kraj.wav" }, rows.Select(r => (string)r.Element(ns + "NazivReklame")));
                    Assert.Equal(new[] { "1000", "3000", "1250" }, rows.Select(r => (string)r.Element(ns + "Trajanje")));
                    // Both jingle rows carry the same Kategorije value, which differs from the
                    // spot's.
                    Assert.Equal(new[] { "0x00000065", "0x00000012", "0x00000065" }, rows.Select(r => (string)r.Element(ns + "Kategorije")));
                    Assert.Equal("Klijent B", (string)rows[1].Element(ns + "Narucitelj"));
                    Assert.Equal(dir.File("b.wav"), (string)rows[1].Element(ns + "FileName"));

                    // Plays while paused, the same spot twice, are buffered and written on resume.
                    MethodInfo pauza = typeof(PlanEmitiranjaViewer).GetMethod("cmdStopReset_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                    var model = (PlanEmitiranjaModel)typeof(PlanEmitiranjaViewer).GetField("_planModel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewer);
                    // cmdStopReset_Click toggles: this first call pauses, and the second one below
                    // resumes.
                    pauza.Invoke(viewer, new object[] { null, EventArgs.Empty });
                    viewer.MarkPlayed(12, DateTime.Today.AddMinutes(30));
                    viewer.MarkPlayed(12, DateTime.Today.AddMinutes(31));
                    // Both plays of spot 12, at minutes 30 and 31, are held while paused, so the
                    // model is unchanged until the resume.
                    Assert.False(model.GetStavkaPlanaById(12).Emitirana);
                    pauza.Invoke(viewer, new object[] { null, EventArgs.Empty });
                    Assert.True(model.GetStavkaPlanaById(12).Emitirana);
                }
                finally
                {
                    // Dispose in finally closes the form even when an assertion fails.
                    viewer.Dispose();
                }
            }
        }

        [Fact]
        public void Http_PlaybackMarksSpotAired_ListedSpotLeftOutOfBlock_BadRequestAnswersError()
        {
            using (var dir = new TempDir())
            {
                WritePlan(dir);
                PlanBrowserServer server = new PlanBrowserServer(true, true);
                var started = new ManualResetEvent(false);
                Exception error = null;
                // The server's UI is a Form and needs an STA thread with its own message loop.
                // Start and Application.Run therefore run on a dedicated thread. The event is set
                // even when Start throws, so the wait does not time out, and the exception is
                // passed back in error.
                var ui = new Thread(() =>
                {
                    try { server.Start(); } catch (Exception ex) { error = ex; }
                    started.Set();
                    if (error == null) Application.Run((Form)server.UI);
                });
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();
                try
                {
                    // Waits up to 30 s for Start; an exception captured on the UI thread fails the
                    // test here.
                    Assert.True(started.WaitOne(30000));
                    Assert.Null(error);
                    var viewer = (PlanEmitiranjaViewer)server.UI;
                    string danas = DateTime.Today.ToString("yyyy.MM.dd");
                    using (var web = new WebClient())
                    {
                        // time is the date as yyyy.MM.dd followed by .HH.mm.ss. 00.30.00 is block
                        // 1's start, and only spot 12 is marked aired, not spot 11 from the same
                        // block.
                        Assert.Equal("<OK />", web.DownloadString("http://127.0.0.1:4569/playback?id=12&time=" + danas + ".00.30.00"));
                        var model = (PlanEmitiranjaModel)typeof(PlanEmitiranjaViewer).GetField("_planModel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewer);
                        Assert.True(model.GetStavkaPlanaById(12).Emitirana);
                        Assert.False(model.GetStavkaPlanaById(11).Emitirana);

                        Assert.Equal("<OK />", web.DownloadString("http://127.0.0.1:4569/showtime?time=" + danas + ".06.10.00"));
                        // A block whose only spot is on the playout list is not sent on a click; once the spot is deleted from it, it is.
                        XNamespace ns = "http://tempuri.org/BlokReklama.xsd";
                        // Each call deletes the block file and clicks block 1 through
                        // viewer.Invoke, because the controls belong to the UI thread. It returns
                        // the written EmitiranjeIDs, or an empty array when no file appears.
                        Func<string[]> klikNaPrviBlok = () =>
                        {
                            string blokXml = global::RenreTra.DataPaths.AddFilenameToDataPath(Path.Combine("ipc", "ad_block.xml"));
                            if (File.Exists(blokXml)) File.Delete(blokXml);
                            viewer.Invoke((MethodInvoker)(() => Ui.Click(((Control)typeof(PlanEmitiranjaViewer).GetField("blokContainer", BindingFlags.NonPublic | BindingFlags.Instance)
                                .GetValue(viewer)).Controls.Cast<BlokControl>().Single(c => c.Blok == 1))));
                            return !File.Exists(blokXml) ? new string[0] : XDocument.Load(blokXml).Root
                                .Elements(ns + "Emitiranje").Select(r => (string)r.Element(ns + "EmitiranjeID")).ToArray();
                        };
                        Assert.Equal("<OK />", web.DownloadString("http://127.0.0.1:4569/addtolist?id=11"));
                        // Block 1's only sendable spot is now 11, because 12 has aired and 13 has
                        // no file. With 11 on the list, the click writes no file at all.
                        Assert.Empty(klikNaPrviBlok());
                        Assert.Equal("<OK />", web.DownloadString("http://127.0.0.1:4569/deletefromlist?id=11"));
                        Assert.Equal(new[] { "-1", "11", "-1" }, klikNaPrviBlok());
                        // A time without the hour part, and a non-numeric id, are answered with an
                        // <Error> body rather than a failed request.
                        Assert.StartsWith("<Error>", web.DownloadString("http://127.0.0.1:4569/playback?id=12&time=" + danas));
                        Assert.StartsWith("<Error>", web.DownloadString("http://127.0.0.1:4569/addtolist?id=x"));
                    }
                }
                finally
                {
                    // Terminate ends the message loop so the thread can be joined; the null check
                    // covers a UI that was never created.
                    server.UI?.Terminate();
                    ui.Join(10000);
                    server.Dispose();
                }
            }
        }

        [Fact]
        public void StartBesideBelveTro_SavesPlaceOnScreen_StaysAndEndsWithBelveTro()
        {
            using (var dir = new TempDir())
            {
                WritePlan(dir);
                // The real PlanBrowser.exe.config beside the assembly is edited, so its text is
                // kept and written back in finally.
                string bin = Path.GetDirectoryName(typeof(PlanBrowserServer).Assembly.Location), config = Path.Combine(bin, "PlanBrowser.exe.config");
                string configText = File.ReadAllText(config);
                // With the location entry removed, any location found later must be one
                // PlanBrowser saved.
                File.WriteAllText(config, Regex.Replace(configText, "<add key=\"location\".*?/>", ""));
                // Mono names a process after its executable, so the stand-in runs under a copy of the runtime named BelveTro.
                File.Copy("/proc/self/exe", dir.File("BelveTro"));
                // The copied runtime runs BelveTro.exe, so the process appears under the name
                // BelveTro.
                Process belveTro = Process.Start(dir.File("BelveTro"), "\"" + Path.Combine(bin, "BelveTro.exe") + "\""), planBrowser = null;
                try
                {
                    Ui.WaitFor(() => Process.GetProcessesByName("BelveTro").Any(p => p.Id == belveTro.Id));
                    planBrowser = Process.Start("mono", "\"" + Path.Combine(bin, "PlanBrowser.exe") + "\" /testplan:\"" + dir.File("plan.xml") + "\"");
                    Match location = null;
                    // Polls up to 30 s until the config holds location as two integers joined by a
                    // semicolon, negatives allowed; the groups capture x and y.
                    Ui.WaitFor(() => (location = Regex.Match(File.ReadAllText(config), "\"location\" value=\"(-?\\d+);(-?\\d+)\"")).Success, 30000);
                    Assert.True(Screen.PrimaryScreen.WorkingArea.Contains(int.Parse(location.Groups[1].Value), int.Parse(location.Groups[2].Value)));
                    // Still running after 2.5 s shows it stays while BelveTro lives. Once BelveTro
                    // is killed, it must exit within 10 s.
                    Assert.False(planBrowser.WaitForExit(2500));
                    belveTro.Kill();
                    Assert.True(planBrowser.WaitForExit(10000));
                }
                finally
                {
                    if (!belveTro.HasExited) belveTro.Kill();
                    if (planBrowser != null && !planBrowser.HasExited) planBrowser.Kill();
                    File.WriteAllText(config, configText);
                }
            }
        }
    }
}
