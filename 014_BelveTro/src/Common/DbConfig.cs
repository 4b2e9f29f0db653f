/*
 * Reads and writes named settings through stored procedures on a shared SQL Server connection,
 * opening the connection when it finds it closed. A read that throws is logged and retried once on
 * the same command. A missing or null setting comes back as an empty string rather than null.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using NLog;
using System.Windows.Forms;

namespace BelveTro.Common
{
    public class DbConfig : ConfigBase
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private SqlConnection _connection;

        public DbConfig(SqlConnection Connection)
        {
            _connection = Connection;
        }

        protected override string ReadValue(string Key)
        {
            // The command is created before the try so that the retry below can reuse it with its
            // procedure name already set.
            var command = _connection.CreateCommand();
            string strReturn = "";
            bool errorPrimaryConnection = false;

            try
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "[dbo].[system_GetParam]";
                command.Parameters.AddWithValue("@ParamKey", Key);


                if (_connection.State != System.Data.ConnectionState.Open)
                {
                    _connection.Open();
                }

                object value = command.ExecuteScalar();

                // ExecuteScalar gives null when no row comes back, and a DBNull value prints as
                // empty text, so both become "". ConfigBase then reads "" as false for bool and
                // passes it through unchanged for string.
                strReturn = value == null ? "" : value.ToString();

            }
            catch (Exception e)
            {
                errorPrimaryConnection = true;
                Logger.Info($"ReadValue(string Key) - 1. pucanje.\n{e.ToString()}");
            }
            finally
            {
                // Reopening here leaves the connection open for the retry and for later calls,
                // including WriteValue, which does not open it itself.
                if (_connection.State != System.Data.ConnectionState.Open)
                {
                    _connection.Open();
                }
            }

            // The retry runs only after an exception; a successful read of an empty value is not
            // repeated.
            if (strReturn == "" && errorPrimaryConnection)
            {
                // Parameters are cleared and added again so that the retry sends exactly one
                // @ParamKey.
                command.Parameters.Clear();
                try
                {
                    command.Parameters.AddWithValue("@ParamKey", Key);
                    object value = command.ExecuteScalar();

                    strReturn = value == null ? "" : value.ToString();
                }
                catch (Exception ex)
                {
                    Logger.Info($"ReadValue(string Key) - 2. pucanje.\n{ex.ToString()}");
                }
                finally
                {
                    if (_connection.State != System.Data.ConnectionState.Open)
                    {
                        _connection.Open();
                    }
                    command.Dispose();
                }
            }
            return strReturn;
        }

        protected override void WriteValue(string Key, string Value)
        {
            SqlCommand command = new SqlCommand();

            command.Connection = this._connection;
            command.CommandType = CommandType.StoredProcedure;

            command.CommandText = "[system_SetParam]";
            command.Parameters.Add("@ParamKey", SqlDbType.NVarChar, 255).Value = Key;
            command.Parameters.Add("@ParamValue", SqlDbType.NVarChar, 255).Value = Value;

            command.ExecuteNonQuery();
        }
    }
}
