/*
 * Copies a play history table that another process writes into a named shared-memory mapping. The
 * table is a map from song id to the unix seconds of its last play, and access is guarded by a
 * named mutex. Refresh opens the mapping lazily, waits briefly for the mutex, validates the record
 * count, reads the records into a scratch dictionary and swaps it in. Classify then buckets a song
 * by the age of its last play into one of IntervalCount intervals. Warnings are limited to one per
 * minute, and the "unavailable" message is logged once per outage.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Threading;

namespace CalneRaNet
{
    /// <summary>
    /// Citac BelveTroeve povijesti sviranja iz shared memory regiona.
    /// Layout: [count:4][zapisi po RecordSize bajtova: songid:4, unixsec:8, ...].
    /// Ovdje se samo cachira; presude pripadaju pozivatelju.
    /// </summary>
    public class SongHistoryReader : IDisposable
    {
        private const string DefaultSharedMemoryName = "SongHistoryShared";
        /// <summary>
        /// Only the first 12 bytes of each record are read: the id and the timestamp.
        /// </summary>
        private const int RecordSize = 18;
        private const int MutexWaitMs = 250;
        public const int IntervalCount = 3;

        private readonly string _mappingName;
        private readonly string _mutexName;

        private MemoryMappedFile _mapping;
        private MemoryMappedViewAccessor _view;
        private Mutex _mutex;
        private bool _unavailableLogged;
        private bool _disposed;

        private Dictionary<int, long> _lastPlayed = new Dictionary<int, long>();
        private Dictionary<int, long> _scratch = new Dictionary<int, long>();
        private readonly TimeSpan[] _intervals = new TimeSpan[IntervalCount];
        private readonly int[] _intervalHours = new int[IntervalCount];
        private DateTime _lastMutexTimeoutLog = DateTime.MinValue;
        private DateTime _lastReadErrorLog = DateTime.MinValue;
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        private static readonly TimeSpan ErrorLogInterval = TimeSpan.FromSeconds(60);

        public SongHistoryReader(string sharedMemoryName, int[] intervalHours)
        {
            var source = string.IsNullOrEmpty(sharedMemoryName)
                ? DefaultSharedMemoryName
                : sharedMemoryName;
            // For example, "Local\Foo" becomes "LOCAL_FOO", and the mutex name is that value with
            // "MUTEX" appended.
            _mappingName = source.Replace('\\', '_').ToUpperInvariant();
            _mutexName = _mappingName + "MUTEX";
            SetIntervals(intervalHours);
        }

        public bool IsActive { get { return _mapping != null; } }
        public int Count { get { return _lastPlayed.Count; } }
        public string MappingName { get { return _mappingName; } }

        public void SetIntervals(int[] intervalHours)
        {
            for (int i = 0; i < IntervalCount; i++)
            {
                // Missing or non-positive entries fall back to i*24+1 hours. For example, {2, 0}
                // gives 2, 25 and 49.
                var hours = intervalHours != null && i < intervalHours.Length && intervalHours[i] > 0
                    ? intervalHours[i]
                    : i * 24 + 1;
                _intervalHours[i] = hours;
                _intervals[i] = TimeSpan.FromHours(hours);
            }
        }

        public string DescribeIntervals()
        {
            // With the defaults this returns "1/25/49".
            return string.Join("/", _intervalHours);
        }

        /// <summary>
        /// Osvježava cache iz shared memorije. Vraća true ako se tablica promijenila.
        /// Best effort: bez BelveTroa cache ostaje prazan.
        /// </summary>
        public bool Refresh()
        {
            if (_disposed)
            {
                return false;
            }

            if (!IsActive)
            {
                OpenIfNeeded();
                if (!IsActive)
                {
                    return false;
                }
            }

            var mutexAcquired = false;

            try
            {
                // Waits at most 250ms. On timeout the previous cache is kept and Refresh reports
                // no change.
                mutexAcquired = _mutex.WaitOne(MutexWaitMs);
            }
            catch (AbandonedMutexException)
            {
                // Vlasnik je ugušen dok je držao mutex — shared memorija je
                // konzistentna dovoljno da se iščita.
                mutexAcquired = true;
            }

            if (!mutexAcquired)
            {
                // Timeout warnings are logged at most once per ErrorLogInterval (60 seconds).
                if (DateTime.UtcNow - _lastMutexTimeoutLog > ErrorLogInterval)
                {
                    Log.Warn("HISTORY: mutex timeout ms={0} name={1}", MutexWaitMs, _mutexName);
                    _lastMutexTimeoutLog = DateTime.UtcNow;
                }
                return false;
            }

            try
            {
                var count = _view.ReadInt32(0L);
                // Caps count at the number of whole records that fit after the 4-byte header. For
                // example, a capacity of 1804 allows at most 100 records.
                var limit = (_view.Capacity - 4L) / RecordSize;
                if (count < 0 || count > limit)
                {
                    if (DateTime.UtcNow - _lastReadErrorLog > ErrorLogInterval)
                    {
                        Log.Warn("HISTORY: neispravan count={0} max={1} name={2}", count, limit, _mappingName);
                        _lastReadErrorLog = DateTime.UtcNow;
                    }
                    return false;
                }

                _scratch.Clear();
                var pos = 4L;
                for (int i = 0; i < count; i++)
                {
                    var id = _view.ReadInt32(pos);
                    var unixSec = _view.ReadInt64(pos + 4);
                    // If an id appears more than once, the last record read wins.
                    _scratch[id] = unixSec;
                    pos += RecordSize;
                }

                // The comparison must happen before the swap, while _lastPlayed still holds the
                // previous table.
                var changed = !SameTable(_scratch);

                // dva rječnika menja uloge — nema alokacije po osvježavanju
                var spare = _lastPlayed;
                _lastPlayed = _scratch;
                _scratch = spare;
                return changed;
            }
            catch (Exception ex)
            {
                if (DateTime.UtcNow - _lastReadErrorLog > ErrorLogInterval)
                {
                    Log.Warn(ex, "HISTORY: citanje shared memorije nije uspjelo name={0}", _mappingName);
                    _lastReadErrorLog = DateTime.UtcNow;
                }
                return false;
            }
            finally
            {
                // The mutex is released only if this call holds it, which includes the
                // abandoned-mutex case.
                if (mutexAcquired)
                {
                    _mutex.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Vraća redni broj (1..IntervalCount) prvog intervala unutar kojeg je skladba
        /// zadnji put svirana. Nepoznata skladba ili starija od svih intervala daje 0.
        /// </summary>
        public int Classify(int songId, DateTime nowUtc)
        {
            if (!_lastPlayed.ContainsKey(songId))
            {
                return 0;
            }

            // For example, with intervals 1/25/49, a play 30 hours ago is not under 1 or 25 but is
            // under 49, so the result is 3; a play 60 hours ago gives 0.
            var last = DateTimeOffset.FromUnixTimeSeconds(_lastPlayed[songId]).UtcDateTime;
            var age = nowUtc - last;
            for (int i = 0; i < IntervalCount; i++)
            {
                if (age < _intervals[i])
                {
                    return i + 1;
                }
            }
            return 0;
        }

        public void Dispose()
        {
            // Once this is set, Refresh returns false and never reopens the mapping.
            _disposed = true;
            Close();
        }

        private void OpenIfNeeded()
        {
            try
            {
                // A view with offset 0 and size 0 maps the whole region, read-only.
                _mapping = MemoryMappedFile.OpenExisting(_mappingName, MemoryMappedFileRights.Read);
                _view = _mapping.CreateViewAccessor(0L, 0L, MemoryMappedFileAccess.Read);
                _mutex = Mutex.OpenExisting(_mutexName);
            }
            catch (Exception ex) when (ex is FileNotFoundException
                || ex is WaitHandleCannotBeOpenedException
                || ex is UnauthorizedAccessException
                || ex is IOException)
            {
                // očekivano kad BelveTro ne radi — tiho, uz informacijski jednokratni log
                Close();
                if (!_unavailableLogged)
                {
                    Log.Info("HISTORY: shared memory nedostupna name={0} (BelveTro ne radi?) razlog={1}", _mappingName, ex.GetType().Name);
                    _unavailableLogged = true;
                }
                return;
            }
            catch (Exception ex)
            {
                Close();
                Log.Warn(ex, "HISTORY: otvaranje shared memorije nije uspjelo name={0}", _mappingName);
                return;
            }

            // Clearing the flag lets a later outage be logged again.
            _unavailableLogged = false;
            Log.Info("HISTORY: shared memory otvorena name={0} mutex={1} capacity={2}", _mappingName, _mutexName, _view.Capacity);
        }

        private void Close()
        {
            // Also used to undo a partial open, which leaves IsActive false so the next Refresh
            // tries again.
            if (_view != null)
            {
                _view.Dispose();
                _view = null;
            }

            if (_mapping != null)
            {
                _mapping.Dispose();
                _mapping = null;
            }

            if (_mutex != null)
            {
                _mutex.Dispose();
                _mutex = null;
            }
        }

        private bool SameTable(Dictionary<int, long> fresh)
        {
            // A different count means a different table; otherwise every key and value must match.
            if (_lastPlayed.Count != fresh.Count)
            {
                return false;
            }

            foreach (var kvp in fresh)
            {
                if (!_lastPlayed.ContainsKey(kvp.Key) || _lastPlayed[kvp.Key] != kvp.Value)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
