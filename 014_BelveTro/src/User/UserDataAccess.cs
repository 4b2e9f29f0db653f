/*
 * Loads and saves the user-administration dataset through a set of typed adapters that share one
 * connection. GetUserData clears the dataset and fills all nine tables, while GetUserDataOnlyUsers
 * fills only groups and users. UpdateUserData writes inside one transaction: it sends deletions
 * table by table, ending with Users, and then sends inserts and updates in the exact reverse
 * order. Every adapter is switched to keep row states until the commit, and then switched back.
 * BeginTransaction needs an open connection, so the connection must be open before saving.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BelveTro.User.Data;
using NLog;
using BelveTro.Common;


namespace BelveTro.User
{
    /// <summary>
    /// Summary description for UserDataAccess.
    /// </summary>
    public class UserDataAccess : SqlAccessBase
    {
        /// <summary>
        /// Every adapter in this set uses the connection passed to the constructor.
        /// </summary>
        private DataAdapters _adapters;

        public UserDataAccess(SqlConnection Database) : base(Database)
        {
            _adapters = new DataAdapters();
            _adapters.Connection = Database;
        }

        static readonly NLog.Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Dohvaca podatke za korisniske
        /// </summary>
        /// <param name="UserData"></param>
        public void GetUserData(UserData UserData)
        {
            // The dataset is cleared first so the fill does not merge with a previous load.
            UserData.Clear();

            _adapters.Attrib.Fill(UserData);
            _adapters.Keys.Fill(UserData);
            _adapters.Groups.Fill(UserData);
            _adapters.GroupKeys.Fill(UserData);
            _adapters.Users.Fill(UserData);
            _adapters.Userattrib.Fill(UserData);
            _adapters.Keyring.Fill(UserData);
            _adapters.DenyKeyring.Fill(UserData);
            _adapters.UserGroups.Fill(UserData);
        }

        /// <summary>
        /// Dohvaca podatke samo za korisnike
        /// </summary>
        /// <param name="UserData"></param>
        public void GetUserDataOnlyUsers(UserData UserData)
        {
            UserData.Clear();

            _adapters.Groups.Fill(UserData);
            _adapters.Users.Fill(UserData);
        }

        /// <summary>
        /// Update podatka za korisnike gdje se bira baza na koju se izvrsava update
        /// </summary>
        /// <param name="UserData"></param>
        /// <returns></returns>
        public bool UpdateUserData(UserData UserData)
        {
            bool result = false;

            //reset dataadaptera
            SqlTransaction transaction = _connection.BeginTransaction();
            // The transaction is attached to the adapters so that every update command below runs
            // inside it.
            _adapters.Transaction = transaction;

            try
            {
                // Rows keep their change state until the commit succeeds, so a rolled back save
                // can be sent again.
                SetAcceptChangesDuringUpdate(false);

                //update promjena brisanje
                _adapters.Keyring.Update(UserData.KeyRing.Select("", "", DataViewRowState.Deleted));
                // Each call passes only the rows marked Deleted. Deletions run from KeyRing
                // through the linking and attribute tables and end with Users.
                _adapters.DenyKeyring.Update(UserData.DenyKeyring.Select("", "", DataViewRowState.Deleted));
                _adapters.GroupKeys.Update(UserData.GroupKeys.Select("", "", DataViewRowState.Deleted));
                _adapters.UserGroups.Update(UserData.UserGroups.Select("", "", DataViewRowState.Deleted));
                _adapters.Userattrib.Update(UserData.UserAttrib.Select("", "", DataViewRowState.Deleted));
                _adapters.Keys.Update(UserData.Keys.Select("", "", DataViewRowState.Deleted));
                _adapters.Groups.Update(UserData.Groups.Select("", "", DataViewRowState.Deleted));
                _adapters.Attrib.Update(UserData.Attrib.Select("", "", DataViewRowState.Deleted));
                _adapters.Users.Update(UserData.Users.Select("", "", DataViewRowState.Deleted));

                //update promjena dodavanje i izmjena
                _adapters.Users.Update(UserData.Users.Select("", "", DataViewRowState.Added | DataViewRowState.ModifiedCurrent));
                // Inserts and updates run in the reverse of the delete order, starting with Users
                // and ending with KeyRing.
                _adapters.Attrib.Update(UserData.Attrib.Select("", "", DataViewRowState.Added | DataViewRowState.ModifiedCurrent));
                _adapters.Groups.Update(UserData.Groups.Select("", "", DataViewRowState.Added | DataViewRowState.ModifiedCurrent));
                _adapters.Keys.Update(UserData.Keys.Select("", "", DataViewRowState.Added | DataViewRowState.ModifiedCurrent));
                _adapters.Userattrib.Update(UserData.UserAttrib.Select("", "", DataViewRowState.Added | DataViewRowState.ModifiedCurrent));
                _adapters.UserGroups.Update(UserData.UserGroups.Select("", "", DataViewRowState.Added | DataViewRowState.ModifiedCurrent));
                _adapters.GroupKeys.Update(UserData.GroupKeys.Select("", "", DataViewRowState.Added | DataViewRowState.ModifiedCurrent));
                _adapters.DenyKeyring.Update(UserData.DenyKeyring.Select("", "", DataViewRowState.Added | DataViewRowState.ModifiedCurrent));
                _adapters.Keyring.Update(UserData.KeyRing.Select("", "", DataViewRowState.Added | DataViewRowState.ModifiedCurrent));

                transaction.Commit();

                // Once the commit succeeds, the whole dataset is marked unchanged in one step.
                UserData.AcceptChanges();
                result = true;
            }
            catch (Exception e)
            {
                // The error message is logged at Info level and the transaction is rolled back.
                // The method then returns false instead of rethrowing.
                Logger.Info(e.Message);
                transaction.Rollback();
            }
            finally
            {
                // Restores the adapters' default so later calls, such as UpdateUsers, accept rows
                // as they are saved.
                SetAcceptChangesDuringUpdate(true);
            }
			
			return result;
        }

        private void SetAcceptChangesDuringUpdate(bool value)
        {
            _adapters.Attrib.AcceptChangesDuringUpdate = value;
            _adapters.Keys.AcceptChangesDuringUpdate = value;
            _adapters.Groups.AcceptChangesDuringUpdate = value;
            _adapters.GroupKeys.AcceptChangesDuringUpdate = value;
            _adapters.Users.AcceptChangesDuringUpdate = value;
            _adapters.Userattrib.AcceptChangesDuringUpdate = value;
            _adapters.Keyring.AcceptChangesDuringUpdate = value;
            _adapters.DenyKeyring.AcceptChangesDuringUpdate = value;
            _adapters.UserGroups.AcceptChangesDuringUpdate = value;
        }

        /// <summary>
        /// Update user podataka
        /// </summary>
        public void UpdateUsers(DataTable Users)
        {
            // Uses the same deleted-then-added split, but for the Users table only and without a
            // transaction.
            _adapters.Users.Update(Users.Select("", "", DataViewRowState.Deleted));

            _adapters.Users.Update(Users.Select("", "", DataViewRowState.Added | DataViewRowState.ModifiedCurrent));
        }

        public void GetUserByID(DataTable Table, int ObjectID)
        {
            // Fills only the ID and name of one user. Fill adds to any rows already in the table.
            SqlDataAdapter adapter = new SqlDataAdapter(new SqlCommand("SELECT UserID, Ime FROM user_USERS WHERE UserID=" + ObjectID.ToString(), _connection));
            adapter.Fill(Table);
        }
    }
}
