/*
 * Caches audio durations in milliseconds, keyed by lowercased path plus last-write time and size,
 * so any change to a file's timestamp or length produces a new key and forces a fresh decode.
 * GetDuration maps the caller's path through the installed mapper, checks the file on disk and
 * looks up the concurrent RAM dictionary. On a miss it decodes the file with SimpleAudioPlayer,
 * stores the result in RAM and appends it as one tab-separated line to a text file. The single
 * instance loads that file on first access and, when the file has not been written for seven days,
 * rewrites it keeping only entries whose files still match on disk. Per-path hit and miss counts
 * with timings are kept alongside and logged as a summary on Dispose.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using NLog;
using BelveTro.Common;
using RenreTra;

namespace PlanBrowser
{
    /// <summary>
    /// In-RAM + on-disk cache for audio file durations.
    /// 
    /// PATH MAPPING:
    /// ----------------
    /// Callers MAY install a path mapping function using
    /// <see cref="SetPathMapper(Func{string,string})"/>.
    /// If a mapper is installed, <see cref="GetDuration(string)"/> will resolve
    /// the logical/relative path to a physical path *before* performing cache key
    /// generation and filesystem checks.
    /// </summary>
    public sealed class AudioFileCache : IDisposable
    {
        // -------------------------------------------------------------------------
        // Constants
        // -------------------------------------------------------------------------
        private static readonly NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Field delimiter of the cache file, where each line holds exactly five fields: path,
        /// last-write time, size, duration and cached time.
        /// </summary>
        private const string SEPARATOR = "\t";
        private static readonly string CACHE_FILE = RenreTra.DataPaths.AddFilenameToDataPath(@"Cache\audiofile_cache.txt");
        /// <summary>
        /// Compared against the cache file's own last-write time at startup; since every append
        /// also updates that time, the rebuild only happens after seven days with no new entries
        /// written.
        /// </summary>
        private readonly TimeSpan MAX_FILE_AGE = TimeSpan.FromDays(7);

        // -------------------------------------------------------------------------
        // Singleton bootstrap
        // -------------------------------------------------------------------------
        private static readonly Lazy<AudioFileCache> _instance = new Lazy<AudioFileCache>(
            () => new AudioFileCache(),
            LazyThreadSafetyMode.ExecutionAndPublication);

        /// <summary>
        /// The first read runs the private constructor, which loads and possibly rebuilds the disk
        /// cache on the calling thread; the Lazy mode makes concurrent first readers wait for that
        /// one construction.
        /// </summary>
        public static AudioFileCache Instance => _instance.Value;

        // -------------------------------------------------------------------------
        // Instance fields
        // -------------------------------------------------------------------------
        private readonly ConcurrentDictionary<string, AudioCacheEntry> _ramCache;
        /// <summary>
        /// Keyed by lowercased mapped path without time or size, so counts for one file add up
        /// across changes to it; files that are not found are counted here as misses.
        /// </summary>
        private readonly Dictionary<string, AccessMetrics> _accessMetrics;

        // one lock for the backing file and the RAM dict write-path
        private readonly object _fileLock = new object();

        // Dedicated lock for mapper access so mapper swap is atomic
        private readonly object _pathMapperLock = new object();
        // Callers can install a path mapper (e.g. PathReplacer)
        // Default mapper passes through the path unchanged.
        private Func<string, string> _pathMapper;
        private bool _disposed;

        // -------------------------------------------------------------------------
        // Constructor / bootstrap
        // -------------------------------------------------------------------------
        private AudioFileCache()
        {
            _ramCache = new ConcurrentDictionary<string, AudioCacheEntry>();
            _accessMetrics = new Dictionary<string, AccessMetrics>();
            // Set before InitializeCache because loading calls ApplyPathMapper on every stored
            // path.
            _pathMapper = p => p; // identity until the caller says otherwise
            InitializeCache();
        }

        // -------------------------------------------------------------------------
        // Path mapping API
        // -------------------------------------------------------------------------
        /// <summary>
        /// Installs a path mapping function so callers can use logical/relative paths,
        /// while the cache maps them to physical file system paths before calculating
        /// cache keys or performing file lookups.
        /// </summary>
        /// <remarks>
        /// IMPORTANT: The mapper must be deterministic and consistent across callers.
        /// 
        /// If a mapper is not set, paths are used as-is.
        /// </remarks>
        // wire PathReplacer → AudioFileCache._pathMapper
        internal void SetPathReplacer(PathReplacer replacer)
        {
            lock (_pathMapperLock)
            {
                if (replacer == null)
                {
                    _pathMapper = p => p;
                    Log.Debug("AudioFileCache: PathReplacer cleared (identity mapping)");
                }
                else
                {
                    // The lambda holds this replacer instance, so every later lookup calls its
                    // Apply until another mapper or replacer is set.
                    _pathMapper = p => replacer.Apply(p);
                    Log.Debug("AudioFileCache: PathReplacer installed. HasRules={0}", replacer.HasRules);
                }
            }
        }

        public void SetPathMapper(Func<string, string> mapper)
        {
            lock (_pathMapperLock)
            {
                // A null argument resets to identity, which is what the logged flag reports.
                _pathMapper = mapper ?? (p => p);
                Log.Debug("AudioFileCache: PathMapper installed. IsIdentity={0}", mapper == null);
            }
        }

        // -------------------------------------------------------------------------
        // Public API
        // -------------------------------------------------------------------------
        public AccessResult GetDuration(string filePath)
        {
            // Null or empty input returns Error without touching metrics.
            if (string.IsNullOrEmpty(filePath))
            {
                return AccessResult.Error;
            }

            // Apply path mapping (e.g., relative path -> physical path) before anything else.
            string mappedPath = ApplyPathMapper(filePath);

            // Lowercasing merges paths that differ only in case, e.g. C:\Audio\A.wav and
            // c:\audio\a.wav share one cache entry and one metrics record.
            string fileKey = mappedPath.ToLower();
            var sw = Stopwatch.StartNew();

            // 1) Validate the file first so that the key is deterministic for any given underlying file
            var fileInfo = ValidateFile(mappedPath);
            // A missing file is never cached, so the next call for it checks the disk again.
            if (!fileInfo.Exists)
            {
                sw.Stop();
                RecordMetrics(fileKey, false, sw.Elapsed);

                // Log the mapping context if useful
                if (!string.Equals(filePath, mappedPath, StringComparison.OrdinalIgnoreCase))
                {
                    Log.Warn("Audio file not found (mapped): {0} -> {1}", filePath, mappedPath);
                }
                else
                {
                    Log.Warn("Audio file not found: {0}", mappedPath);
                }

                return AccessResult.Error;
            }

            // Example key for a 1048576-byte file: the lowercased path, '|', the UTC last-write
            // time in round-trip "O" format, then '|1048576'. A rewrite that changes time or size
            // misses the old entry, which stays in RAM and in the file until a rebuild.
            string cacheKey = BuildCacheKey(fileKey, fileInfo.LastWriteTimeUtc, fileInfo.Length);

            // 2) Try RAM cache
            if (_ramCache.TryGetValue(cacheKey, out var cached))
            {
                sw.Stop();
                // On a hit the reported time covers mapping, the file check and the dictionary
                // lookup.
                RecordMetrics(fileKey, true, sw.Elapsed);
                Log.Debug("Audio cache HIT for {0}: Duration={1}ms, AccessTime={2}ms",
                    Path.GetFileName(mappedPath), cached.DurationMs, sw.Elapsed.TotalMilliseconds);
                return AccessResult.CacheHit(cached.DurationMs, sw.Elapsed);
            }

            // 3) Cache MISS: compute duration
            sw.Stop();
            // Only the decode is timed on a miss, so the returned AccessTime excludes the file
            // check.
            var calcSw = Stopwatch.StartNew();

            // A failed decode yields 0. It is returned as Error and not cached, so the next call
            // decodes the file again.
            int duration = CalculateWithSimpleAudioPlayer(mappedPath);

            calcSw.Stop();
            // A failed decode is recorded as a miss too, with its decode time.
            RecordMetrics(fileKey, false, calcSw.Elapsed);
            Log.Debug("Audio cache MISS for {0}: Duration={1}ms, SAP_Time={2}ms",
                Path.GetFileName(mappedPath), duration, calcSw.Elapsed.TotalMilliseconds);
            if (duration == 0)
                return AccessResult.Error;

            // Passing fileKey and the same FileInfo values makes AddToCache rebuild exactly the
            // cacheKey looked up above.
            var newEntry = CreateCacheEntry(fileKey, fileInfo, duration);
            AddToCache(newEntry);

            return AccessResult.CacheMiss(duration, calcSw.Elapsed);
        }

        /// <summary>
        /// Looks up the lowercased argument as given, without path mapping, so it matches only when
        /// the caller passes the mapped path; an unknown path yields an empty metrics object, not
        /// null.
        /// </summary>
        public AccessMetrics GetMetrics(string filePath)
        {
            var normalizedPath = filePath.ToLower();
            _accessMetrics.TryGetValue(normalizedPath, out var metrics);
            return metrics ?? new AccessMetrics();
        }

        public void LogSummaryStatistics()
        {
            // Totals are summed over all per-path records; with no accesses the hit rate is
            // reported as 0 instead of dividing by zero.
            var totalHits = _accessMetrics.Sum(m => m.Value.TotalHits);
            var totalMisses = _accessMetrics.Sum(m => m.Value.TotalMisses);
            var totalAccesses = totalHits + totalMisses;
            var overallHitRate = totalAccesses > 0 ? (float)totalHits / totalAccesses : 0;

            Log.Info("AudioFileCache Summary:");
            Log.Info("- Total cache entries: {0}", _ramCache.Count);
            Log.Info("- Total requests: {0}", totalAccesses);
            Log.Info("- Cache hits: {0}", totalHits);
            Log.Info("- Cache misses: {0}", totalMisses);
            Log.Info("- Hit rate: {0:P2}", overallHitRate);

            // Only paths with more than five recorded accesses, i.e. six or more, are listed.
            foreach (var metric in _accessMetrics.Where(m => m.Value.TotalHits + m.Value.TotalMisses > 5))
            {
                var data = metric.Value;
                Log.Info("- High-usage file {0}: Hits={1}, Misses={2}, HitRate={3:P2}",
                    Path.GetFileName(metric.Key), data.TotalHits, data.TotalMisses, data.HitRate);
            }
        }

        // -------------------------------------------------------------------------
        // Internal helpers
        // -------------------------------------------------------------------------
        private string ApplyPathMapper(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }

            try
            {
                Func<string, string> mapper;
                // The mapper reference is read under the lock but invoked outside it, so a slow
                // mapper does not block SetPathMapper and a swap only affects later calls.
                lock (_pathMapperLock)
                {
                    mapper = _pathMapper;
                }
                if (mapper == null)
                {
                    return path;
                }
                var mapped = mapper(path);
                // A null or empty mapping falls back to the original path rather than producing an
                // empty key.
                return string.IsNullOrEmpty(mapped) ? path : mapped;
            }
            catch (Exception ex)
            {
                Log.Warn(ex, "AudioFileCache: path mapping failed for '{0}'", path);
                // Fall back to the original path; callers should handle "not found".
                return path;
            }
        }

        private void InitializeCache()
        {
            Log.Info("Initializing AudioFileCache...");
            // Order matters: the RAM dictionary must be filled from the file before
            // CheckAndRebuildOldCache can validate and rewrite it.
            LoadCacheFromFile();
            CheckAndRebuildOldCache();
            Log.Info("AudioFileCache initialized with {0} entries", _ramCache.Count);
        }

        private FileInfo ValidateFile(string filePath)
        {
            try
            {
                return new FileInfo(filePath);
            }
            catch
            {
                return new FileInfo(filePath);
            }
        }

        private string BuildCacheKey(string filePathLower, DateTime lastModifiedUtc, long fileSize)
        {
            // The "O" format keeps full tick precision, so two writes within the same second still
            // give different keys.
            return $"{filePathLower}|{lastModifiedUtc:O}|{fileSize}";
        }

        private int CalculateWithSimpleAudioPlayer(string filePath)
        {
            try
            {
                // A new player is created per call; any exception is logged and turned into 0,
                // which GetDuration treats as an error.
                var sap = new SimpleAudioPlayer();
                sap.SetFile(filePath);
                return sap.GetLength();
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error calculating audio duration for {0}", filePath);
                return 0;
            }
        }

        private AudioCacheEntry CreateCacheEntry(string filePath, FileInfo fileInfo, int duration)
        {
            // FilePath receives the lowercased mapped path, so the file stores lowercase paths and
            // reloaded lines rebuild the same keys.
            return new AudioCacheEntry
            {
                FilePath = filePath,
                LastModified = fileInfo.LastWriteTimeUtc,
                FileSize = fileInfo.Length,
                DurationMs = duration,
                CachedDate = DateTime.UtcNow
            };
        }

        private void AddToCache(AudioCacheEntry entry)
        {
            string key = BuildCacheKey(entry.FilePath, entry.LastModified, entry.FileSize);
            // The RAM entry is visible to other threads before the disk append runs; a failed
            // append is only logged and the entry stays in RAM for this run.
            _ramCache[key] = entry;
            AppendToFile(entry);
        }

        private void AppendToFile(AudioCacheEntry entry)
        {
            lock (_fileLock)
            {
                try
                {
                    // Creates the Cache folder on first write and does nothing if it already
                    // exists.
                    Directory.CreateDirectory(Path.GetDirectoryName(CACHE_FILE));
                    var line = FormatCacheLine(entry);
                    // Append-only: when a file's time or size changes, its new measurement is
                    // added as a second line and the old line remains.
                    File.AppendAllText(CACHE_FILE, line + Environment.NewLine);
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "Error appending to cache file");
                }
            }
        }

        private string FormatCacheLine(AudioCacheEntry entry)
        {
            return string.Join(SEPARATOR,
                entry.FilePath,
                entry.LastModified.ToString("O"),
                entry.FileSize.ToString(),
                entry.DurationMs.ToString(),
                entry.CachedDate.ToString("O")
            );
        }

        private void LoadCacheFromFile()
        {
            // With no file yet the cache starts empty; nothing is created here.
            if (!File.Exists(CACHE_FILE)) return;

            Log.Info("Loading cache from file: {0}", CACHE_FILE);
            int validEntries = 0;
            int invalidLines = 0;

            lock (_fileLock)
            {
                // Lines are applied in file order, so when two lines produce the same key the
                // later one wins.
                foreach (var line in File.ReadAllLines(CACHE_FILE))
                {
                    if (string.IsNullOrWhiteSpace(line)) continue;

                    try
                    {
                        var entry = ParseCacheLine(line);
                        if (entry != null)
                        {
                            // Ensure loaded entries are also stored under mapped paths (if mapper is installed).
                            entry.FilePath = ApplyPathMapper(entry.FilePath);

                            string key = BuildCacheKey(entry.FilePath, entry.LastModified, entry.FileSize);
                            _ramCache[key] = entry;
                            validEntries++;
                        }
                        else
                        {
                            // A line that parses to null and a line that throws are both counted
                            // as skipped, and loading moves on to the next line.
                            invalidLines++;
                        }
                    }
                    catch
                    {
                        invalidLines++;
                        // skip malformed line
                    }
                }
            }

            Log.Info("Cache loading complete: {0} entries loaded, {1} lines skipped",
                validEntries, invalidLines);
        }

        private AudioCacheEntry ParseCacheLine(string line)
        {
            var parts = line.Split(new[] { SEPARATOR }, StringSplitOptions.None);
            // Missing or extra fields make the count differ from five, and the line is dropped.
            if (parts.Length != 5) return null;

            try
            {
                // RoundtripKind keeps the UTC kind written by the "O" format, so parsed times
                // equal FileInfo.LastWriteTimeUtc and BuildCacheKey yields identical key strings.
                return new AudioCacheEntry
                {
                    FilePath = parts[0],
                    LastModified = DateTime.Parse(parts[1], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind),
                    FileSize = long.Parse(parts[2]),
                    DurationMs = int.Parse(parts[3]),
                    CachedDate = DateTime.Parse(parts[4], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)
                };
            }
            catch
            {
                return null;
            }
        }

        private void CheckAndRebuildOldCache()
        {
            var fileInfo = new FileInfo(CACHE_FILE);
            if (!fileInfo.Exists) return;

            // Age is measured from the cache file's last write; the per-entry CachedDate is not
            // used by this check.
            if (DateTime.UtcNow - fileInfo.LastWriteTimeUtc > MAX_FILE_AGE)
            {
                Log.Info("Cache file is older than {0} days, rebuilding...", MAX_FILE_AGE.TotalDays);
                RebuildCache();
            }
        }

        private void RebuildCache()
        {
            var validEntries = new List<AudioCacheEntry>();

            Log.Info("Validating {0} cache entries...", _ramCache.Count);
            int validated = 0;

            // An entry is kept only if its mapped file still exists with exactly the stored write
            // time and length; an exception while checking drops the entry.
            foreach (var entry in _ramCache.Values)
            {
                try
                {
                    var mappedPath = ApplyPathMapper(entry.FilePath);
                    var fileInfo = new FileInfo(mappedPath);
                    if (fileInfo.Exists &&
                        fileInfo.LastWriteTimeUtc == entry.LastModified &&
                        fileInfo.Length == entry.FileSize)
                    {
                        // Make sure the stored path is the mapped one
                        entry.FilePath = mappedPath;

                        validEntries.Add(entry);
                        validated++;
                    }
                }
                catch
                {
                    // skip entry
                }
            }

            lock (_fileLock)
            {
                try
                {
                    // The file is rewritten first, and RAM is cleared and refilled only if that
                    // succeeds; an exception from the write skips the RAM reset.
                    File.WriteAllLines(CACHE_FILE, validEntries.Select(FormatCacheLine));
                    // The second count is taken before the RAM reset, e.g. "3/5" means two entries
                    // were dropped.
                    Log.Info("Cache rebuilt: {0}/{1} entries validated and saved",
                        validated, _ramCache.Count);

                    _ramCache.Clear();
                    foreach (var entry in validEntries)
                    {
                        // Keys are rebuilt because the stored path may have been replaced by its
                        // mapped form.
                        var key = BuildCacheKey(entry.FilePath, entry.LastModified, entry.FileSize);
                        _ramCache[key] = entry;
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "Error rebuilding cache file");
                }
            }
        }

        private void RecordMetrics(string filePath, bool wasCacheHit, TimeSpan accessTime)
        {
            // A metrics object is created on first use for a path and then updated in place.
            if (!_accessMetrics.TryGetValue(filePath, out var metrics))
            {
                metrics = new AccessMetrics();
                _accessMetrics[filePath] = metrics;
            }

            if (wasCacheHit)
            {
                metrics.TotalHits++;
                metrics.TotalCacheHitTime += accessTime;
            }
            else
            {
                metrics.TotalMisses++;
                metrics.TotalCacheMissTime += accessTime;
            }
        }

        public void Dispose()
        {
            // Only logs the summary: the cache stays usable and its file untouched, and repeated
            // calls log once.
            if (!_disposed)
            {
                LogSummaryStatistics();
                _disposed = true;
            }
        }
    }

    #region Supporting classes

    /// <summary>
    /// Holds one measured duration together with the write time and size it was measured against;
    /// path, time and size form the RAM key.
    /// </summary>
    public class AudioCacheEntry
    {
        public string FilePath { get; set; }
        public DateTime LastModified { get; set; }
        public long FileSize { get; set; }
        public int DurationMs { get; set; }
        public DateTime CachedDate { get; set; }
    }

    /// <summary>
    /// Instances come only from the three factories, which fix how hit, error and duration combine.
    /// </summary>
    public class AccessResult
    {
        public bool WasCacheHit { get; private set; }
        public int DurationMs { get; private set; }
        public TimeSpan AccessTime { get; private set; }
        public bool IsError { get; private set; }

        private AccessResult(bool wasCacheHit, int duration, TimeSpan accessTime, bool isError)
        {
            WasCacheHit = wasCacheHit;
            DurationMs = duration;
            AccessTime = accessTime;
            IsError = isError;
        }

        public static AccessResult CacheHit(int duration, TimeSpan accessTime)
        {
            return new AccessResult(true, duration, accessTime, false);
        }

        public static AccessResult CacheMiss(int duration, TimeSpan accessTime)
        {
            return new AccessResult(false, duration, accessTime, false);
        }

        /// <summary>
        /// A property, so each read builds a new instance with zero duration, zero time and IsError
        /// set.
        /// </summary>
        public static AccessResult Error => new AccessResult(false, 0, TimeSpan.Zero, true);
    }

    public class AccessMetrics
    {
        public int TotalHits { get; set; }
        public int TotalMisses { get; set; }
        public TimeSpan TotalCacheHitTime { get; set; }
        public TimeSpan TotalCacheMissTime { get; set; }

        /// <summary>
        /// Example: 3 hits and 1 miss give 0.75; no accesses give 0.
        /// </summary>
        public float HitRate =>
            (TotalHits + TotalMisses) > 0
            ? (float)TotalHits / (TotalHits + TotalMisses)
            : 0;

        /// <summary>
        /// Averages divide accumulated time by count, e.g. 30 ms over 3 hits gives 10 ms; a zero
        /// count gives TimeSpan.Zero.
        /// </summary>
        public TimeSpan AverageCacheHitTime =>
            TotalHits > 0
            ? TimeSpan.FromMilliseconds(TotalCacheHitTime.TotalMilliseconds / TotalHits)
            : TimeSpan.Zero;

        public TimeSpan AverageCacheMissTime =>
            TotalMisses > 0
            ? TimeSpan.FromMilliseconds(TotalCacheMissTime.TotalMilliseconds / TotalMisses)
            : TimeSpan.Zero;
    }

    #endregion
}
