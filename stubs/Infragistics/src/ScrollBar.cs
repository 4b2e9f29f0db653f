// Replacement of Infragistics.Win.UltraWinScrollBar (not served): a horizontal scroll bar.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinScrollBar
{
    public class UltraScrollBar : HScrollBar, ISupportInitialize
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public bool UseAppStyling { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
