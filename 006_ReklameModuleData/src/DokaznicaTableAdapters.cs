/*
 * Groups the Spot and Podstavka table adapters so both use the single SqlConnection supplied by
 * the caller.
 */
using ReklameModule.Data.DokaznicaReportTableAdapters;
using System.Data.SqlClient;

namespace ReklameModule.Data
{
    internal class DokaznicaTableAdapters
    {
        public SpotTableAdapter Spot;
        public PodstavkaTableAdapter Podstavka;

        public DokaznicaTableAdapters(SqlConnection _connection)
        {
            Spot = new SpotTableAdapter();
            Spot.Connection = _connection;
            // With ClearBeforeFill on, each Fill empties the target table first, so repeated fills
            // replace rows rather than appending them.
            Spot.ClearBeforeFill = true;

            Podstavka = new PodstavkaTableAdapter();
            Podstavka.Connection = _connection;
            Podstavka.ClearBeforeFill = true;
        }
    }
}
