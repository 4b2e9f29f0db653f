using BelveTro.Common;
using LanguageManager = BelveTro.Common.LanguageManager;
using RenreTra;
using NLog;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;
using System.IO;

namespace BelveTro.ControlPanel
{
    /// <summary>
    /// Represents the DataAccess class.
    /// </summary>
    public class DataAccess : System.ComponentModel.Component
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        private SQLiteDataAdapter daKategorije;

        private SQLiteConnection dbConn;

        private SQLiteCommand dbInsertCommand1;

        private SQLiteCommand dbSelectCommand1;

        private SQLiteCommand dbUpdateCommand1;

        private SQLiteCommand dbDeleteCommand1;

        private SQLiteCommand dbCommand3;

        private SQLiteDataAdapter daVersion;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private List<string> extables;

        /// <summary>
        /// Vrste tipki starog MainForma (ButtonXCommandType).
        /// </summary>
        public enum enum_ButtonType
        {
            None = 0,
            SimpleButton = 1,
            ShowCutLists = 2,
            ShowFilesToPlay = 3
        }

        /// <summary>
        /// Initializes a new instance of the DataAccess class.
        /// </summary>
        public DataAccess(System.ComponentModel.IContainer container)
        {
            // This call is required by the Component Designer.
            container.Add(this);
            this.InitializeComponent();
            this.Init();
        }

