/*
 * Signs a user in against the database and holds that session: Logon reads the user's row, checks
 * that the account is active, verifies the password through an external helper program, and then
 * loads the user's rights into a static keyring that HasKey reads for the current CompanyID. New
 * passwords are hashed by the same helper and saved either through the designer-built adapter or
 * through a stored procedure. The keyring is static, so every User instance in the process shares
 * it, and it is emptied only when a later Logon passes the password check. Most database calls
 * open the connection only if it was closed, and close it again only in that case. HasKey,
 * ChangePassword and GetAttribute return false or empty unless Status is UserOK, and
 * ChangeUserPassword gets the same guard through HasKey.
 */
using System;

using System.Windows.Forms;


using System.Collections.Generic;

using System.ComponentModel;


using System.Data;

using System.Data.SqlClient;

using System.Diagnostics;

using System.Text.RegularExpressions;

using System.Threading;


using BelveTro.User.Data;

using BelveTro.Common;



namespace BelveTro.User
{
	/// <summary>

	/// Summary description for User.

	/// </summary>

	public class User : System.ComponentModel.Component
    {
		#region Private members

		/// <summary>
		/// Process-wide store of the rights loaded at logon. It holds a list of company and key
		/// pairs plus one admin flag.
		/// </summary>
		protected static class UserKeyring
		{
			private static List<UserKey> _keyring = new List<UserKey>();
			private static bool _isAdmin = false;

			/// <summary>
            /// Dodaje room u keyring
            /// </summary>
            /// <param name="key"></param>
			public static void Add(int companyID, string key)
			{
				if (!_keyring.Contains(new UserKey(companyID, key)))
				{
					_keyring.Add(new UserKey(companyID, key));
					// Any "admin" key, in any case and any company, makes the user admin for all
					// companies, and the flag stays set until the keyring is cleared.
					if (key.ToLower() == "admin") _isAdmin = true;
				}
			}

			/// <summary>
            /// Brise sobu iz keyringa
            /// </summary>
            /// <param name="key"></param>
			public static void Delete(int companyID, string key)
			{
				// The key must match exactly in case here, while HasKey compares in lower case.
				// Removing an admin key leaves IsAdmin set, and only Clear resets it.
				_keyring.RemoveAll(k => k.CompanyID == companyID && k.Key == key);
			}

			/// <summary>
			/// Prazni keyring
			/// </summary>
			public static void Clear()
			{
				_keyring.Clear();
				_isAdmin = false;
			}

			/// <summary>
            /// Provjerava da li korisnik ima  pravo rada za odredenu sobu
            /// </summary>
            /// <param name="key"></param>
            /// <returns></returns>
            public static bool HasKey(int companyID, string key)
            {
				// A company of -1 means no company is selected, so a key held in any company
				// matches. For example, with (5, "Report") in the keyring, HasKey(-1, "report") is
				// true.
				if (companyID == -1) 
				{
					foreach (var row in _keyring)
					{
						if (row.Key.ToLower() == key.ToLower())
						{
							return true;
						}
					}
				}
				//Ako je admin onda ima pravo na sve
				if (IsAdmin) return true;

				// With a real company, both the company and the key must match, and the key
				// comparison ignores case. With (5, "Report") held, HasKey(7, "report") is false
				// unless the admin flag is set.
				foreach (var row in _keyring)
				{
					if (row.CompanyID == companyID && row.Key.ToLower() == key.ToLower())
					{
						return true;
					}
				}
				return false;
			}


			public static bool IsAdmin { get { return _isAdmin; } }


			/// <summary>
			/// Plain holder for one company and key pair.
			/// </summary>
			private class UserKey
			{
				private int _company;
				private string _key = "";

				public UserKey(int Company, string Key)
				{
					_company = Company;
					_key = Key;
				}

				public int CompanyID
				{
					get { return _company; }
					set { _company = value; }
				}

				public string Key
				{
					get { return _key; }
					set { _key = value; }
				}
			}
		}
		
		/// <summary>
		/// Connection that Logon hands to KorisniciDataAccess. It is a separate field from
		/// database, which the adapter commands and the ad hoc queries use. It stays null with the
		/// designer constructors.
		/// </summary>
		private SqlConnection _connection;

