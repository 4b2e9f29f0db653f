/*
 * Tests the RenreTra support classes: profile data directories, the key=value resource file, the
 * SQLite settings store, and the path-prefix substitution table. DataPaths and DirSubstitution are
 * static, so their state is shared across tests. The substitution table is cleared before and
 * after its test.
 */
using System.Drawing;
using System.IO;
using RenreTra;
using RenreTra.Settings;
using Xunit;

namespace Backend.Tests.RenreTra
{
    public class DataPathsTests
    {
        [Fact]
        public void ProfileFromArgsMakesOnlyMainOnDemand()
        {
            // The -profile value is taken from the argument list, and the Main directory is
            // created if it is missing.
            Assert.True(DataPaths.Initialize(new[] { "-config", "x", "-profile", "Main" }));
            Assert.True(Directory.Exists(DataPaths.GetDataDir()));
            Assert.EndsWith("Main", DataPaths.GetDataDir());

            // A random profile name makes sure that no such directory exists.
            Assert.False(DataPaths.Initialize("NoSuchProfile_" + System.Guid.NewGuid().ToString("N")));
            Assert.Contains("ne postoji", DataPaths.LastError);
            Assert.False(DataPaths.Initialize("bad name!"));
            // The failed calls leave the data directory from the last successful Initialize.
            Assert.EndsWith("Main", DataPaths.GetDataDir());
        }
    }

    public class ResourceManagerTests
    {
        [Fact]
        public void InitReadsFontColourBitmapAndPosition()
        {
            using (var dir = new TempDir())
            {
                var png = dir.File("grip.png");
                using (var bmp = new Bitmap(3, 2)) bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                var fres = dir.File("skin.fres");
                // Lines starting with ';' are comments. Values use font(size,weight,"face"),
                // rgb(r,g,b), #RRGGBB, (x,y) or bitmap("path"). A dotted key such as button.font
                // is looked up by section and name.
                File.WriteAllLines(fres, new[] {
                    "; comment",
                    "button.font=font(9,400,\"Arial\")",
                    "back=rgb(10,20,30)",
                    "html=#FF8000",
                    "pos=(5,7)",
                    "button.size=12",
                    "grip=bitmap(\"" + png + "\")",
                });
                var rm = new ResourceManager2020();
                Assert.True(rm.Init(fres));

                Assert.True(rm.CreateFont(out Font font, "button", "font"));
                Assert.Equal(12f, font.Size, 1);
                Assert.Equal(Color.FromArgb(10, 20, 30), rm.GetColor("back"));
                // The ARGB integers are compared because Color equality also takes into account
                // how the colour was made.
                Assert.Equal(Color.FromArgb(255, 128, 0).ToArgb(), rm.GetColor("html").ToArgb());
                Assert.Equal(new Point(5, 7), rm.GetPosition("pos"));
                Assert.Equal(12, rm.GetIntegerC("button", "size"));
                Assert.True(rm.LoadBitmap(out Bitmap grip, "grip"));
                Assert.Equal(3, grip.Width);

                var missing = 4;
                Assert.False(rm.GetInteger(ref missing, "nothing"));
                // A missing key returns false and leaves the ref argument unchanged.
                Assert.Equal(4, missing);
                // The unknown name makes the font lookup fail.
                Assert.False(rm.CreateFont(out font, "nothing"));
            }
        }
    }

    public class SettingsDataAccessTests
    {
        [Fact]
        public void NewRegistryDbTakesSettingsAndGivesThemBack()
        {
            using (var dir = new TempDir())
            {
                var cs = DataPaths.SqliteConnectionString(dir.File("registry.db"), "");
                var dal = new SettingsDataAccess(cs);
                // A new database file reports itself as empty before anything is written.
                Assert.True(dal.IsEmpty());

                var settings = new BelveTroSettings
                {
                    Rotation = new RotationSettings { MinPlayitems = 7, RotationServer = "srv" },
                };
                dal.WriteSettings(settings);

                // Reading back through a second instance on the same connection string shows that
                // the settings were stored in the database.
                var read = new SettingsDataAccess(cs).ReadSettings();
                Assert.Equal(7, read.Rotation.MinPlayitems);
                Assert.Equal("srv", read.Rotation.RotationServer);
            }
        }
    }

    public class DirSubstitutionTests
    {
        [Fact]
        public void SubstitutesFromCfgIgnoringCase()
        {
            using (var dir = new TempDir())
            {
                var cfg = dir.File("filesubstitutions.cfg");
                // Each line maps a source prefix to a target prefix, separated by ';'. The line
                // without a separator still lets the load return true.
                File.WriteAllLines(cfg, new[] { @"E:\NTFS\;F:\MEDIJI\", "no separator line" });
                DirSubstitution.Clear();
                Assert.True(DirSubstitution.LoadConfigFromFile(cfg));
                // The prefix matches regardless of case and is replaced by the target as written,
                // while the rest of the path keeps its own case.
                Assert.Equal(@"F:\MEDIJI\Pop\a.mp3", DirSubstitution.Substitute(@"e:\ntfs\Pop\a.mp3"));
                Assert.Equal(@"C:\other.mp3", DirSubstitution.Substitute(@"C:\other.mp3"));
                // A missing configuration file makes the load return false.
                Assert.False(DirSubstitution.LoadConfigFromFile(dir.File("missing.cfg")));
                DirSubstitution.Clear();
            }
        }
    }
}
