/*
 * A WinForms control with a designer-built button and label and a public TestInt field.
 */
using System.Windows.Forms;

namespace RenreTra
{
    public partial class UserControl1 : UserControl
    {
        public int TestInt;
        public UserControl1()
        {
            InitializeComponent();
        }
    }
}
