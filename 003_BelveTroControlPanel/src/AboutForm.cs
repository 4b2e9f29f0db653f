/*
 * Shows a fixed dialog of assembly data read through AssemblyInfo. btnOK is both AcceptButton and
 * CancelButton, so Enter, Esc and OK all close it with DialogResult.OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BelveTro.ControlPanel
{
    /// <summary>
    /// Podaci o programu (Ctrl+Alt+F1 u glavnom prozoru): ono što daje AssemblyInfo.
    /// </summary>
    public class AboutForm : Form
    {
        private Label lblInfo;
        private Button btnOK;

        public AboutForm()
        {
            InitializeComponent();
            AssemblyInfo ai = new AssemblyInfo();
            // Blank lines split the text into three blocks: title and description, then version
            // with product data, then the full assembly name.
            lblInfo.Text = ai.Title + "\n" + ai.Description + "\n\n"
                + "Verzija: " + ai.Version + "\n"
                + ai.Product + "\n" + ai.Company + "\n" + ai.Copyright + "\n\n"
                + ai.AsmFQName;
        }

        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.btnOK = new Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new Point(12, 12);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(396, 160);
            this.lblInfo.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(333, 180);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            // 
            // AboutForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.ClientSize = new Size(420, 215);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "O programu BelveTro Control Panel";
            this.ResumeLayout(false);
        }
    }
}
