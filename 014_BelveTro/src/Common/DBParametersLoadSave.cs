/*
 * Loads key/value parameters from the database into a DBParameters data set and saves the changed
 * rows back one at a time inside a single transaction. Before each row is written, OnParamChanged
 * subscribers receive the key, the value and the transaction, and they may set Cancel, which rolls
 * back the whole save after all rows have been sent.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

namespace BelveTro.Common
{
	public class DBParametersLoadSave : SqlAccessBase
	{
		private DataAdapters _adapters;

		public delegate void ParamChanged(string ParamKey, string ParamValue, ref bool Cancel, SqlTransaction Tran);
		public event ParamChanged OnParamChanged;

		public DBParametersLoadSave(System.Data.SqlClient.SqlConnection Database) : base(Database)
		{
			_adapters = new DataAdapters();
            _adapters.Database = Database;
		}

		public void LoadParameters(DBParameters Parameters)
		{
			Parameters.Clear();
			_adapters.Parameters.Fill(Parameters.Params);
		}

		public void SaveParameters(DBParameters Parameters)
		{
			// Snapshot taken before anything is written, so the data set can be restored if the
			// save throws.
			DBParameters OnErrorCopy = (DBParameters)Parameters.Copy();


			SqlTransaction tran = _connection.BeginTransaction();
			try
			{
				_adapters.Transaction = tran;
				// GetChanges returns null when nothing changed, so an empty clone is used and the
				// loop writes nothing before the commit.
				System.Data.DataSet ds = Parameters.GetChanges() ?? Parameters.Clone();
				bool cancel = false;
				foreach (DataRow row in ds.Tables["Params"].Rows)
				{
					if (OnParamChanged != null)
					{
						OnParamChanged(row["ParamKey"].ToString(), row["ParamValue"].ToString(), ref cancel, tran);
					}
					_adapters.SetParameters.Parameters.Clear();
					_adapters.SetParameters.Parameters.AddWithValue("@ParamKey", row["ParamKey"].ToString());
					_adapters.SetParameters.Parameters.AddWithValue("@ParamValue", row["ParamValue"].ToString());
					_adapters.SetParameters.ExecuteNonQuery();
				}
				// The Cancel flag is shared across rows and never reset, so one handler setting it
				// rolls back every row; the data set in memory is left unchanged in that case.
				if(cancel)
				{
					tran.Rollback();
				}
				else
				{
					tran.Commit();
				}
			}
			catch (Exception)
			{
				// On any failure the transaction is rolled back and the data set is restored from
				// the snapshot before the exception is rethrown.
				tran.Rollback();
				
				Parameters.Clear();
				Parameters.Merge(OnErrorCopy);

				throw;
			}
		}
	}
}
