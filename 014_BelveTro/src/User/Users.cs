using System;
using System.Data;

namespace BelveTro.User
{
    /// <summary>
    /// Korisnici kako ih vraća [user_GetUsers] (tablica user), za User.
    /// </summary>
    public partial class Users : DataSet
    {
        public Users()
        {
            DataSetName = "Users";
            Tables.Add(new userDataTable());
        }

        public userDataTable user { get { return (userDataTable)Tables["user"]; } }

        public partial class userDataTable : TypedTableBase<userRow>
        {
            public userDataTable()
            {
                TableName = "user";
                DataColumn cUserID = Columns.Add("UserID", typeof(int));
                cUserID.AutoIncrement = true; cUserID.AutoIncrementSeed = -1; cUserID.AutoIncrementStep = -1;
                Columns.Add("Login", typeof(string));
                Columns.Add("Ime", typeof(string));
                Columns.Add("Password", typeof(string));
                Columns.Add("Credits", typeof(int));
                Columns.Add("Cookie", typeof(bool));
                Columns.Add("PrimaryGroupID", typeof(int));
                PrimaryKey = new DataColumn[] { Columns["UserID"] };
            }

            public int Count { get { return Rows.Count; } }
            public userRow this[int index] { get { return (userRow)Rows[index]; } }
            public userRow NewuserRow() { return (userRow)NewRow(); }
            public void AdduserRow(userRow row) { Rows.Add(row); }
            public userRow FindByUserID(int UserID) { return (userRow)Rows.Find(new object[] { UserID }); }
            protected override DataTable CreateInstance() { return new userDataTable(); }
            protected override Type GetRowType() { return typeof(userRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new userRow(builder); }
        }

        public partial class userRow : DataRow
        {
            internal userRow(DataRowBuilder builder) : base(builder) { }

            public int UserID
            {
                get { if (IsNull("UserID")) throw new StrongTypingException("UserID je DBNull.", null); return (int)this["UserID"]; }
                set { this["UserID"] = value; }
            }
            public bool IsUserIDNull() { return IsNull("UserID"); }
            public void SetUserIDNull() { this["UserID"] = DBNull.Value; }

            public string Login
            {
                get { if (IsNull("Login")) throw new StrongTypingException("Login je DBNull.", null); return (string)this["Login"]; }
                set { this["Login"] = value; }
            }
            public bool IsLoginNull() { return IsNull("Login"); }
            public void SetLoginNull() { this["Login"] = DBNull.Value; }

            public string Ime
            {
                get { if (IsNull("Ime")) throw new StrongTypingException("Ime je DBNull.", null); return (string)this["Ime"]; }
                set { this["Ime"] = value; }
            }
            public bool IsImeNull() { return IsNull("Ime"); }
            public void SetImeNull() { this["Ime"] = DBNull.Value; }

            public string Password
            {
                get { if (IsNull("Password")) throw new StrongTypingException("Password je DBNull.", null); return (string)this["Password"]; }
                set { this["Password"] = value; }
            }
            public bool IsPasswordNull() { return IsNull("Password"); }
            public void SetPasswordNull() { this["Password"] = DBNull.Value; }

            public int Credits
            {
                get { if (IsNull("Credits")) throw new StrongTypingException("Credits je DBNull.", null); return (int)this["Credits"]; }
                set { this["Credits"] = value; }
            }
            public bool IsCreditsNull() { return IsNull("Credits"); }
            public void SetCreditsNull() { this["Credits"] = DBNull.Value; }

            public bool Cookie
            {
                get { if (IsNull("Cookie")) throw new StrongTypingException("Cookie je DBNull.", null); return (bool)this["Cookie"]; }
                set { this["Cookie"] = value; }
            }
            public bool IsCookieNull() { return IsNull("Cookie"); }
            public void SetCookieNull() { this["Cookie"] = DBNull.Value; }

            public int PrimaryGroupID
            {
                get { if (IsNull("PrimaryGroupID")) throw new StrongTypingException("PrimaryGroupID je DBNull.", null); return (int)this["PrimaryGroupID"]; }
                set { this["PrimaryGroupID"] = value; }
            }
            public bool IsPrimaryGroupIDNull() { return IsNull("PrimaryGroupID"); }
            public void SetPrimaryGroupIDNull() { this["PrimaryGroupID"] = DBNull.Value; }
        }
    }
}
