/*
 * Groups every typed table adapter the module uses behind one object, so they can share a single
 * SqlConnection and, when needed, a single SqlTransaction. The constructor creates each adapter,
 * points it at the caller's connection and, for most of them, chooses whether Fill clears the
 * target table first. After that, the public Transaction setter moves all adapters together. It
 * first aligns the shared connection with the transaction's own connection, and the internal
 * Connection setter pushes that connection to each adapter. It then hands the same transaction to
 * each adapter. The private fields and the adapters' own Connection and Transaction properties
 * stay in step only while changes go through these two properties rather than through single
 * adapters.
 */
namespace ReklameModule.Data {
    /// <summary>
    /// Represents the connection and commands used to retrieve and save data.
    /// </summary>
    public class TableAdapters {

        /// <summary>
        /// Each public field holds one adapter from the TerminskiTableAdapters namespace. The
        /// constructor creates all of them, and the Connection and Transaction setters walk the
        /// same set of fields. The fields are writable. An adapter assigned here from outside keeps
        /// whatever connection and transaction it already had until the next Connection or
        /// Transaction assignment on this object.
        /// </summary>
        public ReklameModule.Data.TerminskiTableAdapters.SpotTableAdapter Spotovi;

        public ReklameModule.Data.TerminskiTableAdapters.PartnerTableAdapter Partneri;

        /// <summary>
        /// The field name spells the table differently from its adapter type,
        /// CijenovniRazredTableAdapter, so search by the type name when tracing where it is used.
        /// </summary>
        public ReklameModule.Data.TerminskiTableAdapters.CijenovniRazredTableAdapter CjenovniRazredi;

        public ReklameModule.Data.TerminskiTableAdapters.CompanyTableAdapter Companies;

        public ReklameModule.Data.TerminskiTableAdapters.KampanjaTableAdapter Kampanje;

        public ReklameModule.Data.TerminskiTableAdapters.KategorijaSpotaTableAdapter KategorijeSpotova;

        public ReklameModule.Data.TerminskiTableAdapters.KategorijaTableAdapter Kategorije;

        public ReklameModule.Data.TerminskiTableAdapters.PodstavkaTableAdapter Podstavke;

        public ReklameModule.Data.TerminskiTableAdapters.StavkaTerminskogTableAdapter StavkeTerminskog;

        public ReklameModule.Data.TerminskiTableAdapters.TerminskiUgovorTableAdapter TerminskiUgovori;

        public ReklameModule.Data.TerminskiTableAdapters.TerminTableAdapter Termini;

        public ReklameModule.Data.TerminskiTableAdapters.UserTableAdapter Users;

        public ReklameModule.Data.TerminskiTableAdapters.BrowsePlanoviEmitiranjaTableAdapter BrowsePlanoviEmitiranja;

        public ReklameModule.Data.TerminskiTableAdapters.StavkaPlanaTableAdapter StavkaPlana;

        public ReklameModule.Data.TerminskiTableAdapters.PlanEmitiranjaTableAdapter PlanEmitiranja;

        public ReklameModule.Data.TerminskiTableAdapters.ZauzeceTerminaTableAdapter ZauzeceTermina;

        public ReklameModule.Data.TerminskiTableAdapters.ZauzeceKlijentaTableAdapter ZauzeceKlijenta;

        public ReklameModule.Data.TerminskiTableAdapters.ZauzeceKategorijeTableAdapter ZauzeceKategorije;

        public ReklameModule.Data.TerminskiTableAdapters.EmitiranoTableAdapter Emitirano;

        /// <summary>
        /// Exec is created last in the constructor and is the only adapter whose ClearBeforeFill is
        /// not set there. It still receives the shared connection and transaction through both
        /// setters, like every other field.
        /// </summary>
        public ReklameModule.Data.TerminskiTableAdapters.ExecTableAdapter Exec;

        public ReklameModule.Data.TerminskiTableAdapters.KontaktiTableAdapter Kontakti;

        public ReklameModule.Data.TerminskiTableAdapters.KategorijePartneriTableAdapter KategorijePartneri;

        public ReklameModule.Data.TerminskiTableAdapters.BlokInfoTableAdapter BlokInfo;

        public ReklameModule.Data.TerminskiTableAdapters.BlokInfoKategorijeTableAdapter BlokInfoKategorije;

