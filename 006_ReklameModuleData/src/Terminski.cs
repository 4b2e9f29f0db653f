/*
 * Builds the schema of a typed DataSet in one pass: InitClass sets the culture, XML naming and
 * serialization mode, then creates the typed tables and adds each one to the set. It then ties
 * them together in two layers that share the same column pairs. ForeignKeyConstraint objects on
 * the child tables enforce integrity and cascade deletes and key changes from parent to child.
 * DataRelation objects, added afterwards with createConstraints false, supply parent/child
 * navigation and, where marked nested, XML nesting. Every table has to be in the set before any
 * constraint or relation names it, so the order of the three phases is fixed.
 */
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
        /// <summary>
        /// Runs once on a freshly built, empty set. Every table constructed here is empty, so
        /// adding each constraint validates no rows and cannot fail on data. The method has three
        /// phases that must stay in order: add the tables, then add the constraints, then add the
        /// relations. A constraint or relation whose two tables do not belong to this same DataSet
        /// is rejected when it is added. For that reason a new table must be added to base.Tables
        /// above the first line that uses its columns. Otherwise the constraints or relations that
        /// use it will throw here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        private void InitClass() {
            // DataSetName is used as the root element name when the set is written with WriteXml
            // or GetXml and in the schema it produces. Changing it alters the XML that existing
            // readers of this data expect.
            this.DataSetName = "Terminski";
            // An empty prefix makes elements of this set's namespace come out without a prefix in
            // written XML.
            this.Prefix = "";
            // Tables that do not set their own Namespace inherit this one, so every table's
            // elements and the produced schema carry it. Editing the value changes the qualified
            // names of everything the set serializes.
            this.Namespace = "http://tempuri.org/dsTerminski.xsd";
            // Fixes a culture for the whole set instead of taking the current thread culture.
            // Tables without their own Locale inherit it, so string sorting in views, Select
            // filter comparisons and unique-key checks on text columns give the same result on
            // every machine. For example, a DataView sorted on a text column orders rows by en-US
            // rules even when the program runs under another culture.
            this.Locale = new global::System.Globalization.CultureInfo("en-US");
            // With enforcement on, every constraint added below is checked as rows change. Adding
            // a child row whose key column holds a value with no matching parent row throws. A
            // child row with DBNull in the key column is not checked, so it is accepted without a
            // parent. Code that fills a child table before its parent has to switch this off for
            // the load. When it switches enforcement back on, all rows are validated at once, and
            // any orphan makes that assignment throw.
            this.EnforceConstraints = true;
            // When the set is serialized, its schema is written together with the data. A receiver
            // can therefore rebuild these tables from the stream alone. The price is a larger
            // payload than the schema-less mode.
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            // Each table is created, kept in its typed field for direct access, and then added to
            // base.Tables so that it belongs to this set. Spot is the parent of StavkaTerminskog,
            // KategorijaSpota, Citanci, SpotLog and SpotArtikl. It is a child of Company and,
            // through three different columns, of Partner. A cascade into Spot continues into all
            // five of its own child tables.
            this.tableSpot = new SpotDataTable();
            base.Tables.Add(this.tableSpot);
            // TerminskiUgovor has the most parents of any table here. They are Kampanja, User
            // (OdradioID and UgovorioID), Partner (AgencijaID and KlijentID), Company,
            // PartnerUgovor and PartneriUgovoriUplate. Deleting a row from any of these removes
            // the matching contract rows. Each of those deletes then continues into
            // StavkaTerminskog, Dokumenti and REALIZATORI.
            this.tableTerminskiUgovor = new TerminskiUgovorDataTable();
            base.Tables.Add(this.tableTerminskiUgovor);
            // Partner is a parent through several columns: SpotFromID, ClientID and AgencyID on
            // Spot, AgencijaID and KlijentID on TerminskiUgovor, and PartnerID on Kontakti,
            // KategorijePartneri, PartnerUgovor and PartneriParameters. It is itself a child of
            // User through UgovorioID. Its links to Fakture below are relations only, so invoice
            // rows are not checked against it.
            this.tablePartner = new PartnerDataTable();
            base.Tables.Add(this.tablePartner);
            // User is at the top of the deepest cascade chain. Deleting one User row removes the
            // Partner rows whose UgovorioID matches it. Through those partners the delete reaches
            // Spot, TerminskiUgovor, Kontakti and further down. The same delete also directly
            // removes that user's rows in TerminskiUgovor, PlanEmitiranja, Izvjestaji, Dokumenti,
            // SpotLog and Fakture.
            this.tableUser = new UserDataTable();
            base.Tables.Add(this.tableUser);
            // Kampanja has a single link in this method: a parent key for
            // TerminskiUgovor.KampanjaID.
            this.tableKampanja = new KampanjaDataTable();
            base.Tables.Add(this.tableKampanja);
            // StavkaTerminskog sits between contracts and their sub-rows. It is a child of
            // TerminskiUgovor, CjenikRazredi and Spot, and a parent of Podstavka. Its link to
            // FaktureNTR further down is a relation only, with no constraint, so deleting an item
            // leaves FaktureNTR rows that point at it in place.
            this.tableStavkaTerminskog = new StavkaTerminskogDataTable();
            base.Tables.Add(this.tableStavkaTerminskog);
            // CijenovniRazred is the parent key for Termin and for CjenikRazredi. Deleting one row
            // removes the matching Termin rows, and through them the Podstavka rows that use those
            // Termin rows.
            this.tableCijenovniRazred = new CijenovniRazredDataTable();
            base.Tables.Add(this.tableCijenovniRazred);
            // Termin is written nested under CijenovniRazred in XML and is the parent of Podstavka
            // through TerminID.
            this.tableTermin = new TerminDataTable();
            base.Tables.Add(this.tableTermin);
            // KategorijaSpota pairs a KategorijaID with a SpotID. Deleting either the category or
            // the spot removes the pair row, and a pair naming a missing category or spot is
            // rejected while enforcement is on.
            this.tableKategorijaSpota = new KategorijaSpotaDataTable();
            base.Tables.Add(this.tableKategorijaSpota);
            // Kategorija is a parent in two link tables, KategorijaSpota and KategorijePartneri,
            // so a delete here removes its pairs with both spots and partners.
            this.tableKategorija = new KategorijaDataTable();
            base.Tables.Add(this.tableKategorija);
            // Podstavka has two parents, StavkaTerminskog and Termin. Its PodStavkaID is the
            // parent key for StavkaPlana and CitanciPodstavke, and, through a relation only, for
            // FakturePodstavka.
            this.tablePodstavka = new PodstavkaDataTable();
            base.Tables.Add(this.tablePodstavka);
            // Company is the parent for Spot, TerminskiUgovor, PlanEmitiranja, Izvjestaji, Cjenik,
            // Popusti, PartnerUgovor, PartneriParameters, FaktureRealizatori and
            // CompanyParameters. Its link to Fakture is a relation only. Deleting a Company row
            // therefore clears most company-scoped tables but leaves its Fakture rows.
            this.tableCompany = new CompanyDataTable();
            base.Tables.Add(this.tableCompany);
            // PlanEmitiranja is a child of Company and of User twice, through OdobrioID and
            // IzradioID. It is the parent of StavkaPlana and BlokoviAlt.
            this.tablePlanEmitiranja = new PlanEmitiranjaDataTable();
            base.Tables.Add(this.tablePlanEmitiranja);
            // StavkaPlana has two parents, Podstavka and PlanEmitiranja, and is the parent of
            // Emitirano. A row disappears if either its sub-item or its plan is deleted.
            this.tableStavkaPlana = new StavkaPlanaDataTable();
            base.Tables.Add(this.tableStavkaPlana);
            // No constraint or relation in this method touches BrowsePlanoviEmitiranja. Its rows
            // are never checked against other tables, and no cascade reaches them. The same holds
            // for ZauzeceKlijenta, BlokInfo, BlokInfoKategorije, ZauzeceTermina, BlokoviVrijeme,
            // ZauzeceKategorije, Countries, PosebnoPozicioniranje, UnosTablicom, VrstaIzvjestaja
            // and LogInfo.
            this.tableBrowsePlanoviEmitiranja = new BrowsePlanoviEmitiranjaDataTable();
            base.Tables.Add(this.tableBrowsePlanoviEmitiranja);
            // Emitirano is the last link of the chain TerminskiUgovor, StavkaTerminskog,
            // Podstavka, StavkaPlana, Emitirano. A delete at any level above removes the matching
            // rows here.
            this.tableEmitirano = new EmitiranoDataTable();
            base.Tables.Add(this.tableEmitirano);
            // Kontakti rows are written nested inside their Partner element and are deleted
            // together with that partner.
            this.tableKontakti = new KontaktiDataTable();
            base.Tables.Add(this.tableKontakti);
            // KategorijePartneri links partners and categories. It is nested in XML under Partner,
            // not under Kategorija, although both keys are enforced.
            this.tableKategorijePartneri = new KategorijePartneriDataTable();
            base.Tables.Add(this.tableKategorijePartneri);
            this.tableZauzeceKlijenta = new ZauzeceKlijentaDataTable();
            base.Tables.Add(this.tableZauzeceKlijenta);
            // BlokInfo, like BlokInfoKategorije after it, is a standalone table in this schema.
            // Neither has a constraint or relation here.
            this.tableBlokInfo = new BlokInfoDataTable();
            base.Tables.Add(this.tableBlokInfo);
            this.tableBlokInfoKategorije = new BlokInfoKategorijeDataTable();
            base.Tables.Add(this.tableBlokInfoKategorije);
            // CitanciPodstavke is a child of both Podstavka and Citanci. Its parent Citanci is
            // added after it, which is harmless because only membership in the set matters, not
            // the order of adding.
            this.tableCitanciPodstavke = new CitanciPodstavkeDataTable();
            base.Tables.Add(this.tableCitanciPodstavke);
            // ZauzeceCitanci depends only on Citanci through CitanacID.
            this.tableZauzeceCitanci = new ZauzeceCitanciDataTable();
            base.Tables.Add(this.tableZauzeceCitanci);
            // Citanci is a child of Spot and the parent of CitanciPodstavke and ZauzeceCitanci.
            // Deleting a Spot therefore reaches both of those through this table.
            this.tableCitanci = new CitanciDataTable();
            base.Tables.Add(this.tableCitanci);
            this.tableZauzeceTermina = new ZauzeceTerminaDataTable();
            base.Tables.Add(this.tableZauzeceTermina);
            // Izvjestaji is a child of User, through OdradioID, and of Company.
            this.tableIzvjestaji = new IzvjestajiDataTable();
            base.Tables.Add(this.tableIzvjestaji);
            this.tableBlokoviVrijeme = new BlokoviVrijemeDataTable();
            base.Tables.Add(this.tableBlokoviVrijeme);
            this.tableZauzeceKategorije = new ZauzeceKategorijeDataTable();
            base.Tables.Add(this.tableZauzeceKategorije);
            // Dokumenti is a child of TerminskiUgovor and of User, through DodaoID. Deleting a
            // contract or the adding user removes the document rows.
            this.tableDokumenti = new DokumentiDataTable();
            base.Tables.Add(this.tableDokumenti);
            // Artikli is a child of KategorijeArtikla and the parent of CijenaArtikla and
            // SpotArtikl through ArtiklID.
            this.tableArtikli = new ArtikliDataTable();
            base.Tables.Add(this.tableArtikli);
            // Cjenik belongs to a Company. It is the parent of CjenikRazredi and of
            // CijenaProdukcije, which is written nested under it.
            this.tableCjenik = new CjenikDataTable();
            base.Tables.Add(this.tableCjenik);
            // CjenikRazredi is a child of Cjenik and CijenovniRazred. Its CjenikRazredID is the
            // parent key for StavkaTerminskog and CijenaArtikla, so removing a price list reaches
            // contract items through this table.
            this.tableCjenikRazredi = new CjenikRazrediDataTable();
            base.Tables.Add(this.tableCjenikRazredi);
            // CijenaArtikla has two parents, CjenikRazredi and Artikli. Either delete removes the
            // price row.
            this.tableCijenaArtikla = new CijenaArtiklaDataTable();
            base.Tables.Add(this.tableCijenaArtikla);
            // KategorijeArtikla is the top of a short chain: KategorijeArtikla, Artikli, then
            // CijenaArtikla and SpotArtikl.
            this.tableKategorijeArtikla = new KategorijeArtiklaDataTable();
            base.Tables.Add(this.tableKategorijeArtikla);
            // SpotLog is a child of Spot and User. Its rows go when either the spot or the user is
            // deleted.
            this.tableSpotLog = new SpotLogDataTable();
            base.Tables.Add(this.tableSpotLog);
            // SpotArtikl links Spot and Artikli, and both sides are enforced.
            this.tableSpotArtikl = new SpotArtiklDataTable();
            base.Tables.Add(this.tableSpotArtikl);
            this.tablePopusti = new PopustiDataTable();
            base.Tables.Add(this.tablePopusti);
            // Fakture is a child of User (UgovorioID and UserID) and PravnaOsoba through
            // constraints. Its relations to Partner (KlijentID, AgencijaID) and Company below
            // create no constraint, so those columns may hold keys missing from the set. Fakture
            // is the parent of FakturePlaceno, FaktureStavka and FaktureRealizatori.
            this.tableFakture = new FaktureDataTable();
            base.Tables.Add(this.tableFakture);
            this.tableFakturePlaceno = new FakturePlacenoDataTable();
            base.Tables.Add(this.tableFakturePlaceno);
            // PartnerUgovor is the parent of TerminskiUgovor through a constraint and of
            // PartneriUgovoriUplate through a relation only. It is added later in the list than
            // TerminskiUgovor, its child, which is fine because every table is in the set before
            // the constraints start.
            this.tablePartnerUgovor = new PartnerUgovorDataTable();
            base.Tables.Add(this.tablePartnerUgovor);
            // PartneriUgovoriUplate is the parent key, UplataID, of TerminskiUgovor. Its own link
            // up to PartnerUgovor has no constraint, so deleting a PartnerUgovor row does not
            // remove its payment rows.
            this.tablePartneriUgovoriUplate = new PartneriUgovoriUplateDataTable();
            base.Tables.Add(this.tablePartneriUgovoriUplate);
            this.tablePartneriParameters = new PartneriParametersDataTable();
            base.Tables.Add(this.tablePartneriParameters);
            // CijenaProdukcije is written nested under its Cjenik in XML and is deleted with it.
            this.tableCijenaProdukcije = new CijenaProdukcijeDataTable();
            base.Tables.Add(this.tableCijenaProdukcije);
            this.tableFakturePodstavka = new FakturePodstavkaDataTable();
            base.Tables.Add(this.tableFakturePodstavka);
            this.tableFaktureProdukcija = new FaktureProdukcijaDataTable();
            base.Tables.Add(this.tableFaktureProdukcija);
            // FaktureStavka is a child of Fakture. Its StavkaFaktureID is the parent key for
            // FakturePodstavka, FaktureProdukcija and FaktureNTR, so deleting an invoice clears
            // all three through this table.
            this.tableFaktureStavka = new FaktureStavkaDataTable();
            base.Tables.Add(this.tableFaktureStavka);
            this.tableFaktureNTR = new FaktureNTRDataTable();
            base.Tables.Add(this.tableFaktureNTR);
            // REALIZATORI depends on TerminskiUgovor only.
            this.tableREALIZATORI = new REALIZATORIDataTable();
            base.Tables.Add(this.tableREALIZATORI);
            // PravnaOsoba is the parent of Fakture and PravnaOsobaPotpisi. Deleting one also
            // removes its invoices, and through those the invoice items and payment rows.
            this.tablePravnaOsoba = new PravnaOsobaDataTable();
            base.Tables.Add(this.tablePravnaOsoba);
            this.tableBlokoviAlt = new BlokoviAltDataTable();
            base.Tables.Add(this.tableBlokoviAlt);
            this.tablePravnaOsobaPotpisi = new PravnaOsobaPotpisiDataTable();
            base.Tables.Add(this.tablePravnaOsobaPotpisi);
            // FaktureRealizatori has two parents, Company through its RealizatorID column and
            // Fakture through FakturaID.
            this.tableFaktureRealizatori = new FaktureRealizatoriDataTable();
            base.Tables.Add(this.tableFaktureRealizatori);
            this.tableCountries = new CountriesDataTable();
            base.Tables.Add(this.tableCountries);
            this.tablePosebnoPozicioniranje = new PosebnoPozicioniranjeDataTable();
            base.Tables.Add(this.tablePosebnoPozicioniranje);
            this.tableUnosTablicom = new UnosTablicomDataTable();
            base.Tables.Add(this.tableUnosTablicom);
            this.tableVrstaIzvjestaja = new VrstaIzvjestajaDataTable();
            base.Tables.Add(this.tableVrstaIzvjestaja);
            this.tableLogInfo = new LogInfoDataTable();
            base.Tables.Add(this.tableLogInfo);
            // CompanyParameters is the last table added. Every table is now in the set, so the
            // cross-table constraints below can be attached.
            this.tableCompanyParameters = new CompanyParametersDataTable();
            base.Tables.Add(this.tableCompanyParameters);
            // The single local variable is reused for each constraint. Each constraint object
            // stays alive in its child table's Constraints collection after the variable moves on.
            global::System.Data.ForeignKeyConstraint fkc;
            // The ForeignKeyConstraint constructor takes the parent key columns first and the
            // child columns second. The constraint is added to the child table's collection, so it
            // belongs to Spot, not Partner.
            fkc = new global::System.Data.ForeignKeyConstraint("Partner_SpotFrom", new global::System.Data.DataColumn[] {
                        this.tablePartner.PartnerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSpot.SpotFromIDColumn});
            this.tableSpot.Constraints.Add(fkc);
            // With AcceptRejectRule None, calling AcceptChanges or RejectChanges on a Partner row
            // does not carry over to its Spot rows. Each row's pending changes are committed or
            // rolled back only by calls that reach that row.
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            // With Cascade, deleting a Partner row also deletes every Spot row whose SpotFromID
            // equals that partner's PartnerID. The delete then goes on into the Spot row's own
            // child tables.
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            // With Cascade on update, changing a parent key rewrites the children. If a Partner's
            // PartnerID changes from 5 to 9, every Spot with SpotFromID 5 gets SpotFromID 9
            // instead of being left as an orphan that would break the constraint.
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Ties Spot.CompanyID to Company. Deleting a company removes its spots and, through
            // them, the spots' contract items, categories, log and article rows.
            fkc = new global::System.Data.ForeignKeyConstraint("SpotCompany", new global::System.Data.DataColumn[] {
                        this.tableCompany.CompanyIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSpot.CompanyIDColumn});
            this.tableSpot.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Uses the same parent column as Partner_SpotFrom but a different Spot column. One
            // Spot row can therefore depend on up to three different Partner rows, and deleting
            // any one of them deletes the spot.
            fkc = new global::System.Data.ForeignKeyConstraint("OglasivacSpota", new global::System.Data.DataColumn[] {
                        this.tablePartner.PartnerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSpot.ClientIDColumn});
            this.tableSpot.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // A third Partner-to-Spot link, this time on AgencyID. Changing a PartnerID cascades
            // into all three Spot columns where they hold the old value.
            fkc = new global::System.Data.ForeignKeyConstraint("AgencijaSpota", new global::System.Data.DataColumn[] {
                        this.tablePartner.PartnerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSpot.AgencyIDColumn});
            this.tableSpot.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Each contract's KampanjaID must match an existing Kampanja while enforcement is on.
            // A DBNull KampanjaID is not checked.
            fkc = new global::System.Data.ForeignKeyConstraint("KampanjaUgovora", new global::System.Data.DataColumn[] {
                        this.tableKampanja.KampanjaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableTerminskiUgovor.KampanjaIDColumn});
            this.tableTerminskiUgovor.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // The first of two User-to-TerminskiUgovor links, on OdradioID. Deleting a user
            // removes contracts where the user appears in either column.
            fkc = new global::System.Data.ForeignKeyConstraint("Odradio", new global::System.Data.DataColumn[] {
                        this.tableUser.UserIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableTerminskiUgovor.OdradioIDColumn});
            this.tableTerminskiUgovor.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // The second User link, on UgovorioID. It cascades independently of the OdradioID
            // link.
            fkc = new global::System.Data.ForeignKeyConstraint("Ugovoritelj", new global::System.Data.DataColumn[] {
                        this.tableUser.UserIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableTerminskiUgovor.UgovorioIDColumn});
            this.tableTerminskiUgovor.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Partner links to TerminskiUgovor through two columns, AgencijaID here and KlijentID
            // next. Together with the three Spot links, a single Partner key change can update
            // five child columns.
            fkc = new global::System.Data.ForeignKeyConstraint("AgencijaUgovora", new global::System.Data.DataColumn[] {
                        this.tablePartner.PartnerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableTerminskiUgovor.AgencijaIDColumn});
            this.tableTerminskiUgovor.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // A contract with a KlijentID that is not in Partner is rejected on add while
            // enforcement is on.
            fkc = new global::System.Data.ForeignKeyConstraint("OglasivacUgovora", new global::System.Data.DataColumn[] {
                        this.tablePartner.PartnerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableTerminskiUgovor.KlijentIDColumn});
            this.tableTerminskiUgovor.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Contracts follow their Company on delete and on CompanyID change.
            fkc = new global::System.Data.ForeignKeyConstraint("CompanyTerminskog", new global::System.Data.DataColumn[] {
                        this.tableCompany.CompanyIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableTerminskiUgovor.CompanyIDColumn});
            this.tableTerminskiUgovor.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // The parent column is PartnerUgovor.PartneriUgovorID, so TerminskiUgovor rows are
            // removed when their partner contract row is deleted.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_PartnerUgovor_TerminskiUgovor", new global::System.Data.DataColumn[] {
                        this.tablePartnerUgovor.PartneriUgovorIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableTerminskiUgovor.PartneriUgovorIDColumn});
            this.tableTerminskiUgovor.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Contracts reference a payment row through UplataID. Deleting that
            // PartneriUgovoriUplate row deletes the contracts that use it.
            fkc = new global::System.Data.ForeignKeyConstraint("PartneriUgovoriUplate_TerminskiUgovor", new global::System.Data.DataColumn[] {
                        this.tablePartneriUgovoriUplate.UplataIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableTerminskiUgovor.UplataIDColumn});
            this.tableTerminskiUgovor.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Makes Partner a child of User through UgovorioID. This constraint is what lets a
            // User delete reach Spot, TerminskiUgovor and the other Partner children in the same
            // operation.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Partner_User", new global::System.Data.DataColumn[] {
                        this.tableUser.UserIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePartner.UgovorioIDColumn});
            this.tablePartner.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Contract items follow their contract. This is the middle of the chain that continues
            // through Podstavka, StavkaPlana and Emitirano.
            fkc = new global::System.Data.ForeignKeyConstraint("StavkeTerminskog", new global::System.Data.DataColumn[] {
                        this.tableTerminskiUgovor.TerminskiUgovorIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableStavkaTerminskog.TerminskiUgovorIDColumn});
            this.tableStavkaTerminskog.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Each contract item refers to a CjenikRazredi row. Deleting that price-list row
            // removes the items and all sub-rows beneath them.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_CjenikRazredi_StavkaTerminskog", new global::System.Data.DataColumn[] {
                        this.tableCjenikRazredi.CjenikRazredIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableStavkaTerminskog.CjenikRazredIDColumn});
            this.tableStavkaTerminskog.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Items also depend on Spot. An item whose spot is deleted goes, even if its contract
            // remains.
            fkc = new global::System.Data.ForeignKeyConstraint("SpotStavke", new global::System.Data.DataColumn[] {
                        this.tableSpot.SpotIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableStavkaTerminskog.SpotIDColumn});
            this.tableStavkaTerminskog.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Termin rows depend on CijenovniRazred. A class ID change is copied into every Termin
            // that used it.
            fkc = new global::System.Data.ForeignKeyConstraint("CijenovniRazredTermina", new global::System.Data.DataColumn[] {
                        this.tableCijenovniRazred.CijenovniRazredIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableTermin.CijenovniRazredIDColumn});
            this.tableTermin.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // This constraint and the next make KategorijaSpota a link table, with both ends
            // checked and both cascading.
            fkc = new global::System.Data.ForeignKeyConstraint("KategorijaSpot", new global::System.Data.DataColumn[] {
                        this.tableKategorija.KategorijaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableKategorijaSpota.KategorijaIDColumn});
            this.tableKategorijaSpota.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Removes spot-category pairs when the spot goes.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Spot_KategorijaSpota", new global::System.Data.DataColumn[] {
                        this.tableSpot.SpotIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableKategorijaSpota.SpotIDColumn});
            this.tableKategorijaSpota.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Podstavka follows StavkaTerminskog. Deleting one contract therefore reaches
            // Podstavka, then StavkaPlana, then Emitirano.
            fkc = new global::System.Data.ForeignKeyConstraint("PodstavkaStavke", new global::System.Data.DataColumn[] {
                        this.tableStavkaTerminskog.StavkaTerminskogIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePodstavka.StavkaTerminskogIDColumn});
            this.tablePodstavka.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Podstavka also follows Termin. A sub-item is lost when either its item or its time
            // slot row is deleted.
            fkc = new global::System.Data.ForeignKeyConstraint("TerminPodstavke", new global::System.Data.DataColumn[] {
                        this.tableTermin.TerminIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePodstavka.TerminIDColumn});
            this.tablePodstavka.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Plans belong to a Company.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Company_PlanEmitiranja", new global::System.Data.DataColumn[] {
                        this.tableCompany.CompanyIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePlanEmitiranja.CompanyIDColumn});
            this.tablePlanEmitiranja.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Two User links on PlanEmitiranja, OdobrioID here and IzradioID next. Deleting either
            // user removes the plan with its StavkaPlana and BlokoviAlt rows.
            fkc = new global::System.Data.ForeignKeyConstraint("Odobrio_PlanEmitiranja", new global::System.Data.DataColumn[] {
                        this.tableUser.UserIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePlanEmitiranja.OdobrioIDColumn});
            this.tablePlanEmitiranja.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("Izradio_PlanEmitiranja", new global::System.Data.DataColumn[] {
                        this.tableUser.UserIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePlanEmitiranja.IzradioIDColumn});
            this.tablePlanEmitiranja.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // StavkaPlana references Podstavka by PodStavkaID. Plan items vanish when their
            // contract sub-item is deleted, not only when the plan is.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Podstavka_StavkaPlana", new global::System.Data.DataColumn[] {
                        this.tablePodstavka.PodStavkaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableStavkaPlana.PodStavkaIDColumn});
            this.tableStavkaPlana.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // StavkaPlana's second parent is its plan.
            fkc = new global::System.Data.ForeignKeyConstraint("PlanStavke", new global::System.Data.DataColumn[] {
                        this.tablePlanEmitiranja.PlanEmitiranjaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableStavkaPlana.PlanEmitiranjaIDColumn});
            this.tableStavkaPlana.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Emitirano rows hang off plan items and are the deepest cascade target in this
            // schema.
            fkc = new global::System.Data.ForeignKeyConstraint("EmitiranoStavkaPlana", new global::System.Data.DataColumn[] {
                        this.tableStavkaPlana.StavkaPlanaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableEmitirano.StavkaPlanaIDColumn});
            this.tableEmitirano.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Contacts belong to a Partner.
            fkc = new global::System.Data.ForeignKeyConstraint("PartnerKontakti", new global::System.Data.DataColumn[] {
                        this.tablePartner.PartnerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableKontakti.PartnerIDColumn});
            this.tableKontakti.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // KategorijePartneri needs both a valid PartnerID, here, and a valid KategorijaID, in
            // the next constraint.
            fkc = new global::System.Data.ForeignKeyConstraint("PartnerKategorije", new global::System.Data.DataColumn[] {
                        this.tablePartner.PartnerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableKategorijePartneri.PartnerIDColumn});
            this.tableKategorijePartneri.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("KategorijePartner", new global::System.Data.DataColumn[] {
                        this.tableKategorija.KategorijaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableKategorijePartneri.KategorijaIDColumn});
            this.tableKategorijePartneri.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // CitanciPodstavke depends on Podstavka through the child column PodstavkaID, which is
            // a different column name from the parent's PodStavkaID.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Podstavka_CitanciPodstavke", new global::System.Data.DataColumn[] {
                        this.tablePodstavka.PodStavkaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCitanciPodstavke.PodstavkaIDColumn});
            this.tableCitanciPodstavke.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Its second parent is Citanci. Deleting either parent removes the pair row.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Citanci_CitanciPodstavke", new global::System.Data.DataColumn[] {
                        this.tableCitanci.CitanacIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCitanciPodstavke.CitanacIDColumn});
            this.tableCitanciPodstavke.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // ZauzeceCitanci follows Citanci by CitanacID.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Citanci_ZauzeceCitanci", new global::System.Data.DataColumn[] {
                        this.tableCitanci.CitanacIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableZauzeceCitanci.CitanacIDColumn});
            this.tableZauzeceCitanci.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Citanci follows Spot, which puts it and its two child tables on the Spot cascade
            // path.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Spot_Citanci", new global::System.Data.DataColumn[] {
                        this.tableSpot.SpotIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCitanci.SpotIDColumn});
            this.tableCitanci.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Izvjestaji rows follow the user in OdradioID and, next, their Company.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_User_Izvjestaj", new global::System.Data.DataColumn[] {
                        this.tableUser.UserIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableIzvjestaji.OdradioIDColumn});
            this.tableIzvjestaji.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Company_Izvjestaj", new global::System.Data.DataColumn[] {
                        this.tableCompany.CompanyIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableIzvjestaji.CompanyIDColumn});
            this.tableIzvjestaji.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Documents follow their contract and, next, the user in DodaoID.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_TerminskiUgovor_Dokumenti", new global::System.Data.DataColumn[] {
                        this.tableTerminskiUgovor.TerminskiUgovorIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableDokumenti.TerminskiUgovorIDColumn});
            this.tableDokumenti.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_User_Dokumenti", new global::System.Data.DataColumn[] {
                        this.tableUser.UserIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableDokumenti.DodaoIDColumn});
            this.tableDokumenti.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Artikli.KategorijaArtiklaID must match KategorijeArtikla.KategorijeArtiklaID. Note
            // the different spellings of the two column names.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_KategorijeArtikla_Artikli", new global::System.Data.DataColumn[] {
                        this.tableKategorijeArtikla.KategorijeArtiklaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableArtikli.KategorijaArtiklaIDColumn});
            this.tableArtikli.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Price lists belong to a Company.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Company_Cjenik", new global::System.Data.DataColumn[] {
                        this.tableCompany.CompanyIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCjenik.CompanyIDColumn});
            this.tableCjenik.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // CjenikRazredi has two parents, Cjenik here and CijenovniRazred next.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Cjenik_CjenikRazredi", new global::System.Data.DataColumn[] {
                        this.tableCjenik.CjenikIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCjenikRazredi.CjenikIDColumn});
            this.tableCjenikRazredi.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_CijenovniRazred_CjenikRazredi", new global::System.Data.DataColumn[] {
                        this.tableCijenovniRazred.CijenovniRazredIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCjenikRazredi.CijenovniRazredIDColumn});
            this.tableCjenikRazredi.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // CijenaArtikla follows CjenikRazredi here and Artikli next.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_CjenikRazredi_CijenaArtikla", new global::System.Data.DataColumn[] {
                        this.tableCjenikRazredi.CjenikRazredIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCijenaArtikla.CjenikRazredIDColumn});
            this.tableCijenaArtikla.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("fk_ArtiklID", new global::System.Data.DataColumn[] {
                        this.tableArtikli.ArtiklIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCijenaArtikla.ArtiklIDColumn});
            this.tableCijenaArtikla.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // SpotLog rows follow Spot here and User next.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Spot_SpotLog", new global::System.Data.DataColumn[] {
                        this.tableSpot.SpotIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSpotLog.SpotIDColumn});
            this.tableSpotLog.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_User_SpotLog", new global::System.Data.DataColumn[] {
                        this.tableUser.UserIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSpotLog.UserIDColumn});
            this.tableSpotLog.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // SpotArtikl links Spot and Artikli, with cascade from both.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Spot_SpotArtikl", new global::System.Data.DataColumn[] {
                        this.tableSpot.SpotIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSpotArtikl.SpotIDColumn});
            this.tableSpotArtikl.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Artikli_SpotArtikl", new global::System.Data.DataColumn[] {
                        this.tableArtikli.ArtiklIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSpotArtikl.ArtiklIDColumn});
            this.tableSpotArtikl.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Popusti depends on Company only.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Company_Popusti", new global::System.Data.DataColumn[] {
                        this.tableCompany.CompanyIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePopusti.CompanyIDColumn});
            this.tablePopusti.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Fakture has three enforced parents: User through UgovorioID, PravnaOsoba, and User
            // again through UserID.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_User_Fakture1", new global::System.Data.DataColumn[] {
                        this.tableUser.UserIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFakture.UgovorioIDColumn});
            this.tableFakture.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_PravnaOsoba_Fakture", new global::System.Data.DataColumn[] {
                        this.tablePravnaOsoba.PravnaOsobaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFakture.PravnaOsobaIDColumn});
            this.tableFakture.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_User_Fakture", new global::System.Data.DataColumn[] {
                        this.tableUser.UserIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFakture.UserIDColumn});
            this.tableFakture.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Payment rows follow their invoice by FakturaID.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_comm_FAKTURE_PLACENO_comm_FAKTURE", new global::System.Data.DataColumn[] {
                        this.tableFakture.FakturaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFakturePlaceno.FakturaIDColumn});
            this.tableFakturePlaceno.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // PartnerUgovor has two enforced parents, Partner and Company.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Partner_PartnerUgovor", new global::System.Data.DataColumn[] {
                        this.tablePartner.PartnerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePartnerUgovor.PartnerIDColumn});
            this.tablePartnerUgovor.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Company_PartnerUgovor", new global::System.Data.DataColumn[] {
                        this.tableCompany.CompanyIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePartnerUgovor.CompanyIDColumn});
            this.tablePartnerUgovor.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // PartneriParameters likewise follows both Partner and Company.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Partner_PartneriParameters", new global::System.Data.DataColumn[] {
                        this.tablePartner.PartnerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePartneriParameters.PartnerIDColumn});
            this.tablePartneriParameters.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Company_PartneriParameters", new global::System.Data.DataColumn[] {
                        this.tableCompany.CompanyIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePartneriParameters.CompanyIDColumn});
            this.tablePartneriParameters.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // CijenaProdukcije follows its Cjenik.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Cjenik_CijenaProdukcije", new global::System.Data.DataColumn[] {
                        this.tableCjenik.CjenikIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCijenaProdukcije.CjenikIDColumn});
            this.tableCijenaProdukcije.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Both FakturePodstavka and FaktureProdukcija key off FaktureStavka.StavkaFaktureID.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_comm_FAKTURE_PODSTAVKA_comm_FAKTURE_STAVKA", new global::System.Data.DataColumn[] {
                        this.tableFaktureStavka.StavkaFaktureIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFakturePodstavka.StavkaFaktureIDColumn});
            this.tableFakturePodstavka.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_comm_FAKTURE_PRODUKCIJA_comm_FAKTURE_STAVKA", new global::System.Data.DataColumn[] {
                        this.tableFaktureStavka.StavkaFaktureIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFaktureProdukcija.StavkaFaktureIDColumn});
            this.tableFaktureProdukcija.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Invoice items follow their invoice. Because of the two constraints above and
            // FaktureNTR next, deleting an invoice clears four levels of invoice data.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Fakture_FaktureStavka", new global::System.Data.DataColumn[] {
                        this.tableFakture.FakturaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFaktureStavka.FakturaIDColumn});
            this.tableFaktureStavka.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // FaktureNTR is enforced only against FaktureStavka. Its StavkaTerminskogID column is
            // linked by a relation only.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_FaktureStavka_FaktureNTR", new global::System.Data.DataColumn[] {
                        this.tableFaktureStavka.StavkaFaktureIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFaktureNTR.StavkaFaktureIDColumn});
            this.tableFaktureNTR.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // REALIZATORI follows its contract.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_TerminskiUgovor_REALIZATORI", new global::System.Data.DataColumn[] {
                        this.tableTerminskiUgovor.TerminskiUgovorIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableREALIZATORI.TerminskiUgovorIDColumn});
            this.tableREALIZATORI.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // BlokoviAlt follows its plan.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_PlanEmitiranja_BlokoviAlt", new global::System.Data.DataColumn[] {
                        this.tablePlanEmitiranja.PlanEmitiranjaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableBlokoviAlt.PlanEmitiranjaIDColumn});
            this.tableBlokoviAlt.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Signature rows follow their PravnaOsoba.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_PravnaOsoba_PravnaOsobaPotpisi", new global::System.Data.DataColumn[] {
                        this.tablePravnaOsoba.PravnaOsobaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePravnaOsobaPotpisi.PravnaOsobaIDColumn});
            this.tablePravnaOsobaPotpisi.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // The parent is Company.CompanyID, but the child column is
            // FaktureRealizatori.RealizatorID.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Company_FaktureRealizatori", new global::System.Data.DataColumn[] {
                        this.tableCompany.CompanyIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFaktureRealizatori.RealizatorIDColumn});
            this.tableFaktureRealizatori.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // FaktureRealizatori's second parent is Fakture.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Fakture_FaktureRealizatori", new global::System.Data.DataColumn[] {
                        this.tableFakture.FakturaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFaktureRealizatori.FakturaIDColumn});
            this.tableFaktureRealizatori.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // The last constraint, on CompanyParameters. After this, integrity rules are complete
            // and only navigation relations follow.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Company_CompanyParameters", new global::System.Data.DataColumn[] {
                        this.tableCompany.CompanyIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCompanyParameters.CompanyIDColumn});
            this.tableCompanyParameters.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Each relation repeats the column pair of a constraint above and has the same name.
            // The final false argument tells it not to create constraints of its own, so no
            // duplicate constraint is added. These relations serve parent/child row navigation and
            // XML nesting.
            this.relationFK_Partner_PartnerUgovor = new global::System.Data.DataRelation("FK_Partner_PartnerUgovor", new global::System.Data.DataColumn[] {
                        this.tablePartner.PartnerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePartnerUgovor.PartnerIDColumn}, false);
            this.Relations.Add(this.relationFK_Partner_PartnerUgovor);
            this.relationFK_Company_PartnerUgovor = new global::System.Data.DataRelation("FK_Company_PartnerUgovor", new global::System.Data.DataColumn[] {
                        this.tableCompany.CompanyIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePartnerUgovor.CompanyIDColumn}, false);
            this.Relations.Add(this.relationFK_Company_PartnerUgovor);
            // A relation is added to this.Relations, the set's collection. Both of its tables must
            // already belong to this set, which the table phase guarantees.
            this.relationKategorijaSpot = new global::System.Data.DataRelation("KategorijaSpot", new global::System.Data.DataColumn[] {
                        this.tableKategorija.KategorijaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableKategorijaSpota.KategorijaIDColumn}, false);
            this.Relations.Add(this.relationKategorijaSpot);
            this.relationFK_Spot_KategorijaSpota = new global::System.Data.DataRelation("FK_Spot_KategorijaSpota", new global::System.Data.DataColumn[] {
                        this.tableSpot.SpotIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableKategorijaSpota.SpotIDColumn}, false);
            this.Relations.Add(this.relationFK_Spot_KategorijaSpota);
            this.relationKampanjaUgovora = new global::System.Data.DataRelation("KampanjaUgovora", new global::System.Data.DataColumn[] {
                        this.tableKampanja.KampanjaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableTerminskiUgovor.KampanjaIDColumn}, false);
            this.Relations.Add(this.relationKampanjaUgovora);
            this.relationOdradio = new global::System.Data.DataRelation("Odradio", new global::System.Data.DataColumn[] {
                        this.tableUser.UserIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableTerminskiUgovor.OdradioIDColumn}, false);
            this.Relations.Add(this.relationOdradio);
            this.relationUgovoritelj = new global::System.Data.DataRelation("Ugovoritelj", new global::System.Data.DataColumn[] {
                        this.tableUser.UserIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableTerminskiUgovor.UgovorioIDColumn}, false);
            this.Relations.Add(this.relationUgovoritelj);
            this.relationAgencijaUgovora = new global::System.Data.DataRelation("AgencijaUgovora", new global::System.Data.DataColumn[] {
                        this.tablePartner.PartnerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableTerminskiUgovor.AgencijaIDColumn}, false);
            this.Relations.Add(this.relationAgencijaUgovora);
            this.relationOglasivacUgovora = new global::System.Data.DataRelation("OglasivacUgovora", new global::System.Data.DataColumn[] {
                        this.tablePartner.PartnerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableTerminskiUgovor.KlijentIDColumn}, false);
            this.Relations.Add(this.relationOglasivacUgovora);
            this.relationCompanyTerminskog = new global::System.Data.DataRelation("CompanyTerminskog", new global::System.Data.DataColumn[] {
                        this.tableCompany.CompanyIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableTerminskiUgovor.CompanyIDColumn}, false);
            this.Relations.Add(this.relationCompanyTerminskog);
            this.relationFK_PartnerUgovor_TerminskiUgovor = new global::System.Data.DataRelation("FK_PartnerUgovor_TerminskiUgovor", new global::System.Data.DataColumn[] {
                        this.tablePartnerUgovor.PartneriUgovorIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableTerminskiUgovor.PartneriUgovorIDColumn}, false);
            this.Relations.Add(this.relationFK_PartnerUgovor_TerminskiUgovor);
            this.relationPartneriUgovoriUplate_TerminskiUgovor = new global::System.Data.DataRelation("PartneriUgovoriUplate_TerminskiUgovor", new global::System.Data.DataColumn[] {
                        this.tablePartneriUgovoriUplate.UplataIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableTerminskiUgovor.UplataIDColumn}, false);
            this.Relations.Add(this.relationPartneriUgovoriUplate_TerminskiUgovor);
            // Nested set to true makes WriteXml place each StavkaTerminskog element inside its
            // TerminskiUgovor element, and the schema is shaped the same way. Of the relations
            // ending at StavkaTerminskog, only this one is nested. SpotStavke and
            // FK_CjenikRazredi_StavkaTerminskog stay flat.
            this.relationStavkeTerminskog = new global::System.Data.DataRelation("StavkeTerminskog", new global::System.Data.DataColumn[] {
                        this.tableTerminskiUgovor.TerminskiUgovorIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableStavkaTerminskog.TerminskiUgovorIDColumn}, false);
            this.relationStavkeTerminskog.Nested = true;
            this.Relations.Add(this.relationStavkeTerminskog);
            this.relationFK_CjenikRazredi_StavkaTerminskog = new global::System.Data.DataRelation("FK_CjenikRazredi_StavkaTerminskog", new global::System.Data.DataColumn[] {
                        this.tableCjenikRazredi.CjenikRazredIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableStavkaTerminskog.CjenikRazredIDColumn}, false);
            this.Relations.Add(this.relationFK_CjenikRazredi_StavkaTerminskog);
            this.relationSpotStavke = new global::System.Data.DataRelation("SpotStavke", new global::System.Data.DataColumn[] {
                        this.tableSpot.SpotIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableStavkaTerminskog.SpotIDColumn}, false);
            this.Relations.Add(this.relationSpotStavke);
            // Podstavka is nested under StavkaTerminskog, giving the XML shape contract, then
            // item, then sub-item. TerminPodstavke, which also ends at Podstavka, stays flat.
            this.relationPodstavkaStavke = new global::System.Data.DataRelation("PodstavkaStavke", new global::System.Data.DataColumn[] {
                        this.tableStavkaTerminskog.StavkaTerminskogIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePodstavka.StavkaTerminskogIDColumn}, false);
            this.relationPodstavkaStavke.Nested = true;
            this.Relations.Add(this.relationPodstavkaStavke);
            this.relationTerminPodstavke = new global::System.Data.DataRelation("TerminPodstavke", new global::System.Data.DataColumn[] {
                        this.tableTermin.TerminIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePodstavka.TerminIDColumn}, false);
            this.Relations.Add(this.relationTerminPodstavke);
            this.relationPartner_SpotFrom = new global::System.Data.DataRelation("Partner_SpotFrom", new global::System.Data.DataColumn[] {
                        this.tablePartner.PartnerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSpot.SpotFromIDColumn}, false);
            this.Relations.Add(this.relationPartner_SpotFrom);
            this.relationSpotCompany = new global::System.Data.DataRelation("SpotCompany", new global::System.Data.DataColumn[] {
                        this.tableCompany.CompanyIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSpot.CompanyIDColumn}, false);
            this.Relations.Add(this.relationSpotCompany);
            this.relationOglasivacSpota = new global::System.Data.DataRelation("OglasivacSpota", new global::System.Data.DataColumn[] {
                        this.tablePartner.PartnerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSpot.ClientIDColumn}, false);
            this.Relations.Add(this.relationOglasivacSpota);
            this.relationAgencijaSpota = new global::System.Data.DataRelation("AgencijaSpota", new global::System.Data.DataColumn[] {
                        this.tablePartner.PartnerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSpot.AgencyIDColumn}, false);
            this.Relations.Add(this.relationAgencijaSpota);
            this.relationFK_Partner_User = new global::System.Data.DataRelation("FK_Partner_User", new global::System.Data.DataColumn[] {
                        this.tableUser.UserIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePartner.UgovorioIDColumn}, false);
            this.Relations.Add(this.relationFK_Partner_User);
            // KategorijePartneri is nested under Partner here, while KategorijePartner from
            // Kategorija stays un-nested. Each child table in this schema has at most one nested
            // parent.
            this.relationPartnerKategorije = new global::System.Data.DataRelation("PartnerKategorije", new global::System.Data.DataColumn[] {
                        this.tablePartner.PartnerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableKategorijePartneri.PartnerIDColumn}, false);
            this.relationPartnerKategorije.Nested = true;
            this.Relations.Add(this.relationPartnerKategorije);
            this.relationKategorijePartner = new global::System.Data.DataRelation("KategorijePartner", new global::System.Data.DataColumn[] {
                        this.tableKategorija.KategorijaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableKategorijePartneri.KategorijaIDColumn}, false);
            this.Relations.Add(this.relationKategorijePartner);
            // Contacts are written inside their partner element.
            this.relationPartnerKontakti = new global::System.Data.DataRelation("PartnerKontakti", new global::System.Data.DataColumn[] {
                        this.tablePartner.PartnerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableKontakti.PartnerIDColumn}, false);
            this.relationPartnerKontakti.Nested = true;
            this.Relations.Add(this.relationPartnerKontakti);
            // Termin rows are written inside their CijenovniRazred element.
            this.relationCijenovniRazredTermina = new global::System.Data.DataRelation("CijenovniRazredTermina", new global::System.Data.DataColumn[] {
                        this.tableCijenovniRazred.CijenovniRazredIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableTermin.CijenovniRazredIDColumn}, false);
            this.relationCijenovniRazredTermina.Nested = true;
            this.Relations.Add(this.relationCijenovniRazredTermina);
            this.relationFK_Company_PlanEmitiranja = new global::System.Data.DataRelation("FK_Company_PlanEmitiranja", new global::System.Data.DataColumn[] {
                        this.tableCompany.CompanyIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePlanEmitiranja.CompanyIDColumn}, false);
            this.Relations.Add(this.relationFK_Company_PlanEmitiranja);
            this.relationOdobrio_PlanEmitiranja = new global::System.Data.DataRelation("Odobrio_PlanEmitiranja", new global::System.Data.DataColumn[] {
                        this.tableUser.UserIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePlanEmitiranja.OdobrioIDColumn}, false);
            this.Relations.Add(this.relationOdobrio_PlanEmitiranja);
            this.relationIzradio_PlanEmitiranja = new global::System.Data.DataRelation("Izradio_PlanEmitiranja", new global::System.Data.DataColumn[] {
                        this.tableUser.UserIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePlanEmitiranja.IzradioIDColumn}, false);
            this.Relations.Add(this.relationIzradio_PlanEmitiranja);
            this.relationFK_Podstavka_StavkaPlana = new global::System.Data.DataRelation("FK_Podstavka_StavkaPlana", new global::System.Data.DataColumn[] {
                        this.tablePodstavka.PodStavkaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableStavkaPlana.PodStavkaIDColumn}, false);
            this.Relations.Add(this.relationFK_Podstavka_StavkaPlana);
            this.relationPlanStavke = new global::System.Data.DataRelation("PlanStavke", new global::System.Data.DataColumn[] {
                        this.tablePlanEmitiranja.PlanEmitiranjaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableStavkaPlana.PlanEmitiranjaIDColumn}, false);
            this.Relations.Add(this.relationPlanStavke);
            this.relationEmitiranoStavkaPlana = new global::System.Data.DataRelation("EmitiranoStavkaPlana", new global::System.Data.DataColumn[] {
                        this.tableStavkaPlana.StavkaPlanaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableEmitirano.StavkaPlanaIDColumn}, false);
            this.Relations.Add(this.relationEmitiranoStavkaPlana);
            this.relationFK_Podstavka_CitanciPodstavke = new global::System.Data.DataRelation("FK_Podstavka_CitanciPodstavke", new global::System.Data.DataColumn[] {
                        this.tablePodstavka.PodStavkaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCitanciPodstavke.PodstavkaIDColumn}, false);
            this.Relations.Add(this.relationFK_Podstavka_CitanciPodstavke);
            this.relationFK_Citanci_CitanciPodstavke = new global::System.Data.DataRelation("FK_Citanci_CitanciPodstavke", new global::System.Data.DataColumn[] {
                        this.tableCitanci.CitanacIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCitanciPodstavke.CitanacIDColumn}, false);
            this.Relations.Add(this.relationFK_Citanci_CitanciPodstavke);
            this.relationFK_Citanci_ZauzeceCitanci = new global::System.Data.DataRelation("FK_Citanci_ZauzeceCitanci", new global::System.Data.DataColumn[] {
                        this.tableCitanci.CitanacIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableZauzeceCitanci.CitanacIDColumn}, false);
            this.Relations.Add(this.relationFK_Citanci_ZauzeceCitanci);
            this.relationFK_Spot_Citanci = new global::System.Data.DataRelation("FK_Spot_Citanci", new global::System.Data.DataColumn[] {
                        this.tableSpot.SpotIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCitanci.SpotIDColumn}, false);
            this.Relations.Add(this.relationFK_Spot_Citanci);
            this.relationFK_User_Izvjestaj = new global::System.Data.DataRelation("FK_User_Izvjestaj", new global::System.Data.DataColumn[] {
                        this.tableUser.UserIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableIzvjestaji.OdradioIDColumn}, false);
            this.Relations.Add(this.relationFK_User_Izvjestaj);
            this.relationFK_Company_Izvjestaj = new global::System.Data.DataRelation("FK_Company_Izvjestaj", new global::System.Data.DataColumn[] {
                        this.tableCompany.CompanyIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableIzvjestaji.CompanyIDColumn}, false);
            this.Relations.Add(this.relationFK_Company_Izvjestaj);
            this.relationFK_TerminskiUgovor_Dokumenti = new global::System.Data.DataRelation("FK_TerminskiUgovor_Dokumenti", new global::System.Data.DataColumn[] {
                        this.tableTerminskiUgovor.TerminskiUgovorIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableDokumenti.TerminskiUgovorIDColumn}, false);
            this.Relations.Add(this.relationFK_TerminskiUgovor_Dokumenti);
            this.relationFK_User_Dokumenti = new global::System.Data.DataRelation("FK_User_Dokumenti", new global::System.Data.DataColumn[] {
                        this.tableUser.UserIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableDokumenti.DodaoIDColumn}, false);
            this.Relations.Add(this.relationFK_User_Dokumenti);
            this.relationFK_KategorijeArtikla_Artikli = new global::System.Data.DataRelation("FK_KategorijeArtikla_Artikli", new global::System.Data.DataColumn[] {
                        this.tableKategorijeArtikla.KategorijeArtiklaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableArtikli.KategorijaArtiklaIDColumn}, false);
            this.Relations.Add(this.relationFK_KategorijeArtikla_Artikli);
            this.relationFK_Company_Cjenik = new global::System.Data.DataRelation("FK_Company_Cjenik", new global::System.Data.DataColumn[] {
                        this.tableCompany.CompanyIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCjenik.CompanyIDColumn}, false);
            this.Relations.Add(this.relationFK_Company_Cjenik);
            // CijenaProdukcije is nested under Cjenik. This is the last nested relation, and every
            // relation after it is flat.
            this.relationFK_Cjenik_CijenaProdukcije = new global::System.Data.DataRelation("FK_Cjenik_CijenaProdukcije", new global::System.Data.DataColumn[] {
                        this.tableCjenik.CjenikIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCijenaProdukcije.CjenikIDColumn}, false);
            this.relationFK_Cjenik_CijenaProdukcije.Nested = true;
            this.Relations.Add(this.relationFK_Cjenik_CijenaProdukcije);
            this.relationFK_Cjenik_CjenikRazredi = new global::System.Data.DataRelation("FK_Cjenik_CjenikRazredi", new global::System.Data.DataColumn[] {
                        this.tableCjenik.CjenikIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCjenikRazredi.CjenikIDColumn}, false);
            this.Relations.Add(this.relationFK_Cjenik_CjenikRazredi);
            this.relationFK_CijenovniRazred_CjenikRazredi = new global::System.Data.DataRelation("FK_CijenovniRazred_CjenikRazredi", new global::System.Data.DataColumn[] {
                        this.tableCijenovniRazred.CijenovniRazredIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCjenikRazredi.CijenovniRazredIDColumn}, false);
            this.Relations.Add(this.relationFK_CijenovniRazred_CjenikRazredi);
            this.relationFK_CjenikRazredi_CijenaArtikla = new global::System.Data.DataRelation("FK_CjenikRazredi_CijenaArtikla", new global::System.Data.DataColumn[] {
                        this.tableCjenikRazredi.CjenikRazredIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCijenaArtikla.CjenikRazredIDColumn}, false);
            this.Relations.Add(this.relationFK_CjenikRazredi_CijenaArtikla);
            this.relationfk_ArtiklID = new global::System.Data.DataRelation("fk_ArtiklID", new global::System.Data.DataColumn[] {
                        this.tableArtikli.ArtiklIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCijenaArtikla.ArtiklIDColumn}, false);
            this.Relations.Add(this.relationfk_ArtiklID);
            this.relationFK_Spot_SpotLog = new global::System.Data.DataRelation("FK_Spot_SpotLog", new global::System.Data.DataColumn[] {
                        this.tableSpot.SpotIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSpotLog.SpotIDColumn}, false);
            this.Relations.Add(this.relationFK_Spot_SpotLog);
            this.relationFK_User_SpotLog = new global::System.Data.DataRelation("FK_User_SpotLog", new global::System.Data.DataColumn[] {
                        this.tableUser.UserIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSpotLog.UserIDColumn}, false);
            this.Relations.Add(this.relationFK_User_SpotLog);
            this.relationFK_Spot_SpotArtikl = new global::System.Data.DataRelation("FK_Spot_SpotArtikl", new global::System.Data.DataColumn[] {
                        this.tableSpot.SpotIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSpotArtikl.SpotIDColumn}, false);
            this.Relations.Add(this.relationFK_Spot_SpotArtikl);
            this.relationFK_Artikli_SpotArtikl = new global::System.Data.DataRelation("FK_Artikli_SpotArtikl", new global::System.Data.DataColumn[] {
                        this.tableArtikli.ArtiklIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSpotArtikl.ArtiklIDColumn}, false);
            this.Relations.Add(this.relationFK_Artikli_SpotArtikl);
            this.relationFK_Company_Popusti = new global::System.Data.DataRelation("FK_Company_Popusti", new global::System.Data.DataColumn[] {
                        this.tableCompany.CompanyIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePopusti.CompanyIDColumn}, false);
            this.Relations.Add(this.relationFK_Company_Popusti);
            this.relationFK_Company_CompanyParameters = new global::System.Data.DataRelation("FK_Company_CompanyParameters", new global::System.Data.DataColumn[] {
                        this.tableCompany.CompanyIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCompanyParameters.CompanyIDColumn}, false);
            this.Relations.Add(this.relationFK_Company_CompanyParameters);
            this.relationFK_User_Fakture1 = new global::System.Data.DataRelation("FK_User_Fakture1", new global::System.Data.DataColumn[] {
                        this.tableUser.UserIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFakture.UgovorioIDColumn}, false);
            this.Relations.Add(this.relationFK_User_Fakture1);
            this.relationFK_PravnaOsoba_Fakture = new global::System.Data.DataRelation("FK_PravnaOsoba_Fakture", new global::System.Data.DataColumn[] {
                        this.tablePravnaOsoba.PravnaOsobaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFakture.PravnaOsobaIDColumn}, false);
            this.Relations.Add(this.relationFK_PravnaOsoba_Fakture);
            this.relationFK_User_Fakture = new global::System.Data.DataRelation("FK_User_Fakture", new global::System.Data.DataColumn[] {
                        this.tableUser.UserIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFakture.UserIDColumn}, false);
            this.Relations.Add(this.relationFK_User_Fakture);
            this.relationFK_comm_FAKTURE_PLACENO_comm_FAKTURE = new global::System.Data.DataRelation("FK_comm_FAKTURE_PLACENO_comm_FAKTURE", new global::System.Data.DataColumn[] {
                        this.tableFakture.FakturaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFakturePlaceno.FakturaIDColumn}, false);
            this.Relations.Add(this.relationFK_comm_FAKTURE_PLACENO_comm_FAKTURE);
            this.relationFK_Partner_PartneriParameters = new global::System.Data.DataRelation("FK_Partner_PartneriParameters", new global::System.Data.DataColumn[] {
                        this.tablePartner.PartnerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePartneriParameters.PartnerIDColumn}, false);
            this.Relations.Add(this.relationFK_Partner_PartneriParameters);
            this.relationFK_Company_PartneriParameters = new global::System.Data.DataRelation("FK_Company_PartneriParameters", new global::System.Data.DataColumn[] {
                        this.tableCompany.CompanyIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePartneriParameters.CompanyIDColumn}, false);
            this.Relations.Add(this.relationFK_Company_PartneriParameters);
            this.relationFK_comm_FAKTURE_PODSTAVKA_comm_FAKTURE_STAVKA = new global::System.Data.DataRelation("FK_comm_FAKTURE_PODSTAVKA_comm_FAKTURE_STAVKA", new global::System.Data.DataColumn[] {
                        this.tableFaktureStavka.StavkaFaktureIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFakturePodstavka.StavkaFaktureIDColumn}, false);
            this.Relations.Add(this.relationFK_comm_FAKTURE_PODSTAVKA_comm_FAKTURE_STAVKA);
            this.relationFK_comm_FAKTURE_PRODUKCIJA_comm_FAKTURE_STAVKA = new global::System.Data.DataRelation("FK_comm_FAKTURE_PRODUKCIJA_comm_FAKTURE_STAVKA", new global::System.Data.DataColumn[] {
                        this.tableFaktureStavka.StavkaFaktureIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFaktureProdukcija.StavkaFaktureIDColumn}, false);
            this.Relations.Add(this.relationFK_comm_FAKTURE_PRODUKCIJA_comm_FAKTURE_STAVKA);
            this.relationFK_Fakture_FaktureStavka = new global::System.Data.DataRelation("FK_Fakture_FaktureStavka", new global::System.Data.DataColumn[] {
                        this.tableFakture.FakturaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFaktureStavka.FakturaIDColumn}, false);
            this.Relations.Add(this.relationFK_Fakture_FaktureStavka);
            this.relationFK_FaktureStavka_FaktureNTR = new global::System.Data.DataRelation("FK_FaktureStavka_FaktureNTR", new global::System.Data.DataColumn[] {
                        this.tableFaktureStavka.StavkaFaktureIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFaktureNTR.StavkaFaktureIDColumn}, false);
            this.Relations.Add(this.relationFK_FaktureStavka_FaktureNTR);
            this.relationFK_TerminskiUgovor_REALIZATORI = new global::System.Data.DataRelation("FK_TerminskiUgovor_REALIZATORI", new global::System.Data.DataColumn[] {
                        this.tableTerminskiUgovor.TerminskiUgovorIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableREALIZATORI.TerminskiUgovorIDColumn}, false);
            this.Relations.Add(this.relationFK_TerminskiUgovor_REALIZATORI);
            this.relationFK_PlanEmitiranja_BlokoviAlt = new global::System.Data.DataRelation("FK_PlanEmitiranja_BlokoviAlt", new global::System.Data.DataColumn[] {
                        this.tablePlanEmitiranja.PlanEmitiranjaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableBlokoviAlt.PlanEmitiranjaIDColumn}, false);
            this.Relations.Add(this.relationFK_PlanEmitiranja_BlokoviAlt);
            this.relationFK_PravnaOsoba_PravnaOsobaPotpisi = new global::System.Data.DataRelation("FK_PravnaOsoba_PravnaOsobaPotpisi", new global::System.Data.DataColumn[] {
                        this.tablePravnaOsoba.PravnaOsobaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePravnaOsobaPotpisi.PravnaOsobaIDColumn}, false);
            this.Relations.Add(this.relationFK_PravnaOsoba_PravnaOsobaPotpisi);
            this.relationFK_Company_FaktureRealizatori = new global::System.Data.DataRelation("FK_Company_FaktureRealizatori", new global::System.Data.DataColumn[] {
                        this.tableCompany.CompanyIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFaktureRealizatori.RealizatorIDColumn}, false);
            this.Relations.Add(this.relationFK_Company_FaktureRealizatori);
            this.relationFK_Fakture_FaktureRealizatori = new global::System.Data.DataRelation("FK_Fakture_FaktureRealizatori", new global::System.Data.DataColumn[] {
                        this.tableFakture.FakturaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFaktureRealizatori.FakturaIDColumn}, false);
            this.Relations.Add(this.relationFK_Fakture_FaktureRealizatori);
            // From here on, the relations have no matching constraint above. Rows can be navigated
            // between PartnerUgovor and PartneriUgovoriUplate, but neither key existence nor
            // cascading applies.
            this.relationFK_PartnerUgovor_PartneriUgovoriUplate = new global::System.Data.DataRelation("FK_PartnerUgovor_PartneriUgovoriUplate", new global::System.Data.DataColumn[] {
                        this.tablePartnerUgovor.PartneriUgovorIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePartneriUgovoriUplate.PartneriUgovorIDColumn}, false);
            this.Relations.Add(this.relationFK_PartnerUgovor_PartneriUgovoriUplate);
            // Navigation only: Fakture.KlijentID is not checked against Partner. A partner delete
            // or key change leaves invoice rows untouched, so GetParentRow-style lookups can
            // return nothing for such a row.
            this.relationPartner_Fakture_Klijent = new global::System.Data.DataRelation("Partner_Fakture_Klijent", new global::System.Data.DataColumn[] {
                        this.tablePartner.PartnerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFakture.KlijentIDColumn}, false);
            this.Relations.Add(this.relationPartner_Fakture_Klijent);
            // Company to Fakture is navigation only, unlike the enforced Company links above.
            this.relationCompany_Fakture = new global::System.Data.DataRelation("Company_Fakture", new global::System.Data.DataColumn[] {
                        this.tableCompany.CompanyIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFakture.CompanyIDColumn}, false);
            this.Relations.Add(this.relationCompany_Fakture);
            // Navigation from Partner to Fakture through AgencijaID, with no enforcement or
            // cascade.
            this.relationPartner_Fakture_Agencija = new global::System.Data.DataRelation("Partner_Fakture_Agencija", new global::System.Data.DataColumn[] {
                        this.tablePartner.PartnerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFakture.AgencijaIDColumn}, false);
            this.Relations.Add(this.relationPartner_Fakture_Agencija);
            // Lets a FaktureNTR row reach its contract item. Deleting the item does not remove the
            // FaktureNTR row, which still cascades only from FaktureStavka.
            this.relationStavkaTerminskog_FaktureNTR = new global::System.Data.DataRelation("StavkaTerminskog_FaktureNTR", new global::System.Data.DataColumn[] {
                        this.tableStavkaTerminskog.StavkaTerminskogIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFaktureNTR.StavkaTerminskogIDColumn}, false);
            this.Relations.Add(this.relationStavkaTerminskog_FaktureNTR);
            // The last relation links Podstavka to FakturePodstavka for navigation only.
            // FakturePodstavka rows are removed only through the enforced FaktureStavka
            // constraint.
            this.relationPodstavka_FakturePodstavka = new global::System.Data.DataRelation("Podstavka_FakturePodstavka", new global::System.Data.DataColumn[] {
                        this.tablePodstavka.PodStavkaIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFakturePodstavka.PodstavkaIDColumn}, false);
            this.Relations.Add(this.relationPodstavka_FakturePodstavka);
        }
    }
}
