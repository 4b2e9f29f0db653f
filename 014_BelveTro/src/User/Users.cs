/*
 * Gives KorisniciData's users table its own DataSet named "Users", holding a single table "user".
 * The nested types only rename that table and make it create userRow objects; the columns come
 * from the base table.
 */
using System;
using System.Data;
using BelveTro.User.Data;

namespace BelveTro.User
{
    /// <summary>
    /// Korisnici kako ih vraća [user_GetUsers] (tablica user), za User. Stupce i retke daje KorisniciData.Users.
    /// </summary>
    public partial class Users : DataSet
    {
        public Users()
        {
            DataSetName = "Users";
            Tables.Add(new userDataTable());
        }

        public userDataTable user { get { return (userDataTable)Tables["user"]; } }

        public partial class userDataTable : KorisniciData.UsersDataTable
        {
            public userDataTable()
            {
                TableName = "user";
            }

            /// <summary>
            /// The new keyword hides the base indexer and casts each row to userRow, which succeeds
            /// for rows this table created.
            /// </summary>
            public new userRow this[int index] { get { return (userRow)Rows[index]; } }
            /// <summary>
            /// These overrides make Clone and Copy return a userDataTable, and make new rows
            /// userRow rather than the base row type.
            /// </summary>
            protected override DataTable CreateInstance() { return new userDataTable(); }
            protected override Type GetRowType() { return typeof(userRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new userRow(builder); }
        }

        public partial class userRow : KorisniciData.UsersRow
        {
            internal userRow(DataRowBuilder builder) : base(builder) { }
        }
    }
}
