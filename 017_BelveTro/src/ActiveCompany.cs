/*
 * Static facade over Common.Company.ActiveCompany. Name returns an empty string while no company
 * is active, but CompanyID throws in that case. Setting CompanyID loads the company through
 * Company.GetFromID and makes it active. Parameters opens that company's configuration on the
 * shared Context.Connection.
 */
using System;
using System.Data.SqlClient;
using BelveTro.Common;

namespace BelveTro
{
    /// <summary>
    /// (Static) Klasa koja drzi podatke o aktivnoj firmi (radio stanici)
    /// </summary>
    public class ActiveCompany
    {
        /// <summary>
        /// Naziv aktivne firme
        /// </summary>
        public static string Name
        {
            get 
            {
                if (Common.Company.ActiveCompany == null)
                    return "";
                else
                    return Company.ActiveCompany.Name; 
            }
            set
            {
                // Always throws, so the active company's name changes only by setting CompanyID.
                throw new NotSupportedException("postavljanje imena firme na ovaj nacin nije podrzano");
            }
        }

        /// <summary>
        /// ID aktivne firme
        /// </summary>
        public static int CompanyID
        {
            get 
            {
                if (Common.Company.ActiveCompany == null)
                    throw new Exception("nije postavljena aktivna firma (radio stanica)");
                return Company.ActiveCompany.CompanyID; 
            }
            set 
            { 
                // GetFromID throws for an unknown ID before the assignment happens, so the
                // previously active company stays in place.
                Company.ActiveCompany = Company.GetFromID(value);
            }
        }



        /// <summary>
        /// Parametri aktivne firme
        /// </summary>
        public static IConfig Parameters
        {
            get
            {
                // Each read builds a new CompanyConfig bound to the current company's ID, so an
                // instance fetched earlier keeps its old ID after the active company changes.
                return new CompanyConfig(Context.Connection, Common.Company.ActiveCompany.CompanyID);
            }
        }

        
    }
}
