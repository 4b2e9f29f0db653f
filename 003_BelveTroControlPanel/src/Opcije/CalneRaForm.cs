/*
 * Builds an options page for the CalneRa and FireExplorer settings, with two rounded group boxes
 * of labels, checkboxes and combo boxes. BindControls links three editors directly to dsSettings
 * through data bindings. Four other settings are copied by hand between the controls and the first
 * row of the Options table. Before each read or write, EnsureOptionsColumns adds any of those four
 * columns that are missing and gives row 0 a default, so the hand-written code can index the row
 * without further checks. UpdateData runs base.UpdateData first and then writes the four
 * hand-managed values back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win.Misc;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

namespace BelveTro.ControlPanel.Opcije
{
    public partial class CalneRaForm : PanelBaseForm
    {
        private UltraGroupBox ultraGroupBox3;
        private UltraGroupBox ultraGroupBox5;
        private UltraLabel ultraLabel2;
        private UltraTextEditor txtMaxID3;
        private UltraCheckEditor cbDisableTagsInExplorer;
        private UltraLabel lblFireExplorerDateField;
        private UltraComboEditor cmbFireExplorerDateField;
        private UltraCheckEditor cbPrazneKucice;
        private UltraLabel lblCalneRaArtistField;
        private UltraComboEditor cmbCalneRaArtistField;
        private UltraCheckEditor cbCalneRaLockSortDirection;
        private UltraCheckEditor cbCalneRaKeepSelectionAcrossCategories;
        private UltraLabel ultraLabel4;
        private UltraLabel ultraLabel8;
        /// <summary>
        /// Created by the designer pattern and disposed in Dispose. No component in
        /// InitializeComponent is added to it.
        /// </summary>
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            ValueListItem valueListItem = new ValueListItem();
            ValueListItem valueListItem2 = new ValueListItem();
            ValueListItem valueListItem3 = new ValueListItem();
            ValueListItem valueListItem4 = new ValueListItem();
            this.ultraGroupBox3 = new UltraGroupBox();
            this.ultraGroupBox5 = new UltraGroupBox();
            this.ultraLabel2 = new UltraLabel();
            this.txtMaxID3 = new UltraTextEditor();
            this.cbDisableTagsInExplorer = new UltraCheckEditor();
            this.lblFireExplorerDateField = new UltraLabel();
            this.cmbFireExplorerDateField = new UltraComboEditor();
            this.cbPrazneKucice = new UltraCheckEditor();
            this.lblCalneRaArtistField = new UltraLabel();
            this.cmbCalneRaArtistField = new UltraComboEditor();
            this.cbCalneRaLockSortDirection = new UltraCheckEditor();
            this.cbCalneRaKeepSelectionAcrossCategories = new UltraCheckEditor();
            this.ultraLabel4 = new UltraLabel();
            this.ultraLabel8 = new UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxID3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDisableTagsInExplorer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFireExplorerDateField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPrazneKucice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCalneRaArtistField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCalneRaLockSortDirection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCalneRaKeepSelectionAcrossCategories)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            this.ultraGroupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Text = "";
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.ultraLabel4);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel8);
            // 
            // ultraLabel8
            // 
            appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            this.ultraLabel8.Appearance = appearance;
            this.ultraLabel8.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraLabel8.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ultraLabel8.Location = new System.Drawing.Point(8, 32);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(600, 46);
            this.ultraLabel8.TabIndex = 8;
            this.ultraLabel8.Text = "Maksimalnim brojem možete ograničiti broj datoteka po direktoriju koje FireExplor" +
                "er skenira za potpune podatke. Ako se u direktoriju pronađe više od toliko datot" +
                "eka, biti će prikazani samo osnovni podaci bez podataka iz ID3 tag-a.";
            // 
            // ultraLabel4
            // 
            appearance2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            this.ultraLabel4.Appearance = appearance2;
            this.ultraLabel4.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ultraLabel4.Location = new System.Drawing.Point(8, 82);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(600, 16);
            this.ultraLabel4.TabIndex = 6;
            this.ultraLabel4.Text = "Prazne kućice su nešto sa čime su stari korisnici BelveTroa naviknuli brisati tip" +
                "ke sa jinglovima.";
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.ultraGroupBox3.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
            this.ultraGroupBox3.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox3.Controls.Add(this.txtMaxID3);
            this.ultraGroupBox3.Controls.Add(this.cbDisableTagsInExplorer);
            this.ultraGroupBox3.Controls.Add(this.lblFireExplorerDateField);
            this.ultraGroupBox3.Controls.Add(this.cmbFireExplorerDateField);
            this.ultraGroupBox3.Location = new System.Drawing.Point(0, 36);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(624, 90);
            this.ultraGroupBox3.TabIndex = 16;
            // 
            // ultraLabel2
            // 
            appearance3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            appearance3.TextVAlignAsString = "Middle";
            this.ultraLabel2.Appearance = appearance3;
            this.ultraLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ultraLabel2.Location = new System.Drawing.Point(68, 12);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(372, 16);
            this.ultraLabel2.TabIndex = 57;
            this.ultraLabel2.Text = "Maksimalni broj datoteka za koje FireExplorer čita ID3 tagove:";
            // 
            // txtMaxID3
            // 
            this.txtMaxID3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            formatPainter.SetFormatType(this.txtMaxID3, null);
            this.txtMaxID3.Location = new System.Drawing.Point(444, 8);
            this.txtMaxID3.Name = "txtMaxID3";
            this.txtMaxID3.Size = new System.Drawing.Size(52, 24);
            this.txtMaxID3.TabIndex = 0;
            this.txtMaxID3.Text = "50";
            // 
            // cbDisableTagsInExplorer
            // 
            appearance4.FontData.SizeInPoints = 10F;
            appearance4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            this.cbDisableTagsInExplorer.Appearance = appearance4;
            this.cbDisableTagsInExplorer.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbDisableTagsInExplorer.Location = new System.Drawing.Point(68, 33);
            this.cbDisableTagsInExplorer.Name = "cbDisableTagsInExplorer";
            this.cbDisableTagsInExplorer.Size = new System.Drawing.Size(264, 20);
            this.cbDisableTagsInExplorer.TabIndex = 1;
            this.cbDisableTagsInExplorer.Text = "Ne čitaj ID3 tagove u exploreru:";
            // 
            // lblFireExplorerDateField
            // 
            appearance5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            appearance5.TextVAlignAsString = "Middle";
            this.lblFireExplorerDateField.Appearance = appearance5;
            this.lblFireExplorerDateField.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblFireExplorerDateField.Location = new System.Drawing.Point(68, 60);
            this.lblFireExplorerDateField.Name = "lblFireExplorerDateField";
            this.lblFireExplorerDateField.Size = new System.Drawing.Size(172, 16);
            this.lblFireExplorerDateField.TabIndex = 65;
            this.lblFireExplorerDateField.Text = "Datum u FireExploreru:";
            // 
            // cmbFireExplorerDateField
            // 
            valueListItem.DataValue = "Created";
            valueListItem.DisplayText = "Kad je datoteka nastala";
            valueListItem2.DataValue = "Modified";
            valueListItem2.DisplayText = "Zadnja izmjena datoteke";
            this.cmbFireExplorerDateField.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbFireExplorerDateField.Items.AddRange(new ValueListItem[] {
            valueListItem,
            valueListItem2});
            this.cmbFireExplorerDateField.Location = new System.Drawing.Point(248, 58);
            this.cmbFireExplorerDateField.Name = "cmbFireExplorerDateField";
            this.cmbFireExplorerDateField.Size = new System.Drawing.Size(264, 21);
            this.cmbFireExplorerDateField.TabIndex = 2;
            // 
            // ultraGroupBox5
            // 
            this.ultraGroupBox5.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.ultraGroupBox5.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox5.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
            this.ultraGroupBox5.Controls.Add(this.cbPrazneKucice);
            this.ultraGroupBox5.Controls.Add(this.lblCalneRaArtistField);
            this.ultraGroupBox5.Controls.Add(this.cmbCalneRaArtistField);
            this.ultraGroupBox5.Controls.Add(this.cbCalneRaLockSortDirection);
            this.ultraGroupBox5.Controls.Add(this.cbCalneRaKeepSelectionAcrossCategories);
            this.ultraGroupBox5.Location = new System.Drawing.Point(0, 120);
            this.ultraGroupBox5.Name = "ultraGroupBox5";
            this.ultraGroupBox5.Size = new System.Drawing.Size(624, 116);
            this.ultraGroupBox5.TabIndex = 17;
            // 
            // cbPrazneKucice
            // 
            appearance6.FontData.SizeInPoints = 10F;
            appearance6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            this.cbPrazneKucice.Appearance = appearance6;
            this.cbPrazneKucice.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbPrazneKucice.Location = new System.Drawing.Point(68, 8);
            this.cbPrazneKucice.Name = "cbPrazneKucice";
            this.cbPrazneKucice.Size = new System.Drawing.Size(264, 20);
            this.cbPrazneKucice.TabIndex = 0;
            this.cbPrazneKucice.Text = "Prikaži prazne kategorije u CalneRa-u:";
            // 
            // lblCalneRaArtistField
            // 
            appearance7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            appearance7.TextVAlignAsString = "Middle";
            this.lblCalneRaArtistField.Appearance = appearance7;
            this.lblCalneRaArtistField.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblCalneRaArtistField.Location = new System.Drawing.Point(68, 35);
            this.lblCalneRaArtistField.Name = "lblCalneRaArtistField";
            this.lblCalneRaArtistField.Size = new System.Drawing.Size(172, 16);
            this.lblCalneRaArtistField.TabIndex = 64;
            this.lblCalneRaArtistField.Text = "Izvođač u CalneRa-u:";
            // 
            // cmbCalneRaArtistField
            // 
            valueListItem3.DataValue = "Autor";
            valueListItem3.DisplayText = "Autor (kako je upisano u bazi)";
            valueListItem4.DataValue = "DisplayArtist";
            valueListItem4.DisplayText = "DisplayArtist (kako se izgovara)";
            this.cmbCalneRaArtistField.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbCalneRaArtistField.Items.AddRange(new ValueListItem[] {
            valueListItem3,
            valueListItem4});
            this.cmbCalneRaArtistField.Location = new System.Drawing.Point(248, 33);
            this.cmbCalneRaArtistField.Name = "cmbCalneRaArtistField";
            this.cmbCalneRaArtistField.Size = new System.Drawing.Size(264, 21);
            this.cmbCalneRaArtistField.TabIndex = 1;
            // 
            // cbCalneRaLockSortDirection
            // 
            appearance8.FontData.SizeInPoints = 10F;
            appearance8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            this.cbCalneRaLockSortDirection.Appearance = appearance8;
            this.cbCalneRaLockSortDirection.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbCalneRaLockSortDirection.Location = new System.Drawing.Point(68, 58);
            this.cbCalneRaLockSortDirection.Name = "cbCalneRaLockSortDirection";
            this.cbCalneRaLockSortDirection.Size = new System.Drawing.Size(444, 20);
            this.cbCalneRaLockSortDirection.TabIndex = 2;
            this.cbCalneRaLockSortDirection.Text = "Zaključaj smjer sortiranja u CalneRa-u (bez Z/A):";
            // 
            // cbCalneRaKeepSelectionAcrossCategories
            // 
            appearance9.FontData.SizeInPoints = 10F;
            appearance9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            this.cbCalneRaKeepSelectionAcrossCategories.Appearance = appearance9;
            this.cbCalneRaKeepSelectionAcrossCategories.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbCalneRaKeepSelectionAcrossCategories.Location = new System.Drawing.Point(68, 83);
            this.cbCalneRaKeepSelectionAcrossCategories.Name = "cbCalneRaKeepSelectionAcrossCategories";
            this.cbCalneRaKeepSelectionAcrossCategories.Size = new System.Drawing.Size(444, 20);
            this.cbCalneRaKeepSelectionAcrossCategories.TabIndex = 3;
            this.cbCalneRaKeepSelectionAcrossCategories.Text = "Čuvaj oznake kod promjene kategorije:";
            // 
            // CalneRaForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(624, 544);
            this.Controls.Add(this.ultraGroupBox5);
            this.Controls.Add(this.ultraGroupBox3);
            this.Name = "CalneRaForm";
            this.Text = "Opcije - CalneRa";
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.ultraGroupBox1, 0);
            this.Controls.SetChildIndex(this.ultraGroupBox3, 0);
            this.Controls.SetChildIndex(this.ultraGroupBox5, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxID3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDisableTagsInExplorer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFireExplorerDateField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPrazneKucice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCalneRaArtistField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCalneRaLockSortDirection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCalneRaKeepSelectionAcrossCategories)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            this.ultraGroupBox3.PerformLayout();
            this.ultraGroupBox5.ResumeLayout(false);
            this.ultraGroupBox5.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The first three settings use WinForms data bindings and need no extra code. The Load
        /// methods only copy each stored value into its control once, and UpdateData is what copies
        /// it back.
        /// </summary>
        public override void BindControls()
        {
            this.txtMaxID3.DataBindings.Add("Text", this.dsSettings, "Options.FileScanLimit");
            this.cbPrazneKucice.DataBindings.Add("Checked", this.dsSettings, "Compatibility.PrazneKucice");
            this.cbDisableTagsInExplorer.DataBindings.Add("Checked", this.dsSettings, "Options.DisableTagsInExplorer");
            this.LoadCalneRaArtistFieldSetting();
            this.LoadFireExplorerDateFieldSetting();
            this.LoadCalneRaLockSortDirectionSetting();
            this.LoadCalneRaKeepSelectionAcrossCategoriesSetting();
        }

        /// <summary>
        /// Adds the four hand-managed columns when absent and creates an empty first row if the
        /// table has none. It returns without changes when dsSettings or its Options table is null.
        /// </summary>
        private void EnsureOptionsColumns()
        {
            if (this.dsSettings == null || this.dsSettings.Options == null)
                return;

            if (this.dsSettings.Options.Rows.Count == 0)
                this.dsSettings.Options.Rows.Add(this.dsSettings.Options.NewRow());

            Dictionary<string, Type> requiredColumns = new Dictionary<string, Type>
            {
                { "CalneRaArtistField", typeof(string) },
                { "FireExplorerDateField", typeof(string) },
                { "CalneRaLockSortDirection", typeof(int) },
                { "CalneRaKeepSelectionAcrossCategories", typeof(int) }
            };

            foreach (KeyValuePair<string, Type> column in requiredColumns)
            {
                if (!this.dsSettings.Options.Columns.Contains(column.Key))
                {
                    this.dsSettings.Options.Columns.Add(column.Key, column.Value);
                    // Only row 0 receives the default: 0 for int columns and an empty string for
                    // string columns.
                    this.dsSettings.Options.Rows[0][column.Key] = column.Value == typeof(int) ? (object)0 : "";
                }
            }
        }

        private void LoadCalneRaArtistFieldSetting()
        {
            this.EnsureOptionsColumns();

            object fieldValue = this.dsSettings.Options.Rows[0]["CalneRaArtistField"];
            string artistField = fieldValue == null || fieldValue == DBNull.Value
                ? ""
                : fieldValue.ToString();

            // The match ignores case and falls back to the first list item. For example,
            // "displayartist" selects "DisplayArtist", while "", DBNull or any other text selects
            // "Autor".
            this.cmbCalneRaArtistField.Value = string.Equals(artistField, "DisplayArtist", StringComparison.OrdinalIgnoreCase)
                ? "DisplayArtist"
                : "Autor";
        }

        private void LoadFireExplorerDateFieldSetting()
        {
            this.EnsureOptionsColumns();

            object fieldValue = this.dsSettings.Options.Rows[0]["FireExplorerDateField"];
            string dateField = fieldValue == null || fieldValue == DBNull.Value
                ? ""
                : fieldValue.ToString();

            // The same fallback applies here: only "Modified" in any case selects "Modified", and
            // everything else selects "Created".
            this.cmbFireExplorerDateField.Value = string.Equals(dateField, "Modified", StringComparison.OrdinalIgnoreCase)
                ? "Modified"
                : "Created";
        }

        private void LoadCalneRaLockSortDirectionSetting()
        {
            this.EnsureOptionsColumns();

            object fieldValue = this.dsSettings.Options.Rows[0]["CalneRaLockSortDirection"];
            // Any non-zero stored number checks the box. For example, 1 or 5 checks it, while 0 or
            // DBNull leaves it unchecked.
            this.cbCalneRaLockSortDirection.Checked = fieldValue != null
                && fieldValue != DBNull.Value
                && Convert.ToInt32(fieldValue) != 0;
        }

        private void LoadCalneRaKeepSelectionAcrossCategoriesSetting()
        {
            this.EnsureOptionsColumns();

            object fieldValue = this.dsSettings.Options.Rows[0]["CalneRaKeepSelectionAcrossCategories"];
            this.cbCalneRaKeepSelectionAcrossCategories.Checked = fieldValue != null
                && fieldValue != DBNull.Value
                && Convert.ToInt32(fieldValue) != 0;
        }

        /// <summary>
        /// Stores the checkboxes as 1 or 0 so that they match the int columns created in
        /// EnsureOptionsColumns.
        /// </summary>
        public override void UpdateData()
        {
            base.UpdateData();

            this.EnsureOptionsColumns();
            // A null combo value is saved as the same default that the Load method would choose:
            // "Autor" here and "Created" for the date field.
            this.dsSettings.Options.Rows[0]["CalneRaArtistField"] = this.cmbCalneRaArtistField.Value == null
                ? "Autor"
                : this.cmbCalneRaArtistField.Value.ToString();
            this.dsSettings.Options.Rows[0]["FireExplorerDateField"] = this.cmbFireExplorerDateField.Value == null
                ? "Created"
                : this.cmbFireExplorerDateField.Value.ToString();
            this.dsSettings.Options.Rows[0]["CalneRaLockSortDirection"] = this.cbCalneRaLockSortDirection.Checked ? 1 : 0;
            this.dsSettings.Options.Rows[0]["CalneRaKeepSelectionAcrossCategories"] = this.cbCalneRaKeepSelectionAcrossCategories.Checked ? 1 : 0;
        }
    }
}
