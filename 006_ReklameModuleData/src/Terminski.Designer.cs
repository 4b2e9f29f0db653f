using System;

namespace ReklameModule.Data {
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("Terminski")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public partial class Terminski : global::System.Data.DataSet {
        private SpotDataTable tableSpot;
        private TerminskiUgovorDataTable tableTerminskiUgovor;
        private PartnerDataTable tablePartner;
        private UserDataTable tableUser;
        private KampanjaDataTable tableKampanja;
        private StavkaTerminskogDataTable tableStavkaTerminskog;
        private CijenovniRazredDataTable tableCijenovniRazred;
        private TerminDataTable tableTermin;
        private KategorijaSpotaDataTable tableKategorijaSpota;
        private KategorijaDataTable tableKategorija;
        private PodstavkaDataTable tablePodstavka;
        private CompanyDataTable tableCompany;
        private PlanEmitiranjaDataTable tablePlanEmitiranja;
        private StavkaPlanaDataTable tableStavkaPlana;
        private BrowsePlanoviEmitiranjaDataTable tableBrowsePlanoviEmitiranja;
        private EmitiranoDataTable tableEmitirano;
        private KontaktiDataTable tableKontakti;
        private KategorijePartneriDataTable tableKategorijePartneri;
        private ZauzeceKlijentaDataTable tableZauzeceKlijenta;
        private BlokInfoDataTable tableBlokInfo;
        private BlokInfoKategorijeDataTable tableBlokInfoKategorije;
        private CitanciPodstavkeDataTable tableCitanciPodstavke;
        private ZauzeceCitanciDataTable tableZauzeceCitanci;
        private CitanciDataTable tableCitanci;
        private ZauzeceTerminaDataTable tableZauzeceTermina;
        private IzvjestajiDataTable tableIzvjestaji;
        private BlokoviVrijemeDataTable tableBlokoviVrijeme;
        private ZauzeceKategorijeDataTable tableZauzeceKategorije;
        private DokumentiDataTable tableDokumenti;
        private ArtikliDataTable tableArtikli;
        private CjenikDataTable tableCjenik;
        private CjenikRazrediDataTable tableCjenikRazredi;
        private CijenaArtiklaDataTable tableCijenaArtikla;
        private KategorijeArtiklaDataTable tableKategorijeArtikla;
        private SpotLogDataTable tableSpotLog;
        private SpotArtiklDataTable tableSpotArtikl;
        private PopustiDataTable tablePopusti;
        private FaktureDataTable tableFakture;
        private FakturePlacenoDataTable tableFakturePlaceno;
        private PartnerUgovorDataTable tablePartnerUgovor;
        private PartneriUgovoriUplateDataTable tablePartneriUgovoriUplate;
        private PartneriParametersDataTable tablePartneriParameters;
        private CijenaProdukcijeDataTable tableCijenaProdukcije;
        private FakturePodstavkaDataTable tableFakturePodstavka;
        private FaktureProdukcijaDataTable tableFaktureProdukcija;
        private FaktureStavkaDataTable tableFaktureStavka;
        private FaktureNTRDataTable tableFaktureNTR;
        private REALIZATORIDataTable tableREALIZATORI;
        private PravnaOsobaDataTable tablePravnaOsoba;
        private BlokoviAltDataTable tableBlokoviAlt;
        private PravnaOsobaPotpisiDataTable tablePravnaOsobaPotpisi;
        private FaktureRealizatoriDataTable tableFaktureRealizatori;
        private CountriesDataTable tableCountries;
        private PosebnoPozicioniranjeDataTable tablePosebnoPozicioniranje;
        private UnosTablicomDataTable tableUnosTablicom;
        private VrstaIzvjestajaDataTable tableVrstaIzvjestaja;
        private LogInfoDataTable tableLogInfo;
        private CompanyParametersDataTable tableCompanyParameters;
        private global::System.Data.DataRelation relationFK_Partner_PartnerUgovor;
        private global::System.Data.DataRelation relationFK_Company_PartnerUgovor;
        private global::System.Data.DataRelation relationKategorijaSpot;
        private global::System.Data.DataRelation relationFK_Spot_KategorijaSpota;
        private global::System.Data.DataRelation relationKampanjaUgovora;
        private global::System.Data.DataRelation relationOdradio;
        private global::System.Data.DataRelation relationUgovoritelj;
        private global::System.Data.DataRelation relationAgencijaUgovora;
        private global::System.Data.DataRelation relationOglasivacUgovora;
        private global::System.Data.DataRelation relationCompanyTerminskog;
        private global::System.Data.DataRelation relationFK_PartnerUgovor_TerminskiUgovor;
        private global::System.Data.DataRelation relationPartneriUgovoriUplate_TerminskiUgovor;
        private global::System.Data.DataRelation relationStavkeTerminskog;
        private global::System.Data.DataRelation relationFK_CjenikRazredi_StavkaTerminskog;
        private global::System.Data.DataRelation relationSpotStavke;
        private global::System.Data.DataRelation relationPodstavkaStavke;
        private global::System.Data.DataRelation relationTerminPodstavke;
        private global::System.Data.DataRelation relationPartner_SpotFrom;
        private global::System.Data.DataRelation relationSpotCompany;
        private global::System.Data.DataRelation relationOglasivacSpota;
        private global::System.Data.DataRelation relationAgencijaSpota;
        private global::System.Data.DataRelation relationFK_Partner_User;
        private global::System.Data.DataRelation relationPartnerKategorije;
        private global::System.Data.DataRelation relationKategorijePartner;
        private global::System.Data.DataRelation relationPartnerKontakti;
        private global::System.Data.DataRelation relationCijenovniRazredTermina;
        private global::System.Data.DataRelation relationFK_Company_PlanEmitiranja;
        private global::System.Data.DataRelation relationOdobrio_PlanEmitiranja;
        private global::System.Data.DataRelation relationIzradio_PlanEmitiranja;
        private global::System.Data.DataRelation relationFK_Podstavka_StavkaPlana;
        private global::System.Data.DataRelation relationPlanStavke;
        private global::System.Data.DataRelation relationEmitiranoStavkaPlana;
        private global::System.Data.DataRelation relationFK_Podstavka_CitanciPodstavke;
        private global::System.Data.DataRelation relationFK_Citanci_CitanciPodstavke;
        private global::System.Data.DataRelation relationFK_Citanci_ZauzeceCitanci;
        private global::System.Data.DataRelation relationFK_Spot_Citanci;
        private global::System.Data.DataRelation relationFK_User_Izvjestaj;
        private global::System.Data.DataRelation relationFK_Company_Izvjestaj;
        private global::System.Data.DataRelation relationFK_TerminskiUgovor_Dokumenti;
        private global::System.Data.DataRelation relationFK_User_Dokumenti;
        private global::System.Data.DataRelation relationFK_KategorijeArtikla_Artikli;
        private global::System.Data.DataRelation relationFK_Company_Cjenik;
        private global::System.Data.DataRelation relationFK_Cjenik_CijenaProdukcije;
        private global::System.Data.DataRelation relationFK_Cjenik_CjenikRazredi;
        private global::System.Data.DataRelation relationFK_CijenovniRazred_CjenikRazredi;
        private global::System.Data.DataRelation relationFK_CjenikRazredi_CijenaArtikla;
        private global::System.Data.DataRelation relationfk_ArtiklID;
        private global::System.Data.DataRelation relationFK_Spot_SpotLog;
        private global::System.Data.DataRelation relationFK_User_SpotLog;
        private global::System.Data.DataRelation relationFK_Spot_SpotArtikl;
        private global::System.Data.DataRelation relationFK_Artikli_SpotArtikl;
        private global::System.Data.DataRelation relationFK_Company_Popusti;
        private global::System.Data.DataRelation relationFK_Company_CompanyParameters;
        private global::System.Data.DataRelation relationFK_User_Fakture1;
        private global::System.Data.DataRelation relationFK_PravnaOsoba_Fakture;
        private global::System.Data.DataRelation relationFK_User_Fakture;
        private global::System.Data.DataRelation relationFK_comm_FAKTURE_PLACENO_comm_FAKTURE;
        private global::System.Data.DataRelation relationFK_Partner_PartneriParameters;
        private global::System.Data.DataRelation relationFK_Company_PartneriParameters;
        private global::System.Data.DataRelation relationFK_comm_FAKTURE_PODSTAVKA_comm_FAKTURE_STAVKA;
        private global::System.Data.DataRelation relationFK_comm_FAKTURE_PRODUKCIJA_comm_FAKTURE_STAVKA;
        private global::System.Data.DataRelation relationFK_Fakture_FaktureStavka;
        private global::System.Data.DataRelation relationFK_FaktureStavka_FaktureNTR;
        private global::System.Data.DataRelation relationFK_TerminskiUgovor_REALIZATORI;
        private global::System.Data.DataRelation relationFK_PlanEmitiranja_BlokoviAlt;
        private global::System.Data.DataRelation relationFK_PravnaOsoba_PravnaOsobaPotpisi;
        private global::System.Data.DataRelation relationFK_Company_FaktureRealizatori;
        private global::System.Data.DataRelation relationFK_Fakture_FaktureRealizatori;
        private global::System.Data.DataRelation relationFK_PartnerUgovor_PartneriUgovoriUplate;
        private global::System.Data.DataRelation relationPartner_Fakture_Klijent;
        private global::System.Data.DataRelation relationCompany_Fakture;
        private global::System.Data.DataRelation relationPartner_Fakture_Agencija;
        private global::System.Data.DataRelation relationStavkaTerminskog_FaktureNTR;
        private global::System.Data.DataRelation relationPodstavka_FakturePodstavka;


        public TerminDataTable Termin {
            get {
                return this.tableTermin;
            }
        }


        public PodstavkaDataTable Podstavka {
            get {
                return this.tablePodstavka;
            }
        }


        public PlanEmitiranjaDataTable PlanEmitiranja {
            get {
                return this.tablePlanEmitiranja;
            }
        }


        public StavkaPlanaDataTable StavkaPlana {
            get {
                return this.tableStavkaPlana;
            }
        }


        public CitanciPodstavkeDataTable CitanciPodstavke {
            get {
                return this.tableCitanciPodstavke;
            }
        }


        public CjenikRazrediDataTable CjenikRazredi {
            get {
                return this.tableCjenikRazredi;
            }
        }

        public int MovePodstavkaTo(PodstavkaRow SourcePodstavka, object InsertBefore, out object NoviItem, bool InsertToPlan) {
            StavkaPlanaRow[] spnew = StavkaPlana.Select("PodStavkaID=" + SourcePodstavka.PodStavkaID.ToString() + " AND ObjektID IS NOT NULL") as Terminski.StavkaPlanaRow[];
            CitanciPodstavkeRow[] cprows = CitanciPodstavke.Select("PodStavkaID=" + SourcePodstavka.PodStavkaID.ToString(), "RBR") as Terminski.CitanciPodstavkeRow[];
            int? objektID = null;
            if (spnew.Length > 0 && cprows.Length > 0)
                objektID = spnew.Length < cprows.Length ? cprows[spnew.Length].CitanciPodstavkeID : (int?)null;
            else if (cprows.Length > 0)
                objektID = cprows[0].CitanciPodstavkeID;
            if (InsertBefore is Terminski.StavkaPlanaRow || InsertToPlan) {//insert in empty plan
                Terminski.StavkaPlanaRow nsp;
                Terminski.TerminRow ntr;
                TargetToStavkaPlana(InsertBefore, out nsp, out ntr);
                byte blok;
                DateTime insTime = FindInsertionTime(nsp, ntr, out blok);
                StavkaPlanaRow nspr = StavkaPlana.AddStavkaPlanaRow(this.PlanEmitiranja[0],
                    insTime - new System.TimeSpan(0, 0, 0, 0, 1),
                    SourcePodstavka,
                    blok,
                    -101,
                    false, false);
                if (objektID != null)
                    nspr.ObjektID = (int)objektID;
                else
                    nspr.SetObjektIDNull();
                NoviItem = nspr;
                if (SourcePodstavka.TerminID != ntr.TerminID) {
                    if (SourcePodstavka.BrojEmitiranja == 1) {
                        SourcePodstavka.TerminID = ntr.TerminID;
                        if (!SourcePodstavka.IsOriginalTerminIDNull())
                            SourcePodstavka.OriginalTerminID = GetDropTerminID(SourcePodstavka.OriginalTerminID, ntr.TerminID, SourcePodstavka.OriginalTerminID);
                    } else {
                        PodstavkaRow newPodstavka = Podstavka.NewPodstavkaRow();
                        BelveTro.Common.Database.DataRowUtils.CopyDataRow(SourcePodstavka, newPodstavka);
                        newPodstavka.BrojEmitiranja = 1;
                        if (!SourcePodstavka.IsGratisNull() && SourcePodstavka.Gratis > 0) {
                            SourcePodstavka.Gratis--;
                            newPodstavka.Gratis = 1;
                        }
                        SourcePodstavka.BrojEmitiranja--;
                        Podstavka.AddPodstavkaRow(newPodstavka);
                        nspr.PodstavkaRow = newPodstavka;
                        newPodstavka.TerminID = ntr.TerminID;
                        if (!SourcePodstavka.IsOriginalTerminIDNull())
                            newPodstavka.OriginalTerminID = GetDropTerminID(SourcePodstavka.OriginalTerminID, ntr.TerminID, newPodstavka.OriginalTerminID);
                        //ako strane nemaju objektID postavljen nemamo problem
                        if (!nspr.IsObjektIDNull()) {
                            CitanciPodstavkeRow cpr = CitanciPodstavke.FindByCitanciPodstavkeID(nspr.ObjektID);
                            System.Diagnostics.Trace.Assert(cpr != null, "Imamo CitanacPodStavkaID zadan, a on ne postoji!");
                            if (cpr != null) {
                                cpr.PodstavkaRow = newPodstavka;
                                cpr.RBR = 1;
                            }
                        }
                    }
                }
                JoinPodstavkeTermina(ntr);
                RepositionTermin(ntr);
                return ntr.TerminID;
            }
            else if (InsertBefore is Terminski.PodstavkaRow || InsertBefore is EndOfPlan) {
                TerminRow ntr = (InsertBefore is Terminski.PodstavkaRow ?
                    ((Terminski.PodstavkaRow)InsertBefore).TerminRow :
                    Termin.FindByTerminID(((EndOfPlan)InsertBefore).TerminID));
                if (ntr.TerminID == SourcePodstavka.TerminID) {
                    NoviItem = SourcePodstavka;
                    return ntr.TerminID;
                }
                int newTerminID;
                int sourceStavka;
                if (SourcePodstavka.BrojEmitiranja == 1) {
                    SourcePodstavka.TerminID = ntr.TerminID;
                    if (!SourcePodstavka.IsOriginalTerminIDNull())
                        SourcePodstavka.OriginalTerminID =
                            GetDropTerminID(SourcePodstavka.OriginalTerminID, ntr.TerminID, SourcePodstavka.OriginalTerminID);
                    newTerminID = SourcePodstavka.TerminID;
                } else {
                    PodstavkaRow newPodstavka = Podstavka.NewPodstavkaRow();
                    BelveTro.Common.Database.DataRowUtils.CopyDataRow(SourcePodstavka, newPodstavka);
                    newPodstavka.BrojEmitiranja = 1;
                    SourcePodstavka.BrojEmitiranja--;
                    if (!SourcePodstavka.IsGratisNull() && SourcePodstavka.Gratis > 0) {
                        SourcePodstavka.Gratis--;
                        newPodstavka.Gratis = 1;
                    }
                    Podstavka.AddPodstavkaRow(newPodstavka);
                    newPodstavka.TerminID = ntr.TerminID;
                    if (!SourcePodstavka.IsOriginalTerminIDNull())
                        newPodstavka.OriginalTerminID =
                            GetDropTerminID(SourcePodstavka.TerminID, ntr.TerminID, newPodstavka.OriginalTerminID);
                    newTerminID = newPodstavka.TerminID;
                    if (objektID != null)
                        CitanciPodstavke.FindByCitanciPodstavkeID((int)objektID).PodstavkaID = newPodstavka.PodStavkaID;
                }
                sourceStavka = SourcePodstavka.StavkaTerminskogID;
                JoinPodstavkeTermina(ntr);
                NoviItem = Podstavka.Select("TerminID=" + newTerminID.ToString() + " AND StavkaTerminskogID=" + sourceStavka.ToString(),
                    "", System.Data.DataViewRowState.CurrentRows)[0];
                RepositionTermin(ntr);
                return ntr.TerminID;
            }
            NoviItem = null;
            return 0;
        }
        
        public int MovePodstavkaTo(PodstavkaRow SourcePodstavka, object InsertBefore, out object NoviItem, bool InsertToPlan, object PodstavkaItem) {
            int? objektID = null;
            if (PodstavkaItem != null && PodstavkaItem is Infragistics.Win.UltraWinGrid.UltraGridRow) {
                Infragistics.Win.UltraWinGrid.CellsCollection cells = (PodstavkaItem as Infragistics.Win.UltraWinGrid.UltraGridRow).Cells;
                int intObjektID;
                if (int.TryParse(cells[SourcePodstavka.TerminID + ".objektID"].Value.ToString(), out intObjektID))
                    objektID = intObjektID;
            }
            if (InsertBefore is Terminski.StavkaPlanaRow || InsertToPlan) {//insert in empty plan
                Terminski.StavkaPlanaRow nsp;
                Terminski.TerminRow ntr;
                TargetToStavkaPlana(InsertBefore, out nsp, out ntr);
                byte blok;
                DateTime insTime = FindInsertionTime(nsp, ntr, out blok);
                StavkaPlanaRow nspr = StavkaPlana.NewStavkaPlanaRow();
                nspr.SetBlokStartNull();
                nspr.SetBlokEndNull();
                nspr.PlanEmitiranjaRow = this.PlanEmitiranja[0];
                nspr.PodstavkaRow = SourcePodstavka;
                nspr.Vrijeme = insTime - new System.TimeSpan(0, 0, 0, 0, 1);
                nspr.Blok = blok;
                if (objektID != null)
                    nspr.ObjektID = objektID.Value;
                else
                    nspr.SetObjektIDNull();
                StavkaPlana.AddStavkaPlanaRow(nspr);
                NoviItem = nspr;
                if (SourcePodstavka.TerminID != ntr.TerminID) {
                    if (SourcePodstavka.BrojEmitiranja == 1) {
                        SourcePodstavka.TerminID = ntr.TerminID;
                        if (!SourcePodstavka.IsOriginalTerminIDNull())
                            SourcePodstavka.OriginalTerminID = GetDropTerminID(SourcePodstavka.OriginalTerminID, ntr.TerminID, SourcePodstavka.OriginalTerminID);
                    } else {
                        PodstavkaRow newPodstavka = Podstavka.NewPodstavkaRow();
                        BelveTro.Common.Database.DataRowUtils.CopyDataRow(SourcePodstavka, newPodstavka);
                        newPodstavka.BrojEmitiranja = 1;
                        SourcePodstavka.BrojEmitiranja--;
                        if (!SourcePodstavka.IsGratisNull() && SourcePodstavka.Gratis > 0) {
                            SourcePodstavka.Gratis--;
                            newPodstavka.Gratis = 1;
                        }
                        Podstavka.AddPodstavkaRow(newPodstavka);
                        nspr.PodstavkaRow = newPodstavka;
                        newPodstavka.TerminID = ntr.TerminID;
                        if (!SourcePodstavka.IsOriginalTerminIDNull())
                            newPodstavka.OriginalTerminID = GetDropTerminID(SourcePodstavka.OriginalTerminID, ntr.TerminID, newPodstavka.OriginalTerminID);
                        //ako strane nemaju objektID postavljen nemamo problem
                        if (objektID != null) { //citanac
                            CitanciPodstavkeRow cpr = CitanciPodstavke.FindByCitanciPodstavkeID(objektID.Value);
                            System.Diagnostics.Trace.Assert(cpr != null, "Imamo objektID (citanac) koji ne postoji!!!");
                            if (cpr != null) {
                                cpr.PodstavkaRow = newPodstavka;
                                cpr.RBR = 1;
                            }
                        }
                    }
                }
                JoinPodstavkeTermina(ntr);
                RepositionTermin(ntr);
                return ntr.TerminID;
            }
            else if (InsertBefore is Terminski.PodstavkaRow || InsertBefore is EndOfPlan) {
                TerminRow ntr = (InsertBefore is Terminski.PodstavkaRow ?
                    ((Terminski.PodstavkaRow)InsertBefore).TerminRow :
                    Termin.FindByTerminID(((EndOfPlan)InsertBefore).TerminID));
                if (ntr.TerminID == SourcePodstavka.TerminID) {
                    NoviItem = SourcePodstavka;
                    return ntr.TerminID;
                }
                int newTerminID;
                int sourceStavka;
                if (SourcePodstavka.BrojEmitiranja == 1) {
                    SourcePodstavka.TerminID = ntr.TerminID;
                    if (!SourcePodstavka.IsOriginalTerminIDNull())
                        SourcePodstavka.OriginalTerminID =
                            GetDropTerminID(SourcePodstavka.OriginalTerminID, ntr.TerminID, SourcePodstavka.OriginalTerminID);
                    newTerminID = ntr.TerminID;
                } else {
                    PodstavkaRow newPodstavka = Podstavka.NewPodstavkaRow();
                    BelveTro.Common.Database.DataRowUtils.CopyDataRow(SourcePodstavka, newPodstavka);
                    newPodstavka.BrojEmitiranja = 1;
                    SourcePodstavka.BrojEmitiranja--;
                    Podstavka.AddPodstavkaRow(newPodstavka);
                    newPodstavka.TerminID = ntr.TerminID;
                    if (!SourcePodstavka.IsOriginalTerminIDNull())
                        newPodstavka.OriginalTerminID =
                            GetDropTerminID(SourcePodstavka.TerminID, ntr.TerminID, newPodstavka.OriginalTerminID);
                    newTerminID = ntr.TerminID;
                    if (objektID != null) {
                        CitanciPodstavkeRow cpr = CitanciPodstavke.FindByCitanciPodstavkeID(objektID.Value);
                        System.Diagnostics.Trace.Assert(cpr != null, "Imamo objektID (citanac) koji ne postoji!!!");
                        if (cpr != null) {
                            cpr.PodstavkaRow = newPodstavka;
                            cpr.RBR = 1;
                        }
                    }
                    if (!SourcePodstavka.IsGratisNull() && SourcePodstavka.Gratis > 0) {
                        SourcePodstavka.Gratis--;
                        newPodstavka.Gratis = 1;
                    }
                }
                sourceStavka = SourcePodstavka.StavkaTerminskogID;
                JoinPodstavkeTermina(ntr);
                NoviItem = Podstavka.Select("TerminID=" + newTerminID.ToString() + " AND StavkaTerminskogID=" + sourceStavka.ToString(), "", System.Data.DataViewRowState.CurrentRows)[0];
                RepositionTermin(ntr);
                return ntr.TerminID;
            }
            NoviItem = null;
            return 0;
        }

        public int MoveStavkaPlanaTo(StavkaPlanaRow StavkaPlanaP, object InsertBefore, out object NoviItem, bool InsertToPlan) {
            if (InsertBefore is Terminski.StavkaPlanaRow || InsertToPlan) {//insert in empty plan
                Terminski.StavkaPlanaRow nsp;
                Terminski.TerminRow ntr;
                int sourceTerminID = StavkaPlanaP.PodstavkaRow.TerminID;
                TargetToStavkaPlana(InsertBefore, out nsp, out ntr);
                byte blok;
                DateTime insTime = FindInsertionTime(nsp, ntr, out blok);
                StavkaPlanaP.Vrijeme = insTime - new System.TimeSpan(0, 0, 0, 0, 1);
                StavkaPlanaP.Blok = blok;
                if (StavkaPlanaP.PodstavkaRow.BrojEmitiranja > 1 && StavkaPlanaP.PodstavkaRow.TerminID != ntr.TerminID) {
                    PodstavkaRow newPodstavka = Podstavka.NewPodstavkaRow();
                    BelveTro.Common.Database.DataRowUtils.CopyDataRow(StavkaPlanaP.PodstavkaRow, newPodstavka);
                    newPodstavka.BrojEmitiranja = 1;
                    StavkaPlanaP.PodstavkaRow.BrojEmitiranja--;
                    newPodstavka.TerminID = ntr.TerminID;
                    if (!StavkaPlanaP.PodstavkaRow.IsOriginalTerminIDNull())
                        newPodstavka.OriginalTerminID = GetDropTerminID(StavkaPlanaP.PodstavkaRow.OriginalTerminID, ntr.TerminID, newPodstavka.OriginalTerminID);
                    if (!StavkaPlanaP.PodstavkaRow.IsGratisNull() && StavkaPlanaP.PodstavkaRow.Gratis > 0) {
                        StavkaPlanaP.PodstavkaRow.Gratis--;
                        newPodstavka.Gratis = 1;
                    }
                    Podstavka.AddPodstavkaRow(newPodstavka);
                    if (!StavkaPlanaP.IsObjektIDNull()) {
                        CitanciPodstavkeRow cpr = CitanciPodstavke.FindByCitanciPodstavkeID(StavkaPlanaP.ObjektID);
                        System.Diagnostics.Trace.Assert(cpr != null, "Postoji stavka sa objektom - čitancem koji ne postoji!!!");
                        if (cpr != null) {
                            cpr.PodstavkaRow = newPodstavka;
                            cpr.RBR = 1;
                        }
                    }
                    StavkaPlanaP.PodstavkaRow = newPodstavka;
                } else if (StavkaPlanaP.PodstavkaRow.TerminID != ntr.TerminID) {
                    StavkaPlanaP.PodstavkaRow.TerminRow = ntr;
                    if (!StavkaPlanaP.PodstavkaRow.IsOriginalTerminIDNull())
                        StavkaPlanaP.PodstavkaRow.OriginalTerminID = GetDropTerminID(StavkaPlanaP.PodstavkaRow.OriginalTerminID, ntr.TerminID, StavkaPlanaP.PodstavkaRow.OriginalTerminID);
                    RepositionTermin(Termin.FindByTerminID(sourceTerminID));
                }
                JoinPodstavkeTermina(ntr);
                RepositionTermin(ntr);
                NoviItem = StavkaPlanaP;
                return ntr.TerminID;
            } else if (InsertBefore is Terminski.PodstavkaRow || InsertBefore is EndOfPlan) {
                TerminRow ntr = (InsertBefore is Terminski.PodstavkaRow ?
                    ((Terminski.PodstavkaRow)InsertBefore).TerminRow :
                    Termin.FindByTerminID(((EndOfPlan)InsertBefore).TerminID));
                if (StavkaPlanaP.PodstavkaRow.TerminID == ntr.TerminID) {
                    NoviItem = StavkaPlanaP.PodstavkaRow;
                } else if (StavkaPlanaP.PodstavkaRow.BrojEmitiranja == 1) {
                    StavkaPlanaP.PodstavkaRow.TerminID = ntr.TerminID;
                    if (!StavkaPlanaP.PodstavkaRow.IsOriginalTerminIDNull())
                        StavkaPlanaP.PodstavkaRow.OriginalTerminID = GetDropTerminID(StavkaPlanaP.PodstavkaRow.OriginalTerminID, ntr.TerminID, StavkaPlanaP.PodstavkaRow.OriginalTerminID);
                    NoviItem = StavkaPlanaP.PodstavkaRow;
                } else {
                    PodstavkaRow newPodstavka = Podstavka.NewPodstavkaRow();
                    BelveTro.Common.Database.DataRowUtils.CopyDataRow(StavkaPlanaP.PodstavkaRow, newPodstavka);
                    newPodstavka.BrojEmitiranja = 1;
                    newPodstavka.TerminID = ntr.TerminID;
                    if (!StavkaPlanaP.PodstavkaRow.IsOriginalTerminIDNull())
                        newPodstavka.OriginalTerminID = GetDropTerminID(StavkaPlanaP.PodstavkaRow.TerminID, ntr.TerminID, newPodstavka.OriginalTerminID);
                    if (!StavkaPlanaP.PodstavkaRow.IsGratisNull() && StavkaPlanaP.PodstavkaRow.Gratis > 0) {
                        StavkaPlanaP.PodstavkaRow.Gratis--;
                        newPodstavka.Gratis = 1;
                    }
                    Podstavka.AddPodstavkaRow(newPodstavka);
                    if (!StavkaPlanaP.IsObjektIDNull()) {
                        CitanciPodstavkeRow cpr = CitanciPodstavke.FindByCitanciPodstavkeID(StavkaPlanaP.ObjektID);
                        System.Diagnostics.Trace.Assert(cpr != null, "Postoji stavka sa objektom - čitancem koji ne postoji!!!");
                        if (cpr != null) {
                            cpr.PodstavkaRow = newPodstavka;
                            cpr.RBR = 1;
                        }
                    }
                    NoviItem = newPodstavka;
                    StavkaPlanaP.PodstavkaRow.BrojEmitiranja--;
                }
                JoinPodstavkeTermina(ntr);
                Terminski.TerminRow tr = StavkaPlanaP.PodstavkaRow.TerminRow;
                StavkaPlanaP.Delete();
                RepositionTermin(ntr);
                if (tr != ntr)
                    RepositionTermin(tr);
                return ntr.TerminID;
            } else throw new Exception("what???");
        }

        public TerminRow GetDropTermin(int OriginalTerminID, int TargetTerminID) {
            try {
                TerminRow originalTermin, targetTermin;
                if ((originalTermin = Termin.FindByTerminID(OriginalTerminID)) == null) return null;
                if ((targetTermin = Termin.FindByTerminID(TargetTerminID)) == null) return null;
                if (targetTermin.CijenovniRazredID == originalTermin.CijenovniRazredID)
                    return targetTermin;
                else {
                    foreach (var item in CjenikRazredi.Select("CijenovniRazredID=" + targetTermin.CijenovniRazredID.ToString())) {
                        if ((item as CjenikRazrediRow).CjenikRow.Aktivan) {// naja cijenovni razred iz aktivnog cjenika
                            int hour = targetTermin.VrijemeOd.Hour; // od sat ciljnog termina
                            foreach (Terminski.TerminRow row in Termin.Select("CijenovniRazredID=" + originalTermin.CijenovniRazredID.ToString())) {
                                if (row.VrijemeOd.Hour == hour) //na ciljnom razredu imamo termin na isti sat!?!?!?....no comment!!!
                                    return row;
                            }
                            break; //either way we stop!
                        }
                    }
                }
            } catch (Exception) {
            }
            return null;
        }

        private int GetDropTerminID(int OriginalTerminID, int TargetTerminID, int DefaultTerminID) {
            TerminRow dropTermin = GetDropTermin(OriginalTerminID, TargetTerminID);
            return dropTermin != null ? dropTermin.TerminID : DefaultTerminID;
        }
    }
}
