/*
 * Stores settings in a system_parameters table over an OLE DB connection, using plain SQL instead
 * of stored procedures. Reads return null when the key is absent, and writes look the key up first
 * to choose between INSERT and UPDATE.
 */
using System;
using System.Data.OleDb;

namespace BelveTro.Common
{
    public class DbConfigJet : ConfigBase
    {

        private OleDbConnection _connection;

        public DbConfigJet(OleDbConnection Connection)
        {
            this._connection = Connection;
        }

        protected override string ReadValue(string Key)
        {
            OleDbCommand command = new OleDbCommand();

            command.Connection = this._connection;

            command.CommandText = "SELECT ParamValue FROM system_parameters WHERE ParamKey = ?";
            command.Parameters.AddWithValue("@ParamKey", Key);
            // The as cast yields null for no row, a DBNull value or a non-string column, which
            // ConfigBase treats as a missing setting.
            return command.ExecuteScalar() as String;
        }

        protected override void WriteValue(string Key, string Value)
        {
            OleDbCommand command = new OleDbCommand();
            command.Connection = this._connection;

            command.CommandText = "SELECT ParamValue FROM system_parameters WHERE ParamKey = ?";
            command.Parameters.AddWithValue("@ParamKey", Key);
            OleDbDataReader reader = command.ExecuteReader();

            if (reader.Read() == false)
            {
                // The reader is closed before the command is reused, since the connection cannot
                // run another command while a reader is still open on it.
                reader.Close();
                command.Parameters.Clear();
                command.CommandText = "INSERT INTO system_parameters (ParamKey, ParamValue) VALUES (?, ?)";
                command.Parameters.AddWithValue("@ParamKey", Key);
                command.Parameters.AddWithValue("@ParamValue", Value);
            }
            else
            {
                reader.Close();
                command.Parameters.Clear();
                command.CommandText = "UPDATE system_parameters SET ParamValue = ? WHERE ParamKey = ?";
                // OLE DB binds parameters by position, not by name, so the value is added before
                // the key to match the order of the ? markers in the UPDATE.
                command.Parameters.AddWithValue("@ParamValue", Value);
                command.Parameters.AddWithValue("@ParamKey", Key);
            }

            command.ExecuteNonQuery();
        }
    }
}
