/*
 * Hosts the settings window: a left-hand explorer bar of pages, where each item key is looked up
 * in a table of type names and the matching page form is built by reflection and put in place of
 * label1. This form owns the master dsSettings and dsValues. Each new page gets merged copies of
 * them, and UpdateDataOnLastForm copies the outgoing page's edits back before a page switch or a
 * save. On load it redraws the bar's images with localized text, loads settings, checks the
 * database and picks the starting page, and it exits if settings fail to load. After load, page
 * changes are refused while the database is marked invalid, and OK saves the settings and exits.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using BelveTro.Common;
using LanguageManager = BelveTro.Common.LanguageManager;
using BelveTro.UI;
using BelveTro.Tools;

namespace BelveTro.ControlPanel
{
	public class ControlPanelMainForm : FormTiled
	{
		/// <summary>
		/// The page form currently shown. It is null until the first page opens, and it is closed
		/// and replaced on every page switch.
		/// </summary>
		private System.Windows.Forms.Form _lastForm = null;
		private DataAccess _da;
		private bool _DBValid;
		private string _DBPath;
		/// <summary>
		/// Set by the database check in the Load handler and handed to the database page
		/// (BazaPodatakaForm) when that page is created.
		/// </summary>
		private bool _staraBaza = false;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private BelveTro.UI.InsideMover insideMover1;

		/// <summary>
		/// Pairs an explorer-bar item key with the full name of the page form type to create for
		/// it.
		/// </summary>
		private struct KeyToForm
		{
			public string Key;
			public string FormType;

			public KeyToForm(string K, string FT)
			{
				Key = K;
				FormType = FT;
			}
		}

		/// <summary>
		/// Keys must match the navigator item keys exactly, because lookup is a plain string
		/// comparison. An item whose key has no entry here, such as "opcije.timesync", leaves the
		/// current page in place.
		/// </summary>
		private KeyToForm[] _keyForms =
			new KeyToForm[] {new KeyToForm("audio.kanali", "BelveTro.ControlPanel.Audio.KanaliForm"),
								new KeyToForm("audio.precuing", "BelveTro.ControlPanel.Audio.PrecuingForm"),
								new KeyToForm("audio.bufferi", "BelveTro.ControlPanel.Audio.BufferiForm"),
								new KeyToForm("audio.resampling", "BelveTro.ControlPanel.Audio.ResamplingForm"),
								new KeyToForm("audio.naprednomiksanje", "BelveTro.ControlPanel.Audio.NaprednoMiksanjeForm"),
								new KeyToForm("audio.wavein", "BelveTro.ControlPanel.Audio.UlazniKanaliForm"),
								new KeyToForm("audio.pool", "BelveTro.ControlPanel.Audio.PoolForm"), 
								new KeyToForm("datoteke.bazapodataka", "BelveTro.ControlPanel.Datoteke.BazaPodatakaForm"), 
								new KeyToForm("datoteke.direktoriji", "BelveTro.ControlPanel.Datoteke.DirektorijiForm"), 
								new KeyToForm("datoteke.zamjenadirektorija", "BelveTro.ControlPanel.Datoteke.ZamjenaDirektorijaForm"), 
								new KeyToForm("bazapjesama.tipke", "BelveTro.ControlPanel.BazaPjesama.TipkeForm"),
								new KeyToForm("bazapjesama.boje", "BelveTro.ControlPanel.BazaPjesama.BojeForm"), 
								new KeyToForm("bazapjesama.starostpjesme", "BelveTro.ControlPanel.BazaPjesama.StarostPjesmeForm"), 
								new KeyToForm("bazapjesama.pregleddiskova", "BelveTro.ControlPanel.BazaPjesama.PregledDiskovaForm"), 
								new KeyToForm("bazapjesama.sweeperi", "BelveTro.ControlPanel.BazaPjesama.SweeperiForm"), 
								new KeyToForm("cyrania.baza", "BelveTro.ControlPanel.CyraNia.CyraNiaDbForm"),
								new KeyToForm("cyrania.defuser", "BelveTro.ControlPanel.CyraNia.CyraNiaUserForm"),
								new KeyToForm("logmonitor.rds", "BelveTro.ControlPanel.FireLogMonitor.RdsForm"),
								new KeyToForm("logmonitor.lokacijedirektorija", "BelveTro.ControlPanel.FireLogMonitor.LokacijeDirektorijaForm"), 
								new KeyToForm("logmonitor.zamjene", "BelveTro.ControlPanel.FireLogMonitor.ZamjeneForm"),
								new KeyToForm("logmonitor.web", "BelveTro.ControlPanel.FireLogMonitor.WebForm"),
								new KeyToForm("firesave.osnovno", "BelveTro.ControlPanel.FireSave.OsnovnoForm"),
								new KeyToForm("licenciranje.unos", "BelveTro.ControlPanel.Licenciranje.UnosForm"),
								new KeyToForm("datoteke.historyfolders", "BelveTro.ControlPanel.Datoteke.HistoryDirektorijiForm"),
								new KeyToForm("opcije.kompatibilnost", "BelveTro.ControlPanel.Opcije.KompatibilnostForm"),
								new KeyToForm("opcije.calnera", "BelveTro.ControlPanel.Opcije.CalneRaForm"),
								new KeyToForm("opcije.userinterface", "BelveTro.ControlPanel.Opcije.UserInterfaceForm"),
								new KeyToForm("opcije.rotation", "BelveTro.ControlPanel.Opcije.RotationForm"),
								new KeyToForm("opcije.externalcontroller", "BelveTro.ControlPanel.Opcije.ExternalControlForm"),
								new KeyToForm("opcije.firestatupload", "BelveTro.ControlPanel.Opcije.FireStatUploadForm"),
								new KeyToForm("experimental.naprednomiksanje", "BelveTro.ControlPanel.Opcije.ExperimentalForm"),
								};


		/// <summary>
		/// Scans the table linearly and builds the first match through its parameterless
		/// constructor. Type.GetType with a namespace-qualified name and no assembly name searches
		/// only the calling assembly and mscorlib, so page types must live in this assembly.
		/// Returns null when the key is not in the table.
		/// </summary>
		private Form FormFromKey(string Key)
		{
			foreach (KeyToForm KTF in _keyForms)
			{
				if (Key == KTF.Key)
				{
					Type myType = Type.GetType(KTF.FormType);

					// The "as" cast gives null if the created object is not a Form, and the caller
					// then ignores it.
					return myType.GetConstructor(Type.EmptyTypes).Invoke(null) as Form;
				}
			}
			return null;
		}


		private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar navigator;
		/// <summary>
		/// Placeholder that marks where the page goes. It is passed to FormUtils.ReplaceControl
		/// together with each new page.
		/// </summary>
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Master copy of the settings. Pages edit their own merged copies, and this copy is what
		/// SaveSettings writes.
		/// </summary>
		private dsSettings dsSettings;
		private dsValues dsValues;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.PictureBox pictureBox1;
		private Components.FormatPainter formatPainter;
		private Infragistics.Win.Misc.UltraButton cmdClose;
		private Infragistics.Win.Misc.UltraButton cmdPrev;
		private Infragistics.Win.Misc.UltraButton cmdNext;
		private Infragistics.Win.Misc.UltraButton cmdOK;
		private System.ComponentModel.IContainer components;

		public ControlPanelMainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem6 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem7 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem8 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem9 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem10 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem11 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem12 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem13 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem14 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem15 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem16 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem17 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem18 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup6 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem19 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup7 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem20 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem21 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem22 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem23 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem24 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem25 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance68 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem26 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem27 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance69 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance70 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup8 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem28 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance71 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance73 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem29 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance74 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup9 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem30 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance75 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlPanelMainForm));
			this.insideMover1 = new BelveTro.UI.InsideMover(this.components);
			this.navigator = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
			this.label1 = new System.Windows.Forms.Label();
			this.dsSettings = new BelveTro.ControlPanel.dsSettings();
			this.dsValues = new BelveTro.ControlPanel.dsValues();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.formatPainter = new Components.FormatPainter(this.components);
			this.cmdClose = new Infragistics.Win.Misc.UltraButton();
			this.cmdPrev = new Infragistics.Win.Misc.UltraButton();
			this.cmdNext = new Infragistics.Win.Misc.UltraButton();
			this.cmdOK = new Infragistics.Win.Misc.UltraButton();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.navigator)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsSettings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsValues)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// insideMover1
			// 
			this.insideMover1.ControlToMove = this;
			// 
			// navigator
			// 
			this.navigator.AcceptsFocus = Infragistics.Win.DefaultableBoolean.False;
			appearance14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(147)))), ((int)(((byte)(162)))));
			appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			appearance14.BorderColor = System.Drawing.Color.Transparent;
			appearance14.ForeColor = System.Drawing.Color.White;
			appearance14.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance14.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.navigator.Appearance = appearance14;
			this.navigator.ColumnSpacing = 0;
			this.navigator.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			ultraExplorerBarGroup1.Expanded = false;
			ultraExplorerBarItem1.Key = "audio.kanali";
			appearance15.Image = ((object)(resources.GetObject("appearance14.Image")));
			ultraExplorerBarItem1.Settings.AppearancesLarge.Appearance = appearance15;
			appearance16.Image = ((object)(resources.GetObject("appearance15.Image")));
			ultraExplorerBarItem1.Settings.AppearancesLarge.CheckedAppearance = appearance16;
			appearance17.Image = ((object)(resources.GetObject("appearance16.Image")));
			ultraExplorerBarItem1.Settings.AppearancesLarge.HotTrackAppearance = appearance17;
			ultraExplorerBarItem1.Text = "Kanali";
			ultraExplorerBarItem2.Key = "audio.precuing";
			appearance18.Image = ((object)(resources.GetObject("appearance17.Image")));
			ultraExplorerBarItem2.Settings.AppearancesLarge.Appearance = appearance18;
			appearance19.Image = ((object)(resources.GetObject("appearance18.Image")));
			ultraExplorerBarItem2.Settings.AppearancesLarge.CheckedAppearance = appearance19;
			appearance20.Image = ((object)(resources.GetObject("appearance19.Image")));
			ultraExplorerBarItem2.Settings.AppearancesLarge.HotTrackAppearance = appearance20;
			ultraExplorerBarItem2.Text = "Precuing";
			ultraExplorerBarItem2.Visible = false;
			ultraExplorerBarItem3.Key = "audio.bufferi";
			appearance21.Image = ((object)(resources.GetObject("appearance20.Image")));
			ultraExplorerBarItem3.Settings.AppearancesLarge.Appearance = appearance21;
			appearance22.Image = ((object)(resources.GetObject("appearance21.Image")));
			ultraExplorerBarItem3.Settings.AppearancesLarge.CheckedAppearance = appearance22;
			appearance23.Image = ((object)(resources.GetObject("appearance22.Image")));
			ultraExplorerBarItem3.Settings.AppearancesLarge.HotTrackAppearance = appearance23;
			ultraExplorerBarItem3.Text = "Bufferi";
			ultraExplorerBarItem4.Key = "audio.resampling";
			appearance24.Image = ((object)(resources.GetObject("appearance23.Image")));
			ultraExplorerBarItem4.Settings.AppearancesLarge.Appearance = appearance24;
			appearance25.Image = ((object)(resources.GetObject("appearance24.Image")));
			ultraExplorerBarItem4.Settings.AppearancesLarge.CheckedAppearance = appearance25;
			appearance26.Image = ((object)(resources.GetObject("appearance25.Image")));
			ultraExplorerBarItem4.Settings.AppearancesLarge.HotTrackAppearance = appearance26;
			ultraExplorerBarItem4.Text = "Resampling";
			ultraExplorerBarItem4.Visible = false;
			ultraExplorerBarItem5.Key = "audio.naprednomiksanje";
			ultraExplorerBarItem5.Text = "Napredno miksanje";
			ultraExplorerBarItem5.Visible = false;
			ultraExplorerBarItem6.Key = "audio.wavein";
			ultraExplorerBarItem6.Text = "Ulazni kanali";
			ultraExplorerBarItem7.Key = "audio.pool";
			ultraExplorerBarItem7.Text = "Učitavanje unaprijed";
			ultraExplorerBarGroup1.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
																													  ultraExplorerBarItem1,
																													  ultraExplorerBarItem2,
																													  ultraExplorerBarItem3,
																													  ultraExplorerBarItem4,
																													  ultraExplorerBarItem5,
																													  ultraExplorerBarItem6,
																													  ultraExplorerBarItem7});
			appearance27.Image = ((object)(resources.GetObject("appearance26.Image")));
			ultraExplorerBarGroup1.Settings.AppearancesLarge.ActiveHeaderAppearance = appearance27;
			appearance28.Image = ((object)(resources.GetObject("appearance27.Image")));
			ultraExplorerBarGroup1.Settings.AppearancesLarge.HeaderAppearance = appearance28;
			appearance29.Image = ((object)(resources.GetObject("appearance28.Image")));
			ultraExplorerBarGroup1.Settings.AppearancesLarge.HeaderHotTrackAppearance = appearance29;
			appearance30.BackColor = System.Drawing.Color.Black;
			appearance30.Image = ((object)(resources.GetObject("appearance29.Image")));
			appearance30.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance30.ImageVAlign = Infragistics.Win.VAlign.Middle;
			ultraExplorerBarGroup1.Settings.AppearancesSmall.HeaderAppearance = appearance30;
			appearance31.BackColor = System.Drawing.Color.Black;
			appearance31.Image = ((object)(resources.GetObject("appearance30.Image")));
			appearance31.ImageHAlign = Infragistics.Win.HAlign.Left;
			appearance31.ImageVAlign = Infragistics.Win.VAlign.Middle;
			ultraExplorerBarGroup1.Settings.AppearancesSmall.SelectedHeaderAppearance = appearance31;
			ultraExplorerBarGroup1.Settings.HotTracking = Infragistics.Win.DefaultableBoolean.True;
			ultraExplorerBarGroup1.Settings.ItemAreaInnerMargins.Bottom = 0;
			ultraExplorerBarGroup1.Settings.ItemAreaInnerMargins.Left = 0;
			ultraExplorerBarGroup1.Settings.ItemAreaInnerMargins.Right = 0;
			ultraExplorerBarGroup1.Settings.ItemAreaInnerMargins.Top = 0;
			ultraExplorerBarGroup1.Settings.ItemAreaOuterMargins.Bottom = 0;
			ultraExplorerBarGroup1.Settings.ItemAreaOuterMargins.Left = 0;
			ultraExplorerBarGroup1.Settings.ItemAreaOuterMargins.Right = 0;
			ultraExplorerBarGroup1.Settings.ItemAreaOuterMargins.Top = 0;
			ultraExplorerBarGroup1.Text = "Audio";
			ultraExplorerBarGroup2.Expanded = false;
			ultraExplorerBarItem8.Key = "datoteke.bazapodataka";
			appearance32.Image = ((object)(resources.GetObject("appearance31.Image")));
			ultraExplorerBarItem8.Settings.AppearancesLarge.Appearance = appearance32;
			appearance33.Image = ((object)(resources.GetObject("appearance32.Image")));
			ultraExplorerBarItem8.Settings.AppearancesLarge.CheckedAppearance = appearance33;
			appearance34.Image = ((object)(resources.GetObject("appearance33.Image")));
			ultraExplorerBarItem8.Settings.AppearancesLarge.HotTrackAppearance = appearance34;
			ultraExplorerBarItem8.Text = "Baza podataka";
			ultraExplorerBarItem9.Key = "datoteke.direktoriji";
			appearance35.Image = ((object)(resources.GetObject("appearance34.Image")));
			ultraExplorerBarItem9.Settings.AppearancesLarge.Appearance = appearance35;
			appearance36.Image = ((object)(resources.GetObject("appearance35.Image")));
			ultraExplorerBarItem9.Settings.AppearancesLarge.CheckedAppearance = appearance36;
			appearance37.Image = ((object)(resources.GetObject("appearance36.Image")));
			ultraExplorerBarItem9.Settings.AppearancesLarge.HotTrackAppearance = appearance37;
			ultraExplorerBarItem9.Text = "Direktoriji";
			ultraExplorerBarItem10.Key = "datoteke.zamjenadirektorija";
			appearance38.Image = ((object)(resources.GetObject("appearance37.Image")));
			ultraExplorerBarItem10.Settings.AppearancesLarge.Appearance = appearance38;
			appearance39.Image = ((object)(resources.GetObject("appearance38.Image")));
			ultraExplorerBarItem10.Settings.AppearancesLarge.CheckedAppearance = appearance39;
			appearance40.Image = ((object)(resources.GetObject("appearance39.Image")));
			ultraExplorerBarItem10.Settings.AppearancesLarge.HotTrackAppearance = appearance40;
			ultraExplorerBarItem10.Text = "Zamjena direktorija";
			ultraExplorerBarItem11.Key = "datoteke.historyfolders";
			appearance41.Image = ((object)(resources.GetObject("appearance40.Image")));
			ultraExplorerBarItem11.Settings.AppearancesLarge.Appearance = appearance41;
			appearance42.Image = ((object)(resources.GetObject("appearance41.Image")));
			ultraExplorerBarItem11.Settings.AppearancesLarge.CheckedAppearance = appearance42;
			appearance43.Image = ((object)(resources.GetObject("appearance42.Image")));
			ultraExplorerBarItem11.Settings.AppearancesLarge.HotTrackAppearance = appearance43;
			ultraExplorerBarItem11.Text = "Glazba i reklame";
			ultraExplorerBarGroup2.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
																													  ultraExplorerBarItem8,
																													  ultraExplorerBarItem9,
																													  ultraExplorerBarItem10,
																													  ultraExplorerBarItem11});
			appearance44.BackColor = System.Drawing.Color.Black;
			appearance44.Image = ((object)(resources.GetObject("appearance43.Image")));
			appearance44.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance44.ImageVAlign = Infragistics.Win.VAlign.Middle;
			ultraExplorerBarGroup2.Settings.AppearancesSmall.HeaderAppearance = appearance44;
			appearance45.BackColor = System.Drawing.Color.Black;
			appearance45.Image = ((object)(resources.GetObject("appearance44.Image")));
			appearance45.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance45.ImageVAlign = Infragistics.Win.VAlign.Middle;
			ultraExplorerBarGroup2.Settings.AppearancesSmall.SelectedHeaderAppearance = appearance45;
			ultraExplorerBarGroup2.Settings.HotTracking = Infragistics.Win.DefaultableBoolean.True;
			ultraExplorerBarGroup2.Settings.ItemAreaInnerMargins.Bottom = 0;
			ultraExplorerBarGroup2.Settings.ItemAreaInnerMargins.Left = 0;
			ultraExplorerBarGroup2.Settings.ItemAreaInnerMargins.Right = 0;
			ultraExplorerBarGroup2.Settings.ItemAreaInnerMargins.Top = 0;
			ultraExplorerBarGroup2.Settings.ItemAreaOuterMargins.Bottom = 0;
			ultraExplorerBarGroup2.Settings.ItemAreaOuterMargins.Left = 0;
			ultraExplorerBarGroup2.Settings.ItemAreaOuterMargins.Right = 0;
			ultraExplorerBarGroup2.Settings.ItemAreaOuterMargins.Top = 0;
			ultraExplorerBarGroup2.Text = "Datoteke";
			ultraExplorerBarItem12.Key = "bazapjesama.tipke";
			appearance46.Image = ((object)(resources.GetObject("appearance45.Image")));
			ultraExplorerBarItem12.Settings.AppearancesLarge.Appearance = appearance46;
			appearance47.Image = ((object)(resources.GetObject("appearance46.Image")));
			ultraExplorerBarItem12.Settings.AppearancesLarge.CheckedAppearance = appearance47;
			appearance48.Image = ((object)(resources.GetObject("appearance47.Image")));
			ultraExplorerBarItem12.Settings.AppearancesLarge.HotTrackAppearance = appearance48;
			ultraExplorerBarItem12.Text = "Tipke za pristup";
			ultraExplorerBarItem13.Key = "bazapjesama.boje";
			appearance49.Image = ((object)(resources.GetObject("appearance48.Image")));
			ultraExplorerBarItem13.Settings.AppearancesLarge.Appearance = appearance49;
			appearance50.Image = ((object)(resources.GetObject("appearance49.Image")));
			ultraExplorerBarItem13.Settings.AppearancesLarge.CheckedAppearance = appearance50;
			appearance51.Image = ((object)(resources.GetObject("appearance50.Image")));
			ultraExplorerBarItem13.Settings.AppearancesLarge.HotTrackAppearance = appearance51;
			ultraExplorerBarItem13.Text = "Boje na playlisti";
			ultraExplorerBarItem14.Key = "bazapjesama.starostpjesme";
			appearance52.Image = ((object)(resources.GetObject("appearance51.Image")));
			ultraExplorerBarItem14.Settings.AppearancesLarge.Appearance = appearance52;
			appearance53.Image = ((object)(resources.GetObject("appearance52.Image")));
			ultraExplorerBarItem14.Settings.AppearancesLarge.CheckedAppearance = appearance53;
			appearance54.Image = ((object)(resources.GetObject("appearance53.Image")));
			ultraExplorerBarItem14.Settings.AppearancesLarge.HotTrackAppearance = appearance54;
			ultraExplorerBarItem14.Text = "Starost pjesme";
			ultraExplorerBarGroup3.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
																													  ultraExplorerBarItem12,
																													  ultraExplorerBarItem13,
																													  ultraExplorerBarItem14});
			appearance55.BackColor = System.Drawing.Color.Black;
			appearance55.Image = ((object)(resources.GetObject("appearance54.Image")));
			appearance55.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance55.ImageVAlign = Infragistics.Win.VAlign.Middle;
			ultraExplorerBarGroup3.Settings.AppearancesSmall.HeaderAppearance = appearance55;
			appearance56.BackColor = System.Drawing.Color.Black;
			appearance56.Image = ((object)(resources.GetObject("appearance55.Image")));
			appearance56.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance56.ImageVAlign = Infragistics.Win.VAlign.Middle;
			ultraExplorerBarGroup3.Settings.AppearancesSmall.SelectedHeaderAppearance = appearance56;
			ultraExplorerBarGroup3.Settings.HotTracking = Infragistics.Win.DefaultableBoolean.True;
			ultraExplorerBarGroup3.Settings.ItemAreaInnerMargins.Bottom = 0;
			ultraExplorerBarGroup3.Settings.ItemAreaInnerMargins.Left = 0;
			ultraExplorerBarGroup3.Settings.ItemAreaInnerMargins.Right = 0;
			ultraExplorerBarGroup3.Settings.ItemAreaInnerMargins.Top = 0;
			ultraExplorerBarGroup3.Settings.ItemAreaOuterMargins.Bottom = 0;
			ultraExplorerBarGroup3.Settings.ItemAreaOuterMargins.Left = 0;
			ultraExplorerBarGroup3.Settings.ItemAreaOuterMargins.Right = 0;
			ultraExplorerBarGroup3.Settings.ItemAreaOuterMargins.Top = 0;
			ultraExplorerBarGroup3.Text = "Baza pjesama";
			ultraExplorerBarItem15.Key = "logmonitor.rds";
			ultraExplorerBarItem15.Text = "RDS";
			ultraExplorerBarItem16.Key = "logmonitor.lokacijedirektorija";
			ultraExplorerBarItem16.Text = "Lokacije direktorija";
			ultraExplorerBarItem17.Key = "logmonitor.zamjene";
			ultraExplorerBarItem17.Text = "Zamjene";
			ultraExplorerBarItem18.Key = "logmonitor.web";
			ultraExplorerBarItem18.Text = "Web lokacije";
			ultraExplorerBarGroup4.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
																													  ultraExplorerBarItem15,
																													  ultraExplorerBarItem16,
																													  ultraExplorerBarItem17,
																													  ultraExplorerBarItem18});
			ultraExplorerBarGroup4.Text = "RDS & Web";
			ultraExplorerBarGroup4.Visible = false;
			ultraExplorerBarItem19.Key = "firesave.osnovno";
			ultraExplorerBarItem19.Text = "Osnovno";
			ultraExplorerBarGroup5.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
																													  ultraExplorerBarItem19});
			ultraExplorerBarGroup5.Text = "Arhiva (FireSave)";
			ultraExplorerBarGroup5.Visible = false;
			ultraExplorerBarItem20.Key = "licenciranje.unos";
			ultraExplorerBarItem20.Text = "Unos licence";
			ultraExplorerBarGroup6.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
																													  ultraExplorerBarItem20});
			ultraExplorerBarGroup6.Settings.HotTracking = Infragistics.Win.DefaultableBoolean.True;
			ultraExplorerBarGroup6.Text = "Licenciranje";
			ultraExplorerBarGroup6.Visible = false;
			ultraExplorerBarItem21.Key = "opcije.kompatibilnost";
			appearance57.Image = ((object)(resources.GetObject("appearance56.Image")));
			ultraExplorerBarItem21.Settings.AppearancesLarge.Appearance = appearance57;
			appearance58.Image = ((object)(resources.GetObject("appearance57.Image")));
			ultraExplorerBarItem21.Settings.AppearancesLarge.CheckedAppearance = appearance58;
			appearance59.Image = ((object)(resources.GetObject("appearance58.Image")));
			ultraExplorerBarItem21.Settings.AppearancesLarge.HotTrackAppearance = appearance59;
			ultraExplorerBarItem21.Text = "Kompatibilnost";
			ultraExplorerBarItem22.Key = "opcije.calnera";
			ultraExplorerBarItem22.Settings.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
			ultraExplorerBarItem22.Text = "CalneRa";
			ultraExplorerBarItem23.Checked = true;
			ultraExplorerBarItem23.Key = "opcije.timesync";
			appearance60.Image = ((object)(resources.GetObject("appearance59.Image")));
			ultraExplorerBarItem23.Settings.AppearancesLarge.Appearance = appearance60;
			appearance61.Image = ((object)(resources.GetObject("appearance60.Image")));
			ultraExplorerBarItem23.Settings.AppearancesLarge.CheckedAppearance = appearance61;
			appearance62.Image = ((object)(resources.GetObject("appearance61.Image")));
			ultraExplorerBarItem23.Settings.AppearancesLarge.HotTrackAppearance = appearance62;
			ultraExplorerBarItem23.Text = "Točno vrijeme";
			ultraExplorerBarItem23.Visible = false;
			ultraExplorerBarItem24.Key = "opcije.userinterface";
			appearance63.Image = ((object)(resources.GetObject("appearance62.Image")));
			ultraExplorerBarItem24.Settings.AppearancesLarge.Appearance = appearance63;
			appearance64.Image = ((object)(resources.GetObject("appearance63.Image")));
			ultraExplorerBarItem24.Settings.AppearancesLarge.CheckedAppearance = appearance64;
			appearance65.Image = ((object)(resources.GetObject("appearance64.Image")));
			ultraExplorerBarItem24.Settings.AppearancesLarge.HotTrackAppearance = appearance65;
			ultraExplorerBarItem24.Text = "Grafičko sučelje";
			ultraExplorerBarItem25.Key = "opcije.rotation";
			appearance66.Image = ((object)(resources.GetObject("appearance65.Image")));
			ultraExplorerBarItem25.Settings.AppearancesLarge.Appearance = appearance66;
			appearance67.Image = ((object)(resources.GetObject("appearance66.Image")));
			ultraExplorerBarItem25.Settings.AppearancesLarge.CheckedAppearance = appearance67;
			appearance68.Image = ((object)(resources.GetObject("appearance67.Image")));
			ultraExplorerBarItem25.Settings.AppearancesLarge.HotTrackAppearance = appearance68;
			ultraExplorerBarItem25.Settings.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
			ultraExplorerBarItem25.Text = "Rotacija";
			ultraExplorerBarItem26.Key = "opcije.externalcontroller";
			ultraExplorerBarItem26.Settings.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
			ultraExplorerBarItem26.Text = "Vanjsko upravljanje";
			ultraExplorerBarItem27.Key = "opcije.firestatupload";
			ultraExplorerBarItem27.Settings.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
			ultraExplorerBarItem27.Text = "Slanje na FireStat";
			ultraExplorerBarGroup7.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
																													  ultraExplorerBarItem21,
																													  ultraExplorerBarItem22,
																													  ultraExplorerBarItem23,
																													  ultraExplorerBarItem24,
																													  ultraExplorerBarItem25,
																													  ultraExplorerBarItem26,
																													  ultraExplorerBarItem27});
			appearance69.BackColor = System.Drawing.Color.Black;
			appearance69.Image = ((object)(resources.GetObject("appearance68.Image")));
			appearance69.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance69.ImageVAlign = Infragistics.Win.VAlign.Middle;
			ultraExplorerBarGroup7.Settings.AppearancesSmall.HeaderAppearance = appearance69;
			appearance70.BackColor = System.Drawing.Color.Black;
			appearance70.Image = ((object)(resources.GetObject("appearance69.Image")));
			appearance70.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance70.ImageVAlign = Infragistics.Win.VAlign.Middle;
			ultraExplorerBarGroup7.Settings.AppearancesSmall.SelectedHeaderAppearance = appearance70;
			ultraExplorerBarGroup7.Settings.HotTracking = Infragistics.Win.DefaultableBoolean.True;
			ultraExplorerBarGroup7.Settings.ItemAreaInnerMargins.Bottom = 0;
			ultraExplorerBarGroup7.Settings.ItemAreaInnerMargins.Left = 0;
			ultraExplorerBarGroup7.Settings.ItemAreaInnerMargins.Right = 0;
			ultraExplorerBarGroup7.Settings.ItemAreaInnerMargins.Top = 0;
			ultraExplorerBarGroup7.Settings.ItemAreaOuterMargins.Bottom = 0;
			ultraExplorerBarGroup7.Settings.ItemAreaOuterMargins.Left = 0;
			ultraExplorerBarGroup7.Settings.ItemAreaOuterMargins.Right = 0;
			ultraExplorerBarGroup7.Settings.ItemAreaOuterMargins.Top = 0;
			ultraExplorerBarGroup7.Text = "Opcije";
			ultraExplorerBarItem28.Key = "cyrania.baza";
			appearance71.Image = ((object)(resources.GetObject("appearance70.Image")));
			ultraExplorerBarItem28.Settings.AppearancesLarge.Appearance = appearance71;
			appearance72.Image = ((object)(resources.GetObject("appearance71.Image")));
			ultraExplorerBarItem28.Settings.AppearancesLarge.CheckedAppearance = appearance72;
			appearance73.Image = ((object)(resources.GetObject("appearance72.Image")));
			ultraExplorerBarItem28.Settings.AppearancesLarge.HotTrackAppearance = appearance73;
			ultraExplorerBarItem28.Text = "Baza podataka";
			ultraExplorerBarItem29.Key = "cyrania.defuser";
			ultraExplorerBarItem29.Text = "Osnovni korisnik";
			ultraExplorerBarGroup8.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
																													  ultraExplorerBarItem28,
																													  ultraExplorerBarItem29});
			appearance74.BackColor = System.Drawing.Color.Black;
			appearance74.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance74.ImageVAlign = Infragistics.Win.VAlign.Middle;
			ultraExplorerBarGroup8.Settings.AppearancesSmall.HeaderAppearance = appearance74;
			ultraExplorerBarGroup8.Settings.HotTracking = Infragistics.Win.DefaultableBoolean.True;
			ultraExplorerBarGroup8.Settings.ItemAreaInnerMargins.Bottom = 0;
			ultraExplorerBarGroup8.Settings.ItemAreaInnerMargins.Left = 0;
			ultraExplorerBarGroup8.Settings.ItemAreaInnerMargins.Right = 0;
			ultraExplorerBarGroup8.Settings.ItemAreaInnerMargins.Top = 0;
			ultraExplorerBarGroup8.Settings.ItemAreaOuterMargins.Bottom = 0;
			ultraExplorerBarGroup8.Settings.ItemAreaOuterMargins.Left = 0;
			ultraExplorerBarGroup8.Settings.ItemAreaOuterMargins.Right = 0;
			ultraExplorerBarGroup8.Settings.ItemAreaOuterMargins.Top = 0;
			ultraExplorerBarGroup8.Text = "CyraNia";
			ultraExplorerBarItem30.Key = "experimental.naprednomiksanje";
			ultraExplorerBarItem30.Text = "Napredno miksanje";
			ultraExplorerBarGroup9.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
																													  ultraExplorerBarItem30});
			appearance75.BackColor = System.Drawing.Color.Black;
			appearance75.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance75.ImageVAlign = Infragistics.Win.VAlign.Middle;
			ultraExplorerBarGroup9.Settings.AppearancesSmall.HeaderAppearance = appearance75;
			ultraExplorerBarGroup9.Settings.HotTracking = Infragistics.Win.DefaultableBoolean.True;
			ultraExplorerBarGroup9.Settings.ItemAreaInnerMargins.Bottom = 0;
			ultraExplorerBarGroup9.Settings.ItemAreaInnerMargins.Left = 0;
			ultraExplorerBarGroup9.Settings.ItemAreaInnerMargins.Right = 0;
			ultraExplorerBarGroup9.Settings.ItemAreaInnerMargins.Top = 0;
			ultraExplorerBarGroup9.Settings.ItemAreaOuterMargins.Bottom = 0;
			ultraExplorerBarGroup9.Settings.ItemAreaOuterMargins.Left = 0;
			ultraExplorerBarGroup9.Settings.ItemAreaOuterMargins.Right = 0;
			ultraExplorerBarGroup9.Settings.ItemAreaOuterMargins.Top = 0;
			ultraExplorerBarGroup9.Text = "Experimental";
			this.navigator.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
																												 ultraExplorerBarGroup1,
																												 ultraExplorerBarGroup2,
																												 ultraExplorerBarGroup3,
																												 ultraExplorerBarGroup4,
																												 ultraExplorerBarGroup5,
																												 ultraExplorerBarGroup6,
																												 ultraExplorerBarGroup7,
																												 ultraExplorerBarGroup8,
																												 ultraExplorerBarGroup9});
			this.navigator.GroupSettings.HeaderButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.navigator.GroupSettings.HotTracking = Infragistics.Win.DefaultableBoolean.True;
			this.navigator.GroupSettings.ItemAreaInnerMargins.Bottom = 0;
			this.navigator.GroupSettings.ItemAreaInnerMargins.Left = 0;
			this.navigator.GroupSettings.ItemAreaInnerMargins.Right = 0;
			this.navigator.GroupSettings.ItemAreaInnerMargins.Top = 0;
			this.navigator.GroupSettings.ItemAreaOuterMargins.Bottom = 0;
			this.navigator.GroupSettings.ItemAreaOuterMargins.Left = 0;
			this.navigator.GroupSettings.ItemAreaOuterMargins.Right = 0;
			this.navigator.GroupSettings.ItemAreaOuterMargins.Top = 0;
			this.navigator.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.LargeImages;
			this.navigator.ImageSizeLarge = new System.Drawing.Size(146, 46);
			this.navigator.ImageSizeSmall = new System.Drawing.Size(145, 27);
			this.navigator.ItemSettings.HotTrackBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.navigator.ItemSettings.HotTracking = Infragistics.Win.DefaultableBoolean.True;
			this.navigator.ItemSettings.HotTrackStyle = Infragistics.Win.UltraWinExplorerBar.ItemHotTrackStyle.HighlightEntireItem;
			this.navigator.ItemSettings.Style = Infragistics.Win.UltraWinExplorerBar.ItemStyle.StateButton;
			this.navigator.Location = new System.Drawing.Point(12, 48);
			this.navigator.Margins.Bottom = 0;
			this.navigator.Margins.Left = 0;
			this.navigator.Margins.Right = 0;
			this.navigator.Margins.Top = 0;
			this.navigator.Name = "navigator";
			this.navigator.ShowDefaultContextMenu = false;
			this.navigator.Size = new System.Drawing.Size(152, 536);
			this.navigator.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.Listbar;
			this.navigator.TabIndex = 2;
			this.navigator.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.navigator.ItemCheckStateChanging += new Infragistics.Win.UltraWinExplorerBar.ItemCheckStateChangingEventHandler(this.navigator_ItemCheckStateChanging);
			this.navigator.ItemCheckStateChanged += new Infragistics.Win.UltraWinExplorerBar.ItemCheckStateChangedEventHandler(this.navigator_ItemCheckStateChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(168, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(622, 536);
			this.label1.TabIndex = 3;
			this.label1.Text = "tu ide forma koja se ucitava";
			// 
			// dsSettings
			// 
			this.dsSettings.DataSetName = "dsSettings";
			this.dsSettings.Locale = new System.Globalization.CultureInfo("en-US");
			this.dsSettings.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// dsValues
			// 
			this.dsValues.DataSetName = "dsValues";
			this.dsValues.Locale = new System.Globalization.CultureInfo("en-US");
			this.dsValues.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// cmdClose
			// 
			this.cmdClose.AcceptsFocus = false;
			appearance1.Image = ((object)(resources.GetObject("appearance10.Image")));
			appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.cmdClose.Appearance = appearance1;
			this.cmdClose.BackColorInternal = System.Drawing.Color.Transparent;
			this.cmdClose.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.formatPainter.SetFormatType(this.cmdClose, null);
			appearance2.Image = ((object)(resources.GetObject("appearance11.Image")));
			appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance2.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.cmdClose.HotTrackAppearance = appearance2;
			this.cmdClose.ImageSize = new System.Drawing.Size(49, 29);
			this.cmdClose.Location = new System.Drawing.Point(740, 10);
			this.cmdClose.Name = "cmdClose";
			appearance3.Image = ((object)(resources.GetObject("appearance12.Image")));
			appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance3.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.cmdClose.PressedAppearance = appearance3;
			this.cmdClose.Size = new System.Drawing.Size(56, 36);
			this.cmdClose.TabIndex = 9;
			this.cmdClose.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
			this.cmdClose.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// cmdPrev
			// 
			this.cmdPrev.AcceptsFocus = false;
			appearance4.Image = ((object)(resources.GetObject("appearance7.Image")));
			appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance4.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.cmdPrev.Appearance = appearance4;
			this.cmdPrev.BackColorInternal = System.Drawing.Color.Transparent;
			this.cmdPrev.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.formatPainter.SetFormatType(this.cmdPrev, null);
			appearance5.Image = ((object)(resources.GetObject("appearance8.Image")));
			appearance5.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance5.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.cmdPrev.HotTrackAppearance = appearance5;
			this.cmdPrev.ImageSize = new System.Drawing.Size(49, 29);
			this.cmdPrev.Location = new System.Drawing.Point(532, 10);
			this.cmdPrev.Name = "cmdPrev";
			appearance6.Image = ((object)(resources.GetObject("appearance9.Image")));
			appearance6.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance6.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.cmdPrev.PressedAppearance = appearance6;
			this.cmdPrev.Size = new System.Drawing.Size(56, 36);
			this.cmdPrev.TabIndex = 10;
			this.cmdPrev.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
			this.cmdPrev.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.cmdPrev.Click += new System.EventHandler(this.cmdPrev_Click);
			// 
			// cmdNext
			// 
			this.cmdNext.AcceptsFocus = false;
			appearance7.Image = ((object)(resources.GetObject("appearance4.Image")));
			appearance7.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance7.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.cmdNext.Appearance = appearance7;
			this.cmdNext.BackColorInternal = System.Drawing.Color.Transparent;
			this.cmdNext.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.formatPainter.SetFormatType(this.cmdNext, null);
			appearance8.Image = ((object)(resources.GetObject("appearance5.Image")));
			appearance8.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance8.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.cmdNext.HotTrackAppearance = appearance8;
			this.cmdNext.ImageSize = new System.Drawing.Size(49, 29);
			this.cmdNext.Location = new System.Drawing.Point(592, 10);
			this.cmdNext.Name = "cmdNext";
			appearance9.Image = ((object)(resources.GetObject("appearance6.Image")));
			appearance9.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance9.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.cmdNext.PressedAppearance = appearance9;
			this.cmdNext.Size = new System.Drawing.Size(56, 36);
			this.cmdNext.TabIndex = 11;
			this.cmdNext.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
			this.cmdNext.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.cmdNext.Click += new System.EventHandler(this.cmdNext_Click);
			// 
			// cmdOK
			// 
			this.cmdOK.AcceptsFocus = false;
			appearance10.Image = ((object)(resources.GetObject("appearance1.Image")));
			appearance10.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance10.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.cmdOK.Appearance = appearance10;
			this.cmdOK.BackColorInternal = System.Drawing.Color.Transparent;
			this.cmdOK.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.formatPainter.SetFormatType(this.cmdOK, null);
			appearance11.Image = ((object)(resources.GetObject("appearance2.Image")));
			appearance11.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance11.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.cmdOK.HotTrackAppearance = appearance11;
			this.cmdOK.ImageSize = new System.Drawing.Size(49, 29);
			this.cmdOK.Location = new System.Drawing.Point(668, 10);
			this.cmdOK.Name = "cmdOK";
			appearance12.Image = ((object)(resources.GetObject("appearance3.Image")));
			appearance12.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance12.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.cmdOK.PressedAppearance = appearance12;
			this.cmdOK.Size = new System.Drawing.Size(56, 36);
			this.cmdOK.TabIndex = 12;
			this.cmdOK.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
			this.cmdOK.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(301, 37);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 8;
			this.pictureBox1.TabStop = false;
			// 
			// ControlPanelMainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackgroundBitmap = ((System.Drawing.Bitmap)(resources.GetObject("$this.BackgroundBitmap")));
			this.BottomBitmap = ((System.Drawing.Bitmap)(resources.GetObject("$this.BottomBitmap")));
			this.BottomLeftBitmap = ((System.Drawing.Bitmap)(resources.GetObject("$this.BottomLeftBitmap")));
			this.BottomRightBitmap = ((System.Drawing.Bitmap)(resources.GetObject("$this.BottomRightBitmap")));
			this.ClientSize = new System.Drawing.Size(804, 600);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.cmdNext);
			this.Controls.Add(this.cmdPrev);
			this.Controls.Add(this.cmdClose);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.navigator);
			this.Controls.Add(this.pictureBox1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.LeftBitmap = ((System.Drawing.Bitmap)(resources.GetObject("$this.LeftBitmap")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(804, 600);
			this.MinimumSize = new System.Drawing.Size(804, 600);
			this.Name = "ControlPanelMainForm";
			this.RightBitmap = ((System.Drawing.Bitmap)(resources.GetObject("$this.RightBitmap")));
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "BelveTro Control Panel";
			this.TopBitmap = ((System.Drawing.Bitmap)(resources.GetObject("$this.TopBitmap")));
			this.TopLeftBitmap = ((System.Drawing.Bitmap)(resources.GetObject("$this.TopLeftBitmap")));
			this.TopRightBitmap = ((System.Drawing.Bitmap)(resources.GetObject("$this.TopRightBitmap")));
			this.Load += new System.EventHandler(this.ControlPanelMainForm_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlPanelMainForm_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.navigator)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsSettings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsValues)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion


		private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
		/// <summary>
		/// Stays true until settings load successfully. While it is true, ItemCheckStateChanging
		/// lets checks through, so Load can select a starting page even when the database is bad.
		/// </summary>
		private bool _init = true;


		private void ControlPanelMainForm_Load(object sender, System.EventArgs e)
		{
			Font fnt = new Font(navigator.Font.FontFamily, 10f);
			logger.Info("MainForm_Load entered");
			// Group 0's header images and the images of its first item serve as templates. Each
			// group and item then draws its text on a fresh copy, so the templates themselves stay
			// blank.
			Bitmap headerBitmap = new Bitmap((Bitmap)navigator.Groups[0].Settings.AppearancesSmall.HeaderAppearance.Image);
			Bitmap selectedHeaderBitmap = new Bitmap((Bitmap)navigator.Groups[0].Settings.AppearancesSmall.SelectedHeaderAppearance.Image);

			Bitmap itemBitmap = new Bitmap((Bitmap)navigator.Groups[0].Items[0].Settings.AppearancesLarge.Appearance.Image);
			Bitmap itemCheckedBitmap = new Bitmap((Bitmap)navigator.Groups[0].Items[0].Settings.AppearancesLarge.CheckedAppearance.Image);
			Bitmap itemHotTrackBitmap = new Bitmap((Bitmap)navigator.Groups[0].Items[0].Settings.AppearancesLarge.HotTrackAppearance.Image);

			for (int i = 0; i < navigator.Groups.Count; i++)
			{
				Bitmap uiHeaderBitmap = new Bitmap(headerBitmap);
				// Text keys are built from indexes: group 2 reads "navigator.header_2", and its
				// item 1 reads "navigator.header_2_item_1".
				DrawText(uiHeaderBitmap, fnt, new Point(8, 7), Color.Gray, LanguageManager.LM.Text("navigator.header_" + i));
				navigator.Groups[i].Settings.AppearancesSmall.HeaderAppearance.Image = uiHeaderBitmap;

				Bitmap uiSelectedHeaderBitmap = new Bitmap(selectedHeaderBitmap);
				DrawText(uiSelectedHeaderBitmap, fnt, new Point(8, 7), Color.Gray, LanguageManager.LM.Text("navigator.header_" + i));
				navigator.Groups[i].Settings.AppearancesSmall.SelectedHeaderAppearance.Image = uiSelectedHeaderBitmap;

				for (int j = 0; j < navigator.Groups[i].Items.Count; j++)
				{
					// Hidden items are skipped and keep their designer images.
					if (navigator.Groups[i].Items[j].Visible)
					{
						Bitmap uiItemBitmap = new Bitmap(itemBitmap);
						DrawText(uiItemBitmap, fnt, new Point(8, 28), Color.Black, LanguageManager.LM.Text("navigator.header_" + i + "_item_" + j));
						navigator.Groups[i].Items[j].Settings.AppearancesLarge.Appearance.Image = uiItemBitmap;

						Bitmap uiItemCheckedBitmap = new Bitmap(itemCheckedBitmap);
						DrawText(uiItemCheckedBitmap, fnt, new Point(8, 28), Color.Black, LanguageManager.LM.Text("navigator.header_" + i + "_item_" + j));
						navigator.Groups[i].Items[j].Settings.AppearancesLarge.CheckedAppearance.Image = uiItemCheckedBitmap;

						Bitmap uiItemHotTrackBitmap = new Bitmap(itemHotTrackBitmap);
						DrawText(uiItemHotTrackBitmap, fnt, new Point(8, 28), Color.White, LanguageManager.LM.Text("navigator.header_" + i + "_item_" + j));
						navigator.Groups[i].Items[j].Settings.AppearancesLarge.HotTrackAppearance.Image = uiItemHotTrackBitmap;
					}
				}
			}

			_da = new DataAccess();
			// If settings cannot be loaded, the application exits without showing any page.
			if (_da.LoadSettings(dsSettings))
			{
				DataColumn c;
				foreach (object obj in dsSettings.Options.Columns)
				{
					c = (DataColumn)obj;
				}

				// The result picks the starting page. With 1, the first Audio item is checked.
				// With 0 or 2, a message appears and group 1's first item, the database page, is
				// checked so the user can choose a valid database.
				switch (LoadDSValues(dsValues, dsSettings.FileLocations[0].BelveTroDb))
				{
					case 1:// Baza valja
						_staraBaza = false;
						navigator.Groups[0].Items[0].Checked = true;
						break;
					case 0:// Baza nije dobra
						_staraBaza = false;
						MessageBox.Show("Lokacija baze (datoteka BelveTro.db) nije ispravna, ili je baza oštećena.\nMolimo odaberite ispravnu bazu." ,
										  "Greška",
											MessageBoxButtons.OK,
										  MessageBoxIcon.Asterisk);
						navigator.Groups[1].Selected = true;
						navigator.Groups[1].Items[0].Checked = true;
						break;
					case 2:// Stara baza
						MessageBox.Show("Pronađena stara verzija baze.\nMolimo postavite novu verziju baze.", 
										"Greška",
										MessageBoxButtons.OK,
										MessageBoxIcon.Asterisk);
						_staraBaza = true;
						navigator.Groups[1].Selected = true;
						navigator.Groups[1].Items[0].Checked = true;
						break;
				}
				// Cleared only on the successful path, which turns on the page-change guard in
				// ItemCheckStateChanging.
				_init = false;
			}
			else
			{
				Application.Exit();
			}
		}

		private void navigator_ItemCheckStateChanged(object sender, Infragistics.Win.UltraWinExplorerBar.ItemEventArgs e)
		{
			// The previously checked item also fires this event while being unchecked. Only the
			// newly checked item builds a page.
			if (e.Item.Checked)
			{
				Form newForm = FormFromKey(e.Item.Key);

				if (newForm != null)
				{
					if (newForm.GetType() == typeof(BelveTro.ControlPanel.Datoteke.BazaPodatakaForm))
					{
						((BelveTro.ControlPanel.Datoteke.BazaPodatakaForm)newForm).StaraBaza = _staraBaza;
					}

					// The outgoing page's edits go into the master datasets first. Otherwise the
					// merge on the next two lines would hand the new page stale values.
					UpdateDataOnLastForm();
					((PanelBaseForm)newForm).dsSettings.Merge(this.dsSettings);
					((PanelBaseForm)newForm).dsValues.Merge(this.dsValues);

					FormUtils.ReplaceControl(label1, newForm);
					// The old page is closed only after the new one is in place. ReplaceControl
					// receives label1 each time and never the old page.
					if (_lastForm != null)
					{
						_lastForm.Close();
						_lastForm = null;
					}
					
					_lastForm = newForm;
				}
			}
		}

		/// <summary>
		/// Replaces the master datasets with the current page's copies. Clear before Merge ensures
		/// rows removed on the page do not survive in the master copy.
		/// </summary>
		private void UpdateDataOnLastForm()
		{
			if (_lastForm != null)
			{
				// Validating the page's controls makes their bindings write the edited values
				// into the page's rows: under Mono, EndCurrentEdit in UpdateData does not pull
				// them from the controls as it does under .NET.
				_lastForm.ValidateChildren();
				((PanelBaseForm)_lastForm).UpdateData();
				dsSettings.Clear();
				dsSettings.Merge(((PanelBaseForm)_lastForm).dsSettings);
				dsValues.Clear();
				dsValues.Merge(((PanelBaseForm)_lastForm).dsValues);
			}
		}

		public bool DBValid
		{
			get { return (_DBValid); }
			set { _DBValid = value; }
		}

		private void DrawText(Bitmap drawOnBitmap, Font fnt, Point p, Color c, string text)
		{
			Graphics g = Graphics.FromImage(drawOnBitmap);
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			g.DrawString(text, fnt, new SolidBrush(c), p);
		}

		/// <summary>
		/// Clears the values, fills them with FillValues, then loads them from the database file.
		/// The outcome is written into the first Options row, so that table must already hold a
		/// row. AcceptChanges keeps that flag from counting as a pending edit. The path is stored
		/// in _DBPath for comparison in CheckDatabaseChanged. Returns 1 if LoadDatabaseValues
		/// succeeds and 0 otherwise.
		/// </summary>
		public int LoadDSValues(dsValues ds, string databasePath)
		{
			ds.Clear();
			_da.FillValues(ds);

			if (_da.LoadDatabaseValues(ds, databasePath))
			{

				((dsSettings.OptionsRow)dsSettings.Options.Rows[0]).DatabaseVersionOK = 1;
				dsSettings.AcceptChanges();
				_DBPath = databasePath;
				_DBValid = true;
				return (1);// Baza valja
			}
			else
			{
				((dsSettings.OptionsRow)dsSettings.Options.Rows[0]).DatabaseVersionOK = 0;
				dsSettings.AcceptChanges();
				_DBPath = databasePath;
				_DBValid = false;
				return (0);// Baza nije dobra
			}
		}

		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			// Exits without saving, so any edits are lost.
			Application.Exit();
		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			// Moving focus to the button takes it away from the page's editor, so the WinForms
			// validation events for the value being edited fire before the data is collected.
			cmdOK.Focus();
			UpdateDataOnLastForm();

			// Settings are saved before exit regardless of whether the database is valid.
			_da.SaveSettings(dsSettings);
			Application.Exit();
		}

		private void cmdPrev_Click(object sender, System.EventArgs e)
		{
			SelectPrevPage();
		}

		private void cmdNext_Click(object sender, System.EventArgs e)
		{
			SelectNextPage();
		}
       
		/// <summary>
		/// Walks forward from the checked item and skips hidden items and items in hidden groups.
		/// At the end of a group it moves to the first item of the next group, and at the last item
		/// of the last group it stops. Example: from audio.bufferi (group 0, index 2), the hidden
		/// indexes 3 and 4 are skipped and audio.wavein at index 5 is chosen. It assumes an item is
		/// checked and that every group has items.
		/// </summary>
		private void SelectNextPage()
		{
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem _newItem = navigator.CheckedItem;

			do
			{
				if (_newItem.Index < _newItem.Group.Items.Count - 1)
				{
					_newItem = _newItem.Group.Items[_newItem.Index + 1];
				}
				else
				{
					if (_newItem.Group.Index < navigator.Groups.Count - 1)
					{
						_newItem = navigator.Groups[_newItem.Group.Index + 1].Items[0];
					}
					else
					{
						break;
					}
				}
			}
			while (!_newItem.Visible || !_newItem.Group.Visible);

			if (_newItem != navigator.CheckedItem)
			{
				// Setting CheckedItem raises the check events, and those swap the page.
				// SelectedGroup then opens the group that holds the new item.
				navigator.CheckedItem = _newItem;
				navigator.SelectedGroup = navigator.CheckedItem.Group;
			}
		}

		/// <summary>
		/// Mirror of SelectNextPage, walking backward. Example: from datoteke.bazapodataka (group
		/// 1, index 0), it moves to group 0's last item, audio.pool.
		/// </summary>
		private void SelectPrevPage()
		{
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem _newItem = navigator.CheckedItem;

			do
			{
				if (_newItem.Index > 0)
				{
					_newItem = _newItem.Group.Items[_newItem.Index - 1];
				}
				else
				{
					if (_newItem.Group.Index > 0)
					{
						Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup _group = navigator.Groups[_newItem.Group.Index - 1];
						_newItem = _group.Items[_group.Items.Count - 1];
					}
					else
					{
						break;
					}
				}
			}
			while (!_newItem.Visible || !_newItem.Group.Visible);

			if (_newItem != navigator.CheckedItem)
			{
				navigator.CheckedItem = _newItem;
				navigator.SelectedGroup = navigator.CheckedItem.Group;
			}
		}
		private void ControlPanelMainForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is on, so the form sees Page Down (Keys.Next) and Page Up (Keys.Prior)
			// before any child control. BeginInvoke runs the page change after the key event has
			// finished.
			if (e.KeyCode == Keys.Next)
			{
				BeginInvoke(new Tools.SimpleDelegate(SelectNextPage));
			}
			if (e.KeyCode == Keys.Prior)
			{
				BeginInvoke(new Tools.SimpleDelegate(SelectPrevPage));
			}
			// Ctrl+Alt+F1 shows the about dialog modally.
			if (e.Control && e.Alt && e.KeyCode == Keys.F1)
			{
				AboutForm AF = new AboutForm();
				AF.ShowDialog();
			}
		}

		/// <summary>
		/// After load, while the database is marked invalid, every check-state change is cancelled,
		/// so the user stays on the current page. The page's data is still copied into the master
		/// datasets first, so a newly entered database path reaches dsSettings.
		/// </summary>
		private void navigator_ItemCheckStateChanging(object sender, Infragistics.Win.UltraWinExplorerBar.CancelableItemEventArgs e)
		{
			if (!_init)
			{
				if (!_DBValid)
				{
					UpdateDataOnLastForm();
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Compares the configured database path with the one last loaded. If they differ, it saves
		/// the settings, tells the user the application must restart, and exits. Nothing happens
		/// while _init is true.
		/// </summary>
		private void CheckDatabaseChanged()
		{
			if (!_init)
			{
				if (dsSettings.FileLocations[0].BelveTroDb != _DBPath)
				{
					_da.SaveSettings(dsSettings);
					MessageBox.Show("Lokacija baze (datoteka BelveTro.db) se promijenila. Aplikacija se mora ponovo pokrenuti i sad će se ugasiti. ",
						"Promjena baze",
						MessageBoxButtons.OK,
						MessageBoxIcon.Asterisk);

					Application.Exit();
				}
			}
		}

	}
}
