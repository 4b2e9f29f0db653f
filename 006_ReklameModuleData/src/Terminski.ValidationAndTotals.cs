/*
 * Extends the Terminski dataset with checks, price totals and lookups that all work on the tables
 * this dataset already holds. The three Validate methods each look at row 0 of one table (Spot,
 * Partner, Izvjestaji) and add messages to the caller's ErrorContainer, so the record must be
 * loaded first. IzracunajUkupnuCijenu walks every TerminskiUgovor, chains discounts over the
 * summed item prices and stores the result, then calls IzracunajUkupnuKorigiranuCijenu for the KO_
 * amount. The remaining members build new contract items, find the date range of the single
 * contract, and gather plan items by hour, termin or block, sorted by Vrijeme.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Data;

namespace ReklameModule.Data {
    
    
    public partial class Terminski : global::System.Data.DataSet {
        private global::System.Data.SchemaSerializationMode _schemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        public Terminski() {
            // InitClass runs between BeginInit and EndInit, and SchemaChanged is attached only
            // after it, so the tables and relations built there do not raise it; later adds or
            // removals in either collection do.
            base.BeginInit();
            this.InitClass();
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            base.Relations.CollectionChanged += schemaChangedHandler;
            base.EndInit();
        }

        #region Validation

        /// <summary>
        /// Validates the Spot's configuration. Checks if the filepath is still valid, if the duration is 0, if no category is selected.
        /// </summary>
        /// <param name="Errors">The error container to add errors to</param>
        /// <returns>True if no errors exist</returns>
        public bool ValidateSpotovi(
            BelveTro.Common.DataError.ErrorContainer Errors)
        {
            // Err only ever goes from false to true, so every check below runs even after one
            // fails and the container collects all messages at once; the method returns its
            // inverse.
            bool Err = false;
            // Spot[0] throws when the Spot table is empty. The article is looked up through the
            // active company's id and can be null; each later article check guards against that.
            ArtikliRow artikl = this.Artikli.FindByArtiklID(Spot[0].GetArtiklID(BelveTro.ActiveCompany.CompanyID));

            // The default title "Novi spot" counts as no title, just like an empty string.
            if (Spot[0].SpotTitle == "" || Spot[0].SpotTitle == "Novi spot")
            {
                Errors.Add("Spot mora imati naslov",
                           "Pri unosu spota nije naveden naslov spota.",
                           "Unesite naslov spota.");
                Err = true;
            }

            if (Spot[0].IsClientIDNull())
            {
                Errors.Add("Spot mora imati specificiranog klijenta.",
                           "Pri unosu spota niste odabrali klijenta.",
                           "Unesite ime klijenta dotičnog spota.");
                Err = true;
            }

            // Duration and category are required only when an article is found and its category
            // KeyName does not contain "ntr" (a case-sensitive substring test; the price methods
            // instead compare the lower-cased key for equality).
            if (artikl != null && !artikl.KategorijeArtiklaRow.KeyName.Contains("ntr"))
            {
                if (Spot[0].IsSpotDurationNull() || Spot[0].SpotDuration == 0)
                {
                    Errors.Add("Spot mora imati trajanje.",
                               "Pri unosu spota nije navedeno trajanje spota.",
                               "Unesite trajanje spota.");
                    Err = true;
                }

                // KategorijeString joins the spot's categories with ","; an empty result means
                // none is assigned.
                if (Spot[0].KategorijeString(",") == "")
                {
                    Errors.Add("Spot mora imati barem jednu kategoriju.",
                               "Pri unosu spota nije navedena kategorija.",
                               "Unesite kategoriju spota.");
                    Err = true;
                }
            }
            else if (Spot[0].IsSpotDurationNull())
            {
                // This writes into the row itself, so a spot with no article or an "ntr" article
                // and no duration leaves validation with duration 0.
                Spot[0].SpotDuration = 0;
            }

            // Both bounds are inclusive: with MinTrajanje 15 and MaxTrajanje 30, durations 15 to
            // 30 pass and 31 is reported.
            if (artikl != null &&
                (Spot[0].SpotDuration < artikl.MinTrajanje ||
                artikl.MaxTrajanje < Spot[0].SpotDuration))
            {
                // Added at Warning level, yet Err is still set, so the method returns false.
                Errors.Add("Trajanje artikla ne odgovara trajanju spota.",
                           "Pri unosu ste odabrali krivi artikl.",
                           "Obavijestite odgovornu osobu da zamijeni artikl.", BelveTro.Common.DataError.ErrorLevel.Warning);
                Err = true;
            }

            // check for validity of the spot title
            //
            if (SpotDataTable.CheckSpotTitle(Spot[0].SpotTitle, Spot[0].SpotID))
            {
                // A true result from CheckSpotTitle, given the title and the spot's own id, is
                // treated as a clash with another spot.
                Errors.Add("Spot s istim imenom već postoji.",
                           "Pri unosu ste unijeli naziv spota koji već postoji.",
                           "Unesite novi naziv.");
                Err = true;
            }

            // checking for the file path
            //
            if (Spot[0].RowState != System.Data.DataRowState.Added)
            {
                // The copy is rolled back with RejectChanges to read the stored PathName without
                // touching this dataset; using disposes the copy afterwards. New (Added) spots
                // skip the whole file check.
                using (Terminski newCopy = (Terminski)this.Copy())
                {
                    newCopy.RejectChanges();
                    string oldPath;
                    // A null stored path becomes "", so it can never equal a non-null current
                    // path.
                    if (newCopy.Spot[0].IsPathNameNull())
                        oldPath = "";
                    else oldPath = newCopy.Spot[0].PathName;

                    // The file is checked only when the path is unchanged from the stored value; a
                    // path just edited in this session is not tested here.
                    if (!Spot[0].IsPathNameNull() &&
                        oldPath == Spot[0].PathName)
                    // only check if neccessary
                    {
                        if (!System.IO.File.Exists(Spot[0].PathName))
                        {
                            Errors.Add("Zvučna datoteka ne nalazi se na zadanoj putanji.",
                               "Datoteke je promjenjena ili uklonjena sa zadanje putanje.",
                               "Unesite ispravnu putanju ili ju obrišite.");
                            Err = true;
                        }
                    }
                }
            }
            // Only the exact KeyName "nedef" triggers this warning, which also makes the method
            // return false.
            if (artikl != null && artikl.KategorijeArtiklaRow.KeyName == "nedef")
            {
                Errors.Add("Tip artikla je \"Nedefinirano\", takvi spotovi se ne vide na Planovima emitiranja.",
                           "Kod unosa spota nije odabrana točna kategorija.",
                           "Promjenite tip artikla.", BelveTro.Common.DataError.ErrorLevel.Warning);
                Err = true;
            }

            return !Err;
        }

        /// <summary>
        /// Validates the Partner's configuration. Checks the name presence and uniqueness, if the kontakt has a name, and the OIB.
        /// </summary>
        /// <param name="Errors">The error container to add errors to</param>
        /// <returns>True if no errors exist</returns>
        public bool ValidatePartneri(
            BelveTro.Common.DataError.ErrorContainer Errors)
        {
            // Same pattern as ValidateSpotovi: every check runs and Err collects the outcome.
            bool Err = false;

            // The placeholder "Novi partner..." counts as no name.
            if (Partner[0].Naziv == null || Partner[0].Naziv == "" ||
                Partner[0].Naziv == "Novi partner...")
            {
                Errors.Add("Partner mora imati naziv.",
                           "Pri unosu novog partnera nije unešen naziv.",
                           "Unesite naziv partnera");
                Err = true;
            }
            // Postoji is given the partner's own id alongside the name; a true result is treated
            // as a duplicate name. This check runs even when the name was empty.
            if (PartnerDataTable.Postoji(Partner[0].Naziv, Partner[0].PartnerID))
            {
                Errors.Add("Partner sa istim nazivom već postoji.",
                           "Unešen je naziv već postojećeg partnera.",
                           "Promjenite naziv.");
                Err = true;
            }

            // Each contact adds its own message, so two unnamed contacts produce two entries.
            foreach (KontaktiRow kontakt in Partner[0].GetKontaktiRows())
            {
                if (kontakt.ImePrezime == null || kontakt.ImePrezime == "" ||
                    kontakt.ImePrezime == "Novi kontakt")
                {
                    Errors.Add("Kontakt mora imati unešeno prezime i/ili ime.",
                               "Pri unosu novog kontakta nisu unešeni podaci o prezimenu i imenu",
                               "Unesite prezime i ime kontakta");
                    Err = true;
                }
            }

            // Trim makes a whitespace-only OIB count as missing.
            if( Partner[0].IsOIBNull() || string.IsNullOrEmpty(Partner[0].OIB.Trim()) )
            {
                Errors.Add("Partner mora imati OIB.",
                           "Niste unijeli partnerov OIB, a on je nužan za financijski dio sustava.",
                           "Unesite OIB.");
                Err = true;
            }
            else if (Partner[0].Drzava.ToLower() == "hrvatska")
            {
                // The checksum runs only when Drzava, lower-cased, is "hrvatska"; any other
                // country with a non-empty OIB passes unchecked.
                bool tocan = true;
                // The untrimmed value is used here, so leading or trailing spaces fail the length
                // or parse test below.
                string tempOIB = Partner[0].OIB;
                // valjana provjera kontrolne znamenke je
                // da je 11-znamenkasto te da je broj cijeli
                if (tempOIB.Length != 11)
                {
                    tocan = false;
                }
                if (tocan)
                {
                    long pomLong = 0;
                    // NumberStyles.None admits digits only, with no sign, spaces or separators, so
                    // "+1234567890" fails; eleven digits always fit in a long.
                    if (!long.TryParse(tempOIB, System.Globalization.NumberStyles.None,
                                       System.Globalization.CultureInfo.InvariantCulture, out pomLong))
                    {
                        tocan = false;
                    }
                }
                if (tocan)
                {
                    // This is the ISO 7064 MOD 11,10 check over the first ten digits. For
                    // "00000000001" the running value after each zero is 9, 7, 3, 6, 1, 2, 4, 8,
                    // 5, 10; then 11 - 10 = 1, which matches the last digit, so it is valid.
                    int tKontrolna = 10;
                    for (int p = 0; p < 10; p++)
                    {
                        tKontrolna += System.Convert.ToInt32(tempOIB.Substring(p, 1));
                        tKontrolna = tKontrolna % 10;
                        // A remainder of 0 becomes 10 before doubling, which keeps the value after
                        // "% 11" in 1..10.
                        if (tKontrolna == 0) tKontrolna = 10;
                        tKontrolna = tKontrolna * 2;
                        tKontrolna = tKontrolna % 11;
                    }
                    tKontrolna = 11 - tKontrolna;
                    // 11 minus a value in 1..10 gives 1..10, and 10 maps to the check digit 0.
                    if (tKontrolna == 10) tKontrolna = 0;
                    tocan = (tKontrolna == System.Convert.ToInt32(tempOIB.Substring(10, 1)));
                }
                if (!tocan)
                {
                    // An invalid checksum is a warning, but the method still returns false.
                    Errors.Add("Partner nema važeći OIB.",
                               "Unijeli ste nevažeći OIB",
                               "Unesite važeći OIB.", BelveTro.Common.DataError.ErrorLevel.Warning);
                    Err = true;
                }
            }

            return !Err;
        }

        /// <summary>
        /// Checks if the Izvestaj's configuration is valid
        /// </summary>
        /// <param name="errors">The container for errors</param>
        /// <returns>True if no errors exist</returns>
        public bool ValidateIzvjestaji(
            BelveTro.Common.DataError.ErrorContainer errors)
        {
            bool Err = false;

            // The placeholder "Novi Izvještaj..." counts as no name; this is the only check for
            // reports.
            if (Izvjestaji[0].Naziv == null || Izvjestaji[0].Naziv == "" ||
                Izvjestaji[0].Naziv == "Novi Izvještaj...")
            {
                errors.Add("Partner mora imati naziv.",
                           "Pri unosu novog partnera nije unešen naziv.",
                           "Unesite naziv partnera");
                Err = true;
            }

            return !Err;
        }

        #endregion

        #region Data Creation
        
        /// <summary>
        /// Adds a <see cref="StavkaTerminskogRow"/> to the Dataset
        /// </summary>
        /// <param name="Terminski">The Terminski to add the row to</param>
        /// <param name="SpotID">The SpotID for the new row</param>
        /// <returns>Returns the newly created stavkaterminskog row</returns>
        public StavkaTerminskogRow AddStavkaTerminskog(TerminskiUgovorRow Terminski, int SpotID)
        {
            // The new row is filled completely before AddStavkaTerminskogRow puts it in the table.
            StavkaTerminskogRow newStavkaTerminskog = this.StavkaTerminskog.NewStavkaTerminskogRow();
            newStavkaTerminskog.TerminskiUgovorRow = Terminski;
            // RBR is one past the contract's current item count: with three items the new one gets
            // 4.
            newStavkaTerminskog.RBR = Terminski.GetStavkaTerminskogRows().Length + 1;
            newStavkaTerminskog.SpotID = SpotID;
            // The default period runs from today to the same day a week later, the same week that
            // KrajnjiDatum falls back to.
            newStavkaTerminskog.DatumOd = DateTime.Now.Date;
            newStavkaTerminskog.DatumDo = DateTime.Now.Date + new TimeSpan(7, 0, 0, 0);
            // The price class is the first CjenikRazredi row of the first CijenovniRazred in the
            // contract row's own dataset; either table being empty throws here.
            newStavkaTerminskog.CjenikRazrediRow =
                ((Terminski)Terminski.Table.DataSet).CijenovniRazred[0].GetCjenikRazrediRows()[0];
            this.StavkaTerminskog.AddStavkaTerminskogRow(newStavkaTerminskog);
            return newStavkaTerminskog;
        }

        #endregion

        #region Calculation

        /// <summary>
        /// Calculates the whole cost of a Terminski
        /// </summary>
        public void IzracunajUkupnuCijenu()
        {
            // Each contract is computed on its own, and its UkupnaCijena and KO_Iznos are
            // overwritten.
            foreach (ReklameModule.Data.Terminski.TerminskiUgovorRow terminski in TerminskiUgovor)
            {
                decimal ukupnaDnevnaCijena = 0;

                decimal dugujeProdukcija = 0;
                // Cobranding is a percentage turned into a factor: 20 gives 1.2, and null gives 1.
                decimal cobranding = terminski.IsCobrandingNull() ?
                    1 : terminski.Cobranding / 100 + 1;

                foreach (StavkaTerminskogRow stavkaTerm in terminski.GetStavkaTerminskogRows())
                {
                    // Items with a null Cijena add nothing to the base, but can still add
                    // production cost below.
                    if (!stavkaTerm.IsCijenaNull())
                    {
                        // Non-"ntr" articles sum their podstavka prices; "ntr" articles use Cijena
                        // times paid broadcasts times cobranding, e.g. 100 × (10 − 2 free) × 1.2 =
                        // 960. Cobranding applies only on the "ntr" branch.
                        if (stavkaTerm.comm_SPOTOVIRow.GetArtikl(BelveTro.ActiveCompany.CompanyID).KategorijeArtiklaRow.KeyName.ToLower() != "ntr")
                        {
                            foreach (PodstavkaRow podstavkaRow in stavkaTerm.GetPodstavkaRows())
                            {
                                ukupnaDnevnaCijena += podstavkaRow.GetCijena();
                            }
                        }
                        else
                        {
                            ukupnaDnevnaCijena +=
                                stavkaTerm.Cijena * (decimal)
                                (stavkaTerm.BrojEmitiranja -
                                 stavkaTerm.GetPodstavkaGratis()) * cobranding;
                        }
                    }
                    // Production is charged only when the flag is set and the spot has a positive
                    // price. Math.Round with just a digit count rounds midpoints to even, unlike
                    // the AwayFromZero steps below. Example: 250 with PopustProdukcije 10 gives
                    // 225.
                    if (stavkaTerm.Produkcija &&
                        !stavkaTerm.comm_SPOTOVIRow.IsCijenaNull() &&
                        stavkaTerm.comm_SPOTOVIRow.Cijena > 0)
                    {
                        decimal multiply = 1 - stavkaTerm.PopustProdukcije / 100;
                        dugujeProdukcija +=
                            Math.Round(stavkaTerm.comm_SPOTOVIRow.Cijena * multiply, 2);
                    }
                }
                // Discounts are applied one after another, each on the running amount and each
                // rounded to cents: base 1000, Rabat 10 gives 900, then DodatniPopust 5 gives 855.
                decimal tempUkupnaCijena = ukupnaDnevnaCijena -
                                           Math.Round(
                                           (ukupnaDnevnaCijena * terminski.Rabat / 100),
                                           2, MidpointRounding.AwayFromZero);
                tempUkupnaCijena -= Math.Round((tempUkupnaCijena * terminski.DodatniPopust / 100),
                                           2, MidpointRounding.AwayFromZero);
                tempUkupnaCijena -= Math.Round((tempUkupnaCijena * terminski.Provizija / 100),
                                            2, MidpointRounding.AwayFromZero);
                // Production is added after Rabat, DodatniPopust and Provizija, so those never
                // reduce it; Avans is then taken from the sum, e.g. 855 + 225 = 1080, and Avans 50
                // leaves 540.
                tempUkupnaCijena = Math.Round(tempUkupnaCijena + dugujeProdukcija,
                                              2, MidpointRounding.AwayFromZero);
                tempUkupnaCijena -= Math.Round((tempUkupnaCijena * terminski.Avans / 100),
                                              2, MidpointRounding.AwayFromZero);
                // KO_Iznos is set next from IzracunajUkupnuKorigiranuCijenu, which walks all
                // contracts and returns the figure for the last one, so each contract receives
                // that same value.
                terminski.UkupnaCijena = Math.Round(tempUkupnaCijena, 2, MidpointRounding.AwayFromZero);

                // set KO_Iznos
                terminski.KO_Iznos = this.IzracunajUkupnuKorigiranuCijenu();
            }
        } 
        /// <summary>
        /// Calculates the corrected total cost
        /// </summary>
        /// <returns>The total corrected cost</returns>
        public decimal IzracunajUkupnuKorigiranuCijenu()
        {
            // Reassigned for every contract rather than added to, so the result is the last
            // contract's amount, or 0 when the table is empty.
            decimal ukupnaCijena = 0;

            foreach (ReklameModule.Data.Terminski.TerminskiUgovorRow terminski in TerminskiUgovor)
            {
                decimal ukupnaDnevnaCijena = 0;

                decimal dugujeProdukcija = 0;

                foreach (StavkaTerminskogRow stavkaTerm in terminski.GetStavkaTerminskogRows())
                {
                    if (!stavkaTerm.IsCijenaNull())
                    {
                        if (stavkaTerm.comm_SPOTOVIRow.GetArtikl(BelveTro.ActiveCompany.CompanyID).KategorijeArtiklaRow.KeyName.ToLower() != "ntr")
                        {
                            foreach (PodstavkaRow podstavkaRow in stavkaTerm.GetPodstavkaRows())
                            {
                                ukupnaDnevnaCijena += podstavkaRow.GetCijena();
                            }
                        }
                        else
                        {
                            // Unlike IzracunajUkupnuCijenu, this branch neither subtracts free
                            // broadcasts nor applies cobranding: 100 × 10 gives 1000.
                            ukupnaDnevnaCijena +=
                                stavkaTerm.Cijena * (decimal)stavkaTerm.BrojEmitiranja;
                        }
                    }

                    if (stavkaTerm.Produkcija &&
                        !stavkaTerm.comm_SPOTOVIRow.IsCijenaNull() &&
                        stavkaTerm.comm_SPOTOVIRow.Cijena > 0)
                    {
                        decimal multiply = 1 - stavkaTerm.PopustProdukcije / 100;
                        dugujeProdukcija +=
                            Math.Round(stavkaTerm.comm_SPOTOVIRow.Cijena * multiply, 2);
                    }
                }
                // The same chain as the uncorrected total, but with KO_Rabat, KO_Provizija and
                // KO_Avans; DodatniPopust is shared by both totals.
                decimal tempUkupnaCijena = ukupnaDnevnaCijena -
                                           Math.Round(
                                           (ukupnaDnevnaCijena * terminski.KO_Rabat / 100),
                                           2, MidpointRounding.AwayFromZero);
                tempUkupnaCijena -= Math.Round((tempUkupnaCijena * terminski.DodatniPopust / 100),
                                           2, MidpointRounding.AwayFromZero);
                tempUkupnaCijena -= Math.Round((tempUkupnaCijena * terminski.KO_Provizija / 100),
                                            2, MidpointRounding.AwayFromZero);
                tempUkupnaCijena = Math.Round(tempUkupnaCijena + dugujeProdukcija,
                                              2, MidpointRounding.AwayFromZero);
                tempUkupnaCijena -= Math.Round((tempUkupnaCijena * terminski.KO_Avans / 100),
                                              2, MidpointRounding.AwayFromZero);
                ukupnaCijena = Math.Round(tempUkupnaCijena, 2, MidpointRounding.AwayFromZero);
            }

            return ukupnaCijena;
        }

        public decimal StvarnaCijena(int UgovorIndex)
        {
            // The stored UkupnaCijena is multiplied by the four percentage factors with no
            // rounding: 1000 with Rabat 10 and the rest 0 gives 900. The index must be a valid row
            // of TerminskiUgovor.
            return this.TerminskiUgovor[UgovorIndex].UkupnaCijena *
                   (1 - this.TerminskiUgovor[UgovorIndex].Rabat / 100) *
                   (1 - this.TerminskiUgovor[UgovorIndex].DodatniPopust / 100) *
                   (1 - this.TerminskiUgovor[UgovorIndex].Provizija / 100) *
                   (1 - this.TerminskiUgovor[UgovorIndex].Avans / 100);
        }
        #endregion

        /// <summary>
        /// Determines the first date for the StavkaVaznosti in a Plan
        /// </summary>
        public DateTime PocetniDatum
        {
            get
            {
                // Exactly one contract is required; zero or several throw.
                if (this.TerminskiUgovor.Count != 1)
                    throw new Exception("nema TOCNO jedan terminski ugovor u datasetu");

                DateTime PocetniDatum;
                try
                {
                    // Indexing the first item throws when the contract has none, and the catch
                    // then falls back to today.
                    PocetniDatum = this.TerminskiUgovor[0].GetStavkaTerminskogRows()[0].DatumOd;
                }
                catch
                {
                    PocetniDatum = DateTime.Today;
                }

                // With items present, the result is the earliest DatumOd among them, and today
                // plays no part.
                foreach (StavkaTerminskogRow stavkaTerminskog in
                        this.TerminskiUgovor[0].GetStavkaTerminskogRows())
                {
                    if (stavkaTerminskog.DatumOd < PocetniDatum)
                    {
                        PocetniDatum = stavkaTerminskog.DatumOd;
                    }
                }
                return PocetniDatum;
            }
        }

        /// <summary>
        /// Determines the last date for the StavkaVaznosti in a Plan
        /// </summary>
        public DateTime KrajnjiDatum
        {
            get
            {
                // Same single-contract rule as PocetniDatum.
                if (this.TerminskiUgovor.Count != 1)
                    throw new Exception("nema TOCNO jedan terminski ugovor u datasetu");

                DateTime KrajnjiDatum;
                try
                {
                    KrajnjiDatum =
                        this.TerminskiUgovor[0].GetStavkaTerminskogRows()[0].DatumDo;
                }
                catch
                {
                    // With no items, the end is a week from today.
                    KrajnjiDatum = DateTime.Today.AddDays(7);
                }

                // The result is the latest DatumDo over all items.
                foreach (StavkaTerminskogRow stavkaTerminskog in
                    this.TerminskiUgovor[0].GetStavkaTerminskogRows())
                {
                    if (stavkaTerminskog.DatumDo > KrajnjiDatum)
                    {
                        KrajnjiDatum = stavkaTerminskog.DatumDo;
                    }
                }
                return KrajnjiDatum;
            }
        }


        /// <summary>
        /// Finds all <see cref="StavkaPlanaRow">StavkaPlanaRows</see> with a <see cref="PodstavkaRow.TerminStartTime">TerminStartTime</see> equal to the given time.
        /// </summary>
        /// <param name="StavkePlana">A list to add the <see cref="StavkaPlanaRow">StavkaPlanaRows</see> (passed by reference).</param>
        /// <param name="TerminStartTime">The start time of the interval.</param>
        /// <returns>The duration in seconds of the interval.</returns>
        public int GetStavkePlanaForHour(List<StavkaPlanaRow> StavkePlana, DateTime TerminStartTime)
        {
            int durationPlanned = 0;
            // The match is exact DateTime equality, date and time together, not just the hour.
            foreach (PodstavkaRow podstavka in this.Podstavka.Rows)
            {
                if (podstavka.TerminStartTime == TerminStartTime)
                {
                    foreach (StavkaPlanaRow stavkaPlana in podstavka.GetStavkaPlanaRows())
                    {
                        // Rows are appended to the caller's list; any entries already in it stay
                        // and are sorted together with the new ones, but only the new ones add to
                        // the returned sum.
                        StavkePlana.Add(stavkaPlana);
                        durationPlanned += stavkaPlana.SpotDuration;
                    }
                }
            }
            // List.Sort is not stable, so items with equal Vrijeme can come back in any order.
            StavkePlana.Sort(StavkaPlanaComparer);
            return durationPlanned;
        }

        public int StavkaPlanaComparer(StavkaPlanaRow X, StavkaPlanaRow Y)
        {
            // Orders items by Vrijeme, earliest first.
            if (X.Vrijeme < Y.Vrijeme)
                return -1;
            else if (X.Vrijeme > Y.Vrijeme)
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Finds a <see cref="PodstavkaRow">PodstavkaRow</see> associated to the given <see cref="Terminski.StavkaTerminskogRow.SpotID">SpotID</see> and <see cref="TerminRow.VrijemeOd">VrijemeOd</see> of <see cref="CijenovniRazredRow">CijenovniRazrezRow</see> that the <see cref="StavkaTerminskogRow">StavkaTerminskogRow</see> refers to by its <see cref="StavkaTerminskogRow.CjenikRazrediID">CjenikRazredID</see>, if it exists.
        /// </summary>
        /// <param name="StartTime">Time to compare to.</param>
        /// <param name="SpotID">SpotID to compare to.</param>
        /// <returns>The found <see cref="PodstavkaRow">PodstavkaRow</see>, otherwise <i>null</i>.</returns>
        public PodstavkaRow GetPodstavkaFromTimeAndSpot(DateTime StartTime, int SpotID)
        {
            Terminski.TerminRow termin = null;

            // Only current (non-deleted) items for the spot are examined, in the order Select
            // returns them.
            foreach (StavkaTerminskogRow stavka in (Terminski.StavkaTerminskogRow[])(this.StavkaTerminskog.Select("SpotID = " + SpotID.ToString(), "", System.Data.DataViewRowState.CurrentRows)))
            {
                foreach (TerminRow tr in stavka.CjenikRazrediRow.CijenovniRazredRow.GetTerminRows())
                {
                    // Termins are matched on the hour of VrijemeOd only; the date is compared
                    // later against the podstavka's Datum.
                    if (tr.VrijemeOd.Hour == StartTime.Hour)
                    {
                        termin = tr;
                        if (stavka.GetPodstavkaRows().Length > 0)
                        {
                            foreach (PodstavkaRow pstavka in stavka.GetPodstavkaRows())
                            {
                                if (pstavka.TerminID == termin.TerminID)
                                {
                                    // Returns the first podstavka whose termin and calendar date
                                    // both match; when the loops end without a match the result is
                                    // null.
                                    if (pstavka.Datum.Date == StartTime.Date)
                                        return pstavka;
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        public bool DatumJeNaUgovoru(DateTime Datum)
        {
            foreach (StavkaTerminskogRow row in (Terminski.StavkaTerminskogRow[])this.StavkaTerminskog.Select("", "", DataViewRowState.CurrentRows))
            {
                // Adding one day to DatumDo and comparing strictly makes the whole last day count:
                // when DatumDo is midnight of a day, 23:00 that day is still on the contract.
                if ((row.DatumOd <= Datum) && (Datum < (row.DatumDo + new TimeSpan(1, 0, 0, 0))))
                    return true;
            }
            return false;
        }

        public StavkaPlanaRow[] GetStavkePlanaZaTermin(int TerminID)
        {
            List<StavkaPlanaRow> spraff = new List<StavkaPlanaRow>();
            // Deleted plan items are skipped, and an item is kept when its parent podstavka has
            // the given TerminID.
            foreach (StavkaPlanaRow spra in (Terminski.StavkaPlanaRow[])this.StavkaPlana.Select("", "", System.Data.DataViewRowState.CurrentRows))
                if (spra.PodstavkaRow.TerminID == TerminID) spraff.Add(spra);
            spraff.Sort(CompareStavkaPlanaByTime);
            StavkaPlanaRow[] ret = new Terminski.StavkaPlanaRow[spraff.Count];
            // The sorted list is copied into a new array, so later changes to the array do not
            // touch the table.
            spraff.CopyTo(ret);
            return ret;
        }

        private static int CompareStavkaPlanaByTime(StavkaPlanaRow s1, StavkaPlanaRow s2)
        {
            // The same row compared with itself returns 0 before its Vrijeme is read.
            if (s1 == s2)
                return 0;
            if (s1.Vrijeme == s2.Vrijeme)
            {
                return 0;
            }
            else if (s1.Vrijeme < s2.Vrijeme)
            {
                return -1;
            }
            else if (s2.Vrijeme < s1.Vrijeme)
            {
                return 1;
            }
            else return 0;
        }

        /// <summary>
        /// Determines time spent for playing songs on a given TerminID on certain PlanEmitiranja
        /// </summary>
        /// <param name="PlanEmitiranjaID">An id of an existing PlanEmitiranjaRow.</param>
        /// <param name="TerminID">An id of an existing TerminRow.</param>
        /// <returns>Time spent in playing songs.</returns>
        public int ZauzeceTerminaZaPlanMs(int PlanEmitiranjaID, int TerminID)
        {
            PlanEmitiranjaRow plan = this.PlanEmitiranja.FindByPlanEmitiranjaID(PlanEmitiranjaID);
            // A missing plan gives -1, which callers can tell apart from 0, an empty termin.
            if (plan == null) return -1;
            StavkaPlanaRow[] stavke = plan.GetStavkaPlanaRows();
            if (stavke.Length == 0)
                return 0;
            // Adds up the SpotDuration of the plan's items whose podstavka belongs to the termin.
            int ts = 0;
            foreach (StavkaPlanaRow stavka in stavke)
                if (stavka.PodstavkaRow.TerminID == TerminID)
                    ts += stavka.SpotDuration;
            return ts;
        }

        /// <summary>
        /// Determines number of blocks that are needed for song on given TerminID on certain PlanEmitiranja
        /// </summary>
        /// <param name="PlanEmitiranjaID">An id of an existing PlanEmitiranjaRow.</param>
        /// <param name="TerminID">An id of an existing TerminRow.</param>
        /// <returns>Highest block number that is used in this plan.</returns>
        public int ZauzeceTerminaZaPlanBlokovi(int PlanEmitiranjaID, int TerminID)
        {
            PlanEmitiranjaRow plan = this.PlanEmitiranja.FindByPlanEmitiranjaID(PlanEmitiranjaID);
            if (plan == null) return -1;
            // Returns the highest Blok used in the termin, 0 when none is used, and -1 when the
            // plan is missing.
            byte maks = 0;
            foreach (StavkaPlanaRow stavka in plan.GetStavkaPlanaRows())
                if (stavka.PodstavkaRow.TerminID == TerminID && stavka.Blok > maks)
                    maks = stavka.Blok;
            return maks;
        }

        /// <summary>
        /// Determines time spent for playing songs on a given TerminID on certain PlanEmitiranja for certain block.
        /// </summary>
        /// <param name="PlanEmitiranjaID">An id of an existing PlanEmitiranjaRow.</param>
        /// <param name="TerminID">An id of an existing TerminRow.</param>
        /// <param name="Blok">Number of blok to count.</param>
        /// <returns>Time spent in playing songs on certain block.</returns>
        public int ZauzeceBlokaMs(int PlanEmitiranjaID, int TerminID, byte Blok)
        {
            // Unlike the two methods above, the plan is not looked up first, so an unknown plan id
            // gives 0 rather than -1.
            StavkaPlanaRow[] stavke = this.StavkaPlana.Select("PlanEmitiranjaID=" + PlanEmitiranjaID.ToString() + " AND Blok=" + Blok.ToString()) as StavkaPlanaRow[];
            
                if (stavke.Length == 0)
                    return 0;
            int ts = 0;
            foreach (StavkaPlanaRow stavka in stavke)
                if (stavka.PodstavkaRow.TerminID == TerminID)
                    ts += stavka.SpotDuration;
            return ts;
        }

        /// <summary>
        /// Sorting method for <see cref="ReklameModule.Data.Terminski.TerminRow  TerminRow"/> rows.
        /// Sorts the Terminski rows by comparing their StartTimes.
        /// </summary>
        /// <param name="a">One TerminskiRow</param>
        /// <param name="b">The other TerminskiRow</param>
        public static int 
            TerminSortPoPocetku(TerminRow a, TerminRow b)
        {

            // Rows with no VrijemeOd sort before all others.
            if (a.IsVrijemeOdNull() && b.IsVrijemeOdNull())
                return 0;
            if (a.IsVrijemeOdNull())
                return -1;
            if (b.IsVrijemeOdNull())
                return 1;

            // Only hours are compared, so 08:00 and 08:45 count as equal.
            if (a.VrijemeOd.Hour > b.VrijemeOd.Hour)
                return 1;
            else if (a.VrijemeOd.Hour < b.VrijemeOd.Hour)
                return -1;
            else
                return a.VrijemeOd.Hour == b.VrijemeOd.Hour ? 0 : 0;

        }

        /// <summary>
        /// Method used to return subset of all cjenovnirazred that are used by a certain plan emitiranja.
        /// </summary>
        /// <param name="PlanEmitiranjaID">An id of an existing PlanEmitiranjaRow.</param>
        [Obsolete("Ako slučajno imate neke datoteke koje koriste ovo, krajnje je vrijeme za update. ;)")]
        public System.Collections.Generic.List<ReklameModule.Data.Terminski.CijenovniRazredRow>
            RazrediKojeKoristiPlan(int PlanEmitiranjaID)
        {
            PlanEmitiranjaRow plan = this.PlanEmitiranja.FindByPlanEmitiranjaID(PlanEmitiranjaID);

            List<CijenovniRazredRow> razredi = new List<CijenovniRazredRow>();

            // For a plan dated today or later, every active price class of the plan's company is
            // returned, ordered by Naziv.
            if (plan.Datum.Date >= DateTime.Now.Date)
            {
                CijenovniRazredRow[] posRazr =
                    this.CijenovniRazred.Select("CompanyID=" + plan.CompanyID.ToString() + " AND Aktivan = 1",
                                               "Naziv") as CijenovniRazredRow[];
                for (int i = 0; i < posRazr.Length; i++)
                {
                    CijenovniRazredRow pr = posRazr[i];
                    razredi.Add(pr);
                }
            }
            else
            {
                // For a past plan, the podstavke of that date are found with a month-day-year
                // filter string and ordered by TerminID.
                PodstavkaRow[] podstavke =
                    this.Podstavka.Select("Datum='" +
                                          plan.Datum.Month.ToString() +
                                          "-" +
                                          plan.Datum.Day.ToString() +
                                          "-" +
                                          plan.Datum.Year.ToString() +
                                          "'", "TerminID") as PodstavkaRow[];
                foreach (PodstavkaRow podstavka in podstavke)
                {
                    // Only podstavke whose contract belongs to the active company count; the
                    // item's price class is added unless the list already holds the termin's price
                    // class.
                    if (!razredi.Contains(podstavka.TerminRow.CijenovniRazredRow) && podstavka.StavkaTerminskogRow.TerminskiUgovorRow.CompanyID == BelveTro.ActiveCompany.CompanyID)
                        razredi.Add(podstavka.StavkaTerminskogRow.CjenikRazrediRow.CijenovniRazredRow);
                }
            }
            return razredi;
        }
    }
}

#pragma warning restore 1591
