/*
 * Upgrades a database file step by step, from the version recorded in a dataset up to a requested
 * version, by running one SQL migration method per step. Each migration is a public method tagged
 * with DatabaseVersionAttribute giving its from and to versions; UpdateToVersion finds these by
 * reflection and chains them, passing the file path to each. Each migration opens its own OLE DB
 * connection, runs its statements one by one, logs any failure through UpdateError and carries on,
 * and ends by advancing the DATABASE_VERSION row. IsLatestDatabase compares the stored version
 * with currentDatabaseVersion.
 */
using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Reflection;

namespace BelveTro.ControlPanel
{
	public class DatabaseUpdate : System.ComponentModel.Component
	{
		private System.ComponentModel.Container components;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand1;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand1;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand1;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand1;
		/// <summary>
		/// InitializeComponent wires the four commands into this adapter, but the migrations below
		/// open their own connections and do not use these members.
		/// </summary>
		private System.Data.OleDb.OleDbDataAdapter oleDbDataAdapter1;

		/// <summary>
		/// Adding itself to the container lets the container dispose this component together with
		/// its other members.
		/// </summary>
		public DatabaseUpdate(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

		/// <summary>
		/// Used when the component is created without a hosting container, so nothing else will
		/// dispose it.
		/// </summary>
		public DatabaseUpdate()
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The null check lets Dispose run even when no container was ever assigned to
			// components.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}


        /// <summary>
        /// Reads the version from the caller's dataset, not from the file, so the dataset must
        /// already be filled from DATABASE_VERSION.
        /// </summary>
        public bool IsLatestDatabase(dsValues ds)
        {
            // An empty table means a file from before DATABASE_VERSION existed, which is never the
            // latest.
            if (ds.DatabaseVersion.Rows.Count == 0)
                return false;
            // Only the first row is read; for example, a row holding 8 returns false while
            // currentDatabaseVersion is 9.
            return ((dsValues.DatabaseVersionRow)ds.DatabaseVersion.Rows[0]).Version == currentDatabaseVersion;
        }

        public void UpdateToVersion(dsValues ds,string databasePath, int toVersion)
        {
            //Prvo sa koje mo我ete nadograditi
            int currentVersion=1;
            // With no version row the start is version 1, the layout without the DATABASE_VERSION
            // table that Update1_2 creates.
            if (ds.DatabaseVersion.Rows.Count >= 1)
                currentVersion = ((dsValues.DatabaseVersionRow)ds.DatabaseVersion.Rows[0]).Version;
            // Progress depends on some tagged method having FromVersion equal to currentVersion.
            // ds is not updated here, so currentVersion is the only record of how far the chain
            // has gone.
            while(currentVersion<toVersion)
            {
                // GetMethods() with no flags returns only public methods, so a migration must be
                // public and take a single string. Because currentVersion changes inside the pass,
                // several steps can run in one pass when their methods come in ascending order.
                // For example, starting at 1 with toVersion 9, Update1_2 sets currentVersion to 2
                // and a later Update2_3 in the same pass then matches.
                foreach(System.Reflection.MethodInfo mi  in typeof(DatabaseUpdate).GetMethods())
                {
                    foreach(Object attrib in mi.GetCustomAttributes(true))
                    {
                        DatabaseVersionAttribute dbatt = attrib as DatabaseVersionAttribute;
                        if(dbatt!=null)
                        {
                            // ToVersion<=toVersion keeps a step from going past the target. For
                            // example, with currentVersion 3 and toVersion 5, Update3_4 and then
                            // Update4_5 run, and Update5_6 is skipped.
                            if (dbatt.FromVersion == currentVersion && dbatt.ToVersion<=toVersion)
                            {
                                // databasePath becomes the dbname argument. An exception escaping
                                // the method reaches the caller wrapped in
                                // TargetInvocationException.
                                mi.Invoke(this, new object[]{databasePath});
                                // Advances even if some of the method's statements failed, because
                                // each migration catches its own SQL errors.
                                currentVersion = dbatt.ToVersion;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Equals the ToVersion of the last migration, Update8_9, so IsLatestDatabase agrees with
        /// the highest version UpdateToVersion can reach.
        /// </summary>
        public static int currentDatabaseVersion = 9; 

        /// <summary>
        /// Only writes a line to the console; neither the migration nor UpdateToVersion reports the
        /// failure to its caller.
        /// </summary>
        private void UpdateError(int from,int to)
        {
            Console.WriteLine("Greska kod update-a sa verije " + from.ToString() + " na verziju " + to.ToString() + " baze.");
        }

        /// <summary>
        /// The attribute is what makes UpdateToVersion pick this method up as the step from 1 to 2.
        /// </summary>
        [DatabaseVersion(1,2)]
        public void Update1_2(string dbname)
        {
            // Mode=Share Deny None opens the file without locking other users out of it.
            OleDbConnection conn= new OleDbConnection("Data Source='" + dbname + "';Provider='Microsoft.Jet.OLEDB.4.0';" +
                "persist security info=False;Mode=Share Deny None;User ID=Admin");
            OleDbCommand cmd = new OleDbCommand("alter table EMISIJE add column RotationPattern text(50)",conn);
            // cmd.Connection is the same conn object, so every later command in this method runs
            // on this open connection.
            cmd.Connection.Open();
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch
            {
                UpdateError(1,2);
            }
            
            try
            {
                // Creates the table that later migrations advance with UPDATE ... WHERE
                // statements.
                cmd= new OleDbCommand("create table DATABASE_VERSION( version number )",conn);
                cmd.ExecuteNonQuery();
            }
            catch
            {
                UpdateError(1,2);
            }
            try
            {
                // The version row is written even if the earlier ALTER failed, because each
                // statement has its own try block.
                cmd= new OleDbCommand("insert into DATABASE_VERSION values (2)",conn);
                cmd.ExecuteNonQuery();
            }
            catch
            {
                UpdateError(1,2);
            }
            try
            {
                cmd= new OleDbCommand("alter table SAVED_QUERIES add column RepeatMinutes number",conn);
                cmd.ExecuteNonQuery();
            }
            catch
            {
                UpdateError(1,2);
            }
			// Closed through the last command's Connection, which is still conn.
			cmd.Connection.Close();
        }
  

        [DatabaseVersion(2,3)]
        public void Update2_3(string dbname)
        {
            OleDbConnection conn= new OleDbConnection("Data Source='" + dbname + "';Provider='Microsoft.Jet.OLEDB.4.0';" +
                "persist security info=False;Mode=Share Deny None;User ID=Admin");
            OleDbCommand cmd =null;

            conn.Open();
            try
            {
                // Sets up DELETED_LIBRARY, which Update5_6 later alters.
                cmd = new OleDbCommand("create table DELETED_LIBRARY(PjesmaID number,Naziv text,Autor text,KategorijaID number,"+
                    "Duzina Number,Datum datetime,ServerPath text,Directory text, FileName text,"+
                    "Pocetak number,Zavrsetak text,StartCue number,EndCue number,DuzinaMsec number)",conn);
                cmd.ExecuteNonQuery();
            }
            catch {UpdateError(2,3);}

            try
            {
                // The WHERE clause changes only a row that still holds 2; a row at any other value
                // leaves zero rows affected without an error.
                cmd= new OleDbCommand("UPDATE DATABASE_VERSION SET version = 3 WHERE version = 2",conn);
                cmd.ExecuteNonQuery();
            }
            catch{UpdateError(2,3);}
            cmd.Connection.Close();
        }

        [DatabaseVersion(3,4)]
        public void Update3_4(string dbname)
        {
            OleDbConnection conn= new OleDbConnection("Data Source='" + dbname + "';Provider='Microsoft.Jet.OLEDB.4.0';" +
                "persist security info=False;Mode=Share Deny None;User ID=Admin");
            OleDbCommand cmd =null;

            conn.Open();
            try
            {
                // COUNTER makes SongID an auto-numbered key under the constraint named FieldPK.
                cmd = new OleDbCommand("create table SONG_HISTORY("+
                    " SongID  COUNTER CONSTRAINT FieldPK PRIMARY KEY,PlayTime DateTime)",conn);
                cmd.ExecuteNonQuery();
            }
            catch {UpdateError(3,4);}
        
            try
            {
                cmd= new OleDbCommand("UPDATE DATABASE_VERSION SET version = 4 WHERE version = 3",conn);
                cmd.ExecuteNonQuery();
            }
            catch{UpdateError(3,4);}
            cmd.Connection.Close();
        }

        [DatabaseVersion(4, 5)]
        public void Update4_5(string dbname)
        {
            OleDbConnection conn= new OleDbConnection("Data Source='" + dbname + "';Provider='Microsoft.Jet.OLEDB.4.0';" +
                "persist security info=False;Mode=Share Deny None;User ID=Admin");
            OleDbCommand cmd =null;

            conn.Open();
            try
            {
                // Adds two KEYS rows as separate statements, so a failure of the first does not
                // stop the second.
                cmd = new OleDbCommand("INSERT INTO KEYS (Name,Description) VALUES('song_delete','Brisanje pjesama')",conn);
                cmd.ExecuteNonQuery();
            }
            catch {UpdateError(4,5);}
            try
            {
                cmd = new OleDbCommand("INSERT INTO KEYS (Name,Description) VALUES('song_undelete','Povratak obrisanih pjesama u bazu')",conn);
                cmd.ExecuteNonQuery();
            }
            catch {UpdateError(4,5);}
        
            try
            {
                cmd= new OleDbCommand("UPDATE DATABASE_VERSION SET version = 5 WHERE version = 4",conn);
                cmd.ExecuteNonQuery();
            }
            catch{UpdateError(4,5);}
            cmd.Connection.Close();
        }

        [DatabaseVersion(5, 6)]
        public void Update5_6(string dbname)
        {
            OleDbConnection conn= new OleDbConnection("Data Source='" + dbname + "';Provider='Microsoft.Jet.OLEDB.4.0';" +
                "persist security info=False;Mode=Share Deny None;User ID=Admin");
            OleDbCommand cmd =null;

            conn.Open();
            try
            {
                // Changes the type of the PjesmaID column created in Update2_3.
                cmd = new OleDbCommand("ALTER TABLE DELETED_LIBRARY ALTER COLUMN PjesmaID LONG",conn);
                cmd.ExecuteNonQuery();
            }
            catch {UpdateError(5,6);}
        
            try
            {
                cmd= new OleDbCommand("UPDATE DATABASE_VERSION SET version = 6 WHERE version = 5",conn);
                cmd.ExecuteNonQuery();
            }
            catch{UpdateError(5,6);}
            cmd.Connection.Close();
        }

        [DatabaseVersion(6,7)]
        public void Update6_7(string dbname)
        {
            OleDbConnection conn= new OleDbConnection("Data Source='" + dbname + "';Provider='Microsoft.Jet.OLEDB.4.0';" +
                "persist security info=False;Mode=Share Deny None;User ID=Admin");
            OleDbCommand cmd =null;

            conn.Open();
            try
            {
                // Yes and No are the boolean literals for the Fixed and Multiple columns.
                cmd = new OleDbCommand("INSERT INTO ATTRIBUTES (Name,Description,AttrTypeID,Fixed,Multiple) VALUES('Rotacija','Rotacija',1,Yes,No)",conn);
                cmd.ExecuteNonQuery();
            }
            catch {UpdateError(6,7);}
            try
            {
                cmd= new OleDbCommand("UPDATE DATABASE_VERSION SET version = 7 WHERE version = 6",conn);
                cmd.ExecuteNonQuery();
            }
            catch{UpdateError(6,7);}
            cmd.Connection.Close();
        }

        [DatabaseVersion(7,8)]
        public void Update7_8(string dbname)
        {
            OleDbConnection conn= new OleDbConnection("Data Source='" + dbname + "';Provider='Microsoft.Jet.OLEDB.4.0';" +
                "persist security info=False;Mode=Share Deny None;User ID=Admin");
            OleDbCommand cmd =null;

            conn.Open();
            // nadji ID Rotacije da se pohrani u systemparam tabelu
            int rotacijaAttribID = 13;
            // Looks the attribute up by the name Update6_7 inserted. The 13 set above is always
            // overwritten here.
            cmd = new OleDbCommand("SELECT AttributeID FROM ATTRIBUTES WHERE Name = 'Rotacija'",conn);
            // This query is not in a try block, so a failure here ends the method and reaches
            // UpdateToVersion through Invoke.
            rotacijaAttribID = (int) cmd.ExecuteScalar();

            try
            {
                    // The ID is stored as text, because ParamValue receives a quoted string.
                    cmd = new OleDbCommand("INSERT INTO SYSTEM_PARAMETERS (ParamKey,ParamValue) VALUES('RotacijaID','" + rotacijaAttribID.ToString() + "')",conn);
                    cmd.ExecuteNonQuery();
            }
            catch {UpdateError(7,8);}
            try
            {
                cmd= new OleDbCommand("UPDATE DATABASE_VERSION SET version = 8 WHERE version = 7",conn);
                cmd.ExecuteNonQuery();
            }
            catch{UpdateError(7,8);}
            cmd.Connection.Close();
        }

        [DatabaseVersion(8,9)]
        public void Update8_9(string dbname)
        {
            OleDbConnection conn= new OleDbConnection("Data Source='" + dbname + "';Provider='Microsoft.Jet.OLEDB.4.0';" +
                "persist security info=False;Mode=Share Deny None;User ID=Admin");
            OleDbCommand cmd =null;

            conn.Open();

            try
            {
                // Both flags are stored as the strings 'false' and 'true', each in its own try
                // block.
                cmd= new OleDbCommand("INSERT INTO SYSTEM_PARAMETERS (ParamKey,ParamValue) VALUES('RotationToXML','false')", conn);
                cmd.ExecuteNonQuery();
            }
            catch { UpdateError(8, 9); }
            try
            {
                cmd = new OleDbCommand("INSERT INTO SYSTEM_PARAMETERS (ParamKey,ParamValue) VALUES('RotationAutoBlok','true')", conn);
                cmd.ExecuteNonQuery();
            }
            catch { UpdateError(8, 9); }

            try
            {
                // Leaves the stored version equal to currentDatabaseVersion, so IsLatestDatabase
                // returns true once the dataset is reloaded.
                cmd= new OleDbCommand("UPDATE DATABASE_VERSION SET version = 9 WHERE version = 8",conn);
                cmd.ExecuteNonQuery();
            }
            catch{UpdateError(8,9);}
            cmd.Connection.Close();
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
            this.oleDbSelectCommand1 = new System.Data.OleDb.OleDbCommand();
            this.oleDbInsertCommand1 = new System.Data.OleDb.OleDbCommand();
            this.oleDbUpdateCommand1 = new System.Data.OleDb.OleDbCommand();
            this.oleDbDeleteCommand1 = new System.Data.OleDb.OleDbCommand();
            this.oleDbDataAdapter1 = new System.Data.OleDb.OleDbDataAdapter();
            // 
            // oleDbDataAdapter1
            // 
            this.oleDbDataAdapter1.DeleteCommand = this.oleDbDeleteCommand1;
            this.oleDbDataAdapter1.InsertCommand = this.oleDbInsertCommand1;
            this.oleDbDataAdapter1.SelectCommand = this.oleDbSelectCommand1;
            this.oleDbDataAdapter1.UpdateCommand = this.oleDbUpdateCommand1;
		}
		#endregion
	}

	    // postavljanje atributa u svrhu update-ovanja baze
    // svaka metoda koja mou update iz jedne verzije u drugu
    [AttributeUsage(AttributeTargets.Method)]
    public class DatabaseVersionAttribute:Attribute
    {
        /// <summary>
        /// toVersion, declared after the semicolon, is private by default as well; both values are
        /// fixed once the constructor sets them.
        /// </summary>
        private int fromVersion;int toVersion;
        /// <summary>
        /// The arguments are stored as given, with no check that fromVersion is below toVersion.
        /// </summary>
        public DatabaseVersionAttribute(int fromVersion, int toVersion)
        {
            this.fromVersion=fromVersion;this.toVersion=toVersion;
        }
        public int FromVersion{get{return fromVersion;}}
        public int ToVersion{get{return toVersion;}}
    }
}
