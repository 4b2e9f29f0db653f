/*
 * Validation for a typed DataSet that holds advertising contracts and their price-list setup. Each
 * check reports problems into an ErrorContainer as a title, a description, a suggested action and
 * a level. Validate checks the first TerminskiUgovor row together with its items, calendar
 * entries, readers, invoices and partner OIBs. It also queries the database over the shared
 * BelveTro.Context.Connection for invoice numbers that other invoices already use. ValidateCjenik
 * checks price lists and then chains into ValidateCjRazredi and ValidateArtikli, while
 * ValidateKategorije checks categories on its own. Each public method returns true only when none
 * of its flagged checks failed, and most Warning-level findings also make it return false.
 */
namespace ReklameModule.Data {
    using System.Data.SqlClient;
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Data;
    using BelveTro.Common.DataError;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class Terminski : DataSet {
        
        #region Validacije
        /// <summary>
        /// Checks the contract held in the first TerminskiUgovor row and returns true only when no
        /// check set the failure flag. The DataSet must hold at least one TerminskiUgovor row,
        /// because every check indexes row 0 and the indexer throws on an empty table.
        /// </summary>
        public bool Validate(ErrorContainer Errors)
        {
            // ret means "a problem was found" and is inverted on return. Any check that sets it
            // makes Validate return false, including Warning-level ones.
            bool ret = false;
            // The container is emptied first so it holds only this run's messages; ValidateCjenik
            // does not do this, so its messages add to whatever is already there.
            Errors.Errors.Clear();
           
            if (TerminskiUgovor[0].GetStavkaTerminskogRows().Length == 0)
            {
                Errors.Add("Ugovor mora imati barem jednu stavku.","Na ugovoru nije unesena ni jedna stavka sa reklamama.","Unesite barem jednu stavku ugovora.", ErrorLevel.Major);
                ret = true;
            }

            // When both IDs are null, this check and the next one both fire, giving two Major
            // errors. An agency with no client passes this check but still fails the next one, so
            // a client is required in every case.
            if (TerminskiUgovor[0].IsAgencijaIDNull() && TerminskiUgovor[0].IsKlijentIDNull())
            {
                Errors.Add("Ugovor mora specificirati klijenta ILI agenciju.", "Pri unosu ugovora niste odabrali ni agenciju ni klijenta.", "Ako je ugovor za klijenta direktno, u polje KLIJENT odaberite tvrtku za koju je ugovor.  Ako se ugovor radi preko agencije, u polje AGENCIJA odaberite tvrtku koja je naručitelj.", ErrorLevel.Major);
                ret = true;
            }
            if ( TerminskiUgovor[0].IsKlijentIDNull() )
            {
                //klijent mora biti uvijek
                Errors.Add("Ugovor mora specificirati klijenta.", "Pri unosu ugovora niste odabrali klijenta.", "Ako je ugovor za klijenta direktno, u polje KLIJENT odaberite tvrtku za koju je ugovor.", ErrorLevel.Major);
                ret = true;
            }

            if (TerminskiUgovor[0].IsUgovorioIDNull())
            {
                Errors.Add("Ugovor mora specificirati ugovoritelja.", "Pri unosu ugovora niste odabrali ugovoritelja.", "Ugovoritelj za klijenta ima prednost nad ugovoriteljem agencije.", ErrorLevel.Major);
                ret = true;
            }

            // Either percentage on its own being null is enough to fail.
            if (TerminskiUgovor[0].IsProvizijaNull() || TerminskiUgovor[0].IsRabatNull())
            {
                Errors.Add("Postotci za izračun ukupne cijene mora biti unesen.", "", "Unesite postotke za izračun popusta na ugovoru.", ErrorLevel.Major);
                ret = true;
            }

            if (TerminskiUgovor[0].GetREALIZATORIRows().Length == 0)
            {
                Errors.Add("Mora postojati barem jedan realizator.", "","Unesite realizatora ugovora.", ErrorLevel.Major);
                ret = true;
            }

            // One command is built and its parameters are reused for every invoice row below. It
            // runs on the shared connection, which must already be open when ExecuteScalar is
            // called. The query counts other invoices with the same year, RBR, IsFaktura flag and
            // PravnaOsobaID. The FakturaID inequality keeps a saved row from matching itself. The
            // last clause limits counting for one particular year value to invoices dated from a
            // fixed cutoff, and applies only once the server clock has passed it.
            SqlCommand ValidationPonudeCommand = new SqlCommand(
                @"SELECT COUNT(distinct FAKT.FakturaID) 
                  FROM comm_FAKTURE FAKT 
                  WHERE 
                    YEAR(FAKT.Datum) = @Year 
                    AND FAKT.RBR = @Rbr 
                    AND FAKT.IsFaktura = @IsFaktura
                    AND FAKT.PravnaOsobaID = @PravnaOsobaID 
                    AND FAKT.FakturaID != @FakturaID
                    AND (@Year != 2013 OR (@Year = 2013 AND GETDATE() >= '2013-07-01 00:00:00' AND Datum >= '2013-07-01 00:00:00'))"
                , BelveTro.Context.Connection);
            // Parameters are declared once with their SQL types and only have their values
            // replaced inside the loop.
            ValidationPonudeCommand.Parameters.Add("@Year", SqlDbType.Int);
            ValidationPonudeCommand.Parameters.Add("@Rbr", SqlDbType.Int);
            ValidationPonudeCommand.Parameters.Add("@PravnaOsobaID", SqlDbType.Int);
            ValidationPonudeCommand.Parameters.Add("@IsFaktura", SqlDbType.Bit);
            ValidationPonudeCommand.Parameters.Add("@FakturaID", SqlDbType.Int);

            foreach (FaktureRow row in Fakture)
            {
                // Only new or edited invoice rows are checked; unchanged and deleted rows are
                // skipped, so their numbers and OIBs are not rechecked here.
                if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Modified)
                {
                    ValidationPonudeCommand.Parameters["@Year"].Value = row.Datum.Year;
                    ValidationPonudeCommand.Parameters["@Rbr"].Value = row.RBR;
                    ValidationPonudeCommand.Parameters["@PravnaOsobaID"].Value = row.PravnaOsobaID;
                    ValidationPonudeCommand.Parameters["@IsFaktura"].Value = row.IsFaktura;
                    ValidationPonudeCommand.Parameters["@FakturaID"].Value = row.FakturaID;
                    // ExecuteScalar returns the COUNT, and any value above zero means another
                    // invoice already uses this number. For example, invoice RBR 15 in a year
                    // where a different FakturaID also has RBR 15 gives 1, which adds a warning
                    // and sets RbrIsUsed.
                    if (Convert.ToInt32(ValidationPonudeCommand.ExecuteScalar()) > 0)
                    {
                        Errors.Add("Redni broj fakture za tekuću godinu mora biti jedinstven.", "Redni broj fakture/ponude " + row.RBR + " je već iskorišten.", "Ukoliko nastavite, redni broj će se dodjeliti automatski ili se možete vratiti i odabrati novi broj ručno.", ErrorLevel.Warning);
                        // The flag is stored on the row itself, so it stays with that invoice
                        // after Validate returns.
                        row.RbrIsUsed = true;
                        ret = true;
                    }

                    // The invoice is addressed to the agency when it has one, otherwise to the
                    // client in PartnerRow, so only that partner's OIB is required.
                    if (!row.IsAgencijaIDNull())
                    {//imamo agenciju
                        if (row.PartnerRowByPartner_Fakture_Agencija.IsOIBNull())
                        {
                            Errors.Add("Agencija koja se odnosi na fakturu: " + row.Naziv + " nema OIB.", "Agencija na koju glasi faktura mora imati OIB.", "Morate upisati OIB za agenciju: " + row.PartnerRowByPartner_Fakture_Agencija.Naziv, ErrorLevel.Major);
                            ret = true;
                        }
                    }
                    else
                    {
                        if (row.PartnerRow.IsOIBNull())
                        {
                            Errors.Add("Klijent koja se odnosi na fakturu: " + row.Naziv + " nema OIB.", "Klijent na koga glasi faktura mora imati OIB.", "Morate upisati OIB za klijenta: " + row.PartnerRow.Naziv, ErrorLevel.Major);
                            ret = true;
                        }
                    }
                }
            }
            
            // When the contract has no invoice rows at all, the OIB of the party that will later
            // be invoiced is checked instead. The agency is checked when one is set, and the
            // client only when there is no agency.
            if (Fakture.Count == 0)
            {
                if (!TerminskiUgovor[0].IsAgencijaIDNull())
                { 
                    //naručitelj agencija
                    if (TerminskiUgovor[0].PartnerRowByAgencijaUgovora.IsOIBNull())
                    {
                        Errors.Add("Agencija nema dodjeljen OIB.", "Agencija mora imati OIB u protivnom se ugovor neće moći fakturirati.", "Morate upisati OIB za agenciju: " + TerminskiUgovor[0].PartnerRowByAgencijaUgovora.Naziv, ErrorLevel.Warning);
                        ret = true;
                    }
                }
                else if (!TerminskiUgovor[0].IsKlijentIDNull())
                {
                    //naručitelj je klijent
                    if (TerminskiUgovor[0].PartnerRowByOglasivacUgovora.IsOIBNull())
                    {
                        Errors.Add("Klijent nema dodjeljen OIB.", "Klijent mora imati OIB u protivnom se ugovor neće moći fakturirati.", "Morate upisati OIB za klijenta: " + TerminskiUgovor[0].PartnerRowByOglasivacUgovora.Naziv, ErrorLevel.Warning);
                        ret = true;
                    }
                }
            }

            bool BrojEmitiranjaNaUgovoru, postoji_PosebnoPozicioniranje;
            BrojEmitiranjaNaUgovoru = false;
            postoji_PosebnoPozicioniranje = false;

            int BrojPodstavki = 0;//broj svih emitiranja na ugovoru
            int BrojCitanacaNaPodstavci = 0;// broj čitanaca na jednoj podstavci
            // Only current rows are visited, so deleted calendar entries count neither toward
            // positioning nor toward readers.
            foreach (PodstavkaRow row in Podstavka.Select("", "", DataViewRowState.CurrentRows))
            {
                BrojPodstavki += row.BrojEmitiranja;

                // Once one positioning problem has been found, later rows skip these checks,
                // because the flag can only go from false to true.
                if(!postoji_PosebnoPozicioniranje && row.PosebnoPozicioniranje && !row.IsPozicioniranjeTipNull())
                {
                    // Each bit set in PozicioniranjeTip is matched against the contract's field
                    // for that kind of position. It counts as missing only when that field is
                    // non-null and equal to 0; a null field does not trigger the warning. For
                    // example, a row with the Zadnji bit set on a contract where ZadnjiPozic is 0
                    // raises the warning.
                    if ((row.PozicioniranjeTip & (int)IDPosebnihPozicioniranja.TipPozicioniranja.FiksnoMjestoUBloku) != 0 && !row.StavkaTerminskogRow.TerminskiUgovorRow.IsFiksniPozicNull() && row.StavkaTerminskogRow.TerminskiUgovorRow.FiksniPozic == 0)
                        postoji_PosebnoPozicioniranje = true;
                    if ((row.PozicioniranjeTip & (int)IDPosebnihPozicioniranja.TipPozicioniranja.Zadnji) != 0 && !row.StavkaTerminskogRow.TerminskiUgovorRow.IsZadnjiPozicNull() && row.StavkaTerminskogRow.TerminskiUgovorRow.ZadnjiPozic == 0)
                        postoji_PosebnoPozicioniranje = true;
                    if ((row.PozicioniranjeTip & (int)IDPosebnihPozicioniranja.TipPozicioniranja.Jedini) != 0 && !row.StavkaTerminskogRow.TerminskiUgovorRow.IsJediniPozicNull() && row.StavkaTerminskogRow.TerminskiUgovorRow.JediniPozic == 0)
                        postoji_PosebnoPozicioniranje = true;
                    if ((row.PozicioniranjeTip & (int)IDPosebnihPozicioniranja.TipPozicioniranja.Prvi) != 0 && !row.StavkaTerminskogRow.TerminskiUgovorRow.IsPrviPozicNull() && row.StavkaTerminskogRow.TerminskiUgovorRow.PrviPozic == 0)
                        postoji_PosebnoPozicioniranje = true;
                }

                //HR6.9
                if (row.StavkaTerminskogRow.comm_SPOTOVIRow.IsSpotCitanac(BelveTro.ActiveCompany.CompanyID))
                {
                    // Counts this row's CitanciPodstavke child rows one by one; the counter is
                    // reset after each row so counts do not carry over between rows.
                    foreach(CitanciPodstavkeRow crow in row.GetCitanciPodstavkeRows())
                        BrojCitanacaNaPodstavci++;


                    // More broadcasts than assigned readers triggers the warning. For example,
                    // BrojEmitiranja 5 with 3 reader rows gives 5 > 3; equal counts or more
                    // readers pass.
                    if( row.BrojEmitiranja > BrojCitanacaNaPodstavci )
                        BrojEmitiranjaNaUgovoru = true;

                    BrojCitanacaNaPodstavci = 0;
                }
            }

            if (BrojEmitiranjaNaUgovoru)
            {
                Errors.Add("Podstavki nije dodjeljen čitanac.", "Pri unosu podstavki negdje niste unijeli čitanac.", "Provjerite da li sve podstavke imaju čitance u svim blokovima.", ErrorLevel.Warning);
                ret = true;
            }

            if (postoji_PosebnoPozicioniranje)
            {
                Errors.Add("Ugovoru nije određeno pozicioniranje.", "Pri unosu financije niste odabrali pozicioniranje koje se koristi na jednoj od podstavki.", "Provjerite da li je na financijama odabrana naplata pozicioniranja.", ErrorLevel.Warning);
                ret = true;
            }

            //provjera po stavkama
            bool produkcija = false;
            // Checks each item of the contract. Several messages can be added per item, since the
            // checks below are independent of each other.
            foreach (StavkaTerminskogRow row in TerminskiUgovor[0].GetStavkaTerminskogRows())
            {
                //cijene moraju biti unesene
                if (row.IsCijenaNull())
                {
                    string SpotTitle = row.comm_SPOTOVIRow.SpotTitle;
                    string NazivCjenovnogRazreda = row.CjenikRazrediRow.CijenovniRazredRow.Naziv;
                    Errors.Add("Cijena svake stavke mora biti unesena."
                        , "Cijena na stavci sa reklamom " + SpotTitle + " emitirana u cjenovnom razredu " + NazivCjenovnogRazreda + " nije unesena."
                        , "Unesite cijene za reklamu " + SpotTitle + " u cjenovnom razredu " + NazivCjenovnogRazreda + ".", ErrorLevel.Major);
                    ret = true;
                }
                // Preostalih is the gap between the required and the scheduled repetitions. A
                // positive value means too few on the calendar, and a negative one means too many.
                // For example, -2 produces "višak 2" and asks the user to delete 2 repetitions;
                // zero never reaches this branch.
                if( row.Preostalih != 0 )
                {
                    string SpotTitle = row.comm_SPOTOVIRow.SpotTitle;
                    string NazivCjenovnogRazreda = row.CjenikRazrediRow.CijenovniRazredRow.Naziv;
                    Errors.Add("Svaka stavka ugovora mora imati unesene sva ponavljanja reklama na kalendaru i broj ponavljanja u zbroju mora odgovarati iznosu odgovarajuće stavke."
                        , "Stavka ugovora sa reklamom " + SpotTitle + " cjenovni razred " + NazivCjenovnogRazreda + " ima " + (row.Preostalih <= 0 ? "previše (višak " + (-row.Preostalih) + ")" : "premalo (nedostaje " + row.Preostalih + ")") + " ponavljanja na kalendaru."
                        , (row.Preostalih <= 0 ? ("Obrišite još " + (-row.Preostalih) + " ponavljanja") : ("Unesite još " + row.Preostalih + " ponavljanja")) + " za reklamu " + SpotTitle + " za cjenovni razred " + NazivCjenovnogRazreda + "."
                        , ErrorLevel.Major);
                    ret = true;
                }
                // The category key is lowercased, so any casing of "ntr" skips the date checks for
                // this item.
                string fenix_kategorija_id = row.comm_SPOTOVIRow.GetArtikl(BelveTro.ActiveCompany.CompanyID).KategorijeArtiklaRow.KeyName.ToLower();
                if (fenix_kategorija_id != "ntr")
                {
                    //početni i krajnji datum moraju biti dobro uneseni
                    //početni i krajnji datum stavaka moraju odgovarati datumima ponavljanja na kalendaru
                    string SpotTitle = row.comm_SPOTOVIRow.SpotTitle;
                    string NazivCjenovnogRazreda = row.CjenikRazrediRow.CijenovniRazredRow.Naziv;
                    // A start date after the end date is only a warning, and the calendar
                    // comparisons below still run for the same item.
                    if (row.DatumOd > row.DatumDo)
                    {
                        Errors.Add("Početni i krajnji datumi stavaka nisu dobro unešeni."
                            , "Stavka ugovora sa reklamom " + SpotTitle + " cjenovnog razreda " + NazivCjenovnogRazreda + " počinje datuma " + row.DatumOd.ToShortDateString() + " a krajnji datum " + row.DatumDo.ToShortDateString()
                            , "Provjerite kako ste unijeli datume stavaka.", ErrorLevel.Warning);
                        ret = true;
                    }
                    // DatumPrvePodstavke has no value when the item has no calendar entries;
                    // otherwise it must equal DatumOd. The comparison uses the full DateTime, so a
                    // difference in time of day alone also counts as a mismatch.
                    if (!row.DatumPrvePodstavke.HasValue)
                    {
                        Errors.Add("Početni i krajnji datumi stavaka trebaju se poklapati sa ponavljanjima reklama unesenim na kalendaru."
                            , "Stavka ugovora sa reklamom " + SpotTitle + " cjenovnog razreda " + NazivCjenovnogRazreda + " počinje datuma " + row.DatumOd.ToShortDateString() + " a nijedna reklama na kalendaru nije unesena."
                            , "Provjerite stanje kalendara za reklamu " + SpotTitle + " i unesite reklame u skladu sa traženim brojem emitiranja.", ErrorLevel.Warning);
                        ret = true;
                    }
                    else if (row.DatumOd != row.DatumPrvePodstavke)
                    {
                        Errors.Add("Početni i krajnji datumi stavaka trebaju se poklapati sa ponavljanjima reklama unesenim na kalendaru."
                            , "Stavka ugovora sa reklamom " + SpotTitle + " cjenovnog razreda " + NazivCjenovnogRazreda + " počinje datuma " + row.DatumOd.ToShortDateString() + " a prva reklama na kalendaru pojavljuje se datuma " + row.DatumPrvePodstavke.Value.ToShortDateString() + "."
                            , "Provjerite stanje kalendara za reklamu " + SpotTitle + " i vidite da li zaista želite da vam ponavljanja na kalendaru ne idu od prvog unesenog datuma sa stavaka.", ErrorLevel.Warning);
                        ret = true;
                    }
                    // The same rule for the end date, comparing DatumDo with the date of the last
                    // calendar entry.
                    if (!row.DatumZadnjePodstavke.HasValue)
                    {
                        Errors.Add("Početni i krajnji datumi stavaka trebaju se poklapati sa ponavljanjima reklama unesenim na kalendaru."
                            , "Stavka ugovora sa reklamom " + SpotTitle + " cjenovnog razreda " + NazivCjenovnogRazreda + " završava datuma " + row.DatumDo.ToShortDateString() + " a nijedna reklama na kalendaru nije unesena."
                            , "Provjerite stanje kalendara za reklamu " + SpotTitle + " i unesite reklame u skladu sa traženim brojem emitiranja.", ErrorLevel.Warning);
                        ret = true;
                    }
                    else if (row.DatumDo != row.DatumZadnjePodstavke)
                    {
                        Errors.Add("Početni i krajnji datumi stavaka trebaju se poklapati sa ponavljanjima reklama unesenim na kalendaru."
                            , "Stavka ugovora sa reklamom " + SpotTitle + " cjenovnog razreda " + NazivCjenovnogRazreda + " završava datuma " + row.DatumDo.ToShortDateString() + " a zadnja reklama na kalendaru pojavljuje se datuma " + row.DatumZadnjePodstavke.Value.ToShortDateString() + "."
                            , "Provjerite stanje kalendara za reklamu " + SpotTitle + " i vidite da li zaista želite da vam ponavljanja na kalendaru ne idu do zadnjeg unesenog datuma sa stavaka.", ErrorLevel.Warning);
                        ret = true;
                    }
                }

                //naplata produkcije
                if (!row.Produkcija)
                {
                    // When production is not charged on this item but the spot's Naplaceno check
                    // for this contract returns true, the user is reminded to charge it.
                    if (row.comm_SPOTOVIRow.Naplaceno(row.TerminskiUgovorID,false))
                        Errors.Add("Spotu '" + row.comm_SPOTOVIRow.SpotTitle + "' treba naplatiti produkciju.", "Niste odabrali naplatu produkcije na stavki.", "Odaberite naplatu produkcije na stavki.", ErrorLevel.Warning);
                }
                else
                    produkcija = true;

                //da li dobro odabran artikl
                ArtikliRow art = row.comm_SPOTOVIRow.GetArtikl(BelveTro.ActiveCompany.CompanyID);
                // The bounds are inclusive. With MinTrajanje 10 and MaxTrajanje 30, a 30-second
                // spot passes and a 35-second spot adds the warning.
                if (row.comm_SPOTOVIRow.SpotDuration < art.MinTrajanje || row.comm_SPOTOVIRow.SpotDuration > art.MaxTrajanje)
                {
                    Errors.Add("Trajanje artikla ne odgovara trajanju spota.", "Pri unosu ste odabrali krivi artikl.", "Obavijestite odgovornu osobu da zamijeni artikl.", ErrorLevel.Warning);
                    ret = true;
                }
            }
            // If even one item charges production, a contract with zero broadcasts is still
            // accepted.
            if (TerminskiUgovor[0].UkupanBrojEmitiranja == 0 && !produkcija)
            {
                Errors.Add("Terminski ugovor nema emitiranja niti produkcije, takav ugovor je ne važeći","Ugovor nema emitiranja niti produkciju.", "Dodjelite emitiranja ili naplatite produkciju", ErrorLevel.Major);
                ret = true;
            }
            return !ret;
        }

