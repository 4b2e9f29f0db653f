/*
 * Base for data-access classes that receive their SqlConnection at construction and may be given a
 * transaction later. Static helpers wire a connection or a transaction into SqlDataAdapter and
 * SqlCommand objects, either one adapter at a time or through the fields that
 * Reflections.GetFieldsByType returns for those types. Child commands are normally pointed at a
 * connection first and then at a transaction begun on it, since a command runs only when its
 * transaction belongs to its connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;

namespace BelveTro.Common
{
    public abstract class SqlAccessBase
    {
        #region Protected data

        protected SqlConnection _connection;
        protected SqlTransaction _trans;
        protected bool _outerTransaction;

        #endregion

        public SqlAccessBase(SqlConnection Connection)
        {
            _outerTransaction = false;
            _connection = Connection;
        }

        public SqlConnection DbConnection
        {
            set { _connection = value; }
        }

        public SqlTransaction Transaction
        {
            get { return _trans; }
            set
            {
                // Assigning a transaction rolls back the one held before if it is still open, so
                // its uncommitted work is discarded. Assigning null also rolls back.
                if (_trans != null && _trans.Connection != null)
                    _trans.Rollback();
                _trans = value;
                // The flag becomes true on every assignment, including null.
                _outerTransaction = true;
            }
        }

        protected void ConnectionCheck()
        {
            if (_connection == null)
                throw new Exception("Database not set");
        }

        #region Filter utils

        public void AddWithAnd(ref string filter, string toAdd)
        {
            if (filter != "")
            {
                filter = "(" + filter + ") AND (" + toAdd + ")";
            }
            else
            {
                filter = toAdd;
            }
        }

        /// <summary>
        /// Rows are added by value position, so the source and target column layouts must line up.
        /// </summary>
        public void CopyDataRows(DataRow[] from, DataRowCollection to)
        {
            foreach (DataRow r in from)
            {
                to.Add(r.ItemArray);
            }
        }
        #endregion

        public static void SetDatabaseForAdapter(SqlDataAdapter Adapter, SqlConnection Database)
        {
            if (Adapter.SelectCommand != null)
            {
                Adapter.SelectCommand.Connection = Database;
                // CommandTimeout is in seconds, so each command may run for up to 10 minutes;
                // commands that are null are skipped.
                Adapter.SelectCommand.CommandTimeout = 600;
            }
            if (Adapter.DeleteCommand != null)
            {
                Adapter.DeleteCommand.Connection = Database;
                Adapter.DeleteCommand.CommandTimeout = 600;
            }
            if (Adapter.UpdateCommand != null)
            {
                Adapter.UpdateCommand.Connection = Database;
                Adapter.UpdateCommand.CommandTimeout = 600;
            }
            if (Adapter.InsertCommand != null)
            {
                Adapter.InsertCommand.Connection = Database;
                Adapter.InsertCommand.CommandTimeout = 600;
            }
        }
        /// <summary>
        /// Unlike TableAdapterUtils.SetTransactionForTableAdapter, this also covers the select
        /// command, so fills run inside the transaction as well.
        /// </summary>
        public static void SetTransactionForAdapter(SqlDataAdapter Adapter, SqlTransaction Transaction)
        {
            if (Adapter.SelectCommand != null)
                Adapter.SelectCommand.Transaction = Transaction;
            if (Adapter.DeleteCommand != null)
                Adapter.DeleteCommand.Transaction = Transaction;
            if (Adapter.UpdateCommand != null)
                Adapter.UpdateCommand.Transaction = Transaction;
            if (Adapter.InsertCommand != null)
                Adapter.InsertCommand.Transaction = Transaction;
        }

        public static void SetConnectionForAllChilds(object ParentObject, SqlConnection Connection)
        {
            FieldInfo[] AdapterFieldNames = Reflections.GetFieldsByType(ParentObject, typeof(SqlDataAdapter));
            FieldInfo[] CommandFieldNames = Reflections.GetFieldsByType(ParentObject, typeof(SqlCommand));

            // Each field's current value is used, and a field holding null makes
            // SetDatabaseForAdapter throw on its first property access.
            foreach (FieldInfo Name in AdapterFieldNames)
            {
                SetDatabaseForAdapter((SqlDataAdapter)Name.GetValue(ParentObject), Connection);
            }

            // Commands get the same connection and 600-second timeout as the adapters' commands,
            // and a command field holding null throws.
            foreach (FieldInfo Name in CommandFieldNames)
            {
                ((SqlCommand)Name.GetValue(ParentObject)).Connection = Connection;
                ((SqlCommand)Name.GetValue(ParentObject)).CommandTimeout = 600;
            }

        }

        /// <summary>
        /// Works like SetConnectionForAllChilds; passing null detaches every child command from its
        /// transaction.
        /// </summary>
        public static void SetTransactionForAllChilds(object ParentObject, SqlTransaction Transaction)
        {
            FieldInfo[] AdapterFieldNames = Reflections.GetFieldsByType(ParentObject, typeof(SqlDataAdapter));
            FieldInfo[] CommandFieldNames = Reflections.GetFieldsByType(ParentObject, typeof(SqlCommand));

            foreach (FieldInfo Name in AdapterFieldNames)
            {
                SetTransactionForAdapter((SqlDataAdapter)Name.GetValue(ParentObject), Transaction);
            }

            foreach (FieldInfo Name in CommandFieldNames)
            {
                ((SqlCommand)Name.GetValue(ParentObject)).Transaction = Transaction;
            }

        }
    }
}
