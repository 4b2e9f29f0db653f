using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using RenreTra;

namespace BelveTro.ControlPanel
{
    /// <summary>
    /// Sprema i učitava jednu tablicu DataSeta u tekstualnu .cfg datoteku u direktoriju profila:
    /// jedan redak tablice po liniji, vrijednosti stupaca redom odvojene separatorom (npr.
    /// "E:\NTFS\;F:\MEDIJI\" za ReplaceDirPairs, što čita DirSubstitution u CalneRaNetu).
    /// </summary>
    public class FileLoaderSaver
    {
        public static void SaveToFile(DataSet ds, string tableName, string separator, string fileName)
        {
            DataTable table = ds.Tables[tableName];
            List<string> lines = new List<string>();
            foreach (DataRow row in table.Rows)
            {
                // Obrisani reci se ne spremaju.
                if (row.RowState == DataRowState.Deleted)
                    continue;
                string[] values = new string[table.Columns.Count];
                for (int i = 0; i < table.Columns.Count; i++)
                    values[i] = Convert.ToString(row[i]);
                lines.Add(string.Join(separator, values));
            }
            File.WriteAllLines(DataPaths.AddFilenameToDataPath(fileName), lines.ToArray());
        }

        /// <summary>
        /// Dodaje u tablicu po jedan redak za svaku nepraznu liniju datoteke. Ako datoteke nema,
        /// tablica ostaje kakva jest.
        /// </summary>
        public static void LoadFromFile(DataSet ds, string tableName, string separator, string fileName)
        {
            string path = DataPaths.AddFilenameToDataPath(fileName);
            if (!File.Exists(path))
                return;
            DataTable table = ds.Tables[tableName];
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Length == 0)
                    continue;
                string[] values = line.Split(new string[] { separator }, StringSplitOptions.None);
                DataRow row = table.NewRow();
                for (int i = 0; i < values.Length && i < table.Columns.Count; i++)
                    row[i] = values[i];
                table.Rows.Add(row);
            }
            table.AcceptChanges();
        }
    }
}