        public ReklameModule.Data.TerminskiTableAdapters.CitanciTableAdapter Citanci;

        public ReklameModule.Data.TerminskiTableAdapters.CitanciPodstavkeTableAdapter CitanciPodstavke;

        public ReklameModule.Data.TerminskiTableAdapters.ZauzeceCitanciTableAdapter ZauzeceCitanci;

        public ReklameModule.Data.TerminskiTableAdapters.IzvjestajiTableAdapter Izvjestaji;

        public ReklameModule.Data.TerminskiTableAdapters.BlokoviVrijemeTableAdapter BlokoviVrijeme;

        public ReklameModule.Data.TerminskiTableAdapters.DokumentiTableAdapter Dokumenti;

        public ReklameModule.Data.TerminskiTableAdapters.CjenikTableAdapter Cjenik;

        public ReklameModule.Data.TerminskiTableAdapters.ArtikliTableAdapter Artikli;

        public ReklameModule.Data.TerminskiTableAdapters.CjenikRazrediTableAdapter CjenikRazredi;

        public ReklameModule.Data.TerminskiTableAdapters.CijenaArtiklaTableAdapter CijenaArtikla;

        /// <summary>
        /// The field name is singular while its type is KategorijeArtiklaTableAdapter, so the two
        /// do not match when searching.
        /// </summary>
        public ReklameModule.Data.TerminskiTableAdapters.KategorijeArtiklaTableAdapter KategorijaArtikla;

        public ReklameModule.Data.TerminskiTableAdapters.SpotLogTableAdapter SpotLog;

        public ReklameModule.Data.TerminskiTableAdapters.SpotArtiklTableAdapter SpotArtikl;

        public ReklameModule.Data.TerminskiTableAdapters.PopustiTableAdapter Popusti;

        public ReklameModule.Data.TerminskiTableAdapters.FaktureTableAdapter Fakture;

        public ReklameModule.Data.TerminskiTableAdapters.FakturePlacenoTableAdapter FakturePlaceno;

        public ReklameModule.Data.TerminskiTableAdapters.FaktureStavkaTableAdapter FaktureStavka;

        public ReklameModule.Data.TerminskiTableAdapters.FakturePodstavkaTableAdapter FakturePodstavka;

        public ReklameModule.Data.TerminskiTableAdapters.FaktureProdukcijaTableAdapter FaktureProdukcija;

        public ReklameModule.Data.TerminskiTableAdapters.FaktureNTRTableAdapter FaktureNTR;

        public ReklameModule.Data.TerminskiTableAdapters.FaktureRealizatoriTableAdapter FaktureRealizatori;

        public ReklameModule.Data.TerminskiTableAdapters.PartnerUgovorTableAdapter PartnerUgovor;

        /// <summary>
        /// The field is PartnerUgovorUplate but its type is PartneriUgovoriUplateTableAdapter, so
        /// search by the type name when tracing it.
        /// </summary>
        public ReklameModule.Data.TerminskiTableAdapters.PartneriUgovoriUplateTableAdapter PartnerUgovorUplate;

        public ReklameModule.Data.TerminskiTableAdapters.CijenaProdukcijeTableAdapter CijenaProdukcije;

        /// <summary>
        /// The adapter type is named REALIZATORITableAdapter in upper case, unlike the field that
        /// holds it.
        /// </summary>
        public ReklameModule.Data.TerminskiTableAdapters.REALIZATORITableAdapter Realizatori;

        public ReklameModule.Data.TerminskiTableAdapters.PravnaOsobaTableAdapter PravnaOsoba;

        public ReklameModule.Data.TerminskiTableAdapters.PravnaOsobaPotpisiTableAdapter PravnaOsobaPotpisi;

        public ReklameModule.Data.TerminskiTableAdapters.CountriesTableAdapter Countries;
        /// <summary>
        /// Holds the last value given to the Transaction setter. It is null until that setter runs;
        /// the constructor never assigns it, so every adapter starts outside any transaction.
        /// </summary>
        private global::System.Data.SqlClient.SqlTransaction _transaction;

        /// <summary>
        /// Holds the connection shared by all adapters. The constructor sets it, and so does the
        /// Connection setter, which the Transaction setter may call. A new transaction's connection
        /// is compared against this value.
        /// </summary>
        private global::System.Data.SqlClient.SqlConnection _connection;

