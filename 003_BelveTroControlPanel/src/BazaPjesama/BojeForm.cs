/*
 * Lets the user give each button category one of six playlist colors (indexes 0 to 5) and a
 * sweeper flag, and pick a default color for categories left unassigned. BindControls cuts six
 * swatches from a bitmap into both color combos and, if the ColorsSweepers table is empty, seeds
 * it from comma-separated category lists kept in dsSettings. It then fills the category names by
 * position. UpdateData commits the pending grid edit and rebuilds those comma-separated lists from
 * the grid rows, so settings round-trip between the lists and the table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;

namespace BelveTro.ControlPanel.BazaPjesama
{
    public class BojeForm : PanelBaseForm
    {
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbColorDefault;
		private Infragistics.Win.Misc.UltraLabel ultraLabel28;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private System.Windows.Forms.ImageList ilColors;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdBoje;
        /// <summary>
        /// Hidden combo that serves as the dropdown editor of the grid's ColorIndex column; it gets
        /// the same swatch images as cmbColorDefault.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraCombo gridCombo;
        private System.ComponentModel.IContainer components;
        public BojeForm()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Colors", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Text");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Colors", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Text");
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BojeForm));
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("ColorsSweepers", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CategoryID");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ColorIndex");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Sweeper");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundColumn1", 0);
			this.gridCombo = new Infragistics.Win.UltraWinGrid.UltraCombo();
			this.cmbColorDefault = new Infragistics.Win.UltraWinGrid.UltraCombo();
			this.ultraLabel28 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.ilColors = new System.Windows.Forms.ImageList(this.components);
			this.grdBoje = new Infragistics.Win.UltraWinGrid.UltraGrid();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dsValues)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsSettings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbColorDefault)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdBoje)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraGroupBox1
			// 
			this.ultraGroupBox1.ContentAreaAppearance.BackColor = System.Drawing.Color.White;
			this.ultraGroupBox1.Controls.Add(this.ultraLabel3);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel2);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
			this.ultraGroupBox1.HeaderPosition = Infragistics.Win.Misc.GroupBoxHeaderPosition.TopOutsideBorder;
			this.ultraGroupBox1.Location = new System.Drawing.Point(4, 408);
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.ultraGroupBox1.Size = new System.Drawing.Size(616, 128);
			// 
			// gridCombo
			// 
			this.gridCombo.Appearance.TextHAlignAsString = "Left";
			this.gridCombo.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.gridCombo.Cursor = System.Windows.Forms.Cursors.Default;
			this.gridCombo.DataMember = "Colors";
			this.gridCombo.DataSource = this.dsValues;
			this.gridCombo.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridColumn1.DefaultCellValue = "0";
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn1.Hidden = true;
			ultraGridColumn1.InvalidValueBehavior = Infragistics.Win.UltraWinGrid.InvalidValueBehavior.RevertValue;
			ultraGridColumn1.Width = 38;
			ultraGridColumn2.Header.VisiblePosition = 1;
			ultraGridColumn2.Width = 270;
			ultraGridBand1.AddButtonCaption = "BufferSize";
			ultraGridBand1.ColHeadersVisible = false;
			ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
			ultraGridBand1.Override.RowAppearance.BorderColor = System.Drawing.Color.DarkGray;
			this.gridCombo.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.gridCombo.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.gridCombo.DisplayMember = "Text";
			this.gridCombo.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Default;
			this.gridCombo.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
			this.gridCombo.DropDownWidth = 288;
			this.formatPainter.SetFormatType(this.gridCombo, "SimpleCombo");
			this.gridCombo.Location = new System.Drawing.Point(256, 392);
			this.gridCombo.Name = "gridCombo";
			this.gridCombo.Size = new System.Drawing.Size(288, 22);
			this.gridCombo.TabIndex = 83;
			this.gridCombo.Tag = "61";
			this.gridCombo.ValueMember = "Value";
			this.gridCombo.Visible = false;
			// 
			// cmbColorDefault
			// 
			this.cmbColorDefault.Appearance.TextHAlignAsString = "Left";
			this.cmbColorDefault.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.cmbColorDefault.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbColorDefault.DataMember = "Colors";
			this.cmbColorDefault.DataSource = this.dsValues;
			this.cmbColorDefault.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridColumn3.Header.VisiblePosition = 0;
			ultraGridColumn3.Hidden = true;
			ultraGridColumn3.Width = 38;
			ultraGridColumn4.Header.VisiblePosition = 1;
			ultraGridColumn4.Width = 166;
			ultraGridBand2.AddButtonCaption = "BufferSize";
			ultraGridBand2.ColHeadersVisible = false;
			ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn3,
            ultraGridColumn4});
			ultraGridBand2.Override.RowAppearance.BorderColor = System.Drawing.Color.DarkGray;
			this.cmbColorDefault.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
			this.cmbColorDefault.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.cmbColorDefault.DisplayMember = "Text";
			this.cmbColorDefault.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Default;
			this.cmbColorDefault.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
			this.formatPainter.SetFormatType(this.cmbColorDefault, "SimpleCombo");
			this.cmbColorDefault.Location = new System.Drawing.Point(16, 352);
			this.cmbColorDefault.Name = "cmbColorDefault";
			this.cmbColorDefault.Size = new System.Drawing.Size(184, 22);
			this.cmbColorDefault.TabIndex = 63;
			this.cmbColorDefault.Tag = "61";
			this.cmbColorDefault.ValueMember = "Value";
			// 
			// ultraLabel28
			// 
			this.ultraLabel28.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
			this.ultraLabel28.Appearance.TextVAlignAsString = "Middle";
			this.ultraLabel28.BackColorInternal = System.Drawing.Color.Transparent;
			this.ultraLabel28.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.ultraLabel28.Location = new System.Drawing.Point(12, 312);
			this.ultraLabel28.Name = "ultraLabel28";
			this.ultraLabel28.Size = new System.Drawing.Size(220, 48);
			this.ultraLabel28.TabIndex = 62;
			this.ultraLabel28.Text = "Boja za nedodijeljene kategorije";
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
			this.ultraLabel1.BackColorInternal = System.Drawing.Color.Transparent;
			this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.ultraLabel1.Location = new System.Drawing.Point(8, 32);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(592, 32);
			this.ultraLabel1.TabIndex = 3;
			this.ultraLabel1.Text = "Kategorije iz baze podataka pjesama i ostalih audio zapisa možete prikazati na pl" +
    "aylisti na različite načine.";
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
			this.ultraLabel2.BackColorInternal = System.Drawing.Color.Transparent;
			this.ultraLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.ultraLabel2.Location = new System.Drawing.Point(8, 64);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(592, 20);
			this.ultraLabel2.TabIndex = 4;
			this.ultraLabel2.Text = "Odaberite boju prikaza raznih zapisa na ovom ekranu.";
			// 
			// ultraLabel3
			// 
			this.ultraLabel3.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
			this.ultraLabel3.BackColorInternal = System.Drawing.Color.Transparent;
			this.ultraLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.ultraLabel3.Location = new System.Drawing.Point(8, 84);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(592, 32);
			this.ultraLabel3.TabIndex = 5;
			this.ultraLabel3.Text = "Kategorije koje niste dodijelili nijednoj boji imati će boju koju odaberete u ned" +
    "odijeljenim kategorijama.";
			// 
			// ilColors
			// 
			this.ilColors.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.ilColors.ImageSize = new System.Drawing.Size(29, 21);
			this.ilColors.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilColors.ImageStream")));
			this.ilColors.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// grdBoje
			// 
			this.grdBoje.Cursor = System.Windows.Forms.Cursors.Hand;
			this.grdBoje.DataMember = "ColorsSweepers";
			this.grdBoje.DataSource = this.dsSettings;
			this.grdBoje.DisplayLayout.Appearance.BackColor = System.Drawing.Color.White;
			this.grdBoje.DisplayLayout.Appearance.BorderColor = System.Drawing.Color.DarkGray;
			this.grdBoje.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridColumn5.Header.Caption = "Kategorija";
			ultraGridColumn5.Header.VisiblePosition = 0;
			ultraGridColumn5.Hidden = true;
			ultraGridColumn5.Width = 182;
			ultraGridColumn6.DefaultCellValue = "0";
			ultraGridColumn6.EditorControl = this.gridCombo;
			ultraGridColumn6.Header.Caption = "Boja";
			ultraGridColumn6.Header.VisiblePosition = 2;
			ultraGridColumn6.InvalidValueBehavior = Infragistics.Win.UltraWinGrid.InvalidValueBehavior.RevertValue;
			ultraGridColumn6.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownValidate;
			ultraGridColumn6.Width = 286;
			ultraGridColumn7.CellAppearance.TextHAlignAsString = "Center";
			ultraGridColumn7.Header.VisiblePosition = 3;
			ultraGridColumn7.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
			ultraGridColumn7.Width = 177;
			ultraGridColumn8.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn8.Header.Caption = "Kategorija";
			ultraGridColumn8.Header.VisiblePosition = 1;
			ultraGridColumn8.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
			ultraGridColumn8.Width = 137;
			ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8});
			this.grdBoje.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
			this.grdBoje.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.grdBoje.DisplayLayout.MaxRowScrollRegions = 1;
			this.grdBoje.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.grdBoje.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.grdBoje.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
			this.grdBoje.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
			this.grdBoje.DisplayLayout.Override.HeaderAppearance.BackColor = System.Drawing.Color.White;
			this.grdBoje.DisplayLayout.Override.HeaderAppearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
			this.grdBoje.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
			this.grdBoje.DisplayLayout.Override.RowAppearance.BackColor = System.Drawing.Color.White;
			this.grdBoje.DisplayLayout.Override.RowAppearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
			this.grdBoje.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.grdBoje.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
			this.grdBoje.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.grdBoje.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.grdBoje.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.grdBoje.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Deferred;
			this.grdBoje.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
			this.grdBoje.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.grdBoje.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.grdBoje.Location = new System.Drawing.Point(8, 32);
			this.grdBoje.Name = "grdBoje";
			this.grdBoje.Size = new System.Drawing.Size(600, 280);
			this.grdBoje.TabIndex = 82;
			this.grdBoje.Tag = "45";
			this.grdBoje.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnUpdate;
			this.grdBoje.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdBoje_CellChange);
			this.grdBoje.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdBoje_AfterCellUpdate);
			// 
			// BojeForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(624, 544);
			this.Controls.Add(this.gridCombo);
			this.Controls.Add(this.grdBoje);
			this.Controls.Add(this.cmbColorDefault);
			this.Controls.Add(this.ultraLabel28);
			this.Name = "BojeForm";
			this.Text = "Baza pjesama - Boje na playlisti";
			this.Controls.SetChildIndex(this.ultraLabel28, 0);
			this.Controls.SetChildIndex(this.cmbColorDefault, 0);
			this.Controls.SetChildIndex(this.grdBoje, 0);
			this.Controls.SetChildIndex(this.gridCombo, 0);
			this.Controls.SetChildIndex(this.ultraGroupBox1, 0);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dsValues)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsSettings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbColorDefault)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdBoje)).EndInit();
			this.ResumeLayout(false);

		}
        public override void BindControls()
        {
            Bitmap btm;
            // If the bitmap fails to load, the method returns here, so seeding, category names and
            // the default-color binding are all skipped.
            if (!Program.RM.LoadBitmap(out btm, "playlistbitmap.small"))
            {
                MessageBox.Show("Greška učitavanja slike za boje", "Greška", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (btm != null)
            {
                Bitmap btmnew;
                // Each swatch is 27x19 pixels read at x=1, y=2+i*23; for example i=2 reads source
                // rows 48 to 66. Both combos must already have at least six rows, and one Bitmap
                // object is assigned to both.
                for (int i = 0; i < 6; i++)
                {                                                                               
                    btmnew = new Bitmap(27, 19);
                    (Graphics.FromImage(btmnew)).DrawImage(btm, new Rectangle(0, 0, 27, 19), 1, 2 + (i * 23), 27, 19, GraphicsUnit.Pixel);
                    cmbColorDefault.Rows[i].Appearance.Image = btmnew;
                    gridCombo.Rows[i].Appearance.Image = btmnew;
                }
            }
            // Seeding happens only when the table is empty; stored rows are otherwise kept. Only
            // categories with Value above zero get a row.
            if (dsSettings.ColorsSweepers.Rows.Count == 0)
            {
                foreach (dsValues.ButtonCategoryRow cr in dsValues.ButtonCategory.Rows)
                {
                    if (cr.Value > 0)
                    {
                        var csRow = dsSettings.ColorsSweepers.NewColorsSweepersRow();
                        csRow.CategoryID = cr.Value;
                        csRow.ColorIndex = GetColorIndexForCategory(cr.Value);
                        csRow.Sweeper = GetSweeperForCategory(cr.Value);
                        dsSettings.ColorsSweepers.AddColorsSweepersRow(csRow);
                    }
                }
            }

            // Rows are matched by position: the k-th positive category writes its text into grid
            // row k's unbound column (index 3) and overwrites CategoryID in table row k. This
            // assumes the rows line up with the category order.
            int rindex = 0;
            foreach (dsValues.ButtonCategoryRow cr in dsValues.ButtonCategory.Rows)
            {              
                if (cr.Value > 0)
                {
                    grdBoje.Rows[rindex].Cells[3].Value = cr.Text;
                    dsSettings.ColorsSweepers[rindex].CategoryID = cr.Value;
                    rindex++;
                }
            }
            // The default combo is bound directly to PlayItemColors.DefaultColor, so it needs no
            // separate save step.
            cmbColorDefault.DataBindings.Add("Value", dsSettings, "PlayItemColors.DefaultColor");
        }

        /// <summary>
        /// Searches Options[0].SweeperCategories for the value. For example, "3,7" with value 7
        /// returns true. A non-numeric entry throws, which ends the search with false even if a
        /// later entry would match.
        /// </summary>
        private bool GetSweeperForCategory(int value)
        {
            try
            {
                string[] sweepers = dsSettings.Options[0].SweeperCategories.Split(new char[] { ',' });
                foreach (string swc in sweepers)
                {
                    if (int.Parse(swc) == value)
                        return true;
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// The lists are checked in order 0 to 5 and the first match wins, so a category listed
        /// twice gets the lower index. A category found in no list falls back to index 0.
        /// </summary>
        private int GetColorIndexForCategory(int categoryID)
        {            
            if (IsCategoryInColorArray(dsSettings.PlayItemColors[0].Color0Index,categoryID))
                return 0;
            if (IsCategoryInColorArray(dsSettings.PlayItemColors[0].Color1Index, categoryID))
                return 1;
            if (IsCategoryInColorArray(dsSettings.PlayItemColors[0].Color2Index, categoryID))
                return 2;
            if (IsCategoryInColorArray(dsSettings.PlayItemColors[0].Color3Index, categoryID))
                return 3;
            if (IsCategoryInColorArray(dsSettings.PlayItemColors[0].Color4Index, categoryID))
                return 4;
            if (IsCategoryInColorArray(dsSettings.PlayItemColors[0].Color5Index, categoryID))
                return 5;
            return 0;
        }
        /// <summary>
        /// Uses the same parsing as GetSweeperForCategory: an entry that fails to parse returns
        /// false for the whole list.
        /// </summary>
        private bool IsCategoryInColorArray(string colorArray, int categoryID)
        {
            try
            {
                string[] arr = colorArray.Split(new char[] { ',' });
                foreach (string swc in arr)
                {
                    if (int.Parse(swc) == categoryID)
                        return true;
                }
            }
            catch
            {
                return false;
            }
            return false;
        }
        /// <summary>
        /// EndCurrentEdit runs first so the edit still open in the current row reaches the table
        /// before the lists are rebuilt from the grid.
        /// </summary>
        public override void UpdateData()
        {
            ((CurrencyManager)this.BindingContext[dsSettings, "ColorsSweepers"]).EndCurrentEdit();
            base.UpdateData();
            this.GetColorCategories();
            this.GetSweeperCategories();
        }
        /// <summary>
        /// Joins the CategoryIDs of rows with this color in grid row order. For example, categories
        /// 4 and 9 on index 2 give "4,9", and no match gives "". The cast expects the cell to hold
        /// a boxed int.
        /// </summary>
        private string GetCategoriesWithColorIndex(int index)
        {
            string categ = "";
            foreach (Infragistics.Win.UltraWinGrid.UltraGridRow item in grdBoje.Rows)
            {
                if ((int)item.Cells["ColorIndex"].Value == index)
                {
                    if (categ == "")
                    {
                        categ = item.Cells["CategoryID"].Value.ToString(); ;
                    }
                    else
                    {
                        categ += "," + item.Cells["CategoryID"].Value.ToString();
                    }
                }
            }
            return categ;
        }
        /// <summary>
        /// Builds the same kind of list from rows whose Sweeper checkbox is set and stores it back
        /// where GetSweeperForCategory reads it.
        /// </summary>
        private void GetSweeperCategories()
        {
            string categ = "";
            foreach (Infragistics.Win.UltraWinGrid.UltraGridRow item in grdBoje.Rows)
            {                
                    if ((bool)item.Cells["Sweeper"].Value)
                    {
                        if (categ == "")
                        {
                            categ = item.Cells["CategoryID"].Value.ToString(); ;
                        }
                        else
                        {
                            categ += "," + item.Cells["CategoryID"].Value.ToString();
                        }
                    }
            }
            dsSettings.Options[0].SweeperCategories = categ;
        }
        /// <summary>
        /// This is the reverse of GetColorIndexForCategory: each of the six lists is rewritten from
        /// the current grid state.
        /// </summary>
        private void GetColorCategories()
        {
            this.dsSettings.PlayItemColors[0].Color0Index = this.GetCategoriesWithColorIndex(0);
            this.dsSettings.PlayItemColors[0].Color1Index = this.GetCategoriesWithColorIndex(1);
            this.dsSettings.PlayItemColors[0].Color2Index = this.GetCategoriesWithColorIndex(2);
            this.dsSettings.PlayItemColors[0].Color3Index = this.GetCategoriesWithColorIndex(3);
            this.dsSettings.PlayItemColors[0].Color4Index = this.GetCategoriesWithColorIndex(4);
            this.dsSettings.PlayItemColors[0].Color5Index = this.GetCategoriesWithColorIndex(5);          
        }        
        private void grdBoje_AfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
           
        }        
        /// <summary>
        /// Because UpdateMode is OnUpdate, edits otherwise stay in the grid; this pushes each
        /// change to the data source at once.
        /// </summary>
        private void grdBoje_CellChange(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            grdBoje.UpdateData();
        }
    }
}
