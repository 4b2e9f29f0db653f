/*
 * Handles the connection-settings button on the login dialog. It first checks for write access to
 * the configuration file. It then lets the user edit and save the connection string and re-checks
 * the database. The OK button is enabled only when that database is usable.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;

using System.IO;

namespace BelveTro.Common
{
    internal partial class LoginForm : Form
    {
        static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        public LoginForm()
        {
            InitializeComponent();
        }

        private void cmdConfig_Click(object sender, EventArgs e)
        {
            FileStream fs = null;
            try
            {
                // The stream serves only to test write permission and is closed before the editor
                // opens. File.OpenWrite creates the file if it is missing.
                fs = File.OpenWrite(Context.ConfigFileName);
            }
            catch (UnauthorizedAccessException)
            {
                // Without write access the editor is never shown. Other failures are only logged,
                // and editing continues.
                MessageBox.Show("Nemate pravo na unos i izmjene postavki spajanja na bazu. Obratite se administratoru sustava za pomoć.", "Upozorenje", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                if (fs != null)
                    fs.Close();
                return;
            }
            catch (FileNotFoundException)
            {
            }
            catch (Exception ex)
            {
                Logger.Info(ex.ToString());
            }

            if (fs != null)
                fs.Close();

            ConnStringForm connStringForm = new ConnStringForm(Context.ConfigFileName);
            if (connStringForm.ShowDialog() == DialogResult.OK)
            {

                connStringForm.PohraniConnString();

                // A missing application role or a wrong database version disables OK, so the user
                // cannot log in against that database. Any other state re-enables it.
                switch (Context.CheckDatabase())
                {
                    case Context.DatabaseState.NoApplicationRole:
                        MessageBox.Show("Parametar 'Application role' odabrane baze ne postoji ili je krivo postavljen.\nPokušajte sa drugom bazom ili se obratite administratoru.", "Upozorenje", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        cmdOK.Enabled = false;
                        break;
                    case Context.DatabaseState.BadDBVersion:
                        MessageBox.Show("Verzija baze ne odgovara verziji baze za koju je napravljena aplikacija", "Upozorenje", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        cmdOK.Enabled = false;
                        break;
                    default:
                        cmdOK.Enabled = true;
                        break;
                }
            }
            // Focus returns to the login box whether the editor was accepted or cancelled.
            txtLogin.Focus();
        }
    }
}
