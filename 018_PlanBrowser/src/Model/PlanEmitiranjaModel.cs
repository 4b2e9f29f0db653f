using System.Collections.Generic;
using System.Linq;

namespace PlanEmitiranja.Model
{
    /// <summary>
    /// Broadcast plan of one day with all the browser needs: slots of the active price list, plan
    /// items, sub-items, slot contract items, spots, contracts and partners.
    /// </summary>
    public class PlanEmitiranjaModel
    {
        /// <summary>The loaded plan; null when the day has no plan.</summary>
        public PlanEmitiranjaDto Plan;

        public readonly List<TerminDto> Termini = new List<TerminDto>();
        /// <summary>Plan items ordered by time.</summary>
        public readonly List<StavkaPlanaDto> StavkePlana = new List<StavkaPlanaDto>();
        public readonly Dictionary<int, PodstavkaDto> Podstavke = new Dictionary<int, PodstavkaDto>();
        public readonly Dictionary<int, StavkaTerminskogDto> StavkeTerminskog = new Dictionary<int, StavkaTerminskogDto>();
        public readonly Dictionary<int, SpotDto> Spotovi = new Dictionary<int, SpotDto>();
        public readonly Dictionary<int, TerminskiUgovorDto> TerminskiUgovori = new Dictionary<int, TerminskiUgovorDto>();
        public readonly Dictionary<int, PartnerDto> Partneri = new Dictionary<int, PartnerDto>();
        /// <summary>Active price lists: CjenikID -> CompanyID.</summary>
        public readonly Dictionary<int, int> AktivniCjenici = new Dictionary<int, int>();
        /// <summary>Price classes per price list: CjenikID -> CijenovniRazredID.</summary>
        public readonly List<KeyValuePair<int, int>> CjenikRazredi = new List<KeyValuePair<int, int>>();

        public bool HasPlan
        {
            get { return Plan != null; }
        }

        /// <summary>Slots of the price classes of the company's active price list, ordered by start.</summary>
        public List<TerminDto> GetTerminiForActiveCjenik(int companyId)
        {
            HashSet<int> razredi = new HashSet<int>(CjenikRazredi
                .Where(cr => AktivniCjenici.ContainsKey(cr.Key) && AktivniCjenici[cr.Key] == companyId)
                .Select(cr => cr.Value));
            return Termini.Where(t => razredi.Contains(t.CijenovniRazredID)).OrderBy(t => t.VrijemeOd.TimeOfDay).ToList();
        }

        /// <summary>Plan items of a slot, by block then by time.</summary>
        public List<StavkaPlanaDto> GetStavkePlanaForTermin(int terminId)
        {
            return StavkePlana.Where(s => TerminOf(s) == terminId).OrderBy(s => s.Blok).ThenBy(s => s.Vrijeme).ToList();
        }

        public int GetReklamaUBloku(int terminId, byte blok)
        {
            return GetStavkePlanaForTermin(terminId).Count(s => s.Blok == blok);
        }

        public int GetOdradjenihSpotovaZaTermin(int terminId)
        {
            return GetStavkePlanaForTermin(terminId).Count(s => s.Emitirana);
        }

        public int GetIsplaniranihBlokovaZaTermin(int terminId)
        {
            return GetStavkePlanaForTermin(terminId).Select(s => s.Blok).Distinct().Count();
        }

        /// <summary>Total length of the slot's spots in ms.</summary>
        public int GetTrajanjeStavkiZaTermin(int terminId)
        {
            return GetStavkePlanaForTermin(terminId).Sum(s => s.SpotDuration);
        }

        public StavkaPlanaDto GetStavkaPlanaById(int stavkaPlanaId)
        {
            return StavkePlana.FirstOrDefault(s => s.StavkaPlanaID == stavkaPlanaId);
        }

        public PodstavkaDto GetPodstavkaById(int podStavkaId)
        {
            PodstavkaDto podstavka;
            return Podstavke.TryGetValue(podStavkaId, out podstavka) ? podstavka : null;
        }

        public StavkaTerminskogDto GetStavkaTerminskogById(int stavkaTerminskogId)
        {
            StavkaTerminskogDto stavka;
            return StavkeTerminskog.TryGetValue(stavkaTerminskogId, out stavka) ? stavka : null;
        }

        private int TerminOf(StavkaPlanaDto stavka)
        {
            PodstavkaDto podstavka = GetPodstavkaById(stavka.PodStavkaID);
            return podstavka != null ? podstavka.TerminID : -1;
        }
    }
}