        /// <summary>
        /// Builds each adapter and assigns it the same Connection object, so every query and save
        /// from this instance goes through one connection. Nothing here opens the connection,
        /// checks it for null or starts a transaction. Callers therefore control when the
        /// connection is opened and must assign Transaction themselves if several adapters' work
        /// must commit or roll back as one unit.
        /// </summary>
        public TableAdapters(global::System.Data.SqlClient.SqlConnection Connection) {
            this.Spotovi = new global::ReklameModule.Data.TerminskiTableAdapters.SpotTableAdapter();
            this.Spotovi.Connection = Connection;
            // With ClearBeforeFill false, a Fill through this adapter adds its rows to those
            // already in the target DataTable instead of emptying it first. Several Fill calls
            // with different parameters can therefore build up one table. The caller must clear
            // the table itself when a fresh load is wanted.
            this.Spotovi.ClearBeforeFill = false;
            this.Partneri = new global::ReklameModule.Data.TerminskiTableAdapters.PartnerTableAdapter();
            this.Partneri.Connection = Connection;
            this.Partneri.ClearBeforeFill = false;
            this.CjenovniRazredi = new global::ReklameModule.Data.TerminskiTableAdapters.CijenovniRazredTableAdapter();
            this.CjenovniRazredi.Connection = Connection;
            this.CjenovniRazredi.ClearBeforeFill = false;
            this.Companies = new global::ReklameModule.Data.TerminskiTableAdapters.CompanyTableAdapter();
            this.Companies.Connection = Connection;
            this.Companies.ClearBeforeFill = false;
            this.Kampanje = new global::ReklameModule.Data.TerminskiTableAdapters.KampanjaTableAdapter();
            this.Kampanje.Connection = Connection;
            this.Kampanje.ClearBeforeFill = false;
            this.KategorijeSpotova = new global::ReklameModule.Data.TerminskiTableAdapters.KategorijaSpotaTableAdapter();
            this.KategorijeSpotova.Connection = Connection;
            this.KategorijeSpotova.ClearBeforeFill = false;
            this.Kategorije = new global::ReklameModule.Data.TerminskiTableAdapters.KategorijaTableAdapter();
            this.Kategorije.Connection = Connection;
            this.Kategorije.ClearBeforeFill = false;
            this.Podstavke = new global::ReklameModule.Data.TerminskiTableAdapters.PodstavkaTableAdapter();
            this.Podstavke.Connection = Connection;
            this.Podstavke.ClearBeforeFill = false;
            this.StavkeTerminskog = new global::ReklameModule.Data.TerminskiTableAdapters.StavkaTerminskogTableAdapter();
            this.StavkeTerminskog.Connection = Connection;
            this.StavkeTerminskog.ClearBeforeFill = false;
            this.TerminskiUgovori = new global::ReklameModule.Data.TerminskiTableAdapters.TerminskiUgovorTableAdapter();
            this.TerminskiUgovori.Connection = Connection;
            this.TerminskiUgovori.ClearBeforeFill = false;
            this.Termini = new global::ReklameModule.Data.TerminskiTableAdapters.TerminTableAdapter();
            this.Termini.Connection = Connection;
            this.Termini.ClearBeforeFill = false;
            this.Users = new global::ReklameModule.Data.TerminskiTableAdapters.UserTableAdapter();
            this.Users.Connection = Connection;
            this.Users.ClearBeforeFill = false;
            this.BrowsePlanoviEmitiranja = new global::ReklameModule.Data.TerminskiTableAdapters.BrowsePlanoviEmitiranjaTableAdapter();
            this.BrowsePlanoviEmitiranja.Connection = Connection;
            this.BrowsePlanoviEmitiranja.ClearBeforeFill = false;
            this.StavkaPlana = new global::ReklameModule.Data.TerminskiTableAdapters.StavkaPlanaTableAdapter();
            this.StavkaPlana.Connection = Connection;
            this.StavkaPlana.ClearBeforeFill = false;
            this.PlanEmitiranja = new global::ReklameModule.Data.TerminskiTableAdapters.PlanEmitiranjaTableAdapter();
            this.PlanEmitiranja.Connection = Connection;
            this.PlanEmitiranja.ClearBeforeFill = false;
            this.ZauzeceTermina = new global::ReklameModule.Data.TerminskiTableAdapters.ZauzeceTerminaTableAdapter();
            this.ZauzeceTermina.Connection = Connection;
            this.ZauzeceTermina.ClearBeforeFill = false;
            this.ZauzeceKlijenta = new global::ReklameModule.Data.TerminskiTableAdapters.ZauzeceKlijentaTableAdapter();
            this.ZauzeceKlijenta.Connection = Connection;
            this.ZauzeceKlijenta.ClearBeforeFill = false;
            this.ZauzeceKategorije = new global::ReklameModule.Data.TerminskiTableAdapters.ZauzeceKategorijeTableAdapter();
            this.ZauzeceKategorije.Connection = Connection;
            this.ZauzeceKategorije.ClearBeforeFill = false;
            this.Emitirano = new global::ReklameModule.Data.TerminskiTableAdapters.EmitiranoTableAdapter();
            this.Emitirano.Connection = Connection;
            this.Emitirano.ClearBeforeFill = false;
            this.Kontakti = new global::ReklameModule.Data.TerminskiTableAdapters.KontaktiTableAdapter();
            this.Kontakti.Connection = Connection;
            this.Kontakti.ClearBeforeFill = false;
            this.KategorijePartneri = new global::ReklameModule.Data.TerminskiTableAdapters.KategorijePartneriTableAdapter();
            this.KategorijePartneri.Connection = Connection;
            this.KategorijePartneri.ClearBeforeFill = false;
            this.BlokInfo = new global::ReklameModule.Data.TerminskiTableAdapters.BlokInfoTableAdapter();
            this.BlokInfo.Connection = Connection;
            // BlokInfo, BlokInfoKategorije, BlokoviVrijeme, Dokumenti, CjenikRazredi,
            // CijenaArtikla, SpotLog, CijenaProdukcije, Realizatori, PravnaOsoba,
            // PravnaOsobaPotpisi and Countries set ClearBeforeFill to true. For these, each Fill
            // first empties the target table, so it shows only the rows from the latest call. All
            // other adapters set here use false.
            this.BlokInfo.ClearBeforeFill = true;
            this.BlokInfoKategorije = new global::ReklameModule.Data.TerminskiTableAdapters.BlokInfoKategorijeTableAdapter();
            this.BlokInfoKategorije.Connection = Connection;
            this.BlokInfoKategorije.ClearBeforeFill = true;
            this.Citanci = new global::ReklameModule.Data.TerminskiTableAdapters.CitanciTableAdapter();
            this.Citanci.Connection = Connection;
            this.Citanci.ClearBeforeFill = false;
            this.CitanciPodstavke = new global::ReklameModule.Data.TerminskiTableAdapters.CitanciPodstavkeTableAdapter();
            this.CitanciPodstavke.Connection = Connection;
            this.CitanciPodstavke.ClearBeforeFill = false;
            this.ZauzeceCitanci = new global::ReklameModule.Data.TerminskiTableAdapters.ZauzeceCitanciTableAdapter();
            this.ZauzeceCitanci.Connection = Connection;
            this.ZauzeceCitanci.ClearBeforeFill = false;
            this.Izvjestaji = new global::ReklameModule.Data.TerminskiTableAdapters.IzvjestajiTableAdapter();
            this.Izvjestaji.Connection = Connection;
            this.Izvjestaji.ClearBeforeFill = false;
            this.BlokoviVrijeme = new global::ReklameModule.Data.TerminskiTableAdapters.BlokoviVrijemeTableAdapter();
            this.BlokoviVrijeme.Connection = Connection;
            this.BlokoviVrijeme.ClearBeforeFill = true;
            this.Dokumenti = new global::ReklameModule.Data.TerminskiTableAdapters.DokumentiTableAdapter();
            this.Dokumenti.Connection = Connection;
            this.Dokumenti.ClearBeforeFill = true;
            this.Cjenik = new global::ReklameModule.Data.TerminskiTableAdapters.CjenikTableAdapter();
            this.Cjenik.Connection = Connection;
            this.Cjenik.ClearBeforeFill = false;
            this.Artikli = new global::ReklameModule.Data.TerminskiTableAdapters.ArtikliTableAdapter();
            this.Artikli.Connection = Connection;
            this.Artikli.ClearBeforeFill = false;
            this.CjenikRazredi = new global::ReklameModule.Data.TerminskiTableAdapters.CjenikRazrediTableAdapter();
            this.CjenikRazredi.Connection = Connection;
            this.CjenikRazredi.ClearBeforeFill = true;
            this.CijenaArtikla = new global::ReklameModule.Data.TerminskiTableAdapters.CijenaArtiklaTableAdapter();
            this.CijenaArtikla.Connection = Connection;
            this.CijenaArtikla.ClearBeforeFill = true;
            this.KategorijaArtikla = new global::ReklameModule.Data.TerminskiTableAdapters.KategorijeArtiklaTableAdapter();
            // From this adapter on, ClearBeforeFill is assigned before Connection rather than
            // after. Each adapter still ends with the same connection and flag as the earlier
            // ones.
            this.KategorijaArtikla.ClearBeforeFill = false;
            this.KategorijaArtikla.Connection = Connection;
            this.SpotLog = new global::ReklameModule.Data.TerminskiTableAdapters.SpotLogTableAdapter();
            this.SpotLog.ClearBeforeFill = true;
            this.SpotLog.Connection = Connection;
            this.SpotArtikl = new global::ReklameModule.Data.TerminskiTableAdapters.SpotArtiklTableAdapter();
            this.SpotArtikl.ClearBeforeFill = false;
            this.SpotArtikl.Connection = Connection;
            this.Popusti = new global::ReklameModule.Data.TerminskiTableAdapters.PopustiTableAdapter();
            this.Popusti.ClearBeforeFill = false;
            this.Popusti.Connection = Connection;
            this.Fakture = new global::ReklameModule.Data.TerminskiTableAdapters.FaktureTableAdapter();
            this.Fakture.ClearBeforeFill = false;
            this.Fakture.Connection = Connection;
            this.FaktureStavka = new global::ReklameModule.Data.TerminskiTableAdapters.FaktureStavkaTableAdapter();
            this.FaktureStavka.ClearBeforeFill = false;
            this.FaktureStavka.Connection = Connection;
            this.FakturePodstavka = new global::ReklameModule.Data.TerminskiTableAdapters.FakturePodstavkaTableAdapter();
            this.FakturePodstavka.ClearBeforeFill = false;
            this.FakturePodstavka.Connection = Connection;
            this.FaktureProdukcija = new global::ReklameModule.Data.TerminskiTableAdapters.FaktureProdukcijaTableAdapter();
            this.FaktureProdukcija.ClearBeforeFill = false;
            this.FaktureProdukcija.Connection = Connection;
            this.FaktureNTR = new global::ReklameModule.Data.TerminskiTableAdapters.FaktureNTRTableAdapter();
            this.FaktureNTR.ClearBeforeFill = false;
            this.FaktureNTR.Connection = Connection;
            this.FakturePlaceno = new global::ReklameModule.Data.TerminskiTableAdapters.FakturePlacenoTableAdapter();
            this.FakturePlaceno.ClearBeforeFill = false;
            this.FakturePlaceno.Connection = Connection;
            this.FaktureRealizatori = new global::ReklameModule.Data.TerminskiTableAdapters.FaktureRealizatoriTableAdapter();
            this.FaktureRealizatori.ClearBeforeFill = false;
            this.FaktureRealizatori.Connection = Connection;
            this.PartnerUgovor = new global::ReklameModule.Data.TerminskiTableAdapters.PartnerUgovorTableAdapter();
            this.PartnerUgovor.ClearBeforeFill = false;
            this.PartnerUgovor.Connection = Connection;
            this.PartnerUgovorUplate = new global::ReklameModule.Data.TerminskiTableAdapters.PartneriUgovoriUplateTableAdapter();
            this.PartnerUgovorUplate.ClearBeforeFill = false;
            this.PartnerUgovorUplate.Connection = Connection;
            // These adapter types are written without the global:: prefix used above. They resolve
            // to the same ReklameModule.Data.TerminskiTableAdapters namespace.
            this.CijenaProdukcije = new ReklameModule.Data.TerminskiTableAdapters.CijenaProdukcijeTableAdapter();
            this.CijenaProdukcije.ClearBeforeFill = true;
            this.CijenaProdukcije.Connection = Connection;
            this.Realizatori = new ReklameModule.Data.TerminskiTableAdapters.REALIZATORITableAdapter();
            this.Realizatori.ClearBeforeFill = true;
            this.Realizatori.Connection = Connection;
            this.PravnaOsoba = new ReklameModule.Data.TerminskiTableAdapters.PravnaOsobaTableAdapter();
            this.PravnaOsoba.ClearBeforeFill = true;
            this.PravnaOsoba.Connection = Connection;
            this.PravnaOsobaPotpisi = new ReklameModule.Data.TerminskiTableAdapters.PravnaOsobaPotpisiTableAdapter();
            this.PravnaOsobaPotpisi.ClearBeforeFill = true;
            this.PravnaOsobaPotpisi.Connection = Connection;
            this.Countries = new ReklameModule.Data.TerminskiTableAdapters.CountriesTableAdapter();
            this.Countries.ClearBeforeFill = true;
            this.Countries.Connection = Connection;
            // Exec gets only the shared connection. Its ClearBeforeFill is left as its own
            // constructor sets it.
            this.Exec = new ReklameModule.Data.TerminskiTableAdapters.ExecTableAdapter();
            this.Exec.Connection = Connection;
            // The connection is stored straight into the field, not through the Connection
            // property. Going through the setter would repeat the same assignment to every adapter
            // that the lines above already made.
            this._connection = Connection;
        }

