using System;
using System.Data;

namespace BelveTro.User.Data
{
    /// <summary>
    /// Korisnici, uloge, ključevi i atributi iz baze korisnika (user_* tablice); pune ga adapteri iz KorisniciDataTableAdapters. Tablice bez navedenih stupaca dobivaju ih iz upita pri punjenju.
    /// </summary>
    public partial class KorisniciData : DataSet
    {
        public KorisniciData()
        {
            DataSetName = "KorisniciData";
            Tables.Add(new UsersDataTable());
            Tables.Add(new UserAttribDataTable());
            Tables.Add(new AttributesDataTable());
            Tables.Add(new GroupsDataTable());
            Tables.Add(new UserKeysDataTable());
            Tables.Add(new UserGroupsDataTable());
            Tables.Add(new UserKeyRingDataTable());
            Tables.Add(new DenyKeyRingDataTable());
            Tables.Add(new GroupKeyDataTable());
            Tables.Add(new CompanyDataTable());
            Tables.Add(new EntitetiDataTable());
            Tables.Add(new VrsteIzvjestajiDataTable());
            Relations.Add(new DataRelation("FK_Users_UserAttrib", Users.Columns["UserID"], UserAttrib.Columns["IDUser"], false));
        }

        public UsersDataTable Users { get { return (UsersDataTable)Tables["Users"]; } }
        public UserAttribDataTable UserAttrib { get { return (UserAttribDataTable)Tables["UserAttrib"]; } }
        public AttributesDataTable Attributes { get { return (AttributesDataTable)Tables["Attributes"]; } }
        public GroupsDataTable Groups { get { return (GroupsDataTable)Tables["Groups"]; } }
        public UserKeysDataTable UserKeys { get { return (UserKeysDataTable)Tables["UserKeys"]; } }
        public UserGroupsDataTable UserGroups { get { return (UserGroupsDataTable)Tables["UserGroups"]; } }
        public UserKeyRingDataTable UserKeyRing { get { return (UserKeyRingDataTable)Tables["UserKeyRing"]; } }
        public DenyKeyRingDataTable DenyKeyRing { get { return (DenyKeyRingDataTable)Tables["DenyKeyRing"]; } }
        public GroupKeyDataTable GroupKey { get { return (GroupKeyDataTable)Tables["GroupKey"]; } }
        public CompanyDataTable Company { get { return (CompanyDataTable)Tables["Company"]; } }
        public EntitetiDataTable Entiteti { get { return (EntitetiDataTable)Tables["Entiteti"]; } }
        public VrsteIzvjestajiDataTable VrsteIzvjestaji { get { return (VrsteIzvjestajiDataTable)Tables["VrsteIzvjestaji"]; } }

        public partial class UsersDataTable : TypedTableBase<UsersRow>
        {
            public UsersDataTable()
            {
                TableName = "Users";
                DataColumn cUserID = Columns.Add("UserID", typeof(int));
                cUserID.AutoIncrement = true; cUserID.AutoIncrementSeed = -1; cUserID.AutoIncrementStep = -1;
                Columns.Add("Login", typeof(string));
                Columns.Add("Ime", typeof(string));
                Columns.Add("Password", typeof(string));
                Columns.Add("Credits", typeof(int));
                Columns.Add("Cookie", typeof(bool));
                Columns.Add("PrimaryGroupID", typeof(int));
                Columns.Add("Titula", typeof(string));
                Columns.Add("UlicaBroj", typeof(string));
                Columns.Add("PPMjesto", typeof(string));
                Columns.Add("Drzava", typeof(string));
                Columns.Add("Telefon", typeof(string));
                Columns.Add("Mobitel", typeof(string));
                Columns.Add("Email", typeof(string));
                Columns.Add("ActiveAccount", typeof(bool));
                PrimaryKey = new DataColumn[] { Columns["UserID"] };
            }

            public int Count { get { return Rows.Count; } }
            public UsersRow this[int index] { get { return (UsersRow)Rows[index]; } }
            public UsersRow NewUsersRow() { return (UsersRow)NewRow(); }
            public void AddUsersRow(UsersRow row) { Rows.Add(row); }
            public UsersRow FindByUserID(int UserID) { return (UsersRow)Rows.Find(new object[] { UserID }); }
            protected override DataTable CreateInstance() { return new UsersDataTable(); }
            protected override Type GetRowType() { return typeof(UsersRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new UsersRow(builder); }
        }

