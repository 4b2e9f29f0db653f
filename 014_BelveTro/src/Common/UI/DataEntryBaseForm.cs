using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BelveTro.Common.UI
{
    /// <summary>
    /// Osnovna forma za unos podataka (iz nje je izveden PagedFormBase): pozadina je okomiti
    /// prijelaz iz BackgroundColor1 u BackgroundColor2.
    /// </summary>
    public class DataEntryBaseForm : Form
    {
        private Color _backgroundColor1 = SystemColors.Control;
        private Color _backgroundColor2 = SystemColors.Control;

        public DataEntryBaseForm()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public Color BackgroundColor1
        {
            get { return _backgroundColor1; }
            set { _backgroundColor1 = value; Invalidate(); }
        }

        public Color BackgroundColor2
        {
            get { return _backgroundColor2; }
            set { _backgroundColor2 = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (ClientRectangle.Width <= 0 || ClientRectangle.Height <= 0)
                return;
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, _backgroundColor1, _backgroundColor2, LinearGradientMode.Vertical))
                e.Graphics.FillRectangle(brush, ClientRectangle);
        }
    }
}