		private SqlConnection database;
		private SqlDataAdapter daUser;
		private SqlCommand sqlSelectCommand1;
		private SqlCommand sqlInsertCommand1;
		private SqlCommand sqlUpdateCommand1;
		private SqlCommand sqlDeleteCommand1;
		/// <summary>
		/// Typed dataset that ChangeUserPassword and ChangePassword clear and refill on each call.
		/// </summary>
		private Users users;
        private System.ComponentModel.Container components = null;
        
		private string _name, _login;
		private User.UserStatus _status = UserStatus.Undefined;
		private int _userID;
        /// <summary>
        /// -1 means no company is selected, and it is passed as is to the keyring, where -1 matches
        /// a key in any company.
        /// </summary>
        private int _companyID = -1;
        private string _group = "";
        private KorisniciData _dataSet;


		
		#endregion 


		#region Constructors 


		/// <summary>
		/// The designer constructors keep the connection string set in InitializeComponent and
		/// leave _connection unset.
		/// </summary>
		public User(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		} 

		public User()
		{

			InitializeComponent();
		} 

        protected override void Dispose(bool disposing)
        {

            if (disposing && (components != null))
            {

                components.Dispose();
            }

            base.Dispose(disposing);
        } 

        #endregion 

		#region Component Designer generated code


		/// <summary>

		/// Required method for Designer support - do not modify

		/// the contents of this method with the code editor.

		/// </summary>

