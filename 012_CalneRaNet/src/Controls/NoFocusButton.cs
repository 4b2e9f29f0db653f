/*
 * A button that turns off the Selectable style, so it cannot take focus.
 */
using System.Windows.Forms;

namespace CalneRaNet.Controls
{
    public class NoFocusButton : Button
    {
        public NoFocusButton()
        {
            this.SetStyle(ControlStyles.Selectable, false);
        }
    }
}
