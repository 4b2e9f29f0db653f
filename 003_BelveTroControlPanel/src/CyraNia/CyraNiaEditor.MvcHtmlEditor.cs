/*
 * Provides a settings form that stores a default user's login and password plus a selected
 * company, and checks them against a SQL Server database. BindControls reads server, database and
 * credentials from the first settings row into the static ConnString.Value, which btnTest_Click
 * later uses to test the connection, count matching users in dbo.user_USERS and, on success,
 * reload the company list from dbo.master_COMPANY. Choosing a company writes its id and name back
 * into that same row, adding the columns if the table lacks them. The test button is only useful
 * after BindControls has run, since an empty connection string just produces a warning.
 */
namespace BelveTro.ControlPanel.CyraNia
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Windows.Forms;

    internal static class ConnString
    {
        /// <summary>
        /// Shared connection string: BindControls writes it and btnTest_Click reads it, so it stays
        /// empty until the form has been bound.
        /// </summary>
        internal static string Value = "";

        /// <summary>
        /// Opens and closes a throwaway connection and returns true only if Open succeeded; with
        /// prikaziPoruke false it reports nothing and callers decide what to show.
        /// </summary>
        internal static bool Provjeri(bool prikaziPoruke)
        {
            bool ok = false;
            SqlConnection conn = new SqlConnection(Value);
            try
            {
                conn.Open();
                if (prikaziPoruke)
                {
                    MessageBox.Show("Spajanje na server je uspjelo!", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                ok = true;
            }
            catch (SqlException)
            {
                ok = false;
                if (prikaziPoruke)
                {
                    MessageBox.Show("Nije moguće spojiti se na server za unesenim podacima!", "Greška", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception)
            {
                ok = false;
                if (prikaziPoruke)
                {
                    MessageBox.Show("Došlo je do problema prilikom pokušaja spajanja. Pokušajte ponovno.", "Upozorenje", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            finally
            {
                // Runs on every path, so the test connection is released whether Open succeeded or
                // threw.
                conn.Close();
                conn.Dispose();
            }
            return ok;
        }
    }

    public class CyraNiaUserForm : PanelBaseForm
    {
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraLabel lblInfo;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.Misc.UltraLabel lblPass;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPass;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox8;
        private Infragistics.Win.Misc.UltraLabel lblKorIme;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtKorIme;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
        private Infragistics.Win.Misc.UltraButton btnTest;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox4;
        /// <summary>
        /// Items carry the company id as an int DataValue and the name as DisplayText, which the
        /// casts in the handlers below depend on.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cbPlatforma;
        private Infragistics.Win.Misc.UltraLabel lblPlatforma;

        public CyraNiaUserForm()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which sets both the form Text and an empty
            // lblTitle.Text.
            lblTitle.Text = Text;

            cbPlatforma.ValueChanged += CbPlatforma_ValueChanged;
        }

        #region Overrides

        public override void BindControls()
        {
            // Two-way bindings, so whatever is typed is written straight into the Login and Pwd
            // columns of the settings table.
            txtKorIme.DataBindings.Add(new Binding("Text", dsSettings, "CyraNia.Login"));
            txtPass.DataBindings.Add(new Binding("Text", dsSettings, "CyraNia.Pwd"));

            //Bindovanje konekcije
            SqlConnectionStringBuilder csbuilder = new SqlConnectionStringBuilder();
            object dataObj;

            // This assumes the CyraNia table already holds a row. An empty table makes Rows[0]
            // throw.
            dataObj = dsSettings.CyraNia.Rows[0][dsSettings.CyraNia.ServerNameColumn];
            // A null or DBNull cell becomes an empty string rather than the text of DBNull.
            csbuilder.DataSource = !(dataObj is DBNull) && dataObj != null ? dataObj.ToString() : "";
            dataObj = dsSettings.CyraNia.Rows[0][dsSettings.CyraNia.DatabaseColumn];
            csbuilder.InitialCatalog = !(dataObj is DBNull) && dataObj != null ? dataObj.ToString() : "";
            dataObj = dsSettings.CyraNia.Rows[0][dsSettings.CyraNia.UserIDColumn];
            // The assignment inside the condition turns on integrated security when the stored
            // user ID is missing or empty; only otherwise are user ID and password added. For
            // example, user ID "sa" gives IntegratedSecurity false plus credentials, while a null
            // user ID gives IntegratedSecurity true and no credentials.
            if (!(csbuilder.IntegratedSecurity = dataObj is DBNull || dataObj == null || dataObj.ToString() == ""))
            {
                csbuilder.UserID = dataObj.ToString();
                dataObj = dsSettings.CyraNia.Rows[0][dsSettings.CyraNia.PasswordColumn];
                csbuilder.Password = !(dataObj is DBNull) && dataObj != null ? dataObj.ToString() : "";
            }

            // For server "srv", database "db" and no user, this yields "Data Source=srv;Initial
            // Catalog=db;Integrated Security=True".
            ConnString.Value = csbuilder.ToString();

            DataRow row = dsSettings.CyraNia.Rows[0];
            int selectedCompanyId = GetColumnInt(row, "CompanyID");
            string selectedCompanyName = GetColumnString(row, "CompanyName");
            cbPlatforma.Items.Clear();

            // Until the test button loads the full list, the combo shows at most the one saved
            // company, and only when both its id is positive and its name is non-empty.
            if (selectedCompanyId > 0 && !string.IsNullOrEmpty(selectedCompanyName))
            {
                cbPlatforma.Items.Add(new Infragistics.Win.ValueListItem(selectedCompanyId, selectedCompanyName));
                cbPlatforma.SelectedIndex = 0;
            }
        }

        private void CbPlatforma_ValueChanged(object sender, EventArgs e)
        {
            Infragistics.Win.ValueListItem selected = cbPlatforma.SelectedItem;
            if (selected == null)
            {
                return;
            }

            // Stores the choice in the same first row BindControls reads; the columns are added at
            // run time because the table may not define them, matching the 0 and "" defaults of
            // GetColumnInt and GetColumnString.
            DataRow row = dsSettings.CyraNia.Rows[0];
            EnsureColumn(row.Table, "CompanyID", typeof(int));
            EnsureColumn(row.Table, "CompanyName", typeof(string));
            row["CompanyID"] = (int)selected.DataValue;
            row["CompanyName"] = selected.DisplayText;
        }

        #endregion

        #region Eventi
        private void btnTest_Click(object sender, EventArgs e)
        {
            // An empty string or a failed silent Provjeri stops here, before any query runs.
            if (ConnString.Value == "" || !ConnString.Provjeri(false))
            {
                MessageBox.Show("Niste definirali tocne podatke za spajanje na server!", "Upozorenje", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            bool ok = false;
            using (SqlConnection conn = new SqlConnection(ConnString.Value))
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT COUNT(UserID) FROM dbo.user_USERS WHERE Login=@login AND (Password=@pwd OR Password IS NULL)";
                    cmd.Parameters.AddWithValue("@login", txtKorIme.Text);
                    cmd.Parameters.AddWithValue("@pwd", txtPass.Text);

                    try
                    {
                        conn.Open();
                        // COUNT returns an int, so the cast holds; any failure, including a failed
                        // Open, is treated as "no such user".
                        ok = ((int)cmd.ExecuteScalar()) > 0;
                    }
                    catch
                    {
                        ok = false;
                    }
                }

                if (!ok)
                {
                    MessageBox.Show("Korisnik ne postoji u bazi!", "Greska", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Reuses the connection opened above, which is still open here because the ok
                // check returns first whenever Open failed.
                LoadCompaniesFromDb(conn);
                MessageBox.Show("Korisnik postoji u bazi i moze se koristiti.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void LoadCompaniesFromDb(SqlConnection conn)
        {
            // Remembers the current company id so it can be reselected after the list is rebuilt;
            // 0 means nothing was selected.
            int selectedValue = 0;
            Infragistics.Win.ValueListItem selected = cbPlatforma.SelectedItem;
            if (selected != null)
            {
                selectedValue = (int)selected.DataValue;
            }

            cbPlatforma.Items.Clear();
            using (SqlCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT CompanyID, CompanyName FROM dbo.master_COMPANY ORDER BY CompanyName";
                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        int companyId = rdr.GetInt32(0);
                        // A null company name is shown with a placeholder instead of throwing from
                        // GetString.
                        string companyName = !rdr.IsDBNull(1) ? rdr.GetString(1) : "(bez naziva)";
                        cbPlatforma.Items.Add(new Infragistics.Win.ValueListItem(companyId, companyName));
                    }
                }
            }

            // For a saved id 7 and loaded ids 3, 7, 9, index 1 is selected; if no id matches, the
            // first item is chosen instead, and a change of selection reaches
            // CbPlatforma_ValueChanged, which stores it in the row.
            for (int i = 0; i < cbPlatforma.Items.Count; i++)
            {
                if ((int)cbPlatforma.Items[i].DataValue == selectedValue)
                {
                    cbPlatforma.SelectedIndex = i;
                    return;
                }
            }

            if (cbPlatforma.Items.Count > 0)
            {
                cbPlatforma.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Returns 0 when the column is absent or the cell is null, so rows saved before the
        /// company columns existed read as "no company".
        /// </summary>
        private static int GetColumnInt(DataRow row, string columnName)
        {
            if (!row.Table.Columns.Contains(columnName))
            {
                return 0;
            }

            object value = row[columnName];
            if (value is DBNull || value == null)
            {
                return 0;
            }

            return Convert.ToInt32(value);
        }

        /// <summary>
        /// Same rules as GetColumnInt, returning an empty string instead of 0.
        /// </summary>
        private static string GetColumnString(DataRow row, string columnName)
        {
            if (!row.Table.Columns.Contains(columnName))
            {
                return "";
            }

            object value = row[columnName];
            if (value is DBNull || value == null)
            {
                return "";
            }

            return value.ToString();
        }

        /// <summary>
        /// Adds the column only once, so repeated selections do not throw on a duplicate column
        /// name.
        /// </summary>
        private static void EnsureColumn(DataTable table, string columnName, Type type)
        {
            if (!table.Columns.Contains(columnName))
            {
                table.Columns.Add(columnName, type);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Designer generated code

        /// <summary>
        /// Stacks the four group boxes at y 40, 72, 108 and 144 and wires only the button click;
        /// the combo's ValueChanged handler is attached in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
			this.lblInfo = new Infragistics.Win.Misc.UltraLabel();
			this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblPass = new Infragistics.Win.Misc.UltraLabel();
			this.txtPass = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraGroupBox8 = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblKorIme = new Infragistics.Win.Misc.UltraLabel();
			this.txtKorIme = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
			this.btnTest = new Infragistics.Win.Misc.UltraButton();
			this.ultraGroupBox4 = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblPlatforma = new Infragistics.Win.Misc.UltraLabel();
			this.cbPlatforma = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dsValues)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsSettings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
			this.ultraGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtPass)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox8)).BeginInit();
			this.ultraGroupBox8.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtKorIme)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
			this.ultraGroupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).BeginInit();
			this.ultraGroupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbPlatforma)).BeginInit();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Text = "";
			// 
			// ultraGroupBox1
			// 
			this.ultraGroupBox1.Controls.Add(this.lblInfo);
			this.ultraGroupBox1.Location = new System.Drawing.Point(4, 468);
			this.ultraGroupBox1.Size = new System.Drawing.Size(616, 70);
			// 
			// lblInfo
			// 
			this.lblInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			appearance1.ForeColor = System.Drawing.Color.FromArgb(((byte)(35)), ((byte)(56)), ((byte)(95)));
			this.lblInfo.Appearance = appearance1;
			this.lblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblInfo.Location = new System.Drawing.Point(6, 31);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(600, 35);
			this.lblInfo.TabIndex = 0;
			this.lblInfo.Text = "Unesite podatke osnovnog (default) korisnika iz CyraNia-a. (Korisnik mora postojati" +
				" unutar CyraNia sustava)";
			// 
			// ultraGroupBox2
			// 
			this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ultraGroupBox2.BackColorInternal = System.Drawing.Color.Transparent;
			this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded2;
			this.ultraGroupBox2.Controls.Add(this.lblPass);
			this.ultraGroupBox2.Controls.Add(this.txtPass);
			this.ultraGroupBox2.Location = new System.Drawing.Point(0, 72);
			this.ultraGroupBox2.Name = "ultraGroupBox2";
			this.ultraGroupBox2.Size = new System.Drawing.Size(624, 40);
			this.ultraGroupBox2.TabIndex = 67;
			// 
			// lblPass
			// 
			appearance17.ForeColor = System.Drawing.Color.FromArgb(((byte)(35)), ((byte)(56)), ((byte)(95)));
			appearance17.TextVAlignAsString = "Middle";
			this.lblPass.Appearance = appearance17;
			this.lblPass.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblPass.Location = new System.Drawing.Point(64, 12);
			this.lblPass.Name = "lblPass";
			this.lblPass.Size = new System.Drawing.Size(192, 16);
			this.lblPass.TabIndex = 65;
			this.lblPass.Text = "Lozinka:";
			// 
			// txtPass
			// 
			this.txtPass.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.formatPainter.SetFormatType(this.txtPass, null);
			this.txtPass.Location = new System.Drawing.Point(272, 8);
			this.txtPass.Name = "txtPass";
			this.txtPass.PasswordChar = '*';
			this.txtPass.Size = new System.Drawing.Size(260, 24);
			this.txtPass.TabIndex = 66;
			this.txtPass.Text = "4";
			// 
			// ultraGroupBox8
			// 
			this.ultraGroupBox8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ultraGroupBox8.BackColorInternal = System.Drawing.Color.Transparent;
			this.ultraGroupBox8.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded2;
			this.ultraGroupBox8.Controls.Add(this.lblKorIme);
			this.ultraGroupBox8.Controls.Add(this.txtKorIme);
			this.ultraGroupBox8.Location = new System.Drawing.Point(0, 40);
			this.ultraGroupBox8.Name = "ultraGroupBox8";
			this.ultraGroupBox8.Size = new System.Drawing.Size(624, 40);
			this.ultraGroupBox8.TabIndex = 66;
			// 
			// lblKorIme
			// 
			appearance22.ForeColor = System.Drawing.Color.FromArgb(((byte)(35)), ((byte)(56)), ((byte)(95)));
			appearance22.TextVAlignAsString = "Middle";
			this.lblKorIme.Appearance = appearance22;
			this.lblKorIme.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblKorIme.Location = new System.Drawing.Point(64, 12);
			this.lblKorIme.Name = "lblKorIme";
			this.lblKorIme.Size = new System.Drawing.Size(208, 16);
			this.lblKorIme.TabIndex = 63;
			this.lblKorIme.Text = "Korisničko ime:";
			// 
			// txtKorIme
			// 
			this.txtKorIme.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.formatPainter.SetFormatType(this.txtKorIme, null);
			this.txtKorIme.Location = new System.Drawing.Point(272, 8);
			this.txtKorIme.Name = "txtKorIme";
			this.txtKorIme.Size = new System.Drawing.Size(260, 24);
			this.txtKorIme.TabIndex = 64;
			this.txtKorIme.Text = "2";
			// 
			// ultraGroupBox3
			// 
			this.ultraGroupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ultraGroupBox3.BackColorInternal = System.Drawing.Color.Transparent;
			this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded2;
			this.ultraGroupBox3.Controls.Add(this.btnTest);
			this.ultraGroupBox3.Location = new System.Drawing.Point(0, 108);
			this.ultraGroupBox3.Name = "ultraGroupBox3";
			this.ultraGroupBox3.Size = new System.Drawing.Size(624, 40);
			this.ultraGroupBox3.TabIndex = 68;
			// 
			// btnTest
			// 
			this.btnTest.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.formatPainter.SetFormatType(this.btnTest, null);
			this.btnTest.Location = new System.Drawing.Point(272, 8);
			this.btnTest.Name = "btnTest";
			this.btnTest.Size = new System.Drawing.Size(72, 23);
			this.btnTest.TabIndex = 0;
			this.btnTest.Text = "Provjera";
			this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
			// 
			// ultraGroupBox4
			// 
			this.ultraGroupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ultraGroupBox4.BackColorInternal = System.Drawing.Color.Transparent;
			this.ultraGroupBox4.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded2;
			this.ultraGroupBox4.Controls.Add(this.lblPlatforma);
			this.ultraGroupBox4.Controls.Add(this.cbPlatforma);
			this.ultraGroupBox4.Location = new System.Drawing.Point(0, 144);
			this.ultraGroupBox4.Name = "ultraGroupBox4";
			this.ultraGroupBox4.Size = new System.Drawing.Size(624, 40);
			this.ultraGroupBox4.TabIndex = 69;
			// 
			// lblPlatforma
			// 
			appearance30.ForeColor = System.Drawing.Color.FromArgb(((byte)(35)), ((byte)(56)), ((byte)(95)));
			appearance30.TextVAlignAsString = "Middle";
			this.lblPlatforma.Appearance = appearance30;
			this.lblPlatforma.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblPlatforma.Location = new System.Drawing.Point(64, 11);
			this.lblPlatforma.Name = "lblPlatforma";
			this.lblPlatforma.Size = new System.Drawing.Size(192, 16);
			this.lblPlatforma.TabIndex = 66;
			this.lblPlatforma.Text = "Platforma:";
			// 
			// cbPlatforma
			// 
			this.cbPlatforma.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cbPlatforma.Location = new System.Drawing.Point(272, 9);
			this.cbPlatforma.Name = "cbPlatforma";
			this.cbPlatforma.Size = new System.Drawing.Size(260, 21);
			this.cbPlatforma.TabIndex = 0;
			// 
			// CyraNiaUserForm
			// 
			this.ClientSize = new System.Drawing.Size(624, 544);
			this.Controls.Add(this.ultraGroupBox4);
			this.Controls.Add(this.ultraGroupBox3);
			this.Controls.Add(this.ultraGroupBox8);
			this.Controls.Add(this.ultraGroupBox2);
			this.Name = "CyraNiaUserForm";
			this.Text = "CyraNia - Osnovni korisnik";
			this.Controls.SetChildIndex(this.lblTitle, 0);
			this.Controls.SetChildIndex(this.ultraGroupBox2, 0);
			this.Controls.SetChildIndex(this.ultraGroupBox8, 0);
			this.Controls.SetChildIndex(this.ultraGroupBox3, 0);
			this.Controls.SetChildIndex(this.ultraGroupBox1, 0);
			this.Controls.SetChildIndex(this.ultraGroupBox4, 0);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dsValues)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsSettings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
			this.ultraGroupBox2.ResumeLayout(false);
			this.ultraGroupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtPass)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox8)).EndInit();
			this.ultraGroupBox8.ResumeLayout(false);
			this.ultraGroupBox8.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtKorIme)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
			this.ultraGroupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).EndInit();
			this.ultraGroupBox4.ResumeLayout(false);
			this.ultraGroupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbPlatforma)).EndInit();
			this.ResumeLayout(false);

        }
        #endregion
    }
}
