using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
using RenreTra;
using RenreTra.Settings;

namespace BelveTro.ControlPanel
{
    /// <summary>
    /// Settings live in a SQLite database. The registry is read only once, to seed an empty
    /// database.
    /// </summary>
    public class RegistryLoaderSaver
    {
        private static SettingsDataAccess dataAccess;

        static RegistryLoaderSaver()
        {
            // Provjeri jel se koristi default vrijednost
            var connStr = Properties.Settings.Default.dbSettingsConnString;
            // Only an exact match of the default string is moved into the data directory. Any
            // other string is passed through FixSqliteConnectionString.
            if (connStr == "Data Source=registry.db;Version=3")
            {
                // Koristi data direktorij za registry.db
                connStr = DataPaths.SqliteConnectionString(DataPaths.AddFilenameToDataPath("registry.db"), "Version=3");
            }
            else
            {
                // Fix SQLite connection string ako je custom
                connStr = DataPaths.FixSqliteConnectionString(connStr);
            }
            dataAccess = new SettingsDataAccess(connStr);
        }

        /// <summary>
        /// Promijeni config bazu (koristi se -config parameter)
        /// </summary>
        public static void SetDbPath(string dbPath)
        {
            dataAccess = new SettingsDataAccess(DataPaths.SqliteConnectionString(dbPath, "Version=3"));
        }

        /// <summary>
        /// Always adds six rows, indexed 0..5. Every 'X' in a column name is replaced by the index,
        /// so "PathX" reads "Path3" for row 3. Missing values become 0, and every value is empty
        /// when there is no subkey. The rowFilter column is then overwritten with the index.
        /// </summary>
        static void LoadIndexedEntries(DataTable inputTable, string rowFilter, RegistryKey subKey)
        {
            for (int i = 0; i <= 5; i++)
            {
                DataRow row = inputTable.NewRow();
                foreach (DataColumn col in inputTable.Columns)
                {
                    row[col.ColumnName] = subKey == null ? DBNull.Value : subKey.GetValue(col.ColumnName.Replace("X", i.ToString()), 0);
                }
                row[rowFilter] = i;
                inputTable.Rows.Add(row);
            }
        }

        public static bool LoadSettingsFromRegistry(dsSettings ds, IEnumerable<string> excludeTables)
        {
            // One-time migration. When the database is empty, HKLM values are copied in and
            // written out. After that, the database is the only source and the registry is
            // ignored.
            if (dataAccess.IsEmpty())
            {
                var keyName = @"SOFTWARE\BelveTro\";
                var rootKey = Registry.LocalMachine;
                foreach (DataTable dt in ds.Tables)
                {
                    if (excludeTables.Contains(dt.TableName))
                        continue;
                    var subKey = rootKey.OpenSubKey(keyName + dt.TableName);
                    // The six indexed rows are added even without a subkey (a fresh profile),
                    // so every library button and playlist folder has its row.
                    switch (dt.TableName)
                    {
                        case "LibraryButtons":
                            LoadIndexedEntries(dt, "ButtonNo", subKey);
                            // The continue skips the single-row load below.
                            continue;
                        case "PlaylistFolders":
                            LoadIndexedEntries(dt, "PlaylistNo", subKey);
                            continue;
                    }
                    // A missing subkey leaves any other table without rows.
                    if (subKey != null)
                    {
                        var row = dt.NewRow();
                        foreach (DataColumn col in dt.Columns)
                        {
                            // A missing value is stored as 0, so each column type must accept 0.
                            row[col.ColumnName] = subKey.GetValue(col.ColumnName, 0);
                        }
                        dt.Rows.Add(row);
                    }
                }
                dataAccess.WriteSettings(ds, null, excludeTables);
                // Read back, so a section without a registry subkey gets its row of defaults.
                ds.Clear();
                dataAccess.ReadSettings(ds);
            }
            else
            {
                dataAccess.ReadSettings(ds);
            }

            // A section with no stored value at all (FileLocations of a fresh profile) still gets
            // the one row the pages bind to.
            foreach (DataTable dt in ds.Tables)
            {
                if (dt.Rows.Count == 0 && !excludeTables.Contains(dt.TableName) && dt.TableName != "LibraryButtons" && dt.TableName != "PlaylistFolders")
                    dt.Rows.Add(dt.NewRow());
            }

            // Always returns true; failures surface as exceptions.
            return true;
        }

        /// <summary>
        /// Expects at least six rows, at indexes 0..5. A shorter table throws
        /// IndexOutOfRangeException.
        /// </summary>
        static void SaveIndexedEntries(DataTable table, RegistryKey subKey)
        {
            for (int i = 0; i <= 5; i++)
            {
                foreach (DataColumn col in table.Columns)
                {
                    WriteColumnToRegistry(subKey, col.ColumnName.Replace("X", i.ToString()), col.DataType, table.Rows[i][col.ColumnName]);
                }
            }
        }

        /// <summary>
        /// Snimi dsSettings tablice u bazu postavki
        /// </summary>
        public static void SaveSettingsToRegistry(dsSettings ds, IEnumerable<string> excludeTables)
        {
            // Writes to the settings database only, not to the registry.
            dataAccess.WriteSettings(ds, null, excludeTables);
        }

        /// <summary>
        /// Writes given column value into given RegistryKey
        /// </summary>
        /// <param name="SubKey">Registry key in which value should be saved</param>
        /// <param name="ColumnName">Name of the column to be saved into the registry</param>
        /// <param name="ColumnType">Type of the column</param>
        public static void WriteColumnToRegistry(RegistryKey SubKey, string ColumnName, Type ColumnType, object Value)
        {
            // A bool is stored as a DWORD of 1 or 0. A DBNull bool fails on the unboxing cast.
            if (ColumnType == typeof(bool))
            {
                if ((bool)Value == true)
                    SubKey.SetValue(ColumnName, 1);
                else
                    SubKey.SetValue(ColumnName, 0);
            }
            else
            {
                // DBNull becomes 0 for int and "" for string. Any other type throws.
                if (Value == DBNull.Value)
                {
                    if (ColumnType == typeof(int))
                        SubKey.SetValue(ColumnName, 0);
                    else if (ColumnType == typeof(string))
                        SubKey.SetValue(ColumnName, "");
                    else
                        throw new Exception("za kolonu " + ColumnName + " sam dobio null vrijednost");
                }
                else
                    SubKey.SetValue(ColumnName, Value);
            }
        }
    }
}