        public partial class UsersRow : DataRow
        {
            internal UsersRow(DataRowBuilder builder) : base(builder) { }

            public int UserID
            {
                get { if (IsNull("UserID")) throw new StrongTypingException("UserID je DBNull.", null); return (int)this["UserID"]; }
                set { this["UserID"] = value; }
            }

            public string Login
            {
                get { if (IsNull("Login")) throw new StrongTypingException("Login je DBNull.", null); return (string)this["Login"]; }
                set { this["Login"] = value; }
            }
            public void SetLoginNull() { this["Login"] = DBNull.Value; }

            public string Ime
            {
                get { if (IsNull("Ime")) throw new StrongTypingException("Ime je DBNull.", null); return (string)this["Ime"]; }
                set { this["Ime"] = value; }
            }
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
            public void SetCreditsNull() { this["Credits"] = DBNull.Value; }

            public bool Cookie
            {
                get { if (IsNull("Cookie")) throw new StrongTypingException("Cookie je DBNull.", null); return (bool)this["Cookie"]; }
                set { this["Cookie"] = value; }
            }
            public void SetCookieNull() { this["Cookie"] = DBNull.Value; }

            public int PrimaryGroupID
            {
                get { if (IsNull("PrimaryGroupID")) throw new StrongTypingException("PrimaryGroupID je DBNull.", null); return (int)this["PrimaryGroupID"]; }
                set { this["PrimaryGroupID"] = value; }
            }
            public void SetPrimaryGroupIDNull() { this["PrimaryGroupID"] = DBNull.Value; }

            public string Titula
            {
                get { if (IsNull("Titula")) throw new StrongTypingException("Titula je DBNull.", null); return (string)this["Titula"]; }
                set { this["Titula"] = value; }
            }
            public void SetTitulaNull() { this["Titula"] = DBNull.Value; }

            public string UlicaBroj
            {
                get { if (IsNull("UlicaBroj")) throw new StrongTypingException("UlicaBroj je DBNull.", null); return (string)this["UlicaBroj"]; }
                set { this["UlicaBroj"] = value; }
            }
            public void SetUlicaBrojNull() { this["UlicaBroj"] = DBNull.Value; }

            public string PPMjesto
            {
                get { if (IsNull("PPMjesto")) throw new StrongTypingException("PPMjesto je DBNull.", null); return (string)this["PPMjesto"]; }
                set { this["PPMjesto"] = value; }
            }
            public void SetPPMjestoNull() { this["PPMjesto"] = DBNull.Value; }

            public string Drzava
            {
                get { if (IsNull("Drzava")) throw new StrongTypingException("Drzava je DBNull.", null); return (string)this["Drzava"]; }
                set { this["Drzava"] = value; }
            }
            public void SetDrzavaNull() { this["Drzava"] = DBNull.Value; }

            public string Telefon
            {
                get { if (IsNull("Telefon")) throw new StrongTypingException("Telefon je DBNull.", null); return (string)this["Telefon"]; }
                set { this["Telefon"] = value; }
            }
            public void SetTelefonNull() { this["Telefon"] = DBNull.Value; }

            public string Mobitel
            {
                get { if (IsNull("Mobitel")) throw new StrongTypingException("Mobitel je DBNull.", null); return (string)this["Mobitel"]; }
                set { this["Mobitel"] = value; }
            }
            public void SetMobitelNull() { this["Mobitel"] = DBNull.Value; }

            public string Email
            {
                get { if (IsNull("Email")) throw new StrongTypingException("Email je DBNull.", null); return (string)this["Email"]; }
                set { this["Email"] = value; }
            }
            public void SetEmailNull() { this["Email"] = DBNull.Value; }

            public bool ActiveAccount
            {
                get { if (IsNull("ActiveAccount")) throw new StrongTypingException("ActiveAccount je DBNull.", null); return (bool)this["ActiveAccount"]; }
                set { this["ActiveAccount"] = value; }
            }
            public bool IsActiveAccountNull() { return IsNull("ActiveAccount"); }

            public UserAttribRow[] GetUserAttribRows() { return (UserAttribRow[])GetChildRows("FK_Users_UserAttrib"); }
        }

