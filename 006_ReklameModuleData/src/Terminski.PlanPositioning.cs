/*
 * Keeps the times and Blok numbers of StavkaPlana rows inside each Termin consistent, merges
 * duplicate Podstavka rows, and works out article prices. TargetToStavkaPlana turns a target into
 * an item and its Termin, and FindInsertionTime picks the time and Blok where a new item would go.
 * RepositionTermin lays items out back to back from the Termin's start time, using per-Blok start
 * offsets read from BlokoviVrijeme, and then calls RefreshItemBlokStatus. That method recomputes
 * the BlokStart/BlokEnd flags and Blok numbers across the whole StavkaPlana table in Vrijeme
 * order. GetCijenaArtikla reads a stored price and an optional formula, and evaluates the formula
 * by compiling it at run time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using BelveTro.Common;

namespace ReklameModule.Data {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class Terminski : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public SpotDataTable Spot {
            get {
                return this._Spot;
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public TerminDataTable Termin {
            get {
                return this._Termin;
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public PodstavkaDataTable Podstavka {
            get {
                return this._Podstavka;
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public PlanEmitiranjaDataTable PlanEmitiranja {
            get {
                return this._PlanEmitiranja;
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public StavkaPlanaDataTable StavkaPlana {
            get {
                return this._StavkaPlana;
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public CitanciPodstavkeDataTable CitanciPodstavke {
            get {
                return this._CitanciPodstavke;
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public BlokoviVrijemeDataTable BlokoviVrijeme {
            get {
                return this._BlokoviVrijeme;
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public CjenikDataTable Cjenik {
            get {
                return this._Cjenik;
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public CijenaArtiklaDataTable CijenaArtikla {
            get {
                return this._CijenaArtikla;
            }
        }

        /// <summary>
        /// 	Spaja podstavke termina koje pripadaju istoj stavci terminskog plana.
        /// </summary>
        private void JoinPodstavkeTermina(TerminRow TerminP)
        {
            // Lookups go through the DataSet that owns the row, not through this instance.
            Terminski td = (Terminski)TerminP.Table.DataSet;
            
            // Copied up front so the loop below walks a fixed set of rows while duplicates are
            // deleted and their children re-parented.
            var oldPodstavke = new List<PodstavkaRow>(TerminP.GetPodstavkaRows());
            var distinctPodstavke = new Dictionary<int, PodstavkaRow>();
            // Only Added rows seed the map, ordered by PodStavkaID, so the lowest-ID new row for
            // each StavkaTerminskogID survives; e.g. added rows 5 and 7 that share key 3 leave 5
            // as the survivor and fold 7 into it.
            foreach (PodstavkaRow podstavka in td.Podstavka.Select("TerminID="+TerminP.TerminID.ToString(), "PodStavkaID ASC", DataViewRowState.Added))
            {
                if (!distinctPodstavke.ContainsKey(podstavka.StavkaTerminskogID))
                    distinctPodstavke.Add(podstavka.StavkaTerminskogID, podstavka);
            }
            
            // A row whose key has no survivor yet becomes the survivor itself, so later rows with
            // the same key merge into it.
            foreach (var podstavka in oldPodstavke)
                if (distinctPodstavke.ContainsKey(podstavka.StavkaTerminskogID))
                {
                    if (distinctPodstavke[podstavka.StavkaTerminskogID] != podstavka)
                    {
                        // Emission counts add up: a survivor with 2 and a duplicate with 3 ends
                        // with 5.
                        distinctPodstavke[podstavka.StavkaTerminskogID].BrojEmitiranja += podstavka.BrojEmitiranja;
                        // Numbering continues after the survivor's existing CitanciPodstavke rows,
                        // counted before any are moved; with 2 already there, the moved rows get
                        // RBR 3, 4 and so on.
                        var startRBR = td.CitanciPodstavke.Select("PodStavkaID=" + distinctPodstavke[podstavka.StavkaTerminskogID].PodStavkaID).Length + 1;
                        foreach (Terminski.CitanciPodstavkeRow citanac in podstavka.GetCitanciPodstavkeRows())
                        {
                            citanac.RBR = startRBR;
                            citanac.PodstavkaRow = distinctPodstavke[podstavka.StavkaTerminskogID];
                            startRBR++;
                        }
                        // Plan items are re-pointed as well, so none still reference the row
                        // deleted next.
                        foreach (Terminski.StavkaPlanaRow stavka in podstavka.GetStavkaPlanaRows())
                            stavka.PodstavkaRow = distinctPodstavke[podstavka.StavkaTerminskogID];
                        // Deleted only after all of its child rows have been moved to the
                        // survivor.
                        podstavka.Delete();
                    }
                }
                else
                    distinctPodstavke.Add(podstavka.StavkaTerminskogID, podstavka);
         }
        
        /// <summary>
        /// Target must be either an EndOfPlan, meaning no item and only a Termin, or a
        /// StavkaPlanaRow, whose Termin is reached through its Podstavka; the as-cast yields null
        /// for any other type.
        /// </summary>
        private void TargetToStavkaPlana(object Target, out StavkaPlanaRow StavkaPlanaP, out TerminRow TerminP)
        {
            if (Target is EndOfPlan)
            {
                StavkaPlanaP = null;
                TerminP = Termin.FindByTerminID(((EndOfPlan)Target).TerminID);
            }
            else
            {
                StavkaPlanaP = Target as StavkaPlanaRow;
                TerminP = StavkaPlanaP.PodstavkaRow.TerminRow;
            }
        }

        /// <summary>
        /// Gives the time and Blok for inserting before insertBefore, or after the last item when
        /// it is null. An empty Termin, or inserting before its first item, starts at VrijemeOd on
        /// the first PlanEmitiranja date with Blok 1. Inserting elsewhere takes that item's Vrijeme
        /// and Blok. Appending takes the last item's EndTime and Blok. PlanEmitiranja must hold at
        /// least one row.
        /// </summary>
        private DateTime FindInsertionTime(StavkaPlanaRow insertBefore, TerminRow termin, out byte Blok)
        {
            DateTime result;
            List<StavkaPlanaRow> stavke = new List<StavkaPlanaRow>();
            termin.GetStavkePlanaForTermin(stavke);

            if (stavke.Count > 0)
            {
                if (insertBefore != null)
                {
                    if (stavke[0] == insertBefore)
                    {
                        Blok = 1;
                        result = PlanEmitiranja[0].Datum.Date + termin.VrijemeOd.TimeOfDay;
                    }
                    else
                    {
                        result = insertBefore.Vrijeme;
                        Blok = insertBefore.Blok;
                    }
                }
                else
                {
                    result = stavke[stavke.Count - 1].EndTime;
                    Blok = stavke[stavke.Count - 1].Blok;
                }
            }
            else
            {
                Blok = 1;
                result = PlanEmitiranja[0].Datum.Date + termin.VrijemeOd.TimeOfDay;
            }

            return result;
        }

        /// <summary>
        /// Returns the Pocetak of the last BlokoviVrijeme row for the given Blok, in BlokVrijemeID
        /// order, and 0 when there is no such row or its Pocetak is null.
        /// </summary>
        float BlokStartMinuta(byte Blok)
        {
            var blokoviVrijeme = BlokoviVrijeme.Select("Blok=" + Blok.ToString(), "BlokVrijemeID") as BlokoviVrijemeRow[];
            if (blokoviVrijeme.Length == 0)
                return 0;
            else
            {
                if (!blokoviVrijeme[blokoviVrijeme.Length - 1].IsPocetakNull())
                    return blokoviVrijeme[blokoviVrijeme.Length - 1].Pocetak;
            }
            return 0;

        }

        /// <returns>U svakom elementu nalazi se pomjeranje (u minutama) od početka bloka.</returns>
        List<float?> BlokoviStartMinute(List<StavkaPlanaRow> Stavke)
        {

            // Holds one entry per BlokoviVrijeme row in BlokVrijemeID order, with null Pocetak
            // kept as null, so RepositionTermin can index it by Blok minus 1.
            var lstMinute = new List<float?>();

            if (Stavke.Count == 0)
                return lstMinute;

            // Only the last item's Blok picks the rows; e.g. if the last item is in Blok 2, only
            // rows with Blok=2 are read.
            var Blok  = Stavke[Stavke.Count - 1].Blok;
            var blokoviVrijeme = BlokoviVrijeme.Select("Blok=" + Blok.ToString(), "BlokVrijemeID") as BlokoviVrijemeRow[];
            foreach (var blok in blokoviVrijeme){
                if (blok.IsPocetakNull())
                    lstMinute.Add(null);
                else
                    lstMinute.Add(blok.Pocetak);
            }
            return lstMinute;
        }

        /// <summary>
        /// Preračunava vremena stavki plana unutar termina.
        /// </summary>
        /// <param name="TerminP">Termin koji je potrebno reposicionirati</param>
        public void RepositionTermin(TerminRow TerminP)
        {
            // Items are positioned in the order in which this list is filled.
            List<StavkaPlanaRow> stavke = new List<StavkaPlanaRow>();
            TerminP.GetStavkePlanaForTermin(stavke);

            DateTime currPosition, blockStart;
            // The anchor is VrijemeOd's time of day on the first PlanEmitiranja date; blockStart
            // keeps this anchor so each later Blok offset is measured from it.
            currPosition = PlanEmitiranja[0].Datum.Date + TerminP.VrijemeOd.TimeOfDay;

            var blokStartMinute = BlokoviStartMinute(stavke);
            // The first entry offsets the first item; the value is treated as minutes by
            // AddMinutes, so 1.5 moves an 08:00 start to 08:01:30.
            float offsetSec = blokStartMinute.Count > 0 && blokStartMinute[0].HasValue ? blokStartMinute[0].Value : 0;
            blockStart = currPosition;

            currPosition = currPosition.AddMinutes(offsetSec);

            for (int i = 0; i < stavke.Count; i++)
            {
                // At a Blok change the position jumps to the anchor plus that Blok's offset, but
                // only when the list has an entry for the Blok and the offset is positive; e.g.
                // anchor 08:00 and offset 15 put the first item of the new Blok at 08:15.
                // Otherwise the item follows straight after the previous one.
                if (i > 0 && stavke[i].Blok != stavke[i - 1].Blok) //Blok promjena vrijeme se vraca na pocetak i pomjera za offset
                {
                    if (blokStartMinute.Count > 0 && blokStartMinute.Count >= stavke[i].Blok)
                    {
                        float offsetMin = blokStartMinute[stavke[i].Blok - 1] != null ? blokStartMinute[stavke[i].Blok - 1].Value : 0;
                        offsetSec = offsetMin;
                        if (offsetMin > 0)
                            currPosition = blockStart.AddMinutes(offsetSec);
                    }
                }
                // Each item starts where the previous one ended, because the position then moves
                // to this item's EndTime.
                stavke[i].Vrijeme = currPosition;
                currPosition = stavke[i].EndTime;
            }

            // The flags and Blok numbers depend on Vrijeme order, so they are rebuilt after the
            // times change.
            RefreshItemBlokStatus();
        }

        public decimal GetCijenaArtikla(int artiklID, int cjenikRazID, int spotID, int? cjenovniRazredId = null,
			DateTime? dateFrom = null, DateTime? dateTo = null)
        {
			decimal retVal = 0;
            // Integer division truncates, so 30500 gives 30. This runs outside the try block, so
            // an unknown spotID throws to the caller.
            int spotSec = Spot.FindBySpotID(spotID).SpotDuration /1000;
            string formula = "";
	        // The configuration flag decides whether the price list is found by date range or
	        // taken directly from cjenikRazID.
	        bool useCjenikDate = Convert.ToBoolean(BelveTro.Context.SystemConfig.GetValue("pricecalculation_useCjenikDates", typeof(bool)));
	        
            try
            {
	            CijenaArtiklaRow[] lst = new CijenaArtiklaRow[0];

	            if (useCjenikDate)
	            {
		            // In date mode, the active company's Cjenik with the earliest DatumOd that
		            // overlaps the range is used. Its razred matching cjenovniRazredId is
		            // preferred, with its first razred as the fallback. cjenikRazID is ignored in
		            // this mode.
		            var cjenik = Cjenik.Where(c => (c.CompanyID == BelveTro.ActiveCompany.CompanyID && CjenikInDateRange(c, dateFrom, dateTo))
			                                         ).OrderBy(c => c.DatumOd).FirstOrDefault();
		            if (cjenik != null)
		            {
			            var razredi = cjenik.GetCjenikRazrediRows();
			            
				            if (razredi.Length > 0)
				            {
					            var razred = razredi.FirstOrDefault(r => r.CijenovniRazredID == cjenovniRazredId) ?? razredi[0];
					            lst = (CijenaArtiklaRow[]) CijenaArtikla.Select(
						            "ArtiklID=" + artiklID.ToString() + " AND CjenikRazredID=" + razred.CjenikRazredID.ToString(), "",
						            DataViewRowState.CurrentRows);
				            }
			            
		            }
	            } else {
		            lst = (CijenaArtiklaRow[]) CijenaArtikla.Select(
			            "ArtiklID=" + artiklID.ToString() + " AND CjenikRazredID=" + cjenikRazID.ToString(), "",
			            DataViewRowState.CurrentRows);
	            }
	            

	            // Only the first matching row is used; a null Cijena gives 0 and a null Formula
	            // gives no formula, and no match at all returns 0.
	            if (lst.Length > 0)
                {
                  retVal = lst[0].IsCijenaNull() ? 0 : lst[0].Cijena;
                  formula = lst[0].IsFormulaNull() ? "" : lst[0].Formula;
                }
                if (formula.Length == 0)
                    return retVal;

                //kreiraj strategiju za cijene
                System.CodeDom.Compiler.ICodeCompiler compiler =
                    new Microsoft.CSharp.CSharpCodeProvider().CreateCompiler();

                System.CodeDom.Compiler.CompilerParameters parames = new System.CodeDom.Compiler.CompilerParameters();

                parames.GenerateInMemory = true;
                parames.GenerateExecutable = false;

                parames.ReferencedAssemblies.Add("system.dll");
                parames.ReferencedAssemblies.Add("system.data.dll");
                parames.ReferencedAssemblies.Add("system.xml.dll");
                parames.ReferencedAssemblies.Add("ReklameModuleData.dll");

                // The invariant culture keeps '.' as the decimal separator in the generated
                // source. The formula becomes a method body, so it must return a decimal; e.g.
                // "return #c#m * 2;" with price 12.5 compiles as "return 12.5m * 2;".
                formula = formula.Replace("#c#", retVal.ToString(CultureInfo.InvariantCulture)); //we just set the current price at the start
                formula = formula.Replace("#t#", spotSec.ToString());

                // The generated class derives from Terminski.OverDraftClassBase, which is why
                // ReklameModuleData.dll is referenced above.
                string classDef = "using System;using System.Data;using ReklameModule.Data;class CijenaClass: Terminski.OverDraftClassBase" +
                                     "{  public override decimal eval(){" + formula + "}}";

                System.CodeDom.Compiler.CompilerResults results = compiler.CompileAssemblyFromSource(parames, classDef);
                // On compile errors or a missing type, retVal keeps the stored price. Any
                // exception inside the try is reported, and whatever retVal held at that point is
                // returned.
                if (results.Errors.Count == 0 && results.CompiledAssembly != null )
                {
                    Type t = results.CompiledAssembly.GetType("CijenaClass");

                    if (t != null)
                    {
                        OverDraftClassBase ocInst = (OverDraftClassBase)Activator.CreateInstance(t);
                        retVal = ocInst.eval();
                    }
                }
            }
            catch (global::System.Exception ex)
            {
                BelveTro.Exceptions.ExceptionHandler.ReportException(ex, "Puče u ReklameModule.Data.Terminski.GetCijenaArtikla()");
            }
            return retVal;
        }

		/// <summary>
		/// A null bound on either side counts as open-ended. The Cjenik matches when either end of
		/// the requested range falls within its own range, as judged by Between.
		/// </summary>
		private bool CjenikInDateRange(CjenikRow cRow, DateTime? dateFrom, DateTime? dateTo)
		{
			DateTime? from = dateFrom ?? DateTime.MinValue;
			DateTime? to = dateTo ?? DateTime.MaxValue;

			DateTime? cFrom = (!cRow.IsNull(((CjenikDataTable) cRow.Table).DatumOdColumn) ? cRow.DatumOd : DateTime.MinValue);
			DateTime? cTo = (!cRow.IsDatumDoNull() ? cRow.DatumDo : DateTime.MaxValue);

			return from.Between(cFrom, cTo) || to.Between(cFrom, cTo);
		}

        /// <summary>
        /// Adds the BlokStart and BlokEnd columns on first use. The first pass walks all current
        /// rows in Vrijeme order, across every Termin, and marks a row as a start when it is first
        /// or its Blok or TerminID differs from the previous row; that previous row is then marked
        /// as an end. The second pass renumbers Blok from 1 within each Termin and advances after
        /// each end row. For example, Bloks 1,1,3,3 in one Termin become 1,1,2,2.
        /// </summary>
        public void RefreshItemBlokStatus()
        {
            if (!StavkaPlana.Columns.Contains("BlokStart"))
                StavkaPlana.Columns.Add("BlokStart", typeof(bool));

            if (!StavkaPlana.Columns.Contains("BlokEnd"))
                StavkaPlana.Columns.Add("BlokEnd", typeof(bool));

            StavkaPlanaRow prevRow = null;

            foreach (StavkaPlanaRow streamRow in StavkaPlana.Select("", "Vrijeme", DataViewRowState.CurrentRows))
            {
                // Both flags are reset on every row first, so stale values from an earlier call do
                // not survive.
                streamRow["BlokStart"] = false;
                streamRow["BlokEnd"] = false;
                if (prevRow == null)
                    streamRow["BlokStart"] = true;
                else if (streamRow.Blok != prevRow.Blok || (
                                                               streamRow.PodstavkaRow.TerminID != prevRow.PodstavkaRow.TerminID
                                                               ))
                {
                    streamRow["BlokStart"] = true;
                    prevRow["BlokEnd"] = true;
                }

                prevRow = streamRow;
            }

            // The last row in time order always closes its run.
            if (prevRow != null)
                prevRow["BlokEnd"] = true;

            prevRow = null;
            byte newBlok = 1;
            foreach (StavkaPlanaRow streamRow in StavkaPlana.Select("", "Vrijeme", DataViewRowState.CurrentRows))
            {
                // A Termin change restarts numbering at 1, even though the previous row's BlokEnd
                // has already advanced newBlok.
                if (prevRow != null && streamRow.PodstavkaRow.TerminID != prevRow.PodstavkaRow.TerminID)
                {
                    newBlok = 1;
                }
                
                streamRow.Blok = newBlok;
                if ((bool)streamRow["BlokEnd"])
                    newBlok++;
                prevRow = streamRow;
            }
        }
    }
}
