/*
 * Dialog that changes the password of the User passed to the constructor, and shows that user's
 * name read-only. On OK, the entries must pass every local check before User.ChangePassword is
 * called. Cancel closes the dialog through its DialogResult.Cancel button without calling it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelveTro.User
{
	/// <summary>
	/// Summary description for ChangePasswordForm.
	/// </summary>
	public class ChangePasswordForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtOld;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNew;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNew2;
		private Infragistics.Win.Misc.UltraButton cmdCancel;
		private Infragistics.Win.Misc.UltraButton cmdOK;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtIme;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private User _user;

		public ChangePasswordForm(User User)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_user = User;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangePasswordForm));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtOld = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtNew = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtNew2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
            this.cmdOK = new Infragistics.Win.Misc.UltraButton();
            this.txtIme = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.txtOld)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNew)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNew2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIme)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(8, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Ime korisnika:";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(8, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 23);
            this.label2.TabIndex = 2;
            this.label2.Text = "Stara lozinka:";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(8, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 23);
            this.label3.TabIndex = 4;
            this.label3.Text = "Nova lozinka:";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(8, 104);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 23);
            this.label4.TabIndex = 6;
            this.label4.Text = "Nova ponovno:";
            // 
            // txtOld
            // 
            this.txtOld.Location = new System.Drawing.Point(100, 40);
            this.txtOld.Name = "txtOld";
            this.txtOld.PasswordChar = '*';
            this.txtOld.Size = new System.Drawing.Size(148, 22);
            this.txtOld.TabIndex = 3;
            // 
            // txtNew
            // 
            this.txtNew.Location = new System.Drawing.Point(100, 73);
            this.txtNew.Name = "txtNew";
            this.txtNew.PasswordChar = '*';
            this.txtNew.Size = new System.Drawing.Size(148, 22);
            this.txtNew.TabIndex = 5;
            // 
            // txtNew2
            // 
            this.txtNew2.Location = new System.Drawing.Point(100, 101);
            this.txtNew2.Name = "txtNew2";
            this.txtNew2.PasswordChar = '*';
            this.txtNew2.Size = new System.Drawing.Size(148, 22);
            this.txtNew2.TabIndex = 7;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(173, 140);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 9;
            this.cmdCancel.Text = "Odustani";
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.Location = new System.Drawing.Point(93, 140);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 8;
            this.cmdOK.Text = "U redu";
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // txtIme
            // 
            this.txtIme.Location = new System.Drawing.Point(100, 12);
            this.txtIme.Name = "txtIme";
            this.txtIme.ReadOnly = true;
            this.txtIme.Size = new System.Drawing.Size(148, 22);
            this.txtIme.TabIndex = 1;
            this.txtIme.TabStop = false;
            this.txtIme.Text = "ultraTextEditor4";
            // 
            // ChangePasswordForm
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.BackColor = System.Drawing.Color.CornflowerBlue;
            this.BackgroundImage = BelveTro.Common.Properties.Resources.login_background;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(258, 175);
            this.Controls.Add(this.txtIme);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.txtNew2);
            this.Controls.Add(this.txtNew);
            this.Controls.Add(this.txtOld);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangePasswordForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Izmjena lozinke";
            this.Load += new System.EventHandler(this.ChangePasswordForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtOld)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNew)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNew2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIme)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private void ChangePasswordForm_Load(object sender, System.EventArgs e)
		{
			// Replaces the designer's placeholder text with the user's name once the form loads.
			txtIme.Text = _user.Name;
		}

		/// <summary>
		/// Checks run in this order and stop at the first failure, which keeps the dialog open:
		/// length under 6, new equal to old, confirmation mismatch, then User.ChangePassword. For
		/// example, a 4-character new password that also fails its confirmation reports only the
		/// length error. A false result from ChangePassword is reported as a wrong old password.
		/// </summary>
		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			if (txtNew.Text.Length < 6)
			{
				MessageBox.Show(@"Lozinka mora imati bar 6 znakova.", @"Pogrešan unos", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			else if (txtOld.Text == txtNew.Text)
			{
				MessageBox.Show(@"Stara i nova lozinka su jednake. Promjenite lozinku.", @"Pogrešan unos", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			else if (txtNew.Text != txtNew2.Text)
			{
				MessageBox.Show(@"Nova lozinka se ne podudara.", @"Pogrešan unos", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			else if (!_user.ChangePassword(txtOld.Text, txtNew.Text))
				{
				MessageBox.Show(@"Stara lozinka nije ispravna, pokušajte ponovo.", @"Pogrešan unos", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
				}
			else
			{
				// DialogResult is set before the message box, so a ShowDialog caller sees OK once
				// Close runs.
				DialogResult = DialogResult.OK;
				MessageBox.Show(@"Lozinka je promijenjena, zapišite je na neko tajno mjesto!", @"Lozinka promijenjena", MessageBoxButtons.OK, MessageBoxIcon.Information);
				Close();
			}
		}



	}
}
