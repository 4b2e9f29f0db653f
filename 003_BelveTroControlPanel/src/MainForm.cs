/*
 * Runs the control panel's settings window. On load it fills the editors from the dsSettings and
 * dsValues datasets. It lets the user assign audio devices to four players by drag and drop, pick
 * a type and picture for each of six library buttons, spread item categories over five colour
 * slots, and edit directory replacement pairs. Device assignments live in assignedDevices, keyed
 * by zero-based player index, and every change to them goes through ShowAudioDevicesUsage, which
 * redraws the player labels and writes per-device counts back into the Audio row. Colour slots are
 * stored as comma-separated category IDs, shown as pipe-separated names, and converted both ways
 * by GetCategoryItems and GetColorCategoryIDs. The drag handlers share dragSender so each drop
 * target accepts drags only from the other side.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Runtime.InteropServices;
using System.IO;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;

using NLog;
using BelveTro.UI;

namespace BelveTro.ControlPanel
{
    public partial class MainForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Command codes passed to the native HtmlHelp call; F1 and the Help button both send
        /// HH_DISPLAY_TOC with data 0 to open the contents of HelpFile.
        /// </summary>
        public const int HH_HELP_CONTEXT = 15;
        public const int HH_DISPLAY_TOC = 0x01;
        public const string HelpFile = "FPCP_Help.chm";
        /// <summary>
        /// When true, MainForm_Closing cancels the close, so the window stays open.
        /// </summary>
        bool cancel;

        /// <summary>
        /// The library button label being edited: cmbButtonPic_ValueChanged puts the chosen picture
        /// on it, and lblButton_Click sets it to the clicked label.
        /// </summary>
        Infragistics.Win.Misc.UltraLabel activeButton;

        /// <summary>
        /// Position manager over the ReplaceDirPairs table; btnAdd_Click and btnRemove_Click use
        /// its Position as the row shown in grdParovi.
        /// </summary>
        private System.Windows.Forms.CurrencyManager cmReplaceDirPairs;
        /// <summary>
        /// Set just before DoDragDrop to "lstAudioDevices" or "lblPlayer". Both kinds of drag carry
        /// a plain Int32, so the DragEnter handlers check this value to tell a device index from a
        /// player number.
        /// </summary>
        string dragSender;

        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private BelveTro.UI.RoundedGroupBox roundedGroupBox1;
        private BelveTro.UI.RoundedGroupBox roundedGroupBox2;
        private BelveTro.UI.RoundedGroupBox roundedGroupBox3;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private BelveTro.UI.RoundedGroupBox roundedGroupBox4;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl6;
        private BelveTro.UI.RoundedGroupBox roundedGroupBox5;
        private BelveTro.UI.RoundedGroupBox roundedGroupBox7;
        private Infragistics.Win.Misc.UltraLabel ultraLabel16;
        private Infragistics.Win.Misc.UltraLabel ultraLabel21;
        private Infragistics.Win.Misc.UltraLabel ultraLabel18;
        private Infragistics.Win.Misc.UltraLabel ultraLabel19;
        private Infragistics.Win.Misc.UltraLabel ultraLabel20;
        private Infragistics.Win.Misc.UltraLabel ultraLabel22;
        private Infragistics.Win.Misc.UltraLabel ultraLabel28;
        private BelveTro.UI.RoundedGroupBox roundedGroupBox8;
        private BelveTro.UI.RoundedGroupBox roundedGroupBox9;
        private BelveTro.UI.RoundedGroupBox roundedGroupBox10;
        private System.Windows.Forms.ImageList ilGumbi;
        private System.Windows.Forms.ImageList ilOstalo;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ListView lstAudioDevices;
        private Infragistics.Win.Misc.UltraLabel lblPlayer3;
        private Infragistics.Win.Misc.UltraLabel lblPlayer1;
        private Infragistics.Win.Misc.UltraLabel lblRecycle;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numPreloadBuffers;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkResampleActive;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numResampleFIRLength;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numBuffers;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numDefaultFadeOut;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkCutListSupport;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBelveTroDB;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPlayListDIr;
        private System.Windows.Forms.FolderBrowserDialog folderBrowser;
        private System.Windows.Forms.OpenFileDialog fileBrowser;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtStartButtonDir;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtButtonDir;
        private Infragistics.Win.Misc.UltraLabel ultraLabel10;
        private dsValues dsValues;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbPreloadFileBufferSize;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbPreloadTotalBufferSize;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbResampleOutFreq;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbButtonType;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbButtonCategory;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbColorDefault;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkShowSaveButton;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAutoStart;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAskPlaylistName;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkCalneRaMoveable;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkPlayListAutomatic;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDIsableShutDown;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbButtonPic;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbBufferSize;
        private System.Windows.Forms.ImageList ilColors;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private dsSettings dsSettings;
        /// <summary>
        /// View of the library button rows, filtered by lblButton_Click to the single ButtonNo of
        /// the selected label.
        /// </summary>
        private System.Data.DataView dvButtons;
        private Infragistics.Win.Misc.UltraLabel lblButton5;
        private Infragistics.Win.Misc.UltraLabel lblButton4;
        private Infragistics.Win.Misc.UltraLabel lblButton3;
        private Infragistics.Win.Misc.UltraLabel lblButton2;
        private Infragistics.Win.Misc.UltraLabel lblButton1;
        private Infragistics.Win.Misc.UltraLabel lblButton0;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbCueDevice;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private BelveTro.UI.RoundedGroupBox roundedGroupBox11;
        private UltraTabPageControl ultraTabPageControl7;
        private RoundedGroupBox roundedGroupBox6;
        private UltraTextEditor txtReplaceInDB;
        private UltraTextEditor txtReplaceWith;
        private UltraLabel ultraLabel30;
        private UltraLabel ultraLabel29;
        private UltraGrid grdParovi;
        private UltraButton btnAdd;
        private UltraButton btnRemove;
        private UltraButton btnHelp;
        private PictureBox pictureBox8;
        private RoundedGroupBox roundedGroupBox12;
        private RoundedGroupBox roundedGroupBox13;
        private UltraLabel ultraLabel12;
        private UltraLabel ultraLabel13;
        private UltraNumericEditor numHistoryInterval3;
        private UltraNumericEditor numHistoryInterval2;
        private UltraNumericEditor numHistoryInterval1;
        private UltraLabel ultraLabel32;
        private RoundedGroupBox roundedGroupBox14;
        private UltraTextEditor txtTimeSyncServer;
        private UltraLabel ultraLabel11;
        /// <summary>
        /// Holds the category names not yet placed in any colour slot; GetCategoryItems removes
        /// each name it assigns to a slot.
        /// </summary>
        private ListBox lstKategorije;
        private PictureBox picColor4;
        private PictureBox picColor3;
        private PictureBox picColor2;
        private PictureBox picColor1;
        private PictureBox picColor0;
        private CategoryColor categoryColor4;
        private CategoryColor categoryColor0;
        private CategoryColor categoryColor1;
        private CategoryColor categoryColor2;
        private CategoryColor categoryColor3;
        /// <summary>
        /// Each labelDeviceN shows the device name for player N, and its text also serves as the
        /// flag lblPlayer_MouseDown checks: an empty text means the player has no device to drag
        /// away.
        /// </summary>
        private Label labelDevice1;
        private Label labelDevice2;
        private Label labelDevice4;
        private Label labelDevice3;
        private ImageList ilChannels;
        private UltraLabel lblPlayer2;
        private UltraLabel lblPlayer4;
        private UltraCheckEditor chCtrlClickEndChannel;
        private RoundedGroupBox roundedGroupBox15;
        private Label label1;
        private Label label2;
        private UltraTextEditor txtFileScanLimit;
        private UltraCheckEditor chSameChannelPlay;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Win32 HTML Help entry point from hhctrl.ocx, called with the form handle as owner
        /// window.
        /// </summary>
        [DllImport("hhctrl.ocx", EntryPoint = "HtmlHelp")]
        static extern bool HtmlHelp(IntPtr handle, string file, int command, int data); 
        #region "Load and Close Methods"
        /// <summary>
        /// The order matters. LoadImages reads LibraryButtons and selects button 0.
        /// LoadAudioDeviceSettings fills assignedDevices before anything is drawn from it.
        /// LoadColorCategories needs dsValues and dsSettings already filled.
        /// </summary>
        private void MainForm_Load(object sender, System.EventArgs e)
        {
            LoadImages();
            LoadAudioDeviceSettings();
            BindControls();
            LoadColorCategories();
            activeButton = lblButton1;
        }
        #endregion
        #region "Browse dialog"
        /// <summary>
        /// Shared handler for folder text editors: the chosen path goes into whichever editor
        /// raised the event, and a cancelled dialog leaves its text unchanged.
        /// </summary>
        private void FolderBrowser_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                ((UltraTextEditor)sender).Text = folderBrowser.SelectedPath;
            }
        }

        /// <summary>
        /// Shared handler for file text editors; only the database editor triggers a reload of the
        /// lookup values from the chosen file.
        /// </summary>
        private void FileBrowser_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            if (fileBrowser.ShowDialog() == DialogResult.OK)
            {
                ((UltraTextEditor)sender).Text = fileBrowser.FileName;
                if (((UltraTextEditor)sender).Name == "txtBelveTroDB" && txtBelveTroDB.Text != "")
                {
                    // An existing file refills dsValues, which feeds the category and button
                    // lookups; otherwise the user is warned that the database location is wrong or
                    // the database is damaged, and the text is kept.
                    if (File.Exists(txtBelveTroDB.Text))
                    {
                        DataAccess da = new DataAccess();
                        da.LoadDatabaseValues(dsValues, txtBelveTroDB.Text);
                    }
                    else
                    {
                        MessageBox.Show("Lokacija baze (datoteka BelveTro2k.mdb) nije ispravna, ili je baza oštećena.\nMolimo, na kartici (tabu) \"Lokacije direktorija/datoteka\" odaberite ispravnu bazu.", "Greška",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        #endregion
        #region "Tab 6"
        /// <summary>
        /// F1 anywhere on the form opens the help contents, and marking the key handled stops it
        /// from reaching the focused control.
        /// </summary>
        private void MainForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                HtmlHelp(this.Handle, HelpFile, HH_DISPLAY_TOC, 0);
                e.Handled = true;
            }
        }   

        #region "Zamjena direktorija"
        /// <summary>
        /// EndCurrentEdit commits the row being edited before the new row is added. Moving Position
        /// to Count - 1 then selects the new row; with three rows the new one is at index 3.
        /// </summary>
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            cmReplaceDirPairs.EndCurrentEdit();
            dsSettings.ReplaceDirPairsRow dr = dsSettings.ReplaceDirPairs.NewReplaceDirPairsRow();
            dsSettings.ReplaceDirPairs.Rows.Add(dr);
            cmReplaceDirPairs.Position = dsSettings.ReplaceDirPairs.Count -1;
            cmReplaceDirPairs.Refresh();
        }

        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show ("Želite li obrisati stavku u zamjeni direktorija?", "Obrisati", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Position is -1 when the table has no rows, so this guard turns a confirmed
                // delete on an empty grid into a no-op.
                if (cmReplaceDirPairs.Position >= 0)
                    cmReplaceDirPairs.RemoveAt(cmReplaceDirPairs.Position);
            }
        }
        #endregion

        /// <summary>
        /// lasttab holds the caption of the tab being left. Leaving the directory replacement tab
        /// is allowed only when CheckReplacePairs passes; otherwise the switch is cancelled and
        /// lasttab stays on that tab. The match is on the tab's Text, so renaming that caption
        /// disables the check.
        /// </summary>
        private void ultraTabControl1_SelectedTabChanging(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangingEventArgs e)
        {
            if (lasttab == "Zamjena direktorija")
            {
                e.Cancel = !CheckReplacePairs();
                if (!e.Cancel)
                    lasttab = e.Tab.Text;
            }
            else
                lasttab = e.Tab.Text;
        }

        private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = cancel;
        }

        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            HtmlHelp(this.Handle, HelpFile, HH_DISPLAY_TOC, 0);
        }

        #endregion
        #region DragDrop
        /// <summary>
        /// Starts dragging a device from the list; the payload is the item's Index, which
        /// lblPlayer_DragDrop stores as the player's device index.
        /// </summary>
        private void lstAudioDevices_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                dragSender = "lstAudioDevices";
                DoDragDrop(((ListViewItem)e.Item).Index, System.Windows.Forms.DragDropEffects.Move);
            }
        }

        /// <summary>
        /// The player number is the last character of the label name, so lblPlayer3 gives 3. A
        /// player whose device label is empty has nothing to drag and the method returns. Otherwise
        /// the 1-based player number becomes the payload for lblRecycle_DragDrop.
        /// </summary>
        private void lblPlayer_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                Infragistics.Win.Misc.UltraLabel lbl = (Infragistics.Win.Misc.UltraLabel)sender;
                int player = int.Parse(lbl.Name.Substring(lbl.Name.Length -1,1));
                if (player ==1 && labelDevice1.Text =="")
                    return;
                if (player ==2 && labelDevice2.Text =="")
                    return;
                if (player ==3 && labelDevice3.Text =="")
                    return;
                if (player ==4 && labelDevice4.Text =="")
                    return;
                dragSender = "lblPlayer";
                ((Infragistics.Win.Misc.UltraLabel)sender).DoDragDrop(player, System.Windows.Forms.DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Accepts an Int32 payload only when it did not come from a player label, so players take
        /// devices from the list but not from each other; the solid border marks the label as a
        /// valid target.
        /// </summary>
        private void lblPlayer_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            Infragistics.Win.Misc.UltraLabel lbl = (Infragistics.Win.Misc.UltraLabel)sender;
            int player = int.Parse(lbl.Name.Substring(lbl.Name.Length -1,1));
            if (e.Data.GetDataPresent("System.Int32") && dragSender != "lblPlayer")
            {
                e.Effect = System.Windows.Forms.DragDropEffects.Move;
                lbl.BorderStyleInner = UIElementBorderStyle.Solid;
                lbl.BorderStyleOuter = UIElementBorderStyle.Solid;
            }
            else
                e.Effect = System.Windows.Forms.DragDropEffects.None;
        }
        
        private void lblPlayer_DragLeave(object sender, System.EventArgs e)
        {
            Infragistics.Win.Misc.UltraLabel lbl = (Infragistics.Win.Misc.UltraLabel)sender;
            lbl.BorderStyleInner = UIElementBorderStyle.None;
            lbl.BorderStyleOuter = UIElementBorderStyle.None;
        }

        /// <summary>
        /// The payload here is a device index from the list, and the player key is the name's last
        /// digit minus one; dropping device 2 on lblPlayer1 stores assignedDevices[0] = 2.
        /// </summary>
        private void lblPlayer_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            int deviceIndex = int.Parse(e.Data.GetData("System.Int32").ToString());
            Infragistics.Win.Misc.UltraLabel lbl = (Infragistics.Win.Misc.UltraLabel)sender;
            int player = int.Parse(lbl.Name.Substring(lbl.Name.Length -1,1)) -1;
            if (e.Data.GetDataPresent("System.Int32", false))
            {
                assignedDevices[player] = deviceIndex;
                // The label stops taking drops until its device is dragged to lblRecycle, which
                // turns AllowDrop back on.
                lbl.AllowDrop = false;
                ShowAudioDevicesUsage();
            }
            // Clears the highlight set in lblPlayer_DragEnter whether or not the drop was taken.
            lbl.BorderStyleInner = UIElementBorderStyle.None;
            lbl.BorderStyleOuter = UIElementBorderStyle.None;
        }

        /// <summary>
        /// Accepts only drags that did not start in the device list, that is, player numbers
        /// dragged off a player label.
        /// </summary>
        private void lblRecycle_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Int32") && dragSender != "lstAudioDevices")
            {
                e.Effect = System.Windows.Forms.DragDropEffects.Move;
                lblRecycle.BorderStyleInner = UIElementBorderStyle.Solid;
                lblRecycle.BorderStyleOuter = UIElementBorderStyle.Solid;
            }
            else
                e.Effect = System.Windows.Forms.DragDropEffects.None;
        }

        private void lblRecycle_DragLeave(object sender, System.EventArgs e)
        {
            lblRecycle.BorderStyleInner = UIElementBorderStyle.None;
            lblRecycle.BorderStyleOuter = UIElementBorderStyle.None;
        }


        private void lblRecycle_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            int playerNumber = int.Parse(e.Data.GetData("System.Int32").ToString());
            // playerNumber is the player number from lblPlayer_MouseDown here; FindPlayer maps it
            // back to the label so it can take drops again.
            Infragistics.Win.Misc.UltraLabel lbl = FindPlayer(playerNumber);

            if (e.Data.GetDataPresent("System.Int32", false))
            {
                lbl.AllowDrop = true;
                // The key removed comes from the label's name digit minus one; dragging lblPlayer3
                // sends 3, finds lblPlayer3 and removes key 2. ShowAudioDevicesUsage then shows
                // the player as empty and lowers that device's count.
                assignedDevices.Remove(int.Parse(lbl.Name.Substring(lbl.Name.Length -1,1)) -1);
                ShowAudioDevicesUsage();
            }
            lblRecycle.AllowDrop = true;
            lblRecycle.BorderStyleInner = UIElementBorderStyle.None;
            lblRecycle.BorderStyleOuter = UIElementBorderStyle.None;


        }
		#endregion

		#region "lblButton_Click"
		/// <summary>
		/// Highlights only the clicked library button. The last character of its name, 0 to 5,
		/// filters dvButtons so the bound editors show that button's row; lblButton4 gives the
		/// filter "ButtonNo = 4". The digit goes into the filter unquoted, so ButtonNo is compared
		/// as a number.
		/// </summary>
		private void lblButton_Click(object sender, System.EventArgs e)
		{
			lblButton0.BorderStyleInner = UIElementBorderStyle.None;
			lblButton0.BorderStyleOuter = UIElementBorderStyle.None;
			lblButton1.BorderStyleInner = UIElementBorderStyle.None;
			lblButton1.BorderStyleOuter = UIElementBorderStyle.None;
			lblButton2.BorderStyleInner = UIElementBorderStyle.None;
			lblButton2.BorderStyleOuter = UIElementBorderStyle.None;
			lblButton3.BorderStyleInner = UIElementBorderStyle.None;
			lblButton3.BorderStyleOuter = UIElementBorderStyle.None;
			lblButton4.BorderStyleInner = UIElementBorderStyle.None;
			lblButton4.BorderStyleOuter = UIElementBorderStyle.None;
			lblButton5.BorderStyleInner = UIElementBorderStyle.None;
			lblButton5.BorderStyleOuter = UIElementBorderStyle.None;

			Infragistics.Win.Misc.UltraLabel lbl = (Infragistics.Win.Misc.UltraLabel)sender;
			lbl.BorderStyleInner = UIElementBorderStyle.Solid;
			lbl.BorderStyleOuter = UIElementBorderStyle.Solid;
			activeButton = (Infragistics.Win.Misc.UltraLabel)sender;
            string btnNo = activeButton.Name.Substring(activeButton.Name.Length -1,1);

            dvButtons.RowFilter = "ButtonNo = " + btnNo;  
		}
		#endregion
		#region "ListBox Events"
		/// <summary>
		/// Turns the combo's value into a button type number and lets EnableButtonFields switch the
		/// editors to match it.
		/// </summary>
		private void cmbButtonType_ValueChanged(object sender, System.EventArgs e)
		{
			EnableButtonFields(int.Parse(cmbButtonType.Value.ToString()));
		}

		/// <summary>
		/// Applies the chosen picture to the selected library button at once, taking the selected
		/// row's Value cell as the label's image.
		/// </summary>
		private void cmbButtonPic_ValueChanged(object sender, System.EventArgs e)
		{
            activeButton.Appearance.Image = cmbButtonPic.SelectedRow.Cells["Value"].Value;
		}

		/// <summary>
		/// Turns editors on or off for a button type. A simple button gets a category and picture;
		/// a cut-list button gets only a picture; a file-list button gets all four fields. Types
		/// that are not one of these three disable everything. Wherever the directory editors are
		/// disabled their texts are also emptied, so a type change does not keep stale directories.
		/// </summary>
		private void EnableButtonFields(int item)
		{
            if (item == (int) DataAccess.enum_ButtonType.SimpleButton || item == (int) DataAccess.enum_ButtonType.ShowFilesToPlay || item == (int) DataAccess.enum_ButtonType.ShowCutLists)
			{
				switch (item)
				{
					case (int) DataAccess.enum_ButtonType.SimpleButton:
						// "Jednostavan gumb":
						txtStartButtonDir.Enabled = false;
						txtButtonDir.Enabled = false;
                        txtStartButtonDir.Text = "";
                        txtButtonDir.Text = "";
						cmbButtonCategory.Enabled = true;
						cmbButtonPic.Enabled = true;
						break;
					case (int) DataAccess.enum_ButtonType.ShowCutLists:
						// "Gumb od izbornika softpedala":
						cmbButtonPic.Enabled = true;
						txtStartButtonDir.Enabled = false;
						txtButtonDir.Enabled = false;
						txtStartButtonDir.Text = "";
						txtButtonDir.Text = "";
						cmbButtonCategory.Enabled = false;
						break;
					case (int) DataAccess.enum_ButtonType.ShowFilesToPlay:
						// "Gumb sa prikazom datoteka":
						cmbButtonCategory.Enabled = true;
						cmbButtonPic.Enabled = true;
						txtStartButtonDir.Enabled = true;
						txtButtonDir.Enabled = true;
						break;
				}
			}
			else
			{
				cmbButtonCategory.Enabled = false;
				cmbButtonPic.Enabled = false;
				txtStartButtonDir.Enabled = false;
				txtButtonDir.Enabled = false;
				txtStartButtonDir.Text = "";
				txtButtonDir.Text = "";
			}
		}

        /// <summary>
        /// Fills the free category list first, skipping categories with Value 0 or less. Each of
        /// the five colour slots then receives its names from the stored ID list, and
        /// GetCategoryItems removes those names from the free list, so each assigned category
        /// appears in one place only. Only row 0 of PlayItemColors is used.
        /// </summary>
        private void LoadColorCategories()
        {
            //Load all item categories into list
            foreach (dsValues.ButtonCategoryRow row in dsValues.ButtonCategory.Rows)
            {
                if (row.Value > 0)
                    lstKategorije.Items.Add(row.Text);
            }
            //Assign categories to Item category colors and remove them from the list
            categoryColor0.Items = GetCategoryItems(dsSettings.PlayItemColors[0].Color0Index);
            categoryColor1.Items = GetCategoryItems(dsSettings.PlayItemColors[0].Color1Index);
            categoryColor2.Items = GetCategoryItems(dsSettings.PlayItemColors[0].Color2Index);
            categoryColor3.Items = GetCategoryItems(dsSettings.PlayItemColors[0].Color3Index);
            categoryColor4.Items = GetCategoryItems(dsSettings.PlayItemColors[0].Color4Index);
        }

        /// <summary>
        /// Reverse of LoadColorCategories: each slot's pipe-separated names are turned back into
        /// the comma-separated ID list kept in PlayItemColors row 0.
        /// </summary>
        private void GetColorCategories()
        {
            //Save all color categories into settings
            dsSettings.PlayItemColors[0].Color0Index = GetColorCategoryIDs(categoryColor0.Items);
            dsSettings.PlayItemColors[0].Color1Index = GetColorCategoryIDs(categoryColor1.Items);
            dsSettings.PlayItemColors[0].Color2Index = GetColorCategoryIDs(categoryColor2.Items);
            dsSettings.PlayItemColors[0].Color3Index = GetColorCategoryIDs(categoryColor3.Items);
            dsSettings.PlayItemColors[0].Color4Index = GetColorCategoryIDs(categoryColor4.Items);
        }

        /// <summary>
        /// Turns stored IDs into pipe-joined names; with IDs 2 and 5 named A and B, "2,5" becomes
        /// "A|B". Empty pieces from ",," or a trailing comma are skipped. An ID with no category
        /// yields the "does not exist" text, whose removal from the list does nothing. A null input
        /// or a non-numeric ID ends in the catch and empties the whole slot, but names already
        /// removed from the list stay removed.
        /// </summary>
        private string GetCategoryItems(string data)
        {
            string ret = "";
            string item = "";
            try
            {
                string[] _cats = data.Split(','); //Get IDs as array
                foreach (string id in _cats)
                {
                    if (id != "")
                    {
                        item = GetCategoryByID(int.Parse(id));
                        if (ret.Length == 0)
                            ret = ret + item;
                        else
                            ret = ret + "|" + item;
                        lstKategorije.Items.Remove(item);
                    }
                }
            }
            catch { return ""; }
            return ret;
        }
        /// <summary>
        /// Linear search by numeric value; an unknown ID returns a fixed placeholder name instead
        /// of throwing.
        /// </summary>
        private string GetCategoryByID(int id)
        {
            foreach (dsValues.ButtonCategoryRow row in dsValues.ButtonCategory.Rows)
            {
                if (row.Value == id)
                    return row.Text;
            }
            return "Kategorija ne postoji";
        }

        /// <summary>
        /// Reverse of GetCategoryItems: names split on '|' become comma-joined IDs. Empty pieces
        /// are skipped, and the first ID gets no leading comma; with A = 2 and B = 7, "|A|B" gives
        /// "2,7". A name with no matching category adds 0.
        /// </summary>
        private string GetColorCategoryIDs(string data)
        {
            string[] _cats = data.Split('|'); //Get Text
            string ret = "";
            foreach (string cat in _cats)
            {
                if (ret.Length == 0)
                {
                    if (cat != "")
                        ret = ret + GetCategoryIDByName(cat);
                }
                else
                {
                    if (cat != "")
                        ret = ret + "," + GetCategoryIDByName(cat);
                }
            }
            return ret;
        }

        /// <summary>
        /// Exact, case-sensitive match on the category text; the first match wins, and 0 means no
        /// match, a value LoadColorCategories never lists.
        /// </summary>
        private int GetCategoryIDByName(string category)
        {
            foreach (dsValues.ButtonCategoryRow row in dsValues.ButtonCategory.Rows)
            {
                if (row.Text == category)
                    return row.Value;
            }
            return 0;
        }
		/// <summary>
		/// Combo row i takes image i from its image list, so each list must hold at least as many
		/// images as its combo has rows. The six library labels then show the ButtonXIndex image
		/// stored in LibraryButtons rows 0 to 5. Finally button 0 is selected through
		/// lblButton_Click, which also sets the row filter.
		/// </summary>
		private void LoadImages()
		{
			for (int i = 0; i <= cmbButtonPic.Rows.Count -1; i++)
				cmbButtonPic.Rows[i].Appearance.Image = ilGumbi.Images[i];
			for (int i = 0; i <= cmbColorDefault.Rows.Count -1; i++)
				cmbColorDefault.Rows[i].Appearance.Image = ilColors.Images[i];
            for (int i = 0; i <= 5; i++)
                FindButton(i).Appearance.Image = int.Parse(dsSettings.LibraryButtons.Rows[i]["ButtonXIndex"].ToString());
            lblButton_Click(lblButton0, null);
		}
		#endregion
		#region "Audio device asignment"
        /// <summary>
        /// Audio row 0 stores only how many players use each of devices 0 to 15, in Device0Active
        /// to Device15Active. Players are rebuilt in device order: counts of 2 for device 2 and 1
        /// for device 5 give player 0 and 1 on device 2 and player 2 on device 5, with player 3
        /// empty. So which player had which device is not kept across a save, only the counts.
        /// </summary>
        private void LoadAudioDeviceSettings()
        {
            int player = 0;
            for (int i = 0; i <= 15; i++)  
            {
                int count = int.Parse(dsSettings.Audio.Rows[0]["Device" + i.ToString() + "Active"].ToString());
                if (count > 0)
                {
                    for (int j = 1; j <= count; j++)
                    {
                        assignedDevices.Add(player, i);
                        player++;
                        // At most four players exist, so filling the fourth ends the walk early,
                        // but the labels are still drawn.
                        if (player == 4)
                        {
                            ShowAudioDevicesUsage();
                            return;
                        }
                    }
                }
            }
            ShowAudioDevicesUsage();
        }

        /// <summary>
        /// Redraws the four player labels from assignedDevices. A missing key, or a device index
        /// beyond the device list, leaves the name empty, and an empty name also empties the drag
        /// check in lblPlayer_MouseDown. Player N gets image N - 1 when a device is assigned and N
        /// + 3 when empty.
        /// </summary>
        private void ShowAudioDevicesUsage()
        {
            labelDevice1.Text = "";
            labelDevice2.Text = "";
            labelDevice3.Text = "";
            labelDevice4.Text = "";
            for (int i = 0; i <= 4; i++)
            {
                int deviceId = 0;
                string deviceName = "";
                if (assignedDevices[i] != null)
                {
                    deviceId = (int)assignedDevices[i];
                    if (deviceId < lstAudioDevices.Items.Count)
                    {
                        deviceName = lstAudioDevices.Items[deviceId].Text;
                    }
                }
                switch (i)
                {
                    case 0:
                        labelDevice1.Text = deviceName;
                        if (deviceName == "")
                            lblPlayer1.Appearance.Image = 4;
                        else
                            lblPlayer1.Appearance.Image = 0;
                        break;
                    case 1:
                        labelDevice2.Text = deviceName;
                        if (deviceName == "")
                            lblPlayer2.Appearance.Image = 5;
                        else
                            lblPlayer2.Appearance.Image = 1;
                        break;
                    case 2:
                        labelDevice3.Text = deviceName;
                        if (deviceName == "")
                            lblPlayer3.Appearance.Image = 6;
                        else
                            lblPlayer3.Appearance.Image = 2;
                        break;
                    case 3:
                        labelDevice4.Text = deviceName;
                        if (deviceName == "")
                            lblPlayer4.Appearance.Image = 7;
                        else
                            lblPlayer4.Appearance.Image = 3;
                        break;
                }
            }
            // Runs after every redraw, so the Audio counts in dsSettings always follow the current
            // assignments.
            UpdateAudioDevicesUsage();
        }
        /// <summary>
        /// Rewrites the per-device counts from the four players. Players 0 and 1 on device 2 give
        /// Device2Active = 2, and every other device 0. Only devices 0 to 15 are counted, so an
        /// assignment above 15 is not stored.
        /// </summary>
        private void UpdateAudioDevicesUsage()
        {
            for (int i = 0; i <= 15; i++)
            {
                int deviceCount = 0;
                for (int j = 0; j < 4; j++)
                {
                    if (assignedDevices[j] != null && i == (int)assignedDevices[j])
                        deviceCount += 1;
                }
                dsSettings.Audio.Rows[0]["Device" + i.ToString() + "Active"] = deviceCount;
            }
        }		
		#endregion
	}
}
