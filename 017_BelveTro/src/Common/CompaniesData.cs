/*
 * Defines a DataSet with one table, Companies, keyed by CompanyID. Its typed rows expose the id
 * and the name, and a read of either property throws when the cell is DBNull.
 */
using System;
using System.Data;

namespace BelveTro.Common
{
  /// <summary>
  /// Firme kako ih vraća [master_GetCompany].
  /// </summary>
  public partial class CompaniesData : DataSet
  {
    public CompaniesData()
    {
      DataSetName = "CompaniesData";
      Tables.Add(new CompaniesDataTable());
    }

    public CompaniesDataTable Companies { get { return (CompaniesDataTable)Tables["Companies"]; } }

    public partial class CompaniesDataTable : TypedTableBase<CompaniesRow>
    {
      public CompaniesDataTable()
      {
        TableName = "Companies";
        Columns.Add("CompanyID", typeof(int));
        Columns.Add("CompanyName", typeof(string));
        // The key lets FindByCompanyID use Rows.Find, and adding a second row with the same
        // CompanyID throws a ConstraintException.
        PrimaryKey = new DataColumn[] { Columns["CompanyID"] };
      }

      public int Count { get { return Rows.Count; } }
      public CompaniesRow this[int index] { get { return (CompaniesRow)Rows[index]; } }
      /// <summary>
      /// Returns null when no row has that key, for example FindByCompanyID(7) on an empty table.
      /// </summary>
      public CompaniesRow FindByCompanyID(int CompanyID) { return (CompaniesRow)Rows.Find(new object[] { CompanyID }); }
      protected override DataTable CreateInstance() { return new CompaniesDataTable(); }
      protected override Type GetRowType() { return typeof(CompaniesRow); }
      protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CompaniesRow(builder); }
    }

    public partial class CompaniesRow : DataRow
    {
      internal CompaniesRow(DataRowBuilder builder) : base(builder) { }

      public int CompanyID
      {
        // A DBNull cell throws StrongTypingException rather than failing the cast; check IsNull
        // first if a row's value may be missing.
        get { if (IsNull("CompanyID")) throw new StrongTypingException("CompanyID je DBNull.", null); return (int)this["CompanyID"]; }
        set { this["CompanyID"] = value; }
      }

      public string CompanyName
      {
        get { if (IsNull("CompanyName")) throw new StrongTypingException("CompanyName je DBNull.", null); return (string)this["CompanyName"]; }
        set { this["CompanyName"] = value; }
      }
    }
  }
}
