/*
 * Lays out a settings page of audio buffer controls inside one group box, and BindControls ties
 * each control to a column of the Audio table in dsSettings. The two numeric editors and the check
 * box bind directly. Each of the three size combos is first filled from a dsValues table and only
 * then bound, so it already holds its items when the bound value is applied. Edits go through the
 * bindings into dsSettings, and the page writes no file itself.
 */
namespace BelveTro.ControlPanel.Audio
{
    /// <summary>
    /// Stranica "Audio - Bufferi": postavlja broj i veličinu audio buffera te memoriju za učitavanje datoteka unaprijed (sekcija Audio u dsSettings).
    /// </summary>
    public class BufferiForm : PanelBaseForm
    {
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.Misc.UltraLabel lblBufferCount;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numBuffers;
        private Infragistics.Win.Misc.UltraLabel lblOutputBufferSize;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbBufferSize;
        private Infragistics.Win.Misc.UltraLabel lblPreloadTotalBufferSize;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbPreloadTotalBufferSize;
        private Infragistics.Win.Misc.UltraLabel lblPreloadFileBufferSize;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbPreloadFileBufferSize;
        private Infragistics.Win.Misc.UltraLabel lblPreloadConcurrentCount;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numPreloadBuffers;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkCutListSupport;
        private System.ComponentModel.Container components = null;

