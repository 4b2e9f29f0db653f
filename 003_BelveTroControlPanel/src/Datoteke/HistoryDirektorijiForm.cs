/*
 * Lets the user edit two lists of directory paths, held in the HistorySongList and HistorySpotList
 * tables of dsSettings. Each list is shown as a one-column grid with a text editor below it. Both
 * the grid and the editor bind to the same table through the form's BindingContext, so they share
 * one CurrencyManager and the editor always shows the Path of the selected row. The Add and Remove
 * buttons change rows through that manager. Each editor is enabled only while its list has a
 * current row. cmSong and cmSpot are assigned only in BindControls, so it must run before the
 * load, click or selection handlers fire.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using BelveTro.ControlPanel.Properties;
using DatasetSettings = BelveTro.ControlPanel.dsSettings;

namespace BelveTro.ControlPanel.Datoteke
{
	public class HistoryDirektorijiForm : PanelBaseForm
	{
		private Infragistics.Win.Misc.UltraLabel ultraLabel29;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.Misc.UltraButton btnAddSong;
		private Infragistics.Win.Misc.UltraButton btnRemoveSong;
		private Infragistics.Win.UltraWinGrid.UltraGrid grdSong;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSongPath;
		private Infragistics.Win.Misc.UltraButton btnAddSpot;
		private Infragistics.Win.Misc.UltraButton btnRemoveSpot;
		private Infragistics.Win.UltraWinGrid.UltraGrid grdSpot;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSpotPath;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Position on these managers is the row that the text editor edits and that Remove
		/// deletes.
		/// </summary>
		private CurrencyManager cmSong;
		private CurrencyManager cmSpot;

		#region Constructor
		public HistoryDirektorijiForm() : base()
		{
			InitializeComponent();
		}
		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("HistorySongList", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Path");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("HistorySpotList", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Path");
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			this.btnAddSong = new Infragistics.Win.Misc.UltraButton();
			this.btnRemoveSong = new Infragistics.Win.Misc.UltraButton();
			this.grdSong = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.txtSongPath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel29 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
			this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
			this.btnAddSpot = new Infragistics.Win.Misc.UltraButton();
			this.btnRemoveSpot = new Infragistics.Win.Misc.UltraButton();
			this.grdSpot = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.txtSpotPath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dsValues)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsSettings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdSong)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSongPath)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
			this.ultraGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
			this.ultraGroupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdSpot)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSpotPath)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraGroupBox1
			// 
			appearance1.BackColor = System.Drawing.Color.White;
			this.ultraGroupBox1.ContentAreaAppearance = appearance1;
			this.ultraGroupBox1.Controls.Add(this.ultraLabel4);
			this.ultraGroupBox1.Location = new System.Drawing.Point(4, 464);
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.ultraGroupBox1.Size = new System.Drawing.Size(616, 72);
			// 
			// btnAddSong
			// 
			this.btnAddSong.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.formatPainter.SetFormatType(this.btnAddSong, "CommandButton");
			this.btnAddSong.Location = new System.Drawing.Point(544, 28);
			this.btnAddSong.Name = "btnAddSong";
			this.btnAddSong.Size = new System.Drawing.Size(72, 24);
			this.btnAddSong.TabIndex = 31;
			this.btnAddSong.Tag = "43";
			this.btnAddSong.Text = "Dodaj";
			this.btnAddSong.Click += new System.EventHandler(this.btnAddSong_Click);
			// 
			// btnRemoveSong
			// 
			this.btnRemoveSong.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.formatPainter.SetFormatType(this.btnRemoveSong, "CommandButton");
			this.btnRemoveSong.Location = new System.Drawing.Point(544, 56);
			this.btnRemoveSong.Name = "btnRemoveSong";
			this.btnRemoveSong.Size = new System.Drawing.Size(72, 24);
			this.btnRemoveSong.TabIndex = 32;
			this.btnRemoveSong.Tag = "44";
			this.btnRemoveSong.Text = "Obriši";
			this.btnRemoveSong.Click += new System.EventHandler(this.btnRemoveSong_Click);
			// 
			// grdSong
			// 
			this.grdSong.Cursor = System.Windows.Forms.Cursors.Default;
			this.grdSong.DataMember = "HistorySongList";
			this.grdSong.DataSource = this.dsSettings;
			appearance2.BackColor = System.Drawing.Color.White;
			appearance2.BorderColor = System.Drawing.Color.DarkGray;
			this.grdSong.DisplayLayout.Appearance = appearance2;
			this.grdSong.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridBand1.AddButtonCaption = "RadioPlaylist";
			ultraGridBand1.ColHeadersVisible = false;
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridBand1.Columns.AddRange(new object[] {
				ultraGridColumn1});
			ultraGridBand1.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridBand1.UseRowLayout = true;
			this.grdSong.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.grdSong.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.grdSong.DisplayLayout.MaxRowScrollRegions = 1;
			this.grdSong.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.grdSong.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.grdSong.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.grdSong.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.grdSong.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
			appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(88)))), ((int)(((byte)(131)))));
			appearance3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.grdSong.DisplayLayout.Override.HeaderAppearance = appearance3;
			this.grdSong.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
			appearance4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
			this.grdSong.DisplayLayout.Override.RowAppearance = appearance4;
			this.grdSong.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.grdSong.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
			this.grdSong.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.grdSong.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.grdSong.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.grdSong.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.grdSong.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
			this.grdSong.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.grdSong.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.grdSong.Location = new System.Drawing.Point(8, 28);
			this.grdSong.Name = "grdSong";
			this.grdSong.Size = new System.Drawing.Size(532, 112);
			this.grdSong.TabIndex = 30;
			this.grdSong.Tag = "45";
			this.grdSong.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.grdSong.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.grdSong_AfterSelectChange);
			// 
			// txtSongPath
			// 
			appearance5.BackColor = System.Drawing.Color.White;
			this.txtSongPath.Appearance = appearance5;
			this.txtSongPath.BackColor = System.Drawing.Color.White;
			this.formatPainter.SetFormatType(this.txtSongPath, "DirectoryPicker");
			this.txtSongPath.Location = new System.Drawing.Point(8, 148);
			this.txtSongPath.Name = "txtSongPath";
			this.txtSongPath.Size = new System.Drawing.Size(532, 21);
			this.txtSongPath.TabIndex = 27;
			this.txtSongPath.Tag = "41";
			// 
			// ultraLabel29
			// 
			appearance6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
			appearance6.TextVAlignAsString = "Middle";
			this.ultraLabel29.Appearance = appearance6;
			this.ultraLabel29.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.ultraLabel29.Location = new System.Drawing.Point(8, 8);
			this.ultraLabel29.Name = "ultraLabel29";
			this.ultraLabel29.Size = new System.Drawing.Size(552, 16);
			this.ultraLabel29.TabIndex = 28;
			this.ultraLabel29.Text = "Lista direktorija s pjesmama";
			// 
			// ultraLabel4
			// 
			appearance7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
			this.ultraLabel4.Appearance = appearance7;
			this.ultraLabel4.BackColorInternal = System.Drawing.Color.Transparent;
			this.ultraLabel4.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.ultraLabel4.Location = new System.Drawing.Point(8, 32);
			this.ultraLabel4.Name = "ultraLabel4";
			this.ultraLabel4.Size = new System.Drawing.Size(596, 32);
			this.ultraLabel4.TabIndex = 4;
			this.ultraLabel4.Text = "Da bi HISTORY u OnAir modulu pravilno razvrstavao reklame od pjesama, na ovom je ekranu potrebno upisati koji su direktoriji u kojima se drže pjesme odnosno reklame.";
			// 
			// ultraGroupBox2
			// 
			this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ultraGroupBox2.BackColorInternal = System.Drawing.Color.Transparent;
			this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
			this.ultraGroupBox2.Controls.Add(this.btnAddSong);
			this.ultraGroupBox2.Controls.Add(this.btnRemoveSong);
			this.ultraGroupBox2.Controls.Add(this.grdSong);
			this.ultraGroupBox2.Controls.Add(this.ultraLabel29);
			this.ultraGroupBox2.Controls.Add(this.txtSongPath);
			this.ultraGroupBox2.Location = new System.Drawing.Point(0, 36);
			this.ultraGroupBox2.Name = "ultraGroupBox2";
			this.ultraGroupBox2.Size = new System.Drawing.Size(624, 176);
			this.ultraGroupBox2.TabIndex = 38;
			// 
			// ultraGroupBox3
			// 
			this.ultraGroupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ultraGroupBox3.BackColorInternal = System.Drawing.Color.Transparent;
			this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
			this.ultraGroupBox3.Controls.Add(this.btnAddSpot);
			this.ultraGroupBox3.Controls.Add(this.btnRemoveSpot);
			this.ultraGroupBox3.Controls.Add(this.grdSpot);
			this.ultraGroupBox3.Controls.Add(this.ultraLabel3);
			this.ultraGroupBox3.Controls.Add(this.txtSpotPath);
			this.ultraGroupBox3.Location = new System.Drawing.Point(0, 208);
			this.ultraGroupBox3.Name = "ultraGroupBox3";
			this.ultraGroupBox3.Size = new System.Drawing.Size(624, 180);
			this.ultraGroupBox3.TabIndex = 39;
			// 
			// btnAddSpot
			// 
			this.btnAddSpot.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.formatPainter.SetFormatType(this.btnAddSpot, "CommandButton");
			this.btnAddSpot.Location = new System.Drawing.Point(544, 28);
			this.btnAddSpot.Name = "btnAddSpot";
			this.btnAddSpot.Size = new System.Drawing.Size(72, 24);
			this.btnAddSpot.TabIndex = 31;
			this.btnAddSpot.Tag = "43";
			this.btnAddSpot.Text = "Dodaj";
			this.btnAddSpot.Click += new System.EventHandler(this.btnAddSpot_Click);
			// 
			// btnRemoveSpot
			// 
			this.btnRemoveSpot.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.formatPainter.SetFormatType(this.btnRemoveSpot, "CommandButton");
			this.btnRemoveSpot.Location = new System.Drawing.Point(544, 56);
			this.btnRemoveSpot.Name = "btnRemoveSpot";
			this.btnRemoveSpot.Size = new System.Drawing.Size(72, 24);
			this.btnRemoveSpot.TabIndex = 32;
			this.btnRemoveSpot.Tag = "44";
			this.btnRemoveSpot.Text = "Obriši";
			this.btnRemoveSpot.Click += new System.EventHandler(this.btnRemoveSpot_Click);
			// 
			// grdSpot
			// 
			this.grdSpot.Cursor = System.Windows.Forms.Cursors.Default;
			this.grdSpot.DataMember = "HistorySpotList";
			this.grdSpot.DataSource = this.dsSettings;
			appearance8.BackColor = System.Drawing.Color.White;
			appearance8.BorderColor = System.Drawing.Color.DarkGray;
			this.grdSpot.DisplayLayout.Appearance = appearance8;
			this.grdSpot.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridBand2.AddButtonCaption = "RadioPlaylist";
			ultraGridBand2.ColHeadersVisible = false;
			ultraGridColumn2.Header.VisiblePosition = 0;
			ultraGridBand2.Columns.AddRange(new object[] {
				ultraGridColumn2});
			ultraGridBand2.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridBand2.UseRowLayout = true;
			this.grdSpot.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
			this.grdSpot.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.grdSpot.DisplayLayout.MaxRowScrollRegions = 1;
			this.grdSpot.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.grdSpot.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.grdSpot.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.grdSpot.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.grdSpot.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
			appearance9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(88)))), ((int)(((byte)(131)))));
			appearance9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.grdSpot.DisplayLayout.Override.HeaderAppearance = appearance9;
			this.grdSpot.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
			appearance10.BackColor = System.Drawing.Color.White;
			appearance10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
			this.grdSpot.DisplayLayout.Override.RowAppearance = appearance10;
			this.grdSpot.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.grdSpot.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
			this.grdSpot.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.grdSpot.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.grdSpot.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.grdSpot.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.grdSpot.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
			this.grdSpot.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.grdSpot.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.grdSpot.Location = new System.Drawing.Point(8, 28);
			this.grdSpot.Name = "grdSpot";
			this.grdSpot.Size = new System.Drawing.Size(532, 112);
			this.grdSpot.TabIndex = 30;
			this.grdSpot.Tag = "45";
			this.grdSpot.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.grdSpot.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.grdSpot_AfterSelectChange);
			// 
			// ultraLabel3
			// 
			appearance11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
			appearance11.TextVAlignAsString = "Middle";
			this.ultraLabel3.Appearance = appearance11;
			this.ultraLabel3.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.ultraLabel3.Location = new System.Drawing.Point(8, 8);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(552, 16);
			this.ultraLabel3.TabIndex = 28;
			this.ultraLabel3.Text = "Lista direktorija s reklamama";
			// 
			// txtSpotPath
			// 
			appearance12.BackColor = System.Drawing.Color.White;
			this.txtSpotPath.Appearance = appearance12;
			this.txtSpotPath.BackColor = System.Drawing.Color.White;
			this.formatPainter.SetFormatType(this.txtSpotPath, "DirectoryPicker");
			this.txtSpotPath.Location = new System.Drawing.Point(8, 148);
			this.txtSpotPath.Name = "txtSpotPath";
			this.txtSpotPath.Size = new System.Drawing.Size(532, 21);
			this.txtSpotPath.TabIndex = 27;
			this.txtSpotPath.Tag = "41";
			// 
			// HistoryDirektorijiForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(624, 544);
			this.Controls.Add(this.ultraGroupBox3);
			this.Controls.Add(this.ultraGroupBox2);
			this.Name = "HistoryDirektorijiForm";
			this.Text = "Datoteke - Glazba i reklame za History";
			this.Load += new System.EventHandler(this.HistoryDirektorijiForm_Load);
			this.Controls.SetChildIndex(this.ultraGroupBox1, 0);
			this.Controls.SetChildIndex(this.ultraGroupBox2, 0);
			this.Controls.SetChildIndex(this.ultraGroupBox3, 0);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dsValues)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsSettings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdSong)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSongPath)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
			this.ultraGroupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
			this.ultraGroupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdSpot)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSpotPath)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region Bind Controls
		/// <summary>
		/// Binding with the same source object and member name as the grids returns the grids' own
		/// managers, which keeps editor, grid and removal on one row.
		/// </summary>
		public override void BindControls()
		{
			cmSong = (CurrencyManager)BindingContext[dsSettings, "HistorySongList"];
			cmSpot = (CurrencyManager)BindingContext[dsSettings, "HistorySpotList"];

			txtSongPath.DataBindings.Add(new Binding("Text", dsSettings, "HistorySongList.Path"));
			txtSpotPath.DataBindings.Add(new Binding("Text", dsSettings, "HistorySpotList.Path"));
		}
		#endregion

		#region Add Buttons
		private void btnAddSong_Click(object sender, EventArgs e)
		{
			// Commits any text still being typed into the current row before the new row takes the
			// current position.
			cmSong.EndCurrentEdit();

			DatasetSettings.HistorySongListRow newSong = dsSettings.HistorySongList.NewHistorySongListRow();
			dsSettings.HistorySongList.Rows.Add(newSong);

			// Moves to the new last row: with 3 rows, adding one makes Count 4 and Position 3.
			// Refresh lets the grid see the row before its last grid row is activated.
			cmSong.Position = dsSettings.HistorySongList.Count - 1;
			cmSong.Refresh();
			grdSong.ActiveRow = grdSong.Rows[grdSong.Rows.Count - 1];
			grdSong.ActiveRow.Selected = true;

			txtSongPath.Enabled = true;
		}

		/// <summary>
		/// Same sequence as the song Add button, applied to the spot table and grid.
		/// </summary>
		private void btnAddSpot_Click(object sender, EventArgs e)
		{
			cmSpot.EndCurrentEdit();

			DatasetSettings.HistorySpotListRow newSpot = dsSettings.HistorySpotList.NewHistorySpotListRow();
			dsSettings.HistorySpotList.Rows.Add(newSpot);

			cmSpot.Position = dsSettings.HistorySpotList.Count - 1;
			cmSpot.Refresh();
			grdSpot.ActiveRow = grdSpot.Rows[grdSpot.Rows.Count - 1];
			grdSpot.ActiveRow.Selected = true;

			txtSpotPath.Enabled = true;
		}
		#endregion

		#region Remove Buttons
		private void btnRemoveSong_Click(object sender, EventArgs e)
		{
			// An empty list has no valid Position, so RemoveAt is never called on it.
			if (cmSong.Count > 0)
			{
				DialogResult result = MessageBox.Show("Želite li obrisati stavku s liste direktorija pjesama?", "Obrisati", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					cmSong.RemoveAt(cmSong.Position);
					// The editor is disabled after removal until a grid selection change enables
					// it again.
					txtSongPath.Enabled = false;
				}
			}
		}

		private void btnRemoveSpot_Click(object sender, EventArgs e)
		{
			if (cmSpot.Count > 0)
			{
				DialogResult result = MessageBox.Show("Želite li obrisati stavku s liste direktorija reklama?", "Obrisati", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					cmSpot.RemoveAt(cmSpot.Position);
					txtSpotPath.Enabled = false;
				}
			}
		}
		#endregion

		#region Form Load
		private void HistoryDirektorijiForm_Load(object sender, EventArgs e)
		{
			// With no rows the editor binding has nothing to write into, so the editor starts
			// disabled. Otherwise the first row is selected.
			if (cmSong.Count > 0)
			{
				grdSong.ActiveRow = grdSong.Rows[0];
				grdSong.ActiveRow.Selected = true;
			}
			else
			{
				txtSongPath.Enabled = false;
			}

			if (cmSpot.Count > 0)
			{
				grdSpot.ActiveRow = grdSpot.Rows[0];
				grdSpot.ActiveRow.Selected = true;
			}
			else
			{
				txtSpotPath.Enabled = false;
			}
		}
		#endregion

		#region Grid Events
		/// <summary>
		/// Any selection change means a current row exists, so editing is allowed again.
		/// </summary>
		private void grdSong_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
		{
			txtSongPath.Enabled = true;
		}

		private void grdSpot_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
		{
			txtSpotPath.Enabled = true;
		}
		#endregion
	}
}
