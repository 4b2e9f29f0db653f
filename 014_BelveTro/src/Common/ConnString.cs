/*
 * Holds SQL Server connection settings and renders them either as one semicolon-separated
 * connection string or as a key/value dictionary. Both renderings follow the same rules. When
 * TrustedConnection is set, integrated security replaces user id and password. The timeout is
 * written only for positive values other than 15, and the application name is taken from Context.
 * Equals compares only the server, the catalog and the trust mode, plus the credentials for
 * non-trusted connections. Tag and PackageSize are kept but are written into neither rendering.
 */
using System;
using System.Collections.Generic;

namespace BelveTro.Common
{
    public class ConnString
    {
        #region membersr

        string _dataSource = "";
        string _initialCatalog = "";
        string _userID = "";
        string _password = "";
        bool _trusted = false;
        /// <summary>
        /// Defaults to 4096. The full constructor does not set it, so it stays 4096 unless
        /// PackageSize is assigned.
        /// </summary>
        uint _pacakgeSize = 4096;
        /// <summary>
        /// Defaults to 10, so a default instance emits "timeout=10;".
        /// </summary>
        int _timeout = 10;
        Object _tag = null;

        #endregion

        #region constructor

        public ConnString()
        {
        }

        /// <summary>
        /// DataSource and DataBase become data source and initial catalog. PackageSize is left at
        /// its default.
        /// </summary>
        public ConnString(string DataSource, string DataBase, string UserID, string Password,
            bool Trusted, int TimeOut, object Tag)
        {
            _dataSource = DataSource;
            _initialCatalog = DataBase;
            _userID = UserID;
            _password = Password;
            _trusted = Trusted;
            _timeout = TimeOut;
            _tag = Tag;
        }

        #endregion

        #region properties

        public string DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }

        public string InitialCatalog
        {
            get { return _initialCatalog; }
            set { _initialCatalog = value; }
        }

        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public bool TrustedConnection
        {
            get { return _trusted; }
            set { _trusted = value; }
        }

        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        public uint PackageSize
        {
            get { return _pacakgeSize; }
            set { _pacakgeSize = value; }
        }

        public string ConnectionString
        {
            get
            {
                // Example: DataSource "srv", catalog "db", trusted, Timeout 10 gives "data
                // source=srv;initial catalog=db;integrated security=SSPI;timeout=10;" followed by
                // the application name entry.
                string connectionString = "";

                connectionString = connectionString + "data source=" + _dataSource + ";";

                connectionString += "initial catalog=" + _initialCatalog + ";";

                if (_trusted)
                {
                    connectionString += "integrated security=SSPI;";
                }
                else
                {
                    connectionString += "user id=" + _userID + ";";
                    connectionString += "password=" + _password + ";";
                }

                // 15 is SqlClient's default connect timeout, so leaving it out changes nothing.
                // Zero or negative values are also left out, which leaves the driver default in
                // effect.
                if (_timeout > 0 && _timeout != 15)
                {
                    connectionString += "timeout=" + _timeout.ToString() + ";";
                }
                connectionString += "application name=" + Context.ApplicationName + ";";

                return connectionString;
            }
        }
        public Dictionary<string, string> ConnectionStringDictionary
        {
            get
            {
                Dictionary<string, string> connectionString = new Dictionary<string, string>();
                // Returns null rather than a partial dictionary when the server or catalog is
                // empty. A null string is not equal to "" and passes this check.
                if (_dataSource == "")
                {
                    return null;
                }
                // Every value keeps its trailing semicolon, so "data source" maps to "srv;", not
                // "srv".
                connectionString.Add("data source", _dataSource + ";");
                if (_initialCatalog == "")
                {
                    return null;
                }

                connectionString.Add("initial catalog", _initialCatalog + ";");

                if (_trusted)
                {
                    connectionString.Add("integrated security", "SSPI;");
                }
                else
                {
                    connectionString.Add("user id", _userID + ";");
                    connectionString.Add("password", _password + ";");
                }

                if (_timeout > 0 && _timeout != 15)
                {
                    connectionString.Add("timeout", _timeout.ToString() + ";");
                }
                connectionString.Add("application name", Context.ApplicationName + ";");

                return connectionString;
            }
        }

        /// <summary>
        /// A null or non-ConnString argument gives false. Timeout, PackageSize and Tag are ignored.
        /// Credentials are compared only when the other side is not trusted, and by that point both
        /// trust flags are already known to be equal.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (!(obj is ConnString))
                return false;

            ConnString oCS = obj as ConnString;
            if (oCS.DataSource != DataSource)
                return false;
            if (oCS.InitialCatalog != InitialCatalog)
                return false;
            if (oCS.TrustedConnection != TrustedConnection)
                return false;
            if (!oCS.TrustedConnection)
            {
                if (oCS.UserID != UserID || oCS.Password != Password)
                    return false;
            }
            return true;
        }
        #endregion
    }
}