        public partial class UserAttribDataTable : TypedTableBase<UserAttribRow>
        {
            public UserAttribDataTable()
            {
                TableName = "UserAttrib";
                Columns.Add("IDUser", typeof(int));
                Columns.Add("AttribName", typeof(string));
                Columns.Add("AttribValue", typeof(string));
                PrimaryKey = new DataColumn[] { Columns["IDUser"], Columns["AttribName"] };
            }

            public int Count { get { return Rows.Count; } }
            public UserAttribRow this[int index] { get { return (UserAttribRow)Rows[index]; } }
            public UserAttribRow FindByIDUserAttribName(int IDUser, string AttribName) { return (UserAttribRow)Rows.Find(new object[] { IDUser, AttribName }); }
            protected override DataTable CreateInstance() { return new UserAttribDataTable(); }
            protected override Type GetRowType() { return typeof(UserAttribRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new UserAttribRow(builder); }
        }

        public partial class UserAttribRow : DataRow
        {
            internal UserAttribRow(DataRowBuilder builder) : base(builder) { }

            public int IDUser
            {
                get { if (IsNull("IDUser")) throw new StrongTypingException("IDUser je DBNull.", null); return (int)this["IDUser"]; }
                set { this["IDUser"] = value; }
            }

            public string AttribName
            {
                get { if (IsNull("AttribName")) throw new StrongTypingException("AttribName je DBNull.", null); return (string)this["AttribName"]; }
                set { this["AttribName"] = value; }
            }

            public string AttribValue
            {
                get { if (IsNull("AttribValue")) throw new StrongTypingException("AttribValue je DBNull.", null); return (string)this["AttribValue"]; }
                set { this["AttribValue"] = value; }
            }
        }

        public partial class AttributesDataTable : TypedTableBase<AttributesRow>
        {
            public AttributesDataTable()
            {
                TableName = "Attributes";
            }

            public int Count { get { return Rows.Count; } }
            public AttributesRow this[int index] { get { return (AttributesRow)Rows[index]; } }
            protected override DataTable CreateInstance() { return new AttributesDataTable(); }
            protected override Type GetRowType() { return typeof(AttributesRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AttributesRow(builder); }
        }

        public partial class AttributesRow : DataRow
        {
            internal AttributesRow(DataRowBuilder builder) : base(builder) { }
        }

        public partial class GroupsDataTable : TypedTableBase<GroupsRow>
        {
            public GroupsDataTable()
            {
                TableName = "Groups";
                DataColumn cGroupID = Columns.Add("GroupID", typeof(int));
                cGroupID.AutoIncrement = true; cGroupID.AutoIncrementSeed = -1; cGroupID.AutoIncrementStep = -1;
                Columns.Add("GroupName", typeof(string));
                Columns.Add("Description", typeof(string));
                PrimaryKey = new DataColumn[] { Columns["GroupID"] };
            }

            public int Count { get { return Rows.Count; } }
            public GroupsRow this[int index] { get { return (GroupsRow)Rows[index]; } }
            public GroupsRow NewGroupsRow() { return (GroupsRow)NewRow(); }
            public void AddGroupsRow(GroupsRow row) { Rows.Add(row); }
            public GroupsRow FindByGroupID(int GroupID) { return (GroupsRow)Rows.Find(new object[] { GroupID }); }
            protected override DataTable CreateInstance() { return new GroupsDataTable(); }
            protected override Type GetRowType() { return typeof(GroupsRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GroupsRow(builder); }
        }

        public partial class GroupsRow : DataRow
        {
            internal GroupsRow(DataRowBuilder builder) : base(builder) { }

            public int GroupID
            {
                get { if (IsNull("GroupID")) throw new StrongTypingException("GroupID je DBNull.", null); return (int)this["GroupID"]; }
                set { this["GroupID"] = value; }
            }

            public string GroupName
            {
                get { if (IsNull("GroupName")) throw new StrongTypingException("GroupName je DBNull.", null); return (string)this["GroupName"]; }
                set { this["GroupName"] = value; }
            }

            public string Description
            {
                get { if (IsNull("Description")) throw new StrongTypingException("Description je DBNull.", null); return (string)this["Description"]; }
                set { this["Description"] = value; }
            }
        }

        public partial class UserKeysDataTable : TypedTableBase<UserKeysRow>
        {
            public UserKeysDataTable()
            {
                TableName = "UserKeys";
                DataColumn cKeyID = Columns.Add("KeyID", typeof(int));
                cKeyID.AutoIncrement = true; cKeyID.AutoIncrementSeed = -1; cKeyID.AutoIncrementStep = -1;
                Columns.Add("Name", typeof(string));
                PrimaryKey = new DataColumn[] { Columns["KeyID"] };
            }

