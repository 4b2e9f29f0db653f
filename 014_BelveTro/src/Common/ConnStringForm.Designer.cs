namespace BelveTro.Common
{
    partial class ConnStringForm
    {
        private System.ComponentModel.IContainer components;

        private Infragistics.Win.Misc.UltraButton cmdOK;
        private Infragistics.Win.Misc.UltraButton cmdOdustani;
        private Infragistics.Win.Misc.UltraLabel lblString;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtServer;
        private Infragistics.Win.Misc.UltraLabel lblServer;
        private Infragistics.Win.Misc.UltraLabel lblBaza;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBaza;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtKorIme;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSifra;
        private Infragistics.Win.Misc.UltraLabel lblTimeout;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cboString;
        private Infragistics.Win.Misc.UltraButton cmdTest;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor nUPTimeout;
        private Infragistics.Win.Misc.UltraButton cmdNovi;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chTrusted;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraLabel lblConnString;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton("Brisi");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnStringForm));
            this.cmdOK = new Infragistics.Win.Misc.UltraButton();
            this.cmdOdustani = new Infragistics.Win.Misc.UltraButton();
            this.lblString = new Infragistics.Win.Misc.UltraLabel();
            this.txtServer = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblServer = new Infragistics.Win.Misc.UltraLabel();
            this.lblBaza = new Infragistics.Win.Misc.UltraLabel();
            this.txtBaza = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.txtKorIme = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.txtSifra = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblTimeout = new Infragistics.Win.Misc.UltraLabel();
            this.cboString = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmdTest = new Infragistics.Win.Misc.UltraButton();
            this.nUPTimeout = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.cmdNovi = new Infragistics.Win.Misc.UltraButton();
            this.chTrusted = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblConnString = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.txtServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBaza)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKorIme)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSifra)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboString)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUPTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(195, 266);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 20;
            this.cmdOK.Text = "U redu";
            // 
            // cmdOdustani
            // 
            this.cmdOdustani.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOdustani.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdOdustani.Location = new System.Drawing.Point(276, 266);
            this.cmdOdustani.Name = "cmdOdustani";
            this.cmdOdustani.Size = new System.Drawing.Size(75, 23);
            this.cmdOdustani.TabIndex = 22;
            this.cmdOdustani.Text = "Odustani";
            // 
            // lblString
            // 
            appearance1.ForeColor = System.Drawing.Color.White;
            this.lblString.Appearance = appearance1;
            this.lblString.Location = new System.Drawing.Point(12, 12);
            this.lblString.Name = "lblString";
            this.lblString.Size = new System.Drawing.Size(80, 18);
            this.lblString.TabIndex = 3;
            this.lblString.Text = "String veze:";
            this.lblString.Visible = false;
            // 
            // txtServer
            // 
            this.txtServer.Location = new System.Drawing.Point(98, 9);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(250, 21);
            this.txtServer.TabIndex = 2;
            this.txtServer.Validated += new System.EventHandler(this.txtServer_Validated);
            // 
            // lblServer
            // 
            appearance2.ForeColor = System.Drawing.Color.White;
            this.lblServer.Appearance = appearance2;
            this.lblServer.Location = new System.Drawing.Point(7, 12);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(80, 18);
            this.lblServer.TabIndex = 4;
            this.lblServer.Text = "Naziv servera:";
            // 
            // lblBaza
            // 
            appearance3.ForeColor = System.Drawing.Color.White;
            this.lblBaza.Appearance = appearance3;
            this.lblBaza.Location = new System.Drawing.Point(7, 39);
            this.lblBaza.Name = "lblBaza";
            this.lblBaza.Size = new System.Drawing.Size(80, 18);
            this.lblBaza.TabIndex = 6;
            this.lblBaza.Text = "Naziv baze:";
            // 
            // txtBaza
            // 
            this.txtBaza.Location = new System.Drawing.Point(98, 36);
            this.txtBaza.Name = "txtBaza";
            this.txtBaza.Size = new System.Drawing.Size(250, 21);
            this.txtBaza.TabIndex = 5;
            this.txtBaza.Validated += new System.EventHandler(this.txtBaza_Validated);
            // 
            // ultraLabel1
            // 
            appearance4.ForeColor = System.Drawing.Color.White;
            this.ultraLabel1.Appearance = appearance4;
            this.ultraLabel1.Location = new System.Drawing.Point(7, 101);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(89, 18);
            this.ultraLabel1.TabIndex = 9;
            this.ultraLabel1.Text = "Korisničko ime:";
            // 
            // txtKorIme
            // 
            this.txtKorIme.Location = new System.Drawing.Point(98, 98);
            this.txtKorIme.Name = "txtKorIme";
            this.txtKorIme.Size = new System.Drawing.Size(250, 21);
            this.txtKorIme.TabIndex = 8;
            this.txtKorIme.Validated += new System.EventHandler(this.txtKorIme_Validated);
            // 
            // ultraLabel2
            // 
            appearance5.ForeColor = System.Drawing.Color.White;
            this.ultraLabel2.Appearance = appearance5;
            this.ultraLabel2.Location = new System.Drawing.Point(7, 128);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(80, 18);
            this.ultraLabel2.TabIndex = 11;
            this.ultraLabel2.Text = "Šifra:";
            // 
            // txtSifra
            // 
            this.txtSifra.Location = new System.Drawing.Point(98, 125);
            this.txtSifra.Name = "txtSifra";
            this.txtSifra.PasswordChar = '*';
            this.txtSifra.Size = new System.Drawing.Size(250, 21);
            this.txtSifra.TabIndex = 10;
            this.txtSifra.Validated += new System.EventHandler(this.txtSifra_Validated);
            // 
            // lblTimeout
            // 
            appearance6.ForeColor = System.Drawing.Color.White;
            this.lblTimeout.Appearance = appearance6;
            this.lblTimeout.Location = new System.Drawing.Point(7, 155);
            this.lblTimeout.Name = "lblTimeout";
            this.lblTimeout.Size = new System.Drawing.Size(80, 18);
            this.lblTimeout.TabIndex = 13;
            this.lblTimeout.Text = "Timeout:";
            // 
            // cboString
            // 
            appearance7.BackColor = System.Drawing.Color.White;
            this.cboString.Appearance = appearance7;
            editorButton1.Enabled = false;
            editorButton1.Key = "Brisi";
            editorButton1.Text = "C";
            this.cboString.ButtonsRight.Add(editorButton1);
            this.cboString.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cboString.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cboString.LimitToList = true;
            this.cboString.Location = new System.Drawing.Point(98, 9);
            this.cboString.Name = "cboString";
            this.cboString.Size = new System.Drawing.Size(250, 21);
            this.cboString.TabIndex = 16;
            this.cboString.Visible = false;
            // 
            // cmdTest
            // 
            this.cmdTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdTest.Location = new System.Drawing.Point(12, 266);
            this.cmdTest.Name = "cmdTest";
            this.cmdTest.Size = new System.Drawing.Size(75, 23);
            this.cmdTest.TabIndex = 23;
            this.cmdTest.TabStop = false;
            this.cmdTest.Text = "Test";
            this.cmdTest.Click += new System.EventHandler(this.cmdTest_Click);
            // 
            // nUPTimeout
            // 
            this.nUPTimeout.Location = new System.Drawing.Point(98, 151);
            this.nUPTimeout.MaskClipMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.nUPTimeout.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.nUPTimeout.MaxValue = 1800;
            this.nUPTimeout.MinValue = 0;
            this.nUPTimeout.Name = "nUPTimeout";
            this.nUPTimeout.PromptChar = ' ';
            this.nUPTimeout.Size = new System.Drawing.Size(46, 21);
            this.nUPTimeout.TabIndex = 12;
            this.nUPTimeout.Value = 3;
            this.nUPTimeout.Validated += new System.EventHandler(this.nUPTimeout_Validated);
            // 
            // cmdNovi
            // 
            this.cmdNovi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdNovi.Location = new System.Drawing.Point(354, 33);
            this.cmdNovi.Name = "cmdNovi";
            this.cmdNovi.Size = new System.Drawing.Size(75, 23);
            this.cmdNovi.TabIndex = 24;
            this.cmdNovi.TabStop = false;
            this.cmdNovi.Text = "Nova veza";
            this.cmdNovi.Visible = false;
            this.cmdNovi.Click += new System.EventHandler(this.cmdNovi_Click);
            // 
            // chTrusted
            // 
            appearance8.ForeColor = System.Drawing.Color.White;
            this.chTrusted.Appearance = appearance8;
            this.chTrusted.Location = new System.Drawing.Point(98, 72);
            this.chTrusted.Name = "chTrusted";
            this.chTrusted.Size = new System.Drawing.Size(152, 20);
            this.chTrusted.TabIndex = 7;
            this.chTrusted.Text = "Integrirana sigurnost";
            this.chTrusted.UseAppStyling = false;
            this.chTrusted.CheckedChanged += new System.EventHandler(this.chTrusted_CheckedChanged);
            this.chTrusted.Validated += new System.EventHandler(this.chTrusted_Validated);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox1.Controls.Add(this.lblConnString);
            this.ultraGroupBox1.Location = new System.Drawing.Point(7, 179);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(343, 74);
            this.ultraGroupBox1.TabIndex = 25;
            this.ultraGroupBox1.Text = "String";
            this.ultraGroupBox1.UseAppStyling = false;
            // 
            // lblConnString
            // 
            this.lblConnString.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            appearance9.ForeColor = System.Drawing.Color.White;
            this.lblConnString.Appearance = appearance9;
            this.lblConnString.Location = new System.Drawing.Point(7, 19);
            this.lblConnString.Name = "lblConnString";
            this.lblConnString.Size = new System.Drawing.Size(328, 49);
            this.lblConnString.TabIndex = 0;
            // 
            // ConnStringForm
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.CornflowerBlue;
            this.CancelButton = this.cmdOdustani;
            this.ClientSize = new System.Drawing.Size(355, 294);
            this.Controls.Add(this.ultraGroupBox1);
            this.Controls.Add(this.nUPTimeout);
            this.Controls.Add(this.lblTimeout);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.txtSifra);
            this.Controls.Add(this.txtKorIme);
            this.Controls.Add(this.chTrusted);
            this.Controls.Add(this.lblBaza);
            this.Controls.Add(this.txtBaza);
            this.Controls.Add(this.lblServer);
            this.Controls.Add(this.txtServer);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.cmdNovi);
            this.Controls.Add(this.cmdTest);
            this.Controls.Add(this.cboString);
            this.Controls.Add(this.lblString);
            this.Controls.Add(this.cmdOdustani);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnStringForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Parametri spajanja na bazu";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConnStringForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.txtServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBaza)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKorIme)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSifra)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboString)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUPTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
