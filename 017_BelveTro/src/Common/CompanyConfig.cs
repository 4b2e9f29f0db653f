/*
 * Keeps a company's settings as key/value rows in master_COMPANY_PARAMETERS, delegating storage to
 * DbAttributes. The ReadValue and WriteValue overrides pass each key along with the company ID
 * fixed at construction.
 */
namespace BelveTro.Common
{
  /// <summary>
  /// Konfiguracioni parametri firme
  /// </summary>
  public class CompanyConfig : ConfigBase
  {
    #region Ctor

    public CompanyConfig(System.Data.SqlClient.SqlConnection Connection, int CompanyID)
    {
      _connection = Connection;
      _companyID = CompanyID;

      // Maps DbAttributes onto the table: CompanyKey holds the key, CompanyValue the value, and
      // CompanyID selects the company's rows.
      _metaAttributes = new DbAttributes();
      _metaAttributes.Connection = Connection;
      _metaAttributes.AttributeTable = "master_COMPANY_PARAMETERS";
      _metaAttributes.AttributeNameColumn = "CompanyKey";
      _metaAttributes.ValueColumn = "CompanyValue";
      _metaAttributes.ObjectIDColumn = "CompanyID";
    }

    #endregion

    #region Overriden members

    protected override string ReadValue(string Key)
    {
      // Reads only this company's rows, because _companyID never changes after construction.
      return _metaAttributes.ReadValue(_companyID, Key);
    }
    protected override void WriteValue(string Key, string Value)
    {
      _metaAttributes.WriteValue(_companyID, Key, Value);
    }

    #endregion

    #region Private members

    private System.Data.SqlClient.SqlConnection _connection;
    private DbAttributes _metaAttributes;
    private int _companyID;
    #endregion
  }
}
