/*
 * Edits the Compatibility section of dsSettings with eight checkboxes in one group box. They are
 * stacked 32 pixels apart, from y 24 down to y 248. The designer code only places them.
 * BindControls links each Checked property to its own column, so ticking a box changes that one
 * setting and nothing else happens on this page.
 */
namespace BelveTro.ControlPanel.Opcije
{
    /// <summary>
    /// Stranica "Opcije - Kompatibilnost": uključuje ponašanje kompatibilno sa starijim verzijama programa (sekcija Compatibility u dsSettings).
    /// </summary>
    public class KompatibilnostForm : PanelBaseForm
    {
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkPreloadEnabled;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkFindMusicFile;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkJingleDurationEOM;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAutoDeleteJingles;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkShowEmptyCategories;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDailyLog;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEnableRotation;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkChannelBlink;
        private System.ComponentModel.Container components = null;

        public KompatibilnostForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Frees the designer container only when disposing. In every case it then passes on to the
        /// base form, so the base still releases what it holds.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Layout is suspended on the group box and the form while the children are added, and
        /// resumed on both at the end, so all positions are applied in one pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.chkPreloadEnabled = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkFindMusicFile = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkJingleDurationEOM = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkAutoDeleteJingles = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkShowEmptyCategories = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDailyLog = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEnableRotation = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkChannelBlink = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.ultraGroupBox2.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
            this.ultraGroupBox2.Controls.Add(this.chkPreloadEnabled);
            this.ultraGroupBox2.Controls.Add(this.chkFindMusicFile);
            this.ultraGroupBox2.Controls.Add(this.chkJingleDurationEOM);
            this.ultraGroupBox2.Controls.Add(this.chkAutoDeleteJingles);
            this.ultraGroupBox2.Controls.Add(this.chkShowEmptyCategories);
            this.ultraGroupBox2.Controls.Add(this.chkDailyLog);
            this.ultraGroupBox2.Controls.Add(this.chkEnableRotation);
            this.ultraGroupBox2.Controls.Add(this.chkChannelBlink);
            this.ultraGroupBox2.Location = new System.Drawing.Point(0, 36);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(624, 380);
            this.ultraGroupBox2.TabIndex = 1;
            // 
            // chkPreloadEnabled
            // 
            this.chkPreloadEnabled.Location = new System.Drawing.Point(24, 24);
            this.chkPreloadEnabled.Name = "chkPreloadEnabled";
            this.chkPreloadEnabled.Size = new System.Drawing.Size(560, 20);
            this.chkPreloadEnabled.TabIndex = 0;
            this.chkPreloadEnabled.Text = "Učitavanje unaprijed";
            // 
            // chkFindMusicFile
            // 
            this.chkFindMusicFile.Location = new System.Drawing.Point(24, 56);
            this.chkFindMusicFile.Name = "chkFindMusicFile";
            this.chkFindMusicFile.Size = new System.Drawing.Size(560, 20);
            this.chkFindMusicFile.TabIndex = 1;
            this.chkFindMusicFile.Text = "Traži datoteku pjesme ako je nema na zapisanom mjestu";
            // 
            // chkJingleDurationEOM
            // 
            this.chkJingleDurationEOM.Location = new System.Drawing.Point(24, 88);
            this.chkJingleDurationEOM.Name = "chkJingleDurationEOM";
            this.chkJingleDurationEOM.Size = new System.Drawing.Size(560, 20);
            this.chkJingleDurationEOM.TabIndex = 2;
            this.chkJingleDurationEOM.Text = "Trajanje jinglova do EOM oznake";
            // 
            // chkAutoDeleteJingles
            // 
            this.chkAutoDeleteJingles.Location = new System.Drawing.Point(24, 120);
            this.chkAutoDeleteJingles.Name = "chkAutoDeleteJingles";
            this.chkAutoDeleteJingles.Size = new System.Drawing.Size(560, 20);
            this.chkAutoDeleteJingles.TabIndex = 3;
            this.chkAutoDeleteJingles.Text = "Automatsko brisanje jinglova";
            // 
            // chkShowEmptyCategories
            // 
            this.chkShowEmptyCategories.Location = new System.Drawing.Point(24, 152);
            this.chkShowEmptyCategories.Name = "chkShowEmptyCategories";
            this.chkShowEmptyCategories.Size = new System.Drawing.Size(560, 20);
            this.chkShowEmptyCategories.TabIndex = 4;
            this.chkShowEmptyCategories.Text = "Prikaži prazne kategorije";
            // 
            // chkDailyLog
            // 
            this.chkDailyLog.Location = new System.Drawing.Point(24, 184);
            this.chkDailyLog.Name = "chkDailyLog";
            this.chkDailyLog.Size = new System.Drawing.Size(560, 20);
            this.chkDailyLog.TabIndex = 5;
            this.chkDailyLog.Text = "Dnevni log";
            // 
            // chkEnableRotation
            // 
            this.chkEnableRotation.Location = new System.Drawing.Point(24, 216);
            this.chkEnableRotation.Name = "chkEnableRotation";
            this.chkEnableRotation.Size = new System.Drawing.Size(560, 20);
            this.chkEnableRotation.TabIndex = 6;
            this.chkEnableRotation.Text = "Rotacija uključena";
            // 
            // chkChannelBlink
            // 
            this.chkChannelBlink.Location = new System.Drawing.Point(24, 248);
            this.chkChannelBlink.Name = "chkChannelBlink";
            this.chkChannelBlink.Size = new System.Drawing.Size(560, 20);
            this.chkChannelBlink.TabIndex = 7;
            this.chkChannelBlink.Text = "Treptanje kanala";
            // 
            // KompatibilnostForm
            // 
            this.ClientSize = new System.Drawing.Size(624, 544);
            this.Controls.Add(this.ultraGroupBox2);
            this.Name = "KompatibilnostForm";
            this.Text = "Opcije - Kompatibilnost";
            this.Controls.SetChildIndex(this.ultraGroupBox2, 0);
            this.ultraGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        public override void BindControls()
        {
            // With this overload of DataBindings.Add, a box writes back to its column when it is
            // validated, not on every click. Binding the same property twice throws
            // ArgumentException, so a second call to BindControls on this form fails.
            this.chkPreloadEnabled.DataBindings.Add("Checked", this.dsSettings, "Compatibility.PreloadEnabled");
            this.chkFindMusicFile.DataBindings.Add("Checked", this.dsSettings, "Compatibility.FindMusicFile");
            this.chkJingleDurationEOM.DataBindings.Add("Checked", this.dsSettings, "Compatibility.JingleDurationEOM");
            this.chkAutoDeleteJingles.DataBindings.Add("Checked", this.dsSettings, "Compatibility.AutoDeleteJingles");
            this.chkShowEmptyCategories.DataBindings.Add("Checked", this.dsSettings, "Compatibility.ShowEmptyCategories");
            this.chkDailyLog.DataBindings.Add("Checked", this.dsSettings, "Compatibility.DailyLog");
            this.chkEnableRotation.DataBindings.Add("Checked", this.dsSettings, "Compatibility.EnableRotation");
            this.chkChannelBlink.DataBindings.Add("Checked", this.dsSettings, "Compatibility.ChannelBlink");
        }
    }
}
