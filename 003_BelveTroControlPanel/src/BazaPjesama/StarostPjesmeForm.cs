/*
 * Lays out three numeric editors for song-age intervals in one group box. BindControls ties each
 * editor to one column of the SongHistory table in dsSettings, so the page only edits those values
 * through data binding.
 */
namespace BelveTro.ControlPanel.BazaPjesama
{
    /// <summary>
    /// Stranica "Baza pjesama - Starost pjesme": postavlja intervale po kojima se u History prikazu označava koliko je davno pjesma emitirana (sekcija SongHistory u dsSettings).
    /// </summary>
    public class StarostPjesmeForm : PanelBaseForm
    {
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.Misc.UltraLabel lblSongHistoryInterval0;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numHistoryInterval1;
        private Infragistics.Win.Misc.UltraLabel lblSongHistoryInterval1;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numHistoryInterval2;
        private Infragistics.Win.Misc.UltraLabel lblSongHistoryInterval2;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numHistoryInterval3;
        private System.ComponentModel.Container components = null;

        public StarostPjesmeForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Releases the designer container only on explicit disposal, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Rows step 32 pixels: labels sit at y 27, 59 and 91, and editors at y 24, 56 and 88, so
        /// each editor is 3 pixels above its label.
        /// </summary>
        private void InitializeComponent()
        {
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblSongHistoryInterval0 = new Infragistics.Win.Misc.UltraLabel();
            this.numHistoryInterval1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblSongHistoryInterval1 = new Infragistics.Win.Misc.UltraLabel();
            this.numHistoryInterval2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblSongHistoryInterval2 = new Infragistics.Win.Misc.UltraLabel();
            this.numHistoryInterval3 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.ultraGroupBox2.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
            this.ultraGroupBox2.Controls.Add(this.lblSongHistoryInterval0);
            this.ultraGroupBox2.Controls.Add(this.numHistoryInterval1);
            this.ultraGroupBox2.Controls.Add(this.lblSongHistoryInterval1);
            this.ultraGroupBox2.Controls.Add(this.numHistoryInterval2);
            this.ultraGroupBox2.Controls.Add(this.lblSongHistoryInterval2);
            this.ultraGroupBox2.Controls.Add(this.numHistoryInterval3);
            this.ultraGroupBox2.Location = new System.Drawing.Point(0, 36);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(624, 380);
            this.ultraGroupBox2.TabIndex = 1;
            // 
            // lblSongHistoryInterval0
            // 
            this.lblSongHistoryInterval0.Location = new System.Drawing.Point(24, 27);
            this.lblSongHistoryInterval0.Name = "lblSongHistoryInterval0";
            this.lblSongHistoryInterval0.Size = new System.Drawing.Size(300, 20);
            this.lblSongHistoryInterval0.TabIndex = 0;
            this.lblSongHistoryInterval0.Text = "Prvi interval:";
            // 
            // numHistoryInterval1
            // 
            this.formatPainter.SetFormatType(this.numHistoryInterval1, null);
            this.numHistoryInterval1.Location = new System.Drawing.Point(332, 24);
            this.numHistoryInterval1.Name = "numHistoryInterval1";
            this.numHistoryInterval1.Size = new System.Drawing.Size(100, 21);
            this.numHistoryInterval1.TabIndex = 1;
            // 
            // lblSongHistoryInterval1
            // 
            this.lblSongHistoryInterval1.Location = new System.Drawing.Point(24, 59);
            this.lblSongHistoryInterval1.Name = "lblSongHistoryInterval1";
            this.lblSongHistoryInterval1.Size = new System.Drawing.Size(300, 20);
            this.lblSongHistoryInterval1.TabIndex = 2;
            this.lblSongHistoryInterval1.Text = "Drugi interval:";
            // 
            // numHistoryInterval2
            // 
            this.formatPainter.SetFormatType(this.numHistoryInterval2, null);
            this.numHistoryInterval2.Location = new System.Drawing.Point(332, 56);
            this.numHistoryInterval2.Name = "numHistoryInterval2";
            this.numHistoryInterval2.Size = new System.Drawing.Size(100, 21);
            this.numHistoryInterval2.TabIndex = 3;
            // 
            // lblSongHistoryInterval2
            // 
            this.lblSongHistoryInterval2.Location = new System.Drawing.Point(24, 91);
            this.lblSongHistoryInterval2.Name = "lblSongHistoryInterval2";
            this.lblSongHistoryInterval2.Size = new System.Drawing.Size(300, 20);
            this.lblSongHistoryInterval2.TabIndex = 4;
            this.lblSongHistoryInterval2.Text = "Treći interval:";
            // 
            // numHistoryInterval3
            // 
            this.formatPainter.SetFormatType(this.numHistoryInterval3, null);
            this.numHistoryInterval3.Location = new System.Drawing.Point(332, 88);
            this.numHistoryInterval3.Name = "numHistoryInterval3";
            this.numHistoryInterval3.Size = new System.Drawing.Size(100, 21);
            this.numHistoryInterval3.TabIndex = 5;
            // 
            // StarostPjesmeForm
            // 
            this.ClientSize = new System.Drawing.Size(624, 544);
            this.Controls.Add(this.ultraGroupBox2);
            this.Name = "StarostPjesmeForm";
            this.Text = "Baza pjesama - Starost pjesme";
            this.Controls.SetChildIndex(this.ultraGroupBox2, 0);
            this.ultraGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        public override void BindControls()
        {
            // Editor numbers run one ahead of column numbers: numHistoryInterval1 writes
            // SongHistoryInterval0, 2 writes 1 and 3 writes 2. This matches the labels
            // lblSongHistoryInterval0 to 2 and their texts first, second and third.
            this.numHistoryInterval1.DataBindings.Add("Value", this.dsSettings, "SongHistory.SongHistoryInterval0");
            this.numHistoryInterval2.DataBindings.Add("Value", this.dsSettings, "SongHistory.SongHistoryInterval1");
            this.numHistoryInterval3.DataBindings.Add("Value", this.dsSettings, "SongHistory.SongHistoryInterval2");
        }
    }
}
