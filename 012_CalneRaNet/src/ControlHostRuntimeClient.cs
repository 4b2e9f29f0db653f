/*
 * Watches one profile directory and keeps only settings-file events, collecting their paths in a
 * shared set and re-arming a one-shot timer on each hit. When the timer fires, the batch is
 * drained and posted to the dispatcher. Start must run before any change is seen, and Dispose
 * makes later callbacks do nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using NLog;
using RenreTra;

namespace CalneRaNet
{
    /// <summary>
    /// Tells the dispatcher when the profile's settings change on disk: registry.db and the .cfg
    /// files the Control Panel saves. Changes within half a second are gathered into one
    /// RuntimeSettingsChangedEvent with the list of changed files.
    /// </summary>
    internal sealed class ControlHostRuntimeClient : IDisposable
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        private const int DebounceMs = 500;

        private readonly string _profileName;
        private readonly RuntimeSettingsDispatcher _dispatcher;
        private readonly object _lock = new object();
        /// <summary>
        /// Full paths waiting for the next flush; the comparer ignores case, so one file reported
        /// with different casing counts once.
        /// </summary>
        private readonly HashSet<string> _changed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private FileSystemWatcher _watcher;
        private Timer _debounce;
        private bool _disposed;

        public ControlHostRuntimeClient(string profileName, RuntimeSettingsDispatcher dispatcher)
        {
            _profileName = profileName ?? throw new ArgumentNullException(nameof(profileName));
            _dispatcher = dispatcher ?? throw new ArgumentNullException(nameof(dispatcher));
        }

        /// <summary>Profile directory whose files are watched.</summary>
        private string ProfileDirectory => Path.Combine(DataPaths.GetDataRoot(), _profileName);

        public void Start()
        {
            lock (_lock)
            {
                // Calling Start again while watching, or after Dispose, does nothing.
                if (_disposed || _watcher != null)
                {
                    return;
                }
                string dir = ProfileDirectory;
                // Without the directory neither watcher nor timer is created, and Start can be
                // called again once the directory exists.
                if (!Directory.Exists(dir))
                {
                    Log.Info("Runtime postavke: direktorij profila ne postoji, promjene se ne prate: {0}", dir);
                    return;
                }
                // The timer starts disarmed; Note arms it, and Flush runs on a thread-pool thread
                // when it fires.
                _debounce = new Timer(_ => Flush(), null, Timeout.Infinite, Timeout.Infinite);
                _watcher = new FileSystemWatcher(dir)
                {
                    NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName | NotifyFilters.Size,
                    IncludeSubdirectories = false
                };
                _watcher.Changed += OnFileEvent;
                _watcher.Created += OnFileEvent;
                // For a rename only the new path is checked, so a file renamed to a .cfg name is
                // caught.
                _watcher.Renamed += (s, e) => Note(e.FullPath);
                _watcher.EnableRaisingEvents = true;
                Log.Info("Runtime postavke: pratim {0}", dir);
            }
        }

        private void OnFileEvent(object sender, FileSystemEventArgs e)
        {
            Note(e.FullPath);
        }

        private static bool IsSettingsFile(string path)
        {
            string name = Path.GetFileName(path);
            // Matches registry.db by exact name and anything ending in .cfg, ignoring case;
            // Audio.CFG passes, registry.db.bak does not.
            return string.Equals(name, "registry.db", StringComparison.OrdinalIgnoreCase)
                || string.Equals(Path.GetExtension(name), ".cfg", StringComparison.OrdinalIgnoreCase);
        }

        private void Note(string path)
        {
            if (!IsSettingsFile(path))
            {
                return;
            }
            lock (_lock)
            {
                if (_disposed)
                {
                    return;
                }
                _changed.Add(path);
                // Each event pushes the due time back to 500 ms, so changes at 0, 200 and 400 ms
                // give one flush at about 900 ms.
                _debounce.Change(DebounceMs, Timeout.Infinite);
            }
        }

        private void Flush()
        {
            List<string> files;
            lock (_lock)
            {
                if (_disposed || _changed.Count == 0)
                {
                    return;
                }
                // The set is copied and cleared under the lock, but Post runs outside it, so
                // changes arriving meanwhile start a new batch without waiting.
                files = _changed.ToList();
                _changed.Clear();
            }
            var settingsEvent = new RuntimeSettingsChangedEvent(Guid.NewGuid().ToString("N"), new List<string>(), files);
            bool handled = _dispatcher.Post(settingsEvent);
            Log.Info("Runtime postavke {0}: {1} -> {2}", settingsEvent.RequestId, string.Join(",", files.Select(Path.GetFileName)),
                handled ? "primijenjeno" : "nije primijenjeno");
        }

        public void Dispose()
        {
            lock (_lock)
            {
                // Once set, a timer callback that reaches the lock afterwards returns from Flush
                // without posting.
                _disposed = true;
                if (_watcher != null)
                {
                    _watcher.EnableRaisingEvents = false;
                    _watcher.Dispose();
                }
                _watcher = null;
                _debounce?.Dispose();
                _debounce = null;
            }
        }
    }
}
