/*
 * Edits the Options section of dsSettings: language and skin drop-downs followed by eight
 * checkboxes, all in one group box. FillCombo fills each drop-down from a table in dsValues before
 * its Value is bound. That way the stored setting appears as one of the listed entries. Each
 * checkbox binds Checked directly to its own Options column.
 */
namespace BelveTro.ControlPanel.Opcije
{
    /// <summary>
    /// Stranica "Opcije - Grafičko sučelje": postavlja izgled i ponašanje grafičkog sučelja (sekcija Options u dsSettings).
    /// </summary>
    public class UserInterfaceForm : PanelBaseForm
    {
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.Misc.UltraLabel lblLanguage;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbLanguage;
        private Infragistics.Win.Misc.UltraLabel lblSkin;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbSkin;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkShowSaveButton;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAutoStart;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAskPlaylistName;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkCalneRaMoveable;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkPlayListAutomatic;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDisableShutdown;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkCtrlClickStop;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAllowMinimize;
        private System.ComponentModel.Container components = null;

        public UserInterfaceForm()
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
        /// <summary>
        /// Both combos use the DropDownList style, so the user can pick only listed entries and
        /// cannot type free text. Through this page, Options.Language and Options.Skin can
        /// therefore only take values that FillCombo put into the lists.
        /// </summary>
        private void InitializeComponent()
        {
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblLanguage = new Infragistics.Win.Misc.UltraLabel();
            this.cmbLanguage = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblSkin = new Infragistics.Win.Misc.UltraLabel();
            this.cmbSkin = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.chkShowSaveButton = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkAutoStart = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkAskPlaylistName = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkCalneRaMoveable = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkPlayListAutomatic = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDisableShutdown = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkCtrlClickStop = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkAllowMinimize = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.ultraGroupBox2.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
            this.ultraGroupBox2.Controls.Add(this.lblLanguage);
            this.ultraGroupBox2.Controls.Add(this.cmbLanguage);
            this.ultraGroupBox2.Controls.Add(this.lblSkin);
            this.ultraGroupBox2.Controls.Add(this.cmbSkin);
            this.ultraGroupBox2.Controls.Add(this.chkShowSaveButton);
            this.ultraGroupBox2.Controls.Add(this.chkAutoStart);
            this.ultraGroupBox2.Controls.Add(this.chkAskPlaylistName);
            this.ultraGroupBox2.Controls.Add(this.chkCalneRaMoveable);
            this.ultraGroupBox2.Controls.Add(this.chkPlayListAutomatic);
            this.ultraGroupBox2.Controls.Add(this.chkDisableShutdown);
            this.ultraGroupBox2.Controls.Add(this.chkCtrlClickStop);
            this.ultraGroupBox2.Controls.Add(this.chkAllowMinimize);
            this.ultraGroupBox2.Location = new System.Drawing.Point(0, 36);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(624, 380);
            this.ultraGroupBox2.TabIndex = 1;
            // 
            // lblLanguage
            // 
            this.lblLanguage.Location = new System.Drawing.Point(24, 27);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(300, 20);
            this.lblLanguage.TabIndex = 0;
            this.lblLanguage.Text = "Jezik:";
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.Location = new System.Drawing.Point(332, 24);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(260, 21);
            this.cmbLanguage.TabIndex = 1;
            this.cmbLanguage.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            // 
            // lblSkin
            // 
            this.lblSkin.Location = new System.Drawing.Point(24, 59);
            this.lblSkin.Name = "lblSkin";
            this.lblSkin.Size = new System.Drawing.Size(300, 20);
            this.lblSkin.TabIndex = 2;
            this.lblSkin.Text = "Skin:";
            // 
            // cmbSkin
            // 
            this.cmbSkin.Location = new System.Drawing.Point(332, 56);
            this.cmbSkin.Name = "cmbSkin";
            this.cmbSkin.Size = new System.Drawing.Size(260, 21);
            this.cmbSkin.TabIndex = 3;
            this.cmbSkin.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            // 
            // chkShowSaveButton
            // 
            this.chkShowSaveButton.Location = new System.Drawing.Point(24, 88);
            this.chkShowSaveButton.Name = "chkShowSaveButton";
            this.chkShowSaveButton.Size = new System.Drawing.Size(560, 20);
            this.chkShowSaveButton.TabIndex = 4;
            this.chkShowSaveButton.Text = "Prikaži tipku za spremanje";
            // 
            // chkAutoStart
            // 
            this.chkAutoStart.Location = new System.Drawing.Point(24, 120);
            this.chkAutoStart.Name = "chkAutoStart";
            this.chkAutoStart.Size = new System.Drawing.Size(560, 20);
            this.chkAutoStart.TabIndex = 5;
            this.chkAutoStart.Text = "Automatski start";
            // 
            // chkAskPlaylistName
            // 
            this.chkAskPlaylistName.Location = new System.Drawing.Point(24, 152);
            this.chkAskPlaylistName.Name = "chkAskPlaylistName";
            this.chkAskPlaylistName.Size = new System.Drawing.Size(560, 20);
            this.chkAskPlaylistName.TabIndex = 6;
            this.chkAskPlaylistName.Text = "Pitaj za ime playliste";
            // 
            // chkCalneRaMoveable
            // 
            this.chkCalneRaMoveable.Location = new System.Drawing.Point(24, 184);
            this.chkCalneRaMoveable.Name = "chkCalneRaMoveable";
            this.chkCalneRaMoveable.Size = new System.Drawing.Size(560, 20);
            this.chkCalneRaMoveable.TabIndex = 7;
            this.chkCalneRaMoveable.Text = "CalneRa se može pomicati";
            // 
            // chkPlayListAutomatic
            // 
            this.chkPlayListAutomatic.Location = new System.Drawing.Point(24, 216);
            this.chkPlayListAutomatic.Name = "chkPlayListAutomatic";
            this.chkPlayListAutomatic.Size = new System.Drawing.Size(560, 20);
            this.chkPlayListAutomatic.TabIndex = 8;
            this.chkPlayListAutomatic.Text = "Playlista automatski";
            // 
            // chkDisableShutdown
            // 
            this.chkDisableShutdown.Location = new System.Drawing.Point(24, 248);
            this.chkDisableShutdown.Name = "chkDisableShutdown";
            this.chkDisableShutdown.Size = new System.Drawing.Size(560, 20);
            this.chkDisableShutdown.TabIndex = 9;
            this.chkDisableShutdown.Text = "Onemogući gašenje";
            // 
            // chkCtrlClickStop
            // 
            this.chkCtrlClickStop.Location = new System.Drawing.Point(24, 280);
            this.chkCtrlClickStop.Name = "chkCtrlClickStop";
            this.chkCtrlClickStop.Size = new System.Drawing.Size(560, 20);
            this.chkCtrlClickStop.TabIndex = 10;
            this.chkCtrlClickStop.Text = "Ctrl+klik zaustavlja kanal";
            // 
            // chkAllowMinimize
            // 
            this.chkAllowMinimize.Location = new System.Drawing.Point(24, 312);
            this.chkAllowMinimize.Name = "chkAllowMinimize";
            this.chkAllowMinimize.Size = new System.Drawing.Size(560, 20);
            this.chkAllowMinimize.TabIndex = 11;
            this.chkAllowMinimize.Text = "Dozvoli minimiziranje";
            // 
            // UserInterfaceForm
            // 
            this.ClientSize = new System.Drawing.Size(624, 544);
            this.Controls.Add(this.ultraGroupBox2);
            this.Name = "UserInterfaceForm";
            this.Text = "Opcije - Grafičko sučelje";
            this.Controls.SetChildIndex(this.ultraGroupBox2, 0);
            this.ultraGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        public override void BindControls()
        {
            // FillCombo gets the Language table plus the LangAbbrev and TextLanguage column names.
            // It is called before the Value binding on the next line, so the bound
            // Options.Language value has an item to match.
            FillCombo(this.cmbLanguage, this.dsValues.Language, "LangAbbrev", "TextLanguage");
            this.cmbLanguage.DataBindings.Add("Value", this.dsSettings, "Options.Language");
            FillCombo(this.cmbSkin, this.dsValues.Skin, "PathSkin", "TextSkin");
            this.cmbSkin.DataBindings.Add("Value", this.dsSettings, "Options.Skin");
            // From here on, each checkbox follows the current Options row and writes back on
            // validation. Running BindControls twice would add duplicate bindings and throw.
            this.chkShowSaveButton.DataBindings.Add("Checked", this.dsSettings, "Options.ShowSaveButton");
            this.chkAutoStart.DataBindings.Add("Checked", this.dsSettings, "Options.AutoStart");
            this.chkAskPlaylistName.DataBindings.Add("Checked", this.dsSettings, "Options.AskPlaylistName");
            this.chkCalneRaMoveable.DataBindings.Add("Checked", this.dsSettings, "Options.CalneRaMoveable");
            this.chkPlayListAutomatic.DataBindings.Add("Checked", this.dsSettings, "Options.PlayListAutomatic");
            this.chkDisableShutdown.DataBindings.Add("Checked", this.dsSettings, "Options.DisableShutdown");
            this.chkCtrlClickStop.DataBindings.Add("Checked", this.dsSettings, "Options.CtrlClickStop");
            this.chkAllowMinimize.DataBindings.Add("Checked", this.dsSettings, "Options.AllowMinimize");
        }
    }
}