            public int Count { get { return Rows.Count; } }
            public UserKeysRow this[int index] { get { return (UserKeysRow)Rows[index]; } }
            protected override DataTable CreateInstance() { return new UserKeysDataTable(); }
            protected override Type GetRowType() { return typeof(UserKeysRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new UserKeysRow(builder); }
        }

        public partial class UserKeysRow : DataRow
        {
            internal UserKeysRow(DataRowBuilder builder) : base(builder) { }

            public int KeyID
            {
                get { if (IsNull("KeyID")) throw new StrongTypingException("KeyID je DBNull.", null); return (int)this["KeyID"]; }
                set { this["KeyID"] = value; }
            }

            public string Name
            {
                get { if (IsNull("Name")) throw new StrongTypingException("Name je DBNull.", null); return (string)this["Name"]; }
                set { this["Name"] = value; }
            }
        }

        public partial class UserGroupsDataTable : TypedTableBase<UserGroupsRow>
        {
            public UserGroupsDataTable()
            {
                TableName = "UserGroups";
                Columns.Add("UserID", typeof(int));
                Columns.Add("GroupID", typeof(int));
                Columns.Add("CompanyID", typeof(int));
            }

            public int Count { get { return Rows.Count; } }
            public UserGroupsRow this[int index] { get { return (UserGroupsRow)Rows[index]; } }
            protected override DataTable CreateInstance() { return new UserGroupsDataTable(); }
            protected override Type GetRowType() { return typeof(UserGroupsRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new UserGroupsRow(builder); }
        }

        public partial class UserGroupsRow : DataRow
        {
            internal UserGroupsRow(DataRowBuilder builder) : base(builder) { }

            public int UserID
            {
                get { if (IsNull("UserID")) throw new StrongTypingException("UserID je DBNull.", null); return (int)this["UserID"]; }
                set { this["UserID"] = value; }
            }

            public int GroupID
            {
                get { if (IsNull("GroupID")) throw new StrongTypingException("GroupID je DBNull.", null); return (int)this["GroupID"]; }
                set { this["GroupID"] = value; }
            }

            public int CompanyID
            {
                get { if (IsNull("CompanyID")) throw new StrongTypingException("CompanyID je DBNull.", null); return (int)this["CompanyID"]; }
                set { this["CompanyID"] = value; }
            }
        }

        public partial class UserKeyRingDataTable : TypedTableBase<UserKeyRingRow>
        {
            public UserKeyRingDataTable()
            {
                TableName = "UserKeyRing";
                Columns.Add("UserID", typeof(int));
                Columns.Add("KeyID", typeof(int));
                Columns.Add("CompanyID", typeof(int));
            }

            public int Count { get { return Rows.Count; } }
            public UserKeyRingRow this[int index] { get { return (UserKeyRingRow)Rows[index]; } }
            protected override DataTable CreateInstance() { return new UserKeyRingDataTable(); }
            protected override Type GetRowType() { return typeof(UserKeyRingRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new UserKeyRingRow(builder); }
        }

        public partial class UserKeyRingRow : DataRow
        {
            internal UserKeyRingRow(DataRowBuilder builder) : base(builder) { }

            public int UserID
            {
                get { if (IsNull("UserID")) throw new StrongTypingException("UserID je DBNull.", null); return (int)this["UserID"]; }
                set { this["UserID"] = value; }
            }

            public int KeyID
            {
                get { if (IsNull("KeyID")) throw new StrongTypingException("KeyID je DBNull.", null); return (int)this["KeyID"]; }
                set { this["KeyID"] = value; }
            }

            public int CompanyID
            {
                get { if (IsNull("CompanyID")) throw new StrongTypingException("CompanyID je DBNull.", null); return (int)this["CompanyID"]; }
                set { this["CompanyID"] = value; }
            }
        }

        public partial class DenyKeyRingDataTable : TypedTableBase<DenyKeyRingRow>
        {
            public DenyKeyRingDataTable()
            {
                TableName = "DenyKeyRing";
                Columns.Add("UserID", typeof(int));
                Columns.Add("KeyID", typeof(int));
                Columns.Add("CompanyID", typeof(int));
            }

