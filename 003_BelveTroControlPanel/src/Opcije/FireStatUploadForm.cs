/*
 * Edits the FireStatUpload section of dsSettings. One group box holds an on/off checkbox, text
 * boxes for the address and API key, and a numeric box for the interval in seconds. The
 * constructor only lays these out. The editors show stored values, and send changes back, only
 * after BindControls has added their bindings.
 */
namespace BelveTro.ControlPanel.Opcije
{
    /// <summary>
    /// Stranica "Opcije - Slanje na FireStat": postavlja slanje statistike na FireStat (sekcija FireStatUpload u dsSettings).
    /// </summary>
    public class FireStatUploadForm : PanelBaseForm
    {
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEnabled;
        private Infragistics.Win.Misc.UltraLabel lblUrl;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtUrl;
        private Infragistics.Win.Misc.UltraLabel lblApiKey;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtApiKey;
        private Infragistics.Win.Misc.UltraLabel lblIntervalSec;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numIntervalSec;
        private System.ComponentModel.Container components = null;

        public FireStatUploadForm()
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
            this.chkEnabled = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.lblUrl = new Infragistics.Win.Misc.UltraLabel();
            this.txtUrl = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblApiKey = new Infragistics.Win.Misc.UltraLabel();
            this.txtApiKey = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblIntervalSec = new Infragistics.Win.Misc.UltraLabel();
            this.numIntervalSec = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.ultraGroupBox2.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
            this.ultraGroupBox2.Controls.Add(this.chkEnabled);
            this.ultraGroupBox2.Controls.Add(this.lblUrl);
            this.ultraGroupBox2.Controls.Add(this.txtUrl);
            this.ultraGroupBox2.Controls.Add(this.lblApiKey);
            this.ultraGroupBox2.Controls.Add(this.txtApiKey);
            this.ultraGroupBox2.Controls.Add(this.lblIntervalSec);
            this.ultraGroupBox2.Controls.Add(this.numIntervalSec);
            this.ultraGroupBox2.Location = new System.Drawing.Point(0, 36);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(624, 380);
            this.ultraGroupBox2.TabIndex = 1;
            // 
            // chkEnabled
            // 
            this.chkEnabled.Location = new System.Drawing.Point(24, 24);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Size = new System.Drawing.Size(560, 20);
            this.chkEnabled.TabIndex = 0;
            this.chkEnabled.Text = "Slanje uključeno";
            // 
            // lblUrl
            // 
            this.lblUrl.Location = new System.Drawing.Point(24, 59);
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Size = new System.Drawing.Size(300, 20);
            this.lblUrl.TabIndex = 1;
            this.lblUrl.Text = "Adresa:";
            // 
            // txtUrl
            // 
            this.formatPainter.SetFormatType(this.txtUrl, null);
            this.txtUrl.Location = new System.Drawing.Point(332, 56);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new System.Drawing.Size(260, 21);
            this.txtUrl.TabIndex = 2;
            // 
            // lblApiKey
            // 
            this.lblApiKey.Location = new System.Drawing.Point(24, 91);
            this.lblApiKey.Name = "lblApiKey";
            this.lblApiKey.Size = new System.Drawing.Size(300, 20);
            this.lblApiKey.TabIndex = 3;
            this.lblApiKey.Text = "API ključ:";
            // 
            // txtApiKey
            // 
            this.formatPainter.SetFormatType(this.txtApiKey, null);
            this.txtApiKey.Location = new System.Drawing.Point(332, 88);
            this.txtApiKey.Name = "txtApiKey";
            this.txtApiKey.Size = new System.Drawing.Size(260, 21);
            this.txtApiKey.TabIndex = 4;
            // 
            // lblIntervalSec
            // 
            this.lblIntervalSec.Location = new System.Drawing.Point(24, 123);
            this.lblIntervalSec.Name = "lblIntervalSec";
            this.lblIntervalSec.Size = new System.Drawing.Size(300, 20);
            this.lblIntervalSec.TabIndex = 5;
            this.lblIntervalSec.Text = "Interval slanja (sekundi):";
            // 
            // numIntervalSec
            // 
            this.formatPainter.SetFormatType(this.numIntervalSec, null);
            this.numIntervalSec.Location = new System.Drawing.Point(332, 120);
            this.numIntervalSec.Name = "numIntervalSec";
            this.numIntervalSec.Size = new System.Drawing.Size(100, 21);
            this.numIntervalSec.TabIndex = 6;
            // 
            // FireStatUploadForm
            // 
            this.ClientSize = new System.Drawing.Size(624, 544);
            this.Controls.Add(this.ultraGroupBox2);
            this.Name = "FireStatUploadForm";
            this.Text = "Opcije - Slanje na FireStat";
            this.Controls.SetChildIndex(this.ultraGroupBox2, 0);
            this.ultraGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        public override void BindControls()
        {
            // Each path names a table and then a column, so the control follows the current row of
            // FireStatUpload. Adding a second binding to the same property throws, so BindControls
            // must run only once per form instance.
            this.chkEnabled.DataBindings.Add("Checked", this.dsSettings, "FireStatUpload.Enabled");
            this.txtUrl.DataBindings.Add("Text", this.dsSettings, "FireStatUpload.Url");
            this.txtApiKey.DataBindings.Add("Text", this.dsSettings, "FireStatUpload.ApiKey");
            this.numIntervalSec.DataBindings.Add("Value", this.dsSettings, "FireStatUpload.IntervalSec");
        }
    }
}
