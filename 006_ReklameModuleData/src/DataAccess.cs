/*
 * Loads rows into a caller-supplied Terminski typed dataset through one shared TableAdapters
 * bundle, creates unsaved rows with default values, and writes changes back to SQL Server. Most
 * loaders fill reference tables such as Company, User, Kategorija and the Cjenik tables before the
 * rows that point at them, filtered by the active company or an ID. The save methods
 * (UpdateTerminski, UpdatePlanEmitiranja, UpdateKategorije, UpdateSpotovi) first copy the dataset.
 * They then set a new transaction on the adapters and push added, then modified, then deleted rows
 * table by table. On failure they roll back and merge the copy back. Deadlock and concurrency
 * failures are recognised from the exception text and answered with message boxes, retries or a
 * quiet return. New contracts and reports get a previewed document name from CreateSifraDokumenta,
 * and the counting variant runs only when they are saved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BelveTro.Common;
using BelveTro.Common.Company;
using BelveTro.Common.Defaults;
using NLog;
using ReklameModule.Data.TerminskiDataSetTableAdapters;
using ReklameModule.Reports;

namespace ReklameModule.Data
{
    /// <summary>
    /// Most methods take the Terminski dataset they fill or save; the rest act on the database by
    /// ID, build a throwaway dataset of their own, or fill a DokaznicaReport. The active company
    /// and current user come from the shared context, so results depend on who is logged in.
    /// </summary>
    public class DataAccess : SqlAccessBase
    {
        /// <summary>
        /// One adapter bundle per instance, built on the constructor's connection and shared by
        /// every method. Its Transaction property is assigned at the start of each transactional
        /// save and is not reset anywhere in this class after commit or rollback. Per-adapter
        /// settings such as ClearBeforeFill, once changed by one method, also stay changed for the
        /// others.
        /// </summary>
        private TableAdapters _adapters;
        
        /// <summary>
        /// Returned by GetPlanEmitiranjaStatus, which hands back only Postoji together with the
        /// found ID, or NePostoji together with a null ID.
        /// </summary>
        public enum PlanEmitiranjaStatus { Postoji, NePostoji, NemaSpotova}
        /// <summary>
        /// Chooses which stored routine CreateSifraDokumenta calls. Increment and DontIncrement
        /// both return a document name through a ref string. Restore takes a number in ZadnjiBroj
        /// and returns an empty string.
        /// </summary>
        public enum SifraDokumentaState { Increment, DontIncrement, Restore}
        /// <summary>
        /// Class-wide NLog logger. It records the IsParent results, the table order computed during
        /// a save, failed plan saves and loads, and the per-step timings of
        /// GetPlanEmitiranjaDisplayOnly.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        #region Initialization and TableAdapters

        /// <summary>
        /// The same connection goes to the base class and to the adapter bundle. The raw SqlCommand
        /// calls further down use either _connection or the shared context connection.
        /// </summary>
        public DataAccess(SqlConnection Database) : base(Database)
        {
            _adapters = new TableAdapters(Database);
        }

        // okinuti spot i postaviti ga za update eventualnih promjena, rezerviranje spota
        public void GetSpotByID(Terminski Data, int SpotID)
        {
            // Reference tables are filled first, then the spot and its own rows. Users, Artikli,
            // SpotArtikl, Cjenik and CijenaProdukcije are also filtered by the current user or the
            // active company, not only by SpotID.
            _adapters.Companies.Fill(Data.Company);
            _adapters.Kategorije.Fill(Data.Kategorija);
            _adapters.Users.FillBySpotID(Data.User, SpotID, BelveTro.Context.User.UserID);
            _adapters.Partneri.FillBySpotID(Data.Partner, SpotID);
            _adapters.KategorijaArtikla.Fill(Data.KategorijeArtikla);
            _adapters.Artikli.FillByCompanyIDActive(Data.Artikli, SpotID, BelveTro.ActiveCompany.CompanyID);
            _adapters.Spotovi.FillByID(Data.Spot, SpotID);
            _adapters.SpotArtikl.FillBySpotID(Data.SpotArtikl, SpotID, BelveTro.ActiveCompany.CompanyID);
            _adapters.Cjenik.FillByCompanyID(Data.Cjenik, BelveTro.ActiveCompany.CompanyID);
            _adapters.CijenaProdukcije.FillByActiveCjenik(Data.CijenaProdukcije, BelveTro.ActiveCompany.CompanyID);
            _adapters.KategorijeSpotova.FillBySpotID(Data.KategorijaSpota, SpotID);
            _adapters.Citanci.FillBySpotID(Data.Citanci, SpotID);
            _adapters.SpotLog.FillBySpotID(Data.SpotLog, SpotID);
            bool isUsed = false;
            // TerminskiUgovor and StavkaTerminskog are not filled in this method, so isUsed
            // reflects only rows the caller had already loaded into Data. It becomes true when row
            // [0] is a saved contract (ID above zero) and a current StavkaTerminskog row matches
            // the filter, e.g. "SpotID=42" for spot 42.
            if (Data.TerminskiUgovor.Count > 0 && Data.TerminskiUgovor[0].TerminskiUgovorID > 0)
            {
                isUsed = (Data.StavkaTerminskog.Select("SpotID=" + SpotID, "", DataViewRowState.CurrentRows)).Length > 0;
            }
            try
            {
                // ZauzeceCitanci is loaded only for a spot that the loaded contract does not use.
                // The first filter argument is passed as null.
                if (!isUsed)
                {
                    _adapters.ZauzeceCitanci.FillBySpotID(Data.ZauzeceCitanci, null, SpotID);
                }
            }
            catch (Exception ex)
            {
                // A failed ZauzeceCitanci fill is not rethrown. PrintAllErrs is called on the
                // dataset and the method returns with every table filled before it.
                Data.PrintAllErrs();
            }
        }

        /// <summary>
        /// Looks at each spot returned by FillZaArhiviranje. It deletes or moves the spot's file,
        /// or pushes its expiry date forward, then saves all spot rows at once through
        /// UpdateTerminski. Returns false right away when master_archivePath is empty.
        /// </summary>
        public bool ArhivirajSpotove()
        {
            // ako nemamo putanju za arhivu onda odustani
            string archiveBasePath = BelveTro.ActiveCompany.Parameters.GetValue("master_archivePath", typeof(string)).ToString();
            if (archiveBasePath == "")
            {
                return false;
            }
            // A fresh Terminski is used, so the work does not depend on any dataset the caller
            // holds. Users, Partneri, Companies and the Artikli tables are filled before Spot.
            Terminski terminski = new Terminski();
            bool error = false;
            string archivePath = "";

            _adapters.Users.Fill(terminski.User);
            _adapters.Partneri.Fill(terminski.Partner);
            _adapters.Companies.Fill(terminski.Company);
            _adapters.KategorijaArtikla.Fill(terminski.KategorijeArtikla);
            _adapters.Artikli.Fill(terminski.Artikli);
            _adapters.Spotovi.FillZaArhiviranje(terminski.Spot);

            // With master_arhivaPoMjesecima set, files go into a subfolder named after the current
            // month in yyyy-MM form under the base path. Each month therefore gets its own folder.
            if ((bool)BelveTro.ActiveCompany.Parameters.GetValue("master_arhivaPoMjesecima", typeof(bool)))
            {
                archiveBasePath = archiveBasePath + "\\" + DateTime.Now.ToString("yyyy-MM");
            }
            // Directory.CreateDirectory also creates any missing parent folders, so a new month
            // folder under a missing base is created in one step.
            if (!Directory.Exists(archiveBasePath))
            {
                Directory.CreateDirectory(archiveBasePath);
            }
            // provjeri da li se spot jos emitira
            // ako se jos emitira, onda se produzi mu datum istjecanja za 30 dana
            // ako se ne emitira onda se arhivira ako je autoDelete false, ili izbrise ako je autoDelete true
            foreach (var spotRow in terminski.Spot)
            {
                // The count looks at the spot's sub-items whatever its AutoArchive setting, so a
                // spot still on air is extended and not deleted or archived.
                var sqlCommand = new SqlCommand();
                // The count runs once per spot on the shared context connection, outside any
                // transaction. DatumIstjecanja and SpotID are passed as parameters, not pasted
                // into the SQL text.
                sqlCommand.Connection = BelveTro.Context.Connection;
                var SEL = " SELECT COUNT(DISTINCT pod.PodstavkaID) FROM comm_SPOTOVI SP " +
                         " JOIN comm_STAVKA_TERMINSKOG ST on sp.SpotID = st.SpotID " +
                         " JOIN comm_PODSTAVKE POD on ST.StavkaTerminskogID = POD.StavkaTerminskogID " +
                         " WHERE pod.Datum >= @Datum and SP.SpotID = @SpotID ";
                sqlCommand.CommandText = SEL;
                sqlCommand.Parameters.AddWithValue("@Datum", spotRow.DatumIstjecanja);
                sqlCommand.Parameters.AddWithValue("@SpotID", spotRow.SpotID);
                // A count of zero means no Podstavka row of this spot is dated on or after its
                // DatumIstjecanja.
                if (Convert.ToInt32(sqlCommand.ExecuteScalar()) == 0)
                {
                    // AutoDelete takes precedence over AutoArchive. The file is removed and
                    // PathName set to null, but Arhiva is not set in this branch. A spot with
                    // AutoDelete set but no path falls through to the AutoArchive check.
                    if (spotRow.AutoDelete && (!spotRow.IsPathNameNull()))
                    {
                        File.Delete(spotRow.PathName);
                        spotRow.SetPathNameNull();
                    }
                    else if (spotRow.AutoArchive)
                    {
                        // Only a file that still exists is moved. Without one, the row is still
                        // flagged Arhiva below.
                        if (!(spotRow.IsPathNameNull()) && File.Exists(spotRow.PathName))
                        {
                            FileInfo fi = new FileInfo(spotRow.PathName);
                            archivePath = archiveBasePath + "\\" + fi.Name;
                            // A name clash gets a counter inserted before the last dot, always
                            // starting from the original name. If spot.wav is taken, spot_1.wav is
                            // tried, then spot_2.wav, until a free name is found.
                            int count = 1;
                            while (File.Exists(archivePath))
                            {
                                archivePath = archiveBasePath + "\\" +
                                             fi.Name.Insert(fi.Name.LastIndexOf("."), "_" + count);
                                count++;
                            }
                            try
                            {
                                // If the move throws, the exception is dropped and PathName keeps
                                // the old location. Arhiva is still set to true just after.
                                fi.MoveTo(archivePath);
                                spotRow.PathName = archivePath;
                            }
                            catch (Exception e)
                            {
                            }
                        }
                        spotRow.Arhiva = true;
                        // Each spot handled in the AutoArchive branch is followed by a 100 ms
                        // pause, whether or not a file was moved.
                        System.Threading.Thread.Sleep(100);
                    }
                }
                else
                {
                    // The new date counts from today, not from the old DatumIstjecanja: a spot
                    // that expired last week gets today plus 30 days.
                    spotRow.DatumIstjecanja = DateTime.Today.AddDays(30);
                }
            }
            // Nothing is written when FillZaArhiviranje returned no spots. Otherwise
            // UpdateTerminski saves the whole temporary dataset in one transaction, including
            // deletes and moves already done on disk.
            if (terminski.Spot.Count > 0)
                UpdateTerminski(terminski);
            return error;
        }

        /// <summary>
        /// Prepares a new, unsaved spot in the caller's dataset. It gets default flags, the title
        /// from Defaults, optional agency and client partners, and one SpotArtikl row. Nothing is
        /// written to the database here.
        /// </summary>
        public void CreateSpot(Terminski terminski, DefaultContainer Defaults)
        {
            _adapters.KategorijaArtikla.Fill(terminski.KategorijeArtikla);
            _adapters.Artikli.FillByCompanyIDActive(terminski.Artikli, null,
                BelveTro.ActiveCompany.CompanyID);
            _adapters.Users.FillBySpotID(terminski.User, null, BelveTro.Context.User.UserID);
            _adapters.Companies.Fill(terminski.Company);

            Terminski.SpotRow newSpot = terminski.Spot.NewSpotRow();
            if (Defaults.TextValue != "")
                newSpot.SpotTitle = Defaults.TextValue;
            else
                newSpot.SpotTitle = "Novi spot";

            newSpot.AutoDelete = false;
            newSpot.AutoArchive = false;
            newSpot.Arhiva = false;
            newSpot.SpotDuration = 0;
            newSpot.PosebnoPozicioniranje = false;
            newSpot.Cobranding = false;
            newSpot.Status = 99;
            newSpot.CompanyID = ActiveCompany.CompanyID;
            if (Defaults != null)
            {
                // Each default is looked up by name twice. When it is present, its ObjectID is
                // stored and GetPartnerByID loads that partner with its Kontakti, PartnerUgovor
                // and KategorijePartneri rows into the same dataset.
                if ((LookupDefault)Defaults.Default("AgencijaID") != null)
                {
                    newSpot.AgencyID = ((LookupDefault)Defaults.Default("AgencijaID")).ObjectID;
                    GetPartnerByID(terminski, newSpot.AgencyID);
                }
                if ((LookupDefault)Defaults.Default("KlijentID") != null)
                {
                    newSpot.ClientID = ((LookupDefault)Defaults.Default("KlijentID")).ObjectID;
                    GetPartnerByID(terminski, newSpot.ClientID);
                }
            }
            terminski.Spot.AddSpotRow(newSpot);
            //create the row containing the artikl for newSpot
            Terminski.SpotArtiklRow newArticle = terminski.SpotArtikl.NewSpotArtiklRow();
            // The new spot is linked to the first row of Artikli, which was filled with the active
            // company's active articles above. An empty Artikli table makes this index throw.
            // newSpot.SpotID is the value the row carries after AddSpotRow, before any save.
            newArticle.ArtiklID = terminski.Artikli[0].ArtiklID;
            newArticle.SpotID = newSpot.SpotID;
            terminski.SpotArtikl.AddSpotArtiklRow(newArticle);
            // Kategorija is filled only after the spot and its SpotArtikl row are in the dataset.
            _adapters.Kategorije.Fill(terminski.Kategorija);
        }

        /// <summary>
        /// Deletes the spot in the database by ID, without going through the dataset. Any exception
        /// is caught and discarded, so the caller gets no sign of whether a row was removed.
        /// </summary>
        public void DeleteSpotByID(int ObjectID)
        {
            try
            {
                _adapters.Spotovi.Delete(ObjectID);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns a DataRow[] with all deleted DataRows from Table
        /// </summary>
        /// <param name="Table">Any DataTable</param>
        /// <returns>DataRow[] with all deleted DataRows from Table</returns>
        private DataRow[] DeletedRows(DataTable Table)
        {
            // Deleted rows keep only their original values. Passing them to an adapter's Update
            // makes it issue DELETE commands.
            return (Table.Select("", "", DataViewRowState.Deleted));
        }

        /// <summary>
        /// Returns a DataRow[] with all modified DataRows from Table
        /// </summary>
        /// <param name="Table">Any DataTable</param>
        /// <returns>DataRow[] with all modified DataRows from Table</returns>
        private DataRow[] ModifiedRows(DataTable Table)
        {
            // ModifiedCurrent leaves out added and deleted rows, so Update issues only UPDATE
            // commands for this array.
            return (Table.Select("", "", DataViewRowState.ModifiedCurrent));
        }

        /// <summary>
        /// Returns a DataRow[] with all added DataRows from Table
        /// </summary>
        /// <param name="Table">Any DataTable</param>
        /// <returns>DataRow[] with all added DataRows from Table</returns>
        private DataRow[] AddedRows(DataTable Table)
        {
            // Added rows make Update issue INSERT commands. After a successful Update the adapter
            // accepts those rows, so a later ModifiedRows call on the same table does not pick
            // them up again.
            return (Table.Select("", "", DataViewRowState.Added));
        }


        /// <summary>
        /// checks if t1 is relation parent (or relative parent) of t2
        /// </summary>
        private static bool IsParent(DataTable t1, DataTable t2)
        {
            // Breadth-first walk up the relation graph. q starts with t2's direct parent tables
            // and grows with their parents. checkedTables keeps a table from being queued twice,
            // so cyclic relations still end.
            DataRelationCollection pRelations = t2.ParentRelations;
            List<DataTable> q = new List<DataTable>();
            List<DataTable> checkedTables = new List<DataTable>();
            foreach (DataRelation relation in pRelations)
            {
                q.Add(relation.ParentTable);
            }
            while (q.Count > 0)
            {
                // The check looks at the whole queue, not just its head, so t1 is found as soon as
                // it is queued. With relations A→B→C, IsParent(A, C) queues B, adds A while
                // expanding B, and returns true on the next pass.
                if (q.Contains(t1))
                {
                    Logger.Info(t1.TableName + " IS parent of " + t2.TableName);
                    return true;
                }
                foreach (DataRelation relation in q[0].ParentRelations)
                {
                    if (!q.Contains(relation.ParentTable) && !checkedTables.Contains(relation.ParentTable))
                    {
                        q.Add(relation.ParentTable);
                    }
                }
                checkedTables.Add(q[0]);
                q.RemoveAt(0);
            }
            // Every call logs its result at Info level, one line per pair of tables checked.
            Logger.Info(t1.TableName + " IS NOT parent of " + t2.TableName);
            return false;

        }

        /// <summary>
        /// Converter handed to List.ConvertAll so the table order can be logged by table name.
        /// </summary>
        private string DataTableToString(DataTable t)
        {
            return t.TableName;
        }

        /// <summary>
        /// UpdateTerminski Database through dataset; 
        /// </summary>
        /// <param name="terminski">Dataset with table rows for insert in database</param>
        public void UpdateTerminski(Terminski terminski)
        {
            // The probe runs a trivial query on _connection. A failure costs only a 200 ms pause
            // and the save goes ahead anyway, so a broken connection shows up inside the save
            // itself.
            using (var cmd = new SqlCommand("SELECT 'conn check'"))
            {
                cmd.Connection = _connection;
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch
                {
                    System.Threading.Thread.Sleep(200);
                }
            }

            // Starts with retry set to true, which allows one more attempt for errors that are not
            // deadlocks, concurrency violations or the PodstavkeStavkaPlana conflict.
            UpdateTerminskiInterno(terminski, true);
        }

        /// <summary>
        /// Writes every changed table of the dataset in one SqlTransaction, in a fixed order. On
        /// failure it restores the dataset from a copy taken before anything was written. Depending
        /// on the error text, it then asks the user, shows a message and returns, retries once, or
        /// throws.
        /// </summary>
        private void UpdateTerminskiInterno(Terminski terminski, bool retry)
        {
            DateTime T1 = DateTime.Now;
            // The copy is needed because each adapter Update accepts the changes of the rows it
            // wrote. After a rollback those rows would otherwise look unchanged although the
            // database no longer has them.
            Terminski NoChange = terminski.Copy() as Terminski;
            // c is true when master_kombinirano is "0". It is passed to GetCijena for every
            // current Podstavka row before the writes.
            bool c = BelveTro.ActiveCompany.Parameters.GetValue("master_kombinirano", typeof(string)).ToString() == "0";
            SqlTransaction Transaction = _connection.BeginTransaction();
            Terminski u = null;

            try
            {
                // All adapters in the bundle take this transaction, so everything below commits or
                // rolls back together.
                _adapters.Transaction = Transaction;
                // Only a new contract or report (RowState Added) gets its final document name
                // here, using Increment. CreateUgovor and CreateReport only previewed a name with
                // DontIncrement. Only row [0] of each table is checked.
                if (terminski.TerminskiUgovor.Count > 0 && terminski.TerminskiUgovor[0].RowState == DataRowState.Added)
                {
                    Terminski.TerminskiUgovorRow t_ug = terminski.TerminskiUgovor[0];


                    t_ug.Naziv = CreateSifraDokumenta(terminski.TerminskiUgovor[0].CompanyID, "TERMUG", terminski.TerminskiUgovor[0].Datum.Year,
                    SifraDokumentaState.Increment, null);
                }

                if (terminski.Izvjestaji.Count > 0 && terminski.Izvjestaji[0].RowState == DataRowState.Added)
                {
                    Terminski.IzvjestajiRow t_ug = terminski.Izvjestaji[0];


                    t_ug.Naziv = CreateSifraDokumenta(terminski.Izvjestaji[0].CompanyID, "IZVJEST", terminski.Izvjestaji[0].Datum.Year, SifraDokumentaState.Increment,
                        null);
                }

                // This runs for each current contract row before any write, so the refreshed
                // status reaches the database in the same save.
                foreach (Terminski.TerminskiUgovorRow u_row in terminski.TerminskiUgovor.Select("", "", DataViewRowState.CurrentRows))
                {
                    u_row.UpdateStatusFakture(); //update the status depending on the last fakturaDatum from FAKTURE; (the u.Fakture isn't completly loaded in the terminski dataset)
                }

                // jel moze tablica (trenutna) biti parent na tablicu (u listi)?
                // ako da onda ju zamijeni sa njom
                List<DataTable> tableList = new List<DataTable>();
                foreach (DataTable t in terminski.Tables)
                {
                    tableList.Add(t);
                }
                // Pairwise pass over the table list. When the table at ptrTop is a parent of a
                // table at or after it, the two swap places, so the child moves to ptrTop and the
                // parent moves further back. With A parent of B, [A, B] becomes [B, A]. The
                // resulting order is logged, and the adapter calls below follow their own written
                // order.
                for (int ptrTop = 0; ptrTop < tableList.Count - 1; ptrTop++)
                {
                    for (int count = ptrTop; count < tableList.Count; count++)
                    {
                        if (IsParent(tableList[ptrTop], tableList[count]))
                        {
                            Logger.Info("swap " + ptrTop + " and " + count);
                            //swap
                            DataTable temp = tableList[ptrTop];
                            tableList[ptrTop] = tableList[count];
                            tableList[count] = temp;
                        }
                    }
                }
                Logger.Info(String.Join("\n", tableList.ConvertAll<string>(DataTableToString).ToArray()));
                #region CITANCI ZAUZECE
                // ZauzeceCitanci is emptied before the writes and is not handed to any adapter in
                // this method.
                terminski.ZauzeceCitanci.Clear();
                #endregion
                #region PODSTAVKA
                terminski.Podstavka.ClearPodstavke(terminski);
                terminski.Podstavka.ClearCitance(terminski);
                // Podstavka clean-up and price calculation happen before the first write, so the
                // recalculated prices are part of the rows saved below.
                CalculatePodstavkaCijena(terminski, c);
                #endregion
                #region FIRST DELETES DELETES

                // REALIZATORI deletions run before any insert. Every other table's deletions come
                // after the modifications.
                _adapters.Realizatori.Update(DeletedRows(terminski.REALIZATORI));

                #endregion


                #region INSERT FIRST
                // Inserts follow a fixed table order, and the deletes at the end run in nearly the
                // reverse order: Fakture is inserted before FaktureStavka and deleted after it.
                // Moving a table in either list can break a database reference constraint, such as
                // the PodstavkeStavkaPlana one handled in the catch block.
                _adapters.CjenovniRazredi.Update(terminski.CijenovniRazred.Select("", "",
                    DataViewRowState.Added));
                _adapters.Termini.Update(terminski.Termin.Select("", "", DataViewRowState.Added));
                _adapters.Cjenik.Update(terminski.Cjenik.Select("", "", DataViewRowState.Added));
                _adapters.Artikli.Update(terminski.Artikli.Select("", "", DataViewRowState.Added));
                _adapters.CjenikRazredi.Update(terminski.CjenikRazredi.Select("", "", DataViewRowState.Added));
                _adapters.CijenaArtikla.Update(terminski.CijenaArtikla.Select("", "", DataViewRowState.Added));
                _adapters.CijenaProdukcije.Update(terminski.CijenaProdukcije.Select("", "", DataViewRowState.Added));
                _adapters.Popusti.Update(terminski.Popusti.Select("", "", DataViewRowState.Added));
                _adapters.Kampanje.Update(terminski.Kampanja.Select("", "", DataViewRowState.Added));
                _adapters.Partneri.Update(terminski.Partner.Select("", "", DataViewRowState.Added));
                _adapters.PartnerUgovor.Update(terminski.PartnerUgovor.Select("", "", DataViewRowState.Added));
                _adapters.PartnerUgovorUplate.Update(terminski.PartneriUgovoriUplate.Select("", "", DataViewRowState.Added));
                _adapters.Kontakti.Update(terminski.Kontakti.Select("", "", DataViewRowState.Added));
                _adapters.Spotovi.Update(terminski.Spot.Select("", "", DataViewRowState.Added));
                _adapters.SpotLog.Update(terminski.SpotLog.Select("", "", DataViewRowState.Added));
                _adapters.SpotArtikl.Update(terminski.SpotArtikl.Select("", "", DataViewRowState.Added));
                _adapters.Kategorije.Update(terminski.Kategorija.Select("", "", DataViewRowState.Added));
                _adapters.KategorijeSpotova.Update(terminski.KategorijaSpota.Select("", "", DataViewRowState.Added));
                _adapters.KategorijePartneri.Update(terminski.KategorijePartneri.Select("", "", DataViewRowState.Added));
                _adapters.TerminskiUgovori.Update(terminski.TerminskiUgovor.Select("", "", DataViewRowState.Added));
                _adapters.Realizatori.Update(terminski.REALIZATORI.Select("", "", DataViewRowState.Added));
                _adapters.StavkeTerminskog.Update(terminski.StavkaTerminskog.Select("", "", DataViewRowState.Added));
                // Console timing, measured from the start of the method.
                System.Console.WriteLine("Update Terminski prefakture insert load time: " + ((decimal)(DateTime.Now - T1).TotalMilliseconds / 1000).ToString() + "s");
                //FAKTURE
                var tmp = AddedRows(terminski.Fakture);
                // The added Fakture rows are kept in tmp because Update accepts them. After this
                // call a new Select for Added rows would no longer find them, yet the loop below
                // still needs them.
                _adapters.Fakture.Update(tmp);
                _adapters.FaktureStavka.Update(terminski.FaktureStavka.Select("", "", DataViewRowState.Added));
                _adapters.FakturePodstavka.Update(terminski.FakturePodstavka.Select("", "", DataViewRowState.Added));
                _adapters.FaktureProdukcija.Update(terminski.FaktureProdukcija.Select("", "", DataViewRowState.Added));
                _adapters.FaktureNTR.Update(terminski.FaktureNTR.Select("", "", DataViewRowState.Added));
                _adapters.FakturePlaceno.Update(terminski.FakturePlaceno.Select("", "", DataViewRowState.Added));
                _adapters.FaktureRealizatori.Update(terminski.FaktureRealizatori.Select("", "", DataViewRowState.Added));
                // For each new Fakture row, once all the Fakture* tables are written, the stored
                // procedure runs with isNew true inside this transaction, using the row's
                // FakturaID after the insert.
                if (tmp.Length > 0)
                {
                    foreach (Terminski.FaktureRow faktura in tmp)
                    {
                        UpdateTerminskiFaktureIds(faktura.FakturaID, true, Transaction);
                    }
                }
                System.Console.WriteLine("Update Terminski after fakture insert load time: " + ((decimal)(DateTime.Now - T1).TotalMilliseconds / 1000).ToString() + "s");

                // Podstavke and the plan tables are inserted after the whole Fakture block.
                _adapters.Podstavke.Update(terminski.Podstavka.Select("", "", DataViewRowState.Added));
                _adapters.PlanEmitiranja.Update(terminski.PlanEmitiranja.Select("", "", DataViewRowState.Added));
                _adapters.StavkaPlana.Update(terminski.StavkaPlana.Select("", "", DataViewRowState.Added));
                _adapters.Emitirano.Update(terminski.Emitirano.Select("", "", DataViewRowState.Added));
                _adapters.Citanci.Update(terminski.Citanci.Select("", "", DataViewRowState.Added));
                _adapters.CitanciPodstavke.Update(terminski.CitanciPodstavke.Select("", "", DataViewRowState.Added));
                _adapters.Izvjestaji.Update(terminski.Izvjestaji.Select("", "", DataViewRowState.Added));
                _adapters.BlokoviVrijeme.Update(terminski.BlokoviVrijeme.Select("", "", DataViewRowState.Added));
                _adapters.Dokumenti.Update(terminski.Dokumenti.Select("", "", DataViewRowState.Added));
                #endregion

                // MODYFIND (except deleters which we already completed
                _adapters.CjenovniRazredi.Update(terminski.CijenovniRazred.Select("", "",
                    DataViewRowState.ModifiedCurrent));
                // Modified rows go roughly in insert order. Rows inserted above were accepted and
                // are no longer ModifiedCurrent, so no row is written twice.
                _adapters.Termini.Update(terminski.Termin.Select("", "", DataViewRowState.ModifiedCurrent));
                _adapters.Cjenik.Update(terminski.Cjenik.Select("", "", DataViewRowState.ModifiedCurrent));
                _adapters.Artikli.Update(terminski.Artikli.Select("", "", DataViewRowState.ModifiedCurrent));
                _adapters.CjenikRazredi.Update(terminski.CjenikRazredi.Select("", "", DataViewRowState.ModifiedCurrent));
                _adapters.CijenaArtikla.Update(terminski.CijenaArtikla.Select("", "", DataViewRowState.ModifiedCurrent));
                _adapters.CijenaProdukcije.Update(terminski.CijenaProdukcije.Select("", "",
                    DataViewRowState.ModifiedCurrent));
                _adapters.Popusti.Update(terminski.Popusti.Select("", "", DataViewRowState.ModifiedCurrent));
                _adapters.Kampanje.Update(terminski.Kampanja.Select("", "", DataViewRowState.ModifiedCurrent));
                _adapters.Partneri.Update(terminski.Partner.Select("", "", DataViewRowState.ModifiedCurrent));
                _adapters.PartnerUgovor.Update(terminski.PartnerUgovor.Select("", "",
                    DataViewRowState.ModifiedCurrent));
                _adapters.PartnerUgovorUplate.Update(terminski.PartneriUgovoriUplate.Select("", "",
                    DataViewRowState.ModifiedCurrent));
                _adapters.Spotovi.Update(terminski.Spot.Select("", "", DataViewRowState.ModifiedCurrent));
                _adapters.SpotLog.Update(terminski.SpotLog.Select("", "", DataViewRowState.ModifiedCurrent));
                _adapters.SpotArtikl.Update(terminski.SpotArtikl.Select("", "", DataViewRowState.ModifiedCurrent));
                _adapters.Kategorije.Update(terminski.Kategorija.Select("", "", DataViewRowState.ModifiedCurrent));
                _adapters.KategorijeSpotova.Update(terminski.KategorijaSpota.Select("", "",
                    DataViewRowState.ModifiedCurrent));
                _adapters.KategorijePartneri.Update(terminski.KategorijePartneri.Select("", "",
                    DataViewRowState.ModifiedCurrent));
                _adapters.TerminskiUgovori.Update(terminski.TerminskiUgovor.Select("", "",
                    DataViewRowState.ModifiedCurrent));
                _adapters.Realizatori.Update(terminski.REALIZATORI.Select("", "", DataViewRowState.ModifiedCurrent));
                _adapters.StavkeTerminskog.Update(terminski.StavkaTerminskog.Select("", "",
                    DataViewRowState.ModifiedCurrent));
                //FAKTURE
                var tmp1 = terminski.Fakture.Select("", "", DataViewRowState.ModifiedCurrent);
                // tmp1 holds the modified Fakture rows for the procedure call below; like tmp, it
                // is captured before Update accepts them.
                _adapters.Fakture.Update(tmp1);
                _adapters.FaktureStavka.Update(terminski.FaktureStavka.Select("", "",
                    DataViewRowState.ModifiedCurrent));
                _adapters.FakturePodstavka.Update(terminski.FakturePodstavka.Select("", "",
                    DataViewRowState.ModifiedCurrent));
                _adapters.FaktureProdukcija.Update(terminski.FaktureProdukcija.Select("", "",
                    DataViewRowState.ModifiedCurrent));
                _adapters.FaktureNTR.Update(terminski.FaktureNTR.Select("", "", DataViewRowState.ModifiedCurrent));
                _adapters.FakturePlaceno.Update(terminski.FakturePlaceno.Select("", "",
                    DataViewRowState.ModifiedCurrent));
                _adapters.FaktureRealizatori.Update(terminski.FaktureRealizatori.Select("", "",
                    DataViewRowState.ModifiedCurrent));
                // Of the modified Fakture rows, only those with IsStorno set trigger the
                // procedure, with isNew false.
                if (tmp1.Length > 0)
                {
                    foreach (Terminski.FaktureRow faktura in tmp1)
                    {
                        if (faktura.IsStorno)
                        {
                            UpdateTerminskiFaktureIds(faktura.FakturaID, false, Transaction);
                        }
                    }
                }

                _adapters.Podstavke.Update(terminski.Podstavka.Select("", "",
                    DataViewRowState.ModifiedCurrent));
                _adapters.PlanEmitiranja.Update(terminski.PlanEmitiranja.Select("", "",
                    DataViewRowState.ModifiedCurrent));
                _adapters.StavkaPlana.Update(terminski.StavkaPlana.Select("", "",
                    DataViewRowState.ModifiedCurrent));
                // Kontakti modifications run here, later in the sequence than Kontakti inserts.
                _adapters.Kontakti.Update(terminski.Kontakti.Select("", "", DataViewRowState.ModifiedCurrent));
                _adapters.Emitirano.Update(terminski.Emitirano.Select("", "", DataViewRowState.ModifiedCurrent));
                _adapters.Citanci.Update(terminski.Citanci.Select("", "", DataViewRowState.ModifiedCurrent));
                _adapters.CitanciPodstavke.Update(terminski.CitanciPodstavke.Select("", "",
                    DataViewRowState.ModifiedCurrent));
                _adapters.Izvjestaji.Update(terminski.Izvjestaji.Select("", "",
                    DataViewRowState.ModifiedCurrent));
                _adapters.BlokoviVrijeme.Update(terminski.BlokoviVrijeme.Select("", "",
                    DataViewRowState.ModifiedCurrent));
                _adapters.Dokumenti.Update(terminski.Dokumenti.Select("", "",
                    DataViewRowState.ModifiedCurrent));

                #region DELETES
                // Deletes run last and mostly in reverse of the insert order: the Fakture* child
                // tables before Fakture, Podstavke before StavkeTerminskog, Spotovi before
                // Partneri. BlokoviVrijeme comes after CjenovniRazredi at the very end.
                _adapters.FaktureRealizatori.Update(terminski.FaktureRealizatori.Select("", "",
                    DataViewRowState.Deleted));
                _adapters.FakturePlaceno.Update(terminski.FakturePlaceno.Select("", "",
                    DataViewRowState.Deleted));
                _adapters.FakturePodstavka.Update(terminski.FakturePodstavka.Select("", "",
                    DataViewRowState.Deleted));
                _adapters.FaktureNTR.Update(terminski.FaktureNTR.Select("", "", DataViewRowState.Deleted));
                _adapters.FaktureProdukcija.Update(terminski.FaktureProdukcija.Select("", "",
                    DataViewRowState.Deleted));
                _adapters.FaktureStavka.Update(terminski.FaktureStavka.Select("", "", DataViewRowState.Deleted));
                _adapters.Fakture.Update(terminski.Fakture.Select("", "", DataViewRowState.Deleted));
                _adapters.Dokumenti.Update(terminski.Dokumenti.Select("", "", DataViewRowState.Deleted));
                _adapters.Izvjestaji.Update(terminski.Izvjestaji.Select("", "", DataViewRowState.Deleted));
                _adapters.CitanciPodstavke.Update(terminski.CitanciPodstavke.Select("", "",
                    DataViewRowState.Deleted));
                _adapters.Emitirano.Update(terminski.Emitirano.Select("", "", DataViewRowState.Deleted));
                _adapters.StavkaPlana.Update(terminski.StavkaPlana.Select("", "", DataViewRowState.Deleted));
                _adapters.PlanEmitiranja.Update(terminski.PlanEmitiranja.Select("", "", DataViewRowState.Deleted));
                _adapters.Podstavke.Update(terminski.Podstavka.Select("", "", DataViewRowState.Deleted));
                _adapters.StavkeTerminskog.Update(terminski.StavkaTerminskog.Select("", "",
                    DataViewRowState.Deleted));
                _adapters.TerminskiUgovori.Update(terminski.TerminskiUgovor.Select("", "",
                    DataViewRowState.Deleted));
                _adapters.KategorijePartneri.Update(terminski.KategorijePartneri.Select("", "",
                    DataViewRowState.Deleted));
                _adapters.KategorijeSpotova.Update(terminski.KategorijaSpota.Select("", "",
                    DataViewRowState.Deleted));
                _adapters.Kategorije.Update(terminski.Kategorija.Select("", "", DataViewRowState.Deleted));
                _adapters.Citanci.Update(terminski.Citanci.Select("", "", DataViewRowState.Deleted));
                _adapters.SpotArtikl.Update(terminski.SpotArtikl.Select("", "", DataViewRowState.Deleted));
                _adapters.SpotLog.Update(terminski.SpotLog.Select("", "", DataViewRowState.Deleted));
                _adapters.Spotovi.Update(terminski.Spot.Select("", "", DataViewRowState.Deleted));
                _adapters.Kontakti.Update(terminski.Kontakti.Select("", "", DataViewRowState.Deleted));
                _adapters.PartnerUgovorUplate.Update(terminski.PartneriUgovoriUplate.Select("", "",
                    DataViewRowState.Deleted));
                _adapters.PartnerUgovor.Update(terminski.PartnerUgovor.Select("", "",
                    DataViewRowState.Deleted));
                _adapters.Partneri.Update(terminski.Partner.Select("", "", DataViewRowState.Deleted));
                _adapters.Kampanje.Update(terminski.Kampanja.Select("", "", DataViewRowState.Deleted));
                _adapters.Popusti.Update(terminski.Popusti.Select("", "", DataViewRowState.Deleted));
                _adapters.CijenaProdukcije.Update(terminski.CijenaProdukcije.Select("", "", DataViewRowState.Deleted));
                _adapters.CijenaArtikla.Update(terminski.CijenaArtikla.Select("", "", DataViewRowState.Deleted));
                _adapters.CjenikRazredi.Update(terminski.CjenikRazredi.Select("", "", DataViewRowState.Deleted));
                _adapters.Artikli.Update(terminski.Artikli.Select("", "", DataViewRowState.Deleted));
                _adapters.Cjenik.Update(terminski.Cjenik.Select("", "", DataViewRowState.Deleted));
                _adapters.Termini.Update(terminski.Termin.Select("", "", DataViewRowState.Deleted));
                _adapters.CjenovniRazredi.Update(terminski.CijenovniRazred.Select("", "",
                    DataViewRowState.Deleted));
                _adapters.BlokoviVrijeme.Update(terminski.BlokoviVrijeme.Select("", "", DataViewRowState.Deleted));
                #endregion

                // The parameter updates run after Commit and outside the transaction, and only
                // when the dataset holds CompanyParameters or PartneriParameters rows.
                Transaction.Commit();
                if (terminski.CompanyParameters.Count > 0)
                    UpdateCompanyParametersForCjenik(terminski);
                if (terminski.PartneriParameters.Count > 0)
                    UpdatePartnerParameters(terminski);
            }
            catch (Exception e)
            {
                // Rollback undoes every write. The dataset is then emptied and the pre-save copy
                // merged back, which restores the rows with their Added, Modified and Deleted
                // states so the same changes can be saved again.
                Transaction.Rollback();

                u = NoChange;
                terminski.Clear();
                terminski.Merge(u);

                // Errors are told apart by substrings of the SQL Server message text. On a
                // deadlock the user chooses: Retry starts a fresh attempt with retry true, Cancel
                // leaves the restored dataset unsaved. In both cases the method returns without
                // throwing.
                if (e.Message.Contains("was deadlocked on lock resources with another process"))
                {
                    if (MessageBox.Show(
                            "Hm, izgleda da je server opet svojeglav. Molimo vas pokušajte opet.\n" +
                            "Ako se ova greška PONOVI VIŠE PUTA ZAREDOM, morat ćete odustati od izmjena.\n" +
                            "Žao nam je zbog eventualnih neugodnosti.",
                            "Upozorenje",
                            MessageBoxButtons.RetryCancel,
                            MessageBoxIcon.Warning) == DialogResult.Retry)
                    {
                        UpdateTerminskiInterno(terminski, retry: true);
                    }
                    return;
                }

                // The adapter raises a concurrency violation when an UPDATE or DELETE affects no
                // row. The save ends with a warning, and the restored changes stay in the dataset
                // unsaved; no exception reaches the caller.
                if (e.Message.Contains("Concurrency violation:"))
                {
                    MessageBox.Show(
                        "Netko je promjenio relevantne podatke mimo Vas!" +
                        "\nNažalost Vaše izmjene nije moguće pohraniti u bazu. Morat ćete sve unijeti ispočetka." +
                        "\nPokušajte u dogovoru sa suradnicima spriječiti ovakve situacije.",
                        "Upozorenje",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                // A conflict on the PodstavkeStavkaPlana reference constraint gets the same
                // message and the same quiet return.
                if (e.Message.Contains(
                        "The DELETE statement conflicted with the REFERENCE constraint \"PodstavkeStavkaPlana\""))
                {
                    MessageBox.Show(
                        "Netko je promjenio relevantne podatke mimo Vas." +
                        "\nNažalost Vaše izmjene nije moguće pohraniti u bazu. Morat ćete sve unijeti ispočetka." +
                        "\nPokušajte u dogovoru sa suradnicima spriječiti ovakve situacije.",
                        "Upozorenje",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                // For any other error, the first failure tries once more with retry false. A
                // second failure is wrapped in a new exception that carries the original's full
                // ToString text and the original as inner exception.
                if (retry)
                {
                    UpdateTerminskiInterno(terminski, false);
                }
                else
                {
                    throw new Exception("Terminski update failed\n\n" + e.ToString(), e);
                }
            }

            // The total time is written only when this call gets this far. The early returns in
            // the catch block skip it.
            Console.WriteLine("Dataaccess - update terminski time: " + ((decimal)(DateTime.Now - T1).TotalMilliseconds / 1000).ToString() + "s");
        }

        /// <summary>
        /// Private and marked Obsolete. For added Fakture rows, separately for IsFaktura 1 and 0,
        /// it takes the lowest RBR and passes it to the Restore branch of CreateSifraDokumenta
        /// under codes FAKT and PONUD for the active company. Added rows with RBR 7, 8 and 9
        /// restore with 7.
        /// </summary>
        [Obsolete]
        private void RollbackSifreDokumenti(Terminski terminski)
        {
            Terminski.FaktureRow[] setFakture = (Terminski.FaktureRow[])terminski.Fakture.Select("IsFaktura=1", "RBR ASC", DataViewRowState.Added);
            if (setFakture.Length > 0)
            {
                int rb1 = setFakture[0].RBR;
                CreateSifraDokumenta(BelveTro.ActiveCompany.CompanyID, "FAKT", DateTime.Now.Year, SifraDokumentaState.Restore, rb1);
            }
            Terminski.FaktureRow[] setPonude = (Terminski.FaktureRow[])terminski.Fakture.Select("IsFaktura=0", "RBR ASC", DataViewRowState.Added);
            if (setPonude.Length > 0)
            {
                int rb = setPonude[0].RBR;
                CreateSifraDokumenta(BelveTro.ActiveCompany.CompanyID, "PONUD", DateTime.Now.Year, SifraDokumentaState.Restore, rb);
            }
        }

        /// <summary>
        /// Copies CompanyParameters rows of the active company into the active company's parameter
        /// store, one known key at a time, and writes a key only when its value differs. A key with
        /// no row in the dataset is left untouched.
        /// </summary>
        public void UpdateCompanyParametersForCjenik(Terminski terminski)
        {
            // Same probe as in UpdateTerminski, with a 100 ms pause on failure.
            using (var cmd = new SqlCommand("SELECT 'conn check'"))
            {
                cmd.Connection = _connection;
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch
                {
                    System.Threading.Thread.Sleep(100);
                }
            }

            // Numeric keys are compared as decimals parsed with the current culture, so formatting
            // alone does not cause a write: a stored "25" and a new "25.00" compare equal. A
            // changed value is stored as the decimal's ToString text.
            var SignleRow = terminski.CompanyParameters.FindByCompanyIDCompanyKey(BelveTro.ActiveCompany.CompanyID, "master_pdv");
            string temp = "";
            if (SignleRow != null)
                if (Convert.ToDecimal(BelveTro.ActiveCompany.Parameters.GetValue("master_pdv", typeof(string))) !=
                    Convert.ToDecimal(SignleRow.CompanyValue))
                {
                    temp = Convert.ToDecimal(SignleRow.CompanyValue).ToString();
                    BelveTro.ActiveCompany.Parameters.SetValue("master_pdv", temp);
                }
            SignleRow = terminski.CompanyParameters.FindByCompanyIDCompanyKey(BelveTro.ActiveCompany.CompanyID,
                "master_provizija");
            if (SignleRow != null)
                if (Convert.ToDecimal(BelveTro.ActiveCompany.Parameters.GetValue("master_provizija", typeof(string))) !=
                    Convert.ToDecimal(SignleRow.CompanyValue))
                {
                    temp = Convert.ToDecimal(SignleRow.CompanyValue).ToString();
                    BelveTro.ActiveCompany.Parameters.SetValue("master_provizija", temp);
                }
            SignleRow = terminski.CompanyParameters.FindByCompanyIDCompanyKey(BelveTro.ActiveCompany.CompanyID,
                "master_avans");
            if (SignleRow != null)
                if (Convert.ToDecimal(BelveTro.ActiveCompany.Parameters.GetValue("master_avans", typeof(string))) !=
                    Convert.ToDecimal(SignleRow.CompanyValue))
                {
                    temp = Convert.ToDecimal(SignleRow.CompanyValue).ToString();
                    BelveTro.ActiveCompany.Parameters.SetValue("master_avans", temp);
                }
            SignleRow = terminski.CompanyParameters.FindByCompanyIDCompanyKey(BelveTro.ActiveCompany.CompanyID,
                "master_prvi");
            if (SignleRow != null)
                if (Convert.ToDecimal(BelveTro.ActiveCompany.Parameters.GetValue("master_prvi", typeof(string))) !=
                    Convert.ToDecimal(SignleRow.CompanyValue))
                {
                    temp = Convert.ToDecimal(SignleRow.CompanyValue).ToString();
                    BelveTro.ActiveCompany.Parameters.SetValue("master_prvi", temp);
                }
            SignleRow = terminski.CompanyParameters.FindByCompanyIDCompanyKey(BelveTro.ActiveCompany.CompanyID,
                "master_zadnji");
            if (SignleRow != null)
                if (Convert.ToDecimal(BelveTro.ActiveCompany.Parameters.GetValue("master_zadnji", typeof(string))) !=
                    Convert.ToDecimal(SignleRow.CompanyValue))
                {
                    temp = Convert.ToDecimal(SignleRow.CompanyValue).ToString();
                    BelveTro.ActiveCompany.Parameters.SetValue("master_zadnji", temp);
                }
            SignleRow = terminski.CompanyParameters.FindByCompanyIDCompanyKey(BelveTro.ActiveCompany.CompanyID,
                "master_fiksni");
            if (SignleRow != null)
                if (Convert.ToDecimal(BelveTro.ActiveCompany.Parameters.GetValue("master_fiksni", typeof(string))) !=
                    Convert.ToDecimal(SignleRow.CompanyValue))
                {
                    temp = Convert.ToDecimal(SignleRow.CompanyValue).ToString();
                    BelveTro.ActiveCompany.Parameters.SetValue("master_fiksni", temp);
                }
            SignleRow = terminski.CompanyParameters.FindByCompanyIDCompanyKey(BelveTro.ActiveCompany.CompanyID,
                "master_jedini");
            if (SignleRow != null)
                if (Convert.ToDecimal(BelveTro.ActiveCompany.Parameters.GetValue("master_jedini", typeof(string))) !=
                    Convert.ToDecimal(SignleRow.CompanyValue))
                {
                    temp = Convert.ToDecimal(SignleRow.CompanyValue).ToString();
                    BelveTro.ActiveCompany.Parameters.SetValue("master_jedini", temp);
                }
            SignleRow = terminski.CompanyParameters.FindByCompanyIDCompanyKey(BelveTro.ActiveCompany.CompanyID,
                "master_kombinirano");
            if (SignleRow != null)
                if (Convert.ToDecimal(BelveTro.ActiveCompany.Parameters.GetValue("master_kombinirano", typeof(string))) !=
                    Convert.ToDecimal(SignleRow.CompanyValue))
                {
                    temp = Convert.ToDecimal(SignleRow.CompanyValue).ToString();
                    BelveTro.ActiveCompany.Parameters.SetValue("master_kombinirano", temp);
                }
            SignleRow = terminski.CompanyParameters.FindByCompanyIDCompanyKey(BelveTro.ActiveCompany.CompanyID,
                "master_cobranding");
            if (SignleRow != null)
                if (Convert.ToDecimal(BelveTro.ActiveCompany.Parameters.GetValue("master_cobranding", typeof(string))) !=
                    Convert.ToDecimal(SignleRow.CompanyValue))
                {
                    temp = Convert.ToDecimal(SignleRow.CompanyValue).ToString();
                    BelveTro.ActiveCompany.Parameters.SetValue("master_cobranding", temp);
                }
            // master_pnb is compared and stored as plain text, not as a number.
            SignleRow = terminski.CompanyParameters.FindByCompanyIDCompanyKey(BelveTro.ActiveCompany.CompanyID,
                "master_pnb");
            if (SignleRow != null)
                if (BelveTro.ActiveCompany.Parameters.GetValue("master_pnb", typeof(string)).ToString() !=
                    SignleRow.CompanyValue.ToString())
                {
                    BelveTro.ActiveCompany.Parameters.SetValue("master_pnb", SignleRow.CompanyValue.ToString());
                }
        }

        /// <summary>
        /// Applies each PartneriParameters row through the PartnerRow it belongs to, passing
        /// PartnerKey and PartnerValue, in table order.
        /// </summary>
        public void UpdatePartnerParameters(Terminski terminski)
        {
            foreach (var prow in terminski.PartneriParameters)
            {
                prow.PartnerRow.SetParameter(prow.PartnerKey, prow.PartnerValue);
            }
        }


        /// <summary>
        /// Writes the whole Emitirano table with no transaction opened here. If Update throws, the
        /// same Update is tried once more, and if that also fails the first exception is thrown.
        /// </summary>
        public void UpdateEmitirano(Terminski terminski)
        {
            try
            {
                _adapters.Emitirano.Update(terminski.Emitirano);
            }
            catch (Exception ex)
            {
                try
                {
                    _adapters.Emitirano.Update(terminski.Emitirano);
                }
                catch
                {
                    throw ex;
                }
            }

        }

        /// <summary>
        /// Update (Apply changes to) Plan and Terminski...
        /// </summary>
        /// <param name="terminski">The dataset</param>
        /// <param name="PlanEmitiranjaID">This is parameter in comm_PlanEmitiranja Select</param>
        /// <param name="Apply">Reload Podstavke u datasetu nakon Update-a</param>
        public void UpdatePlanEmitiranja(Terminski terminski, int PlanEmitiranjaID, bool Apply)
        {
            // Starts with one generic retry allowed, like UpdateTerminski.
            UpdatePlanEmitiranjaInterno(terminski, PlanEmitiranjaID, Apply, true);
        }

        /// <summary>
        /// Saves one plan in a single transaction: its PlanEmitiranja row plus the Podstavka,
        /// StavkaPlana and Emitirano changes. With Apply set, it then reloads that plan's Podstavka
        /// rows from the database.
        /// </summary>
        private void UpdatePlanEmitiranjaInterno(Terminski terminski, int PlanEmitiranjaID, bool Apply, bool retry)
        {
            DateTime T1 = DateTime.Now;
            // Probe on the shared context connection, which may differ from the _connection the
            // transaction is opened on; a failure only pauses for 100 ms.
            using (var cmd = BelveTro.Context.Connection.CreateCommand())
            {
                cmd.CommandText = "SELECT 'conn check'";
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
            Terminski NoChange = terminski.Copy() as Terminski;
            // Prices are recalculated after the copy is taken, so a failed save also throws away
            // the recalculated prices.
            CalculatePodstavkaCijena(terminski);
            SqlTransaction Transaction = _connection.BeginTransaction();
            // Only the plan row with this ID is handed to the adapter. Other changed
            // PlanEmitiranja rows in the dataset are not written here.
            Terminski.PlanEmitiranjaRow PlanDeleted = terminski.PlanEmitiranja.FindByPlanEmitiranjaID(PlanEmitiranjaID);
            //Kod Update Plana Promjene na podstavke:
            terminski.Podstavka.ClearPodstavke(terminski);
            try
            {
                _adapters.Transaction = Transaction;
                // The plan row is written first. Then come inserts in the order Podstavke,
                // StavkaPlana, Emitirano, modifications in the same order, and deletes in reverse,
                // Emitirano first and Podstavke last.
                _adapters.PlanEmitiranja.Update(PlanDeleted);
                //INSERT FIRST
                _adapters.Podstavke.Update(terminski.Podstavka.Select("", "", DataViewRowState.Added));
                _adapters.StavkaPlana.Update(terminski.StavkaPlana.Select("", "", DataViewRowState.Added));
                _adapters.Emitirano.Update(terminski.Emitirano.Select("", "", DataViewRowState.Added));
                //MODIFYING
                _adapters.Podstavke.Update(terminski.Podstavka.Select("", "",
                    DataViewRowState.ModifiedCurrent));
                _adapters.StavkaPlana.Update(terminski.StavkaPlana.Select("", "",
                    DataViewRowState.ModifiedCurrent));
                _adapters.Emitirano.Update(terminski.Emitirano.Select("", "",
                    DataViewRowState.ModifiedCurrent));
                //MODIFYING DELETES
                _adapters.Emitirano.Update(terminski.Emitirano.Select("", "", DataViewRowState.Deleted));
                _adapters.StavkaPlana.Update(terminski.StavkaPlana.Select("", "", DataViewRowState.Deleted));
                _adapters.Podstavke.Update(terminski.Podstavka.Select("", "", DataViewRowState.Deleted));
                Transaction.Commit();
            }
            catch (Exception ex)
            {
                Transaction.Rollback();
                Logger.Info(ex.Message);
                terminski.Clear();
                terminski.Merge(NoChange);
                // A deadlock shows an OK-only message, waits 500 ms and tries again with retry
                // true. There is no cancel choice, so repeated deadlocks keep retrying.
                if (ex.Message.Contains("was deadlocked on lock resources with another process"))
                {
                    MessageBox.Show("Hm, izgleda da je server opet svojeglav. Molimo vas pokušajte opet.\n" +
                        "Ako se ova greška PONOVI VIŠE PUTA ZAREDOM, morat ćete odustati od izmjena.\n" +
                        "Žao nam je zbog eventualnih neugodnosti.", "Upozorenje", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    System.Threading.Thread.Sleep(500);
                    UpdatePlanEmitiranjaInterno(terminski, PlanEmitiranjaID, Apply, true);
                    return;
                }
                else if (ex.Message.Contains("Concurrency violation:"))
                {
                    MessageBox.Show("Netko je promjenio relevantne podatke mimo Vas." +
                        "\nNažalost Vaše izmjene nije moguće pohraniti u bazu. Morat ćete sve unijeti ispočetka." +
                        "\nPokušajte u dogovoru sa suradnicima spriječiti ovakve situacije.", "Upozorenje", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else if (ex.Message.Contains("The DELETE statement conflicted with the REFERENCE constraint \"PodstavkeStavkaPlana\""))
                {
                    MessageBox.Show("Netko je promjenio relevantne podatke mimo Vas." +
                        "\nNažalost Vaše izmjene nije moguće pohraniti u bazu. Morat ćete sve unijeti ispočetka." +
                        "\nPokušajte u dogovoru sa suradnicima spriječiti ovakve situacije.", "Upozorenje", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }
                else
                {
                    // Other errors get one more attempt with retry false. The second failure is
                    // wrapped with the original message in the text and the original as inner
                    // exception.
                    if (retry)
                    {
                        UpdatePlanEmitiranjaInterno(terminski, PlanEmitiranjaID, Apply, false);
                    }
                    else
                    {
                        throw new Exception("UpdatePlanaEmitiranja puca." +
                            "\n" + ex.Message, ex);
                    }
                }
            }

            //all the date needed for Plan ReLoad is already stored via Podstave
            //so just reload them!
            if (Apply == true)
                try
                {
                    // This is reached after a commit, and also after a generic retry returns, so
                    // the reload can run in both the inner call and the outer one.
                    _adapters.Podstavke.FillForPlan(terminski.Podstavka, PlanEmitiranjaID);
                }
                catch
                {
                    // If the reload throws, the whole dataset is cleared and rebuilt by
                    // GetPlanEmitiranja, which reports its own load errors in a message box.
                    terminski.Clear();
                    GetPlanEmitiranja(terminski, PlanEmitiranjaID);
                }

            // Console timing for the whole plan save.
            Console.WriteLine("DataAccess - update planovi time: " + ((decimal)(DateTime.Now - T1).TotalMilliseconds / 1000).ToString() + "s");
        }

        #endregion
        #region Partner

        /// <summary>
        /// Loads one partner with its Kontakti, PartnerUgovor, PartnerUgovorUplate and
        /// KategorijePartneri rows, plus Countries, Company, User and Kategorija, into the caller's
        /// dataset.
        /// </summary>
        public void GetPartnerByID(Terminski terminski, int PartnerID)
        {
            // Constraint checking is switched off for the fills below and then set back to the
            // caller's value. Switching it back on validates the whole dataset, so a
            // ConstraintException can surface on that line. Countries and Company are filled while
            // checks are still on.
            bool enforceContraints = terminski.EnforceConstraints;
            _adapters.Countries.Fill(terminski.Countries);
            GetCompanies(terminski);
            terminski.EnforceConstraints = false;
            _adapters.Users.Fill(terminski.User);
            _adapters.Kontakti.FillByPartnerID(terminski.Kontakti, PartnerID);
            _adapters.Partneri.FillByID(terminski.Partner, PartnerID);
            _adapters.PartnerUgovor.FillByPartnerID(terminski.PartnerUgovor, PartnerID, BelveTro.ActiveCompany.CompanyID);
            _adapters.PartnerUgovorUplate.FillByPartnerID(terminski.PartneriUgovoriUplate, PartnerID, BelveTro.ActiveCompany.CompanyID);
            _adapters.Kategorije.Fill(terminski.Kategorija);
            _adapters.KategorijePartneri.FillByPartnerID(terminski.KategorijePartneri, PartnerID);
            terminski.EnforceConstraints = enforceContraints;
        }

        /// <summary>
        /// Fills PartnerUgovor and PartnerUgovorUplate for one partner and the active company. A
        /// failure in either fill is caught and dropped, leaving whatever was loaded before it.
        /// </summary>
        public void GetPartnerUgovorByPartnerID(Terminski terminski, int PartnerID)
        {
            GetCompanies(terminski);

            try
            {
                _adapters.PartnerUgovor.FillByPartnerID(terminski.PartnerUgovor, PartnerID, BelveTro.ActiveCompany.CompanyID);
                _adapters.PartnerUgovorUplate.FillByPartnerID(terminski.PartneriUgovoriUplate, PartnerID, BelveTro.ActiveCompany.CompanyID);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Adds an unsaved partner with a placeholder name, Agencija false and a fresh Guid in
        /// FPPartnerID. Company and Countries are loaded before it, Kategorija after.
        /// </summary>
        public void CreatePartner(Terminski terminski)
        {
            _adapters.Companies.Fill(terminski.Company);
            _adapters.Countries.Fill(terminski.Countries);
            Terminski.PartnerRow newRow = terminski.Partner.NewPartnerRow();
            newRow.Naziv = "Novi partner...";
            newRow.Agencija = false;
            newRow.FPPartnerID = Guid.NewGuid();
            terminski.Partner.AddPartnerRow(newRow);
            _adapters.Kategorije.Fill(terminski.Kategorija);
        }

        /// <summary>
        /// Deletes in the database at once, dependents first: KategorijePartneri, Kontakti,
        /// PartnerUgovorUplate and PartnerUgovor, then the partner row.
        /// </summary>
        public void DeletePartnerByID(int PartnerID)
        {
            _adapters.KategorijePartneri.Delete(PartnerID);
            _adapters.Kontakti.DeleteKontaktiByPartnerID(PartnerID);
            _adapters.PartnerUgovorUplate.DeleteUgovoriUplateByPartnerID(PartnerID);
            _adapters.PartnerUgovor.DeletePartnerUgovorByPartnerID(PartnerID);
            _adapters.Partneri.Delete(PartnerID);
        }
        #endregion

        #region Kontakt

        /// <summary>
        /// Adds an unsaved contact with a placeholder name; nothing is written until a save method
        /// runs.
        /// </summary>
        internal void CreateKontakt(Terminski terminski)
        {
            Terminski.KontaktiRow newRow = terminski.Kontakti.NewKontaktiRow();
            newRow.ImePrezime = "Novi kontakt...";
            terminski.Kontakti.AddKontaktiRow(newRow);
        }

        internal void GetKontaktByID(Terminski terminski, int KontaktID)
        {
            // GetUgovorByID leaves Kontakti.ClearBeforeFill false on the shared adapter. After
            // that, this fill and FillByPartnerID below add to the table instead of replacing it.
            _adapters.Kontakti.FillKontaktByID(terminski.Kontakti, KontaktID);

        }

        internal void GetKontaktiByPartnerID(Terminski terminski, int PartnerID)
        {
            _adapters.Kontakti.FillByPartnerID(terminski.Kontakti, PartnerID);
        }


        internal void DeleteKontaktByID(int KontaktID)
        {
            _adapters.Kontakti.Delete(KontaktID);
        }
        #endregion

        #region Ugovor

        /// <summary>
        /// Loads a whole contract into the dataset. That covers the temp_CompanyParameters helper
        /// table, PravnaOsoba, users, the Cjenik tables, and the contract's partners with their
        /// PartnerUgovor rows and Kontakti. It also fills spots, items, Podstavka, plans,
        /// Emitirano, Realizatori, and each Fakture row with its child tables. It then adds one
        /// PosebnoPozicioniranje row per StavkaTerminskog row.
        /// </summary>
        public void GetUgovorByID(Terminski terminski, int UgovorID)
        {
            DateTime T1 = DateTime.Now;
            try
            {
                // Adds a plain DataTable with one row: master_kombinirano, with "True" when the
                // company parameter is "0" and "False" otherwise. Adding it to a dataset that
                // already has a table of this name throws, and the outer catch rethrows that.
                terminski.Tables.Add(new DataTable("temp_CompanyParameters"));
                terminski.Tables["temp_CompanyParameters"].Columns.Add("KeynName");
                terminski.Tables["temp_CompanyParameters"].Columns.Add("KeyValue");
                bool cr = (BelveTro.ActiveCompany.Parameters.GetValue("master_kombinirano", typeof(string))).ToString() == "0" ? true : false;
                terminski.Tables["temp_CompanyParameters"].Rows.Add(new object[] { "master_kombinirano", cr.ToString() });
                GetPravneOsobe(terminski);
                _adapters.Users.Fill(terminski.User);
                _adapters.Companies.Fill(terminski.Company);
                _adapters.Kategorije.Fill(terminski.Kategorija);
                GetCjenovniRazredi(terminski);
                _adapters.Partneri.FillByTerminskiID(terminski.Partner, UgovorID);
                _adapters.PartnerUgovor.FillByUgovorID(terminski.PartnerUgovor, UgovorID);
                _adapters.PartnerUgovorUplate.FillByUgovorID(terminski.PartneriUgovoriUplate, UgovorID);
                // Contacts of every partner on the contract are collected. The table is cleared
                // once, then ClearBeforeFill is turned off so each partner's fill appends. The
                // setting stays off on the shared adapter afterwards.
                terminski.Kontakti.Clear();
                _adapters.Kontakti.ClearBeforeFill = false;
                foreach (Terminski.PartnerRow prow in terminski.Partner)
                {
                    _adapters.Kontakti.FillByPartnerID(terminski.Kontakti, prow.PartnerID);
                }
                _adapters.Kampanje.FillByTerminskiID(terminski.Kampanja, UgovorID);
                _adapters.TerminskiUgovori.FillByID(terminski.TerminskiUgovor, UgovorID);
                _adapters.Spotovi.FillByTerminskiID(terminski.Spot, UgovorID);
                _adapters.Citanci.FillByUgovorID(terminski.Citanci, UgovorID);
                _adapters.SpotArtikl.FillByUgovorID(terminski.SpotArtikl, UgovorID, BelveTro.ActiveCompany.CompanyID);
                _adapters.Dokumenti.FillByUgovorID(terminski.Dokumenti, UgovorID);
                _adapters.StavkeTerminskog.FillByTerminskiID(terminski.StavkaTerminskog, UgovorID);
                _adapters.Podstavke.FillByTerminskiID(terminski.Podstavka, UgovorID);
                _adapters.CitanciPodstavke.FillByUgovorID(terminski.CitanciPodstavke, UgovorID);
                _adapters.PlanEmitiranja.FillByTerminskiID(terminski.PlanEmitiranja, UgovorID);
                _adapters.StavkaPlana.FillByTerminskiID(terminski.StavkaPlana, UgovorID);
                _adapters.Emitirano.FillByTerminskiID(terminski.Emitirano, UgovorID);
                // popuni DS sa Zauzecima citanci...
                _adapters.ZauzeceCitanci.Fill(terminski.ZauzeceCitanci, UgovorID);
                _adapters.Realizatori.FillByUgovorID(terminski.REALIZATORI, UgovorID);
                //PosePoz STart
                //idstavkaterminskog je prvi
                int setStavkuI = 1;
                // The outer loop serves only as a counter: on the n-th pass the StavkaTerminskog
                // row with RBR n is looked up and its ID stored. Rows with RBR 2, 1, 3 give
                // entries for RBR 1, 2, 3 in that order. With RBRs 1 and 3, the second pass finds
                // no RBR 2 and stores StavkaID 0. With duplicate RBRs the last match wins.
                foreach (Terminski.StavkaTerminskogRow srow in terminski.StavkaTerminskog)
                {
                    int setStavke = 0;
                    Terminski.PosebnoPozicioniranjeRow pozRow = terminski.PosebnoPozicioniranje.NewPosebnoPozicioniranjeRow();
                    for (int i = 0; i < terminski.StavkaTerminskog.Count; i++)
                    {
                        if (setStavkuI == terminski.StavkaTerminskog[i].RBR)
                        {

                            setStavke = terminski.StavkaTerminskog[i].StavkaTerminskogID;
                        }
                    }
                    setStavkuI++;

                    pozRow.StavkaID = setStavke;
                    pozRow.PosebnoEnabled = false;
                    pozRow.PozicioniranjeKomentar = "";
                    pozRow.PozicioniranjeTip = 0;
                    terminski.PosebnoPozicioniranje.AddPosebnoPozicioniranjeRow(pozRow);
                }
                //PosePoz END
                _adapters.Fakture.FillByTerminskiID(terminski.Fakture, UgovorID);
                // The child tables of every Fakture row are filled by FakturaID, one Fakture after
                // another, into the same dataset tables.
                if (terminski.Fakture.Count > 0)
                    foreach (Terminski.FaktureRow rw in terminski.Fakture)
                    {
                        _adapters.FaktureStavka.FillByFakturaID(terminski.FaktureStavka, rw.FakturaID);
                        _adapters.FakturePodstavka.FillByFakturaID(terminski.FakturePodstavka, rw.FakturaID);
                        _adapters.FaktureNTR.FillByFakturaID(terminski.FaktureNTR, rw.FakturaID);
                        _adapters.FakturePlaceno.FillByFakturaID(terminski.FakturePlaceno, rw.FakturaID);
                        _adapters.FaktureProdukcija.FillByFakturaID(terminski.FaktureProdukcija, rw.FakturaID);
                        _adapters.FaktureRealizatori.FillByFakturaID(terminski.FaktureRealizatori, rw.FakturaID);
                    }
            }
            catch (ConstraintException e)
            {
                // A ConstraintException ends the load with an information box and is not rethrown,
                // so the dataset may be only partly filled. Any other exception propagates
                // unchanged.
                MessageBox.Show("Došlo je do problema kod učitavanja podataka iz baze, molimo Vas pokušajte opet.", "Problemi",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                throw;
            }
            // The load time is printed after a complete load or after the ConstraintException
            // branch.
            Console.WriteLine("Ugovori data load time: " + ((decimal)(DateTime.Now - T1).TotalMilliseconds / 1000).ToString() + "s");
        }

        /// <summary>
        /// Cancels a contract rather than deleting it. Returns false with nothing changed when a
        /// Podstavka row is Emitirano or IsPlanirano, or when a Fakture row is not storno.
        /// Otherwise it marks the contract Storno, clears its items' Cijena, BrojEmitiranja and
        /// Produkcija, deletes their Podstavka rows, saves through UpdateTerminski and returns
        /// true.
        /// </summary>
        public bool DeleteUgovorByID(Terminski terminski, int UgovorID)
        {
            // srows covers every current StavkaTerminskog row in the dataset, not only the rows
            // belonging to UgovorID.
            Terminski.StavkaTerminskogRow[] srows =
                (Terminski.StavkaTerminskogRow[])
                terminski.StavkaTerminskog.Select("", "", DataViewRowState.CurrentRows);
            Terminski.PlanEmitiranjaRow[] prows = terminski.Company[0].GetPlanEmitiranjaRows();
            Terminski.PodstavkaRow[] ppodstavka;
            bool jestFaktura = false;
            // A contract cannot be cancelled if any sub-item has been broadcast or planned. The
            // loop walks the current items through the srows array.
            for (int s = 0; s < srows.Length; s++)
            {
                ppodstavka = srows[s].GetPodstavkaRows();
                for (int p = 0; p < ppodstavka.Length; p++)
                {
                    //planirane
                    if (ppodstavka[p].Emitirano || ppodstavka[p].IsPlanirano)
                    {
                        return false;
                    }
                }
            }
            //ako je neka faktura za ugovor
            if (terminski.TerminskiUgovor[0].GetFaktureRows().Length > 0)
            {
                // A single Fakture row without IsStorno blocks the cancellation; Fakture rows that
                // are all storno do not. This check reads row [0] of TerminskiUgovor, while the
                // changes below look the contract up by UgovorID. Both mean the same row only when
                // the dataset holds just this contract.
                foreach (Terminski.FaktureRow frow in terminski.TerminskiUgovor[0].GetFaktureRows())
                {
                    if (!frow.IsStorno)
                    {
                        jestFaktura = true;
                        break;
                    }
                }
            }
            if (!jestFaktura)
            {
                // Podstavka rows are marked Deleted, and UpdateTerminski writes those deletes
                // together with the cleared items in one transaction. If UpdateTerminski meets a
                // concurrency or constraint message it returns normally, and this method still
                // returns true.
                terminski.TerminskiUgovor.FindByTerminskiUgovorID(UgovorID).Storno = true;
                foreach (Terminski.StavkaTerminskogRow stavkaRow in terminski.TerminskiUgovor.FindByTerminskiUgovorID(UgovorID).GetStavkaTerminskogRows())
                {
                    stavkaRow.Cijena = 0;
                    stavkaRow.BrojEmitiranja = 0;
                    stavkaRow.Produkcija = false;
                    foreach (Terminski.PodstavkaRow podRow in stavkaRow.GetPodstavkaRows())
                    {
                        podRow.Delete();
                    }

                }
                UpdateTerminski(terminski);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Loads one Fakture row with its FakturePlaceno rows and the users and partners tied to
        /// it. Errors are rethrown unchanged.
        /// </summary>
        public void GetFakturaByID(Terminski terminski, int fakturaID)
        {
            try
            {
                GetPravneOsobe(terminski);
                _adapters.Companies.Fill(terminski.Company);
                _adapters.Users.FillByFakturaID(terminski.User, fakturaID);
                _adapters.Partneri.FillByFakturaID(terminski.Partner, fakturaID);
                _adapters.Fakture.FillByFakturaID(terminski.Fakture, fakturaID);
                _adapters.FakturePlaceno.FillByFakturaID(terminski.FakturePlaceno, fakturaID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads the Fakture and FaktureStavka rows of one PravnaOsoba for a date range, with the
        /// matching users and partners. The PravnaOsoba tables and Company are filled first.
        /// </summary>
        public void GetFakturaForExport(Terminski terminski, int pravnaOsoba, DateTime dateFrom, DateTime dateTo)
        {
            try
            {
                _adapters.PravnaOsoba.Fill(terminski.PravnaOsoba);
                _adapters.PravnaOsobaPotpisi.Fill(terminski.PravnaOsobaPotpisi);
                _adapters.Companies.Fill(terminski.Company);
                _adapters.Users.FillByFakturaDateFromTo(terminski.User, pravnaOsoba, dateFrom, dateTo);
                _adapters.Partneri.FillByFakturaDateFromTo(terminski.Partner, pravnaOsoba, dateFrom, dateTo);
                _adapters.Fakture.FillByDateFromTo(terminski.Fakture, pravnaOsoba, dateFrom, dateTo);
                _adapters.FaktureStavka.FillByDateFromTo(terminski.FaktureStavka, pravnaOsoba, dateFrom, dateTo);
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        /// <summary>
        /// Fills PravnaOsoba and PravnaOsobaPotpisi in full, without a company filter.
        /// </summary>
        public void GetPravneOsobe(Terminski terminski)
        {
            _adapters.PravnaOsoba.Fill(terminski.PravnaOsoba);
            _adapters.PravnaOsobaPotpisi.Fill(terminski.PravnaOsobaPotpisi);
        }

        /// <summary>
        /// Reads the RBR values returned by comm_GetFaktureUsedRBR for one PravnaOsoba, year and
        /// IsFaktura flag, and returns them in reverse reader order. A reader yielding 1, 2, 5
        /// gives [5, 2, 1]. Only the first column is read, as Int32.
        /// </summary>
        public List<int> GetLastRbrFaktura(bool isFaktura, int pravnaOsobaID, int year)
        {
            List<int> result = new List<int>();
            List<int> forreverseinfo = new List<int>();

            using (SqlCommand com = new SqlCommand("comm_GetFaktureUsedRBR", _connection))
            {
                com.CommandType = CommandType.StoredProcedure;
                com.Parameters.AddRange(
                    new SqlParameter[]{
                        new SqlParameter() {SqlDbType=SqlDbType.Int, ParameterName="PravnaOsobaId",Value=pravnaOsobaID} ,
                        new SqlParameter() {SqlDbType=SqlDbType.Bit, ParameterName="isFaktura",Value=isFaktura} ,
                        new SqlParameter() {SqlDbType=SqlDbType.Int, ParameterName="Year",Value=year}});
                SqlDataReader Reader = com.ExecuteReader();
                result.Clear();
                while (Reader.Read())
                {
                    int rbr = Reader.GetInt32(0);
                    result.Add(rbr);
                }
                Reader.Close();
                for (int i = result.Count - 1; i >= 0; i--)
                {
                    forreverseinfo.Add(result[i]);
                }
            }
            return forreverseinfo;
        }

        /// <summary>
        /// Returns a document name for KodDokumenta, CompanyID and Year from stored routines.
        /// Increment and DontIncrement call different routines that both fill retVal by ref. The
        /// save path in UpdateTerminskiInterno uses Increment, and CreateUgovor and CreateReport
        /// use DontIncrement. Restore ignores Year and returns an empty string.
        /// </summary>
        public string CreateSifraDokumenta(int CompanyID, string KodDokumenta, int Year, SifraDokumentaState state, int? ZadnjiBroj)
        {
            string retVal = "";
            switch (state)
            {
                case SifraDokumentaState.Increment:
                    _adapters.Exec.CreateAndIncrementSifraDokumenta(CompanyID, KodDokumenta, Year, ref retVal);
                    break;
                case SifraDokumentaState.DontIncrement:
                    _adapters.Exec.CreateSifraDokumenta(CompanyID, KodDokumenta, Year, ref retVal);
                    break;
                case SifraDokumentaState.Restore:
                    // ZadnjiBroj must have a value for Restore, because .Value on a null int?
                    // throws InvalidOperationException.
                    _adapters.Exec.RestoreSifraDokumenta(CompanyID, KodDokumenta, ZadnjiBroj.Value);
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Prepares an unsaved contract: the same temp_CompanyParameters table as GetUgovorByID,
        /// active users, PravnaOsoba and the Cjenik tables. It then adds a TerminskiUgovor row
        /// dated now, with a previewed name and the current user in OdradioID, and a REALIZATORI
        /// row that points at it. The same dataset cannot take this call twice, because the helper
        /// table is added again.
        /// </summary>
        public void CreateUgovor(Terminski terminski)
        {
            terminski.Tables.Add(new DataTable("temp_CompanyParameters"));
            terminski.Tables["temp_CompanyParameters"].Columns.Add("KeynName");
            terminski.Tables["temp_CompanyParameters"].Columns.Add("KeyValue");
            bool cr = (BelveTro.ActiveCompany.Parameters.GetValue("master_kombinirano", typeof(string))).ToString() == "0" ? true : false;
            terminski.Tables["temp_CompanyParameters"].Rows.Add(new object[] { "master_kombinirano", cr.ToString() });
            GetPravneOsobe(terminski);
            GetUsers(terminski, true);
            GetCjenovniRazredi(terminski);
            _adapters.Companies.Fill(terminski.Company);
            Terminski.TerminskiUgovorRow newRow = terminski.TerminskiUgovor.NewTerminskiUgovorRow();
            newRow.Datum = DateTime.Now;
            newRow.CompanyID = ActiveCompany.CompanyID;
            newRow.Naziv = CreateSifraDokumenta(newRow.CompanyID, "TERMUG", newRow.Datum.Year, SifraDokumentaState.DontIncrement, null);
            newRow.OdradioID = BelveTro.Context.User.UserID;
            terminski.TerminskiUgovor.AddTerminskiUgovorRow(newRow);
            Terminski.REALIZATORIRow realizator = terminski.REALIZATORI.NewREALIZATORIRow();
            // realizator takes the new row's TerminskiUgovorID as it stands before any save, and
            // the active company ID as RealizatorID.
            realizator.TerminskiUgovorID = newRow.TerminskiUgovorID;
            realizator.RealizatorID = BelveTro.ActiveCompany.CompanyID;
            terminski.REALIZATORI.AddREALIZATORIRow(realizator);
            // add event to stavkaterminskog
            terminski.StavkaTerminskog.ColumnChanged += StavkaTerminskog_ColumnChanged;
        }

        /// <summary>
        /// Fills ZauzeceTermina, ZauzeceKlijenta and ZauzeceKategorije for the dataset's
        /// PocetniDatum to KrajnjiDatum range and the active company. It then reloads
        /// KategorijaSpota for the spots of all current StavkaTerminskog rows. TerminskiUgovor row
        /// [0] must be present.
        /// </summary>
        public void GetZauzece(Terminski terminski, int UgovorID)
        {
            using (var cmd = BelveTro.Context.Connection.CreateCommand())
            {
                // A SELECT GETDATE() probe, same pattern as the other connection checks; a failure
                // only pauses for 100 ms.
                cmd.CommandText = "SELECT GETDATE()";
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch
                {
                    System.Threading.Thread.Sleep(100);
                }
            }

            var CompanyID = BelveTro.ActiveCompany.CompanyID;
            // The three Zauzece adapters replace their table on each fill. KategorijeSpotova is
            // set to append so the per-spot fills at the end add up. These settings stay on the
            // shared adapters afterwards.
            _adapters.ZauzeceTermina.ClearBeforeFill = true;
            _adapters.KategorijeSpotova.ClearBeforeFill = false;
            _adapters.ZauzeceKlijenta.ClearBeforeFill = true;
            _adapters.ZauzeceKategorije.ClearBeforeFill = true;
            terminski.ZauzeceKategorije.Clear();
            terminski.ZauzeceTermina.Clear();
            terminski.ZauzeceKlijenta.Clear();

            // Each flag is cleared only after its fill succeeds, so the first flag still set tells
            // which fill failed and picks the wrapped exception's message.
            bool ZauzeceTerminaCrashed = true;
            bool ZauzeceKlijentaCrashed = true;
            bool ZauzeceKategorijeCrashed = true;

            try
            {
                _adapters.ZauzeceTermina.Fill(terminski.ZauzeceTermina, CompanyID, terminski.PocetniDatum, terminski.KrajnjiDatum);
                ZauzeceTerminaCrashed = false;
                // ako je nepoznati klijent
                if (terminski.TerminskiUgovor[0].IsKlijentIDNull())
                {
                    // A contract without KlijentID is queried with -1 as the client ID. UgovorID
                    // and the company are passed in either case.
                    _adapters.ZauzeceKlijenta.Fill(terminski.ZauzeceKlijenta, terminski.PocetniDatum,
                        terminski.KrajnjiDatum, -1, UgovorID, CompanyID);
                }
                else
                {
                    _adapters.ZauzeceKlijenta.Fill(terminski.ZauzeceKlijenta, terminski.PocetniDatum,
                        terminski.KrajnjiDatum, terminski.TerminskiUgovor[0].KlijentID, UgovorID, CompanyID);
                }
                ZauzeceKlijentaCrashed = false;
                _adapters.ZauzeceKategorije.Fill(terminski.ZauzeceKategorije, terminski.PocetniDatum,
                    terminski.KrajnjiDatum, CompanyID);
                ZauzeceKategorijeCrashed = false;
            }
            catch (Exception ex)
            {
                // On a deadlock all three tables are cleared and filled once more after 100 ms. A
                // second failure is wrapped with the first exception as inner. If the retry
                // succeeds, the method continues normally.
                if (ex.Message.Contains("was deadlocked on lock resources with another process and has been chosen as the deadlock victim"))
                {
                    System.Threading.Thread.Sleep(100);
                    terminski.ZauzeceKategorije.Clear();
                    terminski.ZauzeceTermina.Clear();
                    terminski.ZauzeceKlijenta.Clear();

                    try
                    {
                        _adapters.ZauzeceTermina.Fill(terminski.ZauzeceTermina, CompanyID, terminski.PocetniDatum, terminski.KrajnjiDatum);
                        // ako je nepoznati klijent
                        if (terminski.TerminskiUgovor[0].IsKlijentIDNull())
                        {
                            _adapters.ZauzeceKlijenta.Fill(terminski.ZauzeceKlijenta, terminski.PocetniDatum,
                                terminski.KrajnjiDatum, -1, UgovorID, CompanyID);
                        }
                        else
                        {
                            _adapters.ZauzeceKlijenta.Fill(terminski.ZauzeceKlijenta, terminski.PocetniDatum,
                                terminski.KrajnjiDatum, terminski.TerminskiUgovor[0].KlijentID, UgovorID, CompanyID);
                        }
                        _adapters.ZauzeceKategorije.Fill(terminski.ZauzeceKategorije, terminski.PocetniDatum, terminski.KrajnjiDatum, CompanyID);
                    }
                    catch
                    {
                        throw new Exception("Puca na GetZauzece(..) DataAccess; 2. put", ex);
                    }
                }
                else if (ZauzeceTerminaCrashed)
                {
                    throw new Exception("Puca na GetZauzece(.-termin-.) DataAccess", ex);
                }
                else if (ZauzeceKlijentaCrashed)
                {
                    throw new Exception("Puca na GetZauzece(.-klijent-.) DataAccess", ex);
                }
                else if (ZauzeceKategorijeCrashed)
                {
                    throw new Exception("Puca na GetZauzece(.-category-.) DataAccess", ex);
                }
            }

            // KategorijaSpota is cleared and refilled one spot at a time. A SpotID shared by
            // several items is fetched once per item.
            terminski.KategorijaSpota.Clear();

            foreach (Terminski.StavkaTerminskogRow cStavka in terminski.StavkaTerminskog.Select("", "", DataViewRowState.CurrentRows))
            {
                _adapters.KategorijeSpotova.FillBySpotID(terminski.KategorijaSpota, cStavka.SpotID);
            }
        }

        #endregion

        #region Report

        /// <summary>
        /// Prepares an unsaved Izvjestaji row dated today, with a name previewed through
        /// DontIncrement. UpdateTerminskiInterno takes the name again with Increment when it saves
        /// the row as Added.
        /// </summary>
        public void CreateReport(Terminski terminski)
        {
            GetUsers(terminski, true);
            GetCompanies(terminski);
            Terminski.IzvjestajiRow newRow = terminski.Izvjestaji.NewIzvjestajiRow();
            newRow.Datum = DateTime.Today;
            newRow.Naziv = CreateSifraDokumenta(BelveTro.ActiveCompany.CompanyID, "IZVJEST", newRow.Datum.Year, SifraDokumentaState.DontIncrement, null);
            newRow.OdradioID = BelveTro.Context.User.UserID;
            newRow.CompanyID = ActiveCompany.CompanyID;
            terminski.Izvjestaji.AddIzvjestajiRow(newRow);
        }

        /// <summary>
        /// Load failures are shown in a message box and not rethrown, so the dataset may be partly
        /// filled.
        /// </summary>
        public void GetReportByID(Terminski terminski, int ObjectId)
        {
            try
            {
                GetUsers(terminski, active: false);
                GetCompanies(terminski);
                _adapters.Izvjestaji.FillByID(terminski.Izvjestaji, ObjectId);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Došlo je do problema kod učitavanja podataka iz baze, molimo Vas pokušajte opet.", "Problemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Returns false when the delete throws and true otherwise.
        /// </summary>
        public bool DeleteReport(int ObjectId)
        {
            try
            {
                _adapters.Izvjestaji.Delete(ObjectId);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void StavkaTerminskog_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
        }

        /// <summary>
        /// With active set, it uses FillByActive and discards any error from it; otherwise it does
        /// a full Fill whose errors propagate.
        /// </summary>
        public void GetUsers(Terminski terminski, bool active)
        {
            if (active)
            {
                try
                {
                    _adapters.Users.FillByActive(terminski.User);
                }
                catch
                {
                }
            }
            else
            {
                _adapters.Users.Fill(terminski.User);
            }
        }
        #endregion
        #region Kampanja
        /// <summary>
        /// Adds an unsaved Kampanja row given only a name, taken from defaults.TextValue or a
        /// placeholder when that text is empty; defaults must not be null.
        /// </summary>
        public void CreateKampanja(Terminski terminski, DefaultContainer defaults)
        {
            if (defaults.TextValue.Length > 0)
            {
                terminski.Kampanja.AddKampanjaRow(defaults.TextValue);
            }
            else
            {
                terminski.Kampanja.AddKampanjaRow("Nova kampanja...");
            }
        }

        /// <summary>
        /// Deletes the Kampanja row in the database by ID, without going through the dataset.
        /// </summary>
        public void DeleteKampanjaByID(int ObjectID)
        {
            _adapters.Kampanje.Delete(ObjectID);
        }

        public void GetKampanjaByID(Terminski terminski, int ObjectID)
        {
            _adapters.Kampanje.FillByID(terminski.Kampanja, ObjectID);
        }
        #endregion

        #region Cjenovni razredi

        /// <summary>
        /// Loads the active company's Popusti, CijenovniRazred, Cjenik, CjenikRazredi,
        /// CijenaArtikla, CijenaProdukcije and Termin rows. It also loads Artikli,
        /// KategorijeArtikla, BlokoviVrijeme and Company, and attaches defaults for new rows.
        /// </summary>
        public void GetCjenovniRazredi(Terminski terminski)
        {
            int CompanyID = ActiveCompany.CompanyID;
            _adapters.Companies.Fill(terminski.Company);
            _adapters.Popusti.Fill(terminski.Popusti, CompanyID);
            _adapters.CjenovniRazredi.FillByCompanyID(terminski.CijenovniRazred, CompanyID);
            _adapters.Cjenik.FillByCompanyID(terminski.Cjenik, CompanyID);
            _adapters.KategorijaArtikla.Fill(terminski.KategorijeArtikla);
            _adapters.Artikli.FillByCompanyID(terminski.Artikli, BelveTro.ActiveCompany.CompanyID);
            _adapters.CjenikRazredi.Fill(terminski.CjenikRazredi, CompanyID);
            _adapters.CijenaArtikla.FillByCompanyID(terminski.CijenaArtikla, CompanyID);
            _adapters.CijenaProdukcije.FillByCompanyID(terminski.CijenaProdukcije, CompanyID);
            _adapters.Termini.FillByCompanyID(terminski.Termin, CompanyID);
            _adapters.BlokoviVrijeme.Fill(terminski.BlokoviVrijeme);

            // Every new CijenovniRazred row gets the active CompanyID. Every new Termin row runs
            // from midnight today to 01:00, because DateTime.Today has no time part. Each call
            // attaches another pair of handlers to the same tables; they set the same values, so
            // repeats only run them again.
            terminski.CijenovniRazred.TableNewRow +=
                delegate (System.Object sender, DataTableNewRowEventArgs e)
                {
                    e.Row["CompanyID"] = ActiveCompany.CompanyID;
                };
            terminski.Termin.TableNewRow +=
                delegate (System.Object sender, DataTableNewRowEventArgs e)
                {
                    Terminski.TerminRow tr = (Terminski.TerminRow)e.Row;
                    DateTime dt = DateTime.Today;
                    tr.VrijemeOd = dt;
                    tr.VrijemeDo = dt + new TimeSpan(1, 0, 0);
                };
        }

        /// <summary>
        /// Loads the Cjenik data used with plans. CijenovniRazred, Cjenik and Termin are filled
        /// without a company filter; Artikli and CjenikRazredi are filled for the active company.
        /// </summary>
        public void GetCjenovniRazrediZaPlanove(Terminski terminski)
        {
            int CompanyID = ActiveCompany.CompanyID;
            _adapters.Companies.Fill(terminski.Company);
            _adapters.CjenovniRazredi.Fill(terminski.CijenovniRazred);
            _adapters.Cjenik.Fill(terminski.Cjenik);
            _adapters.KategorijaArtikla.Fill(terminski.KategorijeArtikla);
            _adapters.Artikli.FillByCompanyID(terminski.Artikli, BelveTro.ActiveCompany.CompanyID);
            _adapters.CjenikRazredi.Fill(terminski.CjenikRazredi, CompanyID);
            // CjenikRazredi is then read again through a plain SqlDataAdapter with no filter, so
            // it ends up with rows of every company. If the table has a primary key, Fill updates
            // rows already present instead of adding duplicates.
            SqlDataAdapter temp = new SqlDataAdapter("SELECT * FROM comm_CJENIK_RAZREDI", BelveTro.Context.Connection);
            temp.Fill(terminski.CjenikRazredi);
            _adapters.Termini.Fill(terminski.Termin);
        }

        public void GetCompanies(Terminski terminski)
        {
            _adapters.Companies.Fill(terminski.Company);
        }

        public void GetCategories(Terminski terminski)
        {
            _adapters.Kategorije.Fill(terminski.Kategorija);
        }
        #endregion

        /// <summary>
        /// This overload reads the flag itself: zbrajam is true when master_kombinirano is "0".
        /// Both overloads call GetCijena on each current Podstavka row, and deleted rows are left
        /// out by the CurrentRows filter.
        /// </summary>
        private void CalculatePodstavkaCijena(Terminski terminski)
        {
            bool zbrajam = (BelveTro.ActiveCompany.Parameters.GetValue("master_kombinirano", typeof(string))).ToString() == "0" ? true : false;
            Terminski.PodstavkaRow[] urows = terminski.Podstavka.Select("", "", DataViewRowState.CurrentRows) as Terminski.PodstavkaRow[];
            foreach (Terminski.PodstavkaRow prow in urows)
            {
                prow.GetCijena(zbrajam);
            }
        }

        /// <summary>
        /// Used by UpdateTerminskiInterno, which reads master_kombinirano once and passes the
        /// result in.
        /// </summary>
        private void CalculatePodstavkaCijena(Terminski terminski, bool zbrajam)
        {
            Terminski.PodstavkaRow[] urows = terminski.Podstavka.Select("", "", DataViewRowState.CurrentRows) as Terminski.PodstavkaRow[];
            foreach (Terminski.PodstavkaRow prow in urows)
            {
                prow.GetCijena(zbrajam);
            }
        }

        /// <summary>
        /// Loads a plan for display with a timing log per step. Compared with GetPlanEmitiranja it
        /// leaves out KategorijaSpota, PartnerUgovor, Citanci, CitanciPodstavke and BlokoviVrijeme.
        /// It also calls RefreshItemBlokStatus after Emitirano is loaded rather than before.
        /// </summary>
        public void GetPlanEmitiranjaDisplayOnly(Terminski terminski, int PlanEmitiranjaID)
        {
            var sw = System.Diagnostics.Stopwatch.StartNew();
            Logger.Info("GetPlanEmitiranjaDisplayOnly started");
            try
            {
                var t = System.Diagnostics.Stopwatch.StartNew();
                _adapters.Companies.Fill(terminski.Company);
                t.Stop();
                Logger.Info($"Companies.Fill: {t.ElapsedMilliseconds}ms");
                
                t = System.Diagnostics.Stopwatch.StartNew();
                _adapters.Users.Fill(terminski.User);
                t.Stop();
                Logger.Info($"Users.Fill: {t.ElapsedMilliseconds}ms");
                
                t = System.Diagnostics.Stopwatch.StartNew();
                _adapters.Kategorije.Fill(terminski.Kategorija);
                t.Stop();
                Logger.Info($"Kategorije.Fill: {t.ElapsedMilliseconds}ms");
                
                t = System.Diagnostics.Stopwatch.StartNew();
                GetCjenovniRazrediZaPlanove(terminski);
                t.Stop();
                Logger.Info($"GetCjenovniRazrediZaPlanove: {t.ElapsedMilliseconds}ms");
                
                t = System.Diagnostics.Stopwatch.StartNew();
                _adapters.PlanEmitiranja.FillByID(terminski.PlanEmitiranja, PlanEmitiranjaID);
                t.Stop();
                Logger.Info($"PlanEmitiranja.FillByID: {t.ElapsedMilliseconds}ms");
                
                // An unknown plan ID returns quietly after the reference fills, with no message.
                // GetPlanEmitiranja instead fails on row [0] and shows its error box.
                if (terminski.PlanEmitiranja.Count == 0)
                    return;
                var selectedDate = terminski.PlanEmitiranja[0].Datum;
                
                t = System.Diagnostics.Stopwatch.StartNew();
                _adapters.Partneri.Fill(terminski.Partner);
                t.Stop();
                Logger.Info($"Partneri.Fill: {t.ElapsedMilliseconds}ms");
                
                t = System.Diagnostics.Stopwatch.StartNew();
                _adapters.Spotovi.Fill(terminski.Spot);
                t.Stop();
                Logger.Info($"Spotovi.Fill: {t.ElapsedMilliseconds}ms");
                
                t = System.Diagnostics.Stopwatch.StartNew();
                _adapters.Kampanje.FillByDatumPlana(terminski.Kampanja, selectedDate, BelveTro.ActiveCompany.CompanyID);
                t.Stop();
                Logger.Info($"Kampanje.FillByDatumPlana: {t.ElapsedMilliseconds}ms");
                
                t = System.Diagnostics.Stopwatch.StartNew();
                _adapters.TerminskiUgovori.FillByDatumPlana(terminski.TerminskiUgovor, selectedDate, BelveTro.ActiveCompany.CompanyID);
                t.Stop();
                Logger.Info($"TerminskiUgovori.FillByDatumPlana: {t.ElapsedMilliseconds}ms");
                
                t = System.Diagnostics.Stopwatch.StartNew();
                _adapters.StavkeTerminskog.FillByDatumPlana(terminski.StavkaTerminskog, selectedDate, BelveTro.ActiveCompany.CompanyID);
                t.Stop();
                Logger.Info($"StavkeTerminskog.FillByDatumPlana: {t.ElapsedMilliseconds}ms");
                
                t = System.Diagnostics.Stopwatch.StartNew();
                _adapters.Podstavke.FillForPlan(terminski.Podstavka, PlanEmitiranjaID);
                t.Stop();
                Logger.Info($"Podstavke.FillForPlan: {t.ElapsedMilliseconds}ms");
                
                t = System.Diagnostics.Stopwatch.StartNew();
                _adapters.StavkaPlana.FillByPlanEmitiranjaID(terminski.StavkaPlana, PlanEmitiranjaID);
                t.Stop();
                Logger.Info($"StavkaPlana.FillByPlanEmitiranjaID: {t.ElapsedMilliseconds}ms");
                
                t = System.Diagnostics.Stopwatch.StartNew();
                _adapters.Emitirano.FillByPlanEmitiranjaID(terminski.Emitirano, PlanEmitiranjaID);
                t.Stop();
                Logger.Info($"Emitirano.FillByPlanEmitiranjaID: {t.ElapsedMilliseconds}ms");
                
                t = System.Diagnostics.Stopwatch.StartNew();
                terminski.RefreshItemBlokStatus();
                t.Stop();
                Logger.Info($"RefreshItemBlokStatus: {t.ElapsedMilliseconds}ms");
                
                sw.Stop();
                Logger.Info($"GetPlanEmitiranjaDisplayOnly total: {sw.ElapsedMilliseconds}ms");
            }
            catch (Exception ex)
            {
                // Failures are logged, PrintAllErrs is called and a message box is shown; nothing
                // is rethrown.
                Logger.Info($"GetPlanEmitiranjaDisplayOnly failed: {ex.Message}");
                terminski.PrintAllErrs();
                MessageBox.Show("Došlo je do problema kod uèitavanja podataka iz baze, molimo Vas pokušajte opet.", "Problemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Loads one plan and the rows it draws on. Campaigns, contracts and items are selected by
        /// the plan date, and the plan's Podstavka, StavkaPlana and Emitirano rows by its ID. All
        /// Partneri, Spotovi, KategorijaSpota and PartnerUgovor rows are loaded in full.
        /// </summary>
        public void GetPlanEmitiranja(Terminski terminski, int PlanEmitiranjaID)
        {
            try
            {
                GetCjenovniRazrediZaPlanove(terminski);
                GetCategories(terminski);
                GetUsers(terminski, active: false);
                GetCompanies(terminski);
                _adapters.PlanEmitiranja.FillByID(terminski.PlanEmitiranja, PlanEmitiranjaID);
                var vrstaPlana = terminski.PlanEmitiranja[0].VrstaPlana;
                DateTime selectedDate = terminski.PlanEmitiranja[0].Datum;
                _adapters.Kampanje.FillByDatumPlana(terminski.Kampanja, selectedDate, BelveTro.ActiveCompany.CompanyID);
                _adapters.Partneri.Fill(terminski.Partner);
                _adapters.Spotovi.Fill(terminski.Spot);
                _adapters.KategorijeSpotova.Fill(terminski.KategorijaSpota);
                _adapters.PartnerUgovor.Fill(terminski.PartnerUgovor);
                _adapters.TerminskiUgovori.FillByDatumPlana(terminski.TerminskiUgovor, selectedDate, BelveTro.ActiveCompany.CompanyID);
                _adapters.StavkeTerminskog.FillByDatumPlana(terminski.StavkaTerminskog, selectedDate, BelveTro.ActiveCompany.CompanyID);
                _adapters.Podstavke.FillForPlan(terminski.Podstavka, PlanEmitiranjaID);
                _adapters.StavkaPlana.FillByPlanEmitiranjaID(terminski.StavkaPlana, PlanEmitiranjaID);
                // RefreshItemBlokStatus runs once Podstavka and StavkaPlana are loaded, before
                // Emitirano.
                terminski.RefreshItemBlokStatus();
                _adapters.Emitirano.FillByPlanEmitiranjaID(terminski.Emitirano, PlanEmitiranjaID);
                // Plans with VrstaPlana 1 also load Citanci and CitanciPodstavke for the plan
                // date.
                if (vrstaPlana == 1)
                {
                    _adapters.Citanci.FillByDatumPlana(terminski.Citanci, selectedDate);
                    _adapters.CitanciPodstavke.FillByDatumPlana(terminski.CitanciPodstavke, selectedDate, BelveTro.ActiveCompany.CompanyID);
                }
                _adapters.BlokoviVrijeme.Fill(terminski.BlokoviVrijeme);
            }
            catch (Exception ex)
            {
                // Errors are logged, PrintAllErrs is called and a message box is shown; nothing is
                // rethrown.
                Logger.Info(ex.Message);
                terminski.PrintAllErrs();
                MessageBox.Show("Došlo je do problema kod učitavanja podataka iz baze, molimo Vas pokušajte opet.", "Problemi",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Looks up the active company's plans for DatumPlana and returns the first whose
        /// VrstaPlana matches, with its ID. Otherwise it returns NePostoji with a null ID. The rows
        /// come back in a new table from GetData, not in any dataset the caller holds.
        /// </summary>
        public PlanEmitiranjaStatus GetPlanEmitiranjaStatus(DateTime DatumPlana, out int? PlanEmitiranjaID, int VrstaPlana)
        {
            foreach (Terminski.PlanEmitiranjaRow prow in _adapters.PlanEmitiranja.GetDataByCompanyIDandDate(DatumPlana, BelveTro.ActiveCompany.CompanyID))
            {
                if (prow.VrstaPlana == VrstaPlana)
                {
                    PlanEmitiranjaID = prow.PlanEmitiranjaID;
                    return PlanEmitiranjaStatus.Postoji;
                }
            }
            PlanEmitiranjaID = null;
            return PlanEmitiranjaStatus.NePostoji;
        }

        /// <summary>
        /// Replaces the BrowsePlanoviEmitiranja rows with those returned for the Start to End
        /// range.
        /// </summary>
        public void GetBrowseTerminskiPlanovi(Terminski terminski, DateTime Start, DateTime End)
        {
            terminski.BrowsePlanoviEmitiranja.Clear();
            _adapters.BrowsePlanoviEmitiranja.Fill(terminski.BrowsePlanoviEmitiranja, Start, End);
        }

        public void DeletePlanEmitiranjaByID(int ObjectID)
        {
            _adapters.PlanEmitiranja.Delete(ObjectID);
        }

        /// <summary>
        /// Creates and saves a plan row at once in a throwaway dataset, with Users and Companies
        /// loaded first. It returns the PlanEmitiranjaID the row holds after Update, which the
        /// caller can pass to GetPlanEmitiranja.
        /// </summary>
        public int? CreatePlanEmitiranja(DateTime DatumPlana, int VrstaPlana)
        {
            Terminski temp_data = new Terminski();
            _adapters.Users.Fill(temp_data.User);
            _adapters.Companies.Fill(temp_data.Company);
            Terminski.PlanEmitiranjaRow temp_row = temp_data.PlanEmitiranja.NewPlanEmitiranjaRow();
            temp_row.Datum = DatumPlana;
            temp_row.IzradioID = BelveTro.Context.User.UserID;
            temp_row.CompanyID = ActiveCompany.CompanyID;
            temp_row.VrstaPlana = VrstaPlana;
            temp_data.PlanEmitiranja.AddPlanEmitiranjaRow(temp_row);
            _adapters.PlanEmitiranja.Update(temp_row);
            return temp_row.PlanEmitiranjaID;
        }

        /// <summary>
        /// Fills each listed table in full, with no company, date or ID filter.
        /// </summary>
        public void GetSve(Terminski terminski)
        {
            _adapters.Companies.Fill(terminski.Company);
            _adapters.Users.Fill(terminski.User);
            _adapters.Cjenik.Fill(terminski.Cjenik);
            _adapters.CjenovniRazredi.Fill(terminski.CijenovniRazred);
            _adapters.CjenikRazredi.FillAll(terminski.CjenikRazredi);
            _adapters.Termini.Fill(terminski.Termin);
            _adapters.Kategorije.Fill(terminski.Kategorija);
            _adapters.Kampanje.Fill(terminski.Kampanja);
            _adapters.Partneri.Fill(terminski.Partner);
            _adapters.PartnerUgovor.Fill(terminski.PartnerUgovor);
            _adapters.PartnerUgovorUplate.Fill(terminski.PartneriUgovoriUplate);
            _adapters.KategorijePartneri.Fill(terminski.KategorijePartneri);
            _adapters.Spotovi.Fill(terminski.Spot);
            _adapters.KategorijeSpotova.Fill(terminski.KategorijaSpota);
            _adapters.TerminskiUgovori.Fill(terminski.TerminskiUgovor);
            _adapters.StavkeTerminskog.Fill(terminski.StavkaTerminskog);
            _adapters.Podstavke.FillAll(terminski.Podstavka);
            _adapters.Citanci.Fill(terminski.Citanci);
            _adapters.CitanciPodstavke.Fill(terminski.CitanciPodstavke);
            _adapters.PlanEmitiranja.Fill(terminski.PlanEmitiranja);
            _adapters.StavkaPlana.Fill(terminski.StavkaPlana);


        }

        /// <summary>
        /// Fills spots with their articles, partners and companies in full, without a company
        /// filter.
        /// </summary>
        public void GetSpotovi(Terminski terminski)
        {
            _adapters.KategorijaArtikla.Fill(terminski.KategorijeArtikla);
            _adapters.Artikli.Fill(terminski.Artikli);
            _adapters.Partneri.Fill(terminski.Partner);
            _adapters.Companies.Fill(terminski.Company);
            _adapters.Spotovi.Fill(terminski.Spot);
            _adapters.SpotArtikl.Fill(terminski.SpotArtikl);
        }

        /// <summary>
        /// Inserts one Emitirano record straight into the database, outside any dataset.
        /// </summary>
        public void InsertEmitirano(int stavkaID, DateTime StartTime)
        {
            _adapters.Emitirano.Insert(stavkaID, StartTime);

        }
        /// <summary>
        /// Function loads all needed spot information for dokaznica print and screen report. 
        /// </summary>
        /// <param name="_dokaznica">Data from report.</param>
        /// <param name="Where">Additional query parameters.</param>
        /// <param name="DateRange">Date range for the reports DataSourse.</param>
        public void GetDokaznicaData(DokaznicaReport _dokaznica, Dictionary<string, int?> Where, Dictionary<string, DateTime?> DateRange)
        {
            //podstavka i spot dio 
            SqlCommand cmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = BelveTro.Context.Connection, CommandText = "comm_GetSpotForDokaznica" };
            // Where must hold the keys Spot, Ugovor, Kampanja, Klijent and Agencija, and DateRange
            // must hold DatumOd and DatumDo; a missing key throws KeyNotFoundException. The same
            // seven values filter the Podstavka fill at the end.
            cmd.Parameters.AddWithValue("@SpotID", Where["Spot"]);
            cmd.Parameters.AddWithValue("@UgovorID", Where["Ugovor"]);
            cmd.Parameters.AddWithValue("@KampanjaID", Where["Kampanja"]);
            cmd.Parameters.AddWithValue("@KlijentID", Where["Klijent"]);
            cmd.Parameters.AddWithValue("@AgencijaID", Where["Agencija"]);
            cmd.Parameters.AddWithValue("@DatumOD", DateRange["DatumOd"]);
            cmd.Parameters.AddWithValue("@DatumDO", DateRange["DatumDo"]);
            SqlDataReader r = cmd.ExecuteReader();
            while (r.Read())
            {
                // The procedure can return several rows for one spot. The first creates the Spot
                // row and later ones are merged into it, keyed on column 0.
                DokaznicaReport.SpotRow existsRow = _dokaznica.Spot.CheckSpotExist((int)r[0]);
                if (existsRow != null)
                {
                    //if result not null, and doesn't contain db result -> concat 
                    if ((r["KlijentName"].ToString().Length > 0) && (existsRow.KlijentName.Contains(r["KlijentName"].ToString()) == false))
                    {
                        //if result not null -> concat
                        if (existsRow.KlijentName.Length > 0)
                            existsRow.KlijentName += ", ";
                        existsRow.KlijentName += r["KlijentName"].ToString();
                    }
                    // Names are joined with ", " and skipped when empty or already a substring of
                    // the list. A name "Net" is therefore skipped when the list already holds
                    // "Network".
                    if ((r["KampanjaName"].ToString().Length > 0) && (existsRow.KampanjaName.Contains(r["KampanjaName"].ToString()) == false))
                    {
                        if (existsRow.KampanjaName.Length > 0)
                            existsRow.KampanjaName += ", ";
                        existsRow.KampanjaName += r["KampanjaName"].ToString();
                    }
                    // TerminskiNaziv is capped near 200 characters. A name is added only while the
                    // list has no "..." and its length plus 16 stays under 200. Once the list
                    // passes 195 characters, "..." is appended, which blocks further names. At
                    // length 180, 196 is under 200, so ", " plus a 14-character name gives 196,
                    // and "..." makes 199.
                    if ((r["TerminskiNaziv"].ToString().Length > 0) && (existsRow.TerminskiNaziv.IndexOf("...") == -1) && (existsRow.TerminskiNaziv.Contains(r["TerminskiNaziv"].ToString()) == false) && ((existsRow.TerminskiNaziv.Length + 16) < 200))
                    {
                        if (existsRow.TerminskiNaziv.Length > 0)
                            existsRow.TerminskiNaziv += ", ";
                        existsRow.TerminskiNaziv += r["TerminskiNaziv"].ToString();
                        if (existsRow.TerminskiNaziv.Length > 195)
                            existsRow.TerminskiNaziv += "...";
                    }
                    // BrojEmitiranja is summed across a spot's rows. A DBNull value gives an empty
                    // string and is skipped.
                    if (r["BrojEmitiranja"].ToString().Length > 0)
                    {
                        existsRow.BrojEmitiranja += (int)r["BrojEmitiranja"];
                    }
                    continue;
                }
                // Not exists
                else
                {
                    // New spots are built from columns 0 to 8 by position, so the procedure's
                    // column order must match the order of AddSpotRow's parameters. Columns 5 and
                    // 6 are converted to DateTime.
                    _dokaznica.Spot.AddSpotRow((int)r[0], r[1].ToString(), (int)r[2], r[3].ToString(), r[4].ToString(), Convert.ToDateTime(r[5]), Convert.ToDateTime(r[6]), (int)r[7], r[8].ToString());
                }
            }
            r.Close();
            // Podstavka comes from a separate Dokaznica adapter set on _connection. A failure is
            // rethrown as a plain Exception with only the message, without the original as inner
            // exception.
            DokaznicaTableAdapters adpActual = new DokaznicaTableAdapters(_connection);
            try
            {
                adpActual.Podstavka.Fill(_dokaznica.Podstavka, Where["Spot"], Where["Ugovor"], Where["Kampanja"], Where["Klijent"], Where["Agencija"], DateRange["DatumOd"], DateRange["DatumDo"]);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        //Kategorije
        public void UpdateKategorije(Terminski terminski)
        {
            // Saves only the three category tables, in one transaction: inserts, then updates,
            // then deletes, each step in the order Kategorija, KategorijePartneri,
            // KategorijaSpota. On failure it rolls back, restores the dataset from the copy and
            // rethrows the original exception.
            using (var cmd = new SqlCommand("SELECT 'conn check'"))
            {
                cmd.Connection = _connection;
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch
                {
                    System.Threading.Thread.Sleep(100);
                }
            }

            Terminski NoChange = terminski.Copy() as Terminski;
            SqlTransaction Transaction = _connection.BeginTransaction();

            try
            {
                _adapters.Transaction = Transaction;
                _adapters.Kategorije.Update(AddedRows(terminski.Kategorija));
                _adapters.KategorijePartneri.Update(AddedRows(terminski.KategorijePartneri));
                _adapters.KategorijeSpotova.Update(AddedRows(terminski.KategorijaSpota));
                // modifys
                _adapters.Kategorije.Update(ModifiedRows(terminski.Kategorija));
                _adapters.KategorijePartneri.Update(ModifiedRows(terminski.KategorijePartneri));
                _adapters.KategorijeSpotova.Update(ModifiedRows(terminski.KategorijaSpota));
                // deletes
                _adapters.Kategorije.Update(DeletedRows(terminski.Kategorija));
                _adapters.KategorijePartneri.Update(DeletedRows(terminski.KategorijePartneri));
                _adapters.KategorijeSpotova.Update(DeletedRows(terminski.KategorijaSpota));

                Transaction.Commit();
            }
            catch (Exception ex)
            {
                Transaction.Rollback();
                terminski.Clear();
                terminski.Merge(NoChange);
                throw ex;
            }
        }

        //Spot
        public void UpdateSpotovi(Terminski terminski)
        {
            // Starts with one generic retry allowed.
            UpdateSpotoviInterno(terminski, true);
        }

        /// <summary>
        /// Saves the partner, contact, spot and spot-link tables in one transaction. Inserts put
        /// Partneri and Kontakti first, then come modifications, then deletes with Spotovi and
        /// Partneri last. Failures restore the dataset from the copy, offer Retry or Cancel on a
        /// deadlock, allow one generic retry, then throw a wrapped exception. Concurrency
        /// violations fall into the generic branch here.
        /// </summary>
        private void UpdateSpotoviInterno(Terminski terminski, bool retry)
        {
            Terminski NoChange = terminski.Copy() as Terminski;
            SqlTransaction Transaction = _connection.BeginTransaction();
            try
            {
                _adapters.Transaction = Transaction;
                //INSERT FIRST
                _adapters.Partneri.Update(AddedRows(terminski.Partner));
                _adapters.Kontakti.Update(AddedRows(terminski.Kontakti));
                _adapters.Spotovi.Update(AddedRows(terminski.Spot));
                _adapters.KategorijeSpotova.Update(AddedRows(terminski.KategorijaSpota));
                _adapters.KategorijePartneri.Update(AddedRows(terminski.KategorijePartneri));
                _adapters.Citanci.Update(AddedRows(terminski.Citanci));
                _adapters.SpotLog.Update(AddedRows(terminski.SpotLog));
                _adapters.SpotArtikl.Update(AddedRows(terminski.SpotArtikl));

                //MODIFYING FIRST
                _adapters.Kontakti.Update(ModifiedRows(terminski.Kontakti));
                _adapters.Partneri.Update(ModifiedRows(terminski.Partner));
                _adapters.Spotovi.Update(ModifiedRows(terminski.Spot));
                _adapters.KategorijeSpotova.Update(ModifiedRows(terminski.KategorijaSpota));
                _adapters.KategorijePartneri.Update(ModifiedRows(terminski.KategorijePartneri));
                _adapters.Citanci.Update(ModifiedRows(terminski.Citanci));
                _adapters.SpotLog.Update(ModifiedRows(terminski.SpotLog));
                _adapters.SpotArtikl.Update(ModifiedRows(terminski.SpotArtikl));

                //MODIFYING DELETES
                _adapters.SpotArtikl.Update(DeletedRows(terminski.SpotArtikl));
                _adapters.SpotLog.Update(DeletedRows(terminski.SpotLog));
                _adapters.KategorijeSpotova.Update(DeletedRows(terminski.KategorijaSpota));
                _adapters.KategorijePartneri.Update(DeletedRows(terminski.KategorijePartneri));
                _adapters.Citanci.Update(DeletedRows(terminski.Citanci));
                _adapters.Kontakti.Update(DeletedRows(terminski.Kontakti));
                _adapters.Spotovi.Update(DeletedRows(terminski.Spot));
                _adapters.Partneri.Update(DeletedRows(terminski.Partner));

                Transaction.Commit();



            }
            catch (Exception ex)
            {
                _adapters.Transaction.Rollback();
                terminski.Clear();
                terminski.Merge(NoChange);
                if (ex.Message.Contains("was deadlocked on lock resources with another process"))
                {
                    if (MessageBox.Show("Hm, izgleda da je server opet svojeglav. Molimo vas pokušajte opet.\n" +
                        "Ako se ova greška PONOVI VIŠE PUTA ZAREDOM, morat ćete odustati od izmjena.\n" +
                        "Žao nam je zbog eventualnih neugodnosti.", "Upozorenje", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) == DialogResult.Retry)
                        UpdateSpotoviInterno(terminski, retry: true);
                    return;
                }
                else if (retry)
                {
                    UpdateSpotoviInterno(terminski, retry: false);
                }
                else
                {
                    throw new Exception("Puca na UpdateSpotoviInterno", ex);
                }
            }
        }

        /// <summary>
        /// Runs comm_UpdateTerminskiFaktureIdsByFakturaId for one Fakture row.
        /// UpdateTerminskiInterno passes IsNew true for added rows and false for modified storno
        /// rows. The command must carry the open transaction, because SqlClient refuses a command
        /// on a connection with a pending local transaction unless it is enlisted in it. Any
        /// exception is caught and discarded, so the surrounding save goes on.
        /// </summary>
        public void UpdateTerminskiFaktureIds(int fakturaId, bool isNew, SqlTransaction transaction)
        {
            try
            {
                SqlParameter[] param = new SqlParameter[] {
                new SqlParameter() { ParameterName = "FakturaId", SqlDbType = SqlDbType.Int, Value = fakturaId},
                new SqlParameter() { ParameterName = "IsNew", SqlDbType = SqlDbType.Bit, Value = isNew}};
                SqlCommand com = new SqlCommand("comm_UpdateTerminskiFaktureIdsByFakturaId", _connection, transaction);
                com.CommandType = CommandType.StoredProcedure;
                com.Parameters.AddRange(param);
                com.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
            }
        }
    }
}
