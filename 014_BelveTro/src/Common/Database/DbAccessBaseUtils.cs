/*
 * Helpers for ADO.NET data access: attaching a transaction to adapter commands, copying DataRow
 * values, and reading reader or row columns with NULL mapped to empty or zero. Also holds a base
 * class for data-access objects. DbAccessBase keeps a connection and a transaction that callers
 * set before using its helpers, and GetLastID runs on that connection inside the current
 * transaction. The base class can also open Jet OLE DB databases and build AND-joined filter
 * strings.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace BelveTro.Common.Database
{
    public class TableAdapterUtils
    {
        /// <summary>
        /// Sets the transaction on the insert, delete and update commands and on each non-null
        /// entry of CommandCollection. The select command is left as it is, and CommandCollection
        /// itself must not be null.
        /// </summary>
        public static void SetTransactionForTableAdapter(SqlDataAdapter Adapter, SqlCommand[] CommandCollection, SqlTransaction Transaction)
        {
            if (Adapter.InsertCommand != null)
                Adapter.InsertCommand.Transaction = Transaction;
            if (Adapter.DeleteCommand != null)
                Adapter.DeleteCommand.Transaction = Transaction;
            if (Adapter.UpdateCommand != null)
                Adapter.UpdateCommand.Transaction = Transaction;
            for (int i = 0; i < CommandCollection.Length; i++)
                if (CommandCollection[i] != null)
                    CommandCollection[i].Transaction = Transaction;
        }

    }

    public class DataRowUtils
    {
        public static void CopyDataRow(DataRow Original, DataRow Copy)
        {
            // Columns are taken from Original's table and used to index Copy directly, so Copy
            // must belong to that same table. Auto-increment columns are skipped so that Copy
            // keeps its own generated key.
            foreach (DataColumn c in Original.Table.Columns)
            {
                if (!c.AutoIncrement)
                {
                    if (Original.IsNull(c))
                        Copy[c] = System.Convert.DBNull;
                    else
                        Copy[c] = Original[c];
                }
            }
        }

    }

    public class LoaderHelper
    {
        public static string GetStringColumn(SqlDataReader dr, string column)
        {
            // GetOrdinal throws for an unknown column name. NULL maps to "", so a caller cannot
            // tell an empty string from NULL.
            if (dr.IsDBNull(dr.GetOrdinal(column)))
                return "";
            else
                return dr.GetString(dr.GetOrdinal(column));
        }

        public static short GetInt16Column(SqlDataReader dr, string column)
        {
            // NULL maps to 0 here and in GetInt32Column, and the typed getters require the
            // column's stored type to match exactly.
            if (dr.IsDBNull(dr.GetOrdinal(column)))
                return 0;
            else
                return dr.GetInt16(dr.GetOrdinal(column));
        }

        public static int GetInt32Column(SqlDataReader dr, string column)
        {
            if (dr.IsDBNull(dr.GetOrdinal(column)))
                return 0;
            else
                return dr.GetInt32(dr.GetOrdinal(column));
        }

        public static string GetStringColumn(DataRow r, string columnName)
        {
            if (r.IsNull(columnName))
                return "";
            else
                return (string)r[columnName];
        }
    }

    public abstract class DbAccessBase
    {
        #region Protected data

        protected SqlConnection _Connection;
        protected SqlTransaction _trans;
        protected bool _outerTransaction;
        #endregion

        #region Constructor, destructor

        public DbAccessBase()
        {
            _outerTransaction = false;
        }
        #endregion

        public SqlConnection DbConnection
        {
            set { _Connection = value; }
        }

        public SqlTransaction Transaction
        {
            get { return _trans; }
            set
            {
                // Replacing the transaction rolls back the previous one if it is still open,
                // including when null is assigned.
                if (_trans != null && _trans.Connection != null)
                    _trans.Rollback();
                _trans = value;
                _outerTransaction = true;
            }
        }

        protected void ConnectionCheck()
        {
            if (_Connection == null)
                throw new Exception("Database not set");
        }


        protected int GetLastID(string table, string column)
        {
            SqlCommand cmd;
            SqlDataReader dr;

            // Selects the largest value of the column: for example, table Orders and column ID
            // give SELECT TOP 1 ID FROM Orders ORDER BY ID DESC. Both names go into the SQL text
            // as given. Running under _trans lets the query see rows inserted earlier in the same
            // transaction.
            cmd = new SqlCommand("SELECT TOP 1 " + column + " FROM " + table + " ORDER BY " + column + " DESC", _Connection);
            cmd.Transaction = _trans;
            dr = cmd.ExecuteReader();
            int id;
            // An empty table throws after the reader and command are closed. SQL Server sorts NULL
            // last in descending order, so the result is 0 only when every value in the column is
            // NULL.
            if (dr.Read())
                id = LoaderHelper.GetInt32Column(dr, column);
            else
            {
                dr.Close();
                cmd.Dispose();
                throw new Exception("Trebao sam naci taj ID u tablici \"" + table + "\", kolona \"" + column + "\"");
            }
            dr.Close();
            cmd.Dispose();
            return id;
        }

        public static OleDbConnection OpenAccess2kDatabase(string DatabasePath)
        {
            OleDbConnection dbConn = new OleDbConnection();

            string ConnectionString =
                "Provider=Microsoft.Jet.OLEDB.4.0;";
            ConnectionString += "Password=\"\";";
            ConnectionString += "User ID=admin;";
            ConnectionString += "Data Source=";
            ConnectionString += DatabasePath;
            ConnectionString += ";";
            ConnectionString += "Mode=Share Deny None;";
            ConnectionString += "Extended Properties=\"\";";

            dbConn.ConnectionString = ConnectionString;

            try
            {
                dbConn.Open();
            }
            catch (Exception e)
            {
                // The new exception carries the path and the original message, but not the
                // original exception object.
                throw new Exception("Ne mogu otvoriti bazu " + DatabasePath + ".\nOriginalna greska: " + e.Message);
            }

            return dbConn;
        }

        #region Filter utils

        public void AddWithAnd(ref string filter, string toAdd)
        {
            // For example, filter "A=1" with toAdd "B=2" gives "(A=1) AND (B=2)", and starting
            // from "" simply takes toAdd. A null filter counts as non-empty and gives "() AND
            // (B=2)".
            if (filter != "")
            {
                filter = "(" + filter + ") AND (" + toAdd + ")";
            }
            else
            {
                filter = toAdd;
            }
        }

        public void CopyDataRows(DataRow[] from, DataRowCollection to)
        {
            foreach (DataRow r in from)
            {
                // Each source row's values become a new row in the target collection, matched to
                // columns by position.
                to.Add(r.ItemArray);
            }
        }
        #endregion
    }
}
