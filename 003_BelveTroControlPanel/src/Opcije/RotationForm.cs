/*
 * Edits the Rotation section of dsSettings. One group box holds an on/off checkbox, two numeric
 * boxes for playlist item counts and a text box for the rotation server. BindControls joins each
 * editor to its Rotation column: numeric editors through Value, the checkbox through Checked and
 * the text box through Text.
 */
namespace BelveTro.ControlPanel.Opcije
{
    /// <summary>
    /// Stranica "Opcije - Rotacija": postavlja rotaciju pjesama na playlisti (sekcija Rotation u dsSettings).
    /// </summary>
    public class RotationForm : PanelBaseForm
    {
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkActive;
        private Infragistics.Win.Misc.UltraLabel lblMinPlayitems;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numMinPlayitems;
        private Infragistics.Win.Misc.UltraLabel lblAppendPlayitems;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numAppendPlayitems;
        private Infragistics.Win.Misc.UltraLabel lblRotationServer;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRotationServer;
        private System.ComponentModel.Container components = null;

        public RotationForm()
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
            this.chkActive = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.lblMinPlayitems = new Infragistics.Win.Misc.UltraLabel();
            this.numMinPlayitems = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblAppendPlayitems = new Infragistics.Win.Misc.UltraLabel();
            this.numAppendPlayitems = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblRotationServer = new Infragistics.Win.Misc.UltraLabel();
            this.txtRotationServer = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.ultraGroupBox2.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
            this.ultraGroupBox2.Controls.Add(this.chkActive);
            this.ultraGroupBox2.Controls.Add(this.lblMinPlayitems);
            this.ultraGroupBox2.Controls.Add(this.numMinPlayitems);
            this.ultraGroupBox2.Controls.Add(this.lblAppendPlayitems);
            this.ultraGroupBox2.Controls.Add(this.numAppendPlayitems);
            this.ultraGroupBox2.Controls.Add(this.lblRotationServer);
            this.ultraGroupBox2.Controls.Add(this.txtRotationServer);
            this.ultraGroupBox2.Location = new System.Drawing.Point(0, 36);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(624, 380);
            this.ultraGroupBox2.TabIndex = 1;
            // 
            // chkActive
            // 
            this.chkActive.Location = new System.Drawing.Point(24, 24);
            this.chkActive.Name = "chkActive";
            this.chkActive.Size = new System.Drawing.Size(560, 20);
            this.chkActive.TabIndex = 0;
            this.chkActive.Text = "Rotacija uključena";
            // 
            // lblMinPlayitems
            // 
            this.lblMinPlayitems.Location = new System.Drawing.Point(24, 59);
            this.lblMinPlayitems.Name = "lblMinPlayitems";
            this.lblMinPlayitems.Size = new System.Drawing.Size(300, 20);
            this.lblMinPlayitems.TabIndex = 1;
            this.lblMinPlayitems.Text = "Najmanji broj stavki na playlisti:";
            // 
            // numMinPlayitems
            // 
            this.formatPainter.SetFormatType(this.numMinPlayitems, null);
            this.numMinPlayitems.Location = new System.Drawing.Point(332, 56);
            this.numMinPlayitems.Name = "numMinPlayitems";
            this.numMinPlayitems.Size = new System.Drawing.Size(100, 21);
            this.numMinPlayitems.TabIndex = 2;
            // 
            // lblAppendPlayitems
            // 
            this.lblAppendPlayitems.Location = new System.Drawing.Point(24, 91);
            this.lblAppendPlayitems.Name = "lblAppendPlayitems";
            this.lblAppendPlayitems.Size = new System.Drawing.Size(300, 20);
            this.lblAppendPlayitems.TabIndex = 3;
            this.lblAppendPlayitems.Text = "Broj stavki koje se dodaju:";
            // 
            // numAppendPlayitems
            // 
            this.formatPainter.SetFormatType(this.numAppendPlayitems, null);
            this.numAppendPlayitems.Location = new System.Drawing.Point(332, 88);
            this.numAppendPlayitems.Name = "numAppendPlayitems";
            this.numAppendPlayitems.Size = new System.Drawing.Size(100, 21);
            this.numAppendPlayitems.TabIndex = 4;
            // 
            // lblRotationServer
            // 
            this.lblRotationServer.Location = new System.Drawing.Point(24, 123);
            this.lblRotationServer.Name = "lblRotationServer";
            this.lblRotationServer.Size = new System.Drawing.Size(300, 20);
            this.lblRotationServer.TabIndex = 5;
            this.lblRotationServer.Text = "Server rotacije:";
            // 
            // txtRotationServer
            // 
            this.formatPainter.SetFormatType(this.txtRotationServer, null);
            this.txtRotationServer.Location = new System.Drawing.Point(332, 120);
            this.txtRotationServer.Name = "txtRotationServer";
            this.txtRotationServer.Size = new System.Drawing.Size(260, 21);
            this.txtRotationServer.TabIndex = 6;
            // 
            // RotationForm
            // 
            this.ClientSize = new System.Drawing.Size(624, 544);
            this.Controls.Add(this.ultraGroupBox2);
            this.Name = "RotationForm";
            this.Text = "Opcije - Rotacija";
            this.Controls.SetChildIndex(this.ultraGroupBox2, 0);
            this.ultraGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        public override void BindControls()
        {
            this.chkActive.DataBindings.Add("Checked", this.dsSettings, "Rotation.Active");
            // Value carries the column's number in both directions. The designer code sets no
            // minimum or maximum on either numeric editor, so this page accepts any number the
            // editor allows.
            this.numMinPlayitems.DataBindings.Add("Value", this.dsSettings, "Rotation.MinPlayitems");
            this.numAppendPlayitems.DataBindings.Add("Value", this.dsSettings, "Rotation.AppendPlayitems");
            this.txtRotationServer.DataBindings.Add("Text", this.dsSettings, "Rotation.RotationServer");
        }
    }
}
