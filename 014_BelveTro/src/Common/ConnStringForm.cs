/*
 * Lets a user edit, test and check the parameters of a SQL Server connection string kept in the
 * exe's configuration file. The constructor reads the entry named after Application.ProductName
 * into a SqlConnectionStringBuilder, which every later method reads or changes. Each editor's
 * Validated event passes through RefreshString, which updates one builder property and redraws the
 * display label from JavniDio. When the dialog closes with OK, FormClosing tries a real connection
 * and keeps the form open if it fails. PohraniConnString, a public method, writes the builder back
 * to the configuration and copies the saved file into the user's application data folder.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Configuration;
using System.IO;
using System.Collections.Generic;

namespace BelveTro.Common
{
    public partial class ConnStringForm : Form
    {
        private string _configFile = "";
        /// <summary>
        /// The exe-level configuration opened in the constructor; PohraniConnString edits and saves
        /// this same object.
        /// </summary>
        private System.Configuration.Configuration _configuration;
        private ConnString _original = new ConnString();
        private bool _isWinAdmin;
        /// <summary>
        /// Holds the current parameters; the editors write into it, and the test, the display text
        /// and the save all read from it.
        /// </summary>
        private SqlConnectionStringBuilder _connStringBuilder = new SqlConnectionStringBuilder();

        private SqlConnectionStringBuilder ConnStringBuilder
        {
            get { return _connStringBuilder; }
        }

        /// <summary>
        /// Builds display text that leaves out the user ID, password and timeout. For example,
        /// server "srv", catalog "db" and integrated security on give "data source=srv; initial
        /// catalog=db; Integrated Security=SSPI; Packet Size=4096...".
        /// </summary>
        private string JavniDio
        {
            get
            {
                string g = "";
                g = g + "data source=" + _connStringBuilder.DataSource + "; ";
                g = g + "initial catalog=" + _connStringBuilder.InitialCatalog + "; ";
                if (_connStringBuilder.IntegratedSecurity == true)
                {
                    g = g + "Integrated Security=SSPI; ";
                }
                else
                {
                    g = g + "Trusted_Connection = False; ";
                }

                g = g + "Packet Size=4096";
                g = g + "...";
                return g;
            }
        }

        public ConnStringForm(string ConfigFile): base()
        {
            // This call is required by the designer.
            InitializeComponent();
            // Add any initialization after the InitializeComponent() call.
            _configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            SqlConnectionStringBuilder sb;
            // A stored entry that SqlConnectionStringBuilder cannot parse makes it throw, and the
            // catch falls back to an empty builder with a 30 second timeout. When there is no
            // entry at all, the timeout defaults to 45 seconds instead.
            if (_configuration.ConnectionStrings.ConnectionStrings[Application.ProductName] != null)
            {
                try
                {
                    sb = new SqlConnectionStringBuilder(_configuration.ConnectionStrings.ConnectionStrings[
                        Application.ProductName].ConnectionString);

                }
                catch (Exception)
                {

                    sb = new SqlConnectionStringBuilder();
                    sb.ConnectTimeout = 30;
                }
            }
            else
            {
                sb = new SqlConnectionStringBuilder();
                sb.ConnectTimeout = 45;
            }
            // Only these six properties are copied, so any other keywords in the stored string are
            // dropped. The packet size is then forced to 4096 whatever was stored.
            _connStringBuilder.DataSource = sb.DataSource;
            _connStringBuilder.InitialCatalog = sb.InitialCatalog;
            _connStringBuilder.IntegratedSecurity = sb.IntegratedSecurity;
            _connStringBuilder.UserID = sb.UserID;
            _connStringBuilder.Password = sb.Password;
            _connStringBuilder.ConnectTimeout = sb.ConnectTimeout;
            // Stalna zadana unaprijed
            _connStringBuilder.PacketSize = 4096;

            // popuniti prikaz parametara
            txtBaza.Text = _connStringBuilder.InitialCatalog;
            txtServer.Text = _connStringBuilder.DataSource;
            chTrusted.Checked = _connStringBuilder.IntegratedSecurity;
            txtKorIme.Text = _connStringBuilder.UserID;
            txtSifra.Text = _connStringBuilder.Password;
            nUPTimeout.Value = _connStringBuilder.ConnectTimeout;

            lblConnString.Text = JavniDio;
        }

        /// <summary>
        /// Chooses the builder property by the control's Name string, so a renamed control no
        /// longer matches any case and only the label is redrawn.
        /// </summary>
        private void RefreshString(Control cont)
        {
            switch (cont.Name)
            {
                case "txtServer":
                    _connStringBuilder.DataSource = txtServer.Text;
                    break;
                case "txtBaza":
                    _connStringBuilder.InitialCatalog = txtBaza.Text;
                    break;
                case "txtKorIme":
                    _connStringBuilder.UserID = txtKorIme.Text;
                    break;
                case "txtSifra":
                    _connStringBuilder.Password = txtSifra.Text;
                    break;
                case "nUPTimeout":
                    _connStringBuilder.ConnectTimeout = (int)nUPTimeout.Value;
                    break;
                case "chTrusted":
                    _connStringBuilder.IntegratedSecurity = chTrusted.Checked;
                    break;
            }

            lblConnString.Text = JavniDio;
        }

        /// <summary>
        /// Splits "key=value;key=value" text into a dictionary with lower-cased keys and untrimmed
        /// values. Trace for "a=1;b=2": the first pass finds '=' at 1 and ';' at 3, adds a→1, and
        /// continues from 4. The second pass finds no ';', so the end is taken as 7, it adds b→2,
        /// and it returns because 7 ≥ 6. A repeated key makes Dictionary.Add throw.
        /// </summary>
        private Dictionary<string, string> PodijeliConnString(string ConnString)
        {
            int Tocka;
            int Razmak;
            int Duljina = ConnString.Length;
            int PocPoz = 0;
            Dictionary<string, string> Param = new Dictionary<string, string>();

            while (true)
            {
                Tocka = ConnString.IndexOf("=", PocPoz);
                Razmak = ConnString.IndexOf(";", Tocka + 1);
                if (Razmak == -1 & ConnString[ConnString.Length-1] !=';')
                {
                    Razmak = ConnString.Length;
                }

                Param.Add(ConnString.Substring(PocPoz, Tocka - PocPoz).ToLower(),
                    ConnString.Substring(Tocka + 1, Razmak - Tocka - 1));


                // Stops once the separator sits at or past the last character, which covers both a
                // trailing ';' and the end of the text.
                if (Razmak >= ConnString.Length - 1)
                {
                    return Param;
                }
                else
                {
                    PocPoz = Razmak + 1;
                }

            }

        }


        /// <summary>
        /// Adds the product-named entry if it is absent and overwrites it otherwise, always with
        /// the full builder text including the password.
        /// </summary>
        public void PohraniConnString()
        {
            if (_configuration.ConnectionStrings.ConnectionStrings[Application.ProductName] == null
                )
            {
                _configuration.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings(
                    Application.ProductName, _connStringBuilder.ToString()));
            }
            else
            {
                _configuration.ConnectionStrings.ConnectionStrings[Application.ProductName].ConnectionString =
                    _connStringBuilder.ToString();
            }

            try
            {
                // An unprotected section is saved as plain text. A protected section is protected
                // again and saved with ConfigurationSaveMode.Modified, forcing the save.
                if (_configuration.ConnectionStrings.SectionInformation.IsProtected == false)
                {
                    _configuration.ConnectionStrings.SectionInformation.UnprotectSection();
                    _configuration.Save();
                }
                else
                {
                    _configuration.ConnectionStrings.SectionInformation.ProtectSection("");
                    _configuration.Save(ConfigurationSaveMode.Modified, true);
                }

                // kopirati u datoteku
                var path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + Application.CompanyName + "\\" + Application.ProductName;
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }
                // Overwrites any earlier copy in %AppData%\CompanyName\ProductName, using the file
                // name given by Context.ConfigFileName; the folder is created first if it does not
                // exist.
                File.Copy(_configuration.FilePath, (path + "\\" + Context.ConfigFileName), true);
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Returns false without trying to connect when the server or database name is empty.
        /// Otherwise it opens a real connection, which can block for up to ConnectTimeout seconds,
        /// and returns true only if Open does not throw. ShowMessage only decides whether the user
        /// sees the outcome.
        /// </summary>
        private bool ProvjeriConnString(bool ShowMessage)
        {
            bool uspjeh = true;
            if (_connStringBuilder.DataSource == "" || _connStringBuilder.InitialCatalog == "")
            {
                uspjeh = false;
            }

            if (!uspjeh)
            {
                if (ShowMessage)
                {
                    MessageBox.Show("Spajanje na bazu nije moguće!\n" + "Provjerite parametre spajanja.");
                }

                return false;
            }

            SqlConnection Conn = new SqlConnection(_connStringBuilder.ToString());

            try
            {
                Conn.Open();
                if (Conn.State == System.Data.ConnectionState.Open & ShowMessage)
                {
                    MessageBox.Show("Spajanje na bazu je uspjelo.");
                }
            }
            catch (Exception)
            {
                if (ShowMessage)
                {
                    MessageBox.Show("Spajanje na bazu nije uspjelo.");
                }
                uspjeh = false;
            }
            finally
            {
                Conn.Close();
            }
            return uspjeh;
        }

        /// <summary>
        /// Integrated security makes the user name and password fields irrelevant, so they are
        /// disabled. The builder is updated right here because chTrusted_Validated does nothing.
        /// </summary>
        private void chTrusted_CheckedChanged(object sender, EventArgs e)
        {
            txtKorIme.Enabled = txtSifra.Enabled = !chTrusted.Checked;
            _connStringBuilder.IntegratedSecurity = chTrusted.Checked;
            lblConnString.Text = JavniDio;
        }

        private void txtServer_Validated(System.Object sender, EventArgs e)
        {
            RefreshString(this.txtServer);
        }

        private void txtBaza_Validated(System.Object sender, EventArgs e)
        {
            RefreshString(this.txtBaza);
        }

        private void chTrusted_Validated(System.Object sender, EventArgs e)
        {
        }

        private void txtKorIme_Validated(System.Object sender, EventArgs e)
        {
            RefreshString(this.txtKorIme);
        }

        private void txtSifra_Validated(System.Object sender, EventArgs e)
        {
            RefreshString(this.txtSifra);
        }

        private void nUPTimeout_Validated(System.Object sender, EventArgs e)
        {
            RefreshString(this.nUPTimeout);
        }

        /// <summary>
        /// Adds a "Nova veza..." entry holding a new ConnString at the top of the combo and selects
        /// it, then enables the "Brisi" button, which is the combo's first right-side button.
        /// </summary>
        private void cmdNovi_Click(System.Object sender, EventArgs e)
        {
            Infragistics.Win.ValueListItem newItem = new Infragistics.Win.ValueListItem(
                 new ConnString(), "Nova veza...");
            // Insert and Add both leave the new item at index 0, which the next step selects.
            if (cboString.Items.Count > 0)
            {
                cboString.Items.Insert(0, newItem);
            }
            else
            {
                cboString.Items.Add(newItem);
            }

            cboString.SelectedItem = cboString.Items[0];
            // događaj mora "plivati"
            Application.DoEvents();
            cboString.ButtonsRight[0].Enabled = true;
        }

        private void cmdTest_Click(System.Object sender, EventArgs e)
        {
            ProvjeriConnString(true);
        }

        /// <summary>
        /// Only closes with an OK result are checked; Cancel and any other result close without a
        /// connection test.
        /// </summary>
        private void ConnStringForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
            {
                return;
            }

            this.Cursor = Cursors.AppStarting;
            if (!ProvjeriConnString(false))
            {
                MessageBox.Show("Nije moguće se spojiti na bazu sa zadanim parametrima!",
                    "Upozorenje", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                // Cancelling the close keeps the dialog open so the parameters can be corrected.
                // The cursor is reset afterwards whether or not the close was cancelled.
                e.Cancel = true;
            }
            this.Cursor = Cursors.Default;
        }
    }
}
