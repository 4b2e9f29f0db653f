/*
 * Edits the six library access buttons stored in the LibraryButtons table: clicking one of the six
 * button labels filters dvButtons to that button's row, and the bound combos and editors then edit
 * that row. BindControls must run once before the look features work. It loads the button bitmaps,
 * adds the text, tab colour and icon columns if they are missing, binds the controls and then sets
 * lookReady. Changes to the picture, text, tab colour or icon trigger a preview request. Results
 * come back through a queue and are posted to the UI context captured in the constructor, and only
 * the result matching latestPreviewKey is shown. UpdateData fixes the start directory and commits
 * the current row before the base class saves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using NLog;

namespace BelveTro.ControlPanel.BazaPjesama
{
	/// <summary>
	/// Panel form whose controls are all bound through dvButtons, so at any time they show and edit
	/// the single LibraryButtons row that the RowFilter leaves visible.
	/// </summary>
	public class TipkeForm : PanelBaseForm
	{
		private static readonly Logger Log = LogManager.GetCurrentClassLogger();
		private static readonly Color UnsetTabColorSwatch = SystemColors.Control;
		private static readonly Color HintColor = Color.FromArgb(102, 120, 146);
		private static readonly Color WarningColor = Color.FromArgb(180, 71, 71);
		/// <summary>
		/// Columns that EnsureStringColumn adds at runtime if the settings table lacks them; the
		/// tab colour and icon are read and written through the current DataRowView, not through
		/// bindings.
		/// </summary>
		private const string ButtonTextColumn = "ButtonXText";
		private const string ButtonTabColorColumn = "ButtonXTabColor";
		private const string ButtonIconColumn = "ButtonXIcon";
		/// <summary>
		/// Factor for the preview bitmap; a button rendered at 88x84 is shown at 176x168.
		/// </summary>
		private const int PreviewScale = 2;
		private const string LabelHint = "Postojeći natpisi pisani su velikim slovima.";
		private const string LabelTooLong = "Natpis je predug i bit će odrezan.";
		private ImageList ilGumbi;
		private UltraLabel lblButton0;
		private UltraLabel lblButton1;
		private UltraLabel lblButton5;
		private UltraLabel lblButton4;
		private UltraLabel lblButton3;
		private UltraLabel lblButton2;
		private PictureBox pictureBox1;
		private UltraCombo cmbButtonPic;
		private UltraCombo cmbButtonCategory;
		private UltraCombo cmbButtonType;
		private UltraLabel ultraLabel18;
		private UltraLabel ultraLabel19;
		private UltraLabel ultraLabel22;
		private UltraLabel ultraLabel20;
		private UltraGroupBox ultraGroupBox2;
		private UltraLabel lblQucikInfo;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtStartButtonDir;
		private DataView dvButtons;
		private UltraLabel ultraLabel2;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor1;
		private Infragistics.Win.UltraWinTabControl.UltraTabControl controlHolder;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl pageCalneRa;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl pageFireExplorer;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl pageDirektan;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl pageHistory;
		private UltraLabel ultraLabel3;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private UltraCombo cmbButtonCategory2;
		private UltraLabel ultraLabel4;
		private UltraLabel ultraLabel5;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLimitButtonDir;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl pageFireAdder;
		private UltraCombo cmbButtonCategory3;
		private UltraLabel ultraLabel1;
		private UltraLabel ultraLabelButtonText;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtButtonText;
		private UltraLabel lblButtonTextHint;
		private UltraLabel ultraLabelTabColor;
		private UltraButton btnTabColor;
		private UltraButton btnClearTabColor;
		private UltraLabel ultraLabelIcon;
		private PictureBox picIcon;
		private UltraButton btnIcon;
		private UltraLabel lblIconName;
		private UltraLabel lblTabColorName;
		private PictureBox picPreview;
		private ToolTip toolTipLook;
		private System.Windows.Forms.Timer previewTimer;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Stays false until BindControls has finished binding, so preview and look code skip the
		/// events the designer and initial binding raise.
		/// </summary>
		private bool lookReady;
		/// <summary>
		/// Key of the newest preview request; repeated identical requests are dropped, and results
		/// for any other key are discarded as stale.
		/// </summary>
		private string latestPreviewKey;
		/// <summary>
		/// Captured on the thread that builds the form so preview callbacks can be posted back to
		/// it.
		/// </summary>
		private SynchronizationContext uiContext;

		private UltraLabel activeButton;

		public TipkeForm()
		{
			this.InitializeComponent();
			this.uiContext = SynchronizationContext.Current;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
					this.components.Dispose();
				// Clearing these boxes disposes the bitmaps the form created for them;
				// ReplaceImage disposes whatever image was there before.
				ReplaceImage(this.picPreview, null);
				ReplaceImage(this.picIcon, null);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout; the tab keys set here (Prazna, CalneRa, FireExplorer, Direktan,
		/// History, FireAdder) are the strings EnableButtonFields looks up.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			UltraGridBand ultraGridBand1 = new UltraGridBand("ButtonCategory", -1);
			UltraGridColumn ultraGridColumn1 = new UltraGridColumn("Value");
			UltraGridColumn ultraGridColumn2 = new UltraGridColumn("Text");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			UltraGridBand ultraGridBand2 = new UltraGridBand("ButtonCategory", -1);
			UltraGridColumn ultraGridColumn3 = new UltraGridColumn("Value");
			UltraGridColumn ultraGridColumn4 = new UltraGridColumn("Text");
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			UltraGridBand ultraGridBand3 = new UltraGridBand("ButtonCategory", -1);
			UltraGridColumn ultraGridColumn5 = new UltraGridColumn("Value");
			UltraGridColumn ultraGridColumn6 = new UltraGridColumn("Text");
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			UltraGridBand ultraGridBand4 = new UltraGridBand("ButtonPic", -1);
			UltraGridColumn ultraGridColumn7 = new UltraGridColumn("Value");
			UltraGridColumn ultraGridColumn8 = new UltraGridColumn("Text");
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			UltraGridBand ultraGridBand5 = new UltraGridBand("ButtonType", -1);
			UltraGridColumn ultraGridColumn9 = new UltraGridColumn("Value");
			UltraGridColumn ultraGridColumn10 = new UltraGridColumn("Text");
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TipkeForm));
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab6 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.Appearance apQuickInfo = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance apLookButtonText = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance apLookButtonTextHint = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance apLookTabColor = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance apLookTabColorName = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance apLookIcon = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance apLookIconName = new Infragistics.Win.Appearance();
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.pageCalneRa = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.cmbButtonCategory = new Infragistics.Win.UltraWinGrid.UltraCombo();
			this.ultraLabel18 = new Infragistics.Win.Misc.UltraLabel();
			this.pageFireExplorer = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
			this.txtLimitButtonDir = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
			this.cmbButtonCategory2 = new Infragistics.Win.UltraWinGrid.UltraCombo();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraTextEditor1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel20 = new Infragistics.Win.Misc.UltraLabel();
			this.txtStartButtonDir = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.pageDirektan = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.pageHistory = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.pageFireAdder = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.cmbButtonCategory3 = new Infragistics.Win.UltraWinGrid.UltraCombo();
			this.cmbButtonPic = new Infragistics.Win.UltraWinGrid.UltraCombo();
			this.cmbButtonType = new Infragistics.Win.UltraWinGrid.UltraCombo();
			this.ultraLabelButtonText = new Infragistics.Win.Misc.UltraLabel();
			this.txtButtonText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.lblButtonTextHint = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabelTabColor = new Infragistics.Win.Misc.UltraLabel();
			this.btnTabColor = new Infragistics.Win.Misc.UltraButton();
			this.btnClearTabColor = new Infragistics.Win.Misc.UltraButton();
			this.ultraLabelIcon = new Infragistics.Win.Misc.UltraLabel();
			this.picIcon = new System.Windows.Forms.PictureBox();
			this.btnIcon = new Infragistics.Win.Misc.UltraButton();
			this.lblIconName = new Infragistics.Win.Misc.UltraLabel();
			this.lblTabColorName = new Infragistics.Win.Misc.UltraLabel();
			this.picPreview = new System.Windows.Forms.PictureBox();
			this.toolTipLook = new System.Windows.Forms.ToolTip(this.components);
			this.previewTimer = new System.Windows.Forms.Timer(this.components);
			this.ilGumbi = new System.Windows.Forms.ImageList(this.components);
			this.lblButton0 = new Infragistics.Win.Misc.UltraLabel();
			this.lblButton1 = new Infragistics.Win.Misc.UltraLabel();
			this.lblButton5 = new Infragistics.Win.Misc.UltraLabel();
			this.lblButton4 = new Infragistics.Win.Misc.UltraLabel();
			this.lblButton3 = new Infragistics.Win.Misc.UltraLabel();
			this.lblButton2 = new Infragistics.Win.Misc.UltraLabel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.ultraLabel19 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel22 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
			this.controlHolder = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.lblQucikInfo = new Infragistics.Win.Misc.UltraLabel();
			this.dvButtons = new System.Data.DataView();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dsValues)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsSettings)).BeginInit();
			this.pageCalneRa.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbButtonCategory)).BeginInit();
			this.pageFireExplorer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtLimitButtonDir)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbButtonCategory2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtStartButtonDir)).BeginInit();
			this.pageFireAdder.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbButtonCategory3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbButtonPic)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbButtonType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtButtonText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picPreview)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
			this.ultraGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.controlHolder)).BeginInit();
			this.controlHolder.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dvButtons)).BeginInit();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Text = "";
			// 
			// appearance1
			// 
			appearance1.BackColor = System.Drawing.Color.White;
			this.ultraGroupBox1.ContentAreaAppearance = appearance1;
			this.ultraGroupBox1.Controls.Add(this.lblQucikInfo);
			this.ultraGroupBox1.Location = new System.Drawing.Point(4, 468);
			this.ultraGroupBox1.Size = new System.Drawing.Size(616, 68);
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Location = new System.Drawing.Point(0, 0);
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.Size = new System.Drawing.Size(412, 172);
			// 
			// pageCalneRa
			// 
			this.pageCalneRa.Controls.Add(this.cmbButtonCategory);
			this.pageCalneRa.Controls.Add(this.ultraLabel18);
			this.pageCalneRa.Location = new System.Drawing.Point(-10000, -10000);
			this.pageCalneRa.Name = "pageCalneRa";
			this.pageCalneRa.Size = new System.Drawing.Size(412, 172);
			// 
			// appearance2
			// 
			appearance2.TextHAlignAsString = "Left";
			this.cmbButtonCategory.Appearance = appearance2;
			this.cmbButtonCategory.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbButtonCategory.DataMember = "ButtonCategory";
			this.cmbButtonCategory.DataSource = this.dsValues;
			this.cmbButtonCategory.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn1.Hidden = true;
			ultraGridColumn1.Width = 38;
			ultraGridColumn2.Header.VisiblePosition = 1;
			ultraGridColumn2.Width = 181;
			ultraGridBand1.AddButtonCaption = "BufferSize";
			ultraGridBand1.ColHeadersVisible = false;
			ultraGridBand1.Columns.AddRange(new object[] {
			ultraGridColumn1,
			ultraGridColumn2});
			appearance3.BorderColor = System.Drawing.Color.DarkGray;
			ultraGridBand1.Override.RowAppearance = appearance3;
			this.cmbButtonCategory.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.cmbButtonCategory.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.cmbButtonCategory.DisplayMember = "Text";
			this.cmbButtonCategory.DropDownStyle = UltraComboStyle.DropDownList;
			this.cmbButtonCategory.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.formatPainter.SetFormatType(this.cmbButtonCategory, "SimpleCombo");
			this.cmbButtonCategory.Location = new System.Drawing.Point(8, 28);
			this.cmbButtonCategory.Name = "cmbButtonCategory";
			this.cmbButtonCategory.Size = new System.Drawing.Size(200, 25);
			this.cmbButtonCategory.TabIndex = 44;
			this.cmbButtonCategory.Tag = "53";
			this.cmbButtonCategory.ValueMember = "Value";
			// 
			// appearance4
			// 
			appearance4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
			appearance4.TextVAlignAsString = "Middle";
			this.ultraLabel18.Appearance = appearance4;
			this.ultraLabel18.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.ultraLabel18.Location = new System.Drawing.Point(8, 4);
			this.ultraLabel18.Name = "ultraLabel18";
			this.ultraLabel18.Size = new System.Drawing.Size(192, 21);
			this.ultraLabel18.TabIndex = 37;
			this.ultraLabel18.Text = "Kategorija koja se prva otvara";
			// 
			// pageFireExplorer
			// 
			this.pageFireExplorer.Controls.Add(this.ultraLabel5);
			this.pageFireExplorer.Controls.Add(this.txtLimitButtonDir);
			this.pageFireExplorer.Controls.Add(this.ultraLabel4);
			this.pageFireExplorer.Controls.Add(this.cmbButtonCategory2);
			this.pageFireExplorer.Controls.Add(this.ultraLabel3);
			this.pageFireExplorer.Controls.Add(this.ultraLabel2);
			this.pageFireExplorer.Controls.Add(this.ultraTextEditor1);
			this.pageFireExplorer.Controls.Add(this.ultraLabel20);
			this.pageFireExplorer.Controls.Add(this.txtStartButtonDir);
			this.pageFireExplorer.Location = new System.Drawing.Point(-10000, -10000);
			this.pageFireExplorer.Name = "pageFireExplorer";
			this.pageFireExplorer.Size = new System.Drawing.Size(412, 172);
			// 
			// appearance5
			// 
			appearance5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
			appearance5.TextVAlignAsString = "Middle";
			this.ultraLabel5.Appearance = appearance5;
			this.ultraLabel5.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.ultraLabel5.Location = new System.Drawing.Point(8, 120);
			this.ultraLabel5.Name = "ultraLabel5";
			this.ultraLabel5.Size = new System.Drawing.Size(112, 16);
			this.ultraLabel5.TabIndex = 53;
			this.ultraLabel5.Text = "Granični direktorij";
			// 
			// txtLimitButtonDir
			// 
			this.txtLimitButtonDir.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.formatPainter.SetFormatType(this.txtLimitButtonDir, "DirectoryPicker");
			this.txtLimitButtonDir.Location = new System.Drawing.Point(8, 140);
			this.txtLimitButtonDir.Name = "txtLimitButtonDir";
			this.txtLimitButtonDir.Size = new System.Drawing.Size(304, 24);
			this.txtLimitButtonDir.TabIndex = 54;
			this.txtLimitButtonDir.ValueChanged += new System.EventHandler(this.txtLimitButtonDir_ValueChanged);
			// 
			// appearance6
			// 
			appearance6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
			this.ultraLabel4.Appearance = appearance6;
			this.ultraLabel4.BackColorInternal = System.Drawing.Color.Transparent;
			this.ultraLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.ultraLabel4.Location = new System.Drawing.Point(324, 32);
			this.ultraLabel4.Name = "ultraLabel4";
			this.ultraLabel4.Size = new System.Drawing.Size(76, 18);
			this.ultraLabel4.TabIndex = 52;
			this.ultraLabel4.Text = "milisekundi";
			// 
			// appearance7
			// 
			appearance7.TextHAlignAsString = "Left";
			this.cmbButtonCategory2.Appearance = appearance7;
			this.cmbButtonCategory2.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbButtonCategory2.DataMember = "ButtonCategory";
			this.cmbButtonCategory2.DataSource = this.dsValues;
			this.cmbButtonCategory2.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
			ultraGridColumn3.Header.VisiblePosition = 0;
			ultraGridColumn3.Hidden = true;
			ultraGridColumn3.Width = 38;
			ultraGridColumn4.Header.VisiblePosition = 1;
			ultraGridColumn4.Width = 181;
			ultraGridBand2.AddButtonCaption = "BufferSize";
			ultraGridBand2.ColHeadersVisible = false;
			ultraGridBand2.Columns.AddRange(new object[] {
			ultraGridColumn3,
			ultraGridColumn4});
			appearance8.BorderColor = System.Drawing.Color.DarkGray;
			ultraGridBand2.Override.RowAppearance = appearance8;
			this.cmbButtonCategory2.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
			this.cmbButtonCategory2.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.cmbButtonCategory2.DisplayMember = "Text";
			this.cmbButtonCategory2.DropDownStyle = UltraComboStyle.DropDownList;
			this.cmbButtonCategory2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.formatPainter.SetFormatType(this.cmbButtonCategory2, "SimpleCombo");
			this.cmbButtonCategory2.Location = new System.Drawing.Point(8, 28);
			this.cmbButtonCategory2.Name = "cmbButtonCategory2";
			this.cmbButtonCategory2.Size = new System.Drawing.Size(200, 25);
			this.cmbButtonCategory2.TabIndex = 40;
			this.cmbButtonCategory2.Tag = "53";
			this.cmbButtonCategory2.ValueMember = "Value";
			// 
			// appearance9
			// 
			appearance9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
			appearance9.TextVAlignAsString = "Middle";
			this.ultraLabel3.Appearance = appearance9;
			this.ultraLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.ultraLabel3.Location = new System.Drawing.Point(8, 4);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(252, 21);
			this.ultraLabel3.TabIndex = 50;
			this.ultraLabel3.Text = "Kategorija u koju će se datoteka staviti";
			// 
			// appearance10
			// 
			appearance10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
			appearance10.TextVAlignAsString = "Middle";
			this.ultraLabel2.Appearance = appearance10;
			this.ultraLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.ultraLabel2.Location = new System.Drawing.Point(268, 4);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(128, 21);
			this.ultraLabel2.TabIndex = 48;
			this.ultraLabel2.Text = "Fade out";
			// 
			// ultraTextEditor1
			// 
			this.ultraTextEditor1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.formatPainter.SetFormatType(this.ultraTextEditor1, null);
			this.ultraTextEditor1.Location = new System.Drawing.Point(268, 28);
			this.ultraTextEditor1.Name = "ultraTextEditor1";
			this.ultraTextEditor1.Size = new System.Drawing.Size(52, 24);
			this.ultraTextEditor1.TabIndex = 41;
			this.ultraTextEditor1.Text = "5500";
			// 
			// appearance11
			// 
			appearance11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
			appearance11.TextVAlignAsString = "Middle";
			this.ultraLabel20.Appearance = appearance11;
			this.ultraLabel20.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.ultraLabel20.Location = new System.Drawing.Point(8, 64);
			this.ultraLabel20.Name = "ultraLabel20";
			this.ultraLabel20.Size = new System.Drawing.Size(112, 16);
			this.ultraLabel20.TabIndex = 39;
			this.ultraLabel20.Text = "Početni direktorij";
			// 
			// txtStartButtonDir
			// 
			this.txtStartButtonDir.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.formatPainter.SetFormatType(this.txtStartButtonDir, "DirectoryPicker");
			this.txtStartButtonDir.Location = new System.Drawing.Point(8, 84);
			this.txtStartButtonDir.Name = "txtStartButtonDir";
			this.txtStartButtonDir.Size = new System.Drawing.Size(304, 24);
			this.txtStartButtonDir.TabIndex = 46;
			this.txtStartButtonDir.ValueChanged += new System.EventHandler(this.txtStartButtonDir_ValueChanged);
			// 
			// pageDirektan
			// 
			this.pageDirektan.Location = new System.Drawing.Point(-10000, -10000);
			this.pageDirektan.Name = "pageDirektan";
			this.pageDirektan.Size = new System.Drawing.Size(412, 172);
			// 
			// pageHistory
			// 
			this.pageHistory.Location = new System.Drawing.Point(-10000, -10000);
			this.pageHistory.Name = "pageHistory";
			this.pageHistory.Size = new System.Drawing.Size(412, 172);
			// 
			// pageFireAdder
			// 
			this.pageFireAdder.Controls.Add(this.ultraLabel1);
			this.pageFireAdder.Controls.Add(this.cmbButtonCategory3);
			this.pageFireAdder.Location = new System.Drawing.Point(-10000, -10000);
			this.pageFireAdder.Name = "pageFireAdder";
			this.pageFireAdder.Size = new System.Drawing.Size(412, 172);
			// 
			// appearance12
			// 
			appearance12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
			appearance12.TextVAlignAsString = "Middle";
			this.ultraLabel1.Appearance = appearance12;
			this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.ultraLabel1.Location = new System.Drawing.Point(8, 4);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(192, 21);
			this.ultraLabel1.TabIndex = 38;
			this.ultraLabel1.Text = "Kategorija koja se prva otvara";
			// 
			// appearance13
			// 
			appearance13.TextHAlignAsString = "Left";
			this.cmbButtonCategory3.Appearance = appearance13;
			this.cmbButtonCategory3.DataMember = "ButtonCategory";
			this.cmbButtonCategory3.DataSource = this.dsValues;
			this.cmbButtonCategory3.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
			ultraGridColumn5.Header.VisiblePosition = 0;
			ultraGridColumn5.Hidden = true;
			ultraGridColumn6.Header.VisiblePosition = 1;
			ultraGridBand3.ColHeadersVisible = false;
			ultraGridBand3.Columns.AddRange(new object[] {
			ultraGridColumn5,
			ultraGridColumn6});
			this.cmbButtonCategory3.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
			this.cmbButtonCategory3.DisplayMember = "Text";
			this.cmbButtonCategory3.DropDownStyle = UltraComboStyle.DropDownList;
			this.cmbButtonCategory3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.formatPainter.SetFormatType(this.cmbButtonCategory3, "SimpleCombo");
			this.cmbButtonCategory3.Location = new System.Drawing.Point(8, 28);
			this.cmbButtonCategory3.Name = "cmbButtonCategory3";
			this.cmbButtonCategory3.Size = new System.Drawing.Size(200, 25);
			this.cmbButtonCategory3.TabIndex = 1;
			this.cmbButtonCategory3.Tag = "53";
			this.cmbButtonCategory3.ValueMember = "Value";
			// 
			// appearance14
			// 
			appearance14.TextHAlignAsString = "Left";
			this.cmbButtonPic.Appearance = appearance14;
			this.cmbButtonPic.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbButtonPic.DataMember = "ButtonPic";
			this.cmbButtonPic.DataSource = this.dsValues;
			this.cmbButtonPic.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
			ultraGridColumn7.Header.VisiblePosition = 0;
			ultraGridColumn7.Hidden = true;
			ultraGridColumn7.Width = 38;
			ultraGridColumn8.Header.VisiblePosition = 1;
			ultraGridColumn8.Width = 181;
			ultraGridBand4.AddButtonCaption = "BufferSize";
			ultraGridBand4.ColHeadersVisible = false;
			ultraGridBand4.Columns.AddRange(new object[] {
			ultraGridColumn7,
			ultraGridColumn8});
			appearance15.BorderColor = System.Drawing.Color.DarkGray;
			ultraGridBand4.Override.RowAppearance = appearance15;
			this.cmbButtonPic.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
			this.cmbButtonPic.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.cmbButtonPic.DisplayMember = "Text";
			this.cmbButtonPic.DropDownStyle = UltraComboStyle.DropDownList;
			this.cmbButtonPic.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.formatPainter.SetFormatType(this.cmbButtonPic, "SimpleCombo");
			this.cmbButtonPic.Location = new System.Drawing.Point(300, 44);
			this.cmbButtonPic.Name = "cmbButtonPic";
			this.cmbButtonPic.Size = new System.Drawing.Size(200, 25);
			this.cmbButtonPic.TabIndex = 45;
			this.cmbButtonPic.Tag = "54";
			this.cmbButtonPic.ValueChanged += new System.EventHandler(this.cmbButtonPic_ValueChanged);
			this.cmbButtonPic.ValueMember = "Value";
			// 
			// appearance16
			// 
			appearance16.TextHAlignAsString = "Left";
			this.cmbButtonType.Appearance = appearance16;
			this.cmbButtonType.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbButtonType.DataMember = "ButtonType";
			this.cmbButtonType.DataSource = this.dsValues;
			appearance17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(88)))), ((int)(((byte)(131)))));
			appearance17.ForeColor = System.Drawing.Color.White;
			this.cmbButtonType.DisplayLayout.Appearance = appearance17;
			this.cmbButtonType.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
			ultraGridColumn9.Header.VisiblePosition = 0;
			ultraGridColumn9.Hidden = true;
			ultraGridColumn9.Width = 38;
			ultraGridColumn10.Header.VisiblePosition = 1;
			ultraGridColumn10.Width = 181;
			ultraGridBand5.AddButtonCaption = "BufferSize";
			ultraGridBand5.ColHeadersVisible = false;
			ultraGridBand5.Columns.AddRange(new object[] {
			ultraGridColumn9,
			ultraGridColumn10});
			appearance18.BorderColor = System.Drawing.Color.DarkGray;
			ultraGridBand5.Override.RowAppearance = appearance18;
			this.cmbButtonType.DisplayLayout.BandsSerializer.Add(ultraGridBand5);
			this.cmbButtonType.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			this.cmbButtonType.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
			appearance19.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(88)))), ((int)(((byte)(131)))));
			appearance19.ForeColor = System.Drawing.Color.White;
			this.cmbButtonType.DisplayLayout.Override.CellAppearance = appearance19;
			this.cmbButtonType.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.cmbButtonType.DisplayMember = "Text";
			this.cmbButtonType.DropDownStyle = UltraComboStyle.DropDownList;
			this.cmbButtonType.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.formatPainter.SetFormatType(this.cmbButtonType, "SimpleCombo");
			this.cmbButtonType.Location = new System.Drawing.Point(300, 16);
			this.cmbButtonType.Name = "cmbButtonType";
			this.cmbButtonType.Size = new System.Drawing.Size(200, 25);
			this.cmbButtonType.TabIndex = 43;
			this.cmbButtonType.Tag = "52";
			this.cmbButtonType.ValueChanged += new System.EventHandler(this.cmbButtonType_ValueChanged);
			this.cmbButtonType.ValueMember = "Value";
			// 
			// apLookButtonText
			// 
			apLookButtonText.ForeColor = System.Drawing.Color.FromArgb(35, 56, 95);
			apLookButtonText.TextVAlignAsString = "Middle";
			this.ultraLabelButtonText.Appearance = apLookButtonText;
			this.ultraLabelButtonText.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.ultraLabelButtonText.Location = new System.Drawing.Point(208, 76);
			this.ultraLabelButtonText.Name = "ultraLabelButtonText";
			this.ultraLabelButtonText.Size = new System.Drawing.Size(88, 21);
			this.ultraLabelButtonText.TabIndex = 46;
			this.ultraLabelButtonText.Text = "Natpis";
			// 
			// txtButtonText
			// 
			this.txtButtonText.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.formatPainter.SetFormatType(this.txtButtonText, null);
			this.txtButtonText.Location = new System.Drawing.Point(300, 76);
			this.txtButtonText.Name = "txtButtonText";
			this.txtButtonText.Size = new System.Drawing.Size(132, 24);
			this.txtButtonText.TabIndex = 47;
			this.txtButtonText.TextChanged += new System.EventHandler(this.txtButtonText_TextChanged);
			// 
			// apLookButtonTextHint
			// 
			apLookButtonTextHint.ForeColor = System.Drawing.Color.FromArgb(102, 120, 146);
			this.lblButtonTextHint.Appearance = apLookButtonTextHint;
			this.lblButtonTextHint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.lblButtonTextHint.Location = new System.Drawing.Point(300, 102);
			this.lblButtonTextHint.Name = "lblButtonTextHint";
			this.lblButtonTextHint.Size = new System.Drawing.Size(132, 28);
			this.lblButtonTextHint.TabIndex = 48;
			this.lblButtonTextHint.Text = LabelHint;
			// 
			// apLookTabColor
			// 
			apLookTabColor.ForeColor = System.Drawing.Color.FromArgb(35, 56, 95);
			apLookTabColor.TextVAlignAsString = "Middle";
			this.ultraLabelTabColor.Appearance = apLookTabColor;
			this.ultraLabelTabColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.ultraLabelTabColor.Location = new System.Drawing.Point(208, 134);
			this.ultraLabelTabColor.Name = "ultraLabelTabColor";
			this.ultraLabelTabColor.Size = new System.Drawing.Size(88, 21);
			this.ultraLabelTabColor.TabIndex = 49;
			this.ultraLabelTabColor.Text = "Boja jezičca";
			// 
			// btnTabColor
			// 
			this.btnTabColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.btnTabColor.Location = new System.Drawing.Point(300, 134);
			this.btnTabColor.Name = "btnTabColor";
			this.btnTabColor.ShowFocusRect = false;
			this.btnTabColor.Size = new System.Drawing.Size(40, 24);
			this.btnTabColor.TabIndex = 51;
			this.btnTabColor.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.btnTabColor.Click += new System.EventHandler(this.btnTabColor_Click);
			// 
			// btnClearTabColor
			// 
			this.btnClearTabColor.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.formatPainter.SetFormatType(this.btnClearTabColor, "CommandButton");
			this.btnClearTabColor.Location = new System.Drawing.Point(344, 134);
			this.btnClearTabColor.Name = "btnClearTabColor";
			this.btnClearTabColor.Size = new System.Drawing.Size(88, 24);
			this.btnClearTabColor.TabIndex = 52;
			this.btnClearTabColor.Text = "Bez boje";
			this.btnClearTabColor.Click += new System.EventHandler(this.btnClearTabColor_Click);
			// 
			// apLookIcon
			// 
			apLookIcon.ForeColor = System.Drawing.Color.FromArgb(35, 56, 95);
			apLookIcon.TextVAlignAsString = "Middle";
			this.ultraLabelIcon.Appearance = apLookIcon;
			this.ultraLabelIcon.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.ultraLabelIcon.Location = new System.Drawing.Point(208, 184);
			this.ultraLabelIcon.Name = "ultraLabelIcon";
			this.ultraLabelIcon.Size = new System.Drawing.Size(88, 21);
			this.ultraLabelIcon.TabIndex = 53;
			this.ultraLabelIcon.Text = "Ikona";
			// 
			// picIcon
			// 
			this.picIcon.BackColor = System.Drawing.Color.White;
			this.picIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picIcon.Location = new System.Drawing.Point(300, 184);
			this.picIcon.Name = "picIcon";
			this.picIcon.Size = new System.Drawing.Size(24, 24);
			this.picIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picIcon.TabIndex = 54;
			this.picIcon.TabStop = false;
			// 
			// btnIcon
			// 
			this.btnIcon.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.formatPainter.SetFormatType(this.btnIcon, "CommandButton");
			this.btnIcon.Location = new System.Drawing.Point(328, 184);
			this.btnIcon.Name = "btnIcon";
			this.btnIcon.Size = new System.Drawing.Size(104, 24);
			this.btnIcon.TabIndex = 55;
			this.btnIcon.Text = "Odaberi...";
			this.btnIcon.Click += new System.EventHandler(this.btnIcon_Click);
			// 
			// apLookTabColorName
			// 
			apLookTabColorName.ForeColor = System.Drawing.Color.FromArgb(102, 120, 146);
			this.lblTabColorName.Appearance = apLookTabColorName;
			this.lblTabColorName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.lblTabColorName.Location = new System.Drawing.Point(300, 160);
			this.lblTabColorName.Name = "lblTabColorName";
			this.lblTabColorName.Size = new System.Drawing.Size(132, 16);
			this.lblTabColorName.TabIndex = 50;
			this.lblTabColorName.Text = "bez boje";
			// 
			// apLookIconName
			// 
			apLookIconName.ForeColor = System.Drawing.Color.FromArgb(102, 120, 146);
			this.lblIconName.Appearance = apLookIconName;
			this.lblIconName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.lblIconName.Location = new System.Drawing.Point(300, 212);
			this.lblIconName.Name = "lblIconName";
			this.lblIconName.Size = new System.Drawing.Size(132, 16);
			this.lblIconName.TabIndex = 56;
			this.lblIconName.Text = "bez ikone";
			// 
			// picPreview
			// 
			this.picPreview.BackColor = System.Drawing.Color.White;
			this.picPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picPreview.Location = new System.Drawing.Point(436, 76);
			this.picPreview.Name = "picPreview";
			this.picPreview.Size = new System.Drawing.Size(178, 170);
			this.picPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picPreview.TabIndex = 57;
			this.picPreview.TabStop = false;
			this.toolTipLook.SetToolTip(this.picPreview, "Pregled tipke kako je crta BelveTro (dvostruka veličina)");
			// 
			// previewTimer
			// 
			this.previewTimer.Interval = 300;
			this.previewTimer.Tick += new System.EventHandler(this.previewTimer_Tick);
			// 
			// ilGumbi
			// 
			this.ilGumbi.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilGumbi.ImageStream")));
			this.ilGumbi.TransparentColor = System.Drawing.Color.Transparent;
			this.ilGumbi.Images.SetKeyName(0, "");
			this.ilGumbi.Images.SetKeyName(1, "");
			this.ilGumbi.Images.SetKeyName(2, "");
			this.ilGumbi.Images.SetKeyName(3, "");
			this.ilGumbi.Images.SetKeyName(4, "");
			this.ilGumbi.Images.SetKeyName(5, "");
			// 
			// appearance20
			// 
			appearance20.BorderColor = System.Drawing.Color.Lime;
			appearance20.Image = 0;
			this.lblButton0.Appearance = appearance20;
			this.lblButton0.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.Solid;
			this.lblButton0.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
			this.lblButton0.ImageList = this.ilGumbi;
			this.lblButton0.ImageSize = new System.Drawing.Size(88, 84);
			this.lblButton0.Location = new System.Drawing.Point(14, 28);
			this.lblButton0.Name = "lblButton0";
			this.lblButton0.Size = new System.Drawing.Size(88, 84);
			this.lblButton0.TabIndex = 29;
			this.lblButton0.Tag = "51";
			this.lblButton0.Click += new System.EventHandler(this.lblButton_Click);
			// 
			// appearance21
			// 
			appearance21.BorderColor = System.Drawing.Color.Lime;
			appearance21.Image = 0;
			this.lblButton1.Appearance = appearance21;
			this.lblButton1.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
			this.lblButton1.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
			this.lblButton1.ImageList = this.ilGumbi;
			this.lblButton1.ImageSize = new System.Drawing.Size(88, 84);
			this.lblButton1.Location = new System.Drawing.Point(106, 28);
			this.lblButton1.Name = "lblButton1";
			this.lblButton1.Size = new System.Drawing.Size(88, 84);
			this.lblButton1.TabIndex = 30;
			this.lblButton1.Tag = "51";
			this.lblButton1.Click += new System.EventHandler(this.lblButton_Click);
			// 
			// appearance22
			// 
			appearance22.BorderColor = System.Drawing.Color.Lime;
			appearance22.Image = 0;
			this.lblButton5.Appearance = appearance22;
			this.lblButton5.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
			this.lblButton5.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
			this.lblButton5.ImageList = this.ilGumbi;
			this.lblButton5.ImageSize = new System.Drawing.Size(88, 84);
			this.lblButton5.Location = new System.Drawing.Point(106, 204);
			this.lblButton5.Name = "lblButton5";
			this.lblButton5.Size = new System.Drawing.Size(88, 84);
			this.lblButton5.TabIndex = 34;
			this.lblButton5.Tag = "51";
			this.lblButton5.Click += new System.EventHandler(this.lblButton_Click);
			// 
			// appearance23
			// 
			appearance23.BorderColor = System.Drawing.Color.Lime;
			appearance23.Image = 0;
			this.lblButton4.Appearance = appearance23;
			this.lblButton4.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
			this.lblButton4.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
			this.lblButton4.ImageList = this.ilGumbi;
			this.lblButton4.ImageSize = new System.Drawing.Size(88, 84);
			this.lblButton4.Location = new System.Drawing.Point(14, 204);
			this.lblButton4.Name = "lblButton4";
			this.lblButton4.Size = new System.Drawing.Size(88, 84);
			this.lblButton4.TabIndex = 33;
			this.lblButton4.Tag = "51";
			this.lblButton4.Click += new System.EventHandler(this.lblButton_Click);
			// 
			// appearance24
			// 
			appearance24.BorderColor = System.Drawing.Color.Lime;
			appearance24.Image = 0;
			this.lblButton3.Appearance = appearance24;
			this.lblButton3.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
			this.lblButton3.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
			this.lblButton3.ImageList = this.ilGumbi;
			this.lblButton3.ImageSize = new System.Drawing.Size(88, 84);
			this.lblButton3.Location = new System.Drawing.Point(106, 116);
			this.lblButton3.Name = "lblButton3";
			this.lblButton3.Size = new System.Drawing.Size(88, 84);
			this.lblButton3.TabIndex = 32;
			this.lblButton3.Tag = "51";
			this.lblButton3.Click += new System.EventHandler(this.lblButton_Click);
			// 
			// appearance25
			// 
			appearance25.BorderColor = System.Drawing.Color.Lime;
			appearance25.Image = 0;
			this.lblButton2.Appearance = appearance25;
			this.lblButton2.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
			this.lblButton2.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
			this.lblButton2.ImageList = this.ilGumbi;
			this.lblButton2.ImageSize = new System.Drawing.Size(88, 84);
			this.lblButton2.Location = new System.Drawing.Point(14, 116);
			this.lblButton2.Name = "lblButton2";
			this.lblButton2.Size = new System.Drawing.Size(88, 84);
			this.lblButton2.TabIndex = 31;
			this.lblButton2.Tag = "51";
			this.lblButton2.Click += new System.EventHandler(this.lblButton_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 12);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(191, 281);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 35;
			this.pictureBox1.TabStop = false;
			// 
			// appearance26
			// 
			appearance26.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
			appearance26.TextVAlignAsString = "Middle";
			this.ultraLabel19.Appearance = appearance26;
			this.ultraLabel19.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.ultraLabel19.Location = new System.Drawing.Point(208, 16);
			this.ultraLabel19.Name = "ultraLabel19";
			this.ultraLabel19.Size = new System.Drawing.Size(88, 21);
			this.ultraLabel19.TabIndex = 38;
			this.ultraLabel19.Text = "Vrsta";
			// 
			// appearance27
			// 
			appearance27.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
			appearance27.TextVAlignAsString = "Middle";
			this.ultraLabel22.Appearance = appearance27;
			this.ultraLabel22.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.ultraLabel22.Location = new System.Drawing.Point(208, 44);
			this.ultraLabel22.Name = "ultraLabel22";
			this.ultraLabel22.Size = new System.Drawing.Size(88, 21);
			this.ultraLabel22.TabIndex = 40;
			this.ultraLabel22.Text = "Sličica";
			// 
			// ultraGroupBox2
			// 
			this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.ultraGroupBox2.BackColorInternal = System.Drawing.Color.Transparent;
			this.ultraGroupBox2.BorderStyle = GroupBoxBorderStyle.RoundedSolid;
			this.ultraGroupBox2.Controls.Add(this.controlHolder);
			this.ultraGroupBox2.Controls.Add(this.lblButton0);
			this.ultraGroupBox2.Controls.Add(this.lblButton1);
			this.ultraGroupBox2.Controls.Add(this.lblButton5);
			this.ultraGroupBox2.Controls.Add(this.lblButton4);
			this.ultraGroupBox2.Controls.Add(this.lblButton3);
			this.ultraGroupBox2.Controls.Add(this.lblButton2);
			this.ultraGroupBox2.Controls.Add(this.pictureBox1);
			this.ultraGroupBox2.Controls.Add(this.ultraLabel19);
			this.ultraGroupBox2.Controls.Add(this.ultraLabel22);
			this.ultraGroupBox2.Controls.Add(this.cmbButtonPic);
			this.ultraGroupBox2.Controls.Add(this.cmbButtonType);
			this.ultraGroupBox2.Controls.Add(this.ultraLabelButtonText);
			this.ultraGroupBox2.Controls.Add(this.txtButtonText);
			this.ultraGroupBox2.Controls.Add(this.lblButtonTextHint);
			this.ultraGroupBox2.Controls.Add(this.ultraLabelTabColor);
			this.ultraGroupBox2.Controls.Add(this.btnTabColor);
			this.ultraGroupBox2.Controls.Add(this.btnClearTabColor);
			this.ultraGroupBox2.Controls.Add(this.ultraLabelIcon);
			this.ultraGroupBox2.Controls.Add(this.picIcon);
			this.ultraGroupBox2.Controls.Add(this.btnIcon);
			this.ultraGroupBox2.Controls.Add(this.lblIconName);
			this.ultraGroupBox2.Controls.Add(this.lblTabColorName);
			this.ultraGroupBox2.Controls.Add(this.picPreview);
			this.ultraGroupBox2.Location = new System.Drawing.Point(0, 36);
			this.ultraGroupBox2.Name = "ultraGroupBox2";
			this.ultraGroupBox2.Size = new System.Drawing.Size(624, 428);
			this.ultraGroupBox2.TabIndex = 46;
			// 
			// controlHolder
			// 
			this.controlHolder.Controls.Add(this.ultraTabSharedControlsPage1);
			this.controlHolder.Controls.Add(this.pageCalneRa);
			this.controlHolder.Controls.Add(this.pageFireExplorer);
			this.controlHolder.Controls.Add(this.pageDirektan);
			this.controlHolder.Controls.Add(this.pageHistory);
			this.controlHolder.Controls.Add(this.ultraTabPageControl1);
			this.controlHolder.Controls.Add(this.pageFireAdder);
			this.controlHolder.Location = new System.Drawing.Point(204, 250);
			this.controlHolder.Name = "controlHolder";
			this.controlHolder.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.controlHolder.Size = new System.Drawing.Size(412, 172);
			this.controlHolder.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.StateButtons;
			this.controlHolder.TabIndex = 58;
			ultraTab1.Key = "Prazna";
			ultraTab1.TabPage = this.ultraTabPageControl1;
			ultraTab1.Text = "Prazna";
			ultraTab2.Key = "CalneRa";
			ultraTab2.TabPage = this.pageCalneRa;
			ultraTab2.Text = "CalneRa";
			ultraTab3.Key = "FireExplorer";
			ultraTab3.TabPage = this.pageFireExplorer;
			ultraTab3.Text = "FireExplorer";
			ultraTab4.Key = "Direktan";
			ultraTab4.TabPage = this.pageDirektan;
			ultraTab4.Text = "Direktan";
			ultraTab5.Key = "History";
			ultraTab5.TabPage = this.pageHistory;
			ultraTab5.Text = "History";
			ultraTab6.Key = "FireAdder";
			ultraTab6.TabPage = this.pageFireAdder;
			ultraTab6.Text = "FireAdder";
			this.controlHolder.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4,
            ultraTab5,
            ultraTab6});
			this.controlHolder.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.controlHolder_SelectedTabChanged);
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(412, 172);
			// 
			// apQuickInfo
			// 
			apQuickInfo.ForeColor = System.Drawing.Color.FromArgb(35, 56, 95);
			this.lblQucikInfo.Appearance = apQuickInfo;
			this.lblQucikInfo.BackColorInternal = System.Drawing.Color.Transparent;
			this.lblQucikInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.lblQucikInfo.Location = new System.Drawing.Point(8, 32);
			this.lblQucikInfo.Name = "lblQucikInfo";
			this.lblQucikInfo.Size = new System.Drawing.Size(592, 32);
			this.lblQucikInfo.TabIndex = 2;
			this.lblQucikInfo.Text = "Kliknite na tipku da bi tu tipku odabrali za konfiguriranje.  Nakon toga, odaberi" +
				"te vrstu naredbe koja se izvršava pritiskom na tu tipku, i ostale parametre te " +
				"naredbe.";
			// 
			// dvButtons
			// 
			this.dvButtons.Table = this.dsSettings.LibraryButtons;
			// 
			// TipkeForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(624, 544);
			this.Controls.Add(this.ultraGroupBox2);
			this.Name = "TipkeForm";
			this.Text = "Baza pjesama - Tipke za pristup";
			this.Controls.SetChildIndex(this.lblTitle, 0);
			this.Controls.SetChildIndex(this.ultraGroupBox2, 0);
			this.Controls.SetChildIndex(this.ultraGroupBox1, 0);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dsValues)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsSettings)).EndInit();
			this.pageCalneRa.ResumeLayout(false);
			this.pageCalneRa.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbButtonCategory)).EndInit();
			this.pageFireExplorer.ResumeLayout(false);
			this.pageFireExplorer.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtLimitButtonDir)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbButtonCategory2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtStartButtonDir)).EndInit();
			this.pageFireAdder.ResumeLayout(false);
			this.pageFireAdder.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbButtonCategory3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbButtonPic)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbButtonType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtButtonText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picPreview)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
			this.ultraGroupBox2.ResumeLayout(false);
			this.ultraGroupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.controlHolder)).EndInit();
			this.controlHolder.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dvButtons)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Each bitmap goes both to button label i and to picture combo row i, so row index and
		/// label number match; a failed load leaves the designer image in place. The label click at
		/// the end sets activeButton and the row filter before any binding can raise
		/// cmbButtonPic_ValueChanged, which dereferences activeButton.
		/// </summary>
		public override void BindControls()
		{
			Bitmap image;
			if (Program.RM.LoadBitmap(out image, "libBack.normal"))
				this.pictureBox1.Image = image;
			Bitmap bitmap;
			if (Program.RM.LoadBitmap(out bitmap, "empty_button.normal"))
			{
				lblButton0.Appearance.Image = cmbButtonPic.Rows[0].Appearance.Image = bitmap;
			}
			Bitmap bitmap1;
			if (Program.RM.LoadBitmap(out bitmap1, "direct.normal"))
			{
				lblButton1.Appearance.Image = cmbButtonPic.Rows[1].Appearance.Image = bitmap1;
			}
			Bitmap bitmap2;
			if (Program.RM.LoadBitmap(out bitmap2, "music.normal"))
			{
				lblButton2.Appearance.Image = cmbButtonPic.Rows[2].Appearance.Image = bitmap2;
			}
			Bitmap bitmap3;
			if (Program.RM.LoadBitmap(out bitmap3, "jingles.normal"))
			{
				lblButton3.Appearance.Image = cmbButtonPic.Rows[3].Appearance.Image = bitmap3;
			}
			Bitmap bitmap4;
			if (Program.RM.LoadBitmap(out bitmap4, "news.normal"))
			{
				lblButton4.Appearance.Image = cmbButtonPic.Rows[4].Appearance.Image = bitmap4;
			}
			Bitmap bitmap5;
			if (Program.RM.LoadBitmap(out bitmap5, "spots.normal"))
			{
				lblButton5.Appearance.Image = cmbButtonPic.Rows[5].Appearance.Image = bitmap5;
			}
			// The columns must exist before txtButtonText is bound to ButtonTextColumn below.
			this.EnsureStringColumn(ButtonTextColumn);
			this.EnsureStringColumn(ButtonTabColorColumn);
			this.EnsureStringColumn(ButtonIconColumn);
			this.lblButton_Click(this.lblButton0, null);
			this.cmbButtonPic.DataBindings.Add(new Binding("Value", this.dvButtons, "ButtonXIndex"));
			this.cmbButtonCategory.DataBindings.Add(new Binding("Value", this.dvButtons, "ButtonXCategoryID"));
			this.cmbButtonCategory2.DataBindings.Add(new Binding("Value", this.dvButtons, "ButtonXCategoryID"));
			this.cmbButtonCategory3.DataBindings.Add(new Binding("Value", this.dvButtons, "ButtonXCategoryID"));
			try
			{
				this.cmbButtonType.DataBindings.Add(new Binding("Value", this.dvButtons, "ButtonXCommandType"));
			}
			catch (Exception)
			{
				this.cmbButtonType.DataBindings.Add(new Binding("Value", this.dvButtons, "ButtonXCommandType"));
			}
			this.txtStartButtonDir.DataBindings.Add(new Binding("Value", this.dvButtons, "ButtonXStartDirectory"));
			this.txtLimitButtonDir.DataBindings.Add(new Binding("Value", this.dvButtons, "ButtonXLimitDirectory"));
			this.ultraTextEditor1.DataBindings.Add(new Binding("Value", this.dvButtons, "FadeOutX"));
			this.txtButtonText.DataBindings.Add(new Binding("Value", this.dvButtons, ButtonTextColumn));
			// Set only after every binding exists, so the first ShowButtonLook reads the filtered
			// row of button 0.
			this.lookReady = true;
			this.ShowButtonLook();
		}

		/// <summary>
		/// Adding a column gives existing rows DBNull, so they are filled with empty strings. Rows
		/// added later still get DBNull, which CurrentButtonValue turns into "".
		/// </summary>
		private void EnsureStringColumn(string columnName)
		{
			DataTable table = this.dsSettings.LibraryButtons;
			if (table.Columns.Contains(columnName))
				return;
			table.Columns.Add(columnName, typeof(string));
			foreach (DataRow row in table.Rows)
				row[columnName] = "";
		}

		/// <summary>
		/// With the row filter on ButtonNo, the binding manager's current item is the selected
		/// button's row.
		/// </summary>
		private DataRowView CurrentButtonRow()
		{
			return (DataRowView)this.BindingContext[dvButtons].Current;
		}

		private string CurrentButtonValue(string columnName)
		{
			object value = this.CurrentButtonRow()[columnName];
			return value == DBNull.Value ? "" : (string)value;
		}

		/// <summary>
		/// Refreshes the swatch, the icon glyph and its name from the current row, then asks for a
		/// preview. The icon button is disabled, with the catalog's error as its tooltip, when the
		/// icon catalog is unavailable.
		/// </summary>
		private void ShowButtonLook()
		{
			this.ShowTabColor(this.CurrentButtonValue(ButtonTabColorColumn).Trim());
			string icon = this.CurrentButtonValue(ButtonIconColumn).Trim();
			MaterialIconCatalog icons = MaterialIconCatalog.Shared;
			this.btnIcon.Enabled = icons.Available;
			this.toolTipLook.SetToolTip(this.btnIcon, icons.Available ? "Odaberi ikonu na sredini tipke" : icons.Error);
			ReplaceImage(this.picIcon, icons.RenderGlyph(icon, 22, Color.FromArgb(16, 33, 58)));
			this.lblIconName.Text = icon.Length == 0 ? "bez ikone" : icon;
			this.RequestPreview();
		}

		/// <summary>
		/// Button text is "" when the token is found in the palette, "-" when the token is empty
		/// and "?" when the token is unknown. An unavailable palette shows its error in the label
		/// and tooltips and skips the description.
		/// </summary>
		private void ShowTabColor(string token)
		{
			TabColorPaletteSnapshot palette = TabColorPalette.Current();
			TabColor color = palette.Find(token);
			this.btnTabColor.Appearance.BackColor = color == null ? TipkeForm.UnsetTabColorSwatch : color.Swatch;
			this.btnTabColor.Text = color != null ? "" : token.Length == 0 ? "-" : "?";
			if (!palette.Available)
			{
				this.lblTabColorName.Text = "paleta nije dostupna";
				this.toolTipLook.SetToolTip(this.btnTabColor, "Paleta boja nije dostupna: " + palette.Error + " Klik pokušava ponovno.");
				this.toolTipLook.SetToolTip(this.lblTabColorName, palette.Error);
				return;
			}
			this.lblTabColorName.Text = TabColorPickerForm.DescribeCurrent(palette, token);
			this.toolTipLook.SetToolTip(this.btnTabColor, "Odaberi boju jezičca iz palete BelveTroa");
			this.toolTipLook.SetToolTip(this.lblTabColorName, this.lblTabColorName.Text);
		}

		/// <summary>
		/// Swaps the image before disposing the old one, so the box never holds a disposed image;
		/// passing null just clears and disposes.
		/// </summary>
		private static void ReplaceImage(PictureBox pictureBox, Image image)
		{
			Image old = pictureBox.Image;
			pictureBox.Image = image;
			if (old != null)
				old.Dispose();
		}

		/// <summary>
		/// Writes straight to the current row and redraws the look, which also requests a new
		/// preview.
		/// </summary>
		private void SetCurrentButtonValue(string columnName, string value)
		{
			this.CurrentButtonRow()[columnName] = value;
			this.ShowButtonLook();
		}

		private void btnTabColor_Click(object sender, EventArgs e)
		{
			// Reloads instead of using Current so that each click retries a palette that failed to
			// load earlier.
			TabColorPaletteSnapshot palette = TabColorPalette.Reload();
			if (!palette.Available)
			{
				this.ShowTabColor(this.CurrentButtonValue(ButtonTabColorColumn).Trim());
				MessageBox.Show(this, "Paleta boja jezičca nije dostupna: " + palette.Error, "Boja jezičca", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			using (TabColorPickerForm picker = new TabColorPickerForm(palette, this.CurrentButtonValue(ButtonTabColorColumn).Trim()))
			{
				if (picker.ShowDialog(this) == DialogResult.OK)
					this.SetCurrentButtonValue(ButtonTabColorColumn, picker.SelectedToken);
			}
		}

		private void btnClearTabColor_Click(object sender, EventArgs e)
		{
			this.SetCurrentButtonValue(ButtonTabColorColumn, "");
		}

		private void btnIcon_Click(object sender, EventArgs e)
		{
			using (IconPickerForm picker = new IconPickerForm(MaterialIconCatalog.Shared, this.CurrentButtonValue(ButtonIconColumn).Trim()))
			{
				if (picker.ShowDialog(this) == DialogResult.OK)
					this.SetCurrentButtonValue(ButtonIconColumn, picker.SelectedIconName);
			}
		}

		private void txtButtonText_TextChanged(object sender, EventArgs e)
		{
			this.SchedulePreview();
		}

		/// <summary>
		/// Debounce: restarting the 300 ms timer on every keystroke means only a pause in typing
		/// fires previewTimer_Tick.
		/// </summary>
		private void SchedulePreview()
		{
			if (!this.lookReady)
				return;
			this.previewTimer.Stop();
			this.previewTimer.Start();
		}

		private void previewTimer_Tick(object sender, EventArgs e)
		{
			this.previewTimer.Stop();
			this.RequestPreview();
		}

		/// <summary>
		/// Builds a request from the picture index (null or DBNull counts as 0), the tab colour
		/// token, the icon if the renderer accepts it (otherwise "") and the label text. It returns
		/// early when the request's key equals the last one. A non-empty token that is missing from
		/// the palette gives a failure result at once, without queueing a render.
		/// </summary>
		private void RequestPreview()
		{
			if (!this.lookReady)
				return;
			// Any pending debounce is cancelled because this request already covers the latest
			// text.
			this.previewTimer.Stop();

			object pictureIndex = this.cmbButtonPic.Value;
			int picture = pictureIndex == null || pictureIndex == DBNull.Value
				? 0
				: Convert.ToInt32(pictureIndex, CultureInfo.InvariantCulture);
			string token = this.CurrentButtonValue(ButtonTabColorColumn).Trim();
			string icon = this.CurrentButtonValue(ButtonIconColumn).Trim();
			LibraryButtonPreviewRequest request = new LibraryButtonPreviewRequest(
				picture,
				token,
				LibraryButtonPreviewRenderer.IsValidIcon(icon) ? icon : "",
				this.txtButtonText.Text);
			if (request.Key == this.latestPreviewKey)
				return;
			// Recorded before submitting, so a slower, older result that arrives later fails the
			// key check in ShowPreview.
			this.latestPreviewKey = request.Key;

			TabColorPaletteSnapshot palette = TabColorPalette.Current();
			if (token.Length > 0 && palette.Find(token) == null)
			{
				this.ShowPreview(LibraryButtonPreviewResult.Failure(request, palette.Available
					? "boja jezičca '" + token + "' nije u paleti BelveTroa"
					: "paleta boja nije dostupna: " + palette.Error));
				return;
			}

			LibraryButtonPreviewQueue.Submit(request, this.OnPreviewCompleted);
		}

		/// <summary>
		/// The callback may arrive off the UI thread; posting moves ShowPreview onto the captured
		/// context, where touching controls is allowed.
		/// </summary>
		private void OnPreviewCompleted(LibraryButtonPreviewResult result)
		{
			this.uiContext.Post(delegate(object state) { this.ShowPreview(result); }, null);
		}

		private static void DisposeResult(LibraryButtonPreviewResult result)
		{
			if (result.Image != null)
				result.Image.Dispose();
		}

		/// <summary>
		/// Results that are stale or arrive after the form is disposed only have their image
		/// released. A LabelFits of null counts as fitting, so the plain hint is shown. On success
		/// the image is scaled into a new bitmap and the original is disposed.
		/// </summary>
		private void ShowPreview(LibraryButtonPreviewResult result)
		{
			if (this.IsDisposed || result.Request.Key != this.latestPreviewKey)
			{
				DisposeResult(result);
				return;
			}

			bool tooLong = result.LabelFits.HasValue && !result.LabelFits.Value;
			this.lblButtonTextHint.Text = tooLong ? LabelTooLong : LabelHint;
			this.lblButtonTextHint.Appearance.ForeColor = tooLong ? WarningColor : HintColor;

			if (result.Image == null)
			{
				ReplaceImage(this.picPreview, this.UnavailablePreview());
				this.toolTipLook.SetToolTip(this.picPreview, "Pregled nije dostupan: " + result.Error);
				return;
			}
			ReplaceImage(this.picPreview, ScaleNearestNeighbor(result.Image, PreviewScale));
			result.Image.Dispose();
			this.toolTipLook.SetToolTip(this.picPreview, "Pregled tipke kako je crta BelveTro (dvostruka veličina)");
		}

		/// <summary>
		/// Output is scale times each side, e.g. 88x84 at 2 becomes 176x168. Nearest-neighbour
		/// sampling with a half-pixel offset keeps each source pixel a sharp 2x2 block instead of
		/// blurring or shifting it.
		/// </summary>
		private static Bitmap ScaleNearestNeighbor(Bitmap source, int scale)
		{
			Bitmap preview = new Bitmap(source.Width * scale, source.Height * scale);
			using (Graphics graphics = Graphics.FromImage(preview))
			{
				graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
				graphics.PixelOffsetMode = PixelOffsetMode.Half;
				graphics.DrawImage(source, new Rectangle(0, 0, preview.Width, preview.Height));
			}
			return preview;
		}

		private Bitmap UnavailablePreview()
		{
			// 176x168 matches a doubled 88x84 button, so the placeholder takes the same space as a
			// real preview.
			Bitmap preview = new Bitmap(176, 168);
			using (Graphics graphics = Graphics.FromImage(preview))
			{
				graphics.Clear(Color.White);
				TextRenderer.DrawText(graphics, "Pregled nije dostupan", this.Font, new Rectangle(0, 0, preview.Width, preview.Height), Color.FromArgb(102, 120, 146), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
			}
			return preview;
		}

		/// <summary>
		/// Maps 0 to 5 onto the button labels; any other id gives null.
		/// </summary>
		private UltraLabel FindButton(int id)
		{
			switch (id)
			{
			case 0:
				return this.lblButton0;
			case 1:
				return this.lblButton1;
			case 2:
				return this.lblButton2;
			case 3:
				return this.lblButton3;
			case 4:
				return this.lblButton4;
			case 5:
				return this.lblButton5;
			default:
				return null;
			}
		}

		/// <summary>
		/// The start directory is corrected and the pending edit committed while the old row is
		/// still current, so both land in that row before the filter changes. The button number is
		/// the last character of the control's name, e.g. lblButton3 gives "ButtonNo = 3", so this
		/// only works for single-digit numbers.
		/// </summary>
		private void lblButton_Click(object sender, EventArgs e)
		{
			this.CorrectStartButtonDir();
			this.BindingContext[this.dvButtons].EndCurrentEdit();
			this.lblButton0.BorderStyleInner = this.lblButton1.BorderStyleInner = this.lblButton2.BorderStyleInner = this.lblButton3.BorderStyleInner = this.lblButton4.BorderStyleInner = this.lblButton5.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
			this.lblButton0.BorderStyleOuter = this.lblButton1.BorderStyleOuter = this.lblButton2.BorderStyleOuter = this.lblButton3.BorderStyleOuter = this.lblButton4.BorderStyleOuter = this.lblButton5.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
			UltraLabel ult = (UltraLabel)sender;
			ult.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.Solid;
			ult.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
			this.activeButton = (UltraLabel)sender;
			string name = this.activeButton.Name.Substring(this.activeButton.Name.Length - 1, 1);
			this.dvButtons.RowFilter = "ButtonNo = " + name;
			// Skipped during BindControls' first call, before the bindings and look columns are in
			// use.
			if (this.lookReady)
				this.ShowButtonLook();
		}

		private void cmbButtonType_ValueChanged(object sender, EventArgs e)
		{
			if (this.cmbButtonType.Value != null)
			{
				// The combo's value is the command type number that EnableButtonFields maps to a
				// tab page.
				int selIndex = int.Parse(this.cmbButtonType.Value.ToString());
				this.EnableButtonFields(selIndex);
			}
		}

		private void cmbButtonPic_ValueChanged(object sender, EventArgs e)
		{
			// Takes the selected row's Value cell, which is null if no row is selected, as the
			// active label's image; a plain number indexes the label's ImageList, as the
			// designer's Image = 0 does.
			this.activeButton.Appearance.Image = this.cmbButtonPic.SelectedRow?.Cells["Value"]?.Value;
			this.SchedulePreview();
		}

		private void EnableButtonFields(int item)
		{
			// Command types 0 to 5 pick their page; the numbers do not follow tab order (2 is
			// Direktan, 3 is FireExplorer), and any other value shows the empty Prazna page.
			switch (item)
			{
			case 0:
				this.controlHolder.SelectedTab = this.controlHolder.Tabs["Prazna"];
				break;
			case 1:
				this.controlHolder.SelectedTab = this.controlHolder.Tabs["CalneRa"];
				break;
			case 2:
				this.controlHolder.SelectedTab = this.controlHolder.Tabs["Direktan"];
				break;
			case 3:
				this.controlHolder.SelectedTab = this.controlHolder.Tabs["FireExplorer"];
				break;
			case 4:
				this.controlHolder.SelectedTab = this.controlHolder.Tabs["History"];
				break;
			case 5:
				this.controlHolder.SelectedTab = this.controlHolder.Tabs["FireAdder"];
				break;
			default:
				this.controlHolder.SelectedTab = this.controlHolder.Tabs["Prazna"];
				break;
			}
		}

		public override void UpdateData()
		{
			// Correction first, so that EndCurrentEdit commits the corrected start directory
			// before base.UpdateData saves.
			this.CorrectStartButtonDir();
			this.BindingContext[this.dvButtons].EndCurrentEdit();
			base.UpdateData();
		}

		/// <summary>
		/// Case-insensitively keeps the start directory only if it equals the limit or lies under
		/// it; otherwise it is replaced by the limit text. With limit C:\Music the prefix is
		/// c:\music\, so C:\Music\Rock stays and C:\Other becomes C:\Music. An empty limit gives an
		/// empty prefix, which every start directory matches, so nothing changes.
		/// </summary>
		private void CorrectStartButtonDir()
		{
			string limitdir = this.txtLimitButtonDir.Text.ToLower();
			string startdir = this.txtStartButtonDir.Text.ToLower();
			string limitStartDir = limitdir;
			// Appending the separator stops a sibling such as C:\Music2 from counting as inside
			// C:\Music.
			if (limitStartDir.Length > 0 && limitStartDir.Substring(limitStartDir.Length - 1, 1) != "\\")
				limitStartDir += "\\";
			if (!(startdir != limitdir && !startdir.StartsWith(limitStartDir)))
				return;
			this.txtStartButtonDir.Text = this.txtLimitButtonDir.Text;
		}

		private void txtStartButtonDir_ValueChanged(object sender, EventArgs e)
		{
		}

		private void txtLimitButtonDir_ValueChanged(object sender, EventArgs e)
		{
		}

		private void controlHolder_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
		{
		}
	}
}
