using System;

namespace PlanEmitiranja.Model
{
    /// <summary>Plan emitiranja jednog dana (comm_PLAN_EMITIRANJA).</summary>
    public class PlanEmitiranjaDto
    {
        public int PlanEmitiranjaID;
        public DateTime Datum;
        public int CompanyID;
        public DateTime? PosljednjaIzmjena;
    }

    /// <summary>Termin (comm_TERMINI); vremena su doba dana na baznom datumu.</summary>
    public class TerminDto
    {
        public int TerminID;
        public int CijenovniRazredID;
        public string Naziv;
        public DateTime VrijemeOd;
        public DateTime VrijemeDo;

        /// <summary>Je li doba dana zadanog vremena unutar termina (od uključivo, do isključivo).</summary>
        public bool IsTimeInside(DateTime time)
        {
            return time.TimeOfDay >= VrijemeOd.TimeOfDay && time.TimeOfDay < VrijemeDo.TimeOfDay;
        }
    }

    /// <summary>Stavka plana: jedno emitiranje spota u bloku (comm_GetStavkaByPlanEmitiranjaID).</summary>
    public class StavkaPlanaDto
    {
        public int StavkaPlanaID;
        public DateTime Vrijeme;
        public int PodStavkaID;
        public byte Blok;
        /// <summary>Trajanje spota u ms.</summary>
        public int SpotDuration;
        public bool Emitirana;

        public DateTime EndTime
        {
            get { return Vrijeme.AddMilliseconds(SpotDuration); }
        }
    }

    /// <summary>Podstavka terminskog ugovora za dan i termin (comm_GetPodstavkeForPlan).</summary>
    public class PodstavkaDto
    {
        public int PodStavkaID;
        public int StavkaTerminskogID;
        public int TerminID;
        public DateTime TerminStartTime;
        public DateTime TerminEndTime;
        public bool Prvi;
        public bool Zadnji;
        public bool Jedini;
        public bool Fiksirani;
    }

    /// <summary>Stavka terminskog ugovora (comm_GetStavkeByDatumPlana).</summary>
    public class StavkaTerminskogDto
    {
        public int StavkaTerminskogID;
        public int TerminskiUgovorID;
        public int SpotID;
    }

    /// <summary>Spot (comm_SPOTOVI).</summary>
    public class SpotDto
    {
        public int SpotID;
        public string SpotTitle;
        /// <summary>Trajanje u ms.</summary>
        public int SpotDuration;
        public string PathName;
        public int? EOM;
    }

    /// <summary>Terminski ugovor (comm_GetTerminskiByDatumPlana).</summary>
    public class TerminskiUgovorDto
    {
        public int TerminskiUgovorID;
        public int? KlijentID;
        public int? AgencijaID;
    }

    /// <summary>Partner: naručitelj ili agencija (comm_PARTNERI).</summary>
    public class PartnerDto
    {
        public int PartnerID;
        public string Naziv;
    }
}