        /// <summary>
        /// Initializes a new instance of the DataAccess class.
        /// </summary>
        public DataAccess()
        {
            // This call is required by the Component Designer.
            this.InitializeComponent();
            this.Init();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.daKategorije = new System.Data.SQLite.SQLiteDataAdapter();
            this.dbDeleteCommand1 = new System.Data.SQLite.SQLiteCommand();
            this.dbConn = new System.Data.SQLite.SQLiteConnection();
            this.dbInsertCommand1 = new System.Data.SQLite.SQLiteCommand();
            this.dbSelectCommand1 = new System.Data.SQLite.SQLiteCommand();
            this.dbUpdateCommand1 = new System.Data.SQLite.SQLiteCommand();
            this.daVersion = new System.Data.SQLite.SQLiteDataAdapter();
            this.dbCommand3 = new System.Data.SQLite.SQLiteCommand();
            // 
            // daKategorije
            // 
            this.daKategorije.DeleteCommand = this.dbDeleteCommand1;
            this.daKategorije.InsertCommand = this.dbInsertCommand1;
            this.daKategorije.SelectCommand = this.dbSelectCommand1;
            this.daKategorije.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "ButtonCategory", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("KategorijaID", "Value"),
                        new System.Data.Common.DataColumnMapping("Naziv", "Text")})});
            this.daKategorije.UpdateCommand = this.dbUpdateCommand1;
            // 
            // dbDeleteCommand1
            // 
            this.dbDeleteCommand1.CommandText = "DELETE FROM KATEGORIJA WHERE (KategorijaID = ?) AND (Naziv = ? OR ? IS NULL AND Na" +
    "ziv IS NULL)";
            this.dbDeleteCommand1.Connection = this.dbConn;
            this.dbDeleteCommand1.Parameters.Add(new System.Data.SQLite.SQLiteParameter("Original_KategorijaID", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "KategorijaID", System.Data.DataRowVersion.Original, null));
            this.dbDeleteCommand1.Parameters.Add(new System.Data.SQLite.SQLiteParameter("Original_Naziv", System.Data.DbType.String, 20, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Naziv", System.Data.DataRowVersion.Original, null));
            this.dbDeleteCommand1.Parameters.Add(new System.Data.SQLite.SQLiteParameter("Original_Naziv1", System.Data.DbType.String, 20, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Naziv", System.Data.DataRowVersion.Original, null));
            // 
            // dbConn
            // 
            this.dbConn.ConnectionString = "";
            // 
            // dbInsertCommand1
            // 
            this.dbInsertCommand1.CommandText = "INSERT INTO KATEGORIJA(KategorijaID, Naziv) VALUES (?, ?)";
            this.dbInsertCommand1.Connection = this.dbConn;
            this.dbInsertCommand1.Parameters.Add(new System.Data.SQLite.SQLiteParameter("KategorijaID", System.Data.DbType.Int32, 0, "KategorijaID"));
            this.dbInsertCommand1.Parameters.Add(new System.Data.SQLite.SQLiteParameter("Naziv", System.Data.DbType.String, 20, "Naziv"));
            // 
            // dbSelectCommand1
            // 
            this.dbSelectCommand1.CommandText = "SELECT KategorijaID, Naziv FROM KATEGORIJA";
            this.dbSelectCommand1.Connection = this.dbConn;
            // 
            // dbUpdateCommand1
            // 
            this.dbUpdateCommand1.CommandText = "UPDATE KATEGORIJA SET KategorijaID = ?, Naziv = ? WHERE (KategorijaID = ?) AND (" +
    "Naziv = ? OR ? IS NULL AND Naziv IS NULL)";
            this.dbUpdateCommand1.Connection = this.dbConn;
            this.dbUpdateCommand1.Parameters.Add(new System.Data.SQLite.SQLiteParameter("KategorijaID", System.Data.DbType.Int32, 0, "KategorijaID"));
            this.dbUpdateCommand1.Parameters.Add(new System.Data.SQLite.SQLiteParameter("Naziv", System.Data.DbType.String, 20, "Naziv"));
            this.dbUpdateCommand1.Parameters.Add(new System.Data.SQLite.SQLiteParameter("Original_KategorijaID", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "KategorijaID", System.Data.DataRowVersion.Original, null));
            this.dbUpdateCommand1.Parameters.Add(new System.Data.SQLite.SQLiteParameter("Original_Naziv", System.Data.DbType.String, 20, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Naziv", System.Data.DataRowVersion.Original, null));
            this.dbUpdateCommand1.Parameters.Add(new System.Data.SQLite.SQLiteParameter("Original_Naziv1", System.Data.DbType.String, 20, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Naziv", System.Data.DataRowVersion.Original, null));
            // 
            // daVersion
            // 
            this.daVersion.SelectCommand = this.dbCommand3;
            this.daVersion.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "ButtonCategory", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("KategorijaID", "Value"),
                        new System.Data.Common.DataColumnMapping("Naziv", "Text")})});
            // 
            // dbCommand3
            // 
            this.dbCommand3.CommandText = "SELECT Version FROM DATABASE_VERSION";
            this.dbCommand3.Connection = this.dbConn;
        }

        private void Init()
        {
            extables = new List<string>();
            extables.Add("ReplaceDirPairs");
            extables.Add("HistorySongList");
            extables.Add("HistorySpotList");
            extables.Add("ColorsSweepers");
        }

        public void SaveSettings(dsSettings ds)
        {
            RegistryLoaderSaver.SaveSettingsToRegistry(ds, extables);
            FileLoaderSaver.SaveToFile(ds, "ReplaceDirPairs", ";", "filesubstitutions.cfg");
            FileLoaderSaver.SaveToFile(ds, "HistorySongList", ";", "songlist.cfg");
            FileLoaderSaver.SaveToFile(ds, "HistorySpotList", ";", "spotlist.cfg");
        }
        public bool LoadSettings(dsSettings ds)
        {
            bool retVal = RegistryLoaderSaver.LoadSettingsFromRegistry(ds, extables);
            FileLoaderSaver.LoadFromFile(ds, "ReplaceDirPairs", ";", "filesubstitutions.cfg");
            FileLoaderSaver.LoadFromFile(ds, "HistorySongList", ";", "songlist.cfg");
            FileLoaderSaver.LoadFromFile(ds, "HistorySpotList", ";", "spotlist.cfg");
            return retVal;
        }
        public bool LoadDatabaseValues(dsValues ds, string dbname)
        {
            var dbfile = DataPaths.ResolveSettingPath("BelveTroDb", dbname);
            if (!string.IsNullOrEmpty(dbfile) && File.Exists(dbfile))
            {
                this.dbConn.ConnectionString = DataPaths.SqliteConnectionString(dbfile, "");
                Log.Info("SQLite: baza '{0}' -> Data Source={1}", dbfile, DataPaths.SqliteDataSourceValue(dbfile));
                ds.ButtonCategory.Clear();
                dsValues.ButtonCategoryRow cndr = ds.ButtonCategory.NewButtonCategoryRow();
                cndr.Text = LanguageManager.LM.Text("dsValues.ButtonCategory_0");
                cndr.Value = 0;
                ds.ButtonCategory.Rows.Add(cndr);
                this.daKategorije.Fill(ds.ButtonCategory);
                try
                {
                    this.daVersion.Fill(ds.DatabaseVersion);
                }
                catch (System.Exception)
                {
                }
                return true;
            }
            return false;
        }
        public void FillValues(dsValues ds)
        {
            // Dodavanje Boja
            dsValues.ColorsRow r = ds.Colors.NewColorsRow();
            r.Text = LanguageManager.LM.Text("dsValues.Colors_0");
            r.Value = 0;
            ds.Colors.Rows.Add(r);

            r = ds.Colors.NewColorsRow();
            r.Text = LanguageManager.LM.Text("dsValues.Colors_1");
            r.Value = 1;
            ds.Colors.Rows.Add(r);

            r = ds.Colors.NewColorsRow();
            r.Text = LanguageManager.LM.Text("dsValues.Colors_2");
            r.Value = 2;
            ds.Colors.Rows.Add(r);

            r = ds.Colors.NewColorsRow();
            r.Text = LanguageManager.LM.Text("dsValues.Colors_3");
            r.Value = 3;
            ds.Colors.Rows.Add(r);

            r = ds.Colors.NewColorsRow();
            r.Text = LanguageManager.LM.Text("dsValues.Colors_4");
            r.Value = 4;
            ds.Colors.Rows.Add(r);

            r = ds.Colors.NewColorsRow();
            r.Text = LanguageManager.LM.Text("dsValues.Colors_5");
            r.Value = 5;
            ds.Colors.Rows.Add(r);

            // Dodavanje objekta
            dsValues.BufferSizeRow bsr = ds.BufferSize.NewBufferSizeRow();
            bsr.Text = "16 k";
            bsr.Value = 16384;
            ds.BufferSize.Rows.Add(bsr);

            bsr = ds.BufferSize.NewBufferSizeRow();
            bsr.Text = "32 k";
            bsr.Value = 32768;
            ds.BufferSize.Rows.Add(bsr);

            bsr = ds.BufferSize.NewBufferSizeRow();
            bsr.Text = "64 k";
            bsr.Value = 65536;
            ds.BufferSize.Rows.Add(bsr);

            bsr = ds.BufferSize.NewBufferSizeRow();
            bsr.Text = "128 k";
            bsr.Value = 131072;
            ds.BufferSize.Rows.Add(bsr);

            bsr = ds.BufferSize.NewBufferSizeRow();
            bsr.Text = "256 k";
            bsr.Value = 262144;
            ds.BufferSize.Rows.Add(bsr);

            // Dodavanje objekta
            dsValues.PreloadFileBufferSizeRow pfr = ds.PreloadFileBufferSize.NewPreloadFileBufferSizeRow();
            pfr.Text = "512 k";
            pfr.Value = 512000;
            ds.PreloadFileBufferSize.Rows.Add(pfr);

            pfr = ds.PreloadFileBufferSize.NewPreloadFileBufferSizeRow();
            pfr.Text = "1 M";
            pfr.Value = 1024000;
            ds.PreloadFileBufferSize.Rows.Add(pfr);

            pfr = ds.PreloadFileBufferSize.NewPreloadFileBufferSizeRow();
            pfr.Text = "2 M";
            pfr.Value = 2048000;
            ds.PreloadFileBufferSize.Rows.Add(pfr);

            pfr = ds.PreloadFileBufferSize.NewPreloadFileBufferSizeRow();
            pfr.Text = "4 M";
            pfr.Value = 4096000;
            ds.PreloadFileBufferSize.Rows.Add(pfr);

            pfr = ds.PreloadFileBufferSize.NewPreloadFileBufferSizeRow();
            pfr.Text = "8 M";
            pfr.Value = 8192000;
            ds.PreloadFileBufferSize.Rows.Add(pfr);

            // Dodavanje objekta
            dsValues.PreloadTotalBufferSizeRow ptr = ds.PreloadTotalBufferSize.NewPreloadTotalBufferSizeRow();
            ptr.Text = "10 M";
            ptr.Value = 12800000;
            ds.PreloadTotalBufferSize.Rows.Add(ptr);

            ptr = ds.PreloadTotalBufferSize.NewPreloadTotalBufferSizeRow();
            ptr.Text = "20 M";
            ptr.Value = 25600000;
            ds.PreloadTotalBufferSize.Rows.Add(ptr);

            ptr = ds.PreloadTotalBufferSize.NewPreloadTotalBufferSizeRow();
            ptr.Text = "50 M";
            ptr.Value = 51200000;
            ds.PreloadTotalBufferSize.Rows.Add(ptr);

            ptr = ds.PreloadTotalBufferSize.NewPreloadTotalBufferSizeRow();
            ptr.Text = "100 M";
            ptr.Value = 102400000;
            ds.PreloadTotalBufferSize.Rows.Add(ptr);

            ptr = ds.PreloadTotalBufferSize.NewPreloadTotalBufferSizeRow();
            ptr.Text = "200 M";
            ptr.Value = 204800000;
            ds.PreloadTotalBufferSize.Rows.Add(ptr);

            dsValues.ResampleOutFreqRow routr = ds.ResampleOutFreq.NewResampleOutFreqRow();
            routr.Text = "32 kHz";
            routr.Value = 32000;
            ds.ResampleOutFreq.Rows.Add(routr);

            routr = ds.ResampleOutFreq.NewResampleOutFreqRow();
            routr.Text = "44 kHz";
            routr.Value = 44100;
            ds.ResampleOutFreq.Rows.Add(routr);

            dsValues.ButtonTypeRow btr = ds.ButtonType.NewButtonTypeRow();
            btr.Text = LanguageManager.LM.Text("dsValues.ButtonType_0");
            btr.Value = 0;
            ds.ButtonType.Rows.Add(btr);

            btr = ds.ButtonType.NewButtonTypeRow();
            btr.Text = LanguageManager.LM.Text("dsValues.ButtonType_1");
            btr.Value = 1;
            ds.ButtonType.Rows.Add(btr);

            btr = ds.ButtonType.NewButtonTypeRow();
            btr.Text = LanguageManager.LM.Text("dsValues.ButtonType_2");
            btr.Value = 2;
            ds.ButtonType.Rows.Add(btr);

            btr = ds.ButtonType.NewButtonTypeRow();
            btr.Text = LanguageManager.LM.Text("dsValues.ButtonType_3");
            btr.Value = 3;
            ds.ButtonType.Rows.Add(btr);

            btr = ds.ButtonType.NewButtonTypeRow();
            btr.Text = LanguageManager.LM.Text("dsValues.ButtonType_4");
            btr.Value = 4;
            ds.ButtonType.Rows.Add(btr);

            btr = ds.ButtonType.NewButtonTypeRow();
            btr.Text = LanguageManager.LM.Text("dsValues.ButtonType_5");
            btr.Value = 5;
            ds.ButtonType.Rows.Add(btr);

            dsValues.ButtonPicRow bpr = ds.ButtonPic.NewButtonPicRow();
            bpr.Text = LanguageManager.LM.Text("dsValues.ButtonPic_0");
            bpr.Value = 0;
            ds.ButtonPic.Rows.Add(bpr);

            bpr = ds.ButtonPic.NewButtonPicRow();
            bpr.Text = LanguageManager.LM.Text("dsValues.ButtonPic_1");
            bpr.Value = 1;
            ds.ButtonPic.Rows.Add(bpr);

            bpr = ds.ButtonPic.NewButtonPicRow();
            bpr.Text = LanguageManager.LM.Text("dsValues.ButtonPic_2");
            bpr.Value = 2;
            ds.ButtonPic.Rows.Add(bpr);

            bpr = ds.ButtonPic.NewButtonPicRow();
            bpr.Text = LanguageManager.LM.Text("dsValues.ButtonPic_3");
            bpr.Value = 3;
            ds.ButtonPic.Rows.Add(bpr);

            bpr = ds.ButtonPic.NewButtonPicRow();
            bpr.Text = LanguageManager.LM.Text("dsValues.ButtonPic_4");
            bpr.Value = 4;
            ds.ButtonPic.Rows.Add(bpr);

            bpr = ds.ButtonPic.NewButtonPicRow();
            bpr.Text = LanguageManager.LM.Text("dsValues.ButtonPic_5");
            bpr.Value = 5;
            ds.ButtonPic.Rows.Add(bpr);

            dsValues.PlaylistFoldersRow pfr1;
            for (int i = 0; i <= 5; i++)
            {
                pfr1 = ds.PlaylistFolders.NewPlaylistFoldersRow();
                pfr1.Text = ((i + 1).ToString()) + ". " + LanguageManager.LM.Text("dsValues.PlaylistFolder"); ;
                pfr1.Value = i;
                ds.PlaylistFolders.Rows.Add(pfr1);
            }

            string[] fFolder = System.IO.Directory.GetFiles(System.Windows.Forms.Application.StartupPath, "*.fbr");
            // Ako nema .fbr fajlova, onda trazi .fres fajlove
            if (fFolder.Length == 0)
            {
                fFolder = System.IO.Directory.GetFiles(System.Windows.Forms.Application.StartupPath, "*.fres");
            }
            foreach (string pf in fFolder) 
            {
                ResourceManager2020 resMan1 = new ResourceManager2020();
                if (resMan1.Init(pf) == true) 
                {
                    try
                    {
                        string languageName = resMan1.GetString("language");
                        string skinName = resMan1.GetString("SkinName");
                        string langAbbrev = resMan1.GetString("LangAbbrev");
                        if (!string.IsNullOrEmpty(skinName) && !string.IsNullOrEmpty(languageName) && !string.IsNullOrEmpty(langAbbrev))
                        {
                            dsValues.LanguageRow lr = ds.Language.NewLanguageRow();
                            lr.TextLanguage = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(languageName);
                            lr.LangAbbrev = langAbbrev;
                            if (ds.Language.Select("TextLanguage='" + languageName.Replace("'", "''") + "'").Length == 0) 
                            {
                                ds.Language.Rows.Add(lr);
                            }
                            dsValues.SkinRow sr = ds.Skin.NewSkinRow();
                            sr.LangValue = langAbbrev;
                            sr.PathSkin = pf;
                            sr.TextSkin = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(skinName);
                            ds.Skin.Rows.Add(sr);
                        }
                    }
                    catch (System.ArgumentException) { }
                }
            }

            // Load avaliable serial ports
            ds.SerialPorts.AddSerialPortsRow("");
            foreach (string str1 in Tools.GetSerialPorts())
            {
                ds.SerialPorts.AddSerialPortsRow(str1 + ":");
            }
        }
    }
}