        /// <summary>
        /// Checks all price lists and then the price classes and articles. It returns false if any
        /// of these checks fails, and it adds to the container without clearing it.
        /// </summary>
        public bool ValidateCjenik(ErrorContainer errors)
        {
            bool res = true;

            // At least one current price list must be marked active.
            if (Cjenik.Select("Aktivan=1", "", DataViewRowState.CurrentRows).Length == 0)
            {
                errors.Add("Ne postoji niti jedan aktivni cjenik, CyraNia mora imati definiran aktivan cjenik.", "Niste unijeli niti jedan cjenik ili niti jedan od unešenih nije postavljen kao aktivan.", "Postavite barem jedan cjenik kao aktivan, po potrebi unesite novi.", ErrorLevel.Major);
                res = false;
            }

            CjenikRow[] dt1 = (CjenikRow[])Cjenik.Select("", "", DataViewRowState.CurrentRows);
            foreach (CjenikRow row in dt1)
            {
                // A missing end date adds a warning, and the result still becomes false.
                if (row.IsDatumDoNull())
                {
                    errors.Add("Krajnji datum trajanja cjenika nije definiran.", "Niste definirali krajnji datum.", "Unesite krajnji datum cjenika.", ErrorLevel.Warning);
                    res = false;
                }
                else if (row.DatumOd.Date > row.DatumDo.Date)
                {
                    errors.Add("Datum početka vrijedenja cjenika je manji od datuma do kada traje isti.", "Datumi ne odgovaraju.", "Datum početka vrijedenja cjenika mora biti veći od datuma do kada cjenik traje.", ErrorLevel.Major);
                    res = false;
                }

                //provjeravaju se da li ima cjenovnih razreda
                if (row.Aktivan)
                {
                    // An active list must have at least one current CjenikRazredi row linking it
                    // to a price class.
                    if (CjenikRazredi.Select("CjenikID=" + row.CjenikID, "", DataViewRowState.CurrentRows).Length == 0)
                    {
                        errors.Add("Aktivnom cjeniku nisu dodjeljeni cjenovni razredi.", "Niste dodjelili niti jedan cjenovni razred aktivnom cjeniku. ", "Dodjelite cjenovne razrede aktivnom cjeniku.", ErrorLevel.Major);
                        res = false;
                    }
                    //provjeravaju se da se termini ne preklapaju u aktivnim cjenovnim razredima unutar istog cjenika

                    if (CheckPreklapanja(row))
                    {
                        errors.Add("Termini cjenovnih razreda aktivnih cjenika se preklapaju.", "Aktivni cjenici sadrže cjenovne razrede koji imaju neke zajedničke termine.", "Izbrišite zajednički termin s jednog od cjenovnih razreda u aktivnom cjeniku ili izbrišite cjenovni razred iz aktivnog cjenika.", ErrorLevel.Major);
                        res = false;
                    }
                }


                //provjeravaju se cjenici da se vrijeme ne preklapa, moraju biti cjenici za neprekidni period
                foreach (CjenikRow coll in Cjenik.Select("CjenikID <> " + row.CjenikID, "", DataViewRowState.CurrentRows))
                {
                    if (coll.IsDatumDoNull())
                    {
                        errors.Add("Stari cjenik nema definiran krajnji datum, pa nije moguće točno provjeriti preklapaju li se po trajanju.", "Stari cjenik nema krajnji datum.", "Unesite krajnji datum za stari cjenik.", ErrorLevel.Major);
                        res = false;
                    }
                    else if ((coll.DatumDo > row.DatumOd && coll.DatumDo < row.DatumDo) || (coll.DatumOd > row.DatumOd && coll.DatumOd < row.DatumDo))
                    {
                        errors.Add("Termini cjenika se preklapaju.", "Cjenici imaju period preklapanja.", "Provjerite period trajanja cjenika.", ErrorLevel.Major);
                        res = false;
                        // Only the first overlap per list is reported, and the outer loop then
                        // moves on to the next list.
                        break;
                    }
                }
            }

            // The non-short-circuit & makes both helper methods always run, even after an earlier
            // failure, so all their messages are collected.
            res = ValidateCjRazredi(errors) & res;
            res = ValidateArtikli(errors) & res;
            return res;
        }

