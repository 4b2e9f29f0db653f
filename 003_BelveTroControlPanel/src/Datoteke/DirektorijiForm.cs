/*
 * A settings panel that edits the log folder, the jingle folder, the playlist limit and a grid of
 * playlist folders, all bound to dsSettings. The grid's checkbox column marks one folder as the
 * save target. BindControls turns the stored zero-based index in the first Options row into those
 * checkmarks. UpdateData turns the first checked row back into that index. Two hidden editors
 * serve as the in-cell editors for the folder-location and checkbox columns, and their event
 * handlers keep the grid in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;


namespace BelveTro.ControlPanel.Datoteke
{
    public class DirektorijiForm : PanelBaseForm
    {
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox4;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private UltraTextEditor txtJingles;
        private UltraTextEditor txtLog;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox5;
        private UltraTextEditor txtNazivPlaylistDir;
        private UltraGrid grdPlaylistFolders;
        /// <summary>
        /// Never shown by itself: it is the EditorControl of the folder-location column, so its
        /// directory-picker format applies inside grid cells.
        /// </summary>
        private UltraTextEditor hiddenTextEditor;
        /// <summary>
        /// Editor for the PlaylistSaveFolder column, whose handler below allows only one checked
        /// row.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor hiddenCbSelectPlaylistFolder;
        private UltraTextEditor txtMaxPlaylist;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private System.ComponentModel.IContainer components;

        public DirektorijiForm()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DirektorijiForm));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand grdPlaylistFolders_DisplayLayout_Band0 = new Infragistics.Win.UltraWinGrid.UltraGridBand("PlaylistFolders", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn uGCPlaylistName = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PlaylistRadioCaptionX");
            Infragistics.Win.UltraWinGrid.UltraGridColumn uGCFolderName = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PlaylistFolderX");
            Infragistics.Win.UltraWinGrid.UltraGridColumn uGCFolderNo = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PlaylistNo");
            Infragistics.Win.UltraWinGrid.UltraGridColumn uGCSavePlaylists = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PlaylistSaveFolder", 0);
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn uGCIndex = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Index", 1);
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            this.hiddenTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.hiddenCbSelectPlaylistFolder = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtJingles = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox4 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtLog = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox5 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtMaxPlaylist = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.grdPlaylistFolders = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.txtNazivPlaylistDir = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.BufferSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.ButtonCategory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.ButtonPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.ButtonType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.Colors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.CueDevice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.DatabaseVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.Language)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.PlaylistFolders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.PreloadFileBufferSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.PreloadTotalBufferSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.ResampleOutFreq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.Skin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.Audio)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.ColorsSweepers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.Compatibility)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.FileLocations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.HistorySongList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.HistorySpotList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.LibraryButtons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.Licensing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.Options)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.PlayItemColors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.PlaylistFolders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.ReplaceDirPairs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.Rotation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.SongHistory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hiddenTextEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtJingles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).BeginInit();
            this.ultraGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).BeginInit();
            this.ultraGroupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxPlaylist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPlaylistFolders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNazivPlaylistDir)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            appearance5.BackColor = System.Drawing.Color.White;
            this.ultraGroupBox1.ContentAreaAppearance = appearance5;
            this.ultraGroupBox1.Controls.Add(this.ultraLabel4);
            this.ultraGroupBox1.HeaderPosition = Infragistics.Win.Misc.GroupBoxHeaderPosition.TopOutsideBorder;
            this.ultraGroupBox1.Location = new System.Drawing.Point(4, 480);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(616, 56);
            // 
            // dsValues
            // 
            this.dsValues.BufferSize.TableName = "BufferSize";
            this.dsValues.ButtonCategory.TableName = "ButtonCategory";
            this.dsValues.ButtonPic.TableName = "ButtonPic";
            this.dsValues.ButtonType.TableName = "ButtonType";
            this.dsValues.Colors.TableName = "Colors";
            this.dsValues.CueDevice.TableName = "CueDevice";
            this.dsValues.DatabaseVersion.TableName = "DatabaseVersion";
            this.dsValues.Language.TableName = "Language";
            this.dsValues.PlaylistFolders.TableName = "PlaylistFolders";
            this.dsValues.PreloadFileBufferSize.TableName = "PreloadFileBufferSize";
            this.dsValues.PreloadTotalBufferSize.TableName = "PreloadTotalBufferSize";
            this.dsValues.ResampleOutFreq.TableName = "ResampleOutFreq";
            this.dsValues.Skin.TableName = "Skin";
            // 
            // dsSettings
            // 
            this.dsSettings.Audio.TableName = "Audio";
            this.dsSettings.ColorsSweepers.TableName = "ColorsSweepers";
            this.dsSettings.Compatibility.TableName = "Compatibility";
            this.dsSettings.FileLocations.TableName = "FileLocations";
            this.dsSettings.HistorySongList.TableName = "HistorySongList";
            this.dsSettings.HistorySpotList.TableName = "HistorySpotList";
            this.dsSettings.LibraryButtons.TableName = "LibraryButtons";
            this.dsSettings.Licensing.TableName = "Licensing";
            this.dsSettings.Options.TableName = "Options";
            this.dsSettings.PlayItemColors.TableName = "PlayItemColors";
            this.dsSettings.PlaylistFolders.TableName = "PlaylistFolders";
            this.dsSettings.ReplaceDirPairs.TableName = "ReplaceDirPairs";
            this.dsSettings.Rotation.TableName = "Rotation";
            this.dsSettings.SongHistory.TableName = "SongHistory";
            // 
            // hiddenTextEditor
            // 
            this.hiddenTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.hiddenTextEditor.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.formatPainter.SetFormatType(this.hiddenTextEditor, "DirectoryPicker");
            this.hiddenTextEditor.Location = new System.Drawing.Point(384, 16);
            this.hiddenTextEditor.Name = "hiddenTextEditor";
            this.hiddenTextEditor.Size = new System.Drawing.Size(232, 24);
            this.hiddenTextEditor.TabIndex = 58;
            this.hiddenTextEditor.Text = "ultraTextEditor1";
            this.hiddenTextEditor.Visible = false;
            this.hiddenTextEditor.ValueChanged += new System.EventHandler(this.hiddenTextEditor_ValueChanged);
            // 
            // hiddenCbSelectPlaylistFolder
            // 
            appearance3.FontData.SizeInPoints = 10F;
            appearance3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            this.hiddenCbSelectPlaylistFolder.Appearance = appearance3;
            this.hiddenCbSelectPlaylistFolder.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.hiddenCbSelectPlaylistFolder.Location = new System.Drawing.Point(592, 48);
            this.hiddenCbSelectPlaylistFolder.Name = "hiddenCbSelectPlaylistFolder";
            this.hiddenCbSelectPlaylistFolder.Size = new System.Drawing.Size(24, 20);
            this.hiddenCbSelectPlaylistFolder.TabIndex = 61;
            this.hiddenCbSelectPlaylistFolder.Visible = false;
            this.hiddenCbSelectPlaylistFolder.BeforeCheckStateChanged += new Infragistics.Win.ToggleEditorBase.BeforeCheckStateChangedHandler(this.cbSelectPlaylistFolder_BeforeCheckStateChanged);
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox3.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded7;
            this.ultraGroupBox3.Controls.Add(this.txtJingles);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox3.Location = new System.Drawing.Point(0, 44);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(624, 68);
            this.ultraGroupBox3.TabIndex = 13;
            // 
            // txtJingles
            // 
            this.txtJingles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtJingles.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.formatPainter.SetFormatType(this.txtJingles, "DirectoryPicker");
            this.txtJingles.Location = new System.Drawing.Point(24, 32);
            this.txtJingles.Name = "txtJingles";
            this.txtJingles.Size = new System.Drawing.Size(488, 24);
            this.txtJingles.TabIndex = 7;
            this.txtJingles.Text = "ultraTextEditor1";
            // 
            // ultraLabel1
            // 
            appearance1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            this.ultraLabel1.Appearance = appearance1;
            this.ultraLabel1.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ultraLabel1.Location = new System.Drawing.Point(24, 8);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(148, 20);
            this.ultraLabel1.TabIndex = 6;
            this.ultraLabel1.Text = "Direktorij za plahtice:";
            // 
            // ultraGroupBox4
            // 
            this.ultraGroupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox4.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox4.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded7;
            this.ultraGroupBox4.Controls.Add(this.txtLog);
            this.ultraGroupBox4.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox4.Location = new System.Drawing.Point(0, 108);
            this.ultraGroupBox4.Name = "ultraGroupBox4";
            this.ultraGroupBox4.Size = new System.Drawing.Size(624, 68);
            this.ultraGroupBox4.TabIndex = 14;
            // 
            // txtLog
            // 
            this.txtLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.formatPainter.SetFormatType(this.txtLog, "DirectoryPicker");
            this.txtLog.Location = new System.Drawing.Point(24, 32);
            this.txtLog.Name = "txtLog";
            this.txtLog.Size = new System.Drawing.Size(488, 24);
            this.txtLog.TabIndex = 7;
            this.txtLog.Text = "ultraTextEditor1";
            // 
            // ultraLabel2
            // 
            appearance20.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            this.ultraLabel2.Appearance = appearance20;
            this.ultraLabel2.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ultraLabel2.Location = new System.Drawing.Point(24, 12);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(148, 20);
            this.ultraLabel2.TabIndex = 6;
            this.ultraLabel2.Text = "Direktorij za logove:";
            // 
            // ultraLabel4
            // 
            appearance19.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            this.ultraLabel4.Appearance = appearance19;
            this.ultraLabel4.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ultraLabel4.Location = new System.Drawing.Point(8, 32);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(596, 16);
            this.ultraLabel4.TabIndex = 3;
            this.ultraLabel4.Text = "Ovdje se određuju direktoriji za sve datoteke koje BelveTro u radu čita i generir" +
                "a.";
            // 
            // ultraGroupBox5
            // 
            this.ultraGroupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox5.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox5.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded7;
            this.ultraGroupBox5.Controls.Add(this.txtMaxPlaylist);
            this.ultraGroupBox5.Controls.Add(this.ultraLabel7);
            this.ultraGroupBox5.Controls.Add(this.hiddenCbSelectPlaylistFolder);
            this.ultraGroupBox5.Controls.Add(this.hiddenTextEditor);
            this.ultraGroupBox5.Controls.Add(this.grdPlaylistFolders);
            this.ultraGroupBox5.Location = new System.Drawing.Point(0, 172);
            this.ultraGroupBox5.Name = "ultraGroupBox5";
            this.ultraGroupBox5.Size = new System.Drawing.Size(624, 244);
            this.ultraGroupBox5.TabIndex = 15;
            // 
            // txtMaxPlaylist
            // 
            this.txtMaxPlaylist.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.formatPainter.SetFormatType(this.txtMaxPlaylist, null);
            this.txtMaxPlaylist.Location = new System.Drawing.Point(24, 40);
            this.txtMaxPlaylist.Name = "txtMaxPlaylist";
            this.txtMaxPlaylist.Size = new System.Drawing.Size(220, 24);
            this.txtMaxPlaylist.TabIndex = 64;
            this.txtMaxPlaylist.Text = "15";
            // 
            // ultraLabel7
            // 
            appearance2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            this.ultraLabel7.Appearance = appearance2;
            this.ultraLabel7.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraLabel7.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ultraLabel7.Location = new System.Drawing.Point(24, 16);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(284, 20);
            this.ultraLabel7.TabIndex = 63;
            this.ultraLabel7.Text = "Maksimalni broj playlisti u direktoriju:";
            // 
            // grdPlaylistFolders
            // 
            this.grdPlaylistFolders.Cursor = System.Windows.Forms.Cursors.Hand;
            this.grdPlaylistFolders.DataMember = "PlaylistFolders";
            this.grdPlaylistFolders.DataSource = this.dsSettings;
            appearance15.BackColor = System.Drawing.Color.White;
            appearance15.BorderColor = System.Drawing.Color.DarkGray;
            this.grdPlaylistFolders.DisplayLayout.Appearance = appearance15;
            this.grdPlaylistFolders.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            grdPlaylistFolders_DisplayLayout_Band0.CardSettings.AutoFit = true;
            uGCPlaylistName.Header.Caption = "Ime direktorija sa playlistama";
            uGCPlaylistName.Header.VisiblePosition = 2;
            uGCPlaylistName.Width = 272;
            uGCFolderName.EditorControl = this.hiddenTextEditor;
            uGCFolderName.Header.Caption = "Lokacija direktorija";
            uGCFolderName.Header.VisiblePosition = 3;
            uGCFolderName.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDown;
            uGCFolderName.Width = 147;
            uGCFolderNo.Header.VisiblePosition = 1;
            uGCFolderNo.Hidden = true;
            uGCFolderNo.Width = 109;
            appearance54.TextHAlignAsString = "Center";
            uGCSavePlaylists.CellAppearance = appearance54;
            uGCSavePlaylists.DataType = typeof(bool);
            uGCSavePlaylists.EditorControl = this.hiddenCbSelectPlaylistFolder;
            uGCSavePlaylists.Header.Caption = "Spremi playliste u ...";
            uGCSavePlaylists.Header.VisiblePosition = 4;
            uGCSavePlaylists.Width = 117;
            uGCIndex.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            uGCIndex.DataType = typeof(int);
            uGCIndex.Header.Caption = "";
            uGCIndex.Header.VisiblePosition = 0;
            uGCIndex.Width = 40;
            grdPlaylistFolders_DisplayLayout_Band0.Columns.AddRange(new object[] {
            uGCPlaylistName,
            uGCFolderName,
            uGCFolderNo,
            uGCSavePlaylists,
            uGCIndex});
            this.grdPlaylistFolders.DisplayLayout.BandsSerializer.Add(grdPlaylistFolders_DisplayLayout_Band0);
            this.grdPlaylistFolders.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.grdPlaylistFolders.DisplayLayout.MaxRowScrollRegions = 1;
            this.grdPlaylistFolders.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.grdPlaylistFolders.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.grdPlaylistFolders.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.grdPlaylistFolders.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            appearance47.BackColor = System.Drawing.Color.White;
            appearance47.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            this.grdPlaylistFolders.DisplayLayout.Override.HeaderAppearance = appearance47;
            this.grdPlaylistFolders.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
            appearance48.BackColor = System.Drawing.Color.White;
            appearance48.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            this.grdPlaylistFolders.DisplayLayout.Override.RowAppearance = appearance48;
            this.grdPlaylistFolders.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.grdPlaylistFolders.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.grdPlaylistFolders.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdPlaylistFolders.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdPlaylistFolders.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.grdPlaylistFolders.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdPlaylistFolders.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            this.grdPlaylistFolders.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.grdPlaylistFolders.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.grdPlaylistFolders.Location = new System.Drawing.Point(24, 72);
            this.grdPlaylistFolders.Name = "grdPlaylistFolders";
            this.grdPlaylistFolders.Size = new System.Drawing.Size(576, 160);
            this.grdPlaylistFolders.TabIndex = 83;
            this.grdPlaylistFolders.Tag = "45";
            this.grdPlaylistFolders.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnCellChangeOrLostFocus;
            this.grdPlaylistFolders.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdPlaylistFolders_CellChange);
            // 
            // txtNazivPlaylistDir
            // 
            this.txtNazivPlaylistDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNazivPlaylistDir.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.formatPainter.SetFormatType(this.txtNazivPlaylistDir, "DirectoryPicker");
            this.txtNazivPlaylistDir.Location = new System.Drawing.Point(68, 76);
            this.txtNazivPlaylistDir.Name = "txtNazivPlaylistDir";
            this.txtNazivPlaylistDir.Size = new System.Drawing.Size(348, 24);
            this.txtNazivPlaylistDir.TabIndex = 54;
            // 
            // DirektorijiForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(624, 544);
            this.Controls.Add(this.ultraGroupBox5);
            this.Controls.Add(this.ultraGroupBox4);
            this.Controls.Add(this.ultraGroupBox3);
            this.Name = "DirektorijiForm";
            this.Text = "Datoteke - Direktoriji";
            this.Controls.SetChildIndex(this.ultraGroupBox1, 0);
            this.Controls.SetChildIndex(this.ultraGroupBox3, 0);
            this.Controls.SetChildIndex(this.ultraGroupBox4, 0);
            this.Controls.SetChildIndex(this.ultraGroupBox5, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.BufferSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.ButtonCategory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.ButtonPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.ButtonType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.Colors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.CueDevice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.DatabaseVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.Language)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.PlaylistFolders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.PreloadFileBufferSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.PreloadTotalBufferSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.ResampleOutFreq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues.Skin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.Audio)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.ColorsSweepers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.Compatibility)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.FileLocations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.HistorySongList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.HistorySpotList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.LibraryButtons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.Licensing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.Options)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.PlayItemColors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.PlaylistFolders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.ReplaceDirPairs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.Rotation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings.SongHistory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hiddenTextEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtJingles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).EndInit();
            this.ultraGroupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).EndInit();
            this.ultraGroupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxPlaylist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPlaylistFolders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNazivPlaylistDir)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Expects dsSettings.Options to hold at least one row, since the save-folder index is read
        /// from Rows[0].
        /// </summary>
        public override void BindControls()
        {		
            txtLog.DataBindings.Add("Text", this.dsSettings, "FileLocations.LogDir");
            txtJingles.DataBindings.Add("Text", this.dsSettings, "FileLocations.JingleDir");
            txtMaxPlaylist.DataBindings.Add("Value", this.dsSettings, "Options.PlaylistLimit");
            int saveFolderIndex = ((dsSettings.OptionsRow)dsSettings.Options.Rows[0]).PlaylistSaveFolderIndex;
            for (int i = 0; i < grdPlaylistFolders.Rows.Count; i++)
            {
                // The Index column shows 1-based numbers, while the stored index is 0-based:
                // stored index 2 checks the third row, labelled 3.
                grdPlaylistFolders.Rows[i].Cells["Index"].Value = i + 1;
                if (saveFolderIndex == i) 
                    grdPlaylistFolders.Rows[i].Cells["PlaylistSaveFolder"].Value = true;
                else
                    grdPlaylistFolders.Rows[i].Cells["PlaylistSaveFolder"].Value = false;
            }
        }

        /// <summary>
        /// Committing the grid after the base update pushes any pending cell edit into the dataset
        /// before the rows are scanned. If no row is checked, the stored index is left unchanged.
        /// </summary>
        public override void UpdateData()
        {
            base.UpdateData();
            grdPlaylistFolders.UpdateData();
            for (int i = 0; i < grdPlaylistFolders.Rows.Count; i++)
            {
                if ((bool)grdPlaylistFolders.Rows[i].Cells["PlaylistSaveFolder"].Value == true)
                {
                    ((dsSettings.OptionsRow)dsSettings.Options.Rows[0]).PlaylistSaveFolderIndex = i;
                    break;
                }                
            }
        }

        private void hiddenTextEditor_ValueChanged(object sender, EventArgs e)
        {
            // The active cell is the folder-location cell being edited, so a picked directory is
            // written straight into that row.
            grdPlaylistFolders.ActiveCell.Value = hiddenTextEditor.Value;            
        }

        private void cbSelectPlaylistFolder_BeforeCheckStateChanged(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling an uncheck of the checked row keeps one save folder always selected.
            // Otherwise every row is cleared before the new check takes effect.
            if ((bool)grdPlaylistFolders.ActiveCell.Value == true)
            {
                e.Cancel = true;
                return;
            }
            for (int i = 0; i < grdPlaylistFolders.Rows.Count; i++)
            {
                grdPlaylistFolders.Rows[i].Cells["PlaylistSaveFolder"].Value = false;
            }
        }

        /// <summary>
        /// Clicking the checkbox in row 1 sets row 1 true and every other row false, so at most one
        /// stays checked.
        /// </summary>
        private void grdPlaylistFolders_CellChange(object sender, CellEventArgs e)
        {
            if(e.Cell.Column.Key == "PlaylistSaveFolder" && e.Cell.Value != null)
            {
                for (int i = 0; i < grdPlaylistFolders.Rows.Count; i++)
                {
                    if (i == e.Cell.Row.Index)
                        grdPlaylistFolders.Rows[i].Cells["PlaylistSaveFolder"].Value = true;
                    else
                        grdPlaylistFolders.Rows[i].Cells["PlaylistSaveFolder"].Value = false;
                }
            }
        }

    }
}