        /// <summary>
        /// Public way to put all adapters into one transaction. The getter returns the last value
        /// assigned, or null if none has been. Because Connection is internal, outside code can
        /// change the adapters' shared connection only through this setter.
        /// </summary>
        public global::System.Data.SqlClient.SqlTransaction Transaction {
            get {
                return this._transaction;
            }
            set {
                // The field is written before the connection check, because the check reads the
                // transaction's Connection through this field. A null value therefore cannot be
                // assigned: reading its Connection throws in either branch of the check.
                this._transaction = value;
                // The shared connection is replaced when it is null or is a different object from
                // the transaction's own connection. Example: the object was built on connection A,
                // and a transaction is begun on connection B. Assigning it calls the Connection
                // setter, which moves every adapter to B before the transaction is handed out. If
                // the transaction was begun on A, this step is skipped and the adapters stay on A.
                if (((this.Connection == null)
                            || (this.Connection != this._transaction.Connection))) {
                    this.Connection = this._transaction.Connection;
                }
                // Each adapter receives the transaction only after the connection step above. At
                // that point every adapter already sits on the connection the transaction belongs
                // to. These assignments list every adapter field, Exec included, so no adapter is
                // left outside the transaction.
                this.Spotovi.Transaction = value;
                this.Partneri.Transaction = value;
                this.CjenovniRazredi.Transaction = value;
                this.Companies.Transaction = value;
                this.Kampanje.Transaction = value;
                this.KategorijeSpotova.Transaction = value;
                this.Kategorije.Transaction = value;
                this.Podstavke.Transaction = value;
                this.StavkeTerminskog.Transaction = value;
                this.TerminskiUgovori.Transaction = value;
                this.Termini.Transaction = value;
                this.Users.Transaction = value;
                this.BrowsePlanoviEmitiranja.Transaction = value;
                this.StavkaPlana.Transaction = value;
                this.PlanEmitiranja.Transaction = value;
                this.ZauzeceTermina.Transaction = value;
                this.ZauzeceKlijenta.Transaction = value;
                this.ZauzeceKategorije.Transaction = value;
                this.Emitirano.Transaction = value;
                this.Kontakti.Transaction = value;
                this.KategorijePartneri.Transaction = value;
                // Exec appears among the others here. Whatever it runs takes part in the same
                // transaction as the table adapters.
                this.Exec.Transaction = value;
                this.BlokInfo.Transaction = value;
                this.BlokInfoKategorije.Transaction = value;
                this.Citanci.Transaction = value;
                this.CitanciPodstavke.Transaction = value;
                this.ZauzeceCitanci.Transaction = value;
                this.Izvjestaji.Transaction = value;
                this.BlokoviVrijeme.Transaction = value;
                this.Dokumenti.Transaction = value;
                this.Cjenik.Transaction = value;
                this.Artikli.Transaction = value;
                this.CjenikRazredi.Transaction = value;
                this.CijenaArtikla.Transaction = value;
                this.KategorijaArtikla.Transaction = value;
                this.SpotLog.Transaction = value;
                this.SpotArtikl.Transaction = value;
                this.Popusti.Transaction = value;
                this.Fakture.Transaction = value;
                this.FaktureStavka.Transaction = value;
                this.FakturePodstavka.Transaction = value;
                this.FaktureProdukcija.Transaction = value;
                this.FaktureNTR.Transaction = value;
                this.FakturePlaceno.Transaction = value;
                this.FaktureRealizatori.Transaction = value;
                this.PartnerUgovor.Transaction = value;
                this.PartnerUgovorUplate.Transaction = value;
                this.CijenaProdukcije.Transaction = value;
                this.Realizatori.Transaction = value;
                this.PravnaOsoba.Transaction = value;
                this.PravnaOsobaPotpisi.Transaction = value;
                this.Countries.Transaction = value;
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly can swap the shared connection directly; other
        /// callers reach it through the Transaction setter. The getter returns the stored field,
        /// which starts as the constructor's argument.
        /// </summary>
        internal global::System.Data.SqlClient.SqlConnection Connection {
            get {
                return this._connection;
            }
            set {
                // The field is updated first, so the Transaction setter's comparison sees the new
                // connection on its next call. The value is then copied to each adapter, keeping
                // the field and every adapter on the same object.
                this._connection = value;
                // Only each adapter's Connection is changed. The stored _transaction and each
                // adapter's Transaction are left as they were, so when a transaction is in use,
                // assigning Transaction is the way to change both together.
                this.Spotovi.Connection = value;
                this.Partneri.Connection = value;
                this.CjenovniRazredi.Connection = value;
                this.Companies.Connection = value;
                this.Kampanje.Connection = value;
                this.KategorijeSpotova.Connection = value;
                this.Kategorije.Connection = value;
                this.Podstavke.Connection = value;
                this.StavkeTerminskog.Connection = value;
                this.TerminskiUgovori.Connection = value;
                this.Termini.Connection = value;
                this.Users.Connection = value;
                this.BrowsePlanoviEmitiranja.Connection = value;
                this.StavkaPlana.Connection = value;
                this.PlanEmitiranja.Connection = value;
                this.ZauzeceTermina.Connection = value;
                this.ZauzeceKlijenta.Connection = value;
                this.ZauzeceKategorije.Connection = value;
                this.Emitirano.Connection = value;
                this.Kontakti.Connection = value;
                this.KategorijePartneri.Connection = value;
                // Exec follows the same rule as the rest: it always gets the connection assigned
                // here.
                this.Exec.Connection = value;
                this.BlokInfo.Connection = value;
                this.BlokInfoKategorije.Connection = value;
                this.Citanci.Connection = value;
                this.CitanciPodstavke.Connection = value;
                this.ZauzeceCitanci.Connection = value;
                this.Izvjestaji.Connection = value;
                this.BlokoviVrijeme.Connection = value;
                this.Dokumenti.Connection = value;
                this.Cjenik.Connection = value;
                this.Artikli.Connection = value;
                this.CjenikRazredi.Connection = value;
                this.CijenaArtikla.Connection = value;
                this.KategorijaArtikla.Connection = value;
                this.SpotLog.Connection = value;
                this.SpotArtikl.Connection = value;
                this.Popusti.Connection = value;
                this.Fakture.Connection = value;
                this.FaktureStavka.Connection = value;
                this.FakturePodstavka.Connection = value;
                this.FaktureProdukcija.Connection = value;
                this.FaktureNTR.Connection = value;
                this.FakturePlaceno.Connection = value;
                this.FaktureRealizatori.Connection = value;
                this.PartnerUgovor.Connection = value;
                this.PartnerUgovorUplate.Connection = value;
                this.CijenaProdukcije.Connection = value;
                this.Realizatori.Connection = value;
                this.PravnaOsoba.Connection = value;
                this.PravnaOsobaPotpisi.Connection = value;
                // Countries is the last adapter in this list, as in the Transaction setter, and
                // both lists cover the same set of fields.
                this.Countries.Connection = value;
            }
        }
    }
}
