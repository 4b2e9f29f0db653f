/*
 * A settings panel edits a list of directory pairs, each an original directory as stored in the
 * database and the directory to use in its place. The grid and both text editors bind to the
 * ReplaceDirPairs table of dsSettings, so they share one current row. The add and remove buttons
 * change the table through cmReplaceDirPairs, which only BindControls sets. Load and the click
 * handlers use it, so BindControls must run first.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using System;
using System.Windows.Forms;

namespace BelveTro.ControlPanel.Datoteke;

public class ZamjenaDirektorijaForm : PanelBaseForm
{
	private UltraButton btnAdd;
	private UltraButton btnRemove;
	private UltraGrid grdParovi;
	private UltraTextEditor txtReplaceInDB;
	private UltraTextEditor txtReplaceWith;
	private UltraLabel ultraLabel30;
	private UltraLabel ultraLabel29;
	private UltraLabel ultraLabel4;
	private UltraLabel ultraLabel1;
	private UltraLabel ultraLabel2;
	private System.ComponentModel.IContainer components;
	/// <summary>
	/// Tracks the current ReplaceDirPairs row that the grid and text editors share.
	/// </summary>
	private CurrencyManager cmReplaceDirPairs;

	public ZamjenaDirektorijaForm()
	{
		InitializeComponent();
	}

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
		Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ZamjenaDirektorijaForm));
		Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
		UltraGridBand ultraGridBand = new UltraGridBand("ReplaceDirPairs", -1);
		UltraGridColumn ultraGridColumn = new UltraGridColumn("OriginalDir");
		UltraGridColumn ultraGridColumn2 = new UltraGridColumn("ReplacementDir");
		Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
		btnAdd = new UltraButton();
		btnRemove = new UltraButton();
		grdParovi = new UltraGrid();
		txtReplaceInDB = new UltraTextEditor();
		txtReplaceWith = new UltraTextEditor();
		ultraLabel30 = new UltraLabel();
		ultraLabel29 = new UltraLabel();
		ultraLabel4 = new UltraLabel();
		ultraLabel1 = new UltraLabel();
		ultraLabel2 = new UltraLabel();
		((System.ComponentModel.ISupportInitialize)ultraGroupBox1).BeginInit();
		ultraGroupBox1.SuspendLayout();
		dsValues.BeginInit();
		dsValues.BufferSize.BeginInit();
		dsValues.ButtonCategory.BeginInit();
		dsValues.ButtonPic.BeginInit();
		dsValues.ButtonType.BeginInit();
		dsValues.Colors.BeginInit();
		dsValues.CueDevice.BeginInit();
		dsValues.PlaylistFolders.BeginInit();
		dsValues.PreloadFileBufferSize.BeginInit();
		dsValues.PreloadTotalBufferSize.BeginInit();
		dsValues.ResampleOutFreq.BeginInit();
		dsSettings.BeginInit();
		dsSettings.Audio.BeginInit();
		dsSettings.Compatibility.BeginInit();
		dsSettings.FileLocations.BeginInit();
		dsSettings.HistorySongList.BeginInit();
		dsSettings.HistorySpotList.BeginInit();
		dsSettings.LibraryButtons.BeginInit();
		dsSettings.Licensing.BeginInit();
		dsSettings.Options.BeginInit();
		dsSettings.PlayItemColors.BeginInit();
		dsSettings.PlaylistFolders.BeginInit();
		dsSettings.ReplaceDirPairs.BeginInit();
		dsSettings.Rotation.BeginInit();
		dsSettings.SongHistory.BeginInit();
		((System.ComponentModel.ISupportInitialize)grdParovi).BeginInit();
		((System.ComponentModel.ISupportInitialize)txtReplaceInDB).BeginInit();
		((System.ComponentModel.ISupportInitialize)txtReplaceWith).BeginInit();
		SuspendLayout();
		appearance.BackColor = System.Drawing.Color.White;
		ultraGroupBox1.ContentAreaAppearance = appearance;
		ultraGroupBox1.Controls.Add(ultraLabel2);
		ultraGroupBox1.Controls.Add(ultraLabel1);
		ultraGroupBox1.Controls.Add(ultraLabel4);
		ultraGroupBox1.HeaderPosition = Infragistics.Win.Misc.GroupBoxHeaderPosition.TopOutsideBorder;
		ultraGroupBox1.Location = new System.Drawing.Point(4, 392);
		ultraGroupBox1.Name = "ultraGroupBox1";
		ultraGroupBox1.Size = new System.Drawing.Size(616, 144);
		dsValues.BufferSize.TableName = "BufferSize";
		dsValues.ButtonCategory.TableName = "ButtonCategory";
		dsValues.ButtonPic.TableName = "ButtonPic";
		dsValues.ButtonType.TableName = "ButtonType";
		dsValues.Colors.TableName = "Colors";
		dsValues.CueDevice.TableName = "CueDevice";
		dsValues.PlaylistFolders.TableName = "PlaylistFolders";
		dsValues.PreloadFileBufferSize.TableName = "PreloadFileBufferSize";
		dsValues.PreloadTotalBufferSize.TableName = "PreloadTotalBufferSize";
		dsValues.ResampleOutFreq.TableName = "ResampleOutFreq";
		dsSettings.Audio.TableName = "Audio";
		dsSettings.Compatibility.TableName = "Compatibility";
		dsSettings.FileLocations.TableName = "FileLocations";
		dsSettings.HistorySongList.TableName = "HistorySongList";
		dsSettings.HistorySpotList.TableName = "HistorySpotList";
		dsSettings.LibraryButtons.TableName = "LibraryButtons";
		dsSettings.Licensing.TableName = "Licensing";
		dsSettings.Options.TableName = "Options";
		dsSettings.PlayItemColors.TableName = "PlayItemColors";
		dsSettings.PlaylistFolders.TableName = "PlaylistFolders";
		dsSettings.ReplaceDirPairs.TableName = "ReplaceDirPairs";
		dsSettings.Rotation.TableName = "Rotation";
		dsSettings.SongHistory.TableName = "SongHistory";
		btnAdd.Font = new System.Drawing.Font("Myriad Web", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
		formatPainter.SetFormatType(btnAdd, "CommandButton");
		btnAdd.Location = new System.Drawing.Point(12, 36);
		btnAdd.Name = "btnAdd";
		btnAdd.Size = new System.Drawing.Size(75, 24);
		btnAdd.TabIndex = 31;
		btnAdd.Tag = "43";
		btnAdd.Text = "Dodaj";
		btnAdd.Click += btnAdd_Click;
		btnRemove.Font = new System.Drawing.Font("Myriad Web", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
		formatPainter.SetFormatType(btnRemove, "CommandButton");
		btnRemove.Location = new System.Drawing.Point(92, 36);
		btnRemove.Name = "btnRemove";
		btnRemove.Size = new System.Drawing.Size(75, 24);
		btnRemove.TabIndex = 32;
		btnRemove.Tag = "44";
		btnRemove.Text = "Obriši";
		btnRemove.Click += btnRemove_Click;
		grdParovi.Cursor = System.Windows.Forms.Cursors.Default;
		grdParovi.DataMember = "ReplaceDirPairs";
		grdParovi.DataSource = dsSettings;
		appearance2.BackColor = System.Drawing.Color.White;
		appearance2.BorderColor = System.Drawing.Color.DarkGray;
		grdParovi.DisplayLayout.Appearance = appearance2;
		grdParovi.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
		ultraGridBand.AddButtonCaption = "RadioPlaylist";
		ultraGridColumn.Header.Caption = "Direktorij u bazi...";
		ultraGridColumn.Header.VisiblePosition = 0;
		ultraGridColumn2.Header.Caption = "...zamijeni sa";
		ultraGridColumn2.Header.VisiblePosition = 1;
		ultraGridBand.Columns.AddRange(new object[2]
		{
			ultraGridColumn,
			ultraGridColumn2
		});
		ultraGridBand.Override.CellClickAction = CellClickAction.RowSelect;
		ultraGridBand.UseRowLayout = true;
		grdParovi.DisplayLayout.BandsSerializer.Add(ultraGridBand);
		grdParovi.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
		grdParovi.DisplayLayout.MaxRowScrollRegions = 1;
		grdParovi.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
		grdParovi.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
		grdParovi.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
		grdParovi.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
		grdParovi.DisplayLayout.Override.ColumnAutoSizeMode = ColumnAutoSizeMode.AllRowsInBand;
		appearance3.BackColor = System.Drawing.Color.White;
		appearance3.ForeColor = System.Drawing.Color.FromArgb(35, 56, 95);
		grdParovi.DisplayLayout.Override.HeaderAppearance = appearance3;
		grdParovi.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.Select;
		appearance4.BackColor = System.Drawing.Color.White;
		appearance4.ForeColor = System.Drawing.Color.FromArgb(35, 56, 95);
		grdParovi.DisplayLayout.Override.RowAppearance = appearance4;
		grdParovi.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
		grdParovi.DisplayLayout.Override.RowSizing = RowSizing.Fixed;
		grdParovi.DisplayLayout.Override.SelectTypeCell = SelectType.None;
		grdParovi.DisplayLayout.Override.SelectTypeCol = SelectType.None;
		grdParovi.DisplayLayout.Override.SelectTypeRow = SelectType.Single;
		grdParovi.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
		grdParovi.DisplayLayout.TabNavigation = TabNavigation.NextControl;
		grdParovi.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
		grdParovi.Font = new System.Drawing.Font("Tahoma", 8.25f);
		grdParovi.Location = new System.Drawing.Point(12, 68);
		grdParovi.Name = "grdParovi";
		grdParovi.Size = new System.Drawing.Size(600, 216);
		grdParovi.TabIndex = 30;
		grdParovi.Tag = "45";
		grdParovi.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
		grdParovi.AfterSelectChange += grdParovi_AfterSelectChange;
		appearance5.BackColor = System.Drawing.Color.White;
		txtReplaceInDB.Appearance = appearance5;
		txtReplaceInDB.BackColor = System.Drawing.Color.White;
		formatPainter.SetFormatType(txtReplaceInDB, "DirectoryPicker");
		txtReplaceInDB.Location = new System.Drawing.Point(12, 308);
		txtReplaceInDB.Name = "txtReplaceInDB";
		txtReplaceInDB.Size = new System.Drawing.Size(600, 21);
		txtReplaceInDB.TabIndex = 27;
		txtReplaceInDB.Tag = "41";
		appearance6.BackColor = System.Drawing.Color.White;
		txtReplaceWith.Appearance = appearance6;
		txtReplaceWith.BackColor = System.Drawing.Color.White;
		formatPainter.SetFormatType(txtReplaceWith, "DirectoryPicker");
		txtReplaceWith.Location = new System.Drawing.Point(12, 356);
		txtReplaceWith.Name = "txtReplaceWith";
		txtReplaceWith.Size = new System.Drawing.Size(600, 21);
		txtReplaceWith.TabIndex = 26;
		txtReplaceWith.Tag = "42";
		appearance7.ForeColor = System.Drawing.Color.FromArgb(35, 56, 95);
		appearance7.TextVAlignAsString = "Middle";
		ultraLabel30.Appearance = appearance7;
		ultraLabel30.BackColorInternal = System.Drawing.Color.Transparent;
		ultraLabel30.Font = new System.Drawing.Font("Myriad Web", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
		ultraLabel30.Location = new System.Drawing.Point(12, 336);
		ultraLabel30.Name = "ultraLabel30";
		ultraLabel30.Size = new System.Drawing.Size(96, 21);
		ultraLabel30.TabIndex = 29;
		ultraLabel30.Text = "...zamijeni sa";
		appearance8.ForeColor = System.Drawing.Color.FromArgb(35, 56, 95);
		appearance8.TextVAlignAsString = "Middle";
		ultraLabel29.Appearance = appearance8;
		ultraLabel29.BackColorInternal = System.Drawing.Color.Transparent;
		ultraLabel29.Font = new System.Drawing.Font("Myriad Web", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
		ultraLabel29.Location = new System.Drawing.Point(12, 288);
		ultraLabel29.Name = "ultraLabel29";
		ultraLabel29.Size = new System.Drawing.Size(96, 21);
		ultraLabel29.TabIndex = 28;
		ultraLabel29.Text = "U bazi...";
		appearance9.ForeColor = System.Drawing.Color.FromArgb(35, 56, 95);
		ultraLabel4.Appearance = appearance9;
		ultraLabel4.BackColorInternal = System.Drawing.Color.Transparent;
		ultraLabel4.Font = new System.Drawing.Font("Myriad Web", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
		ultraLabel4.Location = new System.Drawing.Point(8, 32);
		ultraLabel4.Name = "ultraLabel4";
		ultraLabel4.Size = new System.Drawing.Size(596, 32);
		ultraLabel4.TabIndex = 4;
		ultraLabel4.Text = "Poznato je da BelveTro u bazi podataka drži lokaciju audio datoteka takvom da se one mogu čitati sa bilo kojeg računala u mreži, dakle ima mrežne putanje tipa \\\\server\\share\\direktorij\\pjesma.mp3";
		appearance10.ForeColor = System.Drawing.Color.FromArgb(35, 56, 95);
		ultraLabel1.Appearance = appearance10;
		ultraLabel1.BackColorInternal = System.Drawing.Color.Transparent;
		ultraLabel1.Font = new System.Drawing.Font("Myriad Web", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
		ultraLabel1.Location = new System.Drawing.Point(8, 68);
		ultraLabel1.Name = "ultraLabel1";
		ultraLabel1.Size = new System.Drawing.Size(596, 32);
		ultraLabel1.TabIndex = 5;
		ultraLabel1.Text = "Ukoliko su te datoteke na BelveTro računalu a poshareane su preko mreže da ih vidi svako računalo a i BelveTro, može se napraviti da BelveTro do tih datoteka dolazi  bez da do njih ide preko mreže.";
		appearance11.ForeColor = System.Drawing.Color.FromArgb(35, 56, 95);
		ultraLabel2.Appearance = appearance11;
		ultraLabel2.BackColorInternal = System.Drawing.Color.Transparent;
		ultraLabel2.Font = new System.Drawing.Font("Myriad Web", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
		ultraLabel2.Location = new System.Drawing.Point(8, 104);
		ultraLabel2.Name = "ultraLabel2";
		ultraLabel2.Size = new System.Drawing.Size(596, 32);
		ultraLabel2.TabIndex = 6;
		ultraLabel2.Text = "U lijevu kolonu upisujete originalni direktorij, kako je upisan u bazu podataka, a u desnu kolonu kako se taj direktorij može vidjeti sa BelveTro računala.";
		AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		base.ClientSize = new System.Drawing.Size(624, 544);
		base.Controls.Add(txtReplaceInDB);
		base.Controls.Add(txtReplaceWith);
		base.Controls.Add(ultraLabel30);
		base.Controls.Add(ultraLabel29);
		base.Controls.Add(btnAdd);
		base.Controls.Add(btnRemove);
		base.Controls.Add(grdParovi);
		base.Name = "ZamjenaDirektorijaForm";
		Text = "Datoteke - Zamjena direktorija";
		base.Load += ZamjenaDirektorijaForm_Load;
		base.Controls.SetChildIndex(grdParovi, 0);
		base.Controls.SetChildIndex(btnRemove, 0);
		base.Controls.SetChildIndex(btnAdd, 0);
		base.Controls.SetChildIndex(ultraGroupBox1, 0);
		base.Controls.SetChildIndex(ultraLabel29, 0);
		base.Controls.SetChildIndex(ultraLabel30, 0);
		base.Controls.SetChildIndex(txtReplaceWith, 0);
		base.Controls.SetChildIndex(txtReplaceInDB, 0);
		((System.ComponentModel.ISupportInitialize)ultraGroupBox1).EndInit();
		ultraGroupBox1.ResumeLayout(false);
		dsValues.BufferSize.EndInit();
		dsValues.ButtonCategory.EndInit();
		dsValues.ButtonPic.EndInit();
		dsValues.ButtonType.EndInit();
		dsValues.Colors.EndInit();
		dsValues.CueDevice.EndInit();
		dsValues.PlaylistFolders.EndInit();
		dsValues.PreloadFileBufferSize.EndInit();
		dsValues.PreloadTotalBufferSize.EndInit();
		dsValues.ResampleOutFreq.EndInit();
		dsValues.EndInit();
		dsSettings.Audio.EndInit();
		dsSettings.Compatibility.EndInit();
		dsSettings.FileLocations.EndInit();
		dsSettings.HistorySongList.EndInit();
		dsSettings.HistorySpotList.EndInit();
		dsSettings.LibraryButtons.EndInit();
		dsSettings.Licensing.EndInit();
		dsSettings.Options.EndInit();
		dsSettings.PlayItemColors.EndInit();
		dsSettings.PlaylistFolders.EndInit();
		dsSettings.ReplaceDirPairs.EndInit();
		dsSettings.Rotation.EndInit();
		dsSettings.SongHistory.EndInit();
		dsSettings.EndInit();
		((System.ComponentModel.ISupportInitialize)grdParovi).EndInit();
		((System.ComponentModel.ISupportInitialize)txtReplaceInDB).EndInit();
		((System.ComponentModel.ISupportInitialize)txtReplaceWith).EndInit();
		ResumeLayout(false);
	}

	public override void BindControls()
	{
		cmReplaceDirPairs = (CurrencyManager)base.BindingContext[dsSettings, "ReplaceDirPairs"];
		txtReplaceInDB.DataBindings.Add(new System.Windows.Forms.Binding("Text", dsSettings, "ReplaceDirPairs.OriginalDir"));
		txtReplaceWith.DataBindings.Add(new System.Windows.Forms.Binding("Text", dsSettings, "ReplaceDirPairs.ReplacementDir"));
	}

	protected override bool UpdateLocalizedText()
	{
		if (!base.UpdateLocalizedText())
		{
			return false;
		}
		// Headers are looked up by keys built from the runtime class name. They are only set when
		// the base update succeeds.
		grdParovi.DisplayLayout.Bands[0].Columns[0].Header.Caption = BelveTro.Common.LanguageManager.LM.Text(GetType().Name + ".grdParovi.Column_0.Caption");
		grdParovi.DisplayLayout.Bands[0].Columns[1].Header.Caption = BelveTro.Common.LanguageManager.LM.Text(GetType().Name + ".grdParovi.Column_1.Caption");
		return true;
	}

	private void btnAdd_Click(object sender, EventArgs e)
	{
		// Commits pending text-editor changes to the current row before the new row moves the
		// position away.
		cmReplaceDirPairs.EndCurrentEdit();
		dsSettings.ReplaceDirPairsRow value = dsSettings.ReplaceDirPairs.NewReplaceDirPairsRow();
		dsSettings.ReplaceDirPairs.Rows.Add(value);
		// New rows are appended last. With three pairs, the new row is at position 3.
		cmReplaceDirPairs.Position = dsSettings.ReplaceDirPairs.Count - 1;
		cmReplaceDirPairs.Refresh();
		grdParovi.ActiveRow = grdParovi.Rows[grdParovi.Rows.Count - 1];
		grdParovi.ActiveRow.Selected = true;
		txtReplaceInDB.Enabled = true;
		txtReplaceWith.Enabled = true;
	}

	private void btnRemove_Click(object sender, EventArgs e)
	{
		// The Count check keeps RemoveAt from running on an empty table.
		if (cmReplaceDirPairs.Count > 0 && MessageBox.Show("Želite li obrisati stavku u zamjeni direktorija?", "Obrisati", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
		{
			cmReplaceDirPairs.RemoveAt(cmReplaceDirPairs.Position);
			txtReplaceInDB.Enabled = false;
			txtReplaceWith.Enabled = false;
		}
	}

	private void ZamjenaDirektorijaForm_Load(object sender, EventArgs e)
	{
		if (cmReplaceDirPairs.Count > 0)
		{
			grdParovi.ActiveRow = grdParovi.Rows[0];
			grdParovi.ActiveRow.Selected = true;
		}
		else
		{
			txtReplaceInDB.Enabled = false;
			txtReplaceWith.Enabled = false;
		}
	}

	/// <summary>
	/// Any selection change re-enables the editors that Load or a removal disabled.
	/// </summary>
	private void grdParovi_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
	{
		txtReplaceInDB.Enabled = true;
		txtReplaceWith.Enabled = true;
	}
}
