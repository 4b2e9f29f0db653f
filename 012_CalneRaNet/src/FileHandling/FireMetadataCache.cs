/*
 * Two stores that remember a FileMetaData and the file's last-modified time for each path, both
 * behind IMetadataCache. SqliteMetadataCache serves lookups from a dictionary and mirrors it in a
 * SQLite table. Its constructor creates the tables, wipes them on a cache-version change, and then
 * loads all rows into memory. Its Store updates memory first, then writes the row and trims the
 * table. MemoryMetadataCache holds entries in memory only and drops the entry stored longest ago
 * when it passes its cap. Both key paths case-insensitively and guard their dictionary with a
 * lock.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using RenreTra;

namespace CalneRaNet.FileHandling
{
    internal sealed class SqliteMetadataCache : IMetadataCache
    {
        private static readonly Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Built once and shared, because every Store and every loaded row goes through the same
        /// FileMetaData serializer.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(FileMetaData));

        // On connect, if the stored version differs from this constant the
        // cache is discarded.
        private const int CacheVersion = 2;

        // Cap the persisted cache. When the entry count exceeds this after a
        // write, the least-recently-fetched rows are evicted (see EvictOldest below).
        private const int MaxEntries = 10000;

        private readonly string _connectionString;
        private readonly object _lock = new object();
        /// <summary>
        /// Lookups are served only from this dictionary; the table is read once, at construction.
        /// Paths that differ only in case share one entry here. The table's TEXT primary key
        /// compares exactly, though, so such paths can be two rows, and the row read last wins on
        /// load.
        /// </summary>
        private readonly Dictionary<string, CacheEntry> _cache
            = new Dictionary<string, CacheEntry>(StringComparer.OrdinalIgnoreCase);

        private sealed class CacheEntry
        {
            internal FileMetaData MetaData;
            internal DateTime     FileLastModified;
        }

        /// <summary>
        /// Order matters: InitializeDatabase must run before LoadAll, so the tables exist and any
        /// version discard happens before rows are read into memory.
        /// </summary>
        public SqliteMetadataCache(string dbPath)
        {
            if (string.IsNullOrEmpty(dbPath))
                throw new ArgumentNullException(nameof(dbPath));

            _connectionString = DataPaths.SqliteConnectionString(dbPath, "Version=3");
            InitializeDatabase();
            LoadAll();
        }

        public FileMetaData GetCached(string filePath)
        {
            if (string.IsNullOrEmpty(filePath)) return null;
            lock (_lock)
            {
                return _cache.ContainsKey(filePath) ? _cache[filePath].MetaData : null;
            }
        }

        /// <summary>
        /// Returns DateTime.MinValue for an unknown path, which compares earlier than any real
        /// timestamp.
        /// </summary>
        public DateTime GetLastModified(string filePath)
        {
            lock (_lock)
            {
                return _cache.ContainsKey(filePath)
                    ? _cache[filePath].FileLastModified
                    : DateTime.MinValue;
            }
        }

        /// <summary>
        /// Memory is updated before the database write. A failed write is logged, not thrown, so
        /// the new entry stays visible for this process while the table keeps its previous row, if
        /// any.
        /// </summary>
        public void Store(string filePath, FileMetaData metadata, DateTime fileLastModified)
        {
            // Update in-memory cache immediately
            lock (_lock)
            {
                _cache[filePath] = new CacheEntry
                {
                    MetaData         = metadata,
                    FileLastModified = fileLastModified,
                };
            }

            // Persist to SQLite
            try
            {
                string xml  = SerializeMetadata(metadata);
                // Stored in the round-trip format so LoadAll can restore the same DateTimeKind.
                string fmt  = fileLastModified.ToString("o");
                // time_fetched is set on every Store and never on GetCached, so eviction order
                // follows the last store time. The round-trip "o" form of a UTC time sorts as text
                // in time order, which the ORDER BY in EvictOldest relies on.
                string now  = DateTime.UtcNow.ToString("o");

                using (var conn = new SQLiteConnection(_connectionString))
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        // INSERT OR REPLACE keyed on file_path turns a repeat Store of the exact
                        // same path into an overwrite rather than a constraint error.
                        cmd.CommandText = @"INSERT OR REPLACE INTO metadata_cache
                            (file_path, metadata_xml, file_last_modified, time_fetched)
                            VALUES (@file_path, @metadata_xml, @file_last_modified, @time_fetched)";
                        cmd.Parameters.AddWithValue("@file_path",          filePath);
                        cmd.Parameters.AddWithValue("@metadata_xml",       xml);
                        cmd.Parameters.AddWithValue("@file_last_modified", fmt);
                        cmd.Parameters.AddWithValue("@time_fetched",       now);
                        cmd.ExecuteNonQuery();
                    }

                    // Runs after each successful insert, so the table holds at most MaxEntries
                    // rows once a Store completes.
                    EvictOldest(conn);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "SqliteMetadataCache: failed to persist '{0}'", filePath);
            }
        }

        // Keeps the persisted cache at or below MaxEntries by deleting the
        // least-recently-fetched rows.
        private void EvictOldest(SQLiteConnection conn)
        {
            using (var countCmd = conn.CreateCommand())
            {
                countCmd.CommandText = "SELECT COUNT(*) FROM metadata_cache";
                long count = (long)countCmd.ExecuteScalar();
                if (count <= MaxEntries) return;

                // Only the table is trimmed; deleted rows stay in the in-memory dictionary until
                // the process restarts. Example: 10003 rows gives an excess of 3, so the three
                // rows with the earliest time_fetched are deleted.
                long excess = count - MaxEntries;
                countCmd.CommandText = @"DELETE FROM metadata_cache WHERE file_path IN (
                    SELECT file_path FROM metadata_cache ORDER BY time_fetched ASC LIMIT @excess)";
                countCmd.Parameters.AddWithValue("@excess", excess);
                int removed = countCmd.ExecuteNonQuery();

                Logger.Info("SqliteMetadataCache: evicted {0} oldest entries", removed);
            }
        }

        /// <summary>
        /// CREATE TABLE IF NOT EXISTS lets this run on every start against a new or an existing
        /// file. cache_meta is a key/value table that holds the cache_version row written by
        /// DiscardIfVersionChanged.
        /// </summary>
        private void InitializeDatabase()
        {
            using (var conn = new SQLiteConnection(_connectionString))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = @"CREATE TABLE IF NOT EXISTS metadata_cache (
                        file_path          TEXT PRIMARY KEY,
                        metadata_xml       TEXT NOT NULL,
                        file_last_modified TEXT NOT NULL,
                        time_fetched       TEXT NOT NULL
                    )";
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = @"CREATE TABLE IF NOT EXISTS cache_meta (
                        key   TEXT PRIMARY KEY,
                        value TEXT NOT NULL
                    )";
                    cmd.ExecuteNonQuery();
                }
                DiscardIfVersionChanged(conn);
            }
        }

        // If the stored cache version differs from CacheVersion, drop every row
        // and persist the new version. Called from InitializeDatabase (which runs
        // before LoadAll), so the discard is observed by the in-memory load too.
        private void DiscardIfVersionChanged(SQLiteConnection conn)
        {
            // The versions are compared as text, so the stored value must match exactly. A new
            // database has no row, so stored stays null and counts as a change.
            string expected = CacheVersion.ToString(CultureInfo.InvariantCulture);

            string stored = null;
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT value FROM cache_meta WHERE key = 'cache_version'";
                object val = cmd.ExecuteScalar();
                if (val != null && val != DBNull.Value) stored = val.ToString();
            }

            if (stored == expected) return;

            using (var cmd = conn.CreateCommand())
            {
                // Only metadata_cache rows are dropped and the schema is left as it is, so a
                // version change clears content but does not alter columns.
                cmd.CommandText = "DELETE FROM metadata_cache";
                int removed = cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT OR REPLACE INTO cache_meta (key, value) VALUES ('cache_version', @value)";
                cmd.Parameters.AddWithValue("@value", expected);
                cmd.ExecuteNonQuery();

                Logger.Info("SqliteMetadataCache: cache version {0} -> {1}, discarded {2} entries",
                    stored ?? "(none)", expected, removed);
            }
        }

        /// <summary>
        /// Runs only from the constructor, before the instance is reachable elsewhere, so it fills
        /// _cache without taking the lock. A row that fails to deserialize or parse is logged and
        /// skipped. A failure of the query itself is logged and keeps whatever rows were already
        /// loaded.
        /// </summary>
        private void LoadAll()
        {
            var sw = Stopwatch.StartNew();
            try
            {
                using (var conn = new SQLiteConnection(_connectionString))
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = "SELECT file_path, metadata_xml, file_last_modified FROM metadata_cache";
                        using (var reader = cmd.ExecuteReader())
                        {
                            int loaded = 0, failed = 0;
                            while (reader.Read())
                            {
                                string filePath = reader.GetString(0);
                                string xml      = reader.GetString(1);
                                string modified = reader.GetString(2);

                                try
                                {
                                    FileMetaData meta = DeserializeMetadata(xml);
                                    // RoundtripKind restores the Kind encoded in the "o" string
                                    // written by Store; for example, a trailing Z gives a Utc
                                    // value.
                                    var dt = DateTime.Parse(modified, null,
                                        DateTimeStyles.RoundtripKind);
                                    _cache[filePath] = new CacheEntry
                                    {
                                        MetaData         = meta,
                                        FileLastModified = dt,
                                    };
                                    loaded++;
                                }
                                catch (Exception ex)
                                {
                                    Logger.Warn(ex, "SqliteMetadataCache: failed to deserialize '{0}'", filePath);
                                    failed++;
                                }
                            }
                            sw.Stop();
                            // Keeps the per-entry average from dividing by zero when nothing was
                            // loaded.
                            double perEntry = loaded > 0 ? (double)sw.ElapsedMilliseconds / loaded : 0;
                            Logger.Info("SqliteMetadataCache: loaded {0} entries, {1} failed, {2}ms total, {3:F3}ms/entry",
                                loaded, failed, sw.ElapsedMilliseconds, perEntry);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "SqliteMetadataCache: failed to load from database");
            }
        }

        private static string SerializeMetadata(FileMetaData metadata)
        {
            using (var sw = new StringWriter())
            {
                Serializer.Serialize(sw, metadata);
                return sw.ToString();
            }
        }

        private static FileMetaData DeserializeMetadata(string xml)
        {
            using (var sr = new StringReader(xml))
                return (FileMetaData)Serializer.Deserialize(sr);
        }
    }

    /// <summary>
    /// Process-lifetime cache with no persistence. Each Store stamps TimeFetched with the current
    /// local time, and GetCached does not refresh it, so eviction removes the entry stored longest
    /// ago.
    /// </summary>
    internal sealed class MemoryMetadataCache : IMetadataCache
    {
        private static readonly Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        private const int MaxCacheSize = 50000;

        private readonly object _cacheLock = new object();
        private readonly Dictionary<string, CacheData> _dataCache = new Dictionary<string, CacheData>(StringComparer.OrdinalIgnoreCase);

        public FileMetaData GetCached(string filePath)
        {
            if (string.IsNullOrEmpty(filePath)) return null;
            lock (_cacheLock)
            {
                if (!_dataCache.ContainsKey(filePath))
                    return null;

                return _dataCache[filePath].MetaData;
            }
        }
        public DateTime GetLastModified(string filePath)
        {
            lock (_cacheLock)
            {
                if (!_dataCache.ContainsKey(filePath))
                    return DateTime.MinValue;

                return _dataCache[filePath].FileLastModified;
            }
        }
        public void Store(string filePath, FileMetaData metadata, DateTime fileLastModified)
        {
            lock (_cacheLock)
            {
                _dataCache[filePath] = new CacheData
                {
                    FileName = filePath,
                    MetaData = metadata,
                    TimeFetched = DateTime.Now,
                    FileLastModified = fileLastModified
                };

                // Called inside the lock after every insert. One Store adds at most one entry, so
                // removing one entry is enough to get back to the cap. Example: the 50001st
                // distinct path raises the count to 50001, and one entry is dropped, leaving
                // 50000. Replacing an existing path never grows the count.
                KeepCacheSizeUnderControl();
            }
        }

        /// <summary>
        /// A linear scan over all entries for the earliest TimeFetched. It starts from the current
        /// time, so any entry stored earlier replaces the candidate.
        /// </summary>
        private void KeepCacheSizeUnderControl()
        {
            if (_dataCache.Count > MaxCacheSize)
            {
                DateTime datetime = DateTime.Now;
                string leastUsedFile = null;

                foreach (var item in _dataCache.Values)
                {
                    if (item.TimeFetched < datetime)
                    {
                        leastUsedFile = item.FileName;
                        datetime = item.TimeFetched;
                    }
                }

                Logger.Info("MemoryMetadataCache removing '{0}' dated {1}", leastUsedFile, datetime);
                _dataCache.Remove(leastUsedFile);
            }
        }

        private sealed class CacheData
        {
            /// <summary>
            /// Holds the key again so the eviction scan over Values can name the entry to remove.
            /// </summary>
            internal string FileName;
            internal FileMetaData MetaData;
            internal DateTime TimeFetched;
            internal DateTime FileLastModified;
        }
    }
}
