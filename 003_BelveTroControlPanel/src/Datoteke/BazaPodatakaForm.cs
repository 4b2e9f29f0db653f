/*
 * Settings page for the song database path, made of a text editor bound to
 * FileLocations.BelveTroDb, a browse button and a hidden warning label. BindControls copies
 * StaraBaza into the label's visibility once. StaraBaza must therefore be set before that call,
 * and later changes do not update the label. A file picked with the browse button goes straight
 * into dsSettings.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace BelveTro.ControlPanel.Datoteke
{
    /// <summary>
    /// Stranica baze pjesama: postavlja putanju datoteke BelveTro.db (FileLocations.BelveTroDb). Glavni
    /// prozor je otvara i kad baza nije ispravna; StaraBaza tada kaže da je nađena stara verzija.
    /// </summary>
    public class BazaPodatakaForm : PanelBaseForm
    {
        private UltraGroupBox ultraGroupBox2;
        private UltraLabel lblBaza;
        private UltraTextEditor txtBaza;
        private UltraButton btnOdaberi;
        private UltraLabel lblStaraBaza;
        private System.ComponentModel.Container components = null;

        public BazaPodatakaForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Postavlja glavni prozor prije prikaza stranice: true kad je baza stara verzija.
        /// </summary>
        public bool StaraBaza { get; set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ultraGroupBox2 = new UltraGroupBox();
            this.lblBaza = new UltraLabel();
            this.txtBaza = new UltraTextEditor();
            this.btnOdaberi = new UltraButton();
            this.lblStaraBaza = new UltraLabel();
            this.ultraGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.ultraGroupBox2.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
            this.ultraGroupBox2.Controls.Add(this.lblBaza);
            this.ultraGroupBox2.Controls.Add(this.txtBaza);
            this.ultraGroupBox2.Controls.Add(this.btnOdaberi);
            this.ultraGroupBox2.Controls.Add(this.lblStaraBaza);
            this.ultraGroupBox2.Location = new System.Drawing.Point(0, 36);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(624, 380);
            this.ultraGroupBox2.TabIndex = 1;
            // 
            // lblBaza
            // 
            this.lblBaza.Location = new System.Drawing.Point(24, 32);
            this.lblBaza.Name = "lblBaza";
            this.lblBaza.Size = new System.Drawing.Size(560, 20);
            this.lblBaza.TabIndex = 0;
            this.lblBaza.Text = "Baza pjesama (datoteka BelveTro.db):";
            // 
            // txtBaza
            // 
            this.formatPainter.SetFormatType(this.txtBaza, null);
            this.txtBaza.Location = new System.Drawing.Point(24, 56);
            this.txtBaza.Name = "txtBaza";
            this.txtBaza.Size = new System.Drawing.Size(480, 21);
            this.txtBaza.TabIndex = 1;
            // 
            // btnOdaberi
            // 
            this.formatPainter.SetFormatType(this.btnOdaberi, "CommandButton");
            this.btnOdaberi.Location = new System.Drawing.Point(512, 55);
            this.btnOdaberi.Name = "btnOdaberi";
            this.btnOdaberi.Size = new System.Drawing.Size(88, 23);
            this.btnOdaberi.TabIndex = 2;
            this.btnOdaberi.Text = "Odaberi...";
            this.btnOdaberi.Click += new System.EventHandler(this.btnOdaberi_Click);
            // 
            // lblStaraBaza
            // 
            this.lblStaraBaza.Location = new System.Drawing.Point(24, 96);
            this.lblStaraBaza.Name = "lblStaraBaza";
            this.lblStaraBaza.Size = new System.Drawing.Size(560, 40);
            this.lblStaraBaza.TabIndex = 3;
            this.lblStaraBaza.Text = "Pronađena je stara verzija baze. Odaberite novu verziju baze.";
            this.lblStaraBaza.Visible = false;
            // 
            // BazaPodatakaForm
            // 
            this.ClientSize = new System.Drawing.Size(624, 544);
            this.Controls.Add(this.ultraGroupBox2);
            this.Name = "BazaPodatakaForm";
            this.Text = "Datoteke - Baza podataka";
            this.Controls.SetChildIndex(this.ultraGroupBox2, 0);
            this.ultraGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public override void BindControls()
        {
            this.txtBaza.DataBindings.Add("Text", this.dsSettings, "FileLocations.BelveTroDb");
            this.lblStaraBaza.Visible = StaraBaza;
        }

        /// <summary>
        /// Opens the dialog at the current path. On OK the editor gets the chosen path and the
        /// value is pushed to dsSettings at once, without waiting for the editor to be validated.
        /// Cancel leaves both unchanged.
        /// </summary>
        private void btnOdaberi_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                // The default filter index 1 selects the .db entry, and the second entry allows
                // any file.
                dlg.Filter = "BelveTro baza (*.db)|*.db|Sve datoteke (*.*)|*.*";
                dlg.FileName = this.txtBaza.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    this.txtBaza.Text = dlg.FileName;
                    // Relies on BindControls having added the Text binding, because before that
                    // the indexer finds no binding to write.
                    this.txtBaza.DataBindings["Text"].WriteValue();
                }
            }
        }
    }
}
