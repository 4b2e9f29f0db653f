using System.Data;
using System.Data.SqlClient;

namespace BelveTro.Common
{
    /// <summary>
    /// Atributi objekta u tablici AttributeTable: redak po objektu (ObjectIDColumn) i imenu atributa
    /// (AttributeNameColumn), vrijednost u ValueColumn. Imena tablice i stupaca zadaje pozivatelj,
    /// vrijednosti idu kao parametri.
    /// </summary>
    public class DbAttributes
    {
        public SqlConnection Connection;
        public string AttributeTable;
        public string AttributeNameColumn;
        public string ValueColumn;
        public string ObjectIDColumn;

        /// <summary>
        /// Vraća null kad atribut ne postoji.
        /// </summary>
        public string ReadValue(int ObjectID, string AttributeName)
        {
            using (SqlCommand command = Connection.CreateCommand())
            {
                command.CommandText = "SELECT [" + ValueColumn + "] FROM [" + AttributeTable + "] WHERE [" + ObjectIDColumn + "] = @ObjectID AND [" + AttributeNameColumn + "] = @AttributeName";
                command.Parameters.AddWithValue("@ObjectID", ObjectID);
                command.Parameters.AddWithValue("@AttributeName", AttributeName);
                if (Connection.State != ConnectionState.Open)
                    Connection.Open();
                object value = command.ExecuteScalar();
                return value == null || value is System.DBNull ? null : value.ToString();
            }
        }

        /// <summary>
        /// Mijenja postojeći atribut ili ga dodaje.
        /// </summary>
        public void WriteValue(int ObjectID, string AttributeName, string Value)
        {
            using (SqlCommand command = Connection.CreateCommand())
            {
                command.CommandText =
                    "UPDATE [" + AttributeTable + "] SET [" + ValueColumn + "] = @Value WHERE [" + ObjectIDColumn + "] = @ObjectID AND [" + AttributeNameColumn + "] = @AttributeName; " +
                    "IF @@ROWCOUNT = 0 INSERT INTO [" + AttributeTable + "] ([" + ObjectIDColumn + "], [" + AttributeNameColumn + "], [" + ValueColumn + "]) VALUES (@ObjectID, @AttributeName, @Value)";
                command.Parameters.AddWithValue("@ObjectID", ObjectID);
                command.Parameters.AddWithValue("@AttributeName", AttributeName);
                command.Parameters.AddWithValue("@Value", (object)Value ?? System.DBNull.Value);
                if (Connection.State != ConnectionState.Open)
                    Connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }
}