		private void InitializeComponent()
		{
			this.database = new System.Data.SqlClient.SqlConnection();
			this.daUser = new System.Data.SqlClient.SqlDataAdapter();
			this.sqlDeleteCommand1 = new System.Data.SqlClient.SqlCommand();
			this.sqlInsertCommand1 = new System.Data.SqlClient.SqlCommand();
			this.sqlSelectCommand1 = new System.Data.SqlClient.SqlCommand();
			this.sqlUpdateCommand1 = new System.Data.SqlClient.SqlCommand();
			this.users = new BelveTro.User.Users();
			((System.ComponentModel.ISupportInitialize)(this.users)).BeginInit();
			// 
			// database
			// 
            this.database.ConnectionString = @"Data Source=dbserver.example\APPS;Initial Catalog=AppDb_TEST;Integrated Security=True";
			this.database.FireInfoMessageEventOnUserErrors = false;
			// 
			// daUser
			// 
			this.daUser.DeleteCommand = this.sqlDeleteCommand1;
			this.daUser.InsertCommand = this.sqlInsertCommand1;
			this.daUser.SelectCommand = this.sqlSelectCommand1;
			this.daUser.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																							 new System.Data.Common.DataTableMapping("Table", "user", new System.Data.Common.DataColumnMapping[] {
																																																	  new System.Data.Common.DataColumnMapping("UserID", "UserID"),
																																																	  new System.Data.Common.DataColumnMapping("Login", "Login"),
																																																	  new System.Data.Common.DataColumnMapping("Ime", "Ime"),
																																																	  new System.Data.Common.DataColumnMapping("Password", "Password"),
																																																	  new System.Data.Common.DataColumnMapping("Credits", "Credits"),
																																																	  new System.Data.Common.DataColumnMapping("Cookie", "Cookie"),
																																																	  new System.Data.Common.DataColumnMapping("PrimaryGroupID", "PrimaryGroupID")})});
			this.daUser.UpdateCommand = this.sqlUpdateCommand1;
			// 
			// sqlDeleteCommand1
			// 
			this.sqlDeleteCommand1.CommandText = "[user_DeleteUser]";
			this.sqlDeleteCommand1.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlDeleteCommand1.Connection = this.database;
			this.sqlDeleteCommand1.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
																									new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null),
																									new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "UserID", System.Data.DataRowVersion.Original, null),
																									new System.Data.SqlClient.SqlParameter("@Original_Cookie", System.Data.SqlDbType.Bit, 1, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Cookie", System.Data.DataRowVersion.Original, null),
																									new System.Data.SqlClient.SqlParameter("@Original_Credits", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Credits", System.Data.DataRowVersion.Original, null),
																									new System.Data.SqlClient.SqlParameter("@Original_Ime", System.Data.SqlDbType.NVarChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Ime", System.Data.DataRowVersion.Original, null),
																									new System.Data.SqlClient.SqlParameter("@Original_Login", System.Data.SqlDbType.NVarChar, 35, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Login", System.Data.DataRowVersion.Original, null),
																									new System.Data.SqlClient.SqlParameter("@Original_Password", System.Data.SqlDbType.NVarChar, 13, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Password", System.Data.DataRowVersion.Original, null),
																									new System.Data.SqlClient.SqlParameter("@Original_PrimaryGroupID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "PrimaryGroupID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlInsertCommand1
			// 
			this.sqlInsertCommand1.CommandText = "[user_InsertUser]";
			this.sqlInsertCommand1.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlInsertCommand1.Connection = this.database;
			this.sqlInsertCommand1.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
																									new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null),
																									new System.Data.SqlClient.SqlParameter("@Login", System.Data.SqlDbType.NVarChar, 35, "Login"),
																									new System.Data.SqlClient.SqlParameter("@Ime", System.Data.SqlDbType.NVarChar, 50, "Ime"),
																									new System.Data.SqlClient.SqlParameter("@Password", System.Data.SqlDbType.NVarChar, 13, "Password"),
																									new System.Data.SqlClient.SqlParameter("@Credits", System.Data.SqlDbType.Int, 4, "Credits"),
																									new System.Data.SqlClient.SqlParameter("@Cookie", System.Data.SqlDbType.Bit, 1, "Cookie"),
																									new System.Data.SqlClient.SqlParameter("@PrimaryGroupID", System.Data.SqlDbType.Int, 4, "PrimaryGroupID")});
			// 
			// sqlSelectCommand1
			// 
			this.sqlSelectCommand1.CommandText = "[user_GetUsers]";
			this.sqlSelectCommand1.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlSelectCommand1.Connection = this.database;
			this.sqlSelectCommand1.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
																									new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null)});
			// 
			// sqlUpdateCommand1
			// 
			this.sqlUpdateCommand1.CommandText = "[user_UpdateUser]";
			this.sqlUpdateCommand1.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlUpdateCommand1.Connection = this.database;
			this.sqlUpdateCommand1.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
																									new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null),
																									new System.Data.SqlClient.SqlParameter("@Login", System.Data.SqlDbType.NVarChar, 35, "Login"),
																									new System.Data.SqlClient.SqlParameter("@Ime", System.Data.SqlDbType.NVarChar, 50, "Ime"),
																									new System.Data.SqlClient.SqlParameter("@Password", System.Data.SqlDbType.NVarChar, 13, "Password"),
																									new System.Data.SqlClient.SqlParameter("@Credits", System.Data.SqlDbType.Int, 4, "Credits"),
																									new System.Data.SqlClient.SqlParameter("@Cookie", System.Data.SqlDbType.Bit, 1, "Cookie"),
																									new System.Data.SqlClient.SqlParameter("@PrimaryGroupID", System.Data.SqlDbType.Int, 4, "PrimaryGroupID"),
																									new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "UserID", System.Data.DataRowVersion.Original, null),
																									new System.Data.SqlClient.SqlParameter("@Original_Cookie", System.Data.SqlDbType.Bit, 1, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Cookie", System.Data.DataRowVersion.Original, null),
																									new System.Data.SqlClient.SqlParameter("@Original_Credits", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Credits", System.Data.DataRowVersion.Original, null),
																									new System.Data.SqlClient.SqlParameter("@Original_Ime", System.Data.SqlDbType.NVarChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Ime", System.Data.DataRowVersion.Original, null),
																									new System.Data.SqlClient.SqlParameter("@Original_Login", System.Data.SqlDbType.NVarChar, 35, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Login", System.Data.DataRowVersion.Original, null),
																									new System.Data.SqlClient.SqlParameter("@Original_Password", System.Data.SqlDbType.NVarChar, 13, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Password", System.Data.DataRowVersion.Original, null),
																									new System.Data.SqlClient.SqlParameter("@Original_PrimaryGroupID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "PrimaryGroupID", System.Data.DataRowVersion.Original, null),
																									new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID")});
			// 
			// users
			// 
			this.users.DataSetName = "Users";
			this.users.Locale = new System.Globalization.CultureInfo("en-US");
			this.users.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			((System.ComponentModel.ISupportInitialize)(this.users)).EndInit();

		} 
		#endregion 

		#region Private methods
		/// <summary>
		/// Create Encryted Password
		/// </summary>
		private static string MakePassword(string pwdin)
		{
			// Runs the helper with the MakePassword verb and returns the first line of its output.
			// Splitting on both \r and \n drops the line break, so output "abc\r\n" gives "abc".
			string prog = "Auth86Wrapper.exe";
			string argu = string.Format("MakePassword {0}", QuoteArgument(pwdin));
			return StartProcess(prog, argu).Split("\r\n".ToCharArray())[0];
		}

		/// <summary>
		/// Check password
		/// </summary>
		private static bool CheckPassword(string pwdin, string pwdcrypted)
		{
			string prog = "Auth86Wrapper.exe";
			string argu = string.Format("CheckPassword {0} {1}", QuoteArgument(pwdin), QuoteArgument(pwdcrypted));
			// The helper's output is lowercased before the test, so "True\r\n" passes. Any other
			// output, including empty output, counts as a failed check.
			if (StartProcess(prog, argu).ToLower().StartsWith("true"))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Quote argument for command line
		/// </summary>
		private static string QuoteArgument(string value)
		{
			// Quotes the value by Windows command-line rules. Backslashes before a quote are
			// doubled and the quote is escaped, and trailing backslashes are doubled because a
			// closing quote follows. For example, p"w becomes "p\"w", d\ becomes "d\\", and null
			// becomes "".
			string escaped = Regex.Replace(value ?? "", @"(\\*)""", @"$1$1\""");
			return "\"" + Regex.Replace(escaped, @"(\\+)$", @"$1$1") + "\"";
		}

		/// <summary>
		/// Execute Process
		/// </summary>
		private static string StartProcess(string fileName, string arguments)
		{
			// Runs the program with no window and returns all of its standard output. Redirecting
			// the output requires UseShellExecute to be false.
			Process process = Process.Start(new ProcessStartInfo
			{
				FileName = fileName,
				Arguments = arguments,
				CreateNoWindow = true,
				RedirectStandardOutput = true,
				UseShellExecute = false
			});

			process.WaitForExit();
            string result = process.StandardOutput.ReadToEnd();

			return result;
		}

		#endregion
		#region PublicConstructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="DatabasePath"></param>
		public User(string DatabasePath)
		{
			// With this constructor, _connection and database are two separate SqlConnection
			// objects that share one connection string.
			_connection = new SqlConnection(DatabasePath);
			InitializeComponent();
			// This must follow InitializeComponent, which would otherwise overwrite the string
			// with the designer default.
			database.ConnectionString = DatabasePath;
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Database"></param>
        public User(SqlConnection Database)
        {
			_connection = Database;
			InitializeComponent();
			// The designer commands are pointed at the given connection as well.
			database = Database; //reference
			// Replacing the field alone would leave the four commands on the connection that
			// InitializeComponent created.
			sqlSelectCommand1.Connection = database;
			sqlInsertCommand1.Connection = database;
			sqlUpdateCommand1.Connection = database;
			sqlDeleteCommand1.Connection = database;
        }
		#endregion PublicConstructors
		#region Public Properties
        /// <summary>
        /// Object connection string
        /// </summary>
        internal string ConnectionString
        {
            get { return database.ConnectionString; }
            set
            {
				//konekacija
                database.ConnectionString = value;
                // The connection is opened at once and left open. The methods below then find it
                // open and do not close it.
                database.Open();
            }
        }

		/// <summary>
		/// Vraca ime pristupajuceg korisnika
		/// </summary>
		public string Name
		{
			get { return _name; }
		}

        public string Login
        {
            get { return _login; }
        }

		/// <summary>
		/// Vraca UserID pristupajuceg korisnika
		/// </summary>
		public int UserID
		{
			get { return _userID; }
		}

        /// <summary>
        /// Vraca Status korisnika
        /// </summary>
		public UserStatus Status
		{
			get { return _status; }
		}

		/// <summary>
		/// Spremanje trenutno izabranog preduzeca
		/// </summary>
		public int CompanyID
		{
			get { return _companyID; }
			set { _companyID = value; }
		}

		/// <summary>
		/// Provjerava da li je korisnik admin
		/// </summary>
		public bool IsAdmin
		{
			// Reads the static flag, so the value reflects whichever logon last filled the
			// keyring, not this instance's Status.
			get { return UserKeyring.IsAdmin; }
		}


		#endregion Public Properties



		#region Public Methods

		/// <summary>
		/// Provjerava da li korisnik ima bilo koje pravo u tom preduzecu
		/// </summary>
		/// <param name="CompanyID">ID firme koju provjeravamo</param>
		/// <returns>true/false</returns>
		public bool AnyCompanyRights( int CompanyID )
		{
			SqlCommand command = database.CreateCommand();
			command.CommandType = System.Data.CommandType.Text;
			// Returns 1 if the user has any group row in that company. Otherwise the subquery is
			// NULL and ISNULL turns it into 0. Before Logon, _userID is 0, and after Logoff it is
			// -1.
			command.CommandText = "SELECT ISNULL((select distinct 1 from user_USER_GROUPS " + 
				"WHERE UserID = " + _userID.ToString() + " AND CompanyID = " + CompanyID.ToString() +
				"), 0) as UserRight";
			// The method closes only a connection it opened itself, so a caller's open connection
			// stays open.
			bool localflag = database.State != ConnectionState.Open;
			if (localflag) database.Open();
			try
			{
				return Convert.ToBoolean(command.ExecuteScalar());
			}
			finally
			{
				if (localflag) database.Close();
			}
		}

		/// <summary>
        /// Authentikacija korisnika.  Kada je authenticiran može se pristupiti
        /// objektima i primati dohvat njihovih podataka.  Za promjenu podataka
        /// fnkcije mora se uvrditi da _status ==UserOK
        /// </summary>
        /// <param name="Login"></param>
        /// <param name="Password"></param>
        /// <returns>True ako je authentikacija pozitivna</returns>
		public bool Logon( string login , string password )
		{
			// An empty login returns without touching the database. A null login goes on to the
			// lookup.
			if (login == "")
			{
				_status = UserStatus.NoUser;
				return false;
			}
			KorisniciData data = new KorisniciData();
			KorisniciDataAccess dataAccess = new KorisniciDataAccess(_connection, data);

			try
			{
				dataAccess.GetKorisnikDataByLogin(login);
			}
			catch (Exception ex)
			{
				// On a deadlock the method waits 200 ms and retries once, and a second failure
				// propagates. Any other error is rethrown.
				if (ex.ToString().Contains("was deadlocked on lock resources with another process"))
				{
					Thread.Sleep(200);
					dataAccess.GetKorisnikDataByLogin(login);
				}
				else
				{
					throw ex;
				}
			}
			
			if (data.Users.Count == 0)
			{
				_status = UserStatus.NoUser;
				return false;
			}

			// The returned row must carry the same login, ignoring case. Otherwise the result
			// counts as no user.
			if (data.Users[0].Login.ToLower() != login.ToLower())
			{
				_status = UserStatus.NoUser;
				return false;
			}

			// A null ActiveAccount is treated the same as an inactive account.
			if (data.Users[0].IsActiveAccountNull() || data.Users[0].ActiveAccount == false)
			{
				_status = UserStatus.InActive;
				return false;
			}

			//ako je prazno postavi se "" kako bi se moglo unijeti prazno
			string pw = "";
			if (!data.Users[0].IsPasswordNull())
			{
				pw = data.Users[0].Password;
			}

			// C# binds ^ tighter than &&. So the login passes if both values are empty, or if the
			// helper accepts the password and password and pw are both non-empty or both empty.
			// For example, "x" against a stored hash needs the helper to agree, while "x" against
			// an empty pw is refused.
			if (password == "" && pw == "" || CheckPassword(password, pw) && password != "" ^ pw == "")
			{
				_login = login;
				_userID = data.Users[0].UserID;
				_name = data.Users[0].Ime;
				
				_status = UserStatus.UserOK;

				//dohvatanje keyringa
				UserKeyring.Clear();
				// In each row, column 0 holds the company ID and column 1 holds the key. The
				// company value is parsed as an integer, so a non-numeric value throws.
				DataTable keyring = dataAccess.GetUserKeys(_userID);
				foreach (DataRow row in keyring.Rows)
				{
					//roomid, key
                    UserKeyring.Add(Convert.ToInt32(row[0].ToString()), row[1].ToString());
				}

				//preusmjeravanje
				KorisniciData.UserAttribRow resetPassword = data.UserAttrib.FindByIDUserAttribName(data.Users[0].UserID, "resetPassword");
				// When the resetPassword attribute is "true" (any case), the user must change the
				// password first. If they cancel, the login, ID, name and keyring are already set,
				// but Status becomes ResetPassword and the last login is not updated.
				if (resetPassword != null && resetPassword.AttribValue.ToLower() == "true")
				{
					MessageBox.Show("Prije nego što nastavite morate promjeniti lozinku.\nAko odustanete nećete moći nastaviti.",
										"Promjena lozinke",
										MessageBoxButtons.OK,
										MessageBoxIcon.Warning);
					ChangePasswordForm password_form = new ChangePasswordForm(this);
					if (password_form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
					{
						_status = UserStatus.ResetPassword;
						return false;
					}
				}

				dataAccess.UpdateLastLogin(_userID);
				return true;
			}
			else
			{
				_status = UserStatus.BadPassword;
				return false;
			}
		} 

		/// <summary>
		/// Provjerava da li korisnik ima pravo pristupa u trenutno izabranom preduzecu
		/// </summary>
		/// <param name="Key">Pravo pristupa</param>
		/// <returns></returns>
		public bool HasKey(string key)
		{
			bool result = false;

			// Rights count only in the UserOK state, so ResetPassword, Undefined and every failed
			// state get false.
			if (_status != UserStatus.UserOK)
				return result;

			return UserKeyring.HasKey(_companyID, key);
		}

		/// <summary>
		/// Create Password
		/// </summary>
		/// <param name="password"></param>
		/// <returns></returns>
		public static string CreatePassword(string password)
		{
			// An empty password is stored as an empty value rather than hashed. Logon and
			// ChangePassword treat an empty stored value as no password.
			if (string.IsNullOrEmpty(password))
				return string.Empty;
				
			return User.MakePassword(password);
		}

		/// <summary>
		/// Domain Admin change password
		/// </summary>
		/// <param name="oldpassword"></param>
		/// <param name="password"></param>
		/// <returns>True if password is changed</returns>
		public bool ChangeUserPassword(string login, string password)
		{
			// Any admin key sets the keyring's admin flag. So this check passes for a signed-in
			// user who holds an admin key in any company.
			if (HasKey("Admin"))
			{
				users.Clear();
				// Loads every user, then filters by login. Single quotes are doubled for the
				// DataTable expression, and exactly one row must match.
				daUser.Fill(users);
				Users.userRow[] user = (Users.userRow[])users.user.Select("Login='" + (login ?? "").Replace("'", "''") + "'");
				if (user.Length != 1)
				{
					return false;
				}

				if (password != "")
				{
					user[0].Password = MakePassword(password);
				}

				else //Ako sve prazno postavi se DBNull
				{
					user[0].SetPasswordNull();
				}

				// Sends the changed row through the update procedure with both its new and its
				// original values.
				daUser.Update(user);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Domain user change password
		/// </summary>
		/// <param name="oldpassword"></param>
		/// <param name="password"></param>
		/// <returns>True if password is changed</returns>
		public bool ChangePassword(string oldpassword, string password)
		{
			if (_status != UserStatus.UserOK)
			{
				return false;
			}

			// Reloads only this user's own row from the table, so the stored hash is current.
			SqlDataAdapter da = new SqlDataAdapter("SELECT * FROM user_USERS WHERE UserID=" + _userID.ToString(), database);
			users.Clear();
			da.Fill(users.user);

			if (users.user.Rows.Count != 1)
			{
				return false;
			}

			Users.userRow user = users.user[0];
			string pw = user.IsPasswordNull() ? "" : user.Password;

            // Uses the same rule as Logon, but with the old password. An empty new password stores
            // NULL instead of a hash.
            if (oldpassword == "" && pw == "" || CheckPassword(oldpassword, pw) && oldpassword != "" ^ pw == "")
            {
                if (password != "")
                {
                    user.Password = MakePassword(password);
                }

                else //Ako sve prazno postavi se DBNull
                {
                    user.SetPasswordNull();
                }

			SqlCommand command = new SqlCommand("[dbo].[user_UpdatePassword]", database);
			command.CommandType = CommandType.StoredProcedure;

			command.Parameters.AddWithValue("@userID", user.UserID);
			command.Parameters.AddWithValue("@password", user.IsPasswordNull() ? (object)DBNull.Value : user.Password);

			bool localflag = database.State != ConnectionState.Open;
			if (localflag) database.Open();
			try
			{
				command.ExecuteNonQuery();
			}
			finally
			{
				if (localflag) database.Close();
			}

			return true;
			}
			return false;
		}

		/// <summary>
		/// Zatvaranje sesije
		/// </summary>
		public void Logoff()
		{
			// Clears the session fields only. The static keyring and CompanyID stay as they are,
			// so IsAdmin can still return true.
			_login = null;
			_name = null;
			_status = UserStatus.Undefined;
			_userID = -1;
			_group = null;
		}

		/// <summary>
		/// Dohvacanje vrijednosti odredjenog atributa
		/// </summary>
		/// <param name="attribName">Ime atributa</param>
		/// <returns>Vrijednost atributa</returns>
		public string GetAttribute(string attribName)
		{
			if (_status != UserStatus.UserOK)
			{
				return "";
			}
			DbAttributes attributes = new DbAttributes();
			// First finds the ID of the attribute row for this user and name, then passes that ID
			// and the name to DbAttributes.ReadValue, which is set up for the same table.
			int? ID = -1;
			string result = string.Empty;
			bool localflag = false;

			attributes.Connection = database;
			attributes.AttributeTable = "user_USERATTRIB";
			attributes.AttributeNameColumn = "AttribName";
			attributes.ObjectIDColumn = "ID";
			attributes.ValueColumn = "AttribValue";
			try
			{
				SqlCommand command = database.CreateCommand();
				command.CommandText = "SELECT ID FROM dbo.user_USERATTRIB WHERE IDUser=" +
				  _userID.ToString() + " AND AttribName=@attribName";
				command.Parameters.AddWithValue("@attribName", attribName ?? string.Empty);

				if (database.State != ConnectionState.Open)
				{
					database.Open();
					localflag = true;
				}

				// ExecuteScalar returns null when no row matches, and the cast turns that into an
				// empty int?, which gives the empty-string result below.
				ID = (int?)command.ExecuteScalar();

				if (!ID.HasValue)
				{
					//Nema atributa u bazi
					return "";
				}

				result = attributes.ReadValue(ID.Value, attribName);
			}
			catch (SqlException sqlErr)
			{
				result = "";
				throw new Exception("Uzimanje atributa - SQL", sqlErr);
			}
			catch (Exception ex)
			{
				result = "";
				throw new Exception("Uzimanje atributa", ex);
			}
			finally
			{
				if (localflag)
				{
					database.Close();
				}
			}
			return result;
		}
		#endregion Public Methods
		#region Enums
        /// <summary>
        /// Status korisnika
        /// </summary>
		public enum UserStatus
		{
			Undefined = 0,
			UserOK = 1,
			BadPassword = 2,
			NoUser = 3,
			MaximumUserCount = 4,
			InActive = 5,
			ResetPassword = 6
		}
		#endregion Enums

	}
}
