/*
 * Loads user, group, key, attribute, entity, company and report-type tables from SQL Server into
 * DataTables, and writes changed rows back. Each subclass supplies only its base query through
 * SelectSql. The shared base builds every command on the connection and transaction stored in its
 * fields, so the connection must be set before any Fill or Update. Fill methods first clear the
 * table if asked, then run either the base query or that query extended with a WHERE clause and
 * one parameter. Update sends only the added, modified and deleted rows, through statements that
 * SqlCommandBuilder derives from the same base query.
 */
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;

namespace BelveTro.User.Data.KorisniciDataTableAdapters
{
    /// <summary>
    /// Zajednički dio adaptera za KorisniciData: puni tablicu upitom SelectSql (ili njegovom
    /// varijantom s parametrom), a promjene redaka šalje naredbama koje SqlCommandBuilder izvede
    /// iz tog upita. Connection i Transaction zadaje KorisniciDataAdapters.
    /// </summary>
    public abstract class KorisniciTableAdapterBase : Component
    {
        /// <summary>
        /// Command passes this to every SqlCommand it builds, so it must be assigned before Fill or
        /// Update is called.
        /// </summary>
        private SqlConnection _connection;
        /// <summary>
        /// May be null to run without a transaction; Update also copies it onto the three write
        /// commands that the builder generates.
        /// </summary>
        private SqlTransaction _transaction;
        /// <summary>
        /// True by default, so each Fill replaces the table's contents; set it to false to collect
        /// several fills, for example FillByUserID for two users, in one table.
        /// </summary>
        private bool _clearBeforeFill = true;

        protected abstract string SelectSql { get; }

        public SqlConnection Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }

        public SqlTransaction Transaction
        {
            get { return _transaction; }
            set { _transaction = value; }
        }

        public bool ClearBeforeFill
        {
            get { return _clearBeforeFill; }
            set { _clearBeforeFill = value; }
        }

        private SqlCommand Command(string sql, params SqlParameter[] parameters)
        {
            SqlCommand command = new SqlCommand(sql, _connection, _transaction);
            // A bracketed name such as "[master_GetCompany]" runs as a stored procedure; anything
            // else, for example "SELECT * FROM user_KEYS", stays a text command.
            if (sql.StartsWith("["))
                command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddRange(parameters);
            return command;
        }

        /// <summary>
        /// Returns the count that SqlDataAdapter.Fill reports; if the connection is closed, the
        /// adapter opens it for the call and closes it again.
        /// </summary>
        protected int FillWith(DataTable dataTable, string sql, params SqlParameter[] parameters)
        {
            // With ClearBeforeFill false, rows whose primary key matches an existing row update
            // that row, and the other rows are appended.
            if (_clearBeforeFill)
                dataTable.Clear();
            using (SqlDataAdapter adapter = new SqlDataAdapter(Command(sql, parameters)))
                return adapter.Fill(dataTable);
        }

        /// <summary>
        /// Loads everything the subclass's base query returns, with no filter.
        /// </summary>
        public virtual int Fill(DataTable dataTable)
        {
            return FillWith(dataTable, SelectSql);
        }

        public int Update(DataTable dataTable)
        {
            // With an empty filter and sort, Select picks rows by state alone, so unchanged rows
            // are not sent; a table of 10 rows with 1 new and 2 edited passes 3 rows.
            return Update(dataTable.Select("", "", DataViewRowState.Added | DataViewRowState.ModifiedCurrent | DataViewRowState.Deleted));
        }

        public int Update(DataRow dataRow)
        {
            return Update(new DataRow[] { dataRow });
        }

