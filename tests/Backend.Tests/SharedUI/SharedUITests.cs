/*
 * Checks shared UI pieces in isolation: the language manager reading language.dat from the working
 * directory, the Tracker slider's clamping, event and skin, the FormatPainter's ControlPanel
 * theme, and FormTiled's nine-part background painting. Static state such as the current
 * directory, LM.IgnoreCroatian and the FormatPainter theme is set directly. Only the current
 * directory is restored afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BelveTro.Common.LanguageManager;
using BelveTro.ControlPanel.Components;
using BelveTro.UI;
using BelveTro.UI.TrackerControl;
using Infragistics.Win.UltraWinEditors;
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
                // Lines read as lang/key=value and split at the first equals sign, so c maps to
                // x=y. A '|' becomes a newline, the first a.b wins over the duplicate, and # lines
                // are skipped.
                File.WriteAllText(dir.File("language.dat"), "# komentar\nhr/a.b=Hrvatski\nen/a.b=First|line\nen/a.b=duplicate\nen/c=x=y\n");
                // LM reads language.dat from the current directory, so the test switches into the
                // temp folder and switches back in finally.
                Directory.SetCurrentDirectory(dir.Path);
                try
                {
                    LM.IgnoreCroatian = false;
                    LM.LoadLanguage("en");
                    Assert.Equal("First\nline", LM.Text("a.b"));
                    Assert.Equal("x=y", LM.Text("c"));
                    // An unknown key yields an empty string.
                    Assert.Equal("", LM.Text("missing"));

                    // With IgnoreCroatian set, loading hr still yields the English value of a.b.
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
                // 150 is above MaximumValue 100, so it clamps to 100, and the event reports the
                // clamped value.
                t.Value = 150;
                t.Value = 50;
                Assert.Equal(new[] { 100, 50 }, seen);
                Assert.Equal(50, t.Value);

                using (var bmp = new Bitmap(200, 20))
                {
                    t.DrawToBitmap(bmp, new Rectangle(0, 0, 200, 20));
                    // the skin from the resources, not the magenta "invalid" fill; the knob sits at the middle
                    Assert.NotEqual(Color.Magenta.ToArgb(), bmp.GetPixel(5, 10).ToArgb());
                    // For value 50 of 100 the knob sits at x 100 of 200 and is darker in red than
                    // the track at x 60.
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
            // The theme is a static setting, read when the painter formats a control.
            FormatPainter.FormatSettings.ThemeName = "ControlPanel";
            using (var painter = new FormatPainter())
            using (var editor = new UltraTextEditor())
            {
                Assert.True(painter.CanExtend(editor));
                Assert.NotNull(FormatManager.Registry.GetFormatterForControl(typeof(UltraTextEditor), "ControlPanel", "DirectoryPicker"));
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
            /// <summary>
            /// Exposes the protected OnPaintBackground so the skin can be painted into a bitmap.
            /// </summary>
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
                    // The canvas is cleared to black first, so a pixel left unpainted fails its
                    // assertion.
                    using (var g = Graphics.FromImage(bmp)) { g.Clear(Color.Black); f.PaintInto(g); }
                    Func<int, int, int> at = (x, y) => bmp.GetPixel(x, y).ToArgb();
                    // The 10×10 corners fill the four corners of 100×80, so points 2 px from each
                    // side fall inside them. Edge points lie mid-length within 10 px of a side,
                    // and the centre shows the background.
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
}
