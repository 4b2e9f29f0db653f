/*
 * Shows a fixed-size dialog with one check box per ColumnsPicker entry, set from that entry's
 * checkState, and writes the check states back into the same array when OK is clicked. The
 * constructor builds the boxes after InitializeComponent has created the group box they sit in.
 * Each box's Tag holds its index, so the OK handler can map it back to its entry. The caller keeps
 * the array it passed, and Columns returns that same reference, so updates are visible through
 * either.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace BelveTro.Common.UI
{
	internal class ColumnsPickerForm : Form
	{
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor[] checks;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		private Infragistics.Win.Misc.UltraButton cmdOK;

		private Infragistics.Win.Misc.UltraButton cmdCancel;

		private Infragistics.Win.Misc.UltraGroupBox grpBox;

		public ColumnsPickerForm(ColumnsPicker[] columns)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this._columns = columns;
			this.checks = new Infragistics.Win.UltraWinEditors.UltraCheckEditor[columns.Length];
			for (int i = 0 ; i < columns.Length ; i++ )
			{
				checks[i] = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();  // Create a new CheckBox

				// Add a delegate
				this.checks[i].CheckedChanged += new System.EventHandler(this.columnsDialog_CheckedChanged);
				// Add both the checkbox and the item it checks to this forms
				// group box
				this.checks[i].Parent = this.grpBox;
				this.checks[i].Size = new Size(150,16);
				// Boxes are stacked 16 pixels apart starting at y=8, so the third box (i=2) sits
				// at y=40.
				this.checks[i].Location = new Point(8,8 + (i * 16) );
				this.checks[i].Text = columns[i].Caption;
				// cmdOK_Click casts this index back to int to find which entry to update.
				this.checks[i].Tag = i;
				this.checks[i].Appearance.BackColor = Color.Transparent;

				if ( columns[i].checkState == true )
				{
					this.checks[i].Checked = true;
				}
				else
				{
					this.checks[i].Checked = false;
				}

			}

			// Resize the form
			if (this.checks.Length != 0)
			{
				// The height is the last box's top plus 90, which leaves room for the buttons
				// anchored to the bottom. With three boxes this gives 40+90 = 130. For an empty
				// array this step is skipped and the designer size stays.
				this.Size = new Size(150,this.checks[this.checks.Length-1].Location.Y + 90 );
			}

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColumnsPickerForm));
			this.cmdOK = new Infragistics.Win.Misc.UltraButton();
			this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
			this.grpBox = new Infragistics.Win.Misc.UltraGroupBox();
			this.grpBox.BeginInit();
			this.grpBox.SuspendLayout();
			this.SuspendLayout();
            this.cmdOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Right;
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(7, 215);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(60, 24);
            this.cmdOK.TabIndex = 0;
            this.cmdOK.Text = "Prihvati";
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            this.cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Left;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(78, 215);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(60, 24);
            this.cmdCancel.TabIndex = 1;
            this.cmdCancel.Text = "Odustani";
            this.grpBox.Controls.Add(this.cmdCancel);
            this.grpBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBox.Location = new System.Drawing.Point(0, 0);
            this.grpBox.Name = "grpBox";
            this.grpBox.Size = new System.Drawing.Size(144, 248);
            this.grpBox.TabIndex = 2;
            this.grpBox.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(144, 248);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.grpBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColumnsPickerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Odabir stupaca";
            this.Load += new System.EventHandler(this.columnsDialog_Load);
			this.grpBox.EndInit();
			this.grpBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void columnsDialog_Load(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Runs on the OK button, whose DialogResult then closes the dialog. Cancelling leaves
		/// every entry unchanged.
		/// </summary>
		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			foreach (Infragistics.Win.UltraWinEditors.UltraCheckEditor ch in this.checks)
			{
				this._columns[(int)ch.Tag].checkState = ch.Checked ;
			}
		}

		private void columnsDialog_CheckedChanged(object sender, System.EventArgs e)
		{
			
		}

		private ColumnsPicker[] _columns;
		public ColumnsPicker[] Columns
		{
			get
			{
				return _columns;
			}
			set
			{
				_columns = value;
			}
		}

	}
}
