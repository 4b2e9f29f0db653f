/*
 * Holds one company's ID and name, plus the single active company in a static field. GetFromID
 * fills a CompaniesData dataset from the master_GetCompany stored procedure on Context.Connection.
 * It then finds the row by primary key and copies its ID and name into a new read-only instance.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace BelveTro.Common
{
  /// <summary>
  /// Aktivna firma, samo jedna instanca
  /// </summary>
  public class Company
  {
    // Static
    public static Company ActiveCompany;
    #region Load

    /// <summary>
    /// Dohvata sve firme
    /// </summary>
    /// <param name="Companies">Dataset firma</param>
    public static void GetCompanies(CompaniesData Companies)
    {
      // Clearing first stops rows from an earlier fill from mixing with, or clashing by key with,
      // the new ones.
      Companies.Clear();
      SqlDataAdapter DataAdapter = new SqlDataAdapter(new SqlCommand
      {
        Connection = Context.Connection,
        CommandText = "[master_GetCompany]",
        CommandType = CommandType.StoredProcedure
      });
      DataAdapter.Fill(Companies.Companies);
    }
    public static IConfig CompanyConfig(int CompanyID)
    {
      return new CompanyConfig(Context.Connection, CompanyID);
    }
    /// <summary>
    /// Every call reloads all companies from the database, then looks up a single one.
    /// </summary>
    public static Company GetFromID(int CompanyID)
    {
      CompaniesData Companies = new CompaniesData();
      Company.GetCompanies(Companies);
      // For example, with no row whose CompanyID is 7, FindByCompanyID returns null and the next
      // line throws.
      CompaniesData.CompaniesRow CompanyRow = Companies.Companies.FindByCompanyID(CompanyID);
      if (CompanyRow == null)
        throw new Exception("nepostojeca firma sa IDom: " + CompanyID.ToString());
      return new Company(CompanyRow.CompanyID, CompanyRow.CompanyName);
    }
    private string _name;
    private int _companyID;
    public Company(int CompanyID, string CompanyName)
    {
      _companyID = CompanyID;
      _name = CompanyName;
    }
    #endregion

    #region Properties
    ///<summary>
    ///Naziv firme
    ///</summary>
    public string Name
    {
      get { return _name; }
    }
    ///<summary>
    ///ID firme
    ///</summary>
    ///<remarks>
    ///Primary key
    ///</remarks>
    public int CompanyID
    {
      get { return _companyID; }
    }
    #endregion
  }
}
