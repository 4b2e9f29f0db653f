using System;

namespace PlanEmitiranja.Model
{
    /// <summary>Broadcast plan of one day (comm_PLAN_EMITIRANJA).</summary>
    public class PlanEmitiranjaDto
    {
        public int PlanEmitiranjaID;
        public DateTime Datum;
        public int CompanyID;
        public DateTime? PosljednjaIzmjena;
    }

    /// <summary>Time slot (comm_TERMINI); times are times of day on the base date.</summary>
    public class TerminDto
    {
        public int TerminID;
        public int CijenovniRazredID;
        public string Naziv;
        public DateTime VrijemeOd;
        public DateTime VrijemeDo;

        /// <summary>Whether the time of day of the given time lies inside the slot (from inclusive, to exclusive).</summary>
        public bool IsTimeInside(DateTime time)
        {
            return time.TimeOfDay >= VrijemeOd.TimeOfDay && time.TimeOfDay < VrijemeDo.TimeOfDay;
        }
    }

    /// <summary>Plan item: one airing of a spot in a block (comm_GetStavkaByPlanEmitiranjaID).</summary>
    public class StavkaPlanaDto
    {
        public int StavkaPlanaID;
        public DateTime Vrijeme;
        public int PodStavkaID;
        public byte Blok;
        /// <summary>Length of the spot in ms.</summary>
        public int SpotDuration;
        public bool Emitirana;

        public DateTime EndTime
        {
            get { return Vrijeme.AddMilliseconds(SpotDuration); }
        }
    }

    /// <summary>Sub-item of a slot contract for the day and slot (comm_GetPodstavkeForPlan).</summary>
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

    /// <summary>Item of a slot contract (comm_GetStavkeByDatumPlana).</summary>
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
        /// <summary>Length in ms.</summary>
        public int SpotDuration;
        public string PathName;
        public int? EOM;
    }

    /// <summary>Slot contract (comm_GetTerminskiByDatumPlana).</summary>
    public class TerminskiUgovorDto
    {
        public int TerminskiUgovorID;
        public int? KlijentID;
        public int? AgencijaID;
    }

    /// <summary>Partner: client or agency (comm_PARTNERI).</summary>
    public class PartnerDto
    {
        public int PartnerID;
        public string Naziv;
    }
}
