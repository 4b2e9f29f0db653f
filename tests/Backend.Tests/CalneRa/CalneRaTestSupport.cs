using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CalneRaNet.Controls;
using CalneRaNet.Properties;
using RenreTra.Settings;
using Xunit;

namespace Backend.Tests.CalneRa
{
    /// <summary>
    /// A profile of its own for one test: registry.db naming a BelveTro.db with the tables 012
    /// reads (KATEGORIJA, LIBRARY, Attributes, [VALUES], Saved_Queries), and the settings
    /// connection string pointed at it.
    /// </summary>
    internal sealed class CalneRaProfile : IDisposable
    {
        public TempDir Dir { get; } = new TempDir();
        public string BelveTroDb { get; }
        public string RegistryConn { get; }

        public CalneRaProfile(string registryDir = null)
        {
            BelveTroDb = Dir.File("BelveTro.db");
            Exec(@"CREATE TABLE Kategorija (KategorijaID INTEGER PRIMARY KEY, Naziv TEXT);
CREATE TABLE LIBRARY (PjesmaID INTEGER PRIMARY KEY, Naziv TEXT, Autor TEXT, DisplayArtist TEXT, KategorijaID INTEGER, Duzina INTEGER,
  DuzinaMsec INTEGER, Datum TEXT, ServerPath TEXT, Directory TEXT, FileName TEXT, Pocetak REAL, Zavrsetak TEXT,
  StartCue REAL, EndCue REAL);
CREATE TABLE Attributes (AttributeID INTEGER PRIMARY KEY, Name TEXT, Description TEXT, AttrTypeID INTEGER, Fixed INTEGER, Multiple INTEGER);
CREATE TABLE [VALUES] (PjesmaID INTEGER, AttributeID INTEGER, IntVal INTEGER, EnumVal INTEGER);
CREATE TABLE Saved_Queries (SavedQueryId INTEGER PRIMARY KEY, Title TEXT, QueryData TEXT, RepeatMinutes REAL);
INSERT INTO Kategorija VALUES (1, 'Pop'), (2, 'Rock');
INSERT INTO Attributes VALUES (5, 'Godina', '', 0, 0, 0);
INSERT INTO Saved_Queries VALUES (1, 'Devedesete', '5:1990,1999', NULL);");
            RegistryConn = "Data Source=" + Path.Combine(registryDir ?? Dir.Path, "registry.db") + ";Version=3";
            var settings = new SettingsDataAccess(RegistryConn);
            settings.WriteSetting(new FileLocationsSettings { BelveTroDb = BelveTroDb }, "BelveTroDb");
            // The shipped skin, with its images taken from this profile's folder: the runner's base
            // directory is not the one beside the program.
            // The Control Panel ships a skin of the same name, so it is taken from 012's own folder.
            string bin = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(CalneRaProfile).Assembly.Location), "..", "..", "..", "..", "012_CalneRaNet", "skin"));
            Directory.CreateDirectory(Dir.File("calnera"));
            foreach (string png in Directory.GetFiles(Path.Combine(bin, "calnera")))
                File.Copy(png, Path.Combine(Dir.File("calnera"), Path.GetFileName(png)));
            File.WriteAllText(Dir.File("skin.fres"), File.ReadAllText(Path.Combine(bin, "hr_belvetroskin.fres"))
                .Replace("bitmap(\"calnera/", "bitmap(\"" + Dir.Path + "/calnera/"));
            settings.WriteSetting(new OptionsSettings { Skin = Dir.File("skin.fres") }, "Skin");
            Settings.Default["dbSettingsConnString"] = RegistryConn;
        }

        public void Song(int id, string title, string author, int category, int seconds, string file, double start = 0, double intro = 0)
        {
            Exec("INSERT INTO LIBRARY (PjesmaID, Naziv, Autor, KategorijaID, Duzina, DuzinaMsec, Datum, ServerPath, Directory, FileName, Pocetak, StartCue, EndCue) " +
                 "VALUES (@id, @t, @a, @c, @s, 0, '2020-01-01 00:00:00', @sp, @d, @f, @i, @st, @s)",
                 new SQLiteParameter("@id", id), new SQLiteParameter("@t", title), new SQLiteParameter("@a", author),
                 new SQLiteParameter("@c", category), new SQLiteParameter("@s", seconds),
                 new SQLiteParameter("@sp", file == null ? null : System.IO.Path.GetPathRoot(file)),
                 new SQLiteParameter("@d", file == null ? null : System.IO.Path.GetDirectoryName(file).Substring(System.IO.Path.GetPathRoot(file).Length)),
                 new SQLiteParameter("@f", file == null ? null : System.IO.Path.GetFileName(file)),
                 new SQLiteParameter("@i", intro), new SQLiteParameter("@st", start));
        }

        public void Exec(string sql, params SQLiteParameter[] parameters)
        {
            using (var c = new SQLiteConnection("Data Source=" + BelveTroDb + ";Version=3"))
            {
                c.Open();
                using (var cmd = new SQLiteCommand(sql, c))
                {
                    cmd.Parameters.AddRange(parameters);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            Dir.Dispose();
        }
    }

    internal static class Ui
    {
        /// <summary>Pumps the message loop until the condition holds (or fails after the timeout).</summary>
        public static void WaitFor(Func<bool> condition, int timeoutMs = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < timeoutMs)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Application.DoEvents();
            Assert.True(condition(), "condition not met within " + timeoutMs + " ms");
        }

        /// <summary>A click as the user makes it (the toolbar buttons take no focus, so PerformClick does not fire).</summary>
        public static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>A click on a tile's zone (0 start, 1 intro, 2 EOM; the zones count only while the overlay is shown).</summary>
        public static void ClickSlot(PlayItemsCtrl ctrl, int slot, int zone)
        {
            var b = ((ItemSlot[])typeof(PlayItemsCtrl).GetField("_slots", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ctrl))[slot].Bounds;
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(ctrl, new object[] { new MouseEventArgs(MouseButtons.Left, 1, b.X + b.Width * zone / 3 + b.Width / 6, b.Y + b.Height / 2, 0) });
        }
    }
}
