namespace BelveTro.ControlPanel
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;

	using Infragistics.Win.UltraWinGrid;
	using Infragistics.Win.UltraWinTabControl;

	public partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds every tab page and control; Tag strings feed the ShowHelp handler.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			Infragistics.Win.Appearance appearanceCueDevice = new Infragistics.Win.Appearance();
			UltraGridBand bandCueDevice = new UltraGridBand("CueDevice", -1);
			UltraGridColumn colCueDeviceValue = new UltraGridColumn("Value");
			UltraGridColumn colCueDeviceText = new UltraGridColumn("Text");
			Infragistics.Win.Appearance appearanceCueDeviceRow = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceLabel5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceRecycle = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			Infragistics.Win.Appearance appearancePlayer4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearancePlayer3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearancePlayer2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearancePlayer1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearancePreloadTotal = new Infragistics.Win.Appearance();
			UltraGridBand bandPreloadTotal = new UltraGridBand("PreloadTotalBufferSize", -1);
			UltraGridColumn colPreloadTotalValue = new UltraGridColumn("Value");
			UltraGridColumn colPreloadTotalText = new UltraGridColumn("Text");
			Infragistics.Win.Appearance appearancePreloadTotalRow = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearancePreloadFile = new Infragistics.Win.Appearance();
			UltraGridBand bandPreloadFile = new UltraGridBand("PreloadFileBufferSize", -1);
			UltraGridColumn colPreloadFileValue = new UltraGridColumn("Value");
			UltraGridColumn colPreloadFileText = new UltraGridColumn("Text");
			Infragistics.Win.Appearance appearancePreloadFileRow = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearancePreloadBuffers = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceLabel9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceLabel7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceLabel8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceResample = new Infragistics.Win.Appearance();
			UltraGridBand bandResample = new UltraGridBand("ResampleOutFreq", -1);
			UltraGridColumn colResampleValue = new UltraGridColumn("Value");
			UltraGridColumn colResampleText = new UltraGridColumn("Text");
			Infragistics.Win.Appearance appearanceResampleRow = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceFirLength = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceLabel3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceLabel4 = new Infragistics.Win.Appearance();
			UltraGridBand bandBufferSize = new UltraGridBand("BufferSize", -1);
			UltraGridColumn colBufferSizeValue = new UltraGridColumn("Value");
			UltraGridColumn colBufferSizeText = new UltraGridColumn("Text");
			Infragistics.Win.Appearance appearanceBufferSizeRow = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceBuffers = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceLabel2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceLabel1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceFadeOut = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceLabel6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinEditors.EditorButton buttonBelveTroDB = new Infragistics.Win.UltraWinEditors.EditorButton();
			Infragistics.Win.Appearance appearancePlayListDir = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinEditors.EditorButton buttonPlayListDir = new Infragistics.Win.UltraWinEditors.EditorButton();
			Infragistics.Win.Appearance appearanceLabel21 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceLabel16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceParovi = new Infragistics.Win.Appearance();
			UltraGridBand bandReplaceDirPairs = new UltraGridBand("ReplaceDirPairs", -1);
			UltraGridColumn colOriginalDir = new UltraGridColumn("OriginalDir");
			UltraGridColumn colReplacementDir = new UltraGridColumn("ReplacementDir");
			Infragistics.Win.Appearance appearanceReplaceInDB = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinEditors.EditorButton buttonReplaceInDB = new Infragistics.Win.UltraWinEditors.EditorButton();
			Infragistics.Win.Appearance appearanceReplaceWith = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinEditors.EditorButton buttonReplaceWith = new Infragistics.Win.UltraWinEditors.EditorButton();
			Infragistics.Win.Appearance appearanceLabel30 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceLabel29 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceButton0 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceButton1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceButtonPic = new Infragistics.Win.Appearance();
			UltraGridBand bandButtonPic = new UltraGridBand("ButtonPic", -1);
			UltraGridColumn colButtonPicValue = new UltraGridColumn("Value");
			UltraGridColumn colButtonPicText = new UltraGridColumn("Text");
			Infragistics.Win.Appearance appearanceButtonPicRow = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceButtonCategory = new Infragistics.Win.Appearance();
			UltraGridBand bandButtonCategory = new UltraGridBand("ButtonCategory", -1);
			UltraGridColumn colButtonCategoryValue = new UltraGridColumn("Value");
			UltraGridColumn colButtonCategoryText = new UltraGridColumn("Text");
			Infragistics.Win.Appearance appearanceButtonCategoryRow = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceButtonType = new Infragistics.Win.Appearance();
			UltraGridBand bandButtonType = new UltraGridBand("ButtonType", -1);
			UltraGridColumn colButtonTypeValue = new UltraGridColumn("Value");
			UltraGridColumn colButtonTypeText = new UltraGridColumn("Text");
			Infragistics.Win.Appearance appearanceButtonTypeRow = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceButtonDir = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinEditors.EditorButton buttonButtonDir = new Infragistics.Win.UltraWinEditors.EditorButton();
			Infragistics.Win.Appearance appearanceLabel10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceStartButtonDir = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinEditors.EditorButton buttonStartButtonDir = new Infragistics.Win.UltraWinEditors.EditorButton();
			Infragistics.Win.Appearance appearanceButton5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceButton4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceButton3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceButton2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceLabel18 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceLabel19 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceLabel22 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceLabel20 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceColorDefault = new Infragistics.Win.Appearance();
			UltraGridBand bandColors = new UltraGridBand("Colors", -1);
			UltraGridColumn colColorsValue = new UltraGridColumn("Value");
			UltraGridColumn colColorsText = new UltraGridColumn("Text");
			Infragistics.Win.Appearance appearanceColorsRow = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceLabel28 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceLabel11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceLabel12 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceLabel13 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearanceLabel32 = new Infragistics.Win.Appearance();
			UltraTab tabChannels = new UltraTab();
			UltraTab tabAudio = new UltraTab();
			UltraTab tabLocations = new UltraTab();
			UltraTab tabReplaceDirs = new UltraTab();
			UltraTab tabButtons = new UltraTab();
			UltraTab tabColors = new UltraTab();
			UltraTab tabOther = new UltraTab();
			ultraTabPageControl6 = new UltraTabPageControl();
			roundedGroupBox5 = new BelveTro.UI.RoundedGroupBox();
			labelDevice4 = new Label();
			labelDevice3 = new Label();
			labelDevice2 = new Label();
			labelDevice1 = new Label();
			roundedGroupBox11 = new BelveTro.UI.RoundedGroupBox();
			cmbCueDevice = new UltraCombo();
			this.dsValues = new dsValues();
			ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
			lblRecycle = new Infragistics.Win.Misc.UltraLabel();
			ilOstalo = new ImageList(components);
			lblPlayer4 = new Infragistics.Win.Misc.UltraLabel();
			ilChannels = new ImageList(components);
			lblPlayer3 = new Infragistics.Win.Misc.UltraLabel();
			lblPlayer2 = new Infragistics.Win.Misc.UltraLabel();
			lblPlayer1 = new Infragistics.Win.Misc.UltraLabel();
			lstAudioDevices = new ListView();
			pictureBox8 = new PictureBox();
			ultraTabPageControl1 = new UltraTabPageControl();
			roundedGroupBox4 = new BelveTro.UI.RoundedGroupBox();
			cmbPreloadTotalBufferSize = new UltraCombo();
			cmbPreloadFileBufferSize = new UltraCombo();
			numPreloadBuffers = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
			ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
			ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
			roundedGroupBox2 = new BelveTro.UI.RoundedGroupBox();
			cmbResampleOutFreq = new UltraCombo();
			numResampleFIRLength = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			chkResampleActive = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
			roundedGroupBox1 = new BelveTro.UI.RoundedGroupBox();
			cmbBufferSize = new UltraCombo();
			numBuffers = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			roundedGroupBox3 = new BelveTro.UI.RoundedGroupBox();
			numDefaultFadeOut = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
			chkCutListSupport = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			ultraTabPageControl2 = new UltraTabPageControl();
			roundedGroupBox7 = new BelveTro.UI.RoundedGroupBox();
			txtBelveTroDB = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			txtPlayListDIr = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			ultraLabel21 = new Infragistics.Win.Misc.UltraLabel();
			ultraLabel16 = new Infragistics.Win.Misc.UltraLabel();
			ultraTabPageControl7 = new UltraTabPageControl();
			roundedGroupBox6 = new BelveTro.UI.RoundedGroupBox();
			btnAdd = new Infragistics.Win.Misc.UltraButton();
			btnRemove = new Infragistics.Win.Misc.UltraButton();
			grdParovi = new UltraGrid();
			this.dsSettings = new dsSettings();
			txtReplaceInDB = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			txtReplaceWith = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			ultraLabel30 = new Infragistics.Win.Misc.UltraLabel();
			ultraLabel29 = new Infragistics.Win.Misc.UltraLabel();
			ultraTabPageControl3 = new UltraTabPageControl();
			roundedGroupBox8 = new BelveTro.UI.RoundedGroupBox();
			lblButton0 = new Infragistics.Win.Misc.UltraLabel();
			ilGumbi = new ImageList(components);
			lblButton1 = new Infragistics.Win.Misc.UltraLabel();
			cmbButtonPic = new UltraCombo();
			cmbButtonCategory = new UltraCombo();
			cmbButtonType = new UltraCombo();
			txtButtonDir = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
			txtStartButtonDir = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			lblButton5 = new Infragistics.Win.Misc.UltraLabel();
			lblButton4 = new Infragistics.Win.Misc.UltraLabel();
			lblButton3 = new Infragistics.Win.Misc.UltraLabel();
			lblButton2 = new Infragistics.Win.Misc.UltraLabel();
			ultraLabel18 = new Infragistics.Win.Misc.UltraLabel();
			ultraLabel19 = new Infragistics.Win.Misc.UltraLabel();
			ultraLabel22 = new Infragistics.Win.Misc.UltraLabel();
			ultraLabel20 = new Infragistics.Win.Misc.UltraLabel();
			pictureBox1 = new PictureBox();
			ultraTabPageControl5 = new UltraTabPageControl();
			roundedGroupBox9 = new BelveTro.UI.RoundedGroupBox();
			picColor3 = new PictureBox();
			categoryColor3 = new BelveTro.UI.CategoryColor();
			picColor4 = new PictureBox();
			categoryColor4 = new BelveTro.UI.CategoryColor();
			picColor2 = new PictureBox();
			categoryColor2 = new BelveTro.UI.CategoryColor();
			picColor1 = new PictureBox();
			picColor0 = new PictureBox();
			categoryColor1 = new BelveTro.UI.CategoryColor();
			categoryColor0 = new BelveTro.UI.CategoryColor();
			lstKategorije = new ListBox();
			cmbColorDefault = new UltraCombo();
			ultraLabel28 = new Infragistics.Win.Misc.UltraLabel();
			ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
			ultraTabPageControl4 = new UltraTabPageControl();
			roundedGroupBox10 = new BelveTro.UI.RoundedGroupBox();
			roundedGroupBox15 = new BelveTro.UI.RoundedGroupBox();
			txtFileScanLimit = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			chSameChannelPlay = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			label2 = new Label();
			label1 = new Label();
			chCtrlClickEndChannel = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			roundedGroupBox14 = new BelveTro.UI.RoundedGroupBox();
			numHistoryInterval3 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			numHistoryInterval2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
			ultraLabel13 = new Infragistics.Win.Misc.UltraLabel();
			ultraLabel32 = new Infragistics.Win.Misc.UltraLabel();
			numHistoryInterval1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			roundedGroupBox12 = new BelveTro.UI.RoundedGroupBox();
			txtTimeSyncServer = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			roundedGroupBox13 = new BelveTro.UI.RoundedGroupBox();
			chkShowSaveButton = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			chkAutoStart = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			chkAskPlaylistName = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			chkCalneRaMoveable = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			chkPlayListAutomatic = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			chkDIsableShutDown = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			dvButtons = new DataView();
			ultraTabControl1 = new UltraTabControl();
			ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
			folderBrowser = new FolderBrowserDialog();
			fileBrowser = new OpenFileDialog();
			ilColors = new ImageList(components);
			btnOK = new Infragistics.Win.Misc.UltraButton();
			btnCancel = new Infragistics.Win.Misc.UltraButton();
			btnHelp = new Infragistics.Win.Misc.UltraButton();
			ultraTabPageControl6.SuspendLayout();
			roundedGroupBox5.SuspendLayout();
			roundedGroupBox11.SuspendLayout();
			((ISupportInitialize)cmbCueDevice).BeginInit();
			((ISupportInitialize)this.dsValues).BeginInit();
			ultraTabPageControl1.SuspendLayout();
			roundedGroupBox4.SuspendLayout();
			((ISupportInitialize)cmbPreloadTotalBufferSize).BeginInit();
			((ISupportInitialize)cmbPreloadFileBufferSize).BeginInit();
			((ISupportInitialize)numPreloadBuffers).BeginInit();
			roundedGroupBox2.SuspendLayout();
			((ISupportInitialize)cmbResampleOutFreq).BeginInit();
			((ISupportInitialize)numResampleFIRLength).BeginInit();
			roundedGroupBox1.SuspendLayout();
			((ISupportInitialize)cmbBufferSize).BeginInit();
			((ISupportInitialize)numBuffers).BeginInit();
			roundedGroupBox3.SuspendLayout();
			((ISupportInitialize)numDefaultFadeOut).BeginInit();
			ultraTabPageControl2.SuspendLayout();
			roundedGroupBox7.SuspendLayout();
			((ISupportInitialize)txtBelveTroDB).BeginInit();
			((ISupportInitialize)txtPlayListDIr).BeginInit();
			ultraTabPageControl7.SuspendLayout();
			roundedGroupBox6.SuspendLayout();
			((ISupportInitialize)grdParovi).BeginInit();
			((ISupportInitialize)this.dsSettings).BeginInit();
			((ISupportInitialize)txtReplaceInDB).BeginInit();
			((ISupportInitialize)txtReplaceWith).BeginInit();
			ultraTabPageControl3.SuspendLayout();
			roundedGroupBox8.SuspendLayout();
			((ISupportInitialize)cmbButtonPic).BeginInit();
			((ISupportInitialize)cmbButtonCategory).BeginInit();
			((ISupportInitialize)cmbButtonType).BeginInit();
			((ISupportInitialize)txtButtonDir).BeginInit();
			((ISupportInitialize)txtStartButtonDir).BeginInit();
			ultraTabPageControl5.SuspendLayout();
			roundedGroupBox9.SuspendLayout();
			((ISupportInitialize)cmbColorDefault).BeginInit();
			ultraTabPageControl4.SuspendLayout();
			roundedGroupBox10.SuspendLayout();
			roundedGroupBox15.SuspendLayout();
			((ISupportInitialize)txtFileScanLimit).BeginInit();
			roundedGroupBox14.SuspendLayout();
			((ISupportInitialize)numHistoryInterval3).BeginInit();
			((ISupportInitialize)numHistoryInterval2).BeginInit();
			((ISupportInitialize)numHistoryInterval1).BeginInit();
			roundedGroupBox12.SuspendLayout();
			((ISupportInitialize)txtTimeSyncServer).BeginInit();
			roundedGroupBox13.SuspendLayout();
			((ISupportInitialize)dvButtons).BeginInit();
			((ISupportInitialize)ultraTabControl1).BeginInit();
			ultraTabControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ultraTabPageControl6
			// 
			ultraTabPageControl6.Controls.Add(roundedGroupBox5);
			ultraTabPageControl6.Location = new Point(1, 23);
			ultraTabPageControl6.Name = "ultraTabPageControl6";
			ultraTabPageControl6.Size = new Size(592, 320);
			// 
			// roundedGroupBox5
			// 
			roundedGroupBox5.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			roundedGroupBox5.BackColor = Color.White;
			roundedGroupBox5.Controls.Add(labelDevice4);
			roundedGroupBox5.Controls.Add(labelDevice3);
			roundedGroupBox5.Controls.Add(labelDevice2);
			roundedGroupBox5.Controls.Add(labelDevice1);
			roundedGroupBox5.Controls.Add(roundedGroupBox11);
			roundedGroupBox5.Controls.Add(lblRecycle);
			roundedGroupBox5.Controls.Add(lblPlayer4);
			roundedGroupBox5.Controls.Add(lblPlayer3);
			roundedGroupBox5.Controls.Add(lblPlayer2);
			roundedGroupBox5.Controls.Add(lblPlayer1);
			roundedGroupBox5.Controls.Add(lstAudioDevices);
			roundedGroupBox5.Controls.Add(pictureBox8);
			roundedGroupBox5.FilletRadius = 8;
			roundedGroupBox5.Location = new Point(8, 8);
			roundedGroupBox5.Name = "roundedGroupBox5";
			roundedGroupBox5.Size = new Size(576, 302);
			roundedGroupBox5.TabIndex = 5;
			roundedGroupBox5.TabStop = false;
			// 
			// labelDevice4
			// 
			labelDevice4.Location = new Point(396, 132);
			labelDevice4.Name = "labelDevice4";
			labelDevice4.Size = new Size(120, 36);
			labelDevice4.TabIndex = 33;
			labelDevice4.Text = "labelDevice4";
			// 
			// labelDevice3
			// 
			labelDevice3.Location = new Point(268, 132);
			labelDevice3.Name = "labelDevice3";
			labelDevice3.Size = new Size(120, 36);
			labelDevice3.TabIndex = 32;
			labelDevice3.Text = "labelDevice3";
			// 
			// labelDevice2
			// 
			labelDevice2.Location = new Point(144, 132);
			labelDevice2.Name = "labelDevice2";
			labelDevice2.Size = new Size(120, 36);
			labelDevice2.TabIndex = 31;
			labelDevice2.Text = "labelDevice2";
			// 
			// labelDevice1
			// 
			labelDevice1.Location = new Point(16, 132);
			labelDevice1.Name = "labelDevice1";
			labelDevice1.Size = new Size(120, 36);
			labelDevice1.TabIndex = 30;
			labelDevice1.Text = "labelDevice1";
			// 
			// roundedGroupBox11
			// 
			roundedGroupBox11.BackColor = Color.White;
			roundedGroupBox11.Controls.Add(cmbCueDevice);
			roundedGroupBox11.Controls.Add(ultraLabel5);
			roundedGroupBox11.FilletRadius = 8;
			roundedGroupBox11.Location = new Point(8, 176);
			roundedGroupBox11.Name = "roundedGroupBox11";
			roundedGroupBox11.Size = new Size(248, 69);
			roundedGroupBox11.TabIndex = 19;
			roundedGroupBox11.TabStop = false;
			roundedGroupBox11.Text = "Preslušavanje";
			// 
			// cmbCueDevice
			// 
			appearanceCueDevice.TextHAlign = Infragistics.Win.HAlign.Left;
			cmbCueDevice.Appearance = appearanceCueDevice;
			cmbCueDevice.CharacterCasing = CharacterCasing.Normal;
			cmbCueDevice.Cursor = Cursors.Default;
			cmbCueDevice.DataMember = "CueDevice";
			cmbCueDevice.DataSource = this.dsValues;
			cmbCueDevice.DisplayLayout.AutoFitColumns = true;
			bandCueDevice.AddButtonCaption = "BufferSize";
			bandCueDevice.ColHeadersVisible = false;
			colCueDeviceValue.Header.VisiblePosition = 0;
			colCueDeviceValue.Hidden = true;
			colCueDeviceValue.Width = 38;
			colCueDeviceText.Header.VisiblePosition = 1;
			colCueDeviceText.Width = 209;
			bandCueDevice.Columns.AddRange(new object[] { colCueDeviceValue, colCueDeviceText });
			appearanceCueDeviceRow.BorderColor = Color.DarkGray;
			bandCueDevice.Override.RowAppearance = appearanceCueDeviceRow;
			cmbCueDevice.DisplayLayout.BandsSerializer.Add(bandCueDevice);
			cmbCueDevice.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			cmbCueDevice.DisplayMember = "Text";
			cmbCueDevice.DropDownStyle = UltraComboStyle.DropDownList;
			cmbCueDevice.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)238);
			cmbCueDevice.Location = new Point(8, 36);
			cmbCueDevice.Name = "cmbCueDevice";
			cmbCueDevice.Size = new Size(228, 21);
			cmbCueDevice.TabIndex = 18;
			cmbCueDevice.Tag = "13";
			cmbCueDevice.ValueMember = "Value";
			cmbCueDevice.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// dsValues
			// 
			this.dsValues.DataSetName = "dsValues";
			this.dsValues.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// ultraLabel5
			// 
			appearanceLabel5.TextVAlign = Infragistics.Win.VAlign.Middle;
			ultraLabel5.Appearance = appearanceLabel5;
			ultraLabel5.Location = new Point(8, 16);
			ultraLabel5.Name = "ultraLabel5";
			ultraLabel5.Size = new Size(176, 21);
			ultraLabel5.TabIndex = 17;
			ultraLabel5.Text = "Audio uredjaj za preslušavanje";
			// 
			// lblRecycle
			// 
			lblRecycle.AllowDrop = true;
			lblRecycle.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			appearanceRecycle.BorderColor = Color.Red;
			appearanceRecycle.ForeColor = Color.FromArgb(255, 255, 128);
			appearanceRecycle.Image = 1;
			appearanceRecycle.TextHAlign = Infragistics.Win.HAlign.Center;
			lblRecycle.Appearance = appearanceRecycle;
			lblRecycle.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
			lblRecycle.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
			lblRecycle.ImageList = ilOstalo;
			lblRecycle.ImageSize = new Size(32, 32);
			lblRecycle.Location = new Point(532, 96);
			lblRecycle.Name = "lblRecycle";
			lblRecycle.Size = new Size(32, 32);
			lblRecycle.TabIndex = HH_HELP_CONTEXT;
			lblRecycle.Text = "14";
			lblRecycle.DragEnter += new DragEventHandler(lblRecycle_DragEnter);
			lblRecycle.DragLeave += new EventHandler(lblRecycle_DragLeave);
			lblRecycle.DragDrop += new DragEventHandler(lblRecycle_DragDrop);
			lblRecycle.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// ilOstalo
			// 
			ilOstalo.ColorDepth = ColorDepth.Depth24Bit;
			ilOstalo.ImageSize = new Size(32, 32);
			ilOstalo.ImageStream = (ImageListStreamer)resources.GetObject("ilOstalo.ImageStream");
			ilOstalo.TransparentColor = Color.Transparent;
			// 
			// lblPlayer4
			// 
			lblPlayer4.AllowDrop = true;
			lblPlayer4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			appearancePlayer4.BorderColor = Color.Lime;
			appearancePlayer4.FontData.BoldAsString = "True";
			appearancePlayer4.ForeColor = Color.FromArgb(255, 255, 128);
			appearancePlayer4.Image = 1;
			appearancePlayer4.TextHAlign = Infragistics.Win.HAlign.Left;
			appearancePlayer4.TextVAlign = Infragistics.Win.VAlign.Top;
			lblPlayer4.Appearance = appearancePlayer4;
			lblPlayer4.BackColor = Color.White;
			lblPlayer4.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
			lblPlayer4.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
			lblPlayer4.ImageSize = new Size(101, 86);
			lblPlayer4.Location = new Point(411, 30);
			lblPlayer4.Name = "lblPlayer4";
			lblPlayer4.Padding = new Size(0, 4);
			lblPlayer4.Size = new Size(101, 86);
			lblPlayer4.TabIndex = 14;
			lblPlayer4.Tag = "12";
			lblPlayer4.DragEnter += new DragEventHandler(lblPlayer_DragEnter);
			lblPlayer4.DragLeave += new EventHandler(lblPlayer_DragLeave);
			lblPlayer4.DragDrop += new DragEventHandler(lblPlayer_DragDrop);
			lblPlayer4.HelpRequested += new HelpEventHandler(ShowHelp);
			lblPlayer4.MouseDown += new MouseEventHandler(lblPlayer_MouseDown);
			// 
			// ilChannels
			// 
			ilChannels.ColorDepth = ColorDepth.Depth24Bit;
			ilChannels.ImageSize = new Size(101, 86);
			ilChannels.ImageStream = (ImageListStreamer)resources.GetObject("ilChannels.ImageStream");
			ilChannels.TransparentColor = Color.Transparent;
			// 
			// lblPlayer3
			// 
			lblPlayer3.AllowDrop = true;
			lblPlayer3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			appearancePlayer3.BorderColor = Color.Lime;
			appearancePlayer3.FontData.BoldAsString = "True";
			appearancePlayer3.ForeColor = Color.FromArgb(255, 255, 128);
			appearancePlayer3.Image = 1;
			appearancePlayer3.TextHAlign = Infragistics.Win.HAlign.Left;
			appearancePlayer3.TextVAlign = Infragistics.Win.VAlign.Top;
			lblPlayer3.Appearance = appearancePlayer3;
			lblPlayer3.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
			lblPlayer3.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
			lblPlayer3.ImageSize = new Size(101, 86);
			lblPlayer3.Location = new Point(287, 30);
			lblPlayer3.Name = "lblPlayer3";
			lblPlayer3.Padding = new Size(0, 4);
			lblPlayer3.Size = new Size(101, 86);
			lblPlayer3.TabIndex = 13;
			lblPlayer3.Tag = "12";
			lblPlayer3.DragEnter += new DragEventHandler(lblPlayer_DragEnter);
			lblPlayer3.DragLeave += new EventHandler(lblPlayer_DragLeave);
			lblPlayer3.DragDrop += new DragEventHandler(lblPlayer_DragDrop);
			lblPlayer3.HelpRequested += new HelpEventHandler(ShowHelp);
			lblPlayer3.MouseDown += new MouseEventHandler(lblPlayer_MouseDown);
			// 
			// lblPlayer2
			// 
			lblPlayer2.AllowDrop = true;
			lblPlayer2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			appearancePlayer2.BorderColor = Color.Lime;
			appearancePlayer2.FontData.BoldAsString = "True";
			appearancePlayer2.ForeColor = Color.FromArgb(255, 255, 128);
			appearancePlayer2.Image = 1;
			appearancePlayer2.TextHAlign = Infragistics.Win.HAlign.Left;
			appearancePlayer2.TextVAlign = Infragistics.Win.VAlign.Top;
			lblPlayer2.Appearance = appearancePlayer2;
			lblPlayer2.BackColor = Color.White;
			lblPlayer2.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
			lblPlayer2.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
			lblPlayer2.ImageSize = new Size(101, 86);
			lblPlayer2.Location = new Point(163, 30);
			lblPlayer2.Name = "lblPlayer2";
			lblPlayer2.Padding = new Size(0, 4);
			lblPlayer2.Size = new Size(101, 86);
			lblPlayer2.TabIndex = 12;
			lblPlayer2.Tag = "12";
			lblPlayer2.DragEnter += new DragEventHandler(lblPlayer_DragEnter);
			lblPlayer2.DragLeave += new EventHandler(lblPlayer_DragLeave);
			lblPlayer2.DragDrop += new DragEventHandler(lblPlayer_DragDrop);
			lblPlayer2.HelpRequested += new HelpEventHandler(ShowHelp);
			lblPlayer2.MouseDown += new MouseEventHandler(lblPlayer_MouseDown);
			// 
			// lblPlayer1
			// 
			lblPlayer1.AllowDrop = true;
			lblPlayer1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			appearancePlayer1.BorderColor = Color.Lime;
			appearancePlayer1.FontData.BoldAsString = "True";
			appearancePlayer1.ForeColor = Color.FromArgb(255, 255, 128);
			appearancePlayer1.Image = 0;
			appearancePlayer1.TextHAlign = Infragistics.Win.HAlign.Left;
			appearancePlayer1.TextVAlign = Infragistics.Win.VAlign.Top;
			lblPlayer1.Appearance = appearancePlayer1;
			lblPlayer1.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
			lblPlayer1.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
			lblPlayer1.ImageSize = new Size(101, 86);
			lblPlayer1.Location = new Point(39, 30);
			lblPlayer1.Name = "lblPlayer1";
			lblPlayer1.Size = new Size(101, 86);
			lblPlayer1.TabIndex = 3;
			lblPlayer1.Tag = "12";
			lblPlayer1.DragEnter += new DragEventHandler(lblPlayer_DragEnter);
			lblPlayer1.DragLeave += new EventHandler(lblPlayer_DragLeave);
			lblPlayer1.DragDrop += new DragEventHandler(lblPlayer_DragDrop);
			lblPlayer1.HelpRequested += new HelpEventHandler(ShowHelp);
			lblPlayer1.MouseDown += new MouseEventHandler(lblPlayer_MouseDown);
			// 
			// lstAudioDevices
			// 
			lstAudioDevices.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			lstAudioDevices.LargeImageList = ilOstalo;
			lstAudioDevices.Location = new Point(264, 180);
			lstAudioDevices.Name = "lstAudioDevices";
			lstAudioDevices.Size = new Size(300, 112);
			lstAudioDevices.TabIndex = 0;
			lstAudioDevices.Tag = "11";
			lstAudioDevices.ItemDrag += new ItemDragEventHandler(lstAudioDevices_ItemDrag);
			lstAudioDevices.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// pictureBox8
			// 
			pictureBox8.Image = (Image)resources.GetObject("pictureBox8.Image");
			pictureBox8.Location = new Point(8, 12);
			pictureBox8.Name = "pictureBox8";
			pictureBox8.Size = new Size(518, 115);
			pictureBox8.SizeMode = PictureBoxSizeMode.AutoSize;
			pictureBox8.TabIndex = 29;
			pictureBox8.TabStop = false;
			// 
			// ultraTabPageControl1
			// 
			ultraTabPageControl1.Controls.Add(roundedGroupBox4);
			ultraTabPageControl1.Controls.Add(roundedGroupBox2);
			ultraTabPageControl1.Controls.Add(roundedGroupBox1);
			ultraTabPageControl1.Controls.Add(roundedGroupBox3);
			ultraTabPageControl1.Location = new Point(-10000, -10000);
			ultraTabPageControl1.Name = "ultraTabPageControl1";
			ultraTabPageControl1.Size = new Size(592, 320);
			// 
			// roundedGroupBox4
			// 
			roundedGroupBox4.BackColor = Color.White;
			roundedGroupBox4.Controls.Add(cmbPreloadTotalBufferSize);
			roundedGroupBox4.Controls.Add(cmbPreloadFileBufferSize);
			roundedGroupBox4.Controls.Add(numPreloadBuffers);
			roundedGroupBox4.Controls.Add(ultraLabel9);
			roundedGroupBox4.Controls.Add(ultraLabel7);
			roundedGroupBox4.Controls.Add(ultraLabel8);
			roundedGroupBox4.FilletRadius = 8;
			roundedGroupBox4.Location = new Point(8, 92);
			roundedGroupBox4.Name = "roundedGroupBox4";
			roundedGroupBox4.Size = new Size(284, 100);
			roundedGroupBox4.TabIndex = 2;
			roundedGroupBox4.TabStop = false;
			roundedGroupBox4.Text = "Bufferi za preload";
			// 
			// cmbPreloadTotalBufferSize
			// 
			appearancePreloadTotal.TextHAlign = Infragistics.Win.HAlign.Left;
			cmbPreloadTotalBufferSize.Appearance = appearancePreloadTotal;
			cmbPreloadTotalBufferSize.CharacterCasing = CharacterCasing.Normal;
			cmbPreloadTotalBufferSize.Cursor = Cursors.Default;
			cmbPreloadTotalBufferSize.DataMember = "PreloadTotalBufferSize";
			cmbPreloadTotalBufferSize.DataSource = this.dsValues;
			cmbPreloadTotalBufferSize.DisplayLayout.AutoFitColumns = true;
			bandPreloadTotal.AddButtonCaption = "BufferSize";
			bandPreloadTotal.ColHeadersVisible = false;
			colPreloadTotalValue.Header.VisiblePosition = 0;
			colPreloadTotalValue.Hidden = true;
			colPreloadTotalValue.Width = 38;
			colPreloadTotalText.Header.VisiblePosition = 1;
			colPreloadTotalText.Width = 101;
			bandPreloadTotal.Columns.AddRange(new object[] { colPreloadTotalValue, colPreloadTotalText });
			appearancePreloadTotalRow.BorderColor = Color.DarkGray;
			bandPreloadTotal.Override.RowAppearance = appearancePreloadTotalRow;
			cmbPreloadTotalBufferSize.DisplayLayout.BandsSerializer.Add(bandPreloadTotal);
			cmbPreloadTotalBufferSize.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			cmbPreloadTotalBufferSize.DisplayMember = "Text";
			cmbPreloadTotalBufferSize.DropDownStyle = UltraComboStyle.DropDownList;
			cmbPreloadTotalBufferSize.Location = new Point(152, 68);
			cmbPreloadTotalBufferSize.Name = "cmbPreloadTotalBufferSize";
			cmbPreloadTotalBufferSize.Size = new Size(120, 21);
			cmbPreloadTotalBufferSize.TabIndex = 9;
			cmbPreloadTotalBufferSize.Tag = "25";
			cmbPreloadTotalBufferSize.ValueMember = "Value";
			cmbPreloadTotalBufferSize.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// cmbPreloadFileBufferSize
			// 
			appearancePreloadFile.TextHAlign = Infragistics.Win.HAlign.Left;
			cmbPreloadFileBufferSize.Appearance = appearancePreloadFile;
			cmbPreloadFileBufferSize.CharacterCasing = CharacterCasing.Normal;
			cmbPreloadFileBufferSize.Cursor = Cursors.Default;
			cmbPreloadFileBufferSize.DataMember = "PreloadFileBufferSize";
			cmbPreloadFileBufferSize.DataSource = this.dsValues;
			cmbPreloadFileBufferSize.DisplayLayout.AutoFitColumns = true;
			bandPreloadFile.ColHeadersVisible = false;
			colPreloadFileValue.Header.VisiblePosition = 0;
			colPreloadFileValue.Hidden = true;
			colPreloadFileValue.Width = 150;
			colPreloadFileText.Header.VisiblePosition = 1;
			colPreloadFileText.Width = 101;
			bandPreloadFile.Columns.AddRange(new object[] { colPreloadFileValue, colPreloadFileText });
			cmbPreloadFileBufferSize.DisplayLayout.BandsSerializer.Add(bandPreloadFile);
			appearancePreloadFileRow.BorderColor = Color.DarkGray;
			cmbPreloadFileBufferSize.DisplayLayout.Override.RowAppearance = appearancePreloadFileRow;
			cmbPreloadFileBufferSize.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			cmbPreloadFileBufferSize.DisplayMember = "Text";
			cmbPreloadFileBufferSize.DropDownStyle = UltraComboStyle.DropDownList;
			cmbPreloadFileBufferSize.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)238);
			cmbPreloadFileBufferSize.Location = new Point(152, 44);
			cmbPreloadFileBufferSize.Name = "cmbPreloadFileBufferSize";
			cmbPreloadFileBufferSize.Size = new Size(120, 21);
			cmbPreloadFileBufferSize.TabIndex = 8;
			cmbPreloadFileBufferSize.Tag = "24";
			cmbPreloadFileBufferSize.ValueMember = "Value";
			cmbPreloadFileBufferSize.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// numPreloadBuffers
			// 
			appearancePreloadBuffers.BackColor = Color.White;
			appearancePreloadBuffers.TextHAlign = Infragistics.Win.HAlign.Left;
			numPreloadBuffers.Appearance = appearancePreloadBuffers;
			numPreloadBuffers.BackColor = Color.White;
			numPreloadBuffers.Location = new Point(152, 20);
			numPreloadBuffers.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
			numPreloadBuffers.MaskInput = "nn";
			numPreloadBuffers.MaxValue = 10;
			numPreloadBuffers.MinValue = 0;
			numPreloadBuffers.Name = "numPreloadBuffers";
			numPreloadBuffers.PromptChar = ' ';
			numPreloadBuffers.Size = new Size(120, 21);
			numPreloadBuffers.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
			numPreloadBuffers.TabIndex = 0;
			numPreloadBuffers.Tag = "23";
			numPreloadBuffers.Value = 2;
			numPreloadBuffers.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// ultraLabel9
			// 
			appearanceLabel9.TextVAlign = Infragistics.Win.VAlign.Middle;
			ultraLabel9.Appearance = appearanceLabel9;
			ultraLabel9.Location = new Point(8, 68);
			ultraLabel9.Name = "ultraLabel9";
			ultraLabel9.Size = new Size(176, 21);
			ultraLabel9.TabIndex = 5;
			ultraLabel9.Text = "Ukupna veličina buffera";
			// 
			// ultraLabel7
			// 
			appearanceLabel7.TextVAlign = Infragistics.Win.VAlign.Middle;
			ultraLabel7.Appearance = appearanceLabel7;
			ultraLabel7.Location = new Point(8, 44);
			ultraLabel7.Name = "ultraLabel7";
			ultraLabel7.Size = new Size(176, 21);
			ultraLabel7.TabIndex = 3;
			ultraLabel7.Text = "Veličina buffera za datoteke";
			// 
			// ultraLabel8
			// 
			appearanceLabel8.TextVAlign = Infragistics.Win.VAlign.Middle;
			ultraLabel8.Appearance = appearanceLabel8;
			ultraLabel8.Location = new Point(8, 20);
			ultraLabel8.Name = "ultraLabel8";
			ultraLabel8.Size = new Size(176, 21);
			ultraLabel8.TabIndex = 1;
			ultraLabel8.Text = "Broj buffera";
			// 
			// roundedGroupBox2
			// 
			roundedGroupBox2.BackColor = Color.White;
			roundedGroupBox2.Controls.Add(cmbResampleOutFreq);
			roundedGroupBox2.Controls.Add(numResampleFIRLength);
			roundedGroupBox2.Controls.Add(chkResampleActive);
			roundedGroupBox2.Controls.Add(ultraLabel3);
			roundedGroupBox2.Controls.Add(ultraLabel4);
			roundedGroupBox2.FilletRadius = 8;
			roundedGroupBox2.Location = new Point(300, 8);
			roundedGroupBox2.Name = "roundedGroupBox2";
			roundedGroupBox2.Size = new Size(284, 100);
			roundedGroupBox2.TabIndex = 1;
			roundedGroupBox2.TabStop = false;
			roundedGroupBox2.Text = "Resampliranje";
			// 
			// cmbResampleOutFreq
			// 
			appearanceResample.TextHAlign = Infragistics.Win.HAlign.Left;
			cmbResampleOutFreq.Appearance = appearanceResample;
			cmbResampleOutFreq.CharacterCasing = CharacterCasing.Normal;
			cmbResampleOutFreq.Cursor = Cursors.Default;
			cmbResampleOutFreq.DataMember = "ResampleOutFreq";
			cmbResampleOutFreq.DataSource = this.dsValues;
			cmbResampleOutFreq.DisplayLayout.AutoFitColumns = true;
			bandResample.AddButtonCaption = "BufferSize";
			bandResample.ColHeadersVisible = false;
			colResampleValue.Header.VisiblePosition = 0;
			colResampleValue.Hidden = true;
			colResampleValue.Width = 38;
			colResampleText.Header.VisiblePosition = 1;
			colResampleText.Width = 101;
			bandResample.Columns.AddRange(new object[] { colResampleValue, colResampleText });
			appearanceResampleRow.BorderColor = Color.DarkGray;
			bandResample.Override.RowAppearance = appearanceResampleRow;
			cmbResampleOutFreq.DisplayLayout.BandsSerializer.Add(bandResample);
			cmbResampleOutFreq.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			cmbResampleOutFreq.DisplayMember = "Text";
			cmbResampleOutFreq.DropDownStyle = UltraComboStyle.DropDownList;
			cmbResampleOutFreq.Location = new Point(152, 68);
			cmbResampleOutFreq.Name = "cmbResampleOutFreq";
			cmbResampleOutFreq.Size = new Size(120, 21);
			cmbResampleOutFreq.TabIndex = 11;
			cmbResampleOutFreq.Tag = "210";
			cmbResampleOutFreq.ValueMember = "Value";
			cmbResampleOutFreq.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// numResampleFIRLength
			// 
			appearanceFirLength.TextHAlign = Infragistics.Win.HAlign.Left;
			numResampleFIRLength.Appearance = appearanceFirLength;
			numResampleFIRLength.Location = new Point(152, 44);
			numResampleFIRLength.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
			numResampleFIRLength.MaskInput = "nn";
			numResampleFIRLength.MaxValue = 80;
			numResampleFIRLength.MinValue = 20;
			numResampleFIRLength.Name = "numResampleFIRLength";
			numResampleFIRLength.PromptChar = ' ';
			numResampleFIRLength.Size = new Size(120, 21);
			numResampleFIRLength.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
			numResampleFIRLength.TabIndex = 5;
			numResampleFIRLength.Tag = "29";
			numResampleFIRLength.Value = 20;
			numResampleFIRLength.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// chkResampleActive
			// 
			chkResampleActive.CheckAlign = ContentAlignment.MiddleRight;
			chkResampleActive.Location = new Point(8, 20);
			chkResampleActive.Name = "chkResampleActive";
			chkResampleActive.Size = new Size(156, 21);
			chkResampleActive.TabIndex = 9;
			chkResampleActive.Tag = "28";
			chkResampleActive.Text = "Resampliranje aktivno";
			chkResampleActive.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// ultraLabel3
			// 
			appearanceLabel3.TextVAlign = Infragistics.Win.VAlign.Middle;
			ultraLabel3.Appearance = appearanceLabel3;
			ultraLabel3.Location = new Point(8, 68);
			ultraLabel3.Name = "ultraLabel3";
			ultraLabel3.Size = new Size(176, 21);
			ultraLabel3.TabIndex = 7;
			ultraLabel3.Text = "Izlazna frekvencija";
			// 
			// ultraLabel4
			// 
			appearanceLabel4.TextVAlign = Infragistics.Win.VAlign.Middle;
			ultraLabel4.Appearance = appearanceLabel4;
			ultraLabel4.Location = new Point(8, 44);
			ultraLabel4.Name = "ultraLabel4";
			ultraLabel4.Size = new Size(176, 21);
			ultraLabel4.TabIndex = 6;
			ultraLabel4.Text = "Dužina filtera (FIR)";
			// 
			// roundedGroupBox1
			// 
			roundedGroupBox1.BackColor = Color.White;
			roundedGroupBox1.Controls.Add(cmbBufferSize);
			roundedGroupBox1.Controls.Add(numBuffers);
			roundedGroupBox1.Controls.Add(ultraLabel2);
			roundedGroupBox1.Controls.Add(ultraLabel1);
			roundedGroupBox1.FilletRadius = 8;
			roundedGroupBox1.Location = new Point(8, 8);
			roundedGroupBox1.Name = "roundedGroupBox1";
			roundedGroupBox1.Size = new Size(284, 76);
			roundedGroupBox1.TabIndex = 0;
			roundedGroupBox1.TabStop = false;
			roundedGroupBox1.Text = "Bufferi";
			// 
			// cmbBufferSize
			// 
			cmbBufferSize.CharacterCasing = CharacterCasing.Normal;
			cmbBufferSize.Cursor = Cursors.Default;
			cmbBufferSize.DataMember = "BufferSize";
			cmbBufferSize.DataSource = this.dsValues;
			cmbBufferSize.DisplayLayout.AutoFitColumns = true;
			bandBufferSize.ColHeadersVisible = false;
			colBufferSizeValue.Header.VisiblePosition = 0;
			colBufferSizeValue.Hidden = true;
			colBufferSizeValue.Width = 38;
			colBufferSizeText.Header.VisiblePosition = 1;
			colBufferSizeText.Width = 101;
			bandBufferSize.Columns.AddRange(new object[] { colBufferSizeValue, colBufferSizeText });
			appearanceBufferSizeRow.BorderColor = Color.DarkGray;
			bandBufferSize.Override.RowAppearance = appearanceBufferSizeRow;
			cmbBufferSize.DisplayLayout.BandsSerializer.Add(bandBufferSize);
			cmbBufferSize.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			cmbBufferSize.DisplayMember = "Text";
			cmbBufferSize.DropDownStyle = UltraComboStyle.DropDownList;
			cmbBufferSize.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)238);
			cmbBufferSize.Location = new Point(152, 44);
			cmbBufferSize.Name = "cmbBufferSize";
			cmbBufferSize.Size = new Size(120, 21);
			cmbBufferSize.TabIndex = 5;
			cmbBufferSize.Tag = "22";
			cmbBufferSize.ValueMember = "Value";
			cmbBufferSize.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// numBuffers
			// 
			appearanceBuffers.TextHAlign = Infragistics.Win.HAlign.Left;
			numBuffers.Appearance = appearanceBuffers;
			numBuffers.FormatString = "";
			numBuffers.Location = new Point(152, 20);
			numBuffers.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
			numBuffers.MaskInput = "nn";
			numBuffers.MaxValue = 100;
			numBuffers.MinValue = 2;
			numBuffers.Name = "numBuffers";
			numBuffers.PromptChar = ' ';
			numBuffers.Size = new Size(120, 21);
			numBuffers.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
			numBuffers.TabIndex = 0;
			numBuffers.Tag = "21";
			numBuffers.Value = 20;
			numBuffers.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// ultraLabel2
			// 
			appearanceLabel2.TextVAlign = Infragistics.Win.VAlign.Middle;
			ultraLabel2.Appearance = appearanceLabel2;
			ultraLabel2.Location = new Point(8, 44);
			ultraLabel2.Name = "ultraLabel2";
			ultraLabel2.Size = new Size(176, 21);
			ultraLabel2.TabIndex = 3;
			ultraLabel2.Text = "Veličina buffera";
			// 
			// ultraLabel1
			// 
			appearanceLabel1.TextVAlign = Infragistics.Win.VAlign.Middle;
			ultraLabel1.Appearance = appearanceLabel1;
			ultraLabel1.Location = new Point(8, 20);
			ultraLabel1.Name = "ultraLabel1";
			ultraLabel1.Size = new Size(176, 21);
			ultraLabel1.TabIndex = 1;
			ultraLabel1.Text = "Broj buffera";
			// 
			// roundedGroupBox3
			// 
			roundedGroupBox3.BackColor = Color.White;
			roundedGroupBox3.Controls.Add(numDefaultFadeOut);
			roundedGroupBox3.Controls.Add(ultraLabel6);
			roundedGroupBox3.Controls.Add(chkCutListSupport);
			roundedGroupBox3.FilletRadius = 8;
			roundedGroupBox3.Location = new Point(300, 116);
			roundedGroupBox3.Name = "roundedGroupBox3";
			roundedGroupBox3.Size = new Size(284, 76);
			roundedGroupBox3.TabIndex = 1;
			roundedGroupBox3.TabStop = false;
			roundedGroupBox3.Text = "Podrška za napredni način miksanja";
			// 
			// numDefaultFadeOut
			// 
			appearanceFadeOut.TextHAlign = Infragistics.Win.HAlign.Left;
			numDefaultFadeOut.Appearance = appearanceFadeOut;
			numDefaultFadeOut.Location = new Point(152, 44);
			numDefaultFadeOut.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
			numDefaultFadeOut.MaskInput = "nnnnn";
			numDefaultFadeOut.MaxValue = 20000;
			numDefaultFadeOut.MinValue = 0;
			numDefaultFadeOut.Name = "numDefaultFadeOut";
			numDefaultFadeOut.PromptChar = ' ';
			numDefaultFadeOut.Size = new Size(120, 21);
			numDefaultFadeOut.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
			numDefaultFadeOut.TabIndex = 13;
			numDefaultFadeOut.Tag = "27";
			numDefaultFadeOut.Value = 2000;
			numDefaultFadeOut.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// ultraLabel6
			// 
			appearanceLabel6.TextVAlign = Infragistics.Win.VAlign.Middle;
			ultraLabel6.Appearance = appearanceLabel6;
			ultraLabel6.Location = new Point(8, 44);
			ultraLabel6.Name = "ultraLabel6";
			ultraLabel6.Size = new Size(176, 21);
			ultraLabel6.TabIndex = 14;
			ultraLabel6.Text = "Predefinirani FadeOut";
			// 
			// chkCutListSupport
			// 
			chkCutListSupport.CheckAlign = ContentAlignment.MiddleRight;
			chkCutListSupport.Location = new Point(8, 20);
			chkCutListSupport.Name = "chkCutListSupport";
			chkCutListSupport.Size = new Size(156, 20);
			chkCutListSupport.TabIndex = 12;
			chkCutListSupport.Tag = "26";
			chkCutListSupport.Text = "Uključeno";
			chkCutListSupport.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// ultraTabPageControl2
			// 
			ultraTabPageControl2.Controls.Add(roundedGroupBox7);
			ultraTabPageControl2.Location = new Point(-10000, -10000);
			ultraTabPageControl2.Name = "ultraTabPageControl2";
			ultraTabPageControl2.Size = new Size(592, 320);
			// 
			// roundedGroupBox7
			// 
			roundedGroupBox7.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			roundedGroupBox7.BackColor = Color.White;
			roundedGroupBox7.Controls.Add(txtBelveTroDB);
			roundedGroupBox7.Controls.Add(txtPlayListDIr);
			roundedGroupBox7.Controls.Add(ultraLabel21);
			roundedGroupBox7.Controls.Add(ultraLabel16);
			roundedGroupBox7.FilletRadius = 8;
			roundedGroupBox7.Location = new Point(8, 8);
			roundedGroupBox7.Name = "roundedGroupBox7";
			roundedGroupBox7.Size = new Size(576, 72);
			roundedGroupBox7.TabIndex = 2;
			roundedGroupBox7.TabStop = false;
			roundedGroupBox7.Text = "Lokacije";
			// 
			// txtBelveTroDB
			// 
			txtBelveTroDB.ButtonsRight.Add(buttonBelveTroDB);
			txtBelveTroDB.Location = new Point(96, 16);
			txtBelveTroDB.Name = "txtBelveTroDB";
			txtBelveTroDB.Size = new Size(464, 21);
			txtBelveTroDB.TabIndex = 14;
			txtBelveTroDB.Tag = "34";
			txtBelveTroDB.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(FileBrowser_EditorButtonClick);
			txtBelveTroDB.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// txtPlayListDIr
			// 
			appearancePlayListDir.BackColor = Color.White;
			txtPlayListDIr.Appearance = appearancePlayListDir;
			txtPlayListDIr.BackColor = Color.White;
			txtPlayListDIr.ButtonsRight.Add(buttonPlayListDir);
			txtPlayListDIr.Location = new Point(96, 40);
			txtPlayListDIr.Name = "txtPlayListDIr";
			txtPlayListDIr.Size = new Size(464, 21);
			txtPlayListDIr.TabIndex = 13;
			txtPlayListDIr.Tag = "35";
			txtPlayListDIr.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(FolderBrowser_EditorButtonClick);
			txtPlayListDIr.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// ultraLabel21
			// 
			appearanceLabel21.TextVAlign = Infragistics.Win.VAlign.Middle;
			ultraLabel21.Appearance = appearanceLabel21;
			ultraLabel21.Location = new Point(4, 40);
			ultraLabel21.Name = "ultraLabel21";
			ultraLabel21.Size = new Size(104, 21);
			ultraLabel21.TabIndex = 6;
			ultraLabel21.Text = "PlayList direktorij";
			// 
			// ultraLabel16
			// 
			appearanceLabel16.TextVAlign = Infragistics.Win.VAlign.Middle;
			ultraLabel16.Appearance = appearanceLabel16;
			ultraLabel16.Location = new Point(4, 16);
			ultraLabel16.Name = "ultraLabel16";
			ultraLabel16.Size = new Size(104, 21);
			ultraLabel16.TabIndex = 5;
			ultraLabel16.Text = "BelveTro baza";
			// 
			// ultraTabPageControl7
			// 
			ultraTabPageControl7.Controls.Add(roundedGroupBox6);
			ultraTabPageControl7.Location = new Point(-10000, -10000);
			ultraTabPageControl7.Name = "ultraTabPageControl7";
			ultraTabPageControl7.Size = new Size(592, 320);
			// 
			// roundedGroupBox6
			// 
			roundedGroupBox6.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			roundedGroupBox6.BackColor = Color.White;
			roundedGroupBox6.Controls.Add(btnAdd);
			roundedGroupBox6.Controls.Add(btnRemove);
			roundedGroupBox6.Controls.Add(grdParovi);
			roundedGroupBox6.Controls.Add(txtReplaceInDB);
			roundedGroupBox6.Controls.Add(txtReplaceWith);
			roundedGroupBox6.Controls.Add(ultraLabel30);
			roundedGroupBox6.Controls.Add(ultraLabel29);
			roundedGroupBox6.FilletRadius = 8;
			roundedGroupBox6.Location = new Point(8, 8);
			roundedGroupBox6.Name = "roundedGroupBox6";
			roundedGroupBox6.Size = new Size(576, 304);
			roundedGroupBox6.TabIndex = 2;
			roundedGroupBox6.TabStop = false;
			roundedGroupBox6.Text = "Zamjena direktorija";
			// 
			// btnAdd
			// 
			btnAdd.Location = new Point(488, 36);
			btnAdd.Name = "btnAdd";
			btnAdd.TabIndex = 24;
			btnAdd.Tag = "43";
			btnAdd.Text = "Dodaj";
			btnAdd.Click += new EventHandler(btnAdd_Click);
			btnAdd.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// btnRemove
			// 
			btnRemove.Location = new Point(488, 72);
			btnRemove.Name = "btnRemove";
			btnRemove.TabIndex = 25;
			btnRemove.Tag = "44";
			btnRemove.Text = "Obriši";
			btnRemove.Click += new EventHandler(btnRemove_Click);
			btnRemove.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// grdParovi
			// 
			grdParovi.Cursor = Cursors.Default;
			grdParovi.DataMember = "ReplaceDirPairs";
			grdParovi.DataSource = this.dsSettings;
			appearanceParovi.BackColor = Color.White;
			appearanceParovi.BorderColor = Color.DarkGray;
			grdParovi.DisplayLayout.Appearance = appearanceParovi;
			grdParovi.DisplayLayout.AutoFitColumns = true;
			bandReplaceDirPairs.AddButtonCaption = "RadioPlaylist";
			colOriginalDir.Header.Caption = "Direktorij u bazi...";
			colOriginalDir.Header.VisiblePosition = 0;
			colReplacementDir.Header.Caption = "...zamijeni sa";
			colReplacementDir.Header.VisiblePosition = 1;
			bandReplaceDirPairs.Columns.AddRange(new object[] { colOriginalDir, colReplacementDir });
			bandReplaceDirPairs.Override.CellClickAction = CellClickAction.RowSelect;
			bandReplaceDirPairs.UseRowLayout = true;
			grdParovi.DisplayLayout.BandsSerializer.Add(bandReplaceDirPairs);
			grdParovi.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
			grdParovi.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
			grdParovi.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			grdParovi.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			grdParovi.Font = new Font("Tahoma", 8.25f);
			grdParovi.Location = new Point(8, 104);
			grdParovi.Name = "grdParovi";
			grdParovi.Size = new Size(556, 188);
			grdParovi.TabIndex = 23;
			grdParovi.Tag = "45";
			grdParovi.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// dsSettings
			// 
			this.dsSettings.DataSetName = "dsSettings";
			this.dsSettings.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// txtReplaceInDB
			// 
			appearanceReplaceInDB.BackColor = Color.White;
			txtReplaceInDB.Appearance = appearanceReplaceInDB;
			txtReplaceInDB.BackColor = Color.White;
			txtReplaceInDB.ButtonsRight.Add(buttonReplaceInDB);
			txtReplaceInDB.Location = new Point(8, 36);
			txtReplaceInDB.Name = "txtReplaceInDB";
			txtReplaceInDB.Size = new Size(468, 21);
			txtReplaceInDB.TabIndex = HH_HELP_CONTEXT;
			txtReplaceInDB.Tag = "41";
			txtReplaceInDB.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(FolderBrowser_EditorButtonClick);
			txtReplaceInDB.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// txtReplaceWith
			// 
			appearanceReplaceWith.BackColor = Color.White;
			txtReplaceWith.Appearance = appearanceReplaceWith;
			txtReplaceWith.BackColor = Color.White;
			txtReplaceWith.ButtonsRight.Add(buttonReplaceWith);
			txtReplaceWith.Location = new Point(8, 76);
			txtReplaceWith.Name = "txtReplaceWith";
			txtReplaceWith.Size = new Size(468, 21);
			txtReplaceWith.TabIndex = 14;
			txtReplaceWith.Tag = "42";
			txtReplaceWith.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(FolderBrowser_EditorButtonClick);
			txtReplaceWith.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// ultraLabel30
			// 
			appearanceLabel30.TextVAlign = Infragistics.Win.VAlign.Middle;
			ultraLabel30.Appearance = appearanceLabel30;
			ultraLabel30.Location = new Point(8, 56);
			ultraLabel30.Name = "ultraLabel30";
			ultraLabel30.Size = new Size(96, 21);
			ultraLabel30.TabIndex = 17;
			ultraLabel30.Text = "...zamjeni sa";
			// 
			// ultraLabel29
			// 
			appearanceLabel29.TextVAlign = Infragistics.Win.VAlign.Middle;
			ultraLabel29.Appearance = appearanceLabel29;
			ultraLabel29.Location = new Point(8, 16);
			ultraLabel29.Name = "ultraLabel29";
			ultraLabel29.Size = new Size(96, 21);
			ultraLabel29.TabIndex = 16;
			ultraLabel29.Text = "U bazi...";
			// 
			// ultraTabPageControl3
			// 
			ultraTabPageControl3.Controls.Add(roundedGroupBox8);
			ultraTabPageControl3.Location = new Point(-10000, -10000);
			ultraTabPageControl3.Name = "ultraTabPageControl3";
			ultraTabPageControl3.Size = new Size(592, 320);
			// 
			// roundedGroupBox8
			// 
			roundedGroupBox8.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			roundedGroupBox8.BackColor = Color.White;
			roundedGroupBox8.Controls.Add(lblButton0);
			roundedGroupBox8.Controls.Add(lblButton1);
			roundedGroupBox8.Controls.Add(cmbButtonPic);
			roundedGroupBox8.Controls.Add(cmbButtonCategory);
			roundedGroupBox8.Controls.Add(cmbButtonType);
			roundedGroupBox8.Controls.Add(txtButtonDir);
			roundedGroupBox8.Controls.Add(ultraLabel10);
			roundedGroupBox8.Controls.Add(txtStartButtonDir);
			roundedGroupBox8.Controls.Add(lblButton5);
			roundedGroupBox8.Controls.Add(lblButton4);
			roundedGroupBox8.Controls.Add(lblButton3);
			roundedGroupBox8.Controls.Add(lblButton2);
			roundedGroupBox8.Controls.Add(ultraLabel18);
			roundedGroupBox8.Controls.Add(ultraLabel19);
			roundedGroupBox8.Controls.Add(ultraLabel22);
			roundedGroupBox8.Controls.Add(ultraLabel20);
			roundedGroupBox8.Controls.Add(pictureBox1);
			roundedGroupBox8.FilletRadius = 8;
			roundedGroupBox8.Location = new Point(8, 8);
			roundedGroupBox8.Name = "roundedGroupBox8";
			roundedGroupBox8.Size = new Size(576, 302);
			roundedGroupBox8.TabIndex = 21;
			roundedGroupBox8.TabStop = false;
			// 
			// lblButton0
			// 
			lblButton0.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			appearanceButton0.BorderColor = Color.Lime;
			appearanceButton0.Image = 0;
			lblButton0.Appearance = appearanceButton0;
			lblButton0.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.Solid;
			lblButton0.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
			lblButton0.ImageList = ilGumbi;
			lblButton0.ImageSize = new Size(88, 84);
			lblButton0.Location = new Point(14, 28);
			lblButton0.Name = "lblButton0";
			lblButton0.Size = new Size(88, 84);
			lblButton0.TabIndex = 22;
			lblButton0.Tag = "51";
			lblButton0.Click += new EventHandler(lblButton_Click);
			lblButton0.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// ilGumbi
			// 
			ilGumbi.ColorDepth = ColorDepth.Depth24Bit;
			ilGumbi.ImageSize = new Size(88, 84);
			ilGumbi.ImageStream = (ImageListStreamer)resources.GetObject("ilGumbi.ImageStream");
			ilGumbi.TransparentColor = Color.Transparent;
			// 
			// lblButton1
			// 
			lblButton1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			appearanceButton1.BorderColor = Color.Lime;
			appearanceButton1.Image = 0;
			lblButton1.Appearance = appearanceButton1;
			lblButton1.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
			lblButton1.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
			lblButton1.ImageList = ilGumbi;
			lblButton1.ImageSize = new Size(88, 84);
			lblButton1.Location = new Point(106, 28);
			lblButton1.Name = "lblButton1";
			lblButton1.Size = new Size(88, 84);
			lblButton1.TabIndex = 23;
			lblButton1.Tag = "51";
			lblButton1.Click += new EventHandler(lblButton_Click);
			lblButton1.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// cmbButtonPic
			// 
			appearanceButtonPic.TextHAlign = Infragistics.Win.HAlign.Left;
			cmbButtonPic.Appearance = appearanceButtonPic;
			cmbButtonPic.CharacterCasing = CharacterCasing.Normal;
			cmbButtonPic.Cursor = Cursors.Default;
			cmbButtonPic.DataMember = "ButtonPic";
			cmbButtonPic.DataSource = this.dsValues;
			cmbButtonPic.DisplayLayout.AutoFitColumns = true;
			bandButtonPic.AddButtonCaption = "BufferSize";
			bandButtonPic.ColHeadersVisible = false;
			colButtonPicValue.Header.VisiblePosition = 0;
			colButtonPicValue.Hidden = true;
			colButtonPicValue.Width = 38;
			colButtonPicText.Header.VisiblePosition = 1;
			colButtonPicText.Width = 181;
			bandButtonPic.Columns.AddRange(new object[] { colButtonPicValue, colButtonPicText });
			appearanceButtonPicRow.BorderColor = Color.DarkGray;
			bandButtonPic.Override.RowAppearance = appearanceButtonPicRow;
			cmbButtonPic.DisplayLayout.BandsSerializer.Add(bandButtonPic);
			cmbButtonPic.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			cmbButtonPic.DisplayMember = "Text";
			cmbButtonPic.DropDownStyle = UltraComboStyle.DropDownList;
			cmbButtonPic.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)238);
			cmbButtonPic.Location = new Point(304, 60);
			cmbButtonPic.Name = "cmbButtonPic";
			cmbButtonPic.Size = new Size(200, 21);
			cmbButtonPic.TabIndex = 34;
			cmbButtonPic.Tag = "54";
			cmbButtonPic.ValueMember = "Value";
			cmbButtonPic.HelpRequested += new HelpEventHandler(ShowHelp);
			cmbButtonPic.ValueChanged += new EventHandler(cmbButtonPic_ValueChanged);
			// 
			// cmbButtonCategory
			// 
			appearanceButtonCategory.TextHAlign = Infragistics.Win.HAlign.Left;
			cmbButtonCategory.Appearance = appearanceButtonCategory;
			cmbButtonCategory.CharacterCasing = CharacterCasing.Normal;
			cmbButtonCategory.Cursor = Cursors.Default;
			cmbButtonCategory.DataMember = "ButtonCategory";
			cmbButtonCategory.DataSource = this.dsValues;
			cmbButtonCategory.DisplayLayout.AutoFitColumns = true;
			bandButtonCategory.AddButtonCaption = "BufferSize";
			bandButtonCategory.ColHeadersVisible = false;
			colButtonCategoryValue.Header.VisiblePosition = 0;
			colButtonCategoryValue.Hidden = true;
			colButtonCategoryValue.Width = 38;
			colButtonCategoryText.Header.VisiblePosition = 1;
			colButtonCategoryText.Width = 105;
			bandButtonCategory.Columns.AddRange(new object[] { colButtonCategoryValue, colButtonCategoryText });
			appearanceButtonCategoryRow.BorderColor = Color.DarkGray;
			bandButtonCategory.Override.RowAppearance = appearanceButtonCategoryRow;
			cmbButtonCategory.DisplayLayout.BandsSerializer.Add(bandButtonCategory);
			cmbButtonCategory.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			cmbButtonCategory.DisplayMember = "Text";
			cmbButtonCategory.DropDownStyle = UltraComboStyle.DropDownList;
			cmbButtonCategory.Location = new Point(304, 36);
			cmbButtonCategory.Name = "cmbButtonCategory";
			cmbButtonCategory.Size = new Size(124, 21);
			cmbButtonCategory.TabIndex = 32;
			cmbButtonCategory.Tag = "53";
			cmbButtonCategory.ValueMember = "Value";
			cmbButtonCategory.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// cmbButtonType
			// 
			appearanceButtonType.TextHAlign = Infragistics.Win.HAlign.Left;
			cmbButtonType.Appearance = appearanceButtonType;
			cmbButtonType.CharacterCasing = CharacterCasing.Normal;
			cmbButtonType.Cursor = Cursors.Default;
			cmbButtonType.DataMember = "ButtonType";
			cmbButtonType.DataSource = this.dsValues;
			cmbButtonType.DisplayLayout.AutoFitColumns = true;
			bandButtonType.AddButtonCaption = "BufferSize";
			bandButtonType.ColHeadersVisible = false;
			colButtonTypeValue.Header.VisiblePosition = 0;
			colButtonTypeValue.Hidden = true;
			colButtonTypeValue.Width = 38;
			colButtonTypeText.Header.VisiblePosition = 1;
			colButtonTypeText.Width = 105;
			bandButtonType.Columns.AddRange(new object[] { colButtonTypeValue, colButtonTypeText });
			appearanceButtonTypeRow.BorderColor = Color.DarkGray;
			bandButtonType.Override.RowAppearance = appearanceButtonTypeRow;
			cmbButtonType.DisplayLayout.BandsSerializer.Add(bandButtonType);
			cmbButtonType.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			cmbButtonType.DisplayMember = "Text";
			cmbButtonType.DropDownStyle = UltraComboStyle.DropDownList;
			cmbButtonType.Location = new Point(304, 12);
			cmbButtonType.Name = "cmbButtonType";
			cmbButtonType.Size = new Size(124, 21);
			cmbButtonType.TabIndex = 31;
			cmbButtonType.Tag = "52";
			cmbButtonType.ValueMember = "Value";
			cmbButtonType.HelpRequested += new HelpEventHandler(ShowHelp);
			cmbButtonType.ValueChanged += new EventHandler(cmbButtonType_ValueChanged);
			// 
			// txtButtonDir
			// 
			appearanceButtonDir.BackColor = Color.White;
			txtButtonDir.Appearance = appearanceButtonDir;
			txtButtonDir.BackColor = Color.White;
			txtButtonDir.ButtonsRight.Add(buttonButtonDir);
			txtButtonDir.Location = new Point(304, 108);
			txtButtonDir.Name = "txtButtonDir";
			txtButtonDir.Size = new Size(260, 21);
			txtButtonDir.TabIndex = 29;
			txtButtonDir.Tag = "56";
			txtButtonDir.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(FolderBrowser_EditorButtonClick);
			txtButtonDir.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// ultraLabel10
			// 
			appearanceLabel10.TextVAlign = Infragistics.Win.VAlign.Middle;
			ultraLabel10.Appearance = appearanceLabel10;
			ultraLabel10.Location = new Point(212, 108);
			ultraLabel10.Name = "ultraLabel10";
			ultraLabel10.Size = new Size(88, 21);
			ultraLabel10.TabIndex = 30;
			ultraLabel10.Text = "Direktorij";
			// 
			// txtStartButtonDir
			// 
			appearanceStartButtonDir.BackColor = Color.White;
			txtStartButtonDir.Appearance = appearanceStartButtonDir;
			txtStartButtonDir.BackColor = Color.White;
			txtStartButtonDir.ButtonsRight.Add(buttonStartButtonDir);
			txtStartButtonDir.Location = new Point(304, 84);
			txtStartButtonDir.Name = "txtStartButtonDir";
			txtStartButtonDir.Size = new Size(260, 21);
			txtStartButtonDir.TabIndex = 16;
			txtStartButtonDir.Tag = "55";
			txtStartButtonDir.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(FolderBrowser_EditorButtonClick);
			txtStartButtonDir.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// lblButton5
			// 
			lblButton5.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			appearanceButton5.BorderColor = Color.Lime;
			appearanceButton5.Image = 0;
			lblButton5.Appearance = appearanceButton5;
			lblButton5.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
			lblButton5.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
			lblButton5.ImageList = ilGumbi;
			lblButton5.ImageSize = new Size(88, 84);
			lblButton5.Location = new Point(106, 204);
			lblButton5.Name = "lblButton5";
			lblButton5.Size = new Size(88, 84);
			lblButton5.TabIndex = 27;
			lblButton5.Tag = "51";
			lblButton5.Click += new EventHandler(lblButton_Click);
			lblButton5.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// lblButton4
			// 
			lblButton4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			appearanceButton4.BorderColor = Color.Lime;
			appearanceButton4.Image = 0;
			lblButton4.Appearance = appearanceButton4;
			lblButton4.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
			lblButton4.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
			lblButton4.ImageList = ilGumbi;
			lblButton4.ImageSize = new Size(88, 84);
			lblButton4.Location = new Point(14, 204);
			lblButton4.Name = "lblButton4";
			lblButton4.Size = new Size(88, 84);
			lblButton4.TabIndex = 26;
			lblButton4.Tag = "51";
			lblButton4.Click += new EventHandler(lblButton_Click);
			lblButton4.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// lblButton3
			// 
			lblButton3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			appearanceButton3.BorderColor = Color.Lime;
			appearanceButton3.Image = 0;
			lblButton3.Appearance = appearanceButton3;
			lblButton3.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
			lblButton3.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
			lblButton3.ImageList = ilGumbi;
			lblButton3.ImageSize = new Size(88, 84);
			lblButton3.Location = new Point(106, 116);
			lblButton3.Name = "lblButton3";
			lblButton3.Size = new Size(88, 84);
			lblButton3.TabIndex = 25;
			lblButton3.Tag = "51";
			lblButton3.Click += new EventHandler(lblButton_Click);
			lblButton3.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// lblButton2
			// 
			lblButton2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			appearanceButton2.BorderColor = Color.Lime;
			appearanceButton2.Image = 0;
			lblButton2.Appearance = appearanceButton2;
			lblButton2.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
			lblButton2.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
			lblButton2.ImageList = ilGumbi;
			lblButton2.ImageSize = new Size(88, 84);
			lblButton2.Location = new Point(14, 116);
			lblButton2.Name = "lblButton2";
			lblButton2.Size = new Size(88, 84);
			lblButton2.TabIndex = 24;
			lblButton2.Tag = "51";
			lblButton2.Click += new EventHandler(lblButton_Click);
			lblButton2.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// ultraLabel18
			// 
			appearanceLabel18.TextVAlign = Infragistics.Win.VAlign.Middle;
			ultraLabel18.Appearance = appearanceLabel18;
			ultraLabel18.Location = new Point(212, 36);
			ultraLabel18.Name = "ultraLabel18";
			ultraLabel18.Size = new Size(88, 21);
			ultraLabel18.TabIndex = 17;
			ultraLabel18.Text = "Kategorija";
			// 
			// ultraLabel19
			// 
			appearanceLabel19.TextVAlign = Infragistics.Win.VAlign.Middle;
			ultraLabel19.Appearance = appearanceLabel19;
			ultraLabel19.Location = new Point(212, 12);
			ultraLabel19.Name = "ultraLabel19";
			ultraLabel19.Size = new Size(88, 21);
			ultraLabel19.TabIndex = 18;
			ultraLabel19.Text = "Vrsta";
			// 
			// ultraLabel22
			// 
			appearanceLabel22.TextVAlign = Infragistics.Win.VAlign.Middle;
			ultraLabel22.Appearance = appearanceLabel22;
			ultraLabel22.Location = new Point(212, 60);
			ultraLabel22.Name = "ultraLabel22";
			ultraLabel22.Size = new Size(88, 21);
			ultraLabel22.TabIndex = 20;
			ultraLabel22.Text = "Sličica";
			// 
			// ultraLabel20
			// 
			appearanceLabel20.TextVAlign = Infragistics.Win.VAlign.Middle;
			ultraLabel20.Appearance = appearanceLabel20;
			ultraLabel20.Location = new Point(212, 84);
			ultraLabel20.Name = "ultraLabel20";
			ultraLabel20.Size = new Size(88, 21);
			ultraLabel20.TabIndex = 19;
			ultraLabel20.Text = "Početni direktorij";
			// 
			// pictureBox1
			// 
			pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
			pictureBox1.Location = new Point(8, 12);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new Size(191, 281);
			pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
			pictureBox1.TabIndex = 28;
			pictureBox1.TabStop = false;
			// 
			// ultraTabPageControl5
			// 
			ultraTabPageControl5.Controls.Add(roundedGroupBox9);
			ultraTabPageControl5.Location = new Point(-10000, -10000);
			ultraTabPageControl5.Name = "ultraTabPageControl5";
			ultraTabPageControl5.Size = new Size(592, 320);
			// 
			// roundedGroupBox9
			// 
			roundedGroupBox9.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			roundedGroupBox9.BackColor = Color.White;
			roundedGroupBox9.Controls.Add(picColor3);
			roundedGroupBox9.Controls.Add(categoryColor3);
			roundedGroupBox9.Controls.Add(picColor4);
			roundedGroupBox9.Controls.Add(categoryColor4);
			roundedGroupBox9.Controls.Add(picColor2);
			roundedGroupBox9.Controls.Add(categoryColor2);
			roundedGroupBox9.Controls.Add(picColor1);
			roundedGroupBox9.Controls.Add(picColor0);
			roundedGroupBox9.Controls.Add(categoryColor1);
			roundedGroupBox9.Controls.Add(categoryColor0);
			roundedGroupBox9.Controls.Add(lstKategorije);
			roundedGroupBox9.Controls.Add(cmbColorDefault);
			roundedGroupBox9.Controls.Add(ultraLabel28);
			roundedGroupBox9.Controls.Add(ultraLabel11);
			roundedGroupBox9.FilletRadius = 8;
			roundedGroupBox9.Location = new Point(8, 8);
			roundedGroupBox9.Name = "roundedGroupBox9";
			roundedGroupBox9.Size = new Size(576, 302);
			roundedGroupBox9.TabIndex = 30;
			roundedGroupBox9.TabStop = false;
			// 
			// picColor3
			// 
			picColor3.Image = (Image)resources.GetObject("picColor3.Image");
			picColor3.Location = new Point(292, 160);
			picColor3.Name = "picColor3";
			picColor3.Size = new Size(29, 21);
			picColor3.SizeMode = PictureBoxSizeMode.AutoSize;
			picColor3.TabIndex = 48;
			picColor3.TabStop = false;
			// 
			// categoryColor3
			// 
			categoryColor3.Item = "";
			categoryColor3.Items = "";
			categoryColor3.Location = new Point(288, 180);
			categoryColor3.Name = "categoryColor3";
			categoryColor3.Size = new Size(140, 116);
			categoryColor3.TabIndex = 61;
			categoryColor3.OnItemsChanged += new BelveTro.UI.CategoryColor.ItemsChanged(categoryColor_OnItemsChanged);
			// 
			// picColor4
			// 
			picColor4.Image = (Image)resources.GetObject("picColor4.Image");
			picColor4.Location = new Point(432, 16);
			picColor4.Name = "picColor4";
			picColor4.Size = new Size(29, 21);
			picColor4.SizeMode = PictureBoxSizeMode.AutoSize;
			picColor4.TabIndex = 49;
			picColor4.TabStop = false;
			// 
			// categoryColor4
			// 
			categoryColor4.Item = "";
			categoryColor4.Items = "";
			categoryColor4.Location = new Point(428, 36);
			categoryColor4.Name = "categoryColor4";
			categoryColor4.Size = new Size(140, 116);
			categoryColor4.TabIndex = 60;
			categoryColor4.OnItemsChanged += new BelveTro.UI.CategoryColor.ItemsChanged(categoryColor_OnItemsChanged);
			// 
			// picColor2
			// 
			picColor2.Image = (Image)resources.GetObject("picColor2.Image");
			picColor2.Location = new Point(292, 16);
			picColor2.Name = "picColor2";
			picColor2.Size = new Size(29, 21);
			picColor2.SizeMode = PictureBoxSizeMode.AutoSize;
			picColor2.TabIndex = 47;
			picColor2.TabStop = false;
			// 
			// categoryColor2
			// 
			categoryColor2.Item = "";
			categoryColor2.Items = "";
			categoryColor2.Location = new Point(288, 36);
			categoryColor2.Name = "categoryColor2";
			categoryColor2.Size = new Size(140, 116);
			categoryColor2.TabIndex = 59;
			categoryColor2.OnItemsChanged += new BelveTro.UI.CategoryColor.ItemsChanged(categoryColor_OnItemsChanged);
			// 
			// picColor1
			// 
			picColor1.Image = (Image)resources.GetObject("picColor1.Image");
			picColor1.Location = new Point(152, 160);
			picColor1.Name = "picColor1";
			picColor1.Size = new Size(29, 21);
			picColor1.SizeMode = PictureBoxSizeMode.AutoSize;
			picColor1.TabIndex = 46;
			picColor1.TabStop = false;
			// 
			// picColor0
			// 
			picColor0.Image = (Image)resources.GetObject("picColor0.Image");
			picColor0.Location = new Point(152, 16);
			picColor0.Name = "picColor0";
			picColor0.Size = new Size(29, 21);
			picColor0.SizeMode = PictureBoxSizeMode.AutoSize;
			picColor0.TabIndex = 45;
			picColor0.TabStop = false;
			// 
			// categoryColor1
			// 
			categoryColor1.Item = "";
			categoryColor1.Items = "";
			categoryColor1.Location = new Point(148, 180);
			categoryColor1.Name = "categoryColor1";
			categoryColor1.Size = new Size(140, 116);
			categoryColor1.TabIndex = 58;
			categoryColor1.OnItemsChanged += new BelveTro.UI.CategoryColor.ItemsChanged(categoryColor_OnItemsChanged);
			// 
			// categoryColor0
			// 
			categoryColor0.Item = "";
			categoryColor0.Items = "";
			categoryColor0.Location = new Point(148, 36);
			categoryColor0.Name = "categoryColor0";
			categoryColor0.Size = new Size(140, 116);
			categoryColor0.TabIndex = 57;
			categoryColor0.OnItemsChanged += new BelveTro.UI.CategoryColor.ItemsChanged(categoryColor_OnItemsChanged);
			// 
			// lstKategorije
			// 
			lstKategorije.AllowDrop = true;
			lstKategorije.Location = new Point(12, 40);
			lstKategorije.Name = "lstKategorije";
			lstKategorije.Size = new Size(132, 251);
			lstKategorije.TabIndex = 50;
			lstKategorije.SelectedIndexChanged += new EventHandler(lstKategorije_SelectedIndexChanged);
			// 
			// cmbColorDefault
			// 
			appearanceColorDefault.TextHAlign = Infragistics.Win.HAlign.Left;
			cmbColorDefault.Appearance = appearanceColorDefault;
			cmbColorDefault.CharacterCasing = CharacterCasing.Normal;
			cmbColorDefault.Cursor = Cursors.Default;
			cmbColorDefault.DataMember = "Colors";
			cmbColorDefault.DataSource = this.dsValues;
			cmbColorDefault.DisplayLayout.AutoFitColumns = true;
			bandColors.AddButtonCaption = "BufferSize";
			bandColors.ColHeadersVisible = false;
			colColorsValue.Header.VisiblePosition = 0;
			colColorsValue.Hidden = true;
			colColorsValue.Width = 38;
			colColorsText.Header.VisiblePosition = 1;
			colColorsText.Width = 113;
			bandColors.Columns.AddRange(new object[] { colColorsValue, colColorsText });
			appearanceColorsRow.BorderColor = Color.DarkGray;
			bandColors.Override.RowAppearance = appearanceColorsRow;
			cmbColorDefault.DisplayLayout.BandsSerializer.Add(bandColors);
			cmbColorDefault.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			cmbColorDefault.DisplayMember = "Text";
			cmbColorDefault.DropDownStyle = UltraComboStyle.DropDownList;
			cmbColorDefault.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)238);
			cmbColorDefault.Location = new Point(432, 184);
			cmbColorDefault.Name = "cmbColorDefault";
			cmbColorDefault.Size = new Size(132, 21);
			cmbColorDefault.TabIndex = 32;
			cmbColorDefault.Tag = "61";
			cmbColorDefault.ValueMember = "Value";
			cmbColorDefault.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// ultraLabel28
			// 
			appearanceLabel28.TextVAlign = Infragistics.Win.VAlign.Middle;
			ultraLabel28.Appearance = appearanceLabel28;
			ultraLabel28.Location = new Point(432, 164);
			ultraLabel28.Name = "ultraLabel28";
			ultraLabel28.Size = new Size(116, 21);
			ultraLabel28.TabIndex = 29;
			ultraLabel28.Text = "Predefinirana boja";
			// 
			// ultraLabel11
			// 
			appearanceLabel11.TextVAlign = Infragistics.Win.VAlign.Middle;
			ultraLabel11.Appearance = appearanceLabel11;
			ultraLabel11.Location = new Point(12, 20);
			ultraLabel11.Name = "ultraLabel11";
			ultraLabel11.Size = new Size(104, 21);
			ultraLabel11.TabIndex = 56;
			ultraLabel11.Text = "Kategorije";
			// 
			// ultraTabPageControl4
			// 
			ultraTabPageControl4.Controls.Add(roundedGroupBox10);
			ultraTabPageControl4.Location = new Point(-10000, -10000);
			ultraTabPageControl4.Name = "ultraTabPageControl4";
			ultraTabPageControl4.Size = new Size(592, 320);
			// 
			// roundedGroupBox10
			// 
			roundedGroupBox10.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			roundedGroupBox10.BackColor = Color.White;
			roundedGroupBox10.Controls.Add(roundedGroupBox15);
			roundedGroupBox10.Controls.Add(roundedGroupBox14);
			roundedGroupBox10.Controls.Add(roundedGroupBox12);
			roundedGroupBox10.Controls.Add(roundedGroupBox13);
			roundedGroupBox10.FilletRadius = 8;
			roundedGroupBox10.Location = new Point(8, 8);
			roundedGroupBox10.Name = "roundedGroupBox10";
			roundedGroupBox10.Size = new Size(576, 302);
			roundedGroupBox10.TabIndex = 19;
			roundedGroupBox10.TabStop = false;
			// 
			// roundedGroupBox15
			// 
			roundedGroupBox15.BackColor = Color.White;
			roundedGroupBox15.Controls.Add(txtFileScanLimit);
			roundedGroupBox15.Controls.Add(chSameChannelPlay);
			roundedGroupBox15.Controls.Add(label2);
			roundedGroupBox15.Controls.Add(label1);
			roundedGroupBox15.Controls.Add(chCtrlClickEndChannel);
			roundedGroupBox15.FilletRadius = 8;
			roundedGroupBox15.Location = new Point(16, 172);
			roundedGroupBox15.Name = "roundedGroupBox15";
			roundedGroupBox15.Size = new Size(232, 120);
			roundedGroupBox15.TabIndex = 24;
			roundedGroupBox15.TabStop = false;
			roundedGroupBox15.Text = "FireExplorer";
			// 
			// txtFileScanLimit
			// 
			txtFileScanLimit.Location = new Point(128, 20);
			txtFileScanLimit.Name = "txtFileScanLimit";
			txtFileScanLimit.Size = new Size(36, 21);
			txtFileScanLimit.TabIndex = 25;
			// 
			// chSameChannelPlay
			// 
			chSameChannelPlay.CheckAlign = ContentAlignment.MiddleRight;
			chSameChannelPlay.Location = new Point(8, 68);
			chSameChannelPlay.Name = "chSameChannelPlay";
			chSameChannelPlay.Size = new Size(212, 20);
			chSameChannelPlay.TabIndex = 28;
			chSameChannelPlay.Tag = "71";
			chSameChannelPlay.Text = "Jingle ponovo svira na istom kanalu";
			// 
			// label2
			// 
			label2.Location = new Point(168, 24);
			label2.Name = "label2";
			label2.Size = new Size(52, 20);
			label2.TabIndex = 27;
			label2.Text = "id-tagova";
			// 
			// label1
			// 
			label1.Location = new Point(8, 24);
			label1.Name = "label1";
			label1.Size = new Size(124, 16);
			label1.TabIndex = 25;
			label1.Text = "Učitavanje maksimalno";
			// 
			// chCtrlClickEndChannel
			// 
			chCtrlClickEndChannel.CheckAlign = ContentAlignment.MiddleRight;
			chCtrlClickEndChannel.Location = new Point(8, 44);
			chCtrlClickEndChannel.Name = "chCtrlClickEndChannel";
			chCtrlClickEndChannel.Size = new Size(212, 20);
			chCtrlClickEndChannel.TabIndex = 24;
			chCtrlClickEndChannel.Tag = "71";
			chCtrlClickEndChannel.Text = "Ctrl+Click gasi kanal";
			// 
			// roundedGroupBox14
			// 
			roundedGroupBox14.BackColor = Color.White;
			roundedGroupBox14.Controls.Add(numHistoryInterval3);
			roundedGroupBox14.Controls.Add(numHistoryInterval2);
			roundedGroupBox14.Controls.Add(ultraLabel12);
			roundedGroupBox14.Controls.Add(ultraLabel13);
			roundedGroupBox14.Controls.Add(ultraLabel32);
			roundedGroupBox14.Controls.Add(numHistoryInterval1);
			roundedGroupBox14.FilletRadius = 8;
			roundedGroupBox14.Location = new Point(252, 16);
			roundedGroupBox14.Name = "roundedGroupBox14";
			roundedGroupBox14.Size = new Size(220, 96);
			roundedGroupBox14.TabIndex = 22;
			roundedGroupBox14.TabStop = false;
			roundedGroupBox14.Text = "History interval";
			// 
			// numHistoryInterval3
			// 
			numHistoryInterval3.Location = new Point(108, 64);
			numHistoryInterval3.MaskInput = "nnn";
			numHistoryInterval3.MaxValue = 999;
			numHistoryInterval3.MinValue = 1;
			numHistoryInterval3.Name = "numHistoryInterval3";
			numHistoryInterval3.PromptChar = ' ';
			numHistoryInterval3.Size = new Size(100, 21);
			numHistoryInterval3.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
			numHistoryInterval3.TabIndex = 25;
			numHistoryInterval3.Value = 48;
			// 
			// numHistoryInterval2
			// 
			numHistoryInterval2.Location = new Point(108, 40);
			numHistoryInterval2.MaskInput = "nnn";
			numHistoryInterval2.MaxValue = 999;
			numHistoryInterval2.MinValue = 1;
			numHistoryInterval2.Name = "numHistoryInterval2";
			numHistoryInterval2.PromptChar = ' ';
			numHistoryInterval2.Size = new Size(100, 21);
			numHistoryInterval2.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
			numHistoryInterval2.TabIndex = 24;
			numHistoryInterval2.Value = 12;
			// 
			// ultraLabel12
			// 
			appearanceLabel12.TextVAlign = Infragistics.Win.VAlign.Middle;
			ultraLabel12.Appearance = appearanceLabel12;
			ultraLabel12.Location = new Point(8, 64);
			ultraLabel12.Name = "ultraLabel12";
			ultraLabel12.Size = new Size(72, 21);
			ultraLabel12.TabIndex = 5;
			ultraLabel12.Text = "Interval 3";
			// 
			// ultraLabel13
			// 
			appearanceLabel13.TextVAlign = Infragistics.Win.VAlign.Middle;
			ultraLabel13.Appearance = appearanceLabel13;
			ultraLabel13.Location = new Point(8, 40);
			ultraLabel13.Name = "ultraLabel13";
			ultraLabel13.Size = new Size(72, 21);
			ultraLabel13.TabIndex = 3;
			ultraLabel13.Text = "Interval 2";
			// 
			// ultraLabel32
			// 
			appearanceLabel32.TextVAlign = Infragistics.Win.VAlign.Middle;
			ultraLabel32.Appearance = appearanceLabel32;
			ultraLabel32.Location = new Point(8, 16);
			ultraLabel32.Name = "ultraLabel32";
			ultraLabel32.Size = new Size(72, 21);
			ultraLabel32.TabIndex = 1;
			ultraLabel32.Text = "Interval 1";
			// 
			// numHistoryInterval1
			// 
			numHistoryInterval1.Location = new Point(108, 16);
			numHistoryInterval1.MaskInput = "nnn";
			numHistoryInterval1.MaxValue = 999;
			numHistoryInterval1.MinValue = 1;
			numHistoryInterval1.Name = "numHistoryInterval1";
			numHistoryInterval1.PromptChar = ' ';
			numHistoryInterval1.Size = new Size(100, 21);
			numHistoryInterval1.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
			numHistoryInterval1.TabIndex = 23;
			numHistoryInterval1.Value = 1;
			// 
			// roundedGroupBox12
			// 
			roundedGroupBox12.BackColor = Color.White;
			roundedGroupBox12.Controls.Add(txtTimeSyncServer);
			roundedGroupBox12.FilletRadius = 8;
			roundedGroupBox12.Location = new Point(252, 116);
			roundedGroupBox12.Name = "roundedGroupBox12";
			roundedGroupBox12.Size = new Size(220, 52);
			roundedGroupBox12.TabIndex = 20;
			roundedGroupBox12.TabStop = false;
			roundedGroupBox12.Text = "TimeSync server";
			// 
			// txtTimeSyncServer
			// 
			txtTimeSyncServer.Location = new Point(8, 20);
			txtTimeSyncServer.Name = "txtTimeSyncServer";
			txtTimeSyncServer.Size = new Size(200, 21);
			txtTimeSyncServer.TabIndex = 7;
			// 
			// roundedGroupBox13
			// 
			roundedGroupBox13.BackColor = Color.White;
			roundedGroupBox13.Controls.Add(chkShowSaveButton);
			roundedGroupBox13.Controls.Add(chkAutoStart);
			roundedGroupBox13.Controls.Add(chkAskPlaylistName);
			roundedGroupBox13.Controls.Add(chkCalneRaMoveable);
			roundedGroupBox13.Controls.Add(chkPlayListAutomatic);
			roundedGroupBox13.Controls.Add(chkDIsableShutDown);
			roundedGroupBox13.FilletRadius = 8;
			roundedGroupBox13.Location = new Point(12, 16);
			roundedGroupBox13.Name = "roundedGroupBox13";
			roundedGroupBox13.Size = new Size(236, 152);
			roundedGroupBox13.TabIndex = 21;
			roundedGroupBox13.TabStop = false;
			roundedGroupBox13.Text = "Ostalo";
			// 
			// chkShowSaveButton
			// 
			chkShowSaveButton.CheckAlign = ContentAlignment.MiddleRight;
			chkShowSaveButton.Location = new Point(12, 116);
			chkShowSaveButton.Name = "chkShowSaveButton";
			chkShowSaveButton.Size = new Size(212, 20);
			chkShowSaveButton.TabIndex = 18;
			chkShowSaveButton.Tag = "76";
			chkShowSaveButton.Text = "Prikaži gumbić Spremi";
			chkShowSaveButton.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// chkAutoStart
			// 
			chkAutoStart.CheckAlign = ContentAlignment.MiddleRight;
			chkAutoStart.Location = new Point(12, 36);
			chkAutoStart.Name = "chkAutoStart";
			chkAutoStart.Size = new Size(212, 20);
			chkAutoStart.TabIndex = 16;
			chkAutoStart.Tag = "72";
			chkAutoStart.Text = "Auto. pokretanje sviranja";
			chkAutoStart.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// chkAskPlaylistName
			// 
			chkAskPlaylistName.CheckAlign = ContentAlignment.MiddleRight;
			chkAskPlaylistName.Location = new Point(12, 16);
			chkAskPlaylistName.Name = "chkAskPlaylistName";
			chkAskPlaylistName.Size = new Size(212, 20);
			chkAskPlaylistName.TabIndex = 17;
			chkAskPlaylistName.Tag = "71";
			chkAskPlaylistName.Text = "Pitaj za ime PlayListe";
			chkAskPlaylistName.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// chkCalneRaMoveable
			// 
			chkCalneRaMoveable.CheckAlign = ContentAlignment.MiddleRight;
			chkCalneRaMoveable.Location = new Point(12, 76);
			chkCalneRaMoveable.Name = "chkCalneRaMoveable";
			chkCalneRaMoveable.Size = new Size(212, 20);
			chkCalneRaMoveable.TabIndex = 14;
			chkCalneRaMoveable.Tag = "74";
			chkCalneRaMoveable.Text = "CalneRa se može samo micati";
			chkCalneRaMoveable.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// chkPlayListAutomatic
			// 
			chkPlayListAutomatic.CheckAlign = ContentAlignment.MiddleRight;
			chkPlayListAutomatic.Location = new Point(12, 96);
			chkPlayListAutomatic.Name = "chkPlayListAutomatic";
			chkPlayListAutomatic.Size = new Size(212, 20);
			chkPlayListAutomatic.TabIndex = 13;
			chkPlayListAutomatic.Tag = "75";
			chkPlayListAutomatic.Text = "Automatika uključena";
			chkPlayListAutomatic.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// chkDIsableShutDown
			// 
			chkDIsableShutDown.CheckAlign = ContentAlignment.MiddleRight;
			chkDIsableShutDown.Location = new Point(12, 56);
			chkDIsableShutDown.Name = "chkDIsableShutDown";
			chkDIsableShutDown.Size = new Size(212, 20);
			chkDIsableShutDown.TabIndex = HH_HELP_CONTEXT;
			chkDIsableShutDown.Tag = "73";
			chkDIsableShutDown.Text = "Onemogući gašenje";
			chkDIsableShutDown.HelpRequested += new HelpEventHandler(ShowHelp);
			// 
			// dvButtons
			// 
			dvButtons.RowFilter = "ButtonNo = 1";
			dvButtons.Table = this.dsSettings.LibraryButtons;
			// 
			// ultraTabControl1
			// 
			ultraTabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			ultraTabControl1.Controls.Add(ultraTabSharedControlsPage1);
			ultraTabControl1.Controls.Add(ultraTabPageControl1);
			ultraTabControl1.Controls.Add(ultraTabPageControl2);
			ultraTabControl1.Controls.Add(ultraTabPageControl3);
			ultraTabControl1.Controls.Add(ultraTabPageControl4);
			ultraTabControl1.Controls.Add(ultraTabPageControl5);
			ultraTabControl1.Controls.Add(ultraTabPageControl6);
			ultraTabControl1.Controls.Add(ultraTabPageControl7);
			ultraTabControl1.Location = new Point(8, 8);
			ultraTabControl1.Name = "ultraTabControl1";
			ultraTabControl1.SharedControlsPage = ultraTabSharedControlsPage1;
			ultraTabControl1.Size = new Size(596, 346);
			ultraTabControl1.TabIndex = 0;
			tabChannels.TabPage = ultraTabPageControl6;
			tabChannels.Tag = "1";
			tabChannels.Text = "Konfiguracija kanala";
			tabAudio.TabPage = ultraTabPageControl1;
			tabAudio.Tag = "2";
			tabAudio.Text = "Audio opcije";
			tabLocations.TabPage = ultraTabPageControl2;
			tabLocations.Tag = "3";
			tabLocations.Text = "Lokacije direktorija/datoteka";
			tabReplaceDirs.TabPage = ultraTabPageControl7;
			tabReplaceDirs.Tag = "4";
			tabReplaceDirs.Text = "Zamjena direktorija";
			tabButtons.TabPage = ultraTabPageControl3;
			tabButtons.Tag = "5";
			tabButtons.Text = "Tipke";
			tabColors.TabPage = ultraTabPageControl5;
			tabColors.Tag = "6";
			tabColors.Text = "Boje";
			tabOther.TabPage = ultraTabPageControl4;
			tabOther.Tag = "7";
			tabOther.Text = "Ostalo";
			ultraTabControl1.Tabs.AddRange(new UltraTab[] { tabChannels, tabAudio, tabLocations, tabReplaceDirs, tabButtons, tabColors, tabOther });
			ultraTabControl1.Tag = "";
			ultraTabControl1.SelectedTabChanging += new SelectedTabChangingEventHandler(ultraTabControl1_SelectedTabChanging);
			// 
			// ultraTabSharedControlsPage1
			// 
			ultraTabSharedControlsPage1.Location = new Point(-10000, -10000);
			ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			ultraTabSharedControlsPage1.Size = new Size(592, 320);
			// 
			// ilColors
			// 
			ilColors.ColorDepth = ColorDepth.Depth24Bit;
			ilColors.ImageSize = new Size(29, 21);
			ilColors.ImageStream = (ImageListStreamer)resources.GetObject("ilColors.ImageStream");
			ilColors.TransparentColor = Color.Transparent;
			// 
			// btnOK
			// 
			btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Location = new Point(448, 360);
			btnOK.Name = "btnOK";
			btnOK.TabIndex = 1;
			btnOK.Tag = "8";
			btnOK.Text = "Prihvati";
			btnOK.Click += new EventHandler(btnOK_Click);
			// 
			// btnCancel
			// 
			btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(528, 360);
			btnCancel.Name = "btnCancel";
			btnCancel.TabIndex = 3;
			btnCancel.Tag = "9";
			btnCancel.Text = "Odustani";
			// 
			// btnHelp
			// 
			btnHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnHelp.Location = new Point(368, 360);
			btnHelp.Name = "btnHelp";
			btnHelp.TabIndex = 4;
			btnHelp.Tag = "8";
			btnHelp.Text = "Pomoć";
			btnHelp.Click += new EventHandler(btnHelp_Click);
			// 
			// MainForm
			// 
			AutoScaleBaseSize = new Size(5, 13);
			this.BackColor = SystemColors.Control;
			this.ClientSize = new Size(610, 392);
			this.Controls.Add(btnHelp);
			this.Controls.Add(btnCancel);
			this.Controls.Add(btnOK);
			this.Controls.Add(ultraTabControl1);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			HelpButton = true;
			KeyPreview = true;
			MaximizeBox = false;
			MinimizeBox = false;
			this.Name = "MainForm";
			StartPosition = FormStartPosition.CenterScreen;
			this.Text = "BelveTro Control Panel";
			this.KeyDown += new KeyEventHandler(MainForm_KeyDown);
			Closing += new CancelEventHandler(MainForm_Closing);
			Load += new EventHandler(MainForm_Load);
			ultraTabPageControl6.ResumeLayout(false);
			roundedGroupBox5.ResumeLayout(false);
			roundedGroupBox11.ResumeLayout(false);
			((ISupportInitialize)cmbCueDevice).EndInit();
			((ISupportInitialize)this.dsValues).EndInit();
			ultraTabPageControl1.ResumeLayout(false);
			roundedGroupBox4.ResumeLayout(false);
			((ISupportInitialize)cmbPreloadTotalBufferSize).EndInit();
			((ISupportInitialize)cmbPreloadFileBufferSize).EndInit();
			((ISupportInitialize)numPreloadBuffers).EndInit();
			roundedGroupBox2.ResumeLayout(false);
			((ISupportInitialize)cmbResampleOutFreq).EndInit();
			((ISupportInitialize)numResampleFIRLength).EndInit();
			roundedGroupBox1.ResumeLayout(false);
			((ISupportInitialize)cmbBufferSize).EndInit();
			((ISupportInitialize)numBuffers).EndInit();
			roundedGroupBox3.ResumeLayout(false);
			((ISupportInitialize)numDefaultFadeOut).EndInit();
			ultraTabPageControl2.ResumeLayout(false);
			roundedGroupBox7.ResumeLayout(false);
			((ISupportInitialize)txtBelveTroDB).EndInit();
			((ISupportInitialize)txtPlayListDIr).EndInit();
			ultraTabPageControl7.ResumeLayout(false);
			roundedGroupBox6.ResumeLayout(false);
			((ISupportInitialize)grdParovi).EndInit();
			((ISupportInitialize)this.dsSettings).EndInit();
			((ISupportInitialize)txtReplaceInDB).EndInit();
			((ISupportInitialize)txtReplaceWith).EndInit();
			ultraTabPageControl3.ResumeLayout(false);
			roundedGroupBox8.ResumeLayout(false);
			((ISupportInitialize)cmbButtonPic).EndInit();
			((ISupportInitialize)cmbButtonCategory).EndInit();
			((ISupportInitialize)cmbButtonType).EndInit();
			((ISupportInitialize)txtButtonDir).EndInit();
			((ISupportInitialize)txtStartButtonDir).EndInit();
			ultraTabPageControl5.ResumeLayout(false);
			roundedGroupBox9.ResumeLayout(false);
			((ISupportInitialize)cmbColorDefault).EndInit();
			ultraTabPageControl4.ResumeLayout(false);
			roundedGroupBox10.ResumeLayout(false);
			roundedGroupBox15.ResumeLayout(false);
			((ISupportInitialize)txtFileScanLimit).EndInit();
			roundedGroupBox14.ResumeLayout(false);
			((ISupportInitialize)numHistoryInterval3).EndInit();
			((ISupportInitialize)numHistoryInterval2).EndInit();
			((ISupportInitialize)numHistoryInterval1).EndInit();
			roundedGroupBox12.ResumeLayout(false);
			((ISupportInitialize)txtTimeSyncServer).EndInit();
			roundedGroupBox13.ResumeLayout(false);
			((ISupportInitialize)dvButtons).EndInit();
			((ISupportInitialize)ultraTabControl1).EndInit();
			ultraTabControl1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
