using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using System;

namespace BelveTro.Reports
{
    /// <summary>
    /// Interface koji moraju implementirati izvjestaji
    /// </summary>
    public interface IReport
    {
        /// <summary>
        /// Naslov izvjestaja
        /// </summary>
        string Naslov { get; }
        /// <summary>
        /// Bilo kakva napomena
        /// </summary>
        string Napomena { get;set; }

        /// <summary>
        /// Izvjestaj mora implementirati filtere
        /// </summary>
        /// <returns></returns>
        List<UserControl> InitializeFilters(string Params);

        /// <summary>
        /// Osvjezi podatke
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        object RefreshReport(string parameters);
    }

    /// <summary>
    /// Filter izvjestaja koji daje parametre i trazi refresh
    /// </summary>
    public interface IReportFilter
    {
        /// <summary>
        /// Parametri koji se prosljeduju u query izvjestaja
        /// </summary>
        string GetParams { get;}

        /// <summary>
        /// Filter je promjenio svoju vrijednost pa je potrebno zatraziti refresh
        /// </summary>
        event EventHandler ValueChanged;

    }
}
