
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
namespace BelveTro.ControlPanel.Audio
{
    public partial class PoolForm
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.cbEnabled = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.lblEnabledHint = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblMaxMB = new Infragistics.Win.Misc.UltraLabel();
            this.txtMaxMB = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblMaxMBHint = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox4 = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblMaxRamPercent = new Infragistics.Win.Misc.UltraLabel();
            this.txtMaxRamPercent = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblMaxRamPercentHint = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox5 = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblListItems = new Infragistics.Win.Misc.UltraLabel();
            this.txtListItems = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblListItemsHint = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbEnabled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxMB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).BeginInit();
            this.ultraGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxRamPercent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).BeginInit();
            this.ultraGroupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtListItems)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Text = "";
            // 
            // ultraGroupBox1
            // 
            appearance17.BackColor = System.Drawing.Color.White;
            this.ultraGroupBox1.ContentAreaAppearance = appearance17;
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.ultraGroupBox2.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
            this.ultraGroupBox2.Controls.Add(this.cbEnabled);
            this.ultraGroupBox2.Controls.Add(this.lblEnabledHint);
            this.ultraGroupBox2.Location = new System.Drawing.Point(0, 36);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(624, 56);
            this.ultraGroupBox2.TabIndex = 14;
            // 
            // cbEnabled
            // 
            appearance18.FontData.SizeInPoints = 10F;
            appearance18.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            this.cbEnabled.Appearance = appearance18;
            this.cbEnabled.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbEnabled.Location = new System.Drawing.Point(64, 6);
            this.cbEnabled.Name = "cbEnabled";
            this.cbEnabled.Size = new System.Drawing.Size(264, 20);
            this.cbEnabled.TabIndex = 0;
            this.cbEnabled.Text = "Učitavanje unaprijed uključeno";
            // 
            // lblEnabledHint
            // 
            appearance19.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            this.lblEnabledHint.Appearance = appearance19;
            this.lblEnabledHint.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblEnabledHint.Location = new System.Drawing.Point(64, 32);
            this.lblEnabledHint.Name = "lblEnabledHint";
            this.lblEnabledHint.Size = new System.Drawing.Size(544, 16);
            this.lblEnabledHint.TabIndex = 1;
            this.lblEnabledHint.Text = "Default: uključeno. Isključeno: BelveTro čita stavku s diska ili mreže tek kad krene.";
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.ultraGroupBox3.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
            this.ultraGroupBox3.Controls.Add(this.lblMaxMB);
            this.ultraGroupBox3.Controls.Add(this.txtMaxMB);
            this.ultraGroupBox3.Controls.Add(this.lblMaxMBHint);
            this.ultraGroupBox3.Location = new System.Drawing.Point(0, 92);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(624, 56);
            this.ultraGroupBox3.TabIndex = 15;
            // 
            // lblMaxMB
            // 
            appearance20.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            appearance20.TextVAlignAsString = "Middle";
            this.lblMaxMB.Appearance = appearance20;
            this.lblMaxMB.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblMaxMB.Location = new System.Drawing.Point(64, 10);
            this.lblMaxMB.Name = "lblMaxMB";
            this.lblMaxMB.Size = new System.Drawing.Size(208, 16);
            this.lblMaxMB.TabIndex = 0;
            this.lblMaxMB.Text = "Najviše memorije (MB)";
            // 
            // txtMaxMB
            // 
            this.txtMaxMB.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.formatPainter.SetFormatType(this.txtMaxMB, null);
            this.txtMaxMB.Location = new System.Drawing.Point(272, 6);
            this.txtMaxMB.Name = "txtMaxMB";
            this.txtMaxMB.Size = new System.Drawing.Size(64, 24);
            this.txtMaxMB.TabIndex = 1;
            // 
            // lblMaxMBHint
            // 
            appearance22.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            this.lblMaxMBHint.Appearance = appearance22;
            this.lblMaxMBHint.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblMaxMBHint.Location = new System.Drawing.Point(64, 32);
            this.lblMaxMBHint.Name = "lblMaxMBHint";
            this.lblMaxMBHint.Size = new System.Drawing.Size(544, 16);
            this.lblMaxMBHint.TabIndex = 2;
            this.lblMaxMBHint.Text = "-1 = default, 1024 MB.";
            // 
            // ultraGroupBox4
            // 
            this.ultraGroupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.ultraGroupBox4.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox4.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
            this.ultraGroupBox4.Controls.Add(this.lblMaxRamPercent);
            this.ultraGroupBox4.Controls.Add(this.txtMaxRamPercent);
            this.ultraGroupBox4.Controls.Add(this.lblMaxRamPercentHint);
            this.ultraGroupBox4.Location = new System.Drawing.Point(0, 148);
            this.ultraGroupBox4.Name = "ultraGroupBox4";
            this.ultraGroupBox4.Size = new System.Drawing.Size(624, 56);
            this.ultraGroupBox4.TabIndex = 16;
            // 
            // lblMaxRamPercent
            // 
            appearance23.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            appearance23.TextVAlignAsString = "Middle";
            this.lblMaxRamPercent.Appearance = appearance23;
            this.lblMaxRamPercent.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblMaxRamPercent.Location = new System.Drawing.Point(64, 10);
            this.lblMaxRamPercent.Name = "lblMaxRamPercent";
            this.lblMaxRamPercent.Size = new System.Drawing.Size(208, 16);
            this.lblMaxRamPercent.TabIndex = 0;
            this.lblMaxRamPercent.Text = "Najviše memorije računala (%)";
            // 
            // txtMaxRamPercent
            // 
            this.txtMaxRamPercent.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.formatPainter.SetFormatType(this.txtMaxRamPercent, null);
            this.txtMaxRamPercent.Location = new System.Drawing.Point(272, 6);
            this.txtMaxRamPercent.Name = "txtMaxRamPercent";
            this.txtMaxRamPercent.Size = new System.Drawing.Size(64, 24);
            this.txtMaxRamPercent.TabIndex = 1;
            // 
            // lblMaxRamPercentHint
            // 
            appearance24.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            this.lblMaxRamPercentHint.Appearance = appearance24;
            this.lblMaxRamPercentHint.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblMaxRamPercentHint.Location = new System.Drawing.Point(64, 32);
            this.lblMaxRamPercentHint.Name = "lblMaxRamPercentHint";
            this.lblMaxRamPercentHint.Size = new System.Drawing.Size(544, 16);
            this.lblMaxRamPercentHint.TabIndex = 2;
            this.lblMaxRamPercentHint.Text = "-1 = default, 25 %. Vrijedi manja od dvije granice.";
            // 
            // ultraGroupBox5
            // 
            this.ultraGroupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.ultraGroupBox5.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox5.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
            this.ultraGroupBox5.Controls.Add(this.lblListItems);
            this.ultraGroupBox5.Controls.Add(this.txtListItems);
            this.ultraGroupBox5.Controls.Add(this.lblListItemsHint);
            this.ultraGroupBox5.Location = new System.Drawing.Point(0, 204);
            this.ultraGroupBox5.Name = "ultraGroupBox5";
            this.ultraGroupBox5.Size = new System.Drawing.Size(624, 56);
            this.ultraGroupBox5.TabIndex = 17;
            // 
            // lblListItems
            // 
            appearance25.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            appearance25.TextVAlignAsString = "Middle";
            this.lblListItems.Appearance = appearance25;
            this.lblListItems.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblListItems.Location = new System.Drawing.Point(64, 10);
            this.lblListItems.Name = "lblListItems";
            this.lblListItems.Size = new System.Drawing.Size(208, 16);
            this.lblListItems.TabIndex = 0;
            this.lblListItems.Text = "Stavki s vrha playliste";
            // 
            // txtListItems
            // 
            this.txtListItems.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.formatPainter.SetFormatType(this.txtListItems, null);
            this.txtListItems.Location = new System.Drawing.Point(272, 6);
            this.txtListItems.Name = "txtListItems";
            this.txtListItems.Size = new System.Drawing.Size(64, 24);
            this.txtListItems.TabIndex = 1;
            // 
            // lblListItemsHint
            // 
            appearance26.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            this.lblListItemsHint.Appearance = appearance26;
            this.lblListItemsHint.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblListItemsHint.Location = new System.Drawing.Point(64, 32);
            this.lblListItemsHint.Name = "lblListItemsHint";
            this.lblListItemsHint.Size = new System.Drawing.Size(544, 16);
            this.lblListItemsHint.TabIndex = 2;
            this.lblListItemsHint.Text = "-1 = default, 10. Jinglovi s plahti nisu u tom broju.";
            // 
            // ultraLabel1
            // 
            appearance27.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            this.ultraLabel1.Appearance = appearance27;
            this.ultraLabel1.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ultraLabel1.Location = new System.Drawing.Point(8, 32);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(600, 66);
            this.ultraLabel1.TabIndex = 4;
            this.ultraLabel1.Text = "BelveTro unaprijed učita stavke s vrha playliste i jinglove s plahti u memoriju r" +
    "ačunala, pa start ne čeka disk ni mrežu. Promjena vrijedi nakon ponovnog pokreta" +
    "nja BelveTroa.";
            // 
            // PoolForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(624, 544);
            this.Controls.Add(this.ultraGroupBox2);
            this.Controls.Add(this.ultraGroupBox3);
            this.Controls.Add(this.ultraGroupBox4);
            this.Controls.Add(this.ultraGroupBox5);
            this.Name = "PoolForm";
            this.Text = "Audio - Učitavanje unaprijed";
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.ultraGroupBox1, 0);
            this.Controls.SetChildIndex(this.ultraGroupBox2, 0);
            this.Controls.SetChildIndex(this.ultraGroupBox3, 0);
            this.Controls.SetChildIndex(this.ultraGroupBox4, 0);
            this.Controls.SetChildIndex(this.ultraGroupBox5, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbEnabled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxMB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).EndInit();
            this.ultraGroupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxRamPercent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).EndInit();
            this.ultraGroupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtListItems)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        private UltraGroupBox ultraGroupBox2;
        private UltraGroupBox ultraGroupBox3;
        private UltraGroupBox ultraGroupBox4;
        private UltraGroupBox ultraGroupBox5;
        private UltraCheckEditor cbEnabled;
        private UltraLabel lblEnabledHint;
        private UltraLabel lblMaxMB;
        private UltraTextEditor txtMaxMB;
        private UltraLabel lblMaxMBHint;
        private UltraLabel lblMaxRamPercent;
        private UltraTextEditor txtMaxRamPercent;
        private UltraLabel lblMaxRamPercentHint;
        private UltraLabel lblListItems;
        private UltraTextEditor txtListItems;
        private UltraLabel lblListItemsHint;
        private UltraLabel ultraLabel1;
    }
}
