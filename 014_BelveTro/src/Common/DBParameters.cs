using System.Data;

namespace BelveTro.Common
{
    /// <summary>
    /// Parametri baze: tablica Params s parovima ParamKey / ParamValue (puni je DataAdapters.Parameters).
    /// </summary>
    public class DBParameters : DataSet
    {
        public DBParameters()
        {
            DataSetName = "DBParameters";
            DataTable t = new DataTable("Params");
            t.Columns.Add("ParamKey", typeof(string));
            t.Columns.Add("ParamValue", typeof(string));
            t.PrimaryKey = new DataColumn[] { t.Columns["ParamKey"] };
            Tables.Add(t);
        }

        public DataTable Params
        {
            get { return Tables["Params"]; }
        }
    }
}
