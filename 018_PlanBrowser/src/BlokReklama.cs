/*
 * Defines an in-memory DataSet with one table of sixteen typed columns for ad spots and jingles:
 * names, parties, scheduled time and its window, duration, EOM, file, text, categories and four
 * flags. To add a row, call NewEmitiranjeRow, fill the typed properties, then call
 * AddEmitiranjeRow. Unlike the typed tables above, this one has no primary key, so duplicate
 * EmitiranjeID values are accepted.
 */
using System;
using System.Data;

namespace PlanBrowser
{
    /// <summary>
    /// Typed DataSet of an ad block playlist: table Emitiranje, one row per spot or jingle. Its
    /// XML (AdBlockIPC, ad_block.xml) is read by BelveTro.
    /// </summary>
    public class BlokReklama : DataSet
    {
        /// <summary>
        /// Kept in a field as well as in Tables, so Emitiranje returns it without a lookup by name;
        /// being readonly, it is never replaced.
        /// </summary>
        private readonly EmitiranjeDataTable _emitiranje;

        public BlokReklama()
        {
            DataSetName = "BlokReklama";
            // WriteXml writes this namespace into the document, so readers must use the same
            // namespace to match its elements.
            Namespace = "http://tempuri.org/BlokReklama.xsd";
            _emitiranje = new EmitiranjeDataTable();
            Tables.Add(_emitiranje);
        }

        public EmitiranjeDataTable Emitiranje
        {
            get { return _emitiranje; }
        }

        public class EmitiranjeDataTable : DataTable
        {
            /// <summary>
            /// The name passed to the base constructor is also the element name of each row in the
            /// DataSet's XML.
            /// </summary>
            public EmitiranjeDataTable() : base("Emitiranje")
            {
                Columns.Add("EmitiranjeID", typeof(int));
                Columns.Add("NazivReklame", typeof(string));
                Columns.Add("Narucitelj", typeof(string));
                Columns.Add("Agencija", typeof(string));
                Columns.Add("Vrijeme", typeof(DateTime));
                Columns.Add("Trajanje", typeof(int));
                Columns.Add("EOM", typeof(int));
                Columns.Add("FileName", typeof(string));
                Columns.Add("TekstCitanca", typeof(string));
                Columns.Add("VrijemeMin", typeof(DateTime));
                Columns.Add("VrijemeMax", typeof(DateTime));
                Columns.Add("Kategorije", typeof(string));
                Columns.Add("Prvi", typeof(bool));
                Columns.Add("Zadnji", typeof(bool));
                Columns.Add("Jedini", typeof(bool));
                Columns.Add("Fiksni", typeof(bool));
            }

            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>
            /// NewRow goes through NewRowFromBuilder, so the cast holds. The row stays detached
            /// until AddEmitiranjeRow, and its columns start as DBNull.
            /// </summary>
            public EmitiranjeRow NewEmitiranjeRow()
            {
                return (EmitiranjeRow)NewRow();
            }

            public void AddEmitiranjeRow(EmitiranjeRow row)
            {
                // Rows.Add throws if the row already belongs to this table or to another one.
                Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new EmitiranjeRow(builder);
            }

            /// <summary>
            /// Reports the same row class that NewRowFromBuilder creates.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(EmitiranjeRow);
            }
        }

        public class EmitiranjeRow : DataRow
        {
            internal EmitiranjeRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// The getters cast directly, so reading a column still at DBNull, such as Vrijeme on a
            /// fresh row, throws InvalidCastException; set each column before reading it, or check
            /// IsNull.
            /// </summary>
            public int EmitiranjeID { get { return (int)this["EmitiranjeID"]; } set { this["EmitiranjeID"] = value; } }
            public string NazivReklame { get { return (string)this["NazivReklame"]; } set { this["NazivReklame"] = value; } }
            public string Narucitelj { get { return (string)this["Narucitelj"]; } set { this["Narucitelj"] = value; } }
            public string Agencija { get { return (string)this["Agencija"]; } set { this["Agencija"] = value; } }
            public DateTime Vrijeme { get { return (DateTime)this["Vrijeme"]; } set { this["Vrijeme"] = value; } }
            public int Trajanje { get { return (int)this["Trajanje"]; } set { this["Trajanje"] = value; } }
            public int EOM { get { return (int)this["EOM"]; } set { this["EOM"] = value; } }
            public string FileName { get { return (string)this["FileName"]; } set { this["FileName"] = value; } }
            public string TekstCitanca { get { return (string)this["TekstCitanca"]; } set { this["TekstCitanca"] = value; } }
            public DateTime VrijemeMin { get { return (DateTime)this["VrijemeMin"]; } set { this["VrijemeMin"] = value; } }
            public DateTime VrijemeMax { get { return (DateTime)this["VrijemeMax"]; } set { this["VrijemeMax"] = value; } }
            public string Kategorije { get { return (string)this["Kategorije"]; } set { this["Kategorije"] = value; } }
            /// <summary>
            /// The four flags have no default value either, so each one reads as DBNull until it is
            /// assigned.
            /// </summary>
            public bool Prvi { get { return (bool)this["Prvi"]; } set { this["Prvi"] = value; } }
            public bool Zadnji { get { return (bool)this["Zadnji"]; } set { this["Zadnji"] = value; } }
            public bool Jedini { get { return (bool)this["Jedini"]; } set { this["Jedini"] = value; } }
            public bool Fiksni { get { return (bool)this["Fiksni"]; } set { this["Fiksni"] = value; } }
        }
    }
}
