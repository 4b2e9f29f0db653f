using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using NLog;
using PlanBrowser;

namespace PlanEmitiranja.Model
{
    /// <summary>
    /// Loads the day's broadcast plan of the active company (Program.CompanyID) through
    /// IDatabaseProxyService. Query parameters go in name/value pairs.
    /// </summary>
    public class PlanEmitiranjaLoader
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>PozicioniranjeTip bits for special positioning.</summary>
        private const int PozPrvi = 1, PozZadnji = 2, PozJedini = 4, PozFiksno = 8;

        private readonly IDatabaseProxyService _db;

        public PlanEmitiranjaLoader(IDatabaseProxyService db)
        {
            _db = db;
        }

        /// <summary>Model without a plan (HasPlan false) when the day has no plan.</summary>
        public PlanEmitiranjaModel LoadPlanForDate(DateTime datum)
        {
            // Dropping the time part lets @Datum match Datum exactly. It also makes the
            // comm_EMITIRANO window run from midnight to the next midnight.
            datum = datum.Date;
            int companyId = Program.CompanyID;
            PlanEmitiranjaModel model = new PlanEmitiranjaModel();

            DataTable plan = _db.ExecuteQuery("SELECT PlanEmitiranjaID, Datum, CompanyID, PosljednjaIzmjena FROM dbo.comm_PLAN_EMITIRANJA WHERE Datum=@Datum AND CompanyID=@CompanyID",
                "@Datum", datum, "@CompanyID", companyId);
            if (plan.Rows.Count == 0)
            {
                Log.Info("Nema plana emitiranja za {0:yyyy-MM-dd}, CompanyID={1}", datum, companyId);
                return model;
            }

            // Only the first matching plan row is used.
            DataRow p = plan.Rows[0];
            model.Plan = new PlanEmitiranjaDto
            {
                PlanEmitiranjaID = Int(p["PlanEmitiranjaID"]),
                Datum = Convert.ToDateTime(p["Datum"]),
                CompanyID = Int(p["CompanyID"]),
                PosljednjaIzmjena = p["PosljednjaIzmjena"] is DBNull ? (DateTime?)null : Convert.ToDateTime(p["PosljednjaIzmjena"])
            };
            int planId = model.Plan.PlanEmitiranjaID;

            // Price lists of every company are read. An Aktivan of DBNull counts as inactive, and
            // a repeated CjenikID overwrites the earlier one.
            foreach (DataRow r in _db.ExecuteQuery("SELECT CjenikID, CompanyID, Aktivan FROM dbo.comm_CJENIK").Rows)
            {
                if (Bool(r["Aktivan"]))
                    model.AktivniCjenici[Int(r["CjenikID"])] = Int(r["CompanyID"]);
            }

            foreach (DataRow r in _db.ExecuteQuery("SELECT CjenikID, CijenovniRazredID FROM dbo.comm_CJENIK_RAZREDI").Rows)
            {
                // A list is used so one CjenikID can map to several classes; duplicates are kept.
                model.CjenikRazredi.Add(new KeyValuePair<int, int>(Int(r["CjenikID"]), Int(r["CijenovniRazredID"])));
            }

            Dictionary<int, TerminDto> termini = new Dictionary<int, TerminDto>();
            foreach (DataRow r in _db.ExecuteQuery("SELECT TerminID, CijenovniRazredID, Naziv, VrijemeOd, VrijemeDo FROM dbo.comm_TERMINI").Rows)
            {
                TerminDto t = new TerminDto
                {
                    TerminID = Int(r["TerminID"]),
                    CijenovniRazredID = Int(r["CijenovniRazredID"]),
                    Naziv = Str(r["Naziv"]),
                    VrijemeOd = Convert.ToDateTime(r["VrijemeOd"]),
                    VrijemeDo = Convert.ToDateTime(r["VrijemeDo"])
                };
                model.Termini.Add(t);
                // The dictionary serves the lookup below. With a repeated TerminID the last row
                // wins there, while the list keeps both rows.
                termini[t.TerminID] = t;
            }

            foreach (DataRow r in _db.ExecuteQuery("EXEC dbo.comm_GetPodstavkeForPlan @PlanEmitiranjaID=@PlanEmitiranjaID", "@PlanEmitiranjaID", planId).Rows)
            {
                PodstavkaDto pod = new PodstavkaDto
                {
                    PodStavkaID = Int(r["PodStavkaID"]),
                    StavkaTerminskogID = Int(r["StavkaTerminskogID"]),
                    TerminID = Int(r["TerminID"])
                };
                DateTime dan = Convert.ToDateTime(r["Datum"]).Date;
                TerminDto termin;
                // An unknown TerminID leaves TerminStartTime and TerminEndTime at their defaults.
                if (termini.TryGetValue(pod.TerminID, out termin))
                {
                    // Only the time of day from the slot is added to the podstavka's own date; for
                    // example, that date plus 07:15 gives 07:15 on that date.
                    pod.TerminStartTime = dan + termin.VrijemeOd.TimeOfDay;
                    pod.TerminEndTime = dan + termin.VrijemeDo.TimeOfDay;
                }
                // PozicioniranjeTip counts only when PosebnoPozicioniranje is true, and a null
                // type counts as 0. For example, 3 sets Prvi and Zadnji.
                int tip = Bool(r["PosebnoPozicioniranje"]) ? IntOrNull(r["PozicioniranjeTip"]) ?? 0 : 0;
                pod.Prvi = (tip & PozPrvi) != 0;
                pod.Zadnji = (tip & PozZadnji) != 0;
                pod.Jedini = (tip & PozJedini) != 0;
                pod.Fiksirani = (tip & PozFiksno) != 0;
                model.Podstavke[pod.PodStavkaID] = pod;
            }

            foreach (DataRow r in _db.ExecuteQuery("EXEC dbo.comm_GetStavkeByDatumPlana @Datum=@Datum, @CompanyID=@CompanyID", "@Datum", datum, "@CompanyID", companyId).Rows)
            {
                StavkaTerminskogDto st = new StavkaTerminskogDto
                {
                    StavkaTerminskogID = Int(r["StavkaTerminskogID"]),
                    TerminskiUgovorID = Int(r["TerminskiUgovorID"]),
                    SpotID = Int(r["SpotID"])
                };
                model.StavkeTerminskog[st.StavkaTerminskogID] = st;
            }

            foreach (DataRow r in _db.ExecuteQuery("EXEC dbo.comm_GetTerminskiByDatumPlana @Datum=@Datum, @CompanyID=@CompanyID", "@Datum", datum, "@CompanyID", companyId).Rows)
            {
                TerminskiUgovorDto u = new TerminskiUgovorDto
                {
                    TerminskiUgovorID = Int(r["TerminskiUgovorID"]),
                    KlijentID = IntOrNull(r["KlijentID"]),
                    AgencijaID = IntOrNull(r["AgencijaID"])
                };
                model.TerminskiUgovori[u.TerminskiUgovorID] = u;
            }

            // Only spots referenced by a podstavka dated on this day are loaded. A null
            // SpotDuration becomes 0, while EOM stays null.
            foreach (DataRow r in _db.ExecuteQuery("SELECT SpotID, SpotTitle, SpotDuration, PathName, EOM FROM dbo.comm_SPOTOVI WHERE SpotID IN (SELECT st.SpotID FROM dbo.comm_STAVKA_TERMINSKOG st JOIN dbo.comm_PODSTAVKE pod ON st.StavkaTerminskogID = pod.StavkaTerminskogID WHERE pod.Datum=@Datum)",
                "@Datum", datum).Rows)
            {
                SpotDto s = new SpotDto
                {
                    SpotID = Int(r["SpotID"]),
                    SpotTitle = Str(r["SpotTitle"]),
                    SpotDuration = IntOrNull(r["SpotDuration"]) ?? 0,
                    PathName = Str(r["PathName"]),
                    EOM = IntOrNull(r["EOM"])
                };
                model.Spotovi[s.SpotID] = s;
            }

            foreach (DataRow r in _db.ExecuteQuery("SELECT PartnerID, Naziv FROM dbo.comm_PARTNERI").Rows)
            {
                PartnerDto partner = new PartnerDto { PartnerID = Int(r["PartnerID"]), Naziv = Str(r["Naziv"]) };
                model.Partneri[partner.PartnerID] = partner;
            }

            HashSet<int> emitirano = new HashSet<int>();
            // The window is half-open: it includes broadcasts at the starting midnight and
            // excludes those at the next midnight.
            foreach (DataRow r in _db.ExecuteQuery("SELECT StavkaPlanaID, VrijemeEmitiranja FROM dbo.comm_EMITIRANO WHERE VrijemeEmitiranja >= @Od AND VrijemeEmitiranja < @Do",
                "@Od", datum, "@Do", datum.AddDays(1)).Rows)
            {
                emitirano.Add(Int(r["StavkaPlanaID"]));
            }

            foreach (DataRow r in _db.ExecuteQuery("EXEC dbo.comm_GetStavkaByPlanEmitiranjaID @PlanEmitiranjaID=@PlanEmitiranjaID", "@PlanEmitiranjaID", planId).Rows)
            {
                StavkaPlanaDto sp = new StavkaPlanaDto
                {
                    StavkaPlanaID = Int(r["StavkaPlanaID"]),
                    Vrijeme = Convert.ToDateTime(r["Vrijeme"]),
                    PodStavkaID = Int(r["PodStavkaID"]),
                    Blok = Convert.ToByte(r["Blok"], CultureInfo.InvariantCulture)
                };
                sp.Emitirana = emitirano.Contains(sp.StavkaPlanaID);
                // The chain goes podstavka, then stavka terminskog, then spot, which is why those
                // collections are loaded first. A missing link leaves SpotDuration at its default.
                PodstavkaDto pod = model.GetPodstavkaById(sp.PodStavkaID);
                StavkaTerminskogDto st = pod != null ? model.GetStavkaTerminskogById(pod.StavkaTerminskogID) : null;
                SpotDto spot;
                if (st != null && model.Spotovi.TryGetValue(st.SpotID, out spot))
                    sp.SpotDuration = spot.SpotDuration;
                model.StavkePlana.Add(sp);
            }
            // List.Sort is not stable, so items with the same Vrijeme may change their relative
            // order.
            model.StavkePlana.Sort((a, b) => a.Vrijeme.CompareTo(b.Vrijeme));

            Log.Info("Učitan plan {0} za {1:yyyy-MM-dd}: termina={2}, stavki={3}, spotova={4}",
                planId, datum, model.Termini.Count, model.StavkePlana.Count, model.Spotovi.Count);
            return model;
        }

        private static int Int(object value)
        {
            // DBNull throws InvalidCastException, so nullable columns go through IntOrNull. A
            // string value is parsed with the invariant culture.
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        private static int? IntOrNull(object value)
        {
            return value == null || value is DBNull ? (int?)null : Int(value);
        }

        private static bool Bool(object value)
        {
            // Both null and DBNull read as false. A nonzero number reads as true, and
            // "True"/"False" strings are parsed.
            return value != null && !(value is DBNull) && Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }

        private static string Str(object value)
        {
            // Both null and DBNull give null, never an empty string.
            return value == null || value is DBNull ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
