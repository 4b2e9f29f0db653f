using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BelveTro.Common.LanguageManager;
using BelveTro.ControlPanel.Components;
using BelveTro.UI;
using BelveTro.UI.TrackerControl;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace Backend.Tests.SharedUI
{
    public class LanguageManagerTests
    {
        [Fact]
        public void LoadsLanguageFileAndAnswersKeys()
        {
            string cwd = Directory.GetCurrentDirectory();
            using (var dir = new TempDir())
            {
                File.WriteAllText(dir.File("language.dat"), "# komentar\nhr/a.b=Hrvatski\nen/a.b=First|line\nen/a.b=duplicate\nen/c=x=y\n");
                Directory.SetCurrentDirectory(dir.Path);
                try
                {
                    LM.IgnoreCroatian = false;
                    LM.LoadLanguage("en");
                    Assert.Equal("First\nline", LM.Text("a.b"));
                    Assert.Equal("x=y", LM.Text("c"));
                    Assert.Equal("", LM.Text("missing"));

                    LM.IgnoreCroatian = true;
                    LM.LoadLanguage("hr");
                    Assert.Equal("First\nline", LM.Text("a.b"));
                }
                finally { Directory.SetCurrentDirectory(cwd); }
            }
        }
    }

    public class TrackerTests
    {
        [Fact]
        public void ValueClampsRaisesEventAndPaintsKnob()
        {
            using (var t = new Tracker { Width = 200, Height = 20 })
            {
                var seen = new List<int>();
                t.OnValueChanged += v => seen.Add(v);
                t.MaximumValue = 100;
                t.Value = 150;
                t.Value = 50;
                Assert.Equal(new[] { 100, 50 }, seen);
                Assert.Equal(50, t.Value);

                using (var bmp = new Bitmap(200, 20))
                {
                    t.DrawToBitmap(bmp, new Rectangle(0, 0, 200, 20));
                    // the skin from the resources, not the magenta "invalid" fill; the knob sits at the middle
                    Assert.NotEqual(Color.Magenta.ToArgb(), bmp.GetPixel(5, 10).ToArgb());
                    Assert.True(bmp.GetPixel(100, 10).R < bmp.GetPixel(60, 10).R);
                }
            }
        }
    }

    public class FormatPainterTests
    {
        [Fact]
        public void ControlPanelThemeFormatsTextEditorAsDirectoryPicker()
        {
            FormatPainter.FormatSettings.ThemeName = "ControlPanel";
            using (var painter = new FormatPainter())
            using (var editor = new UltraTextEditor())
            {
                Assert.True(painter.CanExtend(editor));
                Assert.False(painter.CanExtend(new Panel()));
                painter.SetFormatType(editor, "DirectoryPicker");
                Assert.Equal("DirectoryPicker", painter.GetFormatType(editor));
                Assert.Single(editor.ButtonsRight);
                Assert.Equal("...", editor.ButtonsRight[0].Text);
            }
        }
    }

    public class FormTiledTests
    {
        class Probe : FormTiled
        {
            public void PaintInto(Graphics g) { OnPaintBackground(new PaintEventArgs(g, ClientRectangle)); }
        }

        static Bitmap Solid(int w, int h, Color c)
        {
            var b = new Bitmap(w, h);
            using (var g = Graphics.FromImage(b)) g.Clear(c);
            return b;
        }

        [Fact]
        public void PaintsNineSliceSkin()
        {
            using (var f = new Probe())
            {
                f.ClientSize = new Size(100, 80);
                f.TopLeftBitmap = Solid(10, 10, Color.Red);
                f.TopRightBitmap = Solid(10, 10, Color.Lime);
                f.BottomLeftBitmap = Solid(10, 10, Color.Blue);
                f.BottomRightBitmap = Solid(10, 10, Color.Yellow);
                f.TopBitmap = Solid(7, 10, Color.Cyan);
                f.BottomBitmap = Solid(7, 10, Color.Magenta);
                f.LeftBitmap = Solid(10, 7, Color.Orange);
                f.RightBitmap = Solid(10, 7, Color.Purple);
                f.BackgroundBitmap = Solid(9, 9, Color.White);
                using (var bmp = new Bitmap(100, 80))
                {
                    using (var g = Graphics.FromImage(bmp)) { g.Clear(Color.Black); f.PaintInto(g); }
                    Func<int, int, int> at = (x, y) => bmp.GetPixel(x, y).ToArgb();
                    Assert.Equal(Color.Red.ToArgb(), at(2, 2));
                    Assert.Equal(Color.Lime.ToArgb(), at(97, 2));
                    Assert.Equal(Color.Blue.ToArgb(), at(2, 77));
                    Assert.Equal(Color.Yellow.ToArgb(), at(97, 77));
                    Assert.Equal(Color.Cyan.ToArgb(), at(50, 5));
                    Assert.Equal(Color.Magenta.ToArgb(), at(50, 75));
                    Assert.Equal(Color.Orange.ToArgb(), at(5, 40));
                    Assert.Equal(Color.Purple.ToArgb(), at(95, 40));
                    Assert.Equal(Color.White.ToArgb(), at(50, 40));
                }
            }
        }
    }

    public class InfragisticsReplacementTests
    {
        [Fact]
        public void GridShowsAndEditsRowsTheWayTheDirectoryPagesDriveIt()
        {
            var ds = new DataSet();
            var table = ds.Tables.Add("PlaylistFolders");
            table.Columns.Add("PlaylistFolderX", typeof(string));
            table.Rows.Add("/a");
            table.Rows.Add("/b");

            using (var form = new Form())
            {
                var grid = new UltraGrid();
                ((System.ComponentModel.ISupportInitialize)grid).BeginInit();
                var band = new UltraGridBand("PlaylistFolders", -1);
                var folder = new UltraGridColumn("PlaylistFolderX");
                var save = new UltraGridColumn("PlaylistSaveFolder", 0);
                save.DataType = typeof(bool);
                folder.Header.VisiblePosition = 1;
                band.Columns.AddRange(new object[] { folder, save });
                grid.DisplayLayout.BandsSerializer.Add(band);
                grid.DataSource = ds;
                grid.DataMember = "PlaylistFolders";
                form.Controls.Add(grid);
                ((System.ComponentModel.ISupportInitialize)grid).EndInit();

                var updated = new List<string>();
                int selectChanges = 0;
                grid.AfterCellUpdate += (s, e) => updated.Add(e.Cell.Column.Key);
                grid.AfterSelectChange += (s, e) => selectChanges++;

                grid.DisplayLayout.Bands[0].Columns[0].Header.Caption = "Lokacija";
                Assert.Equal("Lokacija", grid.DisplayLayout.Bands[0].Columns["PlaylistFolderX"].Header.Caption);
                Assert.Equal(2, grid.Rows.Count);

                grid.Rows[1].Cells["PlaylistSaveFolder"].Value = true;
                grid.Rows[0].Cells["PlaylistFolderX"].Value = "/c";
                Assert.Equal("/c", table.Rows[0]["PlaylistFolderX"]);
                Assert.True((bool)grid.Rows[1].Cells["PlaylistSaveFolder"].Value);
                Assert.Equal(new[] { "PlaylistSaveFolder", "PlaylistFolderX" }, updated);

                table.Rows.Add("/d");
                Assert.Equal(3, grid.Rows.Count);
                grid.ActiveRow = grid.Rows[grid.Rows.Count - 1];
                grid.ActiveRow.Selected = true;
                Assert.Equal(1, selectChanges);
                Assert.Same(grid.Rows[2], grid.Selected.Rows[0]);
                Assert.Equal("/d", grid.ActiveRow.Cells["PlaylistFolderX"].Text);

                grid.Rows[0].Delete();
                Assert.Equal(2, grid.Rows.Count);
                Assert.True((bool)grid.Rows[0].Cells["PlaylistSaveFolder"].Value);
            }
        }

        [Fact]
        public void ComboPicksRowByValueAndShowsDisplayMember()
        {
            var table = new DataTable("ButtonType");
            table.Columns.Add("Value", typeof(int));
            table.Columns.Add("Text", typeof(string));
            table.Rows.Add(0, "Nula");
            table.Rows.Add(5, "Pet");
            using (var combo = new UltraCombo { DataSource = table, ValueMember = "Value", DisplayMember = "Text" })
            {
                int changes = 0;
                combo.ValueChanged += (s, e) => changes++;
                combo.Value = 5;
                Assert.Equal("Pet", combo.Text);
                Assert.Same(combo.Rows[1], combo.SelectedRow);
                Assert.Equal(5, combo.SelectedRow.Cells["Value"].Value);
                Assert.Equal(1, changes);
            }
        }

        [Fact]
        public void ExplorerBarChecksItemsTheWayTheNavigatorDrivesIt()
        {
            using (var bar = new UltraExplorerBar())
            {
                var g1 = new UltraExplorerBarGroup();
                var g2 = new UltraExplorerBarGroup();
                var a = new UltraExplorerBarItem { Key = "audio.kanali" };
                var b = new UltraExplorerBarItem { Key = "datoteke.bazapodataka" };
                g1.Items.AddRange(new[] { a });
                g2.Items.AddRange(new[] { b });
                bar.Groups.AddRange(new[] { g1, g2 });
                bar.ItemSettings.Style = ItemStyle.StateButton;

                var changed = new List<string>();
                bool refuse = false;
                bar.ItemCheckStateChanging += (s, e) => e.Cancel = refuse;
                bar.ItemCheckStateChanged += (s, e) => changed.Add(e.Item.Key + (e.Item.Checked ? "+" : "-"));

                bar.Groups[0].Items[0].Checked = true;
                Assert.Same(a, bar.CheckedItem);

                // "Next" in the main form: the next group's first item, and its group selected
                var next = bar.Groups[bar.CheckedItem.Group.Index + 1].Items[0];
                bar.CheckedItem = next;
                bar.SelectedGroup = bar.CheckedItem.Group;
                Assert.True(g2.Selected);
                Assert.False(a.Checked);
                Assert.Equal(new[] { "audio.kanali+", "audio.kanali-", "datoteke.bazapodataka+" }, changed);

                refuse = true;
                a.Checked = true;
                Assert.Same(b, bar.CheckedItem);
                Assert.False(a.Checked);
            }
        }
    }
}
