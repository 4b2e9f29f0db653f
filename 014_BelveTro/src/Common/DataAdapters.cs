/*
 * Designer-style component holding the SQL objects for the parameters table: a data adapter whose
 * select command runs the system_GetParameters stored procedure, and a command that runs
 * system_SetParam with @ParamKey and @ParamValue. InitializeComponent builds these with
 * design-time connections. The Database and Transaction setters then point every command at the
 * caller's connection and transaction, and DBParametersLoadSave sets both before it loads or
 * saves.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

namespace BelveTro.Common
{
	/// <summary>
	/// Summary description for DataAdapters.
	/// </summary>
	public class DataAdapters : System.ComponentModel.Component
	{
		/// <summary>
		/// Design-time connection that InitializeComponent gives to both commands; it is replaced
		/// when Database is set.
		/// </summary>
		private System.Data.SqlClient.SqlConnection sql;
		private System.Data.SqlClient.SqlCommand commandSetParams;
		private System.Data.SqlClient.SqlDataAdapter daParams;
		private System.Data.SqlClient.SqlCommand commandGetParameters;
		private System.Data.SqlClient.SqlConnection sqlConnection1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		public DataAdapters(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}
		
		public DataAdapters()
		{
			///
			/// This call is required by the Windows.Forms Component Designer.
			///
			InitializeComponent();

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.sql = new System.Data.SqlClient.SqlConnection();
			this.commandSetParams = new System.Data.SqlClient.SqlCommand();
			this.daParams = new System.Data.SqlClient.SqlDataAdapter();
			this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
			this.commandGetParameters = new System.Data.SqlClient.SqlCommand();
			// 
			// sql
			// 
			this.sql.ConnectionString = "workstation id=workstation1.example;packet size=4096;integrated security=SSPI;data source=dbserver.example;persist security info=False;initial catalog=FireNews";
			// 
			// commandSetParams
			// 
			this.commandSetParams.CommandText = "[system_SetParam]";
			this.commandSetParams.CommandType = System.Data.CommandType.StoredProcedure;
			this.commandSetParams.Connection = this.sql;
			this.commandSetParams.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
			this.commandSetParams.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ParamKey", System.Data.SqlDbType.NVarChar, 255));
			this.commandSetParams.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ParamValue", System.Data.SqlDbType.NVarChar, 255));
			// 
			// daParams
			// 
			this.daParams.SelectCommand = this.commandGetParameters;
            this.daParams.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																								new System.Data.Common.DataTableMapping("Table", "system_GetParameters", new System.Data.Common.DataColumnMapping[] {
																																																						 new System.Data.Common.DataColumnMapping("ParamKey", "ParamKey"),
																																																						 new System.Data.Common.DataColumnMapping("ParamValue", "ParamValue")})});
			this.daParams.RowUpdated += new System.Data.SqlClient.SqlRowUpdatedEventHandler(this.daParams_RowUpdated);
			// 
			// sqlConnection1
			// 
			this.sqlConnection1.ConnectionString = "workstation id=\"workstation2.example\";packet size=4096;integrated security=SSPI;data source=\"dbserver.example\";persist security info=False;initial catalog=FireNews";
			// 
			// commandGetParameters
			// 
			this.commandGetParameters.CommandText = "[system_GetParameters]";
			this.commandGetParameters.CommandType = System.Data.CommandType.StoredProcedure;
			this.commandGetParameters.Connection = this.sql;
			this.commandGetParameters.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));

		}
		#endregion
		/// <summary>
		/// Write-only: assigns the connection to every command the adapter has and to both exposed
		/// commands. The adapter's select command is commandGetParameters, so that command gets the
		/// same value twice.
		/// </summary>
		public SqlConnection Database
		{
			set
			{
				SetDatabaseForAdapter(daParams, value);
				commandGetParameters.Connection = value;
				commandSetParams.Connection = value;
			}
		}

		/// <summary>
		/// Write-only: enlists the adapter's commands and both exposed commands in the transaction.
		/// With SqlClient the transaction has to belong to the connection set through Database, or
		/// executing a command fails.
		/// </summary>
		public SqlTransaction Transaction
		{
			set
			{
				SetTransactionForAdapter(daParams, value);
				commandGetParameters.Transaction = value;
				commandSetParams.Transaction = value;
			}
		}

		/// <summary>
		/// The null checks cover the adapter commands that were never assigned; InitializeComponent
		/// sets only SelectCommand.
		/// </summary>
		private void SetDatabaseForAdapter(SqlDataAdapter Adapter, SqlConnection Database)
		{
			if (Adapter.SelectCommand != null)
			{
				Adapter.SelectCommand.Connection = Database;
			}
			if (Adapter.DeleteCommand != null)
			{
				Adapter.DeleteCommand.Connection = Database;
			}
			if (Adapter.UpdateCommand != null)
			{
				Adapter.UpdateCommand.Connection = Database;
			}
			if (Adapter.InsertCommand != null)
			{
				Adapter.InsertCommand.Connection = Database;
			}
		}

		private void SetTransactionForAdapter(SqlDataAdapter Adapter, SqlTransaction Transaction)
		{
			if (Adapter.SelectCommand != null)
			{
				Adapter.SelectCommand.Transaction = Transaction;
			}
			if (Adapter.DeleteCommand != null)
			{
				Adapter.DeleteCommand.Transaction = Transaction;
			}
			if (Adapter.UpdateCommand != null)
			{
				Adapter.UpdateCommand.Transaction = Transaction;
			}
			if (Adapter.InsertCommand != null)
			{
				Adapter.InsertCommand.Transaction = Transaction;
			}
		}


		private void daParams_RowUpdated(object sender, System.Data.SqlClient.SqlRowUpdatedEventArgs e)
		{
		
		}
		/// <summary>
		/// Adapter that LoadParameters uses to fill the parameters table; its mapping renames the
		/// default source table "Table" to system_GetParameters and keeps the ParamKey and
		/// ParamValue column names.
		/// </summary>
		public System.Data.SqlClient.SqlDataAdapter Parameters
		{
			get
			{
				return this.daParams;
			}
		}
		public SqlCommand GetParameters 
		{
			get
			{
				return this.commandGetParameters;
			}
		}
		public SqlCommand SetParameters
		{
			get
			{
				return this.commandSetParams;
			}
		}
	}
	
}