        /// <summary>
        /// An empty array returns 0 without touching the database; otherwise the builder derives
        /// the write statements from the columns and key that SelectSql returns.
        /// </summary>
        public int Update(DataRow[] dataRows)
        {
            if (dataRows.Length == 0)
                return 0;
            using (SqlDataAdapter adapter = new SqlDataAdapter(Command(SelectSql)))
            using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
            {
                adapter.InsertCommand = builder.GetInsertCommand();
                adapter.UpdateCommand = builder.GetUpdateCommand();
                adapter.DeleteCommand = builder.GetDeleteCommand();
                // Each generated command gets the adapter's transaction, so inserts, updates and
                // deletes take part in the caller's transaction.
                adapter.InsertCommand.Transaction = _transaction;
                adapter.UpdateCommand.Transaction = _transaction;
                adapter.DeleteCommand.Transaction = _transaction;
                // Returns the number of rows affected; the rows it writes are accepted and become
                // Unchanged.
                return adapter.Update(dataRows);
            }
        }
    }

    public class UsersAdapter : KorisniciTableAdapterBase
    {
        protected override string SelectSql { get { return "SELECT * FROM user_USERS"; } }

        public int FillByUserID(DataTable dataTable, int UserID)
        {
            // Produces "SELECT * FROM user_USERS WHERE UserID = @UserID", with the value passed as
            // a parameter rather than placed in the text.
            return FillWith(dataTable, SelectSql + " WHERE UserID = @UserID", new SqlParameter("@UserID", UserID));
        }

        public int FillUserByLogin(DataTable dataTable, string Login)
        {
            return FillWith(dataTable, SelectSql + " WHERE Login = @Login", new SqlParameter("@Login", Login));
        }
    }

    public class UserAttribTableAdapter : KorisniciTableAdapterBase
    {
        protected override string SelectSql { get { return "SELECT * FROM user_USERATTRIB"; } }

        public int FillByUserID(DataTable dataTable, int UserID)
        {
            // Same shape as the other FillByUserID methods, but in user_USERATTRIB the filter
            // column is IDUser.
            return FillWith(dataTable, SelectSql + " WHERE IDUser = @UserID", new SqlParameter("@UserID", UserID));
        }
    }

    public class UserKeyRingTableAdapter : KorisniciTableAdapterBase
    {
        protected override string SelectSql { get { return "SELECT * FROM user_KEYRING"; } }

        public int FillByUserID(DataTable dataTable, int UserID)
        {
            return FillWith(dataTable, SelectSql + " WHERE UserID = @UserID", new SqlParameter("@UserID", UserID));
        }
    }

    public class DenyKeyRingTableAdapter : KorisniciTableAdapterBase
    {
        protected override string SelectSql { get { return "SELECT * FROM user_DENY_KEYRING"; } }

        public int FillByUserID(DataTable dataTable, int UserID)
        {
            return FillWith(dataTable, SelectSql + " WHERE UserID = @UserID", new SqlParameter("@UserID", UserID));
        }
    }

    public class UserGroupsTableAdapter : KorisniciTableAdapterBase
    {
        protected override string SelectSql { get { return "SELECT * FROM user_USER_GROUPS"; } }

        public int FillByUserID(DataTable dataTable, int UserID)
        {
            return FillWith(dataTable, SelectSql + " WHERE UserID = @UserID", new SqlParameter("@UserID", UserID));
        }
    }

    public class GroupKeyTableAdapter : KorisniciTableAdapterBase
    {
        /// <summary>
        /// Has no filtered fill, so only the base Fill and Update apply.
        /// </summary>
        protected override string SelectSql { get { return "SELECT * FROM user_GROUP_KEYS"; } }
    }

    public class GroupsTableAdapter : KorisniciTableAdapterBase
    {
        protected override string SelectSql { get { return "SELECT * FROM user_GROUPS"; } }

        public int FillByID(DataTable dataTable, int GroupID)
        {
            return FillWith(dataTable, SelectSql + " WHERE GroupID = @GroupID", new SqlParameter("@GroupID", GroupID));
        }
    }

    public class UserKeysTableAdapter : KorisniciTableAdapterBase
    {
        protected override string SelectSql { get { return "SELECT * FROM user_KEYS"; } }
    }

    public class AttributesTableAdapter : KorisniciTableAdapterBase
    {
        protected override string SelectSql { get { return "SELECT * FROM user_ATTRIBUTES"; } }
    }

    public class EntitetiTableAdapter : KorisniciTableAdapterBase
    {
        protected override string SelectSql { get { return "SELECT * FROM user_ENTITETI"; } }
    }

    public class CompanyTableAdapter : KorisniciTableAdapterBase
    {
        /// <summary>
        /// The leading bracket makes Command run this as a stored procedure instead of a text
        /// query.
        /// </summary>
        protected override string SelectSql { get { return "[master_GetCompany]"; } }
    }

    public class VrsteIzvjestajiTableAdapter : KorisniciTableAdapterBase
    {
        protected override string SelectSql { get { return "SELECT * FROM user_VRSTE_IZVJESTAJA"; } }
    }
}
