namespace ReklameModule.Data {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("Terminski")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public partial class Terminski : global::System.Data.DataSet {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        internal void InitVars(bool initTable) {
            this.tableSpot = ((SpotDataTable)(base.Tables["Spot"]));
            if ((initTable == true)) {
                if ((this.tableSpot != null)) {
                    this.tableSpot.InitVars();
                }
            }
            this.tableTerminskiUgovor = ((TerminskiUgovorDataTable)(base.Tables["TerminskiUgovor"]));
            if ((initTable == true)) {
                if ((this.tableTerminskiUgovor != null)) {
                    this.tableTerminskiUgovor.InitVars();
                }
            }
            this.tablePartner = ((PartnerDataTable)(base.Tables["Partner"]));
            if ((initTable == true)) {
                if ((this.tablePartner != null)) {
                    this.tablePartner.InitVars();
                }
            }
            this.tableUser = ((UserDataTable)(base.Tables["User"]));
            if ((initTable == true)) {
                if ((this.tableUser != null)) {
                    this.tableUser.InitVars();
                }
            }
            this.tableKampanja = ((KampanjaDataTable)(base.Tables["Kampanja"]));
            if ((initTable == true)) {
                if ((this.tableKampanja != null)) {
                    this.tableKampanja.InitVars();
                }
            }
            this.tableStavkaTerminskog = ((StavkaTerminskogDataTable)(base.Tables["StavkaTerminskog"]));
            if ((initTable == true)) {
                if ((this.tableStavkaTerminskog != null)) {
                    this.tableStavkaTerminskog.InitVars();
                }
            }
            this.tableCijenovniRazred = ((CijenovniRazredDataTable)(base.Tables["CijenovniRazred"]));
            if ((initTable == true)) {
                if ((this.tableCijenovniRazred != null)) {
                    this.tableCijenovniRazred.InitVars();
                }
            }
            this.tableTermin = ((TerminDataTable)(base.Tables["Termin"]));
            if ((initTable == true)) {
                if ((this.tableTermin != null)) {
                    this.tableTermin.InitVars();
                }
            }
            this.tableKategorijaSpota = ((KategorijaSpotaDataTable)(base.Tables["KategorijaSpota"]));
            if ((initTable == true)) {
                if ((this.tableKategorijaSpota != null)) {
                    this.tableKategorijaSpota.InitVars();
                }
            }
            this.tableKategorija = ((KategorijaDataTable)(base.Tables["Kategorija"]));
            if ((initTable == true)) {
                if ((this.tableKategorija != null)) {
                    this.tableKategorija.InitVars();
                }
            }
            this.tablePodstavka = ((PodstavkaDataTable)(base.Tables["Podstavka"]));
            if ((initTable == true)) {
                if ((this.tablePodstavka != null)) {
                    this.tablePodstavka.InitVars();
                }
            }
            this.tableCompany = ((CompanyDataTable)(base.Tables["Company"]));
            if ((initTable == true)) {
                if ((this.tableCompany != null)) {
                    this.tableCompany.InitVars();
                }
            }
            this.tablePlanEmitiranja = ((PlanEmitiranjaDataTable)(base.Tables["PlanEmitiranja"]));
            if ((initTable == true)) {
                if ((this.tablePlanEmitiranja != null)) {
                    this.tablePlanEmitiranja.InitVars();
                }
            }
            this.tableStavkaPlana = ((StavkaPlanaDataTable)(base.Tables["StavkaPlana"]));
            if ((initTable == true)) {
                if ((this.tableStavkaPlana != null)) {
                    this.tableStavkaPlana.InitVars();
                }
            }
            this.tableBrowsePlanoviEmitiranja = ((BrowsePlanoviEmitiranjaDataTable)(base.Tables["BrowsePlanoviEmitiranja"]));
            if ((initTable == true)) {
                if ((this.tableBrowsePlanoviEmitiranja != null)) {
                    this.tableBrowsePlanoviEmitiranja.InitVars();
                }
            }
            this.tableEmitirano = ((EmitiranoDataTable)(base.Tables["Emitirano"]));
            if ((initTable == true)) {
                if ((this.tableEmitirano != null)) {
                    this.tableEmitirano.InitVars();
                }
            }
            this.tableKontakti = ((KontaktiDataTable)(base.Tables["Kontakti"]));
            if ((initTable == true)) {
                if ((this.tableKontakti != null)) {
                    this.tableKontakti.InitVars();
                }
            }
            this.tableKategorijePartneri = ((KategorijePartneriDataTable)(base.Tables["KategorijePartneri"]));
            if ((initTable == true)) {
                if ((this.tableKategorijePartneri != null)) {
                    this.tableKategorijePartneri.InitVars();
                }
            }
            this.tableZauzeceKlijenta = ((ZauzeceKlijentaDataTable)(base.Tables["ZauzeceKlijenta"]));
            if ((initTable == true)) {
                if ((this.tableZauzeceKlijenta != null)) {
                    this.tableZauzeceKlijenta.InitVars();
                }
            }
            this.tableBlokInfo = ((BlokInfoDataTable)(base.Tables["BlokInfo"]));
            if ((initTable == true)) {
                if ((this.tableBlokInfo != null)) {
                    this.tableBlokInfo.InitVars();
                }
            }
            this.tableBlokInfoKategorije = ((BlokInfoKategorijeDataTable)(base.Tables["BlokInfoKategorije"]));
            if ((initTable == true)) {
                if ((this.tableBlokInfoKategorije != null)) {
                    this.tableBlokInfoKategorije.InitVars();
                }
            }
            this.tableCitanciPodstavke = ((CitanciPodstavkeDataTable)(base.Tables["CitanciPodstavke"]));
            if ((initTable == true)) {
                if ((this.tableCitanciPodstavke != null)) {
                    this.tableCitanciPodstavke.InitVars();
                }
            }
            this.tableZauzeceCitanci = ((ZauzeceCitanciDataTable)(base.Tables["ZauzeceCitanci"]));
            if ((initTable == true)) {
                if ((this.tableZauzeceCitanci != null)) {
                    this.tableZauzeceCitanci.InitVars();
                }
            }
            this.tableCitanci = ((CitanciDataTable)(base.Tables["Citanci"]));
            if ((initTable == true)) {
                if ((this.tableCitanci != null)) {
                    this.tableCitanci.InitVars();
                }
            }
            this.tableZauzeceTermina = ((ZauzeceTerminaDataTable)(base.Tables["ZauzeceTermina"]));
            if ((initTable == true)) {
                if ((this.tableZauzeceTermina != null)) {
                    this.tableZauzeceTermina.InitVars();
                }
            }
            this.tableIzvjestaji = ((IzvjestajiDataTable)(base.Tables["Izvjestaji"]));
            if ((initTable == true)) {
                if ((this.tableIzvjestaji != null)) {
                    this.tableIzvjestaji.InitVars();
                }
            }
            this.tableBlokoviVrijeme = ((BlokoviVrijemeDataTable)(base.Tables["BlokoviVrijeme"]));
            if ((initTable == true)) {
                if ((this.tableBlokoviVrijeme != null)) {
                    this.tableBlokoviVrijeme.InitVars();
                }
            }
            this.tableZauzeceKategorije = ((ZauzeceKategorijeDataTable)(base.Tables["ZauzeceKategorije"]));
            if ((initTable == true)) {
                if ((this.tableZauzeceKategorije != null)) {
                    this.tableZauzeceKategorije.InitVars();
                }
            }
            this.tableDokumenti = ((DokumentiDataTable)(base.Tables["Dokumenti"]));
            if ((initTable == true)) {
                if ((this.tableDokumenti != null)) {
                    this.tableDokumenti.InitVars();
                }
            }
            this.tableArtikli = ((ArtikliDataTable)(base.Tables["Artikli"]));
            if ((initTable == true)) {
                if ((this.tableArtikli != null)) {
                    this.tableArtikli.InitVars();
                }
            }
            this.tableCjenik = ((CjenikDataTable)(base.Tables["Cjenik"]));
            if ((initTable == true)) {
                if ((this.tableCjenik != null)) {
                    this.tableCjenik.InitVars();
                }
            }
            this.tableCjenikRazredi = ((CjenikRazrediDataTable)(base.Tables["CjenikRazredi"]));
            if ((initTable == true)) {
                if ((this.tableCjenikRazredi != null)) {
                    this.tableCjenikRazredi.InitVars();
                }
            }
            this.tableCijenaArtikla = ((CijenaArtiklaDataTable)(base.Tables["CijenaArtikla"]));
            if ((initTable == true)) {
                if ((this.tableCijenaArtikla != null)) {
                    this.tableCijenaArtikla.InitVars();
                }
            }
            this.tableKategorijeArtikla = ((KategorijeArtiklaDataTable)(base.Tables["KategorijeArtikla"]));
            if ((initTable == true)) {
                if ((this.tableKategorijeArtikla != null)) {
                    this.tableKategorijeArtikla.InitVars();
                }
            }
            this.tableSpotLog = ((SpotLogDataTable)(base.Tables["SpotLog"]));
            if ((initTable == true)) {
                if ((this.tableSpotLog != null)) {
                    this.tableSpotLog.InitVars();
                }
            }
            this.tableSpotArtikl = ((SpotArtiklDataTable)(base.Tables["SpotArtikl"]));
            if ((initTable == true)) {
                if ((this.tableSpotArtikl != null)) {
                    this.tableSpotArtikl.InitVars();
                }
            }
            this.tablePopusti = ((PopustiDataTable)(base.Tables["Popusti"]));
            if ((initTable == true)) {
                if ((this.tablePopusti != null)) {
                    this.tablePopusti.InitVars();
                }
            }
            this.tableFakture = ((FaktureDataTable)(base.Tables["Fakture"]));
            if ((initTable == true)) {
                if ((this.tableFakture != null)) {
                    this.tableFakture.InitVars();
                }
            }
            this.tableFakturePlaceno = ((FakturePlacenoDataTable)(base.Tables["FakturePlaceno"]));
            if ((initTable == true)) {
                if ((this.tableFakturePlaceno != null)) {
                    this.tableFakturePlaceno.InitVars();
                }
            }
            this.tablePartnerUgovor = ((PartnerUgovorDataTable)(base.Tables["PartnerUgovor"]));
            if ((initTable == true)) {
                if ((this.tablePartnerUgovor != null)) {
                    this.tablePartnerUgovor.InitVars();
                }
            }
            this.tablePartneriUgovoriUplate = ((PartneriUgovoriUplateDataTable)(base.Tables["PartneriUgovoriUplate"]));
            if ((initTable == true)) {
                if ((this.tablePartneriUgovoriUplate != null)) {
                    this.tablePartneriUgovoriUplate.InitVars();
                }
            }
            this.tablePartneriParameters = ((PartneriParametersDataTable)(base.Tables["PartneriParameters"]));
            if ((initTable == true)) {
                if ((this.tablePartneriParameters != null)) {
                    this.tablePartneriParameters.InitVars();
                }
            }
            this.tableCijenaProdukcije = ((CijenaProdukcijeDataTable)(base.Tables["CijenaProdukcije"]));
            if ((initTable == true)) {
                if ((this.tableCijenaProdukcije != null)) {
                    this.tableCijenaProdukcije.InitVars();
                }
            }
            this.tableFakturePodstavka = ((FakturePodstavkaDataTable)(base.Tables["FakturePodstavka"]));
            if ((initTable == true)) {
                if ((this.tableFakturePodstavka != null)) {
                    this.tableFakturePodstavka.InitVars();
                }
            }
            this.tableFaktureProdukcija = ((FaktureProdukcijaDataTable)(base.Tables["FaktureProdukcija"]));
            if ((initTable == true)) {
                if ((this.tableFaktureProdukcija != null)) {
                    this.tableFaktureProdukcija.InitVars();
                }
            }
            this.tableFaktureStavka = ((FaktureStavkaDataTable)(base.Tables["FaktureStavka"]));
            if ((initTable == true)) {
                if ((this.tableFaktureStavka != null)) {
                    this.tableFaktureStavka.InitVars();
                }
            }
            this.tableFaktureNTR = ((FaktureNTRDataTable)(base.Tables["FaktureNTR"]));
            if ((initTable == true)) {
                if ((this.tableFaktureNTR != null)) {
                    this.tableFaktureNTR.InitVars();
                }
            }
            this.tableREALIZATORI = ((REALIZATORIDataTable)(base.Tables["REALIZATORI"]));
            if ((initTable == true)) {
                if ((this.tableREALIZATORI != null)) {
                    this.tableREALIZATORI.InitVars();
                }
            }
            this.tablePravnaOsoba = ((PravnaOsobaDataTable)(base.Tables["PravnaOsoba"]));
            if ((initTable == true)) {
                if ((this.tablePravnaOsoba != null)) {
                    this.tablePravnaOsoba.InitVars();
                }
            }
            this.tableBlokoviAlt = ((BlokoviAltDataTable)(base.Tables["BlokoviAlt"]));
            if ((initTable == true)) {
                if ((this.tableBlokoviAlt != null)) {
                    this.tableBlokoviAlt.InitVars();
                }
            }
            this.tablePravnaOsobaPotpisi = ((PravnaOsobaPotpisiDataTable)(base.Tables["PravnaOsobaPotpisi"]));
            if ((initTable == true)) {
                if ((this.tablePravnaOsobaPotpisi != null)) {
                    this.tablePravnaOsobaPotpisi.InitVars();
                }
            }
            this.tableFaktureRealizatori = ((FaktureRealizatoriDataTable)(base.Tables["FaktureRealizatori"]));
            if ((initTable == true)) {
                if ((this.tableFaktureRealizatori != null)) {
                    this.tableFaktureRealizatori.InitVars();
                }
            }
            this.tableCountries = ((CountriesDataTable)(base.Tables["Countries"]));
            if ((initTable == true)) {
                if ((this.tableCountries != null)) {
                    this.tableCountries.InitVars();
                }
            }
            this.tablePosebnoPozicioniranje = ((PosebnoPozicioniranjeDataTable)(base.Tables["PosebnoPozicioniranje"]));
            if ((initTable == true)) {
                if ((this.tablePosebnoPozicioniranje != null)) {
                    this.tablePosebnoPozicioniranje.InitVars();
                }
            }
            this.tableUnosTablicom = ((UnosTablicomDataTable)(base.Tables["UnosTablicom"]));
            if ((initTable == true)) {
                if ((this.tableUnosTablicom != null)) {
                    this.tableUnosTablicom.InitVars();
                }
            }
            this.tableVrstaIzvjestaja = ((VrstaIzvjestajaDataTable)(base.Tables["VrstaIzvjestaja"]));
            if ((initTable == true)) {
                if ((this.tableVrstaIzvjestaja != null)) {
                    this.tableVrstaIzvjestaja.InitVars();
                }
            }
            this.tableLogInfo = ((LogInfoDataTable)(base.Tables["LogInfo"]));
            if ((initTable == true)) {
                if ((this.tableLogInfo != null)) {
                    this.tableLogInfo.InitVars();
                }
            }
            this.tableCompanyParameters = ((CompanyParametersDataTable)(base.Tables["CompanyParameters"]));
            if ((initTable == true)) {
                if ((this.tableCompanyParameters != null)) {
                    this.tableCompanyParameters.InitVars();
                }
            }
            this.relationFK_Partner_PartnerUgovor = this.Relations["FK_Partner_PartnerUgovor"];
            this.relationFK_Company_PartnerUgovor = this.Relations["FK_Company_PartnerUgovor"];
            this.relationKategorijaSpot = this.Relations["KategorijaSpot"];
            this.relationFK_Spot_KategorijaSpota = this.Relations["FK_Spot_KategorijaSpota"];
            this.relationKampanjaUgovora = this.Relations["KampanjaUgovora"];
            this.relationOdradio = this.Relations["Odradio"];
            this.relationUgovoritelj = this.Relations["Ugovoritelj"];
            this.relationAgencijaUgovora = this.Relations["AgencijaUgovora"];
            this.relationOglasivacUgovora = this.Relations["OglasivacUgovora"];
            this.relationCompanyTerminskog = this.Relations["CompanyTerminskog"];
            this.relationFK_PartnerUgovor_TerminskiUgovor = this.Relations["FK_PartnerUgovor_TerminskiUgovor"];
            this.relationPartneriUgovoriUplate_TerminskiUgovor = this.Relations["PartneriUgovoriUplate_TerminskiUgovor"];
            this.relationStavkeTerminskog = this.Relations["StavkeTerminskog"];
            this.relationFK_CjenikRazredi_StavkaTerminskog = this.Relations["FK_CjenikRazredi_StavkaTerminskog"];
            this.relationSpotStavke = this.Relations["SpotStavke"];
            this.relationPodstavkaStavke = this.Relations["PodstavkaStavke"];
            this.relationTerminPodstavke = this.Relations["TerminPodstavke"];
            this.relationPartner_SpotFrom = this.Relations["Partner_SpotFrom"];
            this.relationSpotCompany = this.Relations["SpotCompany"];
            this.relationOglasivacSpota = this.Relations["OglasivacSpota"];
            this.relationAgencijaSpota = this.Relations["AgencijaSpota"];
            this.relationFK_Partner_User = this.Relations["FK_Partner_User"];
            this.relationPartnerKategorije = this.Relations["PartnerKategorije"];
            this.relationKategorijePartner = this.Relations["KategorijePartner"];
            this.relationPartnerKontakti = this.Relations["PartnerKontakti"];
            this.relationCijenovniRazredTermina = this.Relations["CijenovniRazredTermina"];
            this.relationFK_Company_PlanEmitiranja = this.Relations["FK_Company_PlanEmitiranja"];
            this.relationOdobrio_PlanEmitiranja = this.Relations["Odobrio_PlanEmitiranja"];
            this.relationIzradio_PlanEmitiranja = this.Relations["Izradio_PlanEmitiranja"];
            this.relationFK_Podstavka_StavkaPlana = this.Relations["FK_Podstavka_StavkaPlana"];
            this.relationPlanStavke = this.Relations["PlanStavke"];
            this.relationEmitiranoStavkaPlana = this.Relations["EmitiranoStavkaPlana"];
            this.relationFK_Podstavka_CitanciPodstavke = this.Relations["FK_Podstavka_CitanciPodstavke"];
            this.relationFK_Citanci_CitanciPodstavke = this.Relations["FK_Citanci_CitanciPodstavke"];
            this.relationFK_Citanci_ZauzeceCitanci = this.Relations["FK_Citanci_ZauzeceCitanci"];
            this.relationFK_Spot_Citanci = this.Relations["FK_Spot_Citanci"];
            this.relationFK_User_Izvjestaj = this.Relations["FK_User_Izvjestaj"];
            this.relationFK_Company_Izvjestaj = this.Relations["FK_Company_Izvjestaj"];
            this.relationFK_TerminskiUgovor_Dokumenti = this.Relations["FK_TerminskiUgovor_Dokumenti"];
            this.relationFK_User_Dokumenti = this.Relations["FK_User_Dokumenti"];
            this.relationFK_KategorijeArtikla_Artikli = this.Relations["FK_KategorijeArtikla_Artikli"];
            this.relationFK_Company_Cjenik = this.Relations["FK_Company_Cjenik"];
            this.relationFK_Cjenik_CijenaProdukcije = this.Relations["FK_Cjenik_CijenaProdukcije"];
            this.relationFK_Cjenik_CjenikRazredi = this.Relations["FK_Cjenik_CjenikRazredi"];
            this.relationFK_CijenovniRazred_CjenikRazredi = this.Relations["FK_CijenovniRazred_CjenikRazredi"];
            this.relationFK_CjenikRazredi_CijenaArtikla = this.Relations["FK_CjenikRazredi_CijenaArtikla"];
            this.relationfk_ArtiklID = this.Relations["fk_ArtiklID"];
            this.relationFK_Spot_SpotLog = this.Relations["FK_Spot_SpotLog"];
            this.relationFK_User_SpotLog = this.Relations["FK_User_SpotLog"];
            this.relationFK_Spot_SpotArtikl = this.Relations["FK_Spot_SpotArtikl"];
            this.relationFK_Artikli_SpotArtikl = this.Relations["FK_Artikli_SpotArtikl"];
            this.relationFK_Company_Popusti = this.Relations["FK_Company_Popusti"];
            this.relationFK_Company_CompanyParameters = this.Relations["FK_Company_CompanyParameters"];
            this.relationFK_User_Fakture1 = this.Relations["FK_User_Fakture1"];
            this.relationFK_PravnaOsoba_Fakture = this.Relations["FK_PravnaOsoba_Fakture"];
            this.relationFK_User_Fakture = this.Relations["FK_User_Fakture"];
            this.relationFK_comm_FAKTURE_PLACENO_comm_FAKTURE = this.Relations["FK_comm_FAKTURE_PLACENO_comm_FAKTURE"];
            this.relationFK_Partner_PartneriParameters = this.Relations["FK_Partner_PartneriParameters"];
            this.relationFK_Company_PartneriParameters = this.Relations["FK_Company_PartneriParameters"];
            this.relationFK_comm_FAKTURE_PODSTAVKA_comm_FAKTURE_STAVKA = this.Relations["FK_comm_FAKTURE_PODSTAVKA_comm_FAKTURE_STAVKA"];
            this.relationFK_comm_FAKTURE_PRODUKCIJA_comm_FAKTURE_STAVKA = this.Relations["FK_comm_FAKTURE_PRODUKCIJA_comm_FAKTURE_STAVKA"];
            this.relationFK_Fakture_FaktureStavka = this.Relations["FK_Fakture_FaktureStavka"];
            this.relationFK_FaktureStavka_FaktureNTR = this.Relations["FK_FaktureStavka_FaktureNTR"];
            this.relationFK_TerminskiUgovor_REALIZATORI = this.Relations["FK_TerminskiUgovor_REALIZATORI"];
            this.relationFK_PlanEmitiranja_BlokoviAlt = this.Relations["FK_PlanEmitiranja_BlokoviAlt"];
            this.relationFK_PravnaOsoba_PravnaOsobaPotpisi = this.Relations["FK_PravnaOsoba_PravnaOsobaPotpisi"];
            this.relationFK_Company_FaktureRealizatori = this.Relations["FK_Company_FaktureRealizatori"];
            this.relationFK_Fakture_FaktureRealizatori = this.Relations["FK_Fakture_FaktureRealizatori"];
            this.relationFK_PartnerUgovor_PartneriUgovoriUplate = this.Relations["FK_PartnerUgovor_PartneriUgovoriUplate"];
            this.relationPartner_Fakture_Klijent = this.Relations["Partner_Fakture_Klijent"];
            this.relationCompany_Fakture = this.Relations["Company_Fakture"];
            this.relationPartner_Fakture_Agencija = this.Relations["Partner_Fakture_Agencija"];
            this.relationStavkaTerminskog_FaktureNTR = this.Relations["StavkaTerminskog_FaktureNTR"];
            this.relationPodstavka_FakturePodstavka = this.Relations["Podstavka_FakturePodstavka"];
        }
    }
}
