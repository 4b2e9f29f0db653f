/*
 * Binds the settings form's controls to the settings dataset and to the button view, and handles
 * help requests, replace-pair checks, lookups of player and button labels, and category list
 * syncing. BindControls must run after InitializeComponent has created the controls and data
 * sources. It also stores the currency manager that CheckReplacePairs later uses to commit the
 * replace-directory row. The category list and the five category color controls keep each other in
 * step: selecting a name pushes it into every color control, and their add or remove events update
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Data.SQLite;
using BelveTro.UI;
using Dictionary = System.Collections.Generic.Dictionary<object, object>;
namespace BelveTro.ControlPanel
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		private string lasttab="";
		public MainForm()
		{
			InitializeComponent();
		}

		private void BindControls()
		{				
			// Both replace-directory text boxes bind through this same data source and table path,
			// so they share one current row. This manager is what CheckReplacePairs calls to
			// commit that row; it is null until this method has run.
			cmReplaceDirPairs = (System.Windows.Forms.CurrencyManager)this.BindingContext[dsSettings, "ReplaceDirPairs"];

			txtReplaceWith.DataBindings.Add("Text", dsSettings, "ReplaceDirPairs.ReplacementDir");
			// The button controls bind to dvButtons rather than dsSettings, so they follow that
			// view's current row and move together when the selected button changes.
			cmbButtonPic.DataBindings.Add("Value", dvButtons, "ButtonXIndex");
			cmbButtonCategory.DataBindings.Add("Value", dvButtons, "ButtonXCategoryID");
			cmbButtonType.DataBindings.Add("Value", dvButtons, "ButtonXCommandType");
			txtButtonDir.DataBindings.Add("Value", dvButtons, "ButtonXDirectory");
			txtStartButtonDir.DataBindings.Add("Value", dvButtons, "ButtonXStartDirectory");
			
			// A path such as "PlayItemColors.DefaultColor" binds to the column of the table's
			// current row, which is normally the first row for single-row settings tables.
			cmbColorDefault.DataBindings.Add("Value", dsSettings, "PlayItemColors.DefaultColor");
	
			//Options
			chkShowSaveButton.DataBindings.Add("Checked", dsSettings, "Options.ShowSaveButton");
			chkAutoStart.DataBindings.Add("Checked", dsSettings, "Options.AutoStart");
			chkAskPlaylistName.DataBindings.Add("Checked", dsSettings, "Options.AskPlaylistName");
			chkCalneRaMoveable.DataBindings.Add("Checked", dsSettings, "Options.CalneRaMoveable");
			chkPlayListAutomatic.DataBindings.Add("Checked", dsSettings, "Options.PlayListAutomatic");
			chkDIsableShutDown.DataBindings.Add("Checked", dsSettings, "Options.DisableShutdown");
			txtReplaceInDB.DataBindings.Add("Text", dsSettings, "ReplaceDirPairs.OriginalDir");
			txtPlayListDIr.DataBindings.Add("Text", dsSettings, "FileLocations.PlayListDir");
			txtBelveTroDB.DataBindings.Add("Text", dsSettings, "FileLocations.BelveTroDb");
			
			//Audio

			chkCutListSupport.DataBindings.Add("Checked", dsSettings, "Audio.CutListSupport");
			numDefaultFadeOut.DataBindings.Add("Value", dsSettings, "Audio.DefaultFadeOut");
			numBuffers.DataBindings.Add("Value", dsSettings, "Audio.BufferCount");
			cmbBufferSize.DataBindings.Add("Value", dsSettings, "Audio.OutputBufferSize");
			numResampleFIRLength.DataBindings.Add("Value", dsSettings, "Audio.ResampleFIRLength");

			cmbPreloadTotalBufferSize.DataBindings.Add("Value", dsSettings, "Audio.PreloadTotalBufferSize");
			cmbPreloadFileBufferSize.DataBindings.Add("Value", dsSettings, "Audio.PreloadFileBufferSize");
			numPreloadBuffers.DataBindings.Add("Value", dsSettings, "Audio.PreloadConcurrentCount");

			chkResampleActive.DataBindings.Add("Checked", dsSettings, "Audio.Resample");
			cmbResampleOutFreq.DataBindings.Add("Value", dsSettings, "Audio.ResampleOutFreq");
			cmbCueDevice.DataBindings.Add("Value", dsSettings, "Audio.CuerDevice");
			
			// options
			numHistoryInterval1.DataBindings.Add("Value", dsSettings, "SongHistory.SongHistoryInterval0");
			// The controls are numbered from 1 but the columns from 0, so control N maps to
			// SongHistoryInterval(N-1).
			numHistoryInterval2.DataBindings.Add("Value", dsSettings, "SongHistory.SongHistoryInterval1");
			numHistoryInterval3.DataBindings.Add("Value", dsSettings, "SongHistory.SongHistoryInterval2");
			txtTimeSyncServer.DataBindings.Add("Text", dsSettings, "Options.TimeSyncServer");
			txtFileScanLimit.DataBindings.Add("Value", dsSettings, "Options.FileScanLimit");
			chCtrlClickEndChannel.DataBindings.Add("Checked", dsSettings, "Options.CtrlClickStop");
			chSameChannelPlay.DataBindings.Add("Checked", dsSettings, "Options.ChannelBlink");
		}

		/// <summary>
		/// The user has pressed the context-sensitive help button and then
		/// a control.
		/// </summary>
		/// <param name="sender">The control on which the user clicked</param>
		/// <param name="hlpevent">Event arguments</param>
		private void ShowHelp(object sender, HelpEventArgs hlpevent)
		{
			Control c = (Control)sender;
			// Only an empty-string Tag opens the contents; any other Tag goes to Convert.ToInt32,
			// and a null Tag converts to context 0.
			if ((string)c.Tag == "") 
			{
				// No context code, so just show the index
				HtmlHelp(this.Handle, MainForm.HelpFile, MainForm.HH_DISPLAY_TOC, 0);
			}
			else
			{
				// Use the context code from the control's Tag property
				int context = Convert.ToInt32(c.Tag);
				HtmlHelp(this.Handle, MainForm.HelpFile, MainForm.HH_HELP_CONTEXT, context);
			}
			hlpevent.Handled = true;		// stops the parent from being notified.
		}

		/// <summary>
		/// Returns true and commits the row when both boxes are filled, or when the table has no
		/// rows. It returns false after a warning when a row exists but either box is empty.
		/// </summary>
		private bool CheckReplacePairs()
		{
			if ((txtReplaceInDB.Text !="") && (txtReplaceWith.Text !="") )
			{
				// Commits the pending text box values into the current ReplaceDirPairs row, so
				// they are in the dataset before it is saved.
				cmReplaceDirPairs.EndCurrentEdit();
			}
			else
			{
				// With both boxes blank and no rows, there is nothing to replace, so the check
				// passes.
				if (dsSettings.ReplaceDirPairs.Rows.Count > 0)
				{
					MessageBox.Show("Morate odabrati oba direktorija za zamjenu!", "Greška", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			} 
			return true;
		}

		/// <summary>
		/// Player ids are 1 to 4. Any other id, including 0, returns null, so callers must handle
		/// null.
		/// </summary>
		private Infragistics.Win.Misc.UltraLabel FindPlayer(int id)
		{
			switch (id)
			{
				case 1:
					return lblPlayer1;
				case 2:
					return lblPlayer2;
				case 3:
					return lblPlayer3;
				case 4:
					return lblPlayer4;
				default:
					return null;
			} 
		}

		/// <summary>
		/// Button ids are zero-based, 0 to 5, unlike the player ids. Anything outside that range
		/// gives null.
		/// </summary>
		private Infragistics.Win.Misc.UltraLabel FindButton(int id)
		{
			switch (id)
			{
				case 0:
					return lblButton0;
				case 1:
					return lblButton1;
				case 2:
					return lblButton2;
				case 3:
					return lblButton3;
				case 4:
					return lblButton4;
				case 5:
					return lblButton5;
				default:
					return null;
			} 
		}

		//event handlers
		private void lstKategorije_SelectedIndexChanged(object sender, EventArgs e)
		{
			// With nothing selected, the color controls receive an empty string rather than null.
			string item = "";
			if (lstKategorije.SelectedItem != null)
			{
				item = lstKategorije.SelectedItem.ToString();
			}
			categoryColor0.Item = item;
			categoryColor1.Item = item;
			categoryColor2.Item = item;
			categoryColor3.Item = item;
			categoryColor4.Item = item;
		}

		private void categoryColor_OnItemsChanged(string item, CategoryColor.Action action)
		{
			// Any action other than remove adds the item, and nothing checks for duplicates, so
			// the same name can be listed twice. Removing a name that is not in the list changes
			// nothing.
			if (action == CategoryColor.Action.remove)
			{
				lstKategorije.Items.Remove(item);
			}
			else
			{
				lstKategorije.Items.Add(item);
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			GetColorCategories();
		}

		Hashtable assignedDevices = new Hashtable();
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when disposing is true, meaning it was called
			// from Dispose rather than from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

	}
}
