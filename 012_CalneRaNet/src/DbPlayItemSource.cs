/*
 * Loads songs for a query through a database layer on a background thread, turns each song into a
 * parent play item followed by up to four hook items, and exposes the flattened list to a consumer
 * by index or id. ResetQuery clears live state, bumps a query token and starts BackgroundFetch.
 * BackgroundFetch builds a complete set of lists and lookups off-thread and stages them as a
 * pending result. Every consumer read first calls CommitPendingIfAny, which copies that result
 * into the live collections if its token is still current. Progress and refreshes reach the
 * consumer as queued change records, announced through an auto-reset wait handle and the DataReady
 * event; a timer-refreshed library cache serves category queries, and a dot-prefixed search text
 * filters parents by the field matching the sort key.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using CalneRaNet.DataAccess;
using CalneRaNet.DataAccess.Model;

namespace CalneRaNet
{
    /// <summary>
    /// Database-backed implementation of IPlayItemSource.
    /// Uses DataAccessLayer to load library data and build the play item tree
    /// </summary>
    internal sealed class DbPlayItemSource : IPlayItemSource
    {
        /// <summary>
        /// Class-wide NLog logger, shared by the instance methods and the static sort routine.
        /// </summary>
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        #region Fields

        /// <summary>
        /// Data access layer supplied by the constructor; null is rejected there, so later calls
        /// use it without a check.
        /// </summary>
        private readonly DataAccessLayer _dal;
        /// <summary>
        /// The saved-query set returned at construction; FetchSongs searches it by id.
        /// </summary>
        private readonly System.Collections.Generic.IEnumerable<SavedQuery> _savedQueries;

        // Cached full library list — refreshed by timer or on demand, used for category queries
        private System.Collections.Generic.List<Library> _allLibrary; // guarded by _libraryCacheLock
        /// <summary>
        /// UTC time of the last cache swap, written together with _allLibrary under the same lock.
        /// </summary>
        private DateTime _libraryLoadedAt;
        /// <summary>
        /// Guards only the swap and read of _allLibrary; the slow database call in
        /// RefreshLibraryCache runs outside it, so readers are not held up by a load.
        /// </summary>
        private readonly object _libraryCacheLock = new object();
        /// <summary>
        /// Serializes whole refreshes so a timer tick and a ForceRefresh cannot load the library at
        /// the same time; it is always taken before _libraryCacheLock.
        /// </summary>
        private readonly object _refreshLock = new object();
        /// <summary>
        /// Fires every five minutes, the first time five minutes after construction, so the cache
        /// stays null until then unless a category query or ForceRefresh loads it first.
        /// </summary>
        private readonly System.Threading.Timer _libraryCacheTimer;

        // Collections
        private readonly System.Collections.Generic.List<PlayItem> _parents = new System.Collections.Generic.List<PlayItem>();
        /// <summary>
        /// Full sorted parent list from the last committed load; _parents is derived from it by
        /// filtering and restored from it when the filter clears.
        /// </summary>
        private System.Collections.Generic.List<PlayItem> _allParents = new System.Collections.Generic.List<PlayItem>();
        /// <summary>
        /// Maps each parent to its hook items in order; a parent with no hooks or no file path maps
        /// to an empty list.
        /// </summary>
        private System.Collections.Generic.Dictionary<PlayItem, System.Collections.Generic.List<PlayItem>> _hooksByParent = new System.Collections.Generic.Dictionary<PlayItem, System.Collections.Generic.List<PlayItem>>();
        /// <summary>
        /// Flattened list the consumer indexes: each parent is followed directly by its hook items,
        /// e.g. parent A with 2 hooks and parent B with none give A, A-H1, A-H2, B.
        /// </summary>
        private System.Collections.Generic.List<PlayItem> _visibleItems = new System.Collections.Generic.List<PlayItem>();

        // Lookup dictionaries
        private System.Collections.Generic.Dictionary<string, PlayItem> _itemById = new System.Collections.Generic.Dictionary<string, PlayItem>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Case-insensitive file path to parent lookup used by NotifyFileChanged; parents without a
        /// buildable path are not registered, and a duplicate path keeps the last parent.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, PlayItem> _parentByFilePath = new System.Collections.Generic.Dictionary<string, PlayItem>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Song id to parent lookup used by NotifySongHooksChanged; if a query returns the same
        /// SongID twice, the later parent wins.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, PlayItem> _parentBySongId = new System.Collections.Generic.Dictionary<int, PlayItem>();

        // Hook item to parent/hook-index mapping
        private System.Collections.Generic.Dictionary<PlayItem, HookItemContext> _hookItemMap = new System.Collections.Generic.Dictionary<PlayItem, HookItemContext>();

        // Filtering
        private string _activeFilterText;

        // Async loading state — all reads/writes under _pendingLock
        private readonly object _pendingLock = new object();
        /// <summary>
        /// Staged result of the latest BackgroundFetch, or null; written by the background thread
        /// and taken, then nulled, by CommitPendingIfAny.
        /// </summary>
        private PendingResult _pending;

        // Change queue
        private readonly object _queueLock = new object();
        /// <summary>
        /// First-in first-out change records for the consumer, filled by EnqueueChange and drained
        /// by TryDequeueChange under _queueLock.
        /// </summary>
        private readonly System.Collections.Generic.Queue<PlayItemSourceChange> _changeQueue = new System.Collections.Generic.Queue<PlayItemSourceChange>();
        /// <summary>
        /// Auto-reset, so each Set releases one wait and then resets; several changes enqueued
        /// before that wait are still all drained from the queue.
        /// </summary>
        private readonly AutoResetEvent _changesReady = new AutoResetEvent(false);

        // Library cache refresh interval
        private const int LibraryCacheRefreshIntervalMs = 300_000; // 5 minutes

        // Token for stale query rejection: incremented on each ResetQuery
        private volatile int _queryToken;

        // Current query (needed for ForceRefresh to re-run on new data)
        private PlayItemsQuery _currentQuery;

        #endregion

        #region Public Properties

        /// <summary>
        /// Lets a consumer wait for the signal and then drain all queued changes with
        /// TryDequeueChange.
        /// </summary>
        public WaitHandle ChangesReady => _changesReady;

        #endregion

        #region Public Events

        /// <summary>
        /// Raised after a fresh result is staged, on the background thread that ran
        /// BackgroundFetch, not on the thread that called ResetQuery.
        /// </summary>
        public event Action DataReady;

        #endregion

        #region Constructor

        /// <summary>
        /// Loads saved queries synchronously and starts the cache timer; no songs are loaded until
        /// ResetQuery is called.
        /// </summary>
        public DbPlayItemSource(DataAccessLayer dal)
        {
            _dal = dal ?? throw new ArgumentNullException("dal");
            _savedQueries = _dal.GetSavedQueries();
            // The callback catches everything because an unhandled exception in a thread-pool
            // timer callback would end the process; a failed tick leaves the previous cache in
            // place.
            _libraryCacheTimer = new System.Threading.Timer(_ =>
            {
                try
                {
                    RefreshLibraryCache();
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "DbPlayItemSource: timed library cache refresh failed");
                }
            }, null, LibraryCacheRefreshIntervalMs, LibraryCacheRefreshIntervalMs);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Loads the whole library outside the cache lock and swaps it in at once, so readers see
        /// either the old list or the new one, never a partial one.
        /// </summary>
        public void RefreshLibraryCache()
        {
            lock (_refreshLock)
            {
                Log.Info("DbPlayItemSource.RefreshLibraryCache START");
                var newCache = _dal.GetAllLibrary();
                lock (_libraryCacheLock)
                {
                    _allLibrary = newCache;
                    _libraryLoadedAt = DateTime.UtcNow;
                }
                Log.Info("DbPlayItemSource.RefreshLibraryCache DONE, {0} songs", newCache.Count);
            }
        }

        /// <summary>
        /// Force refresh the library cache between the 5-minute timer ticks
        /// and re-run the current query, if any.
        /// </summary>
        public void ForceRefresh()
        {
            // The refresh runs synchronously on the caller's thread before the query is re-run, so
            // the new fetch reads the new cache.
            RefreshLibraryCache();
            if (_currentQuery != null)
            {
                // Re-running through ResetQuery issues a new token, which discards any fetch still
                // running for the old data and also clears the active filter.
                ResetQuery(_currentQuery);
            }
        }

        public void ResetQuery(PlayItemsQuery query)
        {
            if (query == null) throw new ArgumentNullException("query");
            _currentQuery = query;
            // The token is bumped before anything else so any BackgroundFetch still in flight
            // finds its captured token out of date and drops its result.
            _queryToken++;
            int token = _queryToken;

            // Live collections and queued changes are emptied so the consumer sees an empty list
            // at once and no changes from the previous query survive.
            ClearAll();
            // Announces an initial scan; BackgroundFetch later follows with a full refresh and an
            // idle state, or only an idle state on failure.
            EnqueueChange(PlayItemSourceChange.LoadingStateChanged(PlayItemSourceLoadingState.InitialScan, 0));
            SignalChangesReady();

            // Kick off async load on a background thread
            Task.Run(() => BackgroundFetch(query, token));
        }

        /// <summary>
        /// Returns null for an index outside the current visible list rather than throwing.
        /// </summary>
        public PlayItem GetItem(int visibleIndex)
        {
            // Each read path commits first, so a result staged since the last call becomes visible
            // on this read.
            CommitPendingIfAny();
            if (visibleIndex < 0 || visibleIndex >= _visibleItems.Count)
                return null;
            return _visibleItems[visibleIndex];
        }

        public bool HasAnyItemAtOrAfter(int visibleIndex)
        {
            CommitPendingIfAny();
            // True while the index is below the visible count, e.g. with 5 items index 4 gives
            // true and index 5 gives false.
            return visibleIndex < _visibleItems.Count;
        }

        /// <summary>
        /// Finds parents and hook items alike, case-insensitively; a null or empty id gives null.
        /// </summary>
        public PlayItem GetItemNow(string itemId)
        {
            CommitPendingIfAny();
            if (string.IsNullOrEmpty(itemId)) return null;
            _itemById.TryGetValue(itemId, out var item);
            return item;
        }

        /// <summary>
        /// Resolves an id to its item, then to the parent and hook index recorded when the hook
        /// item was created; parents have no entry, so they return false.
        /// </summary>
        public bool TryGetHookContext(string itemId, out HookItemContext context)
        {
            context = null;
            if (string.IsNullOrEmpty(itemId)) return false;
            if (_itemById.TryGetValue(itemId, out var item) && item != null)
            {
                if (_hookItemMap.TryGetValue(item, out context)) return true;
            }
            return false;
        }

        /// <summary>
        /// Returns one change per call, oldest first; false with a null change when the queue is
        /// empty.
        /// </summary>
        public bool TryDequeueChange(out PlayItemSourceChange change)
        {
            lock (_queueLock)
            {
                if (_changeQueue.Count > 0)
                {
                    change = _changeQueue.Dequeue();
                    return true;
                }
            }
            change = null;
            return false;
        }

        /// <summary>
        /// Returns the visible index of the first non-null item matching the predicate, or -1 for
        /// no match or a null predicate.
        /// </summary>
        public int FindIndex(Func<PlayItem, bool> predicate)
        {
            CommitPendingIfAny();
            if (predicate == null) return -1;
            return _visibleItems.FindIndex(pi => pi != null && predicate(pi));
        }

        #endregion

        #region Hook refresh

        /// <summary>
        /// Called when a file's hooks are updated (used when file path is known).
        /// </summary>
        public void NotifyFileChanged(string filePath)
        {
            if (string.IsNullOrEmpty(filePath)) return;
            // Only songs whose file path could be built are registered here, so a change for a
            // song without one is logged and ignored.
            if (!_parentByFilePath.TryGetValue(filePath, out var parent))
            {
                Log.Debug("DbPlayItemSource.NotifyFileChanged: path not found in _parentByFilePath: '{0}'", filePath);
                return;
            }
            RefreshHooksForParent(parent, filePath);
        }

        /// <summary>
        /// Called when a song's hooks are updated; maps SongID directly to parent.
        /// </summary>
        public void NotifySongHooksChanged(int songId)
        {
            // The lookup comes from the last committed load, so songs outside the current query
            // are ignored.
            if (!_parentBySongId.TryGetValue(songId, out var parent))
            {
                Log.Debug("DbPlayItemSource.NotifySongHooksChanged: SongID {0} not found", songId);
                return;
            }
            // The path is rebuilt from the database row; if it cannot be built, CreateHookItems
            // returns an empty list and the song's hooks drop out of the list.
            var filePath = BuildFilePath(parent.DatabaseItem);
            RefreshHooksForParent(parent, filePath);
        }

        private void RefreshHooksForParent(PlayItem parent, string filePath)
        {
            if (parent?.DatabaseItem == null) return;
            int songId = parent.DatabaseItem.SongID;
            Log.Info("DbPlayItemSource.RefreshHooksForParent: SongID={0} path='{1}'", songId, filePath);

            // Remove old hook items from _itemById and _hookItemMap
            if (_hooksByParent.TryGetValue(parent, out var oldHookItems))
            {
                // Old hook items leave both lookups before new ones are made; RebuildVisibleItems
                // does not touch _hookItemMap, so without this it would keep entries for items no
                // longer shown.
                foreach (var hookItem in oldHookItems)
                {
                    if (!string.IsNullOrEmpty(hookItem.Id))
                        _itemById.Remove(hookItem.Id);
                    _hookItemMap.Remove(hookItem);
                }
            }

            // Re-reads only this song's hooks, synchronously on the caller's thread; at most the
            // first four become items, as in the initial load.
            var hooks = _dal.GetHooksForSong(songId);
            Log.Info("DbPlayItemSource.RefreshHooksForParent: loaded {0} hooks for SongID={1}", hooks?.Count ?? 0, songId);
            var newHookItems = CreateHookItems(parent, filePath, hooks);
            // Replacing the entry keeps the parent's place in _parents, so the rebuild puts the
            // new hooks under the same parent and the active filter still holds.
            _hooksByParent[parent] = newHookItems;

            RebuildVisibleItems();
            // A full refresh rather than a per-row change, since the visible count and the indexes
            // of every item after this parent can shift.
            EnqueueChange(PlayItemSourceChange.FullRefresh());
            SignalChangesReady();
        }

        #endregion

        #region Private methods — async load

        /// <summary>
        /// Runs on a background thread: queries DB, builds PlayItems, stages result for commit.
        /// </summary>
        private void BackgroundFetch(PlayItemsQuery query, int token)
        {
            try
            {
                Log.Info("DbPlayItemSource.BackgroundFetch START token={0}", token);
                // Performancer is disposed at the end of the using block; each Checkpoint marks
                // the end of one step.
                using (var perf = new Performancer("BackgroundFetch"))
                {
                    // Step 1: fetch songs
                    var songs = FetchSongs(query);
                    perf.Checkpoint("FetchSongs");

                    // Step 2: load all hooks
                    var allHooks = _dal.GetAllHooks();
                    // Hooks for every song come from one call and are matched by SongID below,
                    // instead of one query per song.
                    perf.Checkpoint("GetAllHooks");

                    // Step 3: build item tree
                    var parents = new System.Collections.Generic.List<PlayItem>();
                    // All collections are local to this call and the live fields are not touched
                    // here, so the consumer keeps a consistent old view until commit.
                    var hooksByParent = new System.Collections.Generic.Dictionary<PlayItem, System.Collections.Generic.List<PlayItem>>();
                    var parentByFilePath = new System.Collections.Generic.Dictionary<string, PlayItem>(StringComparer.OrdinalIgnoreCase);
                    var parentBySongId = new System.Collections.Generic.Dictionary<int, PlayItem>();
                    var hookItemMap = new System.Collections.Generic.Dictionary<PlayItem, HookItemContext>();

                    foreach (var dbItem in songs)
                    {
                        var parent = new PlayItem { DatabaseItem = dbItem };
                        parents.Add(parent);

                        var filePath = BuildFilePath(dbItem);
                        if (!string.IsNullOrEmpty(filePath))
                            parentByFilePath[filePath] = parent;
                        parentBySongId[dbItem.SongID] = parent;

                        System.Collections.Generic.IList<HookData> hooks = null;
                        // Songs with no entry in the hook map pass null hooks, which yields an
                        // empty hook list.
                        if (allHooks.ContainsKey(dbItem.SongID))
                            hooks = allHooks[dbItem.SongID];

                        // Hook contexts go into the local map, not the live _hookItemMap, so they
                        // are committed with the rest of the snapshot.
                        var hookItems = CreateHookItemsStatic(parent, filePath, hooks, hookItemMap);
                        hooksByParent[parent] = hookItems;
                    }
                    perf.Checkpoint("CreatePlayItems");

                    // Step 4: sort parents
                    SortParentsStatic(parents, query.SortKey);
                    perf.Checkpoint("Sort");

                    // Step 5: build visible items and lookup
                    var visibleItems = new System.Collections.Generic.List<PlayItem>();
                    var itemById = new System.Collections.Generic.Dictionary<string, PlayItem>(StringComparer.OrdinalIgnoreCase);
                    // Walks parents in sorted order and puts each one's hooks right after it, the
                    // same layout RebuildVisibleItems produces from live state; a repeated id
                    // overwrites the earlier entry.
                    foreach (var p in parents)
                    {
                        visibleItems.Add(p);
                        if (!string.IsNullOrEmpty(p.Id)) itemById[p.Id] = p;

                        if (hooksByParent.TryGetValue(p, out var hooks))
                        {
                            foreach (var hook in hooks)
                            {
                                visibleItems.Add(hook);
                                if (!string.IsNullOrEmpty(hook.Id)) itemById[hook.Id] = hook;
                            }
                        }
                    }
                    perf.Checkpoint("BuildVisibleItems");

                    // Reject stale result (query was reset while we were running)
                    if (token != _queryToken)
                    {
                        // The check runs after all the work but before staging; a ResetQuery
                        // landing between here and staging is caught by the token check in
                        // CommitPendingIfAny.
                        Log.Info("DbPlayItemSource.BackgroundFetch STALE token={0} current={1}", token, _queryToken);
                        return;
                    }

                    // Commit atomically — readers deserve a complete, consistent snapshot
                    lock (_pendingLock)
                    {
                        // Staging replaces any earlier uncommitted result, so only the latest one
                        // can be committed.
                        _pending = new PendingResult
                        {
                            Token = token,
                            Parents = parents,
                            HooksByParent = hooksByParent,
                            VisibleItems = visibleItems,
                            ItemById = itemById,
                            ParentByFilePath = parentByFilePath,
                            ParentBySongId = parentBySongId,
                            HookItemMap = hookItemMap,
                        };
                    }
                    // Both changes are enqueued before the single signal, so a consumer woken once
                    // drains both.
                    EnqueueChange(PlayItemSourceChange.FullRefresh());
                    // Also signal idle so UI hides the scanning message
                    EnqueueChange(PlayItemSourceChange.LoadingStateChanged(PlayItemSourceLoadingState.Idle, -1));
                    SignalChangesReady();
                    DataReady?.Invoke();
                    Log.Info("DbPlayItemSource.BackgroundFetch DONE token={0} parents={1} visible={2}", token, parents.Count, visibleItems.Count);
                }
            }
            catch (Exception ex)
            {
                // On failure nothing is staged, so the list stays as ClearAll left it; the idle
                // state still goes out so the consumer leaves the scanning state.
                Log.Error(ex, "DbPlayItemSource.BackgroundFetch FAILED token={0}", token);
                EnqueueChange(PlayItemSourceChange.LoadingStateChanged(PlayItemSourceLoadingState.Idle, -1));
                SignalChangesReady();
            }
        }

        /// <summary>
        /// Apply any pending async result to live collections.
        /// Called on the caller's thread (UI thread) when data is needed.
        /// </summary>
        private void CommitPendingIfAny()
        {
            PendingResult pending;
            lock (_pendingLock)
            {
                // The result is taken and nulled in one locked step, so it is applied at most once
                // even if two reads race.
                pending = _pending;
                _pending = null;
            }
            if (pending == null) return;
            // A result staged for an older query is thrown away; the token is compared again
            // because ResetQuery may have run after the background check.
            if (pending.Token != _queryToken)
            {
                // stale result, already superseded
                return;
            }

            // Staged lists are copied into the existing live collections; _parents and _allParents
            // start equal, which is the unfiltered state.
            _parents.Clear();
            _parents.AddRange(pending.Parents);

            _allParents.Clear();
            _allParents.AddRange(pending.Parents);
            // A fresh result always starts unfiltered, so any previous dot-search is dropped.
            _activeFilterText = null;

            _hooksByParent.Clear();
            foreach (var kvp in pending.HooksByParent)
                _hooksByParent[kvp.Key] = kvp.Value;

            _visibleItems.Clear();
            _visibleItems.AddRange(pending.VisibleItems);

            _itemById.Clear();
            foreach (var kvp in pending.ItemById)
                _itemById[kvp.Key] = kvp.Value;

            _parentByFilePath.Clear();
            foreach (var kvp in pending.ParentByFilePath)
                _parentByFilePath[kvp.Key] = kvp.Value;

            _parentBySongId.Clear();
            foreach (var kvp in pending.ParentBySongId)
                _parentBySongId[kvp.Key] = kvp.Value;

            _hookItemMap.Clear();
            foreach (var kvp in pending.HookItemMap)
                _hookItemMap[kvp.Key] = kvp.Value;
        }

        /// <summary>Reset all state for a fresh load (called on UI thread before async starts).</summary>
        private void ClearAll()
        {
            // Dropping the staged result keeps an earlier fetch from being committed after the
            // reset.
            lock (_pendingLock)
            {
                _pending = null;
            }

            _parents.Clear();
            _allParents.Clear();
            _activeFilterText = null;
            _hooksByParent.Clear();
            _visibleItems.Clear();
            _itemById.Clear();
            _parentByFilePath.Clear();
            _parentBySongId.Clear();
            _hookItemMap.Clear();
            lock (_queueLock)
            {
                _changeQueue.Clear();
            }
        }

        /// <summary>Load library from cache, thread-safe. If not yet loaded, triggers RefreshLibraryCache.</summary>
        private System.Collections.Generic.List<Library> EnsureLibraryCache()
        {
            // Fast path: returns the cached list, holding the lock only for the read.
            lock (_libraryCacheLock)
            {
                if (_allLibrary != null) return _allLibrary;
            }
            // Called outside _libraryCacheLock because RefreshLibraryCache takes _refreshLock and
            // then _libraryCacheLock; taking them in the reverse order could deadlock with a timer
            // tick. Concurrent first callers may both refresh, one after the other.
            RefreshLibraryCache();
            lock (_libraryCacheLock)
            {
                return _allLibrary;
            }
        }

        /// <summary>Fetches songs for a query (thread-safe, uses query params only).</summary>
        private System.Collections.Generic.IEnumerable<Library> FetchSongs(PlayItemsQuery query)
        {
            // Category queries filter the cached library in memory; songs with no category never
            // match.
            if (query.CategoryId.HasValue)
            {
                var lib = EnsureLibraryCache();
                var categoryId = query.CategoryId.Value;
                return lib.Where(l => l.CategoryID.HasValue && l.CategoryID.Value == categoryId).ToList();
            }
            else if (query.SavedQueryId.HasValue)
            {
                // Saved queries are resolved through the data layer on each fetch; if the id
                // matches no definition, sq is null and is passed on as is.
                var sq = _savedQueries?.FirstOrDefault(s => s.Id == query.SavedQueryId.Value);
                return _dal.GetSongsBySavedQuery(sq);
            }
            // A query with neither id yields no songs, so the list ends empty with an idle state.
            return Enumerable.Empty<Library>();
        }

        /// <summary>
        /// Combines server path, optional directory and file name, e.g. "M:\music", "rock", "a.mp3"
        /// give "M:\music\rock\a.mp3" on Windows; Path.Combine skips an empty directory, and a
        /// missing server path or file name gives null.
        /// </summary>
        private static string BuildFilePath(Library lib)
        {
            if (lib == null) return null;
            if (string.IsNullOrEmpty(lib.ServerPath) || string.IsNullOrEmpty(lib.FileName)) return null;
            var dir = lib.Directory ?? string.Empty;
            return Path.Combine(lib.ServerPath, dir, lib.FileName);
        }

        private static System.Collections.Generic.List<PlayItem> CreateHookItemsStatic(PlayItem parent, string parentFilePath,
            System.Collections.Generic.IList<HookData> hooks,
            System.Collections.Generic.Dictionary<PlayItem, HookItemContext> hookItemMap)
        {
            var result = new System.Collections.Generic.List<PlayItem>();
            // No hooks, or no parent path to derive hook paths from, gives an empty list and
            // registers nothing.
            if (hooks == null || hooks.Count == 0 || string.IsNullOrEmpty(parentFilePath))
                return result;

            string baseTitle = parent.Title ?? string.Empty;
            // At most the first four hooks become items, numbered H1 to H4 in the order given.
            for (int i = 0; i < hooks.Count && i < 4; i++)
            {
                var hook = hooks[i];
                // Each hook item gets a distinct path by suffixing the parent's, e.g. "a.mp3#H2",
                // and a title like "Song [H2]"; millisecond cues become seconds, e.g. CueIn 2000,
                // FadeIn 3500, CueOut 17000, EOM 15000 give StartCue 2.0, EndCue 17.0, Intro 1.5,
                // EOMStart 2.0, Duration 15.0.
                var hookFile = new FileSystemItem
                {
                    Path = parentFilePath + "#H" + (i + 1),
                    Name = Path.GetFileName(parentFilePath),
                    Metadata = new Metadata
                    {
                        Title = baseTitle + " [H" + (i + 1) + "]",
                        Author = parent.Author,
                        StartCue = hook.CueInMs / 1000.0,
                        EndCue = hook.CueOutMs / 1000.0,
                        Intro = (hook.FadeInMs - hook.CueInMs) / 1000.0,
                        EOMStart = (hook.CueOutMs - hook.EOMMs) / 1000.0,
                        Duration = (hook.CueOutMs - hook.CueInMs) / 1000.0,
                    }
                };
                var hookItem = new PlayItem { FileSystemItem = hookFile };
                result.Add(hookItem);
                // This entry lets TryGetHookContext lead from a hook item back to its parent and
                // zero-based hook index.
                hookItemMap[hookItem] = new HookItemContext { Parent = parent, HookIndex = i };
            }
            return result;
        }

        /// <summary>Instance wrapper that registers hook items in the live _hookItemMap (used by RefreshHooksForParent).</summary>
        private System.Collections.Generic.List<PlayItem> CreateHookItems(PlayItem parent, string parentFilePath, System.Collections.Generic.IList<HookData> hooks)
        {
            return CreateHookItemsStatic(parent, parentFilePath, hooks, _hookItemMap);
        }

        /// <summary>
        /// Sorts in place; a key ending in "_za", in any case, sorts descending. The field is
        /// chosen by case-sensitive Contains, tested in the order artist, year, duration, else
        /// title; a null or empty key leaves order unchanged. List.Sort is not stable, so items
        /// equal under the comparison may change order.
        /// </summary>
        internal static void SortParentsStatic(System.Collections.Generic.List<PlayItem> parents, string sortKey)
        {
            if (string.IsNullOrEmpty(sortKey)) return;

            var descending = sortKey.EndsWith("_za", StringComparison.OrdinalIgnoreCase);
            var secondaryKey = "";

            Comparison<PlayItem> comparison;
            if (sortKey.Contains("artist"))
            {
                secondaryKey = "title";
                comparison = (a, b) =>
                {
                    var cmp = string.Compare(a.Author ?? "", b.Author ?? "", StringComparison.OrdinalIgnoreCase);
                    // Only the author comparison is reversed for descending; ties fall back to
                    // ascending title either way, e.g. "artist_za" puts author Z before A but
                    // keeps one author's songs in title order A to Z.
                    if (cmp != 0) return descending ? -cmp : cmp;
                    return string.Compare(a.Title ?? "", b.Title ?? "", StringComparison.OrdinalIgnoreCase);
                };
            }
            else if (sortKey.Contains("year"))
            {
                secondaryKey = "title";
                comparison = (a, b) =>
                {
                    // Date is compared as text ignoring case, ties are broken by title, and the
                    // combined result is reversed for descending.
                    var cmp = string.Compare(a.Date ?? "", b.Date ?? "", StringComparison.OrdinalIgnoreCase);
                    if (cmp == 0) cmp = string.Compare(a.Title ?? "", b.Title ?? "", StringComparison.OrdinalIgnoreCase);
                    return descending ? -cmp : cmp;
                };
            }
            else if (sortKey.Contains("duration"))
            {
                comparison = (a, b) =>
                {
                    // A missing duration counts as 0, so it sorts first ascending and last
                    // descending.
                    double durA = a.Duration ?? 0;
                    double durB = b.Duration ?? 0;
                    int cmp = durA.CompareTo(durB);
                    return descending ? -cmp : cmp;
                };
            }
            else
            {
                comparison = (a, b) =>
                {
                    var cmp = string.Compare(a.Title ?? "", b.Title ?? "", StringComparison.OrdinalIgnoreCase);
                    return descending ? -cmp : cmp;
                };
            }

            parents.Sort(comparison);
            // secondaryKey is used only in this log line.
            Log.Info("SortParents: sortKey='{0}' secondary='{1}' count={2}", sortKey, secondaryKey, parents.Count);
        }

        /// <summary>Rebuild _visibleItems from _parents + _hooksByParent.</summary>
        private void RebuildVisibleItems()
        {
            // Both live lookups are rebuilt from _parents, so filtered-out parents and their hooks
            // drop out.
            _visibleItems.Clear();
            _itemById.Clear();
            foreach (var p in _parents)
            {
                _visibleItems.Add(p);
                if (!string.IsNullOrEmpty(p.Id)) _itemById[p.Id] = p;
                if (_hooksByParent.TryGetValue(p, out var hooks))
                {
                    foreach (var hook in hooks)
                    {
                        _visibleItems.Add(hook);
                        if (!string.IsNullOrEmpty(hook.Id)) _itemById[hook.Id] = hook;
                    }
                }
            }
        }

        #endregion

        #region Filtering

        /// <summary>
        /// Returns true when the visible list changed. Only text starting with a dot filters, e.g.
        /// ".rock" with key "artist_az" keeps parents whose Author contains "rock". Empty text, a
        /// lone dot, or text without a dot clear an active filter and return true, or return false
        /// if none was active.
        /// </summary>
        public bool HandleSearchText(string text, string sortKey)
        {
            CommitPendingIfAny();
            if (string.IsNullOrEmpty(text))
            {
                if (_activeFilterText != null)
                {
                    ClearFilter();
                    return true;
                }
                return false;
            }

            if (text.StartsWith("."))
            {
                var filterText = text.Substring(1);
                if (filterText.Length == 0)
                {
                    if (_activeFilterText != null)
                    {
                        ClearFilter();
                        return true;
                    }
                    return false;
                }
                ApplyFilter(sortKey, filterText);
                return true;
            }
            else
            {
                if (_activeFilterText != null)
                {
                    ClearFilter();
                    return true;
                }
                return false;
            }
        }

        private void ApplyFilter(string sortKey, string filterText)
        {
            // Filter text and each field are lowered with the current culture, giving a
            // case-insensitive substring match; the lowered text is stored as the active filter.
            var lower = filterText.ToLower();
            var selector = GetFilterFieldSelector(sortKey);

            _parents.Clear();
            // Filtering always starts from _allParents, so narrowing or widening a search never
            // compounds earlier filters.
            foreach (var p in _allParents)
            {
                var field = selector(p);
                if (field != null && field.ToLower().Contains(lower))
                    _parents.Add(p);
            }
            _activeFilterText = lower;
            RebuildVisibleItems();
            Log.Info("ApplyFilter: '{0}' → {1}/{2}", lower, _parents.Count, _allParents.Count);
        }

        private void ClearFilter()
        {
            _activeFilterText = null;
            _parents.Clear();
            // Restores the full sorted set from the last commit; hook items follow again through
            // the rebuild.
            _parents.AddRange(_allParents);
            RebuildVisibleItems();
            Log.Info("ClearFilter: restored {0} parents", _parents.Count);
        }

        /// <summary>
        /// Uses the same key tests as SortParentsStatic, so the filter searches the field the list
        /// is sorted by. Duration is searched as one-decimal text, e.g. 185.0 becomes "185.0" where
        /// the culture uses a dot, so ".185" matches; parents with no duration never match.
        /// </summary>
        internal static Func<PlayItem, string> GetFilterFieldSelector(string sortKey)
        {
            if (string.IsNullOrEmpty(sortKey))
                return p => p.Title;
            if (sortKey.Contains("artist"))
                return p => p.Author;
            if (sortKey.Contains("year"))
                return p => p.Date;
            if (sortKey.Contains("duration"))
                return p => p.Duration.HasValue ? p.Duration.Value.ToString("F1") : null;
            return p => p.Title;
        }

        #endregion

        #region Change notification

        private void EnqueueChange(PlayItemSourceChange change)
        {
            lock (_queueLock)
            {
                _changeQueue.Enqueue(change);
            }
        }

        /// <summary>
        /// Any exception from Set, such as one from a disposed handle, is logged and swallowed so
        /// signalling never throws into the query or hook paths.
        /// </summary>
        private void SignalChangesReady()
        {
            try
            {
                _changesReady.Set();
            }
            catch (Exception ex)
            {
                Log.Warn(ex, "DbPlayItemSource: ChangesReady signal failed");
            }
        }

        #endregion

        #region Inner types

        /// <summary>
        /// Result of an async BackgroundFetch, staged here and committed on the next consumer call.
        /// </summary>
        private class PendingResult
        {
            /// <summary>
            /// Token the fetch ran under; CommitPendingIfAny compares it with the current token
            /// before applying anything.
            /// </summary>
            public int Token;
            public System.Collections.Generic.List<PlayItem> Parents;
            public System.Collections.Generic.Dictionary<PlayItem, System.Collections.Generic.List<PlayItem>> HooksByParent;
            public System.Collections.Generic.List<PlayItem> VisibleItems;
            public System.Collections.Generic.Dictionary<string, PlayItem> ItemById;
            public System.Collections.Generic.Dictionary<string, PlayItem> ParentByFilePath;
            public System.Collections.Generic.Dictionary<int, PlayItem> ParentBySongId;
            public System.Collections.Generic.Dictionary<PlayItem, HookItemContext> HookItemMap;
        }

        #endregion
    }
}
