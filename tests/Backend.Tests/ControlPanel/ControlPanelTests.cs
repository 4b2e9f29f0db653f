/*
 * Tests the Control Panel settings program in-process. CpProfile makes a uniquely named profile
 * under the data root and points the application base and working directory at the Control Panel's
 * build folder. It can also build a song database from the shipped schema and record it in the
 * settings. Dispose restores both folders, reactivates the Main profile and deletes the folder.
 * ControlPanelTests checks a fresh profile's defaults and what SaveSettings writes.
 * ControlPanelWindowTests starts the window, opens pages through the navigator, fills controls and
 * simulates clicks, then checks edits after OK and a reload.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelveTro.ControlPanel;
using RenreTra;
using Infragistics.Win.UltraWinExplorerBar;
using Xunit;

namespace Backend.Tests.ControlPanel
{
    /// <summary>
    /// A profile of its own under the data root (DataPaths has no other root), with the settings
    /// database and optionally a song database made from the shipped schema. The program folder
    /// (application base, where the Control Panel finds its skin, pictures and BelveTro.exe, and
    /// the working directory, where it finds language.dat) is the Control Panel's folder meanwhile, as the
    /// runner's -noappdomain leaves it at the runner's. Removed afterwards; the Main profile is
    /// made active again.
    /// </summary>
    public sealed class CpProfile : IDisposable
    {
        // The Control Panel's own folder: the tests' folder also gets CalneRaNet's skin of the same name.
        public static readonly string ProgramDir = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(CpProfile).Assembly.Location),
            "..", "..", "..", "..", "003_BelveTroControlPanel", "bin", "Debug")) + Path.DirectorySeparatorChar;
        /// <summary>
        /// getSetup returns the setup object held by the current domain. ApplicationBase assigned
        /// on it therefore changes the base the running domain reports.
        /// </summary>
        private readonly AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetMethod("getSetup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(AppDomain.CurrentDomain, null);
        /// <summary>
        /// Captured in the constructor before anything is changed, and put back in Dispose.
        /// </summary>
        private readonly string oldBase, oldCwd;

        /// <summary>
        /// Eight random hex characters keep this profile's folder and name apart from any other
        /// profile under the data root.
        /// </summary>
        public string Name { get; } = "cptest_" + Guid.NewGuid().ToString("N").Substring(0, 8);
        public string Dir { get; }

        public CpProfile(bool withSongDb)
        {
            oldBase = setup.ApplicationBase;
            oldCwd = Environment.CurrentDirectory;
            setup.ApplicationBase = ProgramDir;
            Environment.CurrentDirectory = ProgramDir;
            // Both folders are switched before the profile is created, so everything that follows
            // resolves files from ProgramDir.
            Dir = Path.Combine(DataPaths.GetDataRoot(), Name);
            Directory.CreateDirectory(Dir);
            // Makes Name the active profile. A false result fails the test before any settings are
            // read or written.
            Assert.True(DataPaths.Initialize(Name));
            RegistryLoaderSaver.SetDbPath(File("registry.db"));
            if (withSongDb)
            {
                string db = File("BelveTro.db");
                using (var conn = new SQLiteConnection(DataPaths.SqliteConnectionString(db, "")))
                {
                    conn.Open();
                    // The shipped schema file is run as one command. KATEGORIJA row 7, Pop, added
                    // next gives the Boje page a first row to edit.
                    using (var cmd = new SQLiteCommand(System.IO.File.ReadAllText(Path.Combine(ProgramDir, "BelveTro.db.sql")), conn))
                        cmd.ExecuteNonQuery();
                    using (var cmd = new SQLiteCommand("INSERT INTO KATEGORIJA (KategorijaID, Naziv) VALUES (7, 'Pop')", conn))
                        cmd.ExecuteNonQuery();
                }
                // The Control Panel reads the song database path from the settings.
                var ds = new dsSettings();
                var da = new DataAccess();
                // The stored settings, defaults on a fresh profile, are loaded first, so saving
                // back changes only BelveTroDb.
                da.LoadSettings(ds);
                // Relative to the profile folder (DataPaths takes only drive and UNC paths as absolute).
                ds.FileLocations[0].BelveTroDb = "BelveTro.db";
                da.SaveSettings(ds);
            }
        }

        public string File(string name) => Path.Combine(Dir, name);

        public dsSettings Reload()
        {
            // The path is set again before loading, and a new dataset is returned, so assertions
            // see only what is on disk.
            RegistryLoaderSaver.SetDbPath(File("registry.db"));
            var ds = new dsSettings();
            new DataAccess().LoadSettings(ds);
            return ds;
        }

        public void Dispose()
        {
            setup.ApplicationBase = oldBase;
            Environment.CurrentDirectory = oldCwd;
            DataPaths.Initialize("Main");
            // An IOException is swallowed so a file still held open does not fail the test. The
            // folder may then be left behind.
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }

    public class ControlPanelTests
    {
        [Fact]
        public void FreshProfileLoadsDefaultsAndSaveWritesDatabaseAndCfgFiles()
        {
            using (var p = new CpProfile(false))
            {
                var ds = new dsSettings();
                var da = new DataAccess();
                // A fresh profile has no stored values, yet loading succeeds and fills in every
                // section's defaults.
                Assert.True(da.LoadSettings(ds));
                // Every section has its row, the six library buttons theirs; Pool keeps the -1
                // defaults of PoolSettings.
                Assert.Equal(1, ds.Options.Count);
                Assert.Equal(1, ds.FileLocations.Count);
                Assert.Equal("", ds.FileLocations[0].BelveTroDb);
                Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, ds.LibraryButtons.Select(r => r.ButtonNo));
                Assert.Equal(-1, ds.Pool[0].MaxMB);
                Assert.Equal(0, ds.Options[0].PlaylistLimit);

                // ReplaceDirPairs rows take the original folder first and its replacement second.
                ds.ReplaceDirPairs.Rows.Add(@"E:\NTFS\", @"F:\MEDIJI\");
                ds.HistorySpotList.Rows.Add(@"D:\Spotovi");
                da.SaveSettings(ds);
                using (var conn = new SQLiteConnection(DataPaths.SqliteConnectionString(p.File("registry.db"), "")))
                    Assert.Equal("-1", new SQLiteCommand("SELECT value FROM registry WHERE key = 'Pool\\MaxMB'", conn.OpenAndReturn()).ExecuteScalar());
                // Each pair is written as one line, original and replacement separated by a
                // semicolon.
                Assert.Equal(new[] { @"E:\NTFS\;F:\MEDIJI\" }, File.ReadAllLines(p.File("filesubstitutions.cfg")));
                // songlist.cfg is written even with no entries, so the file exists and is empty.
                Assert.Empty(File.ReadAllLines(p.File("songlist.cfg")));
                Assert.Equal(new[] { @"D:\Spotovi" }, File.ReadAllLines(p.File("spotlist.cfg")));
            }
        }
    }

    /// <summary>
    /// The main window as Program.Main sets it up (language, skin), on a profile with a valid
    /// song database; pages are opened through the navigator and saved through OK.
    /// </summary>
    public class ControlPanelWindowTests
    {
        /// <summary>
        /// Walks up the base types because GetField does not return private fields declared on a
        /// base class. If no type has the field, it throws naming the runtime type.
        /// </summary>
        private static T Get<T>(object o, string field)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (fi != null)
                    return (T)fi.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, field);
        }

        private static void Call(object o, string method)
        {
            // Calls a private event handler with the object itself as sender, then pumps messages
            // so its effects are applied before the next step.
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { o, EventArgs.Empty });
            Application.DoEvents();
        }

        internal static ControlPanelMainForm Start()
        {
            // Language, theme and the resource manager are set before the form is constructed. RM
            // is a static property on the program type, set through reflection.
            BelveTro.Common.LanguageManager.LM.IgnoreCroatian = false;
            BelveTro.Common.LanguageManager.LM.LoadLanguage("hr");
            BelveTro.ControlPanel.Components.FormatPainter.FormatSettings.ThemeName = "ControlPanel";
            var rm = new ResourceManager2020();
            Assert.True(rm.Init("hr_belvetroskin.fres"));
            typeof(ControlPanelMainForm).Assembly.GetType("BelveTro.ControlPanel.Program")
                .GetProperty("RM", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, rm);
            var form = new ControlPanelMainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        internal static PanelBaseForm Open(ControlPanelMainForm form, string key)
        {
            var navigator = Get<UltraExplorerBar>(form, "navigator");
            // Checking an item opens its page. Single throws if the key is missing or appears
            // twice. The result is null when the open page is not a PanelBaseForm.
            navigator.Groups.Cast<UltraExplorerBarGroup>().SelectMany(g => g.Items.Cast<UltraExplorerBarItem>()).Single(i => i.Key == key).Checked = true;
            Application.DoEvents();
            return Get<Form>(form, "_lastForm") as PanelBaseForm;
        }

        /// <summary>A mouse click on the first row's cell of the column.</summary>
        private static void ClickCell(DataGridView grid, string column)
        {
            // Uses row 0's cell rectangle. Down, up and click are raised in that order, as a real
            // click produces them.
            System.Drawing.Rectangle r = grid.GetCellDisplayRectangle(grid.Columns[column].Index, 0, false);
            var e = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
            foreach (string m in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                typeof(Control).GetMethod(m, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { e });
            Application.DoEvents();
        }

        private static Control Find(Control page, string name)
        {
            // Searches nested controls and requires exactly one match for the name.
            return page.Controls.Find(name, true).Single();
        }

        [Fact]
        public void NavigatorOpensEveryVisiblePage()
        {
            using (var p = new CpProfile(true))
            using (var form = Start())
            {
                var navigator = Get<UltraExplorerBar>(form, "navigator");
                // The first page is open after loading.
                Assert.IsType<BelveTro.ControlPanel.Audio.KanaliForm>(Get<Form>(form, "_lastForm"));
                int opened = 0;
                foreach (UltraExplorerBarGroup g in navigator.Groups)
                {
                    foreach (UltraExplorerBarItem item in g.Items)
                    {
                        // Items of hidden groups and hidden items are skipped, so only pages a
                        // user can reach are opened.
                        if (!g.Visible || !item.Visible)
                            continue;
                        PanelBaseForm page = Open(form, item.Key);
                        Assert.True(page != null && page.Visible, item.Key);
                        Assert.NotEqual("", page.Text);
                        opened++;
                    }
                }
                // Twenty visible pages are opened. Only one page stays among the form's controls,
                // so opening a page replaces the previous one.
                Assert.Equal(20, opened);
                Assert.Equal(1, form.Controls.OfType<PanelBaseForm>().Count());
            }
        }

        [Fact]
        public void ValuesEditedOnPagesSurviveOkAndReload()
        {
            using (var p = new CpProfile(true))
            {
                using (var form = Start())
                {
                    PanelBaseForm pool = Open(form, "audio.pool");
                    // Values are only typed here; nothing is saved until OK.
                    Find(pool, "txtMaxMB").Text = "512";

                    PanelBaseForm zamjena = Open(form, "datoteke.zamjenadirektorija");
                    // The new row must exist before its text boxes take the pair's values.
                    Call(zamjena, "btnAdd_Click");
                    Find(zamjena, "txtReplaceInDB").Text = @"E:\NTFS\";
                    Find(zamjena, "txtReplaceWith").Text = @"F:\MEDIJI\";

                    PanelBaseForm tipke = Open(form, "bazapjesama.tipke");
                    Find(tipke, "txtButtonText").Text = "Vijesti";

                    PanelBaseForm calnera = Open(form, "opcije.calnera");
                    Find(calnera, "txtMaxID3").Text = "250";

                    // The pages written for the visible navigator items, one value each.
                    var edits = new[]
                    {
                        Tuple.Create("opcije.rotation", "numMinPlayitems", (object)12),
                        Tuple.Create("audio.bufferi", "numBuffers", (object)6),
                        Tuple.Create("bazapjesama.starostpjesme", "numHistoryInterval1", (object)30),
                        Tuple.Create("opcije.kompatibilnost", "chkDailyLog", (object)true),
                        Tuple.Create("opcije.userinterface", "chkAutoStart", (object)true),
                        Tuple.Create("opcije.firestatupload", "txtApiKey", (object)"k1"),
                        Tuple.Create("experimental.naprednomiksanje", "chkAdvancedMixing", (object)true),
                    };
                    foreach (var edit in edits)
                    {
                        // Each page is opened just before its edit, and the page it replaces keeps
                        // the value until OK saves all pages.
                        Control c = Find(Open(form, edit.Item1), edit.Item2);
                        // A number is typed into the field, without Enter.
                        if (c is Infragistics.Win.UltraWinEditors.UltraNumericEditor)
                            c.Controls[0].Text = edit.Item3.ToString();
                        else if (c is CheckBox)
                            ((CheckBox)c).Checked = (bool)edit.Item3;
                        else
                            c.Text = (string)edit.Item3;
                    }

                    // Boje: Pop gets Zelena from the Boja list, then its Sweeper box is ticked.
                    var boje = (DataGridView)Find(Open(form, "bazapjesama.boje"), "grdBoje").Controls[0];
                    ClickCell(boje, "ColorIndex");
                    ClickCell(boje, "ColorIndex"); // the second click opens the list
                    ((ComboBox)boje.EditingControl).SelectedIndex = 2;
                    ClickCell(boje, "Sweeper");

                    // OK saves every page edited above, and disposing the form ends the first
                    // session.
                    Call(form, "cmdOK_Click");
                }

                // The assertions map controls to stored fields, for example numHistoryInterval1 to
                // SongHistoryInterval0. Ticked boxes are stored as 1.
                dsSettings ds = p.Reload();
                Assert.Equal(512, ds.Pool[0].MaxMB);
                Assert.Equal(@"F:\MEDIJI\", ds.ReplaceDirPairs.Single(r => r.OriginalDir == @"E:\NTFS\").ReplacementDir);
                Assert.Equal("Vijesti", ds.LibraryButtons.Single(r => r.ButtonNo == 0).ButtonXText);
                Assert.Equal(250, ds.Options[0].FileScanLimit);
                Assert.Equal(12, ds.Rotation[0].MinPlayitems);
                Assert.Equal(6, ds.Audio[0].BufferCount);
                Assert.Equal(30, ds.SongHistory[0].SongHistoryInterval0);
                Assert.Equal(1, ds.Compatibility[0].DailyLog);
                Assert.Equal(1, ds.Options[0].AutoStart);
                Assert.Equal("k1", ds.FireStatUpload[0].ApiKey);
                Assert.Equal(1, ds.Options[0].AdvancedMixing);

                // After a restart Boje shows Pop's colour and tick again.
                using (var form = Start())
                {
                    var boje = (DataGridView)Find(Open(form, "bazapjesama.boje"), "grdBoje").Controls[0];
                    Assert.Equal("Zelena", boje["ColorIndex", 0].Value);
                    Assert.Equal(true, boje["Sweeper", 0].Value);
                }
            }
        }

        [Fact]
        public void InvalidSongDatabaseOpensTheDatabasePage()
        {
            using (var p = new CpProfile(false))
            using (var timer = new Timer { Interval = 200 })
            {
                // The message about the invalid database is closed as the user would close it.
                timer.Tick += delegate
                {
                    // ToList copies the open forms first, because closing a form changes
                    // Application.OpenForms while it is being enumerated.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                        f.Close();
                };
                timer.Start();
                using (var form = Start())
                {
                    timer.Stop();
                    Assert.IsType<BelveTro.ControlPanel.Datoteke.BazaPodatakaForm>(Get<Form>(form, "_lastForm"));
                    // Other pages stay closed until a valid database is chosen.
                    Open(form, "audio.kanali");
                    Assert.IsType<BelveTro.ControlPanel.Datoteke.BazaPodatakaForm>(Get<Form>(form, "_lastForm"));
                }
            }
        }

        [Fact]
        public void PreviewRendererGetsTheButtonDrawnByBelveTroStandIn()
        {
            using (var p = new CpProfile(false))
            {
                var asm = typeof(ControlPanelMainForm).Assembly;
                // The request type's constructor may be non-public, so public and non-public
                // bindings are both allowed. Render is static and is invoked with a null target.
                object request = Activator.CreateInstance(asm.GetType("BelveTro.ControlPanel.BazaPjesama.LibraryButtonPreviewRequest"),
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { 2, "red", "play_arrow", "Glazba" }, null);
                object result = asm.GetType("BelveTro.ControlPanel.BazaPjesama.LibraryButtonPreviewRenderer").GetMethod("Render").Invoke(null, new[] { request });
                // The result's type is not referenced here, so its Error, Image and LabelFits
                // values are read by property name.
                Func<string, object> value = name => result.GetType().GetProperty(name).GetValue(result);
                Assert.Null(value("Error"));
                using (var image = (System.Drawing.Bitmap)value("Image"))
                {
                    Assert.Equal(new System.Drawing.Size(88, 84), image.Size);
                }
                Assert.Equal(true, value("LabelFits"));
            }
        }
    }
}
