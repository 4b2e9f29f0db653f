/*
 * Draws one termin row entirely in OnPaint. The background is picked from four shared bitmaps
 * depending on whether the row is selected and whether all its spots have been played. The termin
 * name and the duration, spot and block lines are drawn over it. Each display property setter
 * invalidates the control, so changing a value repaints the row.
 */
using PlanEmitiranja.Model;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PlanBrowser.Properties;
using BelveTro.UI;
using BelveTro.Common;

namespace PlanBrowser
{
    public class TerminCtl : UserControl
    {
        /// <summary>
        /// Static, so every row shares one 32bpp ARGB copy of each background, made once when the
        /// type is first used.
        /// </summary>
        private static Bitmap _background = GfxUtil.CopyWithOriginalSize(Resources.termin_background_inactive, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        private static Bitmap _active = GfxUtil.CopyWithOriginalSize(Resources.termin_background_active, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        private static Bitmap _backgroundCompleted = GfxUtil.CopyWithOriginalSize(Resources.termin_background_inactive_completed, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        private static Bitmap _activeCompleted = GfxUtil.CopyWithOriginalSize(Resources.termin_background_active_completed, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

        private static Font _fontLarge = new Font(@"Myriad Web", 18, FontStyle.Bold, GraphicsUnit.Pixel);
        /// <summary>
        /// Created for each row, while the large font is shared by all rows.
        /// </summary>
        private Font _fontSmall = new Font(@"uni 05_53", 8, FontStyle.Regular, GraphicsUnit.Pixel);

        private static Brush _red = new SolidBrush(Color.FromArgb(178, 90, 89));
        private static Brush _green = new SolidBrush(Color.FromArgb(139, 216, 162));
        private static Brush _blue = new SolidBrush(Color.FromArgb(139, 177, 213));
        private static Brush _white = new SolidBrush(Color.White);


        private string _nazivTermina;
        private int _trajanjeMsec;
        private int _ukupnoSpotova;
        private int _odradjenihSpotova;
        private int _blokova;
        private bool _selected;
        private TerminDto _termin;
        private System.ComponentModel.IContainer components;

        public TerminCtl()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        public string NazivTermina
        {
            get { return _nazivTermina; }
            set { _nazivTermina = value; Invalidate(); }
        }

        public int TrajanjeMsec
        {
            get { return _trajanjeMsec; }
            set { _trajanjeMsec = value; Invalidate(); }
        }

        public int UkupnoSpotova
        {
            get { return _ukupnoSpotova; }
            set { _ukupnoSpotova = value; Invalidate(); }
        }

        public int OdradjenihSpotova
        {
            get { return _odradjenihSpotova; }
            set { _odradjenihSpotova = value; Invalidate(); }
        }

        public int Blokova
        {
            get { return _blokova; }
            set { _blokova = value; Invalidate(); }
        }

        /// <summary>
        /// Only repaints when the value actually changes, so the repeated deselects in
        /// SetActiveTermin cost nothing.
        /// </summary>
        public bool Selected
        {
            get { return _selected; }
            set
            {
                if (_selected != value)
                {
                    _selected = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Does not invalidate; the row draws NazivTermina, not the termin's own name.
        /// </summary>
        public TerminDto Termin
        {
            get
            {
                return _termin;
            }
            set
            {
                _termin = value;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Fills with black, then centres the background. A 200 by 58 row with a 190 by 50
            // image puts the image at (5, 4).
            e.Graphics.FillRectangle(new SolidBrush(Color.Black), e.ClipRectangle);
            Size sa = _background.Size;
            Point startPoint = new Point((Width - sa.Width) / 2, (Height - sa.Height) / 2);



            // Also true for a termin with no spots (0/0), so it shows the completed background.
            bool completed = _odradjenihSpotova == _ukupnoSpotova;
            e.Graphics.DrawImage(completed ? (Selected ? _activeCompleted : _backgroundCompleted) : (Selected ? _active : _background), startPoint);
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            e.Graphics.DrawString(_nazivTermina, _fontLarge, Selected ? _green : _blue, startPoint.X + 5, startPoint.Y + 4);
            // Integer division turns milliseconds into whole seconds before formatting; 95500
            // becomes 95.
            e.Graphics.DrawString(string.Format("TRAJANJE: {0}", Formatter.FormatDurationMMSS(_trajanjeMsec / 1000)), _fontSmall, _white, startPoint.X + 77, startPoint.Y + 5);
            e.Graphics.DrawString(string.Format("SPOTOVA: {0}/{1}", _odradjenihSpotova.ToString(), _ukupnoSpotova.ToString()), _fontSmall, _white, startPoint.X + 77, startPoint.Y + 17);
            e.Graphics.DrawString(string.Format("BLOKOVA: {0}", _blokova.ToString()), _fontSmall, _white, startPoint.X + 77, startPoint.Y + 29);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The static bitmaps, fonts and brushes are shared, so they are not disposed with a
            // single row.
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ctlTermin";
            this.Size = new System.Drawing.Size(191, 89);
            this.ResumeLayout(false);
        }

    }
}
