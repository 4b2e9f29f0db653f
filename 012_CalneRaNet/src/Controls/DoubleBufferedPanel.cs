using System.Windows.Forms;

namespace CalneRaNet.Controls
{
    /// <summary>
    /// Panel that paints through an off-screen buffer, with background and foreground in one pass,
    /// to avoid flicker on redraw.
    /// </summary>
    public class DoubleBufferedPanel : Panel
    {
        public DoubleBufferedPanel()
        {
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint, true);
            //// Enables OnPaintBackground to be called.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            //// Enables double buffering and OnPaintBackground by 
            //// eliminating flicker in the display.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

        }
    }
}