        /// <summary>
        /// Provjerava da se termini u aktivnim cjenovnim razredima u jednom cjeniku ne preklapaju
        /// </summary>
        /// <param name="cjenik">aktivni cjenik</param>
        /// <returns></returns>
        private bool CheckPreklapanja(CjenikRow cjenik)
        {
            // Only current class links of this price list are compared with each other.
            CjenikRazrediRow[] crList = (CjenikRazrediRow[])CjenikRazredi.Select("CjenikID=" + cjenik.CjenikID, "", DataViewRowState.CurrentRows);

            for (int i = 0; i < crList.Length; i++)
            {
                TerminRow[] termini = crList[i].CijenovniRazredRow.GetTerminRows();

                for (int j = 0; j < termini.Length; j++)
                {
                    foreach (CjenikRazrediRow cr in crList)
                    {
                        // Terms are compared only between different price classes, so terms within
                        // the same class never count as overlapping each other.
                        if (cr.CijenovniRazredID != crList[i].CijenovniRazredID)
                        {
                            foreach (TerminRow t in cr.CijenovniRazredRow.GetTerminRows())
                            {
                                // Two terms overlap when their VrijemeOd values share the same
                                // hour; minutes and VrijemeDo are not compared. For example, a
                                // term starting at 08:00 and one from another class starting at
                                // 08:45 both have hour 8, so the method returns true at once.
                                if (t.VrijemeOd.Hour == termini[j].VrijemeOd.Hour)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns false when there are no current price classes, or when any class fails
        /// ValidateCjRazred.
        /// </summary>
        public bool ValidateCjRazredi(ErrorContainer Errors)
        {
            bool res = true;
            DataRow[] dr = CijenovniRazred.Select("", "", DataViewRowState.CurrentRows);
            if (dr.Length == 0)
            {
                Errors.Add("Ne postoji niti jedan cjenovni razred.", "Niste unijeli niti jedan cjenovni razred.", "Unesite cjenovne razrede i dodijelite ih nekom od cjenika.", ErrorLevel.Major);
                res = false;
            }
            else
            {
                foreach (CijenovniRazredRow row in dr)
                {
                    // The & is used so that every class is checked and reported, even after one
                    // has failed.
                    res = ValidateCjRazred(row, Errors) & res;
                }
            }
            return res;
        }

        /// <summary>
        /// Provjeravaju se da svi cjenovni razredi imaju bar jedan termin
        /// </summary>
        /// <param name="Errors"></param>
        /// <returns></returns>
        private bool ValidateCjRazred(CijenovniRazredRow row, ErrorContainer Errors)
        {
            bool res = true;
            //cjenovni razred mora imati unešen naziv
            if (row.Naziv == "")
            {
                Errors.Add("Cjenovni razred mora imati naziv.", "Unijeli ste cjenovni razred bez naziva.", "Unesite naziv cjenovnog razreda.", ErrorLevel.Major);
                res = false;
            }
            TerminRow[] dr = (TerminRow[])Termin.Select("CijenovniRazredID=" + row.CijenovniRazredID, "", DataViewRowState.CurrentRows);
            // A class without terms is only a warning, but it still makes the result false.
            if (dr.Length == 0)
            {
                Errors.Add("Cjenovni razred \"" + row.Naziv + "\" nema niti jedan termin.", "Unijeli ste cjenovni razred bez termina.", "Dodijelite razredu termine.", ErrorLevel.Warning);
                res = false;
            }
            else
            {
                foreach (TerminRow tr in dr)
                {
                    if (tr.Naziv.Trim() == "")
                    {
                        Errors.Add("Termin more imati naziv.", "Unijeli ste termin bez naziva.", "Unesite naziv termina.", ErrorLevel.Major);
                        res = false;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Provjeravaju se da svi artikli imaju min i max trajanje
        /// </summary>
        /// <param name="Errors"></param>
        /// <returns></returns>
        private bool ValidateArtikli(ErrorContainer Errors)
        {
            bool res = true;
            // An empty table is a Major error; otherwise each article's duration bounds are
            // checked.
            if (Artikli.Select("", "", DataViewRowState.CurrentRows).Length == 0)
            {
                Errors.Add("Niste unijeli niti jedan artikal, CyraNia ne može raditi bez unešenih artikala!", "Nije unešen niti jedan artikal.", "Unesite artikle.", ErrorLevel.Major);
                res = false;
            }
            else
            {
                DataRow[] dr = Artikli.Select("", "", DataViewRowState.CurrentRows);
                foreach (ArtikliRow row in dr)
                {
                    if (row.MinTrajanje > row.MaxTrajanje)
                    {
                        Errors.Add("Minimalno trajanje artikla je veće od maksimalnog trajanja artikla.", "Trajanje artikala su krivo upisana.", "Minimalno vrijeme mora biti manje od maksimalnog vremena.", ErrorLevel.Major);
                        res = false;
                        // Stops at the first article whose minimum exceeds its maximum, so this
                        // adds at most one message.
                        break;
                    }
                }
            }
            return res;
        }
        #region ValidateKategorije
        /// <summary>
        /// Returns false when no current categories exist, or when any category fails
        /// ValidateKategorija. Every category is checked because &amp; does not short-circuit.
        /// </summary>
        public bool ValidateKategorije(BelveTro.Common.DataError.ErrorContainer Errors)
        {
            bool res = true;
            DataRow[] dr = Kategorija.Select("", "", DataViewRowState.CurrentRows);
            if (dr.Length == 0)
            {
                Errors.Add("U sustavu ne postoji niti jedna kategorija.", "Obrisali ste sve kategorije, a da niste unijeli nove. CyraNia ne može raditi bez kategorija!", "Unesite nove kategorije.", ErrorLevel.Major);
                res = false;
            }
            else
            {
                foreach (KategorijaRow row in dr)
                {
                    res = ValidateKategorija(row, Errors) & res;
                }
            }
            return res;
        }

        /// <summary>
        /// Provjerava se da kategorija ima unesen i jedinstven kod
        /// </summary>
        /// <param name="Errors"></param>
        /// <returns></returns>
        private bool ValidateKategorija(KategorijaRow row, BelveTro.Common.DataError.ErrorContainer Errors)
        {
            bool res = true;
            // The code is trimmed first, so a code made only of spaces counts as empty.
            if (row.Kod.Trim() == "")
            {
                Errors.Add("Kategorija nema unešen kod.", "Niste unijeli kod kategorije.", "Unesite kod.", ErrorLevel.Major);
                res = false;
            }
            else if (KategorijaDataTable.Postoji(row.Kod) && row.RowState == DataRowState.Added)
            {
                Errors.Add("Kod kategorije nije jedinstven.", "Kategorija sa istim kodom već postoji.", "Promjenite kod.", ErrorLevel.Major);
                res = false;
            }
            return res;
        }
        #endregion
        #endregion
    }
}
