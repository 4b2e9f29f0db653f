using System.Windows.Forms;

namespace BelveTro.Tools
{
    public class FormUtils
    {
        /// <summary>
        /// Postavlja formu kao podređenu kontrolu na mjesto zadane kontrole (iste pozicije i
        /// veličine, u istom roditelju), a zadanu kontrolu skriva. Kontrola ostaje u roditelju, pa
        /// služi kao mjesto i za sljedeću formu.
        /// </summary>
        public static void ReplaceControl(Control control, Form form)
        {
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            control.Parent.Controls.Add(form);
            control.Visible = false;
            form.Show();
            // Tek nakon Show: forma se pri učitavanju skalira (AutoScale), pa bi ranije zadane granice
            // bile skalirane još jednom, preko već skaliranog mjesta.
            form.Bounds = control.Bounds;
            form.BringToFront();
        }
    }
}