        public BufferiForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Releases the designer container only on explicit disposal, not from a finalizer, and
        /// then lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Controls sit in two columns, with labels at x=24 and editors at x=332. Rows step down 32
        /// pixels (24, 56, 88, 120, 152), and the check box comes last at y=184.
        /// </summary>
        private void InitializeComponent()
        {
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblBufferCount = new Infragistics.Win.Misc.UltraLabel();
            this.numBuffers = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblOutputBufferSize = new Infragistics.Win.Misc.UltraLabel();
            this.cmbBufferSize = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblPreloadTotalBufferSize = new Infragistics.Win.Misc.UltraLabel();
            this.cmbPreloadTotalBufferSize = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblPreloadFileBufferSize = new Infragistics.Win.Misc.UltraLabel();
            this.cmbPreloadFileBufferSize = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblPreloadConcurrentCount = new Infragistics.Win.Misc.UltraLabel();
            this.numPreloadBuffers = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.chkCutListSupport = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.ultraGroupBox2.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
            this.ultraGroupBox2.Controls.Add(this.lblBufferCount);
            this.ultraGroupBox2.Controls.Add(this.numBuffers);
            this.ultraGroupBox2.Controls.Add(this.lblOutputBufferSize);
            this.ultraGroupBox2.Controls.Add(this.cmbBufferSize);
            this.ultraGroupBox2.Controls.Add(this.lblPreloadTotalBufferSize);
            this.ultraGroupBox2.Controls.Add(this.cmbPreloadTotalBufferSize);
            this.ultraGroupBox2.Controls.Add(this.lblPreloadFileBufferSize);
            this.ultraGroupBox2.Controls.Add(this.cmbPreloadFileBufferSize);
            this.ultraGroupBox2.Controls.Add(this.lblPreloadConcurrentCount);
            this.ultraGroupBox2.Controls.Add(this.numPreloadBuffers);
            this.ultraGroupBox2.Controls.Add(this.chkCutListSupport);
            this.ultraGroupBox2.Location = new System.Drawing.Point(0, 36);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(624, 380);
            this.ultraGroupBox2.TabIndex = 1;
            // 
            // lblBufferCount
            // 
            this.lblBufferCount.Location = new System.Drawing.Point(24, 27);
            this.lblBufferCount.Name = "lblBufferCount";
            this.lblBufferCount.Size = new System.Drawing.Size(300, 20);
            this.lblBufferCount.TabIndex = 0;
            this.lblBufferCount.Text = "Broj buffera:";
            // 
            // numBuffers
            // 
            this.formatPainter.SetFormatType(this.numBuffers, null);
            this.numBuffers.Location = new System.Drawing.Point(332, 24);
            this.numBuffers.Name = "numBuffers";
            this.numBuffers.Size = new System.Drawing.Size(100, 21);
            this.numBuffers.TabIndex = 1;
            // 
            // lblOutputBufferSize
            // 
            this.lblOutputBufferSize.Location = new System.Drawing.Point(24, 59);
            this.lblOutputBufferSize.Name = "lblOutputBufferSize";
            this.lblOutputBufferSize.Size = new System.Drawing.Size(300, 20);
            this.lblOutputBufferSize.TabIndex = 2;
            this.lblOutputBufferSize.Text = "Veličina buffera:";
            // 
            // cmbBufferSize
            // 
            this.cmbBufferSize.Location = new System.Drawing.Point(332, 56);
            this.cmbBufferSize.Name = "cmbBufferSize";
            this.cmbBufferSize.Size = new System.Drawing.Size(260, 21);
            this.cmbBufferSize.TabIndex = 3;
            this.cmbBufferSize.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            // 
            // lblPreloadTotalBufferSize
            // 
            this.lblPreloadTotalBufferSize.Location = new System.Drawing.Point(24, 91);
            this.lblPreloadTotalBufferSize.Name = "lblPreloadTotalBufferSize";
            this.lblPreloadTotalBufferSize.Size = new System.Drawing.Size(300, 20);
            this.lblPreloadTotalBufferSize.TabIndex = 4;
            this.lblPreloadTotalBufferSize.Text = "Ukupna memorija za učitavanje unaprijed:";
            // 
            // cmbPreloadTotalBufferSize
            // 
            this.cmbPreloadTotalBufferSize.Location = new System.Drawing.Point(332, 88);
            this.cmbPreloadTotalBufferSize.Name = "cmbPreloadTotalBufferSize";
            this.cmbPreloadTotalBufferSize.Size = new System.Drawing.Size(260, 21);
            this.cmbPreloadTotalBufferSize.TabIndex = 5;
            this.cmbPreloadTotalBufferSize.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            // 
            // lblPreloadFileBufferSize
            // 
            this.lblPreloadFileBufferSize.Location = new System.Drawing.Point(24, 123);
            this.lblPreloadFileBufferSize.Name = "lblPreloadFileBufferSize";
            this.lblPreloadFileBufferSize.Size = new System.Drawing.Size(300, 20);
            this.lblPreloadFileBufferSize.TabIndex = 6;
            this.lblPreloadFileBufferSize.Text = "Memorija za jednu datoteku:";
            // 
            // cmbPreloadFileBufferSize
            // 
            this.cmbPreloadFileBufferSize.Location = new System.Drawing.Point(332, 120);
            this.cmbPreloadFileBufferSize.Name = "cmbPreloadFileBufferSize";
            this.cmbPreloadFileBufferSize.Size = new System.Drawing.Size(260, 21);
            this.cmbPreloadFileBufferSize.TabIndex = 7;
            this.cmbPreloadFileBufferSize.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            // 
            // lblPreloadConcurrentCount
            // 
            this.lblPreloadConcurrentCount.Location = new System.Drawing.Point(24, 155);
            this.lblPreloadConcurrentCount.Name = "lblPreloadConcurrentCount";
            this.lblPreloadConcurrentCount.Size = new System.Drawing.Size(300, 20);
            this.lblPreloadConcurrentCount.TabIndex = 8;
            this.lblPreloadConcurrentCount.Text = "Broj datoteka koje se učitavaju istodobno:";
            // 
            // numPreloadBuffers
            // 
            this.formatPainter.SetFormatType(this.numPreloadBuffers, null);
            this.numPreloadBuffers.Location = new System.Drawing.Point(332, 152);
            this.numPreloadBuffers.Name = "numPreloadBuffers";
            this.numPreloadBuffers.Size = new System.Drawing.Size(100, 21);
            this.numPreloadBuffers.TabIndex = 9;
            // 
            // chkCutListSupport
            // 
            this.chkCutListSupport.Location = new System.Drawing.Point(24, 184);
            this.chkCutListSupport.Name = "chkCutListSupport";
            this.chkCutListSupport.Size = new System.Drawing.Size(560, 20);
            this.chkCutListSupport.TabIndex = 10;
            this.chkCutListSupport.Text = "Podrška za cut liste";
            // 
            // BufferiForm
            // 
            this.ClientSize = new System.Drawing.Size(624, 544);
            this.Controls.Add(this.ultraGroupBox2);
            this.Name = "BufferiForm";
            this.Text = "Audio - Bufferi";
            this.Controls.SetChildIndex(this.ultraGroupBox2, 0);
            this.ultraGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Must run after dsSettings and dsValues are available, because every line reads them.
        /// Calling it a second time would add another binding for the same property, which the
        /// bindings collection rejects.
        /// </summary>
        public override void BindControls()
        {
            this.numBuffers.DataBindings.Add("Value", this.dsSettings, "Audio.BufferCount");
            // The combo's item list comes from dsValues, while the chosen value is stored in
            // dsSettings. "Value" and "Text" name the columns used for the stored value and the
            // shown text.
            FillCombo(this.cmbBufferSize, this.dsValues.BufferSize, "Value", "Text");
            this.cmbBufferSize.DataBindings.Add("Value", this.dsSettings, "Audio.OutputBufferSize");
            FillCombo(this.cmbPreloadTotalBufferSize, this.dsValues.PreloadTotalBufferSize, "Value", "Text");
            this.cmbPreloadTotalBufferSize.DataBindings.Add("Value", this.dsSettings, "Audio.PreloadTotalBufferSize");
            FillCombo(this.cmbPreloadFileBufferSize, this.dsValues.PreloadFileBufferSize, "Value", "Text");
            this.cmbPreloadFileBufferSize.DataBindings.Add("Value", this.dsSettings, "Audio.PreloadFileBufferSize");
            this.numPreloadBuffers.DataBindings.Add("Value", this.dsSettings, "Audio.PreloadConcurrentCount");
            // The check editor binds Checked rather than Value, so this column holds a true/false
            // flag.
            this.chkCutListSupport.DataBindings.Add("Checked", this.dsSettings, "Audio.CutListSupport");
        }
    }
}
