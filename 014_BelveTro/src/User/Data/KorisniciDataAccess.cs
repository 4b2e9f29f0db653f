/*
 * Loads and saves users, groups, keys, attributes and their link rows between SQL Server and a
 * caller-supplied KorisniciData dataset. It works through the table adapters of
 * KorisniciDataAdapters, which all share one connection. The Get methods clear the shared dataset
 * and refill chosen sets of tables, some limited to one user. Edits made in the dataset are
 * written back either table by table or all at once by UpdateKorisniciData, which runs inside a
 * transaction and restores the dataset if the save fails. Some create methods build rows in a
 * separate, fresh dataset and write them straight to the database, while others only change the
 * shared dataset. GetUserKeys and UpdateLastLogin skip the dataset and run SQL directly on the
 * connection.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using BelveTro.User.Data;
using System.Data;
using NLog;

namespace BelveTro.User.Data
{
    /// <summary>
    /// Wraps one shared KorisniciData instance, so every Get method below replaces what earlier
    /// calls loaded and every caller holding that dataset sees the change.
    /// </summary>
    public class KorisniciDataAccess
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The same connection is handed to every adapter. GetUserKeys opens it if it is closed.
        /// UpdateKorisniciData (through BeginTransaction) and UpdateLastLogin (through
        /// ExecuteNonQuery) need it to be open already.
        /// </summary>
        SqlConnection _connection;
        /// <summary>
        /// Je dataset kojeg subjekti koriste
        /// </summary>
        KorisniciData _korisniciDataSet;
        /// <summary>
        /// Holds one adapter per table, all bound to _connection; its Transaction property is what
        /// enlists them together in UpdateKorisniciData.
        /// </summary>
        KorisniciDataAdapters _adapteri;
        /// <summary>
        /// The dataset is not copied, so later fills and edits act directly on the caller's
        /// instance.
        /// </summary>
        public KorisniciDataAccess(SqlConnection Conn, KorisniciData DataSet)
        {
            _connection = Conn;
            _korisniciDataSet = DataSet;
            _adapteri = new KorisniciDataAdapters(Conn);
        }
        /// <summary>
        /// Punjenje svih tablica dataseta, naravno... sa svojim adapterima
        /// </summary>
        public void GetData()
        {
            // Clearing and accepting first leaves the dataset empty with no pending row states, so
            // the fills below start from a clean slate. Each adapter also clears its own table
            // before filling.
            _korisniciDataSet.Clear();
            _korisniciDataSet.AcceptChanges();
            _adapteri.AtributiAdapter.Fill(_korisniciDataSet.Attributes);
            _adapteri.GrupeAdapter.Fill(_korisniciDataSet.Groups);
            _adapteri.KeyAdapter.Fill(_korisniciDataSet.UserKeys);
            _adapteri.UserAdapter.Fill(_korisniciDataSet.Users);
            _adapteri.UserAtributiAdapter.Fill(_korisniciDataSet.UserAttrib);
            _adapteri.CompanyAdapter.Fill(_korisniciDataSet.Company);
            _adapteri.GrupeKeysAdapter.Fill(_korisniciDataSet.GroupKey);
            _adapteri.UserGroupsAdatper.Fill(_korisniciDataSet.UserGroups);
            _adapteri.UserKeyRingAdapter.Fill(_korisniciDataSet.UserKeyRing);
            _adapteri.DenyKeyRingAdapter.Fill(_korisniciDataSet.DenyKeyRing);
            _adapteri.EntitetiAdapter.Fill(_korisniciDataSet.Entiteti);
            _adapteri.VrsteIzvjestaja.Fill(_korisniciDataSet.VrsteIzvjestaji);
        }
        public void UpdateKorisniciData()
        {
            // The copy is taken before any database work, so the catch block can put back every
            // row and row state exactly as they were before the save.
            KorisniciData kopija = (KorisniciData)(_korisniciDataSet.Copy());
            // BeginTransaction needs the connection open. Assigning the transaction to _adapteri
            // passes it to all twelve adapters, so every Update below commits or rolls back as one
            // unit.
            SqlTransaction t = _connection.BeginTransaction();
            _adapteri.Transaction = t;
            // Deletes, inserts and modifications are applied in three separate passes. Deletes go
            // child tables first, then parents, then the root Attributes table. Inserts go parents
            // first, then the link tables, so foreign keys in the database are satisfied at each
            // step. Reordering these passes can break those constraints.
            try
            {
                //fk-ovi na prvom nivou...
                _adapteri.UserAtributiAdapter.Update(DeletedRows(_korisniciDataSet.UserAttrib));
                _adapteri.GrupeKeysAdapter.Update(DeletedRows(_korisniciDataSet.GroupKey));
                _adapteri.UserGroupsAdatper.Update(DeletedRows(_korisniciDataSet.UserGroups));
                _adapteri.UserKeyRingAdapter.Update(DeletedRows(_korisniciDataSet.UserKeyRing));
                _adapteri.DenyKeyRingAdapter.Update(DeletedRows(_korisniciDataSet.DenyKeyRing));

                //fk-ovi na drugom nivou...
                _adapteri.GrupeAdapter.Update(DeletedRows(_korisniciDataSet.Groups));
                _adapteri.KeyAdapter.Update(DeletedRows(_korisniciDataSet.UserKeys));
                _adapteri.UserAdapter.Update(DeletedRows(_korisniciDataSet.Users));

                //fk-ovi na root-u
                _adapteri.AtributiAdapter.Update(DeletedRows(_korisniciDataSet.Attributes));

                //ostali na dnu...
                _adapteri.AtributiAdapter.Update(AddedRows(_korisniciDataSet.Attributes));
                _adapteri.GrupeAdapter.Update(AddedRows(_korisniciDataSet.Groups));
                _adapteri.KeyAdapter.Update(AddedRows(_korisniciDataSet.UserKeys));
                _adapteri.UserAdapter.Update(AddedRows(_korisniciDataSet.Users));

                //fk tj. relation tables...
                _adapteri.UserAtributiAdapter.Update(AddedRows(_korisniciDataSet.UserAttrib));

                _adapteri.GrupeKeysAdapter.Update(AddedRows(_korisniciDataSet.GroupKey));
                _adapteri.UserGroupsAdatper.Update(AddedRows(_korisniciDataSet.UserGroups));
                _adapteri.UserKeyRingAdapter.Update(AddedRows(_korisniciDataSet.UserKeyRing));
                _adapteri.DenyKeyRingAdapter.Update(AddedRows(_korisniciDataSet.DenyKeyRing));

                _adapteri.UserAtributiAdapter.Update(ModifiedRows(_korisniciDataSet.UserAttrib));

                _adapteri.AtributiAdapter.Update(ModifiedRows(_korisniciDataSet.Attributes));

                _adapteri.GrupeKeysAdapter.Update(ModifiedRows(_korisniciDataSet.GroupKey));
                _adapteri.UserGroupsAdatper.Update(ModifiedRows(_korisniciDataSet.UserGroups));
                _adapteri.GrupeAdapter.Update(ModifiedRows(_korisniciDataSet.Groups));

                _adapteri.UserKeyRingAdapter.Update(ModifiedRows(_korisniciDataSet.UserKeyRing));
                _adapteri.DenyKeyRingAdapter.Update(ModifiedRows(_korisniciDataSet.DenyKeyRing));

                _adapteri.KeyAdapter.Update(ModifiedRows(_korisniciDataSet.UserKeys));
                _adapteri.UserAdapter.Update(ModifiedRows(_korisniciDataSet.Users));

                // AcceptChanges runs only after the commit succeeds. It turns every Added or
                // Modified row into Unchanged and removes the Deleted ones, so a second call sends
                // nothing again.
                t.Commit();
                _korisniciDataSet.AcceptChanges();
            }
            catch (Exception e)
            {
                // After the rollback, the dataset is emptied and refilled from the copy, so the
                // pending changes survive for another attempt. The original exception is kept as
                // the inner exception.
                t.Rollback();
                _korisniciDataSet.Clear();
                //i onda punim sa originalnim podacima :)
                _korisniciDataSet.Merge(kopija);
                throw new Exception("Pohrana podataka na KorisniciData nije uspjela!", e);
            }
        }
        //ovo je za locale UserKeys
        public KorisniciData.UserKeysRow PronadjiKey(string Key)
        {
            // Searches only rows already loaded in UserKeys, not the database. A single quote in
            // Key is doubled so the filter expression stays valid: Key a'b becomes Name='a''b'.
            // Returns null when no row matches, and the first match when several do.
            KorisniciData.UserKeysRow keyRow = null;
                if (_korisniciDataSet.UserKeys.Select("Name='" + Key.Replace("'", "''") + "'").Length > 0)
                    keyRow = _korisniciDataSet.UserKeys.Select("Name='" + Key.Replace("'", "''") + "'")[0] as KorisniciData.UserKeysRow;
            return keyRow;
        }
        //Setiranje vrijednosti...ne setiram primarni ključ... uglavnom...
        public bool SetRow(DataRow a, DataRow b)
        {
            // Rows of different typed classes are refused with false before anything is copied.
            if (a.GetType() != b.GetType())
                return false;
            // Starting at index 1 copies every column of b into a except column 0, which holds the
            // key. Example: a = [5, "x", "y"] and b = [9, "p", "q"] gives a = [5, "p", "q"].
            // Writing the whole ItemArray back applies all values in one edit.
            bool uspjehSetiranja = true;
            object[] values = a.ItemArray;
            object[] novevalues = b.ItemArray;
            try
            {
                for (int i = 1; i <= a.ItemArray.Length - 1; i++)
                {
                    values[i] = b[i];
                }
                a.ItemArray = values;
            }
            catch (Exception ce)
            {
                // Any failure while copying, such as a constraint or column type error, is logged
                // and reported as false instead of being thrown.
                Logger.Info(ce);
                uspjehSetiranja = false;
            }
            return uspjehSetiranja;
        }
        /// <summary>
        /// Dohvaćanje samo vrste aktivnosti za Login i jelte
        /// </summary>
        public void GetAtributi()
        {
            // Only Attributes is refilled, and the rest of the dataset is left as it is.
            // ClearBeforeFill makes this replace the table's rows rather than append to them.
            _adapteri.AtributiAdapter.Fill(_korisniciDataSet.Attributes);
        }
        /// <summary>
        /// Each of these three helpers returns the rows of one row state. Passing the result to an
        /// adapter's Update limits that call to inserts, updates or deletes only, which is how
        /// UpdateKorisniciData orders its passes.
        /// </summary>
        public DataRow[] AddedRows(DataTable dataTable)
        {
            return dataTable.Select("",""
                , DataViewRowState.Added);
        }
        public DataRow[] ModifiedRows(DataTable dataTable)
        {
            return dataTable.Select("",""
                , DataViewRowState.ModifiedCurrent);
        }
        public DataRow[] DeletedRows(DataTable dataTable)
        {
            return dataTable.Select("",""
                , DataViewRowState.Deleted);
        }
        /// <summary>
        /// Odgovornost za punjenje novog reda leži na klijentu ove metode
        /// </summary>
        public int? NapraviNovuGrupu()
        {
            // The new group exists only in the shared dataset with a placeholder name. Nothing
            // reaches the database until UpdateGrupa or UpdateKorisniciData saves the Groups
            // table.
            var grupa = _korisniciDataSet.Groups.NewGroupsRow();
            grupa.GroupName = "Nova uloga...";
            _korisniciDataSet.Groups.AddGroupsRow(grupa);
            return grupa.GroupID;
        }
        public int? NapraviNovuGrupu(string Naziv, string Opis, bool UBazu)
        {
            // A separate, fresh dataset is used, so the shared dataset is left unchanged. GroupID
            // is read after the optional Update, so any key value the insert writes back into the
            // row is what gets returned.
            KorisniciData grupData = new KorisniciData();
            var grupa = grupData.Groups.NewGroupsRow();
            grupa.GroupName = Naziv;
            grupa.Description = Opis;
            grupData.Groups.AddGroupsRow(grupa);
            if (UBazu)
                _adapteri.GrupeAdapter.Update(grupData.Groups);
            return grupa.GroupID;
        }
        public void UpdateGrupa(int GrupaID, string Naziv, string Opis, bool UBazu)
        {
            // If the group is not loaded, FindByGroupID returns null and the assignment below
            // throws before the try block is reached.
            var grupa = _korisniciDataSet.Groups.FindByGroupID(GrupaID);
            grupa.GroupName = Naziv;
            grupa.Description = Opis;
            try
            {
                // Updating the whole Groups table sends every pending change in it, not just this
                // group.
                if (UBazu)
                    _adapteri.GrupeAdapter.Update(_korisniciDataSet.Groups);
            }
            catch (Exception e)
            {
                Logger.Info(string.Format("Update grupe sa ID-jem: {0} nije uspio", GrupaID));
                Logger.Info(e);

                throw new Exception(string.Format("Update grupe sa ID-jem: {0} nije uspio", GrupaID), e);
            }
        }
        public void UpdateGrupa(KorisniciData.GroupsRow grupa)
        {
            try
            {
                // Saves every pending change in the shared Groups table; failures are logged and
                // rethrown.
                _adapteri.GrupeAdapter.Update(_korisniciDataSet.Groups);
            }
            catch (Exception e)
            {
                Logger.Info(e.ToString());
                throw e;
            }
        }
        public void DeleteGrupa(KorisniciData.GroupsRow grupa)
        {
            // ID and name are read before Delete because a deleted row's current values can no
            // longer be read, and both are needed for the error messages.
            int id = grupa.GroupID;
            string ime = grupa.GroupName;
            try
            {
                grupa.Delete();
                // Passing only this row makes the adapter send just its DELETE.
                _adapteri.GrupeAdapter.Update(grupa);
            }
            catch (Exception e)
            {
                Logger.Info(string.Format("Brisanje grupe {0} sa ID-jem {1} nije uspilo.", ime, id));
                Logger.Info(e.ToString());
                throw new Exception(string.Format("Brisanje grupe {0} sa ID-jem {1} nije uspilo.", ime, id), e);
            }
        }
        public void DeleteKorisnik(KorisniciData.UsersRow korisnik)
        {
            int id = korisnik.UserID;
            string login = korisnik.Ime;
            
            try
            {
                // Works on whatever dataset owns the row, which need not be _korisniciDataSet.
                KorisniciData data = (KorisniciData)korisnik.Table.DataSet;
                //ručno 'deleting' i deleting related rows
                var listaAtributa = (KorisniciData.UserAttribRow[])data.UserAttrib.Select(string.Format("IDUser={0}",id));
                var listaKljuceva = (KorisniciData.UserKeyRingRow[])data.UserKeyRing.Select(string.Format("UserID={0}", id));
                var listaDane = (KorisniciData.DenyKeyRingRow[])data.DenyKeyRing.Select(string.Format("UserID={0}", id));
                var listaGrupa = (KorisniciData.UserGroupsRow[])data.UserGroups.Select(string.Format("UserID={0}", id));
                // The related row arrays are collected before the user row is deleted. They are
                // saved before the user row, so the link tables are written ahead of Users. Update
                // acts only on rows whose state has changed.
                korisnik.Delete();
                _adapteri.UserAtributiAdapter.Update(listaAtributa);
                _adapteri.UserKeyRingAdapter.Update(listaKljuceva);
                _adapteri.DenyKeyRingAdapter.Update(listaDane);
                _adapteri.UserGroupsAdatper.Update(listaGrupa);
                _adapteri.UserAdapter.Update(korisnik);
            }
            catch (Exception e)
            {
                Logger.Info(string.Format("Brisanje korisnika {0} sa ID-jem: {1} nije uspilo", login, id));
                Logger.Info(e);

                throw new Exception(string.Format("Brisanje korisnika {0} sa ID-jem: {1} nije uspilo", login, id), e);
            }
        }
        public void GetGrupaByID(int GrupaID)
        {
            // Adds or refreshes one group by ID. Because ClearBeforeFill is set, the Groups table
            // ends up holding only that group.
            _adapteri.GrupeAdapter.FillByID(_korisniciDataSet.Groups, GrupaID);
        }
        public void GetGrupe()
        {
            // Loads what group editing needs: all groups, keys, group-key links, users, companies,
            // user-group links, entities and report types. Attributes and the keyrings are left
            // empty.
            _korisniciDataSet.Clear();
            _korisniciDataSet.AcceptChanges();
            _adapteri.EntitetiAdapter.Fill(_korisniciDataSet.Entiteti);
            _adapteri.KeyAdapter.Fill(_korisniciDataSet.UserKeys);
            _adapteri.GrupeAdapter.Fill(_korisniciDataSet.Groups);
            _adapteri.GrupeKeysAdapter.Fill(_korisniciDataSet.GroupKey);
            _adapteri.UserAdapter.Fill(_korisniciDataSet.Users);
            _adapteri.CompanyAdapter.Fill(_korisniciDataSet.Company);
            _adapteri.UserGroupsAdatper.Fill(_korisniciDataSet.UserGroups);
            _adapteri.VrsteIzvjestaja.Fill(_korisniciDataSet.VrsteIzvjestaji);
        }
        public void GetKorisnikPrava(int KorisnikID)
        {
            // Loads the lookup tables in full but only one user's rows in Users, DenyKeyRing,
            // UserKeyRing and UserGroups, for editing that user's rights.
            _korisniciDataSet.Clear();
            _korisniciDataSet.AcceptChanges();
            _adapteri.KeyAdapter.Fill(_korisniciDataSet.UserKeys);
            _adapteri.UserAdapter.FillByUserID(_korisniciDataSet.Users, KorisnikID);
            _adapteri.GrupeAdapter.Fill(_korisniciDataSet.Groups);
            _adapteri.EntitetiAdapter.Fill(_korisniciDataSet.Entiteti);
            _adapteri.CompanyAdapter.Fill(_korisniciDataSet.Company);
            _adapteri.GrupeKeysAdapter.Fill(_korisniciDataSet.GroupKey);
            _adapteri.DenyKeyRingAdapter.FillByUserID(_korisniciDataSet.DenyKeyRing, KorisnikID);
            _adapteri.UserKeyRingAdapter.FillByUserID(_korisniciDataSet.UserKeyRing, KorisnikID);
            _adapteri.UserGroupsAdatper.FillByUserID(_korisniciDataSet.UserGroups, KorisnikID);
            _adapteri.VrsteIzvjestaja.Fill(_korisniciDataSet.VrsteIzvjestaji);
        }
        public DataTable GetUserKeys(int userid)
        {
            // Returns a new table of CompanyID and KeyName built directly from SQL. It does not
            // touch the shared dataset.
            DataTable userKeys = new DataTable();
            userKeys.Columns.Add("CompanyID", typeof(int));
            userKeys.Columns.Add("KeyName", typeof(string));

            SqlCommand command = null;
            SqlDataReader reader = null;
            
            try
            {
                command = _connection.CreateCommand();
                command.Parameters.AddWithValue("@UserID", userid);

                // Opens the connection if needed and leaves it open afterwards.
                if (_connection.State != ConnectionState.Open)
                    _connection.Open();

                // The first branch gives keys granted directly on the user's keyring. The second
                // gives keys inherited through the user's groups, with a NULL group company
                // reported as -1. Each branch drops keys the user has in the deny keyring for the
                // same company, and UNION removes duplicate pairs. Example: key X held directly
                // for company 3 and through a group with no company yields (3, X) and (-1, X). A
                // NULL UGR.CompanyID never equals DE.CompanyID, so such a deny row does not remove
                // it.
                command.CommandText = @" SELECT KERIG.CompanyID, KE.KeyName FROM user_KEYS KE 
                                       JOIN user_KEYRING KERIG ON KE.KeyID = KERIG.KeyID 
                                       WHERE KERIG.UserID = @UserID 
                                        AND NOT EXISTS(SELECT DE.KeyID FROM user_DENY_KEYRING DE WHERE DE.KeyID = KE.KeyID 
                                            AND DE.UserID = @UserID AND DE.CompanyID = KERIG.COmpanyID) 
                                        GROUP BY KERIG.CompanyID, KE.KeyName 
                                        UNION 
                                        SELECT ISNULL(UGR.CompanyID,-1), KE.KeyName FROM user_KEYS KE 
                                       JOIN user_GROUP_KEYS GKEY ON KE.KeyID = GKEY.KeyID 
                                       JOIN user_USER_GROUPS UGR ON GKEY.GroupID = UGR.GroupID 
                                       WHERE UGR.UserID = @UserID 
                                        AND NOT EXISTS(SELECT DE.KeyID FROM user_DENY_KEYRING DE WHERE DE.KeyID = KE.KeyID 
                                            AND DE.UserID = @UserID AND DE.CompanyID = UGR.CompanyID)
                                        GROUP BY UGR.CompanyID, KE.KeyName
                ";

                reader = command.ExecuteReader();

                while (reader.Read())
                {
                    userKeys.Rows.Add(reader.GetInt32(0), reader.GetString(1));
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
            finally
            {
                // Reader and command are released whether the query succeeded or threw; errors are
                // logged and rethrown unchanged.
                if (reader != null)
                    reader.Close();
                if (command != null)
                    command.Dispose();
            }

            return userKeys;
        }
        public void GetKorisnikDataOsnovno(int KorisnikID)
        {
            // Loads one user with that user's attributes and group links, plus all attributes,
            // groups and companies. Keys and keyrings are left empty.
            _korisniciDataSet.Clear();
            _korisniciDataSet.AcceptChanges();
            _adapteri.AtributiAdapter.Fill(_korisniciDataSet.Attributes);
            _adapteri.UserAdapter.FillByUserID(_korisniciDataSet.Users, KorisnikID);
            _adapteri.UserAtributiAdapter.FillByUserID(_korisniciDataSet.UserAttrib, KorisnikID);
            _adapteri.GrupeAdapter.Fill(_korisniciDataSet.Groups);
            _adapteri.CompanyAdapter.Fill(_korisniciDataSet.Company);
            _adapteri.UserGroupsAdatper.FillByUserID(_korisniciDataSet.UserGroups, KorisnikID);
        }
        /// <summary> 
        /// fja koja dohvaća kartice i osnovne podatke o korisniku
        /// istovremeno poziva i potrebne adaptere za dohvat grupa i aktivnosti
        /// </summary>
        /// <param name="Login">login korisnika</param>
        public void GetKorisnikDataByLogin(string Login)
        {
            // Unlike the other Get methods, AcceptChanges is not called here.
            _korisniciDataSet.Clear();
            try
            {
                _adapteri.UserAdapter.FillUserByLogin(_korisniciDataSet.Users, Login);
                // Further tables load only when the login matched. If several rows match, only the
                // first user's groups and attributes are loaded.
                if (_korisniciDataSet.Users.Count > 0)
                {
                    _adapteri.AtributiAdapter.Fill(_korisniciDataSet.Attributes);
                    _adapteri.GrupeAdapter.Fill(_korisniciDataSet.Groups);
                    _adapteri.CompanyAdapter.Fill(_korisniciDataSet.Company);
                    _adapteri.UserGroupsAdatper.FillByUserID(_korisniciDataSet.UserGroups, _korisniciDataSet.Users[0].UserID);
                    _adapteri.UserAtributiAdapter.FillByUserID(_korisniciDataSet.UserAttrib, _korisniciDataSet.Users[0].UserID);
                }
            }
            catch (System.Data.ConstraintException)
            {
                // A ConstraintException raised while filling does not reach the caller. The loops
                // walk the UserAttrib rows and columns that are in error. Any other exception is
                // logged and rethrown.
                foreach (DataRow r in _korisniciDataSet.UserAttrib.GetErrors())
                {
                    foreach (DataColumn c in r.GetColumnsInError())
                    {
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
        }
        public void GetKorisniciData()
        {
            // Loads every table for the whole user base. UserGroups is filled twice, and because
            // ClearBeforeFill is set, the second fill replaces the first.
            _korisniciDataSet.Clear();
            _korisniciDataSet.AcceptChanges();
            _adapteri.KeyAdapter.Fill(_korisniciDataSet.UserKeys);
            _adapteri.UserAdapter.Fill(_korisniciDataSet.Users);
            _adapteri.GrupeAdapter.Fill(_korisniciDataSet.Groups);
            _adapteri.CompanyAdapter.Fill(_korisniciDataSet.Company);
            _adapteri.GrupeKeysAdapter.Fill(_korisniciDataSet.GroupKey);
            _adapteri.DenyKeyRingAdapter.Fill(_korisniciDataSet.DenyKeyRing);
            _adapteri.UserKeyRingAdapter.Fill(_korisniciDataSet.UserKeyRing);            
            _adapteri.UserGroupsAdatper.Fill(_korisniciDataSet.UserGroups);
            _adapteri.AtributiAdapter.Fill(_korisniciDataSet.Attributes);
            _adapteri.UserAtributiAdapter.Fill(_korisniciDataSet.UserAttrib);
            _adapteri.UserGroupsAdatper.Fill(_korisniciDataSet.UserGroups);
            _adapteri.VrsteIzvjestaja.Fill(_korisniciDataSet.VrsteIzvjestaji);
            _adapteri.EntitetiAdapter.Fill(_korisniciDataSet.Entiteti);
        }
        /// <summary>
        /// Odgovornost za punjenje novog reda leži na klijentu ove metode
        /// </summary>
        public int? NapraviNovogKorisnika()
        {
            // Adds a placeholder user to the shared dataset only; the caller fills the remaining
            // fields and saves later.
            var korisnik = _korisniciDataSet.Users.NewUsersRow();
            korisnik.Ime = "Novi korisnik...";
            _korisniciDataSet.Users.AddUsersRow(korisnik);
            return korisnik.UserID;
        }
        /// <summary>
        /// Je pomoćna fja iznad... radi Insert-a sa već spremljenim podacima
        /// </summary>
        /// <param name="ParametriKorisnika">Params parametri klase redom kao i kolone ostalih
        /// atributa u tabeli Users</param>
        /// <returns>Vraća ID koji je sustav upravo kreirao</returns>
        public int? NapraviNovogKorisnika(params object[] ParametriKorisnika)
        {
            // Builds the row in a fresh dataset and always inserts it, unlike the group version
            // which has a UBazu switch. Position sets the column: 0 Login, 1 Ime, 2 Password, 3
            // Credits, 4 Cookie, 5 PrimaryGroupID, and so on up to 12 Email. Null entries are
            // skipped and positions past 12 are ignored. Example: ("ana", null, "pw") sets only
            // Login and Password. A boxed value of the wrong type at 3, 4 or 5 throws on the cast.
            KorisniciData kdata = new KorisniciData();
            KorisniciData.UsersRow korisnik = kdata.Users.NewUsersRow();
            for (int i = 0; i < ParametriKorisnika.Length; i++)
            {
                //Login == 0
                if (i == 0 && ParametriKorisnika[i] != null)
                    korisnik.Login = ParametriKorisnika[i] as string;
                //Ime == 1
                if (i == 1 && ParametriKorisnika[i] != null)
                    korisnik.Ime = ParametriKorisnika[i] as string;
                //Password == 2
                if (i == 2 && ParametriKorisnika[i] != null)
                    korisnik.Password = ParametriKorisnika[i] as string;
                //Credits == 3
                if (i == 3 && ParametriKorisnika[i] != null)
                    korisnik.Credits = (int)ParametriKorisnika[i];
                //Cookie == 4
                if (i == 4 && ParametriKorisnika[i] != null)
                    korisnik.Cookie = (bool)ParametriKorisnika[i];
                //GroupID == 5
                if (i == 5 && ParametriKorisnika[i] != null)
                    korisnik.PrimaryGroupID = (int)ParametriKorisnika[i];
                //Titula == 6
                if (i == 6 && ParametriKorisnika[i] != null)
                    korisnik.Titula = ParametriKorisnika[i] as string;
                //Ulica == 7
                if (i == 7 && ParametriKorisnika[i] != null)
                    korisnik.UlicaBroj = ParametriKorisnika[i] as string;
                //PPMjesto == 8
                if (i == 8 && ParametriKorisnika[i] != null)
                    korisnik.PPMjesto = ParametriKorisnika[i] as string;
                //Drzava == 9
                if (i == 9 && ParametriKorisnika[i] != null)
                    korisnik.Drzava = ParametriKorisnika[i] as string;
                //Telefon == 10
                if (i == 10 && ParametriKorisnika[i] != null)
                    korisnik.Telefon = ParametriKorisnika[i] as string;
                //Mobi == 11
                if (i == 11 && ParametriKorisnika[i] != null)
                    korisnik.Mobitel = ParametriKorisnika[i] as string;
                //Email == 12
                if (i == 12 && ParametriKorisnika[i] != null)
                    korisnik.Email = ParametriKorisnika[i] as string;
            }
            kdata.Users.AddUsersRow(korisnik);
            _adapteri.UserAdapter.Update(kdata.Users);
            // Read after Update, so the value comes from the row as the insert left it.
            return korisnik.UserID;
        }
        /// <summary>
        /// Pomoćna fja iznad... koja piše u dataset, a u bazu ako je UBazu
        /// </summary>
        /// <param name="ParametriKorisnika">Params od parametara klase redom kao i kolone u tabeli Users</param>
        public void UpdateKorisnika(bool UBazu, params object[] ParametriKorisnika)
        {
            // Position 0 is the UserID, so every column sits one place later than in
            // NapraviNovogKorisnika: 1 Login through 13 Email. The user must already be loaded in
            // the shared dataset, or the lookup gives null and the first assignment throws.
            KorisniciData.UsersRow korisnikRow = _korisniciDataSet.Users.FindByUserID((int)ParametriKorisnika[0]);
            for (int i = 1; i <= ParametriKorisnika.Length - 1; i++) //prvi param je UserID po dizajnu
            {
                // A null entry sets the column to DBNull, while positions beyond the array length
                // leave columns unchanged. Example: (true, 7, "ana", null) sets Login to "ana",
                // sets Ime to null, keeps the rest and then saves user 7.
                if (i == 1)//Login
                    if (ParametriKorisnika[i] != null)
                        korisnikRow.Login = ParametriKorisnika[i] as string;
                    else if (ParametriKorisnika[i] == null)
                        korisnikRow.SetLoginNull();
                if (i == 2)//Ime
                    if (ParametriKorisnika[i] != null)
                        korisnikRow.Ime = ParametriKorisnika[i] as string;
                    else if (ParametriKorisnika[i] == null)
                        korisnikRow.SetImeNull();
                if (i == 3)//Password
                    if (ParametriKorisnika[i] != null)
                        korisnikRow.Password = ParametriKorisnika[i] as string;
                    else if (ParametriKorisnika[i] == null)
                        korisnikRow.SetPasswordNull();
                if (i == 4)//Credits
                    if (ParametriKorisnika[i] != null)
                        korisnikRow.Credits = (int)ParametriKorisnika[i];
                    else if (ParametriKorisnika[i] == null)
                        korisnikRow.SetCreditsNull();
                if (i == 5)//Cookie
                    if (ParametriKorisnika[i] != null)
                        korisnikRow.Cookie = (bool)ParametriKorisnika[i];
                    else if (ParametriKorisnika[i] == null)
                        korisnikRow.SetCookieNull();
                if (i == 6)//GroupID
                    if (ParametriKorisnika[i] != null)
                        korisnikRow.PrimaryGroupID = (int)ParametriKorisnika[i];
                    else if (ParametriKorisnika[i] == null)
                        korisnikRow.SetPrimaryGroupIDNull();
                if (i == 7)//Titula
                    if (ParametriKorisnika[i] != null)
                        korisnikRow.Titula = ParametriKorisnika[i] as string;
                    else if (ParametriKorisnika[i] == null)
                        korisnikRow.SetTitulaNull();
                if (i == 8)//Ulica
                    if (ParametriKorisnika[i] != null)
                        korisnikRow.UlicaBroj = ParametriKorisnika[i] as string;
                    else if (ParametriKorisnika[i] == null)
                        korisnikRow.SetUlicaBrojNull();
                if (i == 9)//PPMjsto
                    if (ParametriKorisnika[i] != null)
                        korisnikRow.PPMjesto = ParametriKorisnika[i] as string;
                    else if (ParametriKorisnika[i] == null)
                        korisnikRow.SetPPMjestoNull();
                if (i == 10)//Drzava
                    if (ParametriKorisnika[i] != null)
                        korisnikRow.Drzava = ParametriKorisnika[i] as string;
                    else if (ParametriKorisnika[i] == null)
                        korisnikRow.SetDrzavaNull();
                if (i == 11)//Telefon
                    if (ParametriKorisnika[i] != null)
                        korisnikRow.Telefon = ParametriKorisnika[i] as string;
                    else if (ParametriKorisnika[i] == null)
                        korisnikRow.SetTelefonNull();
                if (i == 12)//Mobi
                    if (ParametriKorisnika[i] != null)
                        korisnikRow.Mobitel = ParametriKorisnika[i] as string;
                    else if (ParametriKorisnika[i] == null)
                        korisnikRow.SetMobitelNull();
                if (i == 13)//Email
                    if (ParametriKorisnika[i] != null)
                        korisnikRow.Email = ParametriKorisnika[i] as string;
                    else if (ParametriKorisnika[i] == null)
                        korisnikRow.SetEmailNull();
            }
            try
            {
                // The database is written only when UBazu is true; otherwise the change stays
                // pending in the dataset.
                if (UBazu)
                    _adapteri.UserAdapter.Update(korisnikRow);
            }
            catch (Exception e)
            {
                Logger.Info("Update korisnika sa ID-jem: " + korisnikRow.UserID.ToString() + " nije uspio");
                Logger.Info(e);

                throw new Exception("Update korisnika sa ID-jem: " + korisnikRow.UserID.ToString() + " nije uspio", e);
            }
        }
        public bool UpdateKorisnika(KorisniciData.UsersRow korisnik)
        {
            bool uspjeh = false;
            try
            {
                // Returns true only if the user row itself produced at least one affected row. An
                // unchanged user row gives false even though the user's attribute rows are still
                // saved on the next line.
                uspjeh = (_adapteri.UserAdapter.Update(korisnik) > 0);
                _adapteri.UserAtributiAdapter.Update(korisnik.GetUserAttribRows());
            }
            catch (Exception e)
            {
                Logger.Info("Update korisnika sa ID-jem: " + korisnik.UserID.ToString() + " nije uspio");
                throw new Exception("Update korisnika sa ID-jem: " + korisnik.UserID.ToString() + " nije uspio", e);
            }
            return uspjeh;
        }
        public void UpdateLastLogin(int userId)
        {
            // Runs the stored procedure directly on the shared connection, outside any transaction
            // and without touching the dataset. The connection must already be open.
            SqlCommand command = new SqlCommand("dbo.user_UpdateLastLogin", _connection);
            command.CommandType = CommandType.StoredProcedure;

            SqlParameter param = new SqlParameter
            {
                ParameterName = "UserId",
                SqlDbType = SqlDbType.Int,
                SqlValue = userId
            };
            command.Parameters.Add(param);

            command.ExecuteNonQuery();

            
        }
    }
}
