/*
 * Settings page with one check box. BindControls binds it through its Checked property to the
 * AdvancedMixing column of the Options table in dsSettings.
 */
namespace BelveTro.ControlPanel.Opcije
{
    /// <summary>
    /// Stranica "Experimental - Napredno miksanje": uključuje eksperimentalne mogućnosti (sekcija Options u dsSettings).
    /// </summary>
    public class ExperimentalForm : PanelBaseForm
    {
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAdvancedMixing;
        private System.ComponentModel.Container components = null;

        public ExperimentalForm()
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
            this.chkAdvancedMixing = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.ultraGroupBox2.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
            this.ultraGroupBox2.Controls.Add(this.chkAdvancedMixing);
            this.ultraGroupBox2.Location = new System.Drawing.Point(0, 36);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(624, 380);
            this.ultraGroupBox2.TabIndex = 1;
            // 
            // chkAdvancedMixing
            // 
            this.chkAdvancedMixing.Location = new System.Drawing.Point(24, 24);
            this.chkAdvancedMixing.Name = "chkAdvancedMixing";
            this.chkAdvancedMixing.Size = new System.Drawing.Size(560, 20);
            this.chkAdvancedMixing.TabIndex = 0;
            this.chkAdvancedMixing.Text = "Napredno miksanje";
            // 
            // ExperimentalForm
            // 
            this.ClientSize = new System.Drawing.Size(624, 544);
            this.Controls.Add(this.ultraGroupBox2);
            this.Name = "ExperimentalForm";
            this.Text = "Experimental - Napredno miksanje";
            this.Controls.SetChildIndex(this.ultraGroupBox2, 0);
            this.ultraGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Binding Checked means the column is read and written as a boolean. By default the change
        /// reaches dsSettings when the control is validated.
        /// </summary>
        public override void BindControls()
        {
            this.chkAdvancedMixing.DataBindings.Add("Checked", this.dsSettings, "Options.AdvancedMixing");
        }
    }
}
