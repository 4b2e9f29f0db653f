/*
 * Per-user settings: reads and writes go through a DbAttributes instance pointed at
 * user_PARAMETERS, with UserKey, UserValue and UserID as its column names and this user's ID
 * passed with every call.
 */
using System.Data.SqlClient;

namespace BelveTro.Common
{
    public class UserConfig : ConfigBase
    {
        private SqlConnection _connection;
        private DbAttributes _metaAttributes;
        private int _userID;

        public UserConfig(SqlConnection Connection, int UserID)
        {
            _connection = Connection;
            _userID = UserID;

            _metaAttributes = new DbAttributes();
            _metaAttributes.Connection = Connection;
            _metaAttributes.AttributeTable = "user_PARAMETERS";
            _metaAttributes.AttributeNameColumn = "UserKey";
            _metaAttributes.ValueColumn = "UserValue";
            _metaAttributes.ObjectIDColumn = "UserID";

        }

        protected override string ReadValue(string Key)
        {
            return _metaAttributes.ReadValue(_userID, Key);
        }

        protected override void WriteValue(string Key, string Value)
        {
            _metaAttributes.WriteValue(_userID, Key, Value);
        }
    }
}
