/*
 * Settings page that chooses the controller's serial port. A drop-down list is filled from the
 * SerialPorts table of dsValues and then bound to Options.ControllerCOM in dsSettings.
 */
namespace BelveTro.ControlPanel.Opcije
{
    /// <summary>
    /// Stranica "Opcije - Vanjsko upravljanje": postavlja serijski port vanjskog upravljača (sekcija Options u dsSettings).
    /// </summary>
    public class ExternalControlForm : PanelBaseForm
    {
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.Misc.UltraLabel lblControllerCOM;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbControllerCOM;
        private System.ComponentModel.Container components = null;

        public ExternalControlForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblControllerCOM = new Infragistics.Win.Misc.UltraLabel();
            this.cmbControllerCOM = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.ultraGroupBox2.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
            this.ultraGroupBox2.Controls.Add(this.lblControllerCOM);
            this.ultraGroupBox2.Controls.Add(this.cmbControllerCOM);
            this.ultraGroupBox2.Location = new System.Drawing.Point(0, 36);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(624, 380);
            this.ultraGroupBox2.TabIndex = 1;
            // 
            // lblControllerCOM
            // 
            this.lblControllerCOM.Location = new System.Drawing.Point(24, 27);
            this.lblControllerCOM.Name = "lblControllerCOM";
            this.lblControllerCOM.Size = new System.Drawing.Size(300, 20);
            this.lblControllerCOM.TabIndex = 0;
            this.lblControllerCOM.Text = "Serijski port upravljača:";
            // 
            // cmbControllerCOM
            // 
            this.cmbControllerCOM.Location = new System.Drawing.Point(332, 24);
            this.cmbControllerCOM.Name = "cmbControllerCOM";
            this.cmbControllerCOM.Size = new System.Drawing.Size(260, 21);
            this.cmbControllerCOM.TabIndex = 1;
            this.cmbControllerCOM.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            // 
            // ExternalControlForm
            // 
            this.ClientSize = new System.Drawing.Size(624, 544);
            this.Controls.Add(this.ultraGroupBox2);
            this.Name = "ExternalControlForm";
            this.Text = "Opcije - Vanjsko upravljanje";
            this.Controls.SetChildIndex(this.ultraGroupBox2, 0);
            this.ultraGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        public override void BindControls()
        {
            // PortName is passed for both value and text, so the stored setting is the same string
            // the user sees. Because the combo is a DropDownList, a port not listed in SerialPorts
            // cannot be typed in.
            FillCombo(this.cmbControllerCOM, this.dsValues.SerialPorts, "PortName", "PortName");
            this.cmbControllerCOM.DataBindings.Add("Value", this.dsSettings, "Options.ControllerCOM");
        }
    }
}
