/*
 * Holds one shared SQL Server connection, the logged-on user and configuration objects in static
 * fields, and exposes them through properties that create them on first use. Connection builds its
 * connection from a configuration-file connection string, and User, UserConfig and SystemConfig
 * all read through it, so touching any of them can open the database. CheckDatabase opens the
 * database, compares the schema version and sets the application role, then turns any failure into
 * a DatabaseState by matching exception messages. LogonUser then repeats a login dialog until the
 * user's status is OK.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.Configuration;
using System.ComponentModel;
using BelveTro.User;
using BelveTro.Common;
using NLog;
using System.Runtime.CompilerServices;

namespace BelveTro
{
    /// <summary>
    /// Summary description for Context.
    /// </summary>
    public class Context : System.ComponentModel.Component
    {
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();


        /// <summary>
        /// Shared by every static member. Connection, OpenDatabase and both
        /// InitFromConnectionString methods replace or reopen it, so whichever ran last decides
        /// which server and role later callers get.
        /// </summary>
        private static volatile SqlConnection _database = null;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Cached by whichever GetNewConnection overload runs first. After that, both overloads
        /// reuse it, although each reads it from a different configuration source.
        /// </summary>
        private static string _connString = string.Empty;

        // User and Cache objects
        private static volatile User.User _user = null;
        private static string _configFileName;
        /// <summary>
        /// Role name and password set by the caller and applied through sys.sp_setapprole in
        /// CheckDatabase and CheckAppRole.
        /// </summary>
        private static string _dbAppRole;
        private static string _dbAppRolePassword;
        private static string _applicationName;
        private static FileConfig _machineConfig = null;
        /// <summary>
        /// Reloaded every time OpenDatabase runs, so SystemConfig follows the most recently opened
        /// connection.
        /// </summary>
        private static DbConfig _systemConfig = null;

        /// <summary>
        /// Result of CheckDatabase. Each non-OK value matches one message test there, and
        /// OtherError covers anything no test recognizes.
        /// </summary>
        public enum DatabaseState
        {
            OK = 0,
            NoConfigFile = 1,
            NoDatabase = 2,
            NoServer = 3,
            LoginFailed = 4,
            NoApplicationRole = 5,
            BadDBVersion = 6,
            OtherError = 7,
        }

        #region C-tors and D-tor

        public Context(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            InitializeComponent();
        }

        public Context()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            components = new System.ComponentModel.Container();
        }
        #endregion

        #region PROPERTY "USER" - Public static.

        /***********************************
        * Public perperty User.
            * Creates a User object - if one dont exists.
            ************************************/
        public static User.User User
        {
            get
            {
                // Connection is read inside this lock, so the first read of User can open the
                // database and load DbConfig before the User object exists.
                lock (typeof(User.User))
                {
                    if (_user == null)
                    {
                        _user = new User.User(Connection);
                    }
                    return _user;
                }
            }
        }
        #endregion

        #region PROPERTY "Connection" - Public static.
        /********************************************
        * Public perperty Connection.
        * Opens a databse if one dont exists.
        ********************************************/
        public static SqlConnection Connection
        {
            get
            {
                // Monitor locks are re-entrant, so OpenDatabase can read Connection again on the
                // same thread without deadlocking. By then _database is set and open, so the
                // getter just returns it.
                lock (typeof(SqlConnection))
                {
                    if (_database == null)
                    {
                        // This empty connection is only a placeholder. OpenDatabase closes it and
                        // assigns one built from the configuration.
                        _database = new SqlConnection();
                        OpenDatabase();
                    }
                    // Reopens a connection that was closed after it was created, so every normal
                    // return is in the Open state.
                    if (_database.State != ConnectionState.Open)
                    {
                        _database.Open();
                    }

                    return _database;
                }
            }
        }

        /// <summary>
        /// Looks for the configuration file in the executable's folder and in
        /// ApplicationData\CompanyName\ProductName, and copies it into the executable's folder when
        /// only the second copy exists. The connection string itself is then read from the running
        /// executable's configuration, under the entry named by Application.ProductName. A missing
        /// file throws the message CheckDatabase maps to NoConfigFile, and a missing entry throws
        /// the one it maps to NoDatabase.
        /// </summary>
        private static string GetDatabaseConnectionString()
        {
            string ApplicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" +
                Application.CompanyName + @"\" + Application.ProductName + @"\" + _configFileName;
            string ExeFolderPath = Application.StartupPath + @"\" + _configFileName;

            if ((_configFileName == string.Empty) || (!File.Exists(ExeFolderPath) && !File.Exists(ApplicationDataFolder)))
            {
                throw new Exception("Ne postoji konfiguracijska datoteka.");
            }

            if (!File.Exists(ExeFolderPath) && File.Exists(ApplicationDataFolder))
            {
                File.Copy(ApplicationDataFolder, ExeFolderPath);
            }

            System.Configuration.Configuration Conf = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            if(!Conf.HasFile)
                throw new Exception("Ne postoji konfiguracijska datoteka.");

            if (Conf.ConnectionStrings.ConnectionStrings[Application.ProductName]!=null)
            {
               return Conf.ConnectionStrings.ConnectionStrings[Application.ProductName].ConnectionString;            
            }
            else
            {
                throw new Exception("Ne mogu se spojiti na bazu podataka ili baza podataka nije definirana");
            }
        }

        public static string ConfigFileName
        {
            get { return _configFileName; }
            set { _configFileName = value; }
        }

        public static string DbAppRole
        {
            get { return _dbAppRole; }
            set { _dbAppRole = value; }
        }

        public static string DbAppRolePassword
        {
            get { return _dbAppRolePassword; }
            set { _dbAppRolePassword = value; }
        }

        public static string ApplicationName
        {
            get { return _applicationName; }
            set { _applicationName = value; }
        }
        #endregion

        #region Logon
    /// <summary>
    /// Shows the login dialog until User.Status is UserOK, and returns false as soon as the dialog
    /// closes without OK. After a wrong password or an inactive account, the typed name is put back
    /// into the next dialog. After an unknown name or the user limit, sUser keeps its earlier
    /// value. A status outside the switch that is not UserOK repeats the dialog with no message.
    /// </summary>
    public static bool LogonUser()
    {
      string sUser = string.Empty;
      do
      {
        LoginForm login = new LoginForm();
        login.Text = _applicationName + @" - Prijava korisnika";
        login.txtLogin.Text = sUser;

        // if cancel is pressed, abort the logon
        if (login.ShowDialog() != DialogResult.OK)
        {
          return false;
        }

        // The first read of User creates it on the shared Connection, so this call can open the
        // database if nothing has opened it yet.
        User.Logon(login.txtLogin.Text, login.txtPassword.Text);

        switch (User.Status)
        {
            case BelveTro.User.User.UserStatus.NoUser:
            MessageBox.Show(@"U sustavu ne postoji to korisničko ime.", @"Pogreška u prijavi", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            break;

            case BelveTro.User.User.UserStatus.BadPassword:
            MessageBox.Show(@"Lozinka koju ste unijeli nije ispravna. Pokušajte ponovno.", @"Pogreška u prijavi", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            sUser = login.txtLogin.Text;
            break;

            case BelveTro.User.User.UserStatus.MaximumUserCount:
            MessageBox.Show(@"Dostignut je najveći mogući broj korisnika sustava. Pokušajte ponovno kasnije.", @"", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            break;

            case BelveTro.User.User.UserStatus.InActive:
            MessageBox.Show(@"Korisnički račun nije aktivan. Obratite se administratoru ili probajte sa drugim podacima.", @"Neaktivan korisnički račun", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            sUser = login.txtLogin.Text;
            break;
        }
      }
      while (User.Status != BelveTro.User.User.UserStatus.UserOK);
      return true;
    }

    #endregion

        /// <summary>
        /// Accepts logon and password
        /// </summary>
        /// <param name="AppName"></param>
        /// <param name="Password"></param>
        /// <param name="ForceCheck"></param>
        private static void SetAppRole(string AppName, string Password, bool ForceCheck)
        {
            // Runs sys.sp_setapprole on the shared connection, opening it first if needed, and
            // leaves that connection open with the role active for its session. With ForceCheck, a
            // first SqlException is logged and the call runs once more with ForceCheck false, so a
            // second failure reaches the caller. Without ForceCheck, the first failure is
            // rethrown.
            try
            {
                SqlCommand CMD = new SqlCommand();
                CMD.Connection = _database;
                CMD.CommandType = CommandType.StoredProcedure;
                CMD.CommandText = @"sys.sp_setapprole";
                CMD.Parameters.AddWithValue("@rolename", AppName);
                CMD.Parameters.AddWithValue("@password", Password);

                if (CMD.Connection.State != ConnectionState.Open)
                {
                    CMD.Connection.Open();
                }

                CMD.ExecuteNonQuery();
            }
            catch (SqlException Ex)
            {
                Logger.Info(Ex.Message);
                if (ForceCheck)
                {
                    try
                    {
                        SetAppRole(AppName, Password, false);
                    }
                    catch (SqlException ExIn)
                    {
                        throw ExIn;
                    }
                }
                else
                {
                    throw Ex;
                }
            }
        }

        /// <summary>
        /// Works like the other overload but on a connection the caller supplies, which the finally
        /// block closes on success and on failure. On the retry path both the inner and the outer
        /// call close it.
        /// </summary>
        private static void SetAppRole(SqlConnection Conn, string AppName, string Password, bool ForceCheck)
        {
            try
            {
                SqlCommand CMD = Conn.CreateCommand();
                CMD.CommandType = CommandType.StoredProcedure;
                CMD.CommandText = @"sys.sp_setapprole";
                CMD.Parameters.AddWithValue("@rolename", AppName);
                CMD.Parameters.AddWithValue("@password", Password);

                if (Conn.State != ConnectionState.Open)
                {
                    Conn.Open();
                };

                CMD.ExecuteNonQuery();

            }
            catch (SqlException Ex)
            {
                Logger.Info(Ex.Message);
                if (ForceCheck)
                {
                    try
                    {
                        SetAppRole(Conn, AppName, Password, false);
                    }
                    catch (SqlException ExIn)
                    {
                        throw ExIn;
                    }
                }
                else
                {
                    throw Ex;
                }

            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// The order of steps matters. The old connection is closed, a new one is built from the
        /// configuration and opened, DbConfig is loaded, and only then is the state logger
        /// attached. Any failure while building or opening is rethrown wrapped, and CheckDatabase
        /// reads the message of the wrapped exception.
        /// </summary>
        private static void OpenDatabase()
        {
            try
            {
                if (_database != null)
                {
                    _database.Close();
                }

                _database = new SqlConnection(GetDatabaseConnectionString());
                _database.StateChange -= Connection_StateChange;

                if (_database.State != ConnectionState.Open)
                {
                    _database.Open();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Ne mogu se spojiti na bazu podataka ili baza podataka nije definirana", ex);
            }
            // These steps run outside the try, so a failure while loading DbConfig propagates
            // unwrapped.
            Thread.Sleep(50);
            System.Windows.Forms.Application.DoEvents();

            _systemConfig = new DbConfig(Connection);
            _database.StateChange += Connection_StateChange;

        }

        public static IConfig MachineConfig => _machineConfig;

        /// <summary>
        /// Builds a new UserConfig on every read. Reading User.UserID first creates the User if
        /// needed, which needs the shared connection.
        /// </summary>
        public static IConfig UserConfig => new UserConfig(Connection, User.UserID);

        public static IConfig SystemConfig
        {
            get
            {
                if (_systemConfig == null)
                {
                    _systemConfig = new DbConfig(Connection);
                }

                return _systemConfig;
            }
        }

        private static void Connection_StateChange(object sender, StateChangeEventArgs e)
        {
            Logger.Info(e.OriginalState.ToString() + @"->" + e.CurrentState.ToString());
        }

        /// <summary>
        /// Replaces the shared connection with one opened from the given string, and applies the
        /// role with one retry. A failure whose message contains the network-error text is traced
        /// and swallowed, which leaves _database unopened or without the role. Any other failure is
        /// rethrown wrapped. The final Connection read reopens a closed _database, so a swallowed
        /// open failure can still throw there.
        /// </summary>
        public static SqlConnection InitFromConnectionString(string ConnectionString, string DBAppRole, string DBAppPassword)
        {
            try
            {
                _database = new SqlConnection { ConnectionString = ConnectionString };
                _database.Open();

                //spojiti se sa app-rolama
                Thread.Sleep(50);
                SetAppRole(DBAppRole, DBAppPassword, true);
            }
            catch (Exception ex)
            {
                Trace.Write(@"(InitFromConnectionString)Ne mogu se spojiti na bazu podataka, ili baza podataka nije definirana - ex:" + ex.Message + "\r\ninner:" + ex.InnerException + "\r\n");
                Trace.Flush();

                if (ex.Message.IndexOf(@"General network error") == -1)
                    throw new Exception(@"(InitFromConnectionString)Ne mogu se spojiti na bazu podataka, ili baza podataka nije definirana", ex);
            }

            Connection.StateChange += Connection_StateChange;

            return _database;
        }

        /// <summary>
        /// Same flow as InitFromConnectionString but sets no application role, so the session keeps
        /// the login's own permissions.
        /// </summary>
        public static SqlConnection InitFromConnectionStringWOappRole(string ConnectionString)
        {
            try
            {
                _database = new SqlConnection { ConnectionString = ConnectionString };
                _database.Open();
            }
            catch (Exception ex)
            {
                Trace.Write(@"(InitFromConnectionString)Ne mogu se spojiti na bazu podataka, ili baza podataka nije definirana - ex:" + ex.Message + "\r\ninner:" + ex.InnerException + "\r\n");
                Trace.Flush();

                if (ex.Message.IndexOf(@"General network error") == -1)
                {
                    throw new Exception(@"(InitFromConnectionString)Ne mogu se spojiti na bazu podataka, ili baza podataka nije definirana", ex);
                }
            }

            Connection.StateChange += Connection_StateChange;

            return _database;
        }

        /// <summary>
        /// U Context menu se spojiti na bazu phostale forme parsiraju preko &quot;Connection&quot;, zato što se za modul Cervix i Citologija "Connection" nadjačao u konstruktoru i njime nisu bile zadovoljene željene app role
        /// Ova funkcija se koristi samo za app role "NdrUser" koji se koristi za tipkanje iz SIZ-a i za importiranje
        /// </summary>
        /// <returns></returns>
        public static SqlConnection GetNewConnection()
        {
            // Fills the shared cache only when it is empty, so later calls skip the file lookup.
            // The returned connection is open, carries no application role and must be disposed by
            // the caller.
            if (string.IsNullOrEmpty(_connString))
                _connString = GetDatabaseConnectionString();

            var conn = new SqlConnection(_connString);
            conn.Open();

            return conn;
        }

        /// <summary>
        /// Returns a new open connection with the given role already set, which the caller owns.
        /// When the cache is empty, the string is read through ConfigManager from the database key
        /// of the file in the executable's folder. The parameterless overload reads the executable
        /// configuration instead.
        /// </summary>
        public static SqlConnection GetNewConnection(string appRole, string appRolePassword)
        {
            if (_connString == string.Empty)
            {
                if ((_configFileName == string.Empty) || !File.Exists(Application.StartupPath + @"\" + _configFileName))
                {
                    throw new Exception("Ne postoji datoteka " + _configFileName);
                }

                ConfigManager cfg = new ConfigManager(_configFileName);

                _connString = (string)cfg.GetValue("database", typeof(string));
            }

            var conn = new SqlConnection(_connString);
            conn.Open();

            try
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = @"sys.sp_setapprole";
                    cmd.Parameters.AddWithValue("@rolename", appRole);
                    cmd.Parameters.AddWithValue("@password", appRolePassword);
                    cmd.ExecuteNonQuery();
                }
            }
            catch
            {
                conn.Dispose();
                throw;
            }

            return conn;
        }

        /// <summary>
        /// Walks the InnerException chain to its end and logs the message and stack trace of every
        /// level. An OpenDatabase wrapper around a SqlException yields four entries.
        /// </summary>
        public static void LogException(Exception ex)
        {
            while (ex != null)
            {
                Logger.Error(ex, ex.Message);
                Logger.Error(ex, ex.StackTrace);

                ex = ex.InnerException;
            }
        }

        public static DatabaseState CheckDatabase()
        {
            try
            {
                // The first failure stops the rest. The version check runs before the role is set,
                // so it queries with the login's own rights, and the role is set only on a
                // database whose version matches DBVersion.
                OpenDatabase();
                CheckDBVersion();
                SetAppRole(_dbAppRole, _dbAppRolePassword, true);
            }
            catch (Exception ex)
            {
                LogException(ex);
                // For OpenDatabase failures this is the underlying message. For example, a missing
                // configuration file puts the wrapper's message on ex and the missing-file message
                // here, and the second test maps it to NoConfigFile.
                string innerMsg = ex.InnerException != null ? ex.InnerException.Message : ex.Message;

                // The tests run in this order and the first match wins. They rely on English SQL
                // Server message text one or two levels down the InnerException chain and on this
                // class's own messages.
                if ((ex.InnerException != null &&
                    ex.InnerException.InnerException != null &&
                    ex.InnerException.InnerException.Message.StartsWith("Cannot open database")) ||
                    innerMsg.StartsWith("Cannot open database") ||
                    innerMsg.StartsWith("Ne mogu se spojiti na bazu podataka ili baza podataka nije definirana"))
                {
                    return DatabaseState.NoDatabase;
                }

                if ((ex.InnerException != null &&
                    ex.InnerException.InnerException != null &&
                    ex.InnerException.InnerException.Message.StartsWith("Could not find file")) ||
                    innerMsg.StartsWith("Ne postoji konfiguracijska datoteka"))
                {
                    return DatabaseState.NoConfigFile;
                }

                if ((ex.InnerException != null &&
                    ex.InnerException.InnerException != null &&
                    ex.InnerException.InnerException.Message.StartsWith("Login failed for user")) ||
                    innerMsg.StartsWith("Login failed for user"))
                {
                    return DatabaseState.LoginFailed;
                }

                if ((ex.InnerException != null &&
                    ex.InnerException.InnerException != null &&
                    ex.InnerException.InnerException.Message.StartsWith("An error has occurred while establishing a connection to the server.")) ||
                    innerMsg.StartsWith("An error has occurred while establishing a connection to the server."))
                {
                    return DatabaseState.NoServer;
                }

                // SetAppRole and CheckDBVersion throw unwrapped, so these last two tests read
                // ex.Message directly.
                if ((ex.InnerException != null &&
                    ex.InnerException.InnerException != null &&
                    ex.InnerException.InnerException.Message.StartsWith("Cannot set application role")) ||
                    ex.Message.StartsWith("Cannot set application role"))
                {
                    return DatabaseState.NoApplicationRole;
                }

                if (ex != null && ex.Message.StartsWith("Verzija baze ne odgovara verziji aplikacije"))
                {
                    return DatabaseState.BadDBVersion;
                }

                return DatabaseState.OtherError;
            }

            return DatabaseState.OK;
        }

        /// <summary>
        /// Returns true only when the database in ConnString has an application role (principal
        /// type A) named DbAppRole and that role could then be set. A null DbAppRole is queried as
        /// an empty name. Any exception, including a failed connect, is logged and gives false. The
        /// local connection is closed and disposed in every case, so no shared connection gets the
        /// role.
        /// </summary>
        public static bool CheckAppRole(string ConnString)
        {
            string sqlPredicate = "IF EXISTS (SELECT * FROM sys.database_principals WHERE name = @roleName " +
                      "AND type = 'A') " +
                      "SELECT 1 " +
                   "ELSE " +
                      "SELECT 0";

            bool ret = false;

            var connection = new SqlConnection(ConnString);
            var command = connection.CreateCommand();

            command.CommandType = CommandType.Text;
            command.CommandText = sqlPredicate;
            command.Parameters.AddWithValue("@roleName", DbAppRole ?? string.Empty);

            try
            {
                connection.Open();
                // The IF EXISTS query returns 1 or 0, which Convert.ToBoolean turns into true or
                // false.
                ret = Convert.ToBoolean(command.ExecuteScalar());
                if (ret)
                {
                    SetAppRole(connection, DbAppRole, DbAppRolePassword, true);
                }
            }
            catch (Exception ex)
            {
                Logger.Info(ex.ToString());
                ret = false;

            }
            finally
            {
                connection.Close();
                command.Dispose();
                connection.Dispose();
            }

            return ret;
        }

        /// <summary>
        /// Expected schema version, set by the application before CheckDatabase. With the default
        /// 0, only a stored 0 or a value that fails to parse passes the check.
        /// </summary>
        private static int _dbVersion;
        public static int DBVersion
        {
            get { return _dbVersion; }
            set { _dbVersion = value; }
        }

        /// <summary>
        /// Compares db_version from system_PARAMETERS on the shared connection with DBVersion, and
        /// throws the message CheckDatabase maps to BadDBVersion when they differ. No row gives -1.
        /// A value TryParse rejects gives 0, and that includes the empty string a NULL column
        /// yields through DBNull.ToString. For example, "12" against DBVersion 12 passes.
        /// </summary>
        internal static void CheckDBVersion()
        {
            var val = new SqlCommand("select ParamValue from system_PARAMETERS where ParamKey = 'db_version'", Connection).ExecuteScalar();
            string strDBVersion = (val == null) ? "-1" : val.ToString();

            int dbVersion;
            if (strDBVersion != "-1")
            {
                int.TryParse(strDBVersion, out dbVersion);
            }
            else
            {
                dbVersion = -1;
            }

            if (dbVersion != _dbVersion)
            {
                throw new Exception("Verzija baze ne odgovara verziji aplikacije.");
            }
        }
        internal static void CheckDBVersion(SqlConnection conn)
        {
            var val = new SqlCommand("select ParamValue from system_PARAMETERS where ParamKey = 'db_version'", conn).ExecuteScalar();
            string strDBVersion = (val == null) ? "-1" : val.ToString();

            int dbVersion;
            if (strDBVersion != "-1")
            {
                int.TryParse(strDBVersion, out dbVersion);
            }
            else
            {
                dbVersion = -1;
            }

            if (dbVersion != _dbVersion)
            {
                throw new Exception("Verzija baze ne odgovara verziji aplikacije.");
            }
        }

        /// <summary>
        /// Spremi parametar u tablicu system_PARAMETERS
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        /// <seealso cref="Context.Connection"/>
        public static void SaveSysParameter(string paramName, string param)
        {
            // Upserts one key. When no row exists, the INSERT supplies its values by position, so
            // the table's columns must be the key followed by the value.
            System.Text.StringBuilder sb = new System.Text.StringBuilder("IF EXISTS(SELECT * FROM dbo.system_PARAMETERS WHERE ParamKey = @paramName) ");
            sb.AppendLine();
            sb.AppendLine("UPDATE dbo.system_PARAMETERS  SET ParamValue = @param WHERE ParamKey = @paramName ");
            sb.AppendLine();
            sb.AppendLine("ELSE ");
            sb.AppendLine();
            sb.AppendLine("INSERT INTO dbo.system_PARAMETERS VALUES(@paramName, @param) ");

            SqlCommand cmd = Connection.CreateCommand();
            cmd.CommandText = sb.ToString();
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.AddWithValue("@paramName", paramName ?? string.Empty);
            cmd.Parameters.AddWithValue("@param", param ?? string.Empty);

            // SQL errors are logged and rethrown. Any other exception is logged and swallowed, so
            // the method returns as if the save succeeded.
            try
            {
                if (Connection.State != ConnectionState.Open)
                    Connection.Open();

                cmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                Logger.Info(ex.ToString());
                throw ex;
            }
            catch (Exception ex)
            {
                Logger.Info(ex.ToString());
                return;
            }
            finally
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                cmd.Dispose();
            }
        }

        public static void ClearFADTempFiles()
        {
            // delete all old .rpt temporary files from TEMP folder (fail silently)
            string dir = Environment.GetEnvironmentVariable("TEMP");
            // Directory.Exists is false for a null path, so an unset TEMP skips the loop. GetFiles
            // lists only the top folder, not its subfolders.
            if (Directory.Exists(dir))
            {
                foreach (string filename in Directory.GetFiles(dir, "*.rpt"))
                {
                    try
                    {
                        File.Delete(filename);
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
