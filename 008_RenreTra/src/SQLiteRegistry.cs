/*
 * Stores registry-style values as rows of a single SQLite table named registry, keyed by the
 * prefix plus the key with every SOFTWARE\BelveTro\ removed. One connection is opened in the
 * constructor and held for the object's lifetime. VerifyKey and CreateKey always return true, and
 * Open only sets the prefix. Failures are written to standard error and reported as false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.SQLite;
using Microsoft.Win32.SafeHandles;

public class SQLiteRegistry
{

    private SQLiteConnection db;

    private string keyPrefix;
	public SQLiteRegistry(string dbPath = "registry.db")
	{

			    // dbPath is used as given, not joined to the profile directory. A UNC path gets
			    // its leading backslashes doubled.
			    string connectionString =RenreTra.DataPaths.SqliteConnectionString(dbPath, "");
			    db = new SQLiteConnection(connectionString);
			    db.Open();

			    CreateTable(db);

    }

    public static void CreateTable(SQLiteConnection db)
    {
	    // Making the key the primary key allows at most one row per key, which REPLACE relies on.
	    SQLiteCommand command = new SQLiteCommand("CREATE TABLE IF NOT EXISTS registry (key TEXT PRIMARY KEY,value TEXT);", db);
	    command.ExecuteNonQuery();
	    command.Dispose();
    }


    public string KeyPrefix
    {
	    get
	    {
		    return keyPrefix;
	    }
	    set
	    {
		    keyPrefix = value;
	    }
    }

    public bool VerifyKey(string keyPath)
    {
	    return true;
    }

    public bool CreateKey(string keyPath)
    {
	    return true;
    }

    public bool Open(string keyPath)
    {
	    keyPrefix = keyPath;
	    return true;
    }

    public bool Write(string key, object value)
    {
            // The prefix is joined without a separator: "SOFTWARE\BelveTro\Player\" + "Volume" is
            // stored as "Player\Volume".
            string prefixedKey = KeyPrefix + key;
		return WriteDbRegistryValue(db, prefixedKey, value);
    }


    public static bool WriteDbRegistryValue(SQLiteConnection db, string prefixedKey, object value)
        {
            // Every occurrence of SOFTWARE\BelveTro\ is removed from the key before it is stored.
            prefixedKey = prefixedKey.Replace("SOFTWARE\\BelveTro\\", "");

            try
            {
                using (var cmd = db.CreateCommand())
                {
                    // REPLACE removes any row with the same key before inserting, so writing again
                    // overwrites the value.
                    cmd.CommandText = "REPLACE INTO registry (key, value) VALUES (@key, @value)";
                    cmd.Parameters.AddWithValue("@key", prefixedKey);

                    if (value == null)
                    {
                        cmd.Parameters.AddWithValue("@value", null);
                    }
                    else if (value is int)
                    {
                        // Ints are stored as decimal text.
                        cmd.Parameters.AddWithValue("@value", ((int)value).ToString());
                    }
                    else if (value is string)
                    {
                        cmd.Parameters.AddWithValue("@value", value);
                    }
                    else if (value is byte[])
                    {
                        cmd.Parameters.AddWithValue("@value", value);
                    }
                    else
                    {
                        // Any other type, such as long or bool, ends up in the catch and returns
                        // false.
                        throw new ArgumentException("Unsupported value type");
                    }

                    cmd.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Error writing to the registry: " + ex.Message);
                return false;
            }


        }


    public bool Read(string key, out byte[] buffer)
    {
	    // This must normalise the key exactly as Write does, or stored values are not found.
	    string prefixedKey = (keyPrefix + key).Replace("SOFTWARE\\BelveTro\\", "");
	    buffer = null;

	    try
	    {
		    // Query the value from the SQLite database
		    using (SQLiteCommand command = new SQLiteCommand("SELECT value FROM registry WHERE key = @key", db))
		    {
			    command.Parameters.AddWithValue("@key", prefixedKey);

			    using (SQLiteDataReader reader = command.ExecuteReader())
			    {
				    // The primary key means at most one row can match.
				    if (reader.Read())
				    {
					    // Get the BLOB data as a stream
					    using (MemoryStream ms = new MemoryStream())
					    {
						    reader.GetStream(0).CopyTo(ms);
						    buffer = ms.ToArray();
						    return true;
					    }
				    }
				    else
				    {
					    // Value not found
					    return false;
				    }
			    }
		    }
	    }
	    catch (Exception ex)
	    {
		    Console.Error.WriteLine("Error reading from the registry: " + ex.Message);
		    return false;
	    }

    }

    public bool DeleteValue(string key)
    {
	    string prefixedKey = (keyPrefix + key).Replace("SOFTWARE\\BelveTro\\", "");
	    try
	    {
		    using (SQLiteCommand command = new SQLiteCommand("DELETE FROM registry WHERE key = @key", db))
		    {
			    command.Parameters.AddWithValue("@key", prefixedKey);
			    // Deleting a key that does not exist still returns true.
			    command.ExecuteNonQuery();
			    return true;
		    }
	    }
	    catch (Exception ex)
	    {
		    Console.Error.WriteLine("Error deleting registry value: " + ex.Message);
		    return false;
	    }
    }








}