            public int Count { get { return Rows.Count; } }
            public DenyKeyRingRow this[int index] { get { return (DenyKeyRingRow)Rows[index]; } }
            protected override DataTable CreateInstance() { return new DenyKeyRingDataTable(); }
            protected override Type GetRowType() { return typeof(DenyKeyRingRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DenyKeyRingRow(builder); }
        }

        public partial class DenyKeyRingRow : DataRow
        {
            internal DenyKeyRingRow(DataRowBuilder builder) : base(builder) { }

            public int UserID
            {
                get { if (IsNull("UserID")) throw new StrongTypingException("UserID je DBNull.", null); return (int)this["UserID"]; }
                set { this["UserID"] = value; }
            }

            public int KeyID
            {
                get { if (IsNull("KeyID")) throw new StrongTypingException("KeyID je DBNull.", null); return (int)this["KeyID"]; }
                set { this["KeyID"] = value; }
            }

            public int CompanyID
            {
                get { if (IsNull("CompanyID")) throw new StrongTypingException("CompanyID je DBNull.", null); return (int)this["CompanyID"]; }
                set { this["CompanyID"] = value; }
            }
        }

        public partial class GroupKeyDataTable : TypedTableBase<GroupKeyRow>
        {
            public GroupKeyDataTable()
            {
                TableName = "GroupKey";
                Columns.Add("GroupID", typeof(int));
                Columns.Add("KeyID", typeof(int));
            }

            public int Count { get { return Rows.Count; } }
            public GroupKeyRow this[int index] { get { return (GroupKeyRow)Rows[index]; } }
            protected override DataTable CreateInstance() { return new GroupKeyDataTable(); }
            protected override Type GetRowType() { return typeof(GroupKeyRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GroupKeyRow(builder); }
        }

        public partial class GroupKeyRow : DataRow
        {
            internal GroupKeyRow(DataRowBuilder builder) : base(builder) { }

            public int GroupID
            {
                get { if (IsNull("GroupID")) throw new StrongTypingException("GroupID je DBNull.", null); return (int)this["GroupID"]; }
                set { this["GroupID"] = value; }
            }

            public int KeyID
            {
                get { if (IsNull("KeyID")) throw new StrongTypingException("KeyID je DBNull.", null); return (int)this["KeyID"]; }
                set { this["KeyID"] = value; }
            }
        }

        public partial class CompanyDataTable : TypedTableBase<CompanyRow>
        {
            public CompanyDataTable()
            {
                TableName = "Company";
            }

            public int Count { get { return Rows.Count; } }
            public CompanyRow this[int index] { get { return (CompanyRow)Rows[index]; } }
            protected override DataTable CreateInstance() { return new CompanyDataTable(); }
            protected override Type GetRowType() { return typeof(CompanyRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CompanyRow(builder); }
        }

        public partial class CompanyRow : DataRow
        {
            internal CompanyRow(DataRowBuilder builder) : base(builder) { }
        }

        public partial class EntitetiDataTable : TypedTableBase<EntitetiRow>
        {
            public EntitetiDataTable()
            {
                TableName = "Entiteti";
            }

            public int Count { get { return Rows.Count; } }
            public EntitetiRow this[int index] { get { return (EntitetiRow)Rows[index]; } }
            protected override DataTable CreateInstance() { return new EntitetiDataTable(); }
            protected override Type GetRowType() { return typeof(EntitetiRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new EntitetiRow(builder); }
        }

        public partial class EntitetiRow : DataRow
        {
            internal EntitetiRow(DataRowBuilder builder) : base(builder) { }
        }

        public partial class VrsteIzvjestajiDataTable : TypedTableBase<VrsteIzvjestajiRow>
        {
            public VrsteIzvjestajiDataTable()
            {
                TableName = "VrsteIzvjestaji";
            }

            public int Count { get { return Rows.Count; } }
            public VrsteIzvjestajiRow this[int index] { get { return (VrsteIzvjestajiRow)Rows[index]; } }
            protected override DataTable CreateInstance() { return new VrsteIzvjestajiDataTable(); }
            protected override Type GetRowType() { return typeof(VrsteIzvjestajiRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new VrsteIzvjestajiRow(builder); }
        }

        public partial class VrsteIzvjestajiRow : DataRow
        {
            internal VrsteIzvjestajiRow(DataRowBuilder builder) : base(builder) { }
        }
    }
}
