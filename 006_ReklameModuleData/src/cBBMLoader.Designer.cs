namespace ReklameModule.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Data.Odbc;
    using BelveTro.Common;

    public class cBBMLoader : System.ComponentModel.Component
    {
        #region Component Designer generated code
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        private System.Data.Odbc.OdbcDataAdapter daSpotovi;
        private System.Data.Odbc.OdbcCommand odbcSelectCommand5;
        private System.Data.Odbc.OdbcConnection radio;
        private System.Data.Odbc.OdbcDataAdapter daSuradnik;
        private System.Data.Odbc.OdbcCommand odbcSelectCommand3;
        private System.Data.Odbc.OdbcDataAdapter daStavkeTerminskog;
        private System.Data.Odbc.OdbcCommand odbcSelectCommand4;
        private System.Data.Odbc.OdbcDataAdapter daKlijent;
        private System.Data.Odbc.OdbcCommand odbcSelectCommand2;
        private System.Data.Odbc.OdbcConnection gksk;
        private System.Data.Odbc.OdbcDataAdapter daUgovori;
        private System.Data.Odbc.OdbcCommand odbcSelectCommand1;
        private Terminski terminski;
        private OdbcConnection bbmRoot;
        private OdbcDataAdapter daMetaKlijenti;
        private OdbcCommand odbcCommand1;
        private OdbcDataAdapter daGlStat;
        private OdbcCommand odbcCommand2;
        private OdbcConnection radioRoot;
        private System.ComponentModel.Container components = null;

        public cBBMLoader(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

		public cBBMLoader()
		{
			///
			/// This call is required by the Component Designer.
			///
			InitializeComponent();
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.daSpotovi = new System.Data.Odbc.OdbcDataAdapter();
            this.odbcSelectCommand5 = new System.Data.Odbc.OdbcCommand();
            this.radio = new System.Data.Odbc.OdbcConnection();
            this.daSuradnik = new System.Data.Odbc.OdbcDataAdapter();
            this.odbcSelectCommand3 = new System.Data.Odbc.OdbcCommand();
            this.daStavkeTerminskog = new System.Data.Odbc.OdbcDataAdapter();
            this.odbcSelectCommand4 = new System.Data.Odbc.OdbcCommand();
            this.daKlijent = new System.Data.Odbc.OdbcDataAdapter();
            this.odbcSelectCommand2 = new System.Data.Odbc.OdbcCommand();
            this.gksk = new System.Data.Odbc.OdbcConnection();
            this.daUgovori = new System.Data.Odbc.OdbcDataAdapter();
            this.odbcSelectCommand1 = new System.Data.Odbc.OdbcCommand();
            this.terminski = new ReklameModule.Data.Terminski();
            this.bbmRoot = new System.Data.Odbc.OdbcConnection();
            this.daMetaKlijenti = new System.Data.Odbc.OdbcDataAdapter();
            this.odbcCommand1 = new System.Data.Odbc.OdbcCommand();
            this.daGlStat = new System.Data.Odbc.OdbcDataAdapter();
            this.odbcCommand2 = new System.Data.Odbc.OdbcCommand();
            this.radioRoot = new System.Data.Odbc.OdbcConnection();
            ((System.ComponentModel.ISupportInitialize)(this.terminski)).BeginInit();
            // 
            // daSpotovi
            // 
            this.daSpotovi.AcceptChangesDuringFill = false;
            this.daSpotovi.SelectCommand = this.odbcSelectCommand5;
            this.daSpotovi.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "Spot", new System.Data.Common.DataColumnMapping[] {
																														new System.Data.Common.DataColumnMapping("IME", "Naziv"),
																														new System.Data.Common.DataColumnMapping("PORIJEKLO", "PORIJEKLO"),
																														new System.Data.Common.DataColumnMapping("DUZINA", "SpotDuration"),
																														new System.Data.Common.DataColumnMapping("TIP", "TIP"),
																														new System.Data.Common.DataColumnMapping("D_UPIS", "D_UPIS"),
																														new System.Data.Common.DataColumnMapping("OZNAKA", "OZNAKA"),
																														new System.Data.Common.DataColumnMapping("F_NAZIV", "F_NAZIV")})});
            // 
            // odbcSelectCommand5
            // 
            this.odbcSelectCommand5.CommandText = "SELECT IME, PORIJEKLO, DUZINA, TIP, D_UPIS, OZNAKA, F_NAZIV FROM REKL";
            this.odbcSelectCommand5.Connection = this.radio;
            // 
            // radio
            // 
            this.radio.ConnectionString = "MaxBufferSize=2048;DSN=dBASE Files;PageTimeout=5;DefaultDir=C:\\BBM\\BBM.NAR\\DATA\\" +
                "RADIO\\KL_001;DBQ=C:\\BBM\\BBM.NAR\\DATA\\RADIO\\KL_001;DriverId=533";
            // 
            // daSuradnik
            // 
            this.daSuradnik.AcceptChangesDuringFill = false;
            this.daSuradnik.SelectCommand = this.odbcSelectCommand3;
            this.daSuradnik.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "User", new System.Data.Common.DataColumnMapping[] {
																														new System.Data.Common.DataColumnMapping("BROJ", "BROJ"),
																														new System.Data.Common.DataColumnMapping("NAZIV", "Ime")})});
            // 
            // odbcSelectCommand3
            // 
            this.odbcSelectCommand3.CommandText = "SELECT BROJ, NAZIV FROM SUR";
            this.odbcSelectCommand3.Connection = this.radio;
            // 
            // daStavkeTerminskog
            // 
            this.daStavkeTerminskog.AcceptChangesDuringFill = false;
            this.daStavkeTerminskog.SelectCommand = this.odbcSelectCommand4;
            this.daStavkeTerminskog.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "Podstavka", new System.Data.Common.DataColumnMapping[] {
																														   new System.Data.Common.DataColumnMapping("BROJ", "BROJ"),
																														   new System.Data.Common.DataColumnMapping("REKLAMA", "REKLAMA"),
																														   new System.Data.Common.DataColumnMapping("TIP", "TIP"),
																														   new System.Data.Common.DataColumnMapping("DAT_U", "DAT_U"),
																														   new System.Data.Common.DataColumnMapping("TERMIN", "TERMIN"),
																														   new System.Data.Common.DataColumnMapping("TERMIN_U", "TERMIN_U")})});
            // 
            // odbcSelectCommand4
            // 
            this.odbcSelectCommand4.CommandText = "SELECT     BROJ, REKLAMA, TIP, DAT_U, TERMIN, TERMIN_U, MIN_P\r\nFROM       " +
                "  UUI___06";
            this.odbcSelectCommand4.Connection = this.radio;
            // 
            // daKlijent
            // 
            this.daKlijent.AcceptChangesDuringFill = false;
            this.daKlijent.SelectCommand = this.odbcSelectCommand2;
            this.daKlijent.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "Partner", new System.Data.Common.DataColumnMapping[] {
																															new System.Data.Common.DataColumnMapping("BROJ", "BROJ"),
																															new System.Data.Common.DataColumnMapping("NAZIV", "Naziv"),
																															new System.Data.Common.DataColumnMapping("ADRESA", "ADRESA"),
																															new System.Data.Common.DataColumnMapping("GRAD", "GRAD"),
																															new System.Data.Common.DataColumnMapping("ZIRO", "ZIRO"),
																															new System.Data.Common.DataColumnMapping("TEL", "TEL"),
																															new System.Data.Common.DataColumnMapping("UGOVOR", "UGOVOR"),
																															new System.Data.Common.DataColumnMapping("OSOBA", "OSOBA"),
																															new System.Data.Common.DataColumnMapping("RABAT_A", "RABAT_A"),
																															new System.Data.Common.DataColumnMapping("RABAT_M", "RABAT_M"),
																															new System.Data.Common.DataColumnMapping("OPASKA", "OPASKA"),
																															new System.Data.Common.DataColumnMapping("FAX", "FAX"),
																															new System.Data.Common.DataColumnMapping("ROK_PL", "ROK_PL"),
																															new System.Data.Common.DataColumnMapping("BR_CIJENA", "BR_CIJENA"),
																															new System.Data.Common.DataColumnMapping("BR_P_CIJ", "BR_P_CIJ"),
																															new System.Data.Common.DataColumnMapping("BR_P_RAB", "BR_P_RAB"),
																															new System.Data.Common.DataColumnMapping("BR_ST", "BR_ST"),
																															new System.Data.Common.DataColumnMapping("T_KAMATA", "T_KAMATA"),
																															new System.Data.Common.DataColumnMapping("S_KAMATA", "S_KAMATA"),
																															new System.Data.Common.DataColumnMapping("TIP", "TIP"),
																															new System.Data.Common.DataColumnMapping("OZNAKA", "OZNAKA"),
																															new System.Data.Common.DataColumnMapping("IZNOS_1", "IZNOS_1"),
																															new System.Data.Common.DataColumnMapping("IZNOS_2", "IZNOS_2"),
																															new System.Data.Common.DataColumnMapping("IZNOS_3", "IZNOS_3"),
																															new System.Data.Common.DataColumnMapping("IZNOS_4", "IZNOS_4"),
																															new System.Data.Common.DataColumnMapping("KATALOG", "KATALOG"),
																															new System.Data.Common.DataColumnMapping("MAT_BR", "MAT_BR"),
																															new System.Data.Common.DataColumnMapping("D_UPIS", "D_UPIS"),
																															new System.Data.Common.DataColumnMapping("D_PROM", "D_PROM"),
																															new System.Data.Common.DataColumnMapping("REGIJA", "REGIJA"),
																															new System.Data.Common.DataColumnMapping("OSOBA1", "OSOBA1"),
																															new System.Data.Common.DataColumnMapping("OSOBA2", "OSOBA2"),
																															new System.Data.Common.DataColumnMapping("ETIKETA", "ETIKETA"),
																															new System.Data.Common.DataColumnMapping("OPIS", "OPIS"),
																															new System.Data.Common.DataColumnMapping("VIDLJIVO", "VIDLJIVO"),
																															new System.Data.Common.DataColumnMapping("ZEMLJA", "ZEMLJA"),
																															new System.Data.Common.DataColumnMapping("P_CJENIK", "P_CJENIK"),
																															new System.Data.Common.DataColumnMapping("B_CJENIK", "B_CJENIK"),
																															new System.Data.Common.DataColumnMapping("KOMERC", "KOMERC"),
																															new System.Data.Common.DataColumnMapping("POST_BR", "POST_BR"),
																															new System.Data.Common.DataColumnMapping("E_MAIL", "E_MAIL"),
																															new System.Data.Common.DataColumnMapping("INTERNET", "INTERNET"),
																															new System.Data.Common.DataColumnMapping("ZABRANA", "ZABRANA"),
																															new System.Data.Common.DataColumnMapping("PLACANJE", "PLACANJE"),
																															new System.Data.Common.DataColumnMapping("POPUST", "POPUST"),
																															new System.Data.Common.DataColumnMapping("RABAT_GR", "RABAT_GR"),
																															new System.Data.Common.DataColumnMapping("MAX_RABAT", "MAX_RABAT"),
																															new System.Data.Common.DataColumnMapping("MAX_POPUST", "MAX_POPUST"),
																															new System.Data.Common.DataColumnMapping("TIP_1", "TIP_1"),
																															new System.Data.Common.DataColumnMapping("TIP_2", "TIP_2"),
																															new System.Data.Common.DataColumnMapping("O_PROM", "O_PROM"),
																															new System.Data.Common.DataColumnMapping("MP_CIJENA", "MP_CIJENA")})});
            // 
            // odbcSelectCommand2
            // 
            this.odbcSelectCommand2.CommandText = "SELECT     BROJ, NAZIV, TIP\r\nFROM         KD";
            this.odbcSelectCommand2.Connection = this.gksk;
            // 
            // gksk
            // 
            this.gksk.ConnectionString = "MaxBufferSize=16384;DSN=dBASE Files;PageTimeout=5;DefaultDir=C:\\BBM\\BBM\\DATA\\GK" +
                "SK\\KL_002;DBQ=C:\\BBM\\BBM\\DATA\\GKSK\\KL_002;DriverId=533";
            // 
            // daUgovori
            // 
            this.daUgovori.AcceptChangesDuringFill = false;
            this.daUgovori.SelectCommand = this.odbcSelectCommand1;
            this.daUgovori.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "TerminskiUgovor", new System.Data.Common.DataColumnMapping[] {
																															 new System.Data.Common.DataColumnMapping("BROJ", "Naziv"),
																															 new System.Data.Common.DataColumnMapping("DATUM", "Datum"),
																															 new System.Data.Common.DataColumnMapping("E_RABAT", "Rabat"),
																															 new System.Data.Common.DataColumnMapping("E_PROV", "Provizija")})});
            // 
            // odbcSelectCommand1
            // 
            this.odbcSelectCommand1.CommandText = "SELECT     BROJ, DATUM, KLIJENT, SURADNIK, PORIJEKLO, E_RABAT, E_PROV, CIJ_1, CIJ" +
                "_2, CIJ_3, CIJ_4, CIJ_5, CIJ_6\r\nFROM         UG___06";
            this.odbcSelectCommand1.Connection = this.radio;
            // 
            // terminski
            // 
            this.terminski.DataSetName = "Terminski";
            this.terminski.Locale = new System.Globalization.CultureInfo("en-US");
            this.terminski.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // bbmRoot
            // 
            this.bbmRoot.ConnectionString = "Dsn=dBASE Files;maxbuffersize=2048;pagetimeout=5;defaultdir=C:\\BBM\\BBM.NAR\\DATA;" +
                "dbq=C:\\BBM\\BBM.NAR\\DATA;driverid=533";
            // 
            // daMetaKlijenti
            // 
            this.daMetaKlijenti.AcceptChangesDuringFill = false;
            this.daMetaKlijenti.SelectCommand = this.odbcCommand1;
            this.daMetaKlijenti.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "TerminskiUgovor", new System.Data.Common.DataColumnMapping[] {
                                                                                                                             new System.Data.Common.DataColumnMapping("BROJ", "Naziv"),
                                                                                                                             new System.Data.Common.DataColumnMapping("DATUM", "Datum")})});
            // 
            // odbcCommand1
            // 
            this.odbcCommand1.CommandText = "SELECT     BROJ, NAZIV\r\nFROM         KLIJENTI";
            this.odbcCommand1.Connection = this.bbmRoot;
            // 
            // daGlStat
            // 
            this.daGlStat.AcceptChangesDuringFill = false;
            this.daGlStat.SelectCommand = this.odbcCommand2;
            this.daGlStat.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "Spot", new System.Data.Common.DataColumnMapping[] {
                                                                                                                    new System.Data.Common.DataColumnMapping("IME", "Naziv"),
                                                                                                                    new System.Data.Common.DataColumnMapping("PORIJEKLO", "PORIJEKLO"),
                                                                                                                    new System.Data.Common.DataColumnMapping("DUZINA", "Trajanje"),
                                                                                                                    new System.Data.Common.DataColumnMapping("TIP", "TIP"),
                                                                                                                    new System.Data.Common.DataColumnMapping("D_UPIS", "D_UPIS"),
                                                                                                                    new System.Data.Common.DataColumnMapping("OZNAKA", "OZNAKA"),
                                                                                                                    new System.Data.Common.DataColumnMapping("F_NAZIV", "F_NAZIV")})});
            // 
            // odbcCommand2
            // 
            this.odbcCommand2.CommandText = "SELECT     GL__STAT.*\r\nFROM         GL__STAT";
            this.odbcCommand2.Connection = this.radioRoot;
            // 
            // radioRoot
            // 
            this.radioRoot.ConnectionString = "Dsn=dBASE Files;maxbuffersize=2048;pagetimeout=5;defaultdir=C:\\BBM\\BBM.NAR\\DATA" +
                "\\RADIO;dbq=C:\\BBM\\BBM.NAR\\DATA\\RADIO;driverid=533";
            ((System.ComponentModel.ISupportInitialize)(this.terminski)).EndInit();
        }
		#endregion
        #endregion

        private int _companyID;
        private int _userID;
        private Dictionary<int, int> _bbmTerminOdSata;
        private string _bbmRoot;

        public void UcitajBBM(Terminski Terminski, BBM_TablesData BBM_Tables, List<int> Years, int CompanyID, int UserID)
        {
            terminski=Terminski;
            _companyID = CompanyID;
            _userID = UserID;
            
            terminski.EnforceConstraints = false;
            //
            // Fillanje dataset-a
            //
            daKlijent.Fill(terminski);
            daSuradnik.Fill(terminski);
            daSpotovi.Fill(terminski);
            //
            // Sredjivanje podataka
            SrediPartner();
            SrediUser();
            SrediSpot();
            DodajKategorije();
            PripremiTermine(BBM_Tables);
            
            UcitajUgovore(Years);
            ZbrojiPodstavke();
            VlasniciUgovora(CompanyID);
            KombinirajUgovore();
            CijeneRbrUgovora();

            ObrisiPrazneUgovore();
            ObrisiViskaKolone();
            SrediBBM_Slova(terminski.Partner, "Naziv");
            SrediBBM_Slova(terminski.Spot, "SpotTitle");
            SrediBBM_Slova(terminski.User, "Ime");
            
            AzurirajBlokove();

            try
            {
                terminski.EnforceConstraints = true;
            }
            catch (Exception ex)
            {
                Logger.Info(ex.Message);
                DataSetUtils.PrintAllErrs(terminski);                
            }
        }

        private void AzurirajBlokove()
        {
            foreach (Terminski.PlanEmitiranjaRow planRow in terminski.PlanEmitiranja)
            {
                Logger.Info(String.Format("Plan na dan {0}", planRow.Datum.ToShortDateString()));
                Trace.Indent();
                Terminski.StavkaPlanaRow[] stavkeRows = (Terminski.StavkaPlanaRow[])
                    terminski.StavkaPlana.Select("PlanEmitiranjaID=" + planRow.PlanEmitiranjaID.ToString(), "Vrijeme");
                if (stavkeRows.Length != 0)
                {
                    byte blok = 1;
                    DateTime stariVrijed = stavkeRows[0].Vrijeme;
                    int terminID = stavkeRows[0].PodstavkaRow.TerminID;
                    foreach (Terminski.StavkaPlanaRow stavkaPlanaid in stavkeRows)
                    {
                        if (terminID != stavkaPlanaid.PodstavkaRow.TerminID)
                        {
                            Logger.Info("");
                            blok = 1;
                            terminID = stavkaPlanaid.PodstavkaRow.TerminID;
                        }
                        else if (stariVrijed < stavkaPlanaid.Vrijeme)
                        {
                            blok++;
                        }
                        if (stavkaPlanaid.Blok != blok)
                            stavkaPlanaid.Blok = blok;
                        stariVrijed = stavkaPlanaid.Vrijeme + new TimeSpan(0, 0, 6, 0);
                        Logger.Info(String.Format("  vrijeme {0} trajanje {1} termin {2} blok {3}",
                            stavkaPlanaid.Vrijeme.ToLongTimeString(),
                            new TimeSpan(0, 0, 0, 0, stavkaPlanaid.PodstavkaRow.StavkaTerminskogRow.comm_SPOTOVIRow.SpotDuration),
                            stavkaPlanaid.PodstavkaRow.TerminID,
                            stavkaPlanaid.Blok));
                    }
                    Trace.Unindent();
                }
            }
        }

        private void UcitajUgovore(List<int> Years)
        {
            Trace.Indent();
            Logger.Info("Ucitavanje ugovora...");
            terminski.TerminskiUgovor.Columns.Add("GODINA", typeof(int));
            terminski.Podstavka.Columns.Add("GODINA", typeof(int));
            foreach (int year in Years)
            {
                string temp = daUgovori.SelectCommand.CommandText;
                ReplaceFROM(ref temp, "UG___" + year.ToString().Substring(2, 2));
                daUgovori.SelectCommand.CommandText = temp;
                daUgovori.Fill(terminski);
                temp = daStavkeTerminskog.SelectCommand.CommandText;
                ReplaceFROM(ref temp, "UUI___" + year.ToString().Substring(2, 2));
                daStavkeTerminskog.SelectCommand.CommandText = temp;
                daStavkeTerminskog.Fill(terminski);
                ObrisiPrazneRedove(terminski.Podstavka, "BROJ");
                PuniGodinu(terminski.TerminskiUgovor, year);
                PuniGodinu(terminski.Podstavka, year);
                SrediPodstavke(year);
            }
            terminski.TerminskiUgovor.Columns.Remove("GODINA");
            terminski.Podstavka.Columns.Remove("GODINA");
            Trace.Unindent();
        }

        private void ObrisiPrazneRedove(DataTable Table, string ColumnName)
        {
            bool obrisao = true;
            while (obrisao)
            {
                obrisao = false;
                foreach (DataRow row in Table.Rows)
                {
                    if (row.IsNull(ColumnName))
                    {
                        row.Delete();
                        obrisao = true;
                        break;
                    }
                }
            }
        }

        private void PuniGodinu(DataTable Table, int Godina)
        {
            foreach (DataRow row in Table.Rows)
            {
                if (row.IsNull("GODINA"))
                {
                    row["GODINA"] = Godina;
                }
            }
        }

        private void SrediPodstavke(int Godina)
        {
            Logger.Info("Sredjivanje podstavki... " + Godina.ToString());
            Trace.Indent();
            foreach (Terminski.PodstavkaRow podstavka in terminski.Podstavka)
            {
                if (!podstavka.IsNull("BROJ") && ((int)podstavka["GODINA"]) == Godina)
                {
                    Terminski.TerminRow term = FindTermin(int.Parse((string)podstavka["TERMIN_U"]) - 1);
                    int spotID = FindSpotByIme(podstavka["REKLAMA"].ToString());
                    DateTime datum = BBMDatum(podstavka["DAT_U"].ToString());
                    int reklUgovorID = FindTerminskiByBroj(podstavka["BROJ"].ToString(), Godina);
                    Terminski.StavkaTerminskogRow stavkaRow = AddOrFindStavkaTerminskog(spotID, reklUgovorID, datum, term);
                    podstavka.BrojEmitiranja = 1;
                    podstavka.StavkaTerminskogRow = stavkaRow;
                    podstavka.TerminRow = term;
                    podstavka.Datum = datum;
                    if (podstavka.IsNull("PosebnoPozicioniranje"))
                    {
                        podstavka.PosebnoPozicioniranje = false;
                    }
                    stavkaRow.Cijena = IzracunajCijenu(stavkaRow.TerminskiUgovorRow, term);
                    
                    if (!podstavka.IsNull("MIN_P") && (string)podstavka["MIN_P"] != "")
                    {
                        Terminski.StavkaPlanaRow planRow = terminski.StavkaPlana.NewStavkaPlanaRow();
                        planRow.PodstavkaRow = podstavka;
                        int minuta;
                        if (!int.TryParse(((string)podstavka["MIN_P"]).Substring(0, 2), out minuta))
                            minuta = 0;
                        int sekunda;
                        if (!int.TryParse(((string)podstavka["MIN_P"]).Substring(2, 2), out sekunda))
                            sekunda = 0;
                        if (minuta > 59)
                        {
                            minuta = 59;
                            sekunda = 59;
                        }
                        planRow.Vrijeme = new DateTime(podstavka.Datum.Year, podstavka.Datum.Month
                            , podstavka.Datum.Day, podstavka.TerminRow.VrijemeOd.Hour, minuta, sekunda);
                        planRow.PlanEmitiranjaRow = AddOrFindPlanEmitiranja(podstavka.Datum);
                        planRow.Blok = 1;
                        terminski.StavkaPlana.AddStavkaPlanaRow(planRow);
                    }
                }
            }
            Trace.Unindent();
        }

        private Terminski.PlanEmitiranjaRow AddOrFindPlanEmitiranja(DateTime Datum)
        {
            Terminski.PlanEmitiranjaRow[] arr = (Terminski.PlanEmitiranjaRow[])
                terminski.PlanEmitiranja.Select("Datum=" + SQLFormatter.FormatDateTime(Datum) + " AND CompanyID=" + _companyID.ToString());
            if (arr.Length == 0)
            {
                Terminski.PlanEmitiranjaRow newPlanRow = terminski.PlanEmitiranja.NewPlanEmitiranjaRow();
                newPlanRow.Datum = Datum;
                newPlanRow.CompanyID = _companyID;
                newPlanRow.IzradioID = _userID;
                terminski.PlanEmitiranja.AddPlanEmitiranjaRow(newPlanRow);
                return newPlanRow;
            }
            else
            {
                return arr[0];
            }            
        }

        private int FindTerminskiByBroj(string Broj, int Godina)
        {
            return ((Terminski.TerminskiUgovorRow)terminski.TerminskiUgovor.Select("NAZIV='" + Broj.Replace("'", "''") + "' AND GODINA=" + Godina.ToString())[0]).TerminskiUgovorID;
        }

        private Terminski.StavkaTerminskogRow AddOrFindStavkaTerminskog(int SpotID, int TerminskiUgovorID, DateTime Datum, Terminski.TerminRow TerminRow)
        {
            Terminski.StavkaTerminskogRow[] rows = (Terminski.StavkaTerminskogRow[])terminski.StavkaTerminskog.Select("SpotID=" + SpotID.ToString()
                + " AND TerminskiUgovorID=" + TerminskiUgovorID.ToString() + " AND CjenovniRazredID=" + TerminRow.CijenovniRazredID.ToString());
            Terminski.StavkaTerminskogRow ret;
            if (rows.Length == 0)
            {
                ret = terminski.StavkaTerminskog.NewStavkaTerminskogRow();
                ret.SpotID = SpotID;
                ret.DatumDo = Datum;
                ret.DatumOd = Datum;
                ret.TerminskiUgovorID = TerminskiUgovorID;
                ret.BrojEmitiranja = 1;
                ret.CjenikRazrediRow = TerminRow.CijenovniRazredRow.GetCjenikRazrediRows()[0];
                ret.RBR = 1;
                terminski.StavkaTerminskog.AddStavkaTerminskogRow(ret);
            }
            else
            {
                ret = rows[0];
                if (ret.DatumDo < Datum)
                {
                    ret.DatumDo = Datum;
                }
                if (ret.DatumOd > Datum)
                {
                    ret.DatumOd = Datum;
                }
                ret.BrojEmitiranja++;
            }
            return ret;
        }

        private void ReplaceFROM(ref string SelectString, string TableName)
        {
            SelectString = SelectString.Substring(0, SelectString.LastIndexOf("FROM") + 4) + " " + TableName;
        }

        private void ObrisiPrazneUgovore()
        {
            bool obrisao = true;
            while (obrisao)
            {
                obrisao = false;
                foreach (Terminski.TerminskiUgovorRow ugovor in terminski.TerminskiUgovor)
                {
                    if (ugovor.GetStavkaTerminskogRows().Length == 0)
                    {
                        Logger.Info("obrisao: " + ugovor.Naziv);
                        ugovor.Delete();
                        obrisao = true;
                        break;
                    }
                }
            }
        }

        private void CijeneRbrUgovora()
        {
            foreach (Terminski.TerminskiUgovorRow ugovor in terminski.TerminskiUgovor)
            {
                decimal brojac;
                brojac = 0;
                int rbr = 1;
                foreach (Terminski.StavkaTerminskogRow row in ugovor.GetStavkaTerminskogRows())
                {
                    row.RBR = rbr++;
                    brojac += row.Cijena * row.BrojEmitiranja;
                }
                ugovor.UkupnaCijena = brojac;
            }
        }

        private void KombinirajUgovore()
        {
            foreach (Terminski.TerminskiUgovorRow zaPripoj in terminski.TerminskiUgovor)
            {
                if (zaPripoj.GetStavkaTerminskogRows().Length != 0)
                {
                    Terminski.TerminskiUgovorRow[] rowsZaPosp = PronadjiZaMerge(zaPripoj);
                    if (rowsZaPosp != null)
                    {
                        foreach (Terminski.TerminskiUgovorRow pripojenRow in rowsZaPosp)
                        {
                            if (pripojenRow.GetStavkaTerminskogRows().Length != 0)
                            {
                                DateTime datum1, datum2;
                                //moram ispraviti datume, koristeći samo one stavke koje pripadaju zaPripoj
                                //ovo je radjeno jer stavkeugovora koje pripadaju pripojenRow ce se prebaciti u ZaPripoj
                                //postoje slučajevi gdje pripojeni ugovori dolaze nakon ugovora koji ga pripojuju tako da 
                                //bi to onda utjecalo na datume interval
                                //ovakim nacinom ovaj gore problem se riješava
                                GetIntervalStavki(zaPripoj, out datum1, out datum2);

                                DateTime datum3, datum4;
                                GetIntervalStavki(pripojenRow, out datum3, out datum4);

                                if (DateTimeInterval.Overlaps(new DateTimeInterval(datum1, datum2), new DateTimeInterval(datum3, datum4)))
                                {
                                    foreach (Terminski.StavkaTerminskogRow row in pripojenRow.GetStavkaTerminskogRows())
                                    {
                                        row.TerminskiUgovorID = zaPripoj.TerminskiUgovorID;
                                    }
                                    zaPripoj.Naziv = zaPripoj.Naziv + ";" + pripojenRow.Naziv;
                                    if (zaPripoj.Naziv.Length > 80)
                                    {
                                        zaPripoj.Naziv = zaPripoj.Naziv.Substring(0, 80);
                                    }
                                }
                            }
                        }
                        Logger.Info(zaPripoj.Naziv);
                    }
                }
            }
        }

        private void VlasniciUgovora(int CompanyID)
        {
            foreach (Terminski.TerminskiUgovorRow ugovor in terminski.TerminskiUgovor)
            {
                if (!ugovor.IsNull("KLIJENT") && !ugovor.IsNull("SURADNIK"))
                {
                    int? vlasnikID = FindPartnerByBroj(ugovor["KLIJENT"].ToString());
                    switch ((string)ugovor["PORIJEKLO"])
                    {
                        case "A":
                            if (vlasnikID.HasValue)
                            {
                                ugovor.AgencijaID = vlasnikID.Value;
                                break;
                            }
                            ugovor.SetAgencijaIDNull();
                            break;
                        case "V":
                            if (!vlasnikID.HasValue)
                            {
                                ugovor.SetKlijentIDNull();
                                break;
                            }
                            ugovor.KlijentID = vlasnikID.Value;
                            break;
                    }

                    int? odradioID = FindUserByBroj(ugovor["SURADNIK"].ToString());
                    if (odradioID.HasValue)
                    {
                        ugovor.OdradioID = odradioID.Value;
                    }
                    else
                    {
                        ugovor.SetOdradioIDNull();
                    }

                    ugovor.CompanyID = CompanyID;
                }
            }
        }

        private void ZbrojiPodstavke()
        {
            terminski.Podstavka.Columns.Add("rijesen", typeof(bool));
            terminski.Podstavka.Columns.Add("brisati", typeof(bool));
            foreach (Terminski.PodstavkaRow podstavka in terminski.Podstavka)
            {
                if (podstavka.IsNull("rijesen"))
                {
                    podstavka["rijesen"] = true;
                    Terminski.PodstavkaRow[] rows = (Terminski.PodstavkaRow[])terminski.Podstavka
                        .Select("StavkaTerminskogID=" + podstavka.StavkaTerminskogID + " AND TerminID=" + podstavka.TerminID
                        + " AND Datum=" + SQLFormatter.FormatDateTime(podstavka.Datum) + " AND PodStavkaID<>" + podstavka.PodStavkaID
                        + " AND rijesen is null");
                    if (rows.Length != 0)
                    {
                        int sum = 0;
                        foreach (Terminski.PodstavkaRow r in rows)
                        {
                            sum += r.BrojEmitiranja;
                            r["brisati"] = true;
                            r["rijesen"] = true;
                        }
                        podstavka.BrojEmitiranja += sum;
                    }
                }
            }
            foreach (DataRow row in terminski.Podstavka.Select("brisati=true"))
            {
                row.Delete();
            }
            terminski.Podstavka.Columns.Remove("rijesen");
            terminski.Podstavka.Columns.Remove("brisati");
        }

        private void PripremiTermine(BBM_TablesData BBM_Tables)
        {
            _bbmTerminOdSata = new Dictionary<int, int>();
            for (int sat = 0; sat < 24; sat++)
            {
                for (int i = 1; i <= 6; i++)
                {
                    foreach (string term in BBM_Tables.GetParam("TERMIN_" + i.ToString()).Split(','))
                    {
                        if (term == (sat + 1).ToString())
                        {
                            _bbmTerminOdSata[sat] = i;
                            break;
                        }
                    }
                    if (_bbmTerminOdSata.ContainsKey(sat)) break;
                }
            }
        }

        private decimal IzracunajCijenu(Terminski.TerminskiUgovorRow Terminski, Terminski.TerminRow Termin)
        {
            return (decimal)((double)Terminski["CIJ_" + BBM_Termin(Termin.VrijemeOd.Hour)]);
        }

        private int BBM_Termin(int SatOd)
        {
            return _bbmTerminOdSata[SatOd];
        }

        private void GetIntervalStavki(Terminski.TerminskiUgovorRow TerminskiUgovor, out DateTime DatumOd, out DateTime DatumDo)
        {
            Terminski.StavkaTerminskogRow[] vrijeme = TerminskiUgovor.GetStavkaTerminskogRows();
            DatumOd = vrijeme[0].DatumOd;
            DatumDo = vrijeme[0].DatumDo;

            for (int i = 1; i < vrijeme.Length; i++)
            {
                if (vrijeme[i].DatumOd < DatumOd)
                    DatumOd = vrijeme[i].DatumOd;

                if (vrijeme[i].DatumDo > DatumDo)
                    DatumDo = vrijeme[i].DatumDo;
            }
        }

        private void DodajKategorije()
        {
            foreach (Terminski.SpotRow spot in terminski.Spot)
            {
                if (!spot.IsNull("OZNAKA"))
                {
                    Terminski.KategorijaRow katRow = terminski.Kategorija.FindOrCreateKategorija((string)spot["OZNAKA"]);
                    terminski.KategorijaSpota.AddKategorijaSpotaRow(spot, katRow);
                }
            }
        }

        private Terminski.TerminskiUgovorRow[] PronadjiZaMerge(Terminski.TerminskiUgovorRow terminskiUgovorRow)
        {
            string uvjet = "TerminskiUgovorID<>" + terminskiUgovorRow.TerminskiUgovorID;
            if (terminskiUgovorRow.IsOdradioIDNull())
            {
                uvjet += " AND OdradioID IS NULL";
            }
            else
            {
                uvjet += " AND OdradioID=" + terminskiUgovorRow.OdradioID;
            }
            if (terminskiUgovorRow.IsKlijentIDNull())
            {
                uvjet += " AND KlijentID IS NULL";
            }
            else
            {
                uvjet += " AND KlijentID=" + terminskiUgovorRow.KlijentID;
            }
            if (terminskiUgovorRow.IsAgencijaIDNull())
            {
                uvjet += " AND AgencijaID IS NULL";
            }
            else
            {
                uvjet += " AND AgencijaID=" + terminskiUgovorRow.AgencijaID;
            }
            uvjet += " AND Datum=" + SQLFormatter.FormatDateTime(terminskiUgovorRow.Datum);
            uvjet += " AND Provizija=" + SQLFormatter.FormatDouble(terminskiUgovorRow.Provizija);
            uvjet += " AND Rabat=" + SQLFormatter.FormatDouble(terminskiUgovorRow.Rabat);
            Terminski.TerminskiUgovorRow[] ret = (Terminski.TerminskiUgovorRow[])terminski.TerminskiUgovor.Select(uvjet);
            if (ret.Length != 0)
            {
                return ret;
            }
            else
            {
                return null;
            }
        }

        private void SrediBBM_Slova(DataTable Table, string ColumnName)
        {
            foreach (DataRow row in Table.Rows)
            {
                row[ColumnName] = ReplaceBBM_Slova((string)row[ColumnName]);
            }
        }

        private string ReplaceBBM_Slova(string InputString)
        {
            return InputString.Replace('@', 'Ž')
                .Replace('[', 'Š')
                .Replace('\\', 'Đ')
                .Replace('^', 'Č')
                .Replace(']', 'Ć')
                .Replace('`', 'ž')
                .Replace('{', 'š')
                .Replace('|', 'đ')
                .Replace('~', 'č')
                .Replace('}', 'ć');
        }

        private void SrediPartner()
        {
            foreach (Terminski.PartnerRow partner in terminski.Partner)
            {
                if (!partner.IsNull("TIP") && ((string)partner["TIP"]) == "A")
                {
                    partner.Agencija = true;
                }
                if (partner.IsNull("FPPartnerID"))
                {
                    partner.FPPartnerID = Guid.NewGuid();
                }
                if (partner.IsNull("Agencija"))
                {
                    partner.Agencija = false;
                }
            }
        }

        private void SrediSpot()
        {
            foreach (Terminski.SpotRow spot in terminski.Spot)
            {
                if (spot.IsNull("Cobranding"))
                {
                    spot.Cobranding = false;
                }
                if (spot.IsNull("AutoArchive"))
                {
                    spot.AutoArchive = false;
                }
                if (spot.IsNull("AutoDelete"))
                {
                    spot.AutoDelete = false;
                }
                if (spot.IsNull("PosebnoPozicioniranje"))
                {
                    spot.PosebnoPozicioniranje = false;
                }
                spot.SpotTitle = (string)spot["NAZIV"];
                spot.SpotDuration *= 1000;
            }
        }

        private void SrediUser()
        {
            foreach (Terminski.UserRow user in terminski.User)
            {
                if (user.IsLoginNull())
                {
                    user.Login = Guid.NewGuid().ToString().Replace("-", "").Replace("{", "").Replace("}", "");
                }
                if (user.IsImeNull())
                {
                    user.Ime = Guid.NewGuid().ToString();
                }
            }
        }

        private void ObrisiViskaKolone()
        {
            terminski.Podstavka.Columns.Remove("BROJ");
            terminski.Podstavka.Columns.Remove("REKLAMA");
            terminski.Podstavka.Columns.Remove("TIP");
            terminski.Podstavka.Columns.Remove("DAT_U");
            terminski.Podstavka.Columns.Remove("TERMIN");
            terminski.Podstavka.Columns.Remove("TERMIN_U");

            terminski.TerminskiUgovor.Columns.Remove("KLIJENT");
            terminski.TerminskiUgovor.Columns.Remove("SURADNIK");
            terminski.TerminskiUgovor.Columns.Remove("PORIJEKLO");

            terminski.Partner.Columns.Remove("BROJ");
            terminski.Partner.Columns.Remove("TIP");

            terminski.User.Columns.Remove("BROJ");

            terminski.Spot.Columns.Remove("PORIJEKLO");
            terminski.Spot.Columns.Remove("TIP");
            terminski.Spot.Columns.Remove("D_UPIS");
            terminski.Spot.Columns.Remove("OZNAKA");
            terminski.Spot.Columns.Remove("F_NAZIV");
        }

        public string BBM_RootDirectory
        {
            get
            {
                return _bbmRoot;
            }
            set
            {
                if (value.EndsWith("\\"))
                {
                    throw new ArgumentException("nemoj mi slati direktorij sa \\ na kraju!");
                }
                _bbmRoot = value;
                bbmRoot.ConnectionString = DBF_ConnectionString(_bbmRoot);
                radioRoot.ConnectionString = DBF_ConnectionString(_bbmRoot + "\\RADIO");
            }
        }

        private void SetKlijentDir()
        {
            radio.ConnectionString = DBF_ConnectionString(KlijentDir());
        }

        private string KlijentDir()
        {
            return _bbmRoot + "\\RADIO\\KL_" + String.Format("{0:d3}", _klijent);
        }

        private string DBF_ConnectionString(string Directory)
        {
            return "MaxBufferSize=2048;DSN=dBASE Files;PageTimeout=5;DefaultDir=" + Directory
                + ";DBQ=" + Directory + ";DriverId=533";
        }

        private int? FindPartnerByBroj(string Broj)
        {
            DataRow[] rows = terminski.Partner.Select("BROJ='" + Broj.Replace("'", "''") + "'");
            if (rows.Length == 0)
            {
                return null;
            }
            else
            {
                return ((Terminski.PartnerRow)rows[0]).PartnerID;
            }
        }

        private int? FindUserByBroj(string Broj)
        {
            System.Data.DataRow[] rows = terminski.User.Select("BROJ='" + Broj.Replace("'", "''") + "'");
            if (rows.Length == 0)
            {
                return null;
            }
            else
            {
                return ((Terminski.UserRow)rows[0]).UserID;
            }
        }

        private Terminski.TerminRow FindTermin(int Sat)
        {
            if (Sat == 24)
            {
                Sat = 0;
            }
            foreach (Terminski.TerminRow row in terminski.Termin)
            {
                if (row.VrijemeOd.Hour == Sat)
                {
                    return row;
                }
            }
            Logger.Info("nema termina za sat=" + Sat);
            return null;
        }

        private int FindSpotByIme(string Ime)
        {
            return ((Terminski.SpotRow)terminski.Spot.Select("Naziv='" + Ime.Replace("'", "''") + "'")[0]).SpotID;
        }

        private DateTime BBMDatum(string BBM_Datum)
        {
            int godina = ((int)BBM_Datum[0]) - 'A' + 1991;
            int mjesec = ((int)BBM_Datum[1]) - 'A' + 1;
            int dan = ((int)BBM_Datum[2]) - 'A' + 1;
            return new DateTime(godina, mjesec, dan);
        }
        private int _klijent;

        public void GetMetaData(BBM_TablesData BBM_Tables)
        {
            daMetaKlijenti.Fill(BBM_Tables.KLIJENTI);
            daGlStat.Fill(BBM_Tables.STAT);
        }

        public int Klijent
        {
            get
            {
                return _klijent;
            }
            set
            {
                _klijent = value;
                SetKlijentDir();
            }
        }

        public System.Collections.Generic.List<int> GetGodine()
        {
            System.IO.DirectoryInfo tekKlDir = new System.IO.DirectoryInfo(KlijentDir());
            System.Collections.Generic.List<int> ret = new List<int>();
            if (tekKlDir.Exists)
            {
                foreach (System.IO.FileInfo fileInfo in tekKlDir.GetFiles("UG___??.DBF"))
                {
                    int godina = int.Parse(fileInfo.Name.Substring(5, 2));
                    if (godina > 80)
                    {
                        godina += 1900;
                    }
                    else
                    {
                        godina += 2000;
                    }
                    ret.Add(godina);
                }
                ret.Sort();
            }
            return ret;
        }
    }
}
