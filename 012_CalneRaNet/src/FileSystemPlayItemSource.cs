/*
 * Lists one directory for FireExplorer and fills in file metadata in the background while the UI
 * reads the list. ResetQuery cancels any running scan, empties the lists and the change queue, and
 * starts Scan on the thread pool. Scan builds the rows, shows cached files at once, commits the
 * list, then reads the metadata of the remaining files one by one and replaces each row as it is
 * read. The scan thread and the UI thread share two locks: _itemsLock guards the item lists, the
 * file start index and the active filter, and _queueLock guards the change queue. The UI waits on
 * ChangesReady, drains changes with TryDequeueChange and reads rows with GetItem.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CalneRaNet.FileHandling;
using NLog;

namespace CalneRaNet
{
    /// <summary>
    /// FireExplorer item source: a directory read by DirectoryReader (drives, "..",
    /// directories, audio/video files); files get their metadata from MetaDataReader, stored in
    /// the metadata cache. The list is first shown with what is in the cache (FullRefresh),
    /// then the other files are scanned (FullScan / SingleScan) and each scanned one is
    /// reported as ItemRangeChanged.
    /// </summary>
    internal sealed class FileSystemPlayItemSource : IPlayItemSource
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        private readonly MetaDataReader _reader;
        private readonly IMetadataCache _cache;
        private readonly int _fileScanLimit;
        private readonly FireExplorerDateField _dateField;
        private readonly DirectoryReader _directoryReader = new DirectoryReader();

        private readonly object _itemsLock = new object();
        /// <summary>
        /// _allItems is the full list. _items is what is shown: the same list object when no filter
        /// is active, or a filtered copy made by HandleSearchText.
        /// </summary>
        private List<PlayItem> _allItems = new List<PlayItem>();
        private List<PlayItem> _items = new List<PlayItem>();
        /// <summary>
        /// Index of the first file row. Rows before it (drives, "..", directories, placeholders)
        /// are never sorted or filtered.
        /// </summary>
        private int _fileStart;
        private string _activeFilterText;

        private readonly object _queueLock = new object();
        private readonly Queue<PlayItemSourceChange> _changeQueue = new Queue<PlayItemSourceChange>();
        /// <summary>
        /// Set on every Enqueue, but several Sets before one wait give a single wake, so a woken
        /// reader may find many changes queued.
        /// </summary>
        private readonly AutoResetEvent _changesReady = new AutoResetEvent(false);
        /// <summary>
        /// Source of the token for the scan now running; a new one replaces it on each ResetQuery.
        /// </summary>
        private CancellationTokenSource _cts;

        public FileSystemPlayItemSource(MetaDataReader reader, IMetadataCache cache, int fileScanLimit, FireExplorerDateField dateField)
        {
            _reader = reader ?? throw new ArgumentNullException(nameof(reader));
            _cache = cache;
            // Most files per directory sent to scanning; 0 or less means no limit.
            _fileScanLimit = fileScanLimit;
            _dateField = dateField;
        }

        /// <summary>Directory above which browsing never goes; empty means no limit.</summary>
        public string LimitDir { get; set; }

        public WaitHandle ChangesReady => _changesReady;

        /// <summary>
        /// A directory outside LimitDir (or above it) is replaced by LimitDir itself.
        /// </summary>
        public static string ClampToLimit(string directory, string limitDir)
        {
            // When there is no limit or no directory, the directory comes back unchanged.
            if (string.IsNullOrEmpty(limitDir) || string.IsNullOrEmpty(directory))
            {
                return directory;
            }
            return IsUnder(directory, limitDir) ? directory : limitDir;
        }

        private static bool IsUnder(string directory, string limitDir)
        {
            string dir = DirectoryReader.NormalizePathForCompare(directory);
            string limit = DirectoryReader.NormalizePathForCompare(limitDir);
            // After normalisation the directory must equal the limit or start with the limit plus
            // a separator. With limit /music, /music/rock passes, but /music2 does not, because
            // the separator is required.
            return string.Equals(dir, limit, StringComparison.OrdinalIgnoreCase)
                || dir.StartsWith(limit + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        public void ResetQuery(PlayItemsQuery query)
        {
            if (query == null) throw new ArgumentNullException(nameof(query));
            // Cancels the previous scan, which checks its token between steps and under _itemsLock
            // before it writes, so it cannot overwrite the lists of this query.
            _cts?.Cancel();
            // The lambda captures this local token, so the scan keeps its own token after _cts is
            // replaced.
            var cts = new CancellationTokenSource();
            _cts = cts;
            lock (_itemsLock)
            {
                _allItems = new List<PlayItem>();
                _items = _allItems;
                _activeFilterText = null;
            }
            lock (_queueLock)
            {
                // Changes still queued refer to the previous list, so they are dropped.
                _changeQueue.Clear();
            }
            Enqueue(PlayItemSourceChange.LoadingStateChanged(PlayItemSourceLoadingState.InitialScan, 0));
            // Returns at once; all reading happens on the pool thread.
            Task.Run(() => Scan(query, cts.Token));
        }

        private void Scan(PlayItemsQuery query, CancellationToken token)
        {
            try
            {
                DirectoryReader.Result result = _directoryReader.Read(query, token);
                var items = new List<PlayItem>();
                var toScan = new List<int>();
                // True only when the directory being listed is LimitDir itself, compared
                // case-insensitively after normalisation.
                bool atLimit = !string.IsNullOrEmpty(LimitDir) && string.Equals(DirectoryReader.NormalizePathForCompare(query.DirectoryPath), DirectoryReader.NormalizePathForCompare(LimitDir), StringComparison.OrdinalIgnoreCase);
                int fileStart = -1;
                if (result != null)
                {
                    foreach (string key in result.BaseOrder)
                    {
                        var kind = key.Length == 0 ? DirectoryReader.BaseItemKind.Placeholder : result.KindByKey[key];
                        // With a limit, drives are not offered, nor ".." at LimitDir itself.
                        if (!string.IsNullOrEmpty(LimitDir) && (kind == DirectoryReader.BaseItemKind.Drive ||
                            (kind == DirectoryReader.BaseItemKind.LevelUp && atLimit)))
                        {
                            continue;
                        }
                        switch (kind)
                        {
                            case DirectoryReader.BaseItemKind.Drive:
                            case DirectoryReader.BaseItemKind.Directory:
                                items.Add(PlayItem.FromDirectory(key));
                                break;
                            case DirectoryReader.BaseItemKind.LevelUp:
                                items.Add(new PlayItem { FileSystemItem = new FileSystemItem { Path = key, Name = "..", IsDirectory = true, LevelUp = true } });
                                break;
                            case DirectoryReader.BaseItemKind.File:
                                // Records the index of the first file row, which later marks where
                                // sorting and filtering begin.
                                if (fileStart < 0) fileStart = items.Count;
                                // Passes items.Count, the index this row is about to get, so
                                // toScan can record where it sits.
                                items.Add(FileItem(key, result, toScan, items.Count));
                                break;
                            default:
                                // The empty cell that fills the row stays empty.
                                if (string.IsNullOrEmpty(LimitDir) || items.Count > 0) items.Add(null);
                                break;
                        }
                    }
                }
                // With no files, fileStart equals the count, so the file range is empty and
                // sorting and filtering change nothing.
                if (fileStart < 0) fileStart = items.Count;
                token.ThrowIfCancellationRequested();
                SortFiles(items, fileStart, query.SortKey);
                Commit(items, fileStart, token);
                // The first FullRefresh shows drives, directories and every file, with cached
                // metadata or just the name.
                Enqueue(PlayItemSourceChange.FullRefresh());
                // Drive names are read off this thread; a name once read refreshes its cell.
                var drives = items.Where(i => i != null && i.IsRoot).Select(i => i.FileSystemItem.Path).ToList();
                DriveNames.Request(drives, root =>
                {
                    int at;
                    // The row is looked up by path when the name arrives, because the visible list
                    // may have been filtered or replaced since the request.
                    lock (_itemsLock) at = _items.FindIndex(i => i != null && string.Equals(i.FileSystemItem?.Path, root, StringComparison.OrdinalIgnoreCase));
                    if (at >= 0) Enqueue(PlayItemSourceChange.ItemRangeChanged(at, at));
                });
                Log.Info("FireExplorer: '{0}' {1} stavki, {2} za skeniranje", query.DirectoryPath, items.Count, toScan.Count);

                // SingleScan when exactly one file waits for scanning, otherwise FullScan. Each
                // step also reports the visible index of the file, or -1 when a filter hides it.
                var state = toScan.Count == 1 ? PlayItemSourceLoadingState.SingleScan : PlayItemSourceLoadingState.FullScan;
                foreach (int index in toScan)
                {
                    token.ThrowIfCancellationRequested();
                    PlayItem current;
                    lock (_itemsLock) current = _allItems[index];
                    Enqueue(PlayItemSourceChange.LoadingStateChanged(state, IndexOfVisible(current)));
                    PlayItem scanned;
                    try
                    {
                        scanned = ScanFile(current.FileSystemItem.Path, result);
                    }
                    catch (Exception ex)
                    {
                        // As with a tag error in ReadMetaData: this file stays shown by its name
                        // alone, and the scan goes on with the next one.
                        Log.Error(ex, "FireExplorer: metapodaci '{0}' nisu pročitani", current.FileSystemItem.Path);
                        scanned = current;
                    }
                    lock (_itemsLock)
                    {
                        // After a cancel, _allItems already belongs to the new query, so nothing
                        // is written to it.
                        if (token.IsCancellationRequested) return;
                        _allItems[index] = scanned;
                        int visible = _items.IndexOf(current);
                        // With a filter active, _items is a separate list and needs the same swap.
                        // Without a filter, the write to _allItems already covers it.
                        if (visible >= 0 && !ReferenceEquals(_items, _allItems)) _items[visible] = scanned;
                    }
                    int at = IndexOfVisible(scanned);
                    // A file hidden by the filter gives -1 and no change event.
                    if (at >= 0) Enqueue(PlayItemSourceChange.ItemRangeChanged(at, at));
                }
                // Scanned metadata can change the sort fields, so the files are sorted again and
                // the whole list is refreshed.
                if (toScan.Count > 0 && !string.IsNullOrEmpty(query.SortKey))
                {
                    lock (_itemsLock) SortFiles(_allItems, _fileStart, query.SortKey);
                    Enqueue(PlayItemSourceChange.FullRefresh());
                }
                // Idle with index -1 ends the loading state once every queued file has been
                // handled.
                Enqueue(PlayItemSourceChange.LoadingStateChanged(PlayItemSourceLoadingState.Idle, -1));
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                // Any other error is logged, and Idle is still queued so the UI leaves the loading
                // state.
                Log.Error(ex, "FireExplorer: čitanje '{0}' nije uspjelo", query.DirectoryPath);
                Enqueue(PlayItemSourceChange.LoadingStateChanged(PlayItemSourceLoadingState.Idle, -1));
            }
        }

        /// <summary>
        /// The file from the cache if unchanged since it was stored; otherwise only its name, and
        /// it goes to scanning (up to FileScanLimit files per directory, 0 = all).
        /// </summary>
        private PlayItem FileItem(string path, DirectoryReader.Result result, List<int> toScan, int index)
        {
            // A cache entry counts only when its stored modification time equals the one the
            // directory read gives now.
            DateTime modified = result.LastModifiedByPath[path];
            FileMetaData cached = _cache.GetCached(path);
            if (cached != null && _cache.GetLastModified(path) == modified)
            {
                return PlayItem.FromFile(WithDate(cached, path, result));
            }
            // With a limit of 50 and 120 changed files, the first 50 go to scanning and the other
            // 70 stay name-only in this listing.
            if (_fileScanLimit <= 0 || toScan.Count < _fileScanLimit)
            {
                toScan.Add(index);
            }
            return new PlayItem { FileSystemItem = new FileSystemItem { Path = path, Name = Path.GetFileName(path) } };
        }

        private PlayItem ScanFile(string path, DirectoryReader.Result result)
        {
            FileMetaData md = _reader.ScanNow(path);
            // Stored with the directory's modification time, so the check in FileItem hits on the
            // next visit.
            _cache.Store(path, md, result.LastModifiedByPath[path]);
            return PlayItem.FromFile(WithDate(md, path, result));
        }

        /// <summary>Shown date according to the FireExplorerDateField setting.</summary>
        private FileMetaData WithDate(FileMetaData md, string path, DirectoryReader.Result result)
        {
            // Modified mode always shows the file's modification time. Created mode keeps a date
            // from the metadata and falls back to the file system creation time only when there is
            // none. The given object itself is changed.
            if (_dateField == FireExplorerDateField.Modified)
            {
                md.DateCreated = result.LastModifiedByPath[path];
            }
            else if (!md.DateCreated.HasValue)
            {
                md.DateCreated = result.CreatedByPath[path];
            }
            return md;
        }

        private static void SortFiles(List<PlayItem> items, int fileStart, string sortKey)
        {
            // Only the file range [fileStart, Count) is sorted, copied out and written back.
            if (string.IsNullOrEmpty(sortKey) || fileStart >= items.Count) return;
            var files = items.GetRange(fileStart, items.Count - fileStart);
            // Any key containing "album" sorts by album, case-insensitively, with null rows
            // counted as an empty album; a "_za" ending reverses the order. Every other key goes
            // to the library's sort.
            if (sortKey.Contains("album"))
            {
                bool desc = sortKey.EndsWith("_za", StringComparison.OrdinalIgnoreCase);
                files.Sort((a, b) => (desc ? -1 : 1) * string.Compare(a?.Album ?? "", b?.Album ?? "", StringComparison.OrdinalIgnoreCase));
            }
            else
            {
                DbPlayItemSource.SortParentsStatic(files, sortKey);
            }
            for (int i = 0; i < files.Count; i++) items[fileStart + i] = files[i];
        }

        private void Commit(List<PlayItem> items, int fileStart, CancellationToken token)
        {
            lock (_itemsLock)
            {
                // Checked under the lock, so a scan cancelled after reading cannot replace the
                // lists of a newer query.
                if (token.IsCancellationRequested) return;
                _allItems = items;
                _items = items;
                _fileStart = fileStart;
                _activeFilterText = null;
            }
        }

        private int IndexOfVisible(PlayItem item)
        {
            // Searches by reference in the shown list; gives -1 when the item is filtered out or
            // no longer present.
            lock (_itemsLock) return _items.IndexOf(item);
        }

        private void Enqueue(PlayItemSourceChange change)
        {
            lock (_queueLock) _changeQueue.Enqueue(change);
            // Signals after the queue lock is released.
            _changesReady.Set();
        }

        public PlayItem GetItem(int visibleIndex)
        {
            lock (_itemsLock)
            {
                // An index outside the list gives null, just as a placeholder cell does.
                return visibleIndex >= 0 && visibleIndex < _items.Count ? _items[visibleIndex] : null;
            }
        }

        public bool HasAnyItemAtOrAfter(int visibleIndex)
        {
            lock (_itemsLock) return visibleIndex < _items.Count;
        }

        public bool TryGetHookContext(string itemId, out HookItemContext context)
        {
            // Files in FireExplorer have no hook items.
            context = null;
            return false;
        }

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
        /// Same rule as the library: only text starting with "." filters the files (on the field
        /// the sort key picks); drives and directories stay.
        /// </summary>
        public bool HandleSearchText(string text, string sortKey)
        {
            // ".live" filters on "live". A text without a leading dot, or "." alone, gives null
            // and clears the filter. Matching is done on lower-cased text.
            string filter = text != null && text.StartsWith(".") && text.Length > 1 ? text.Substring(1).ToLower() : null;
            lock (_itemsLock)
            {
                if (filter == null)
                {
                    // False means the shown list is unchanged; true tells the caller to redraw.
                    if (_activeFilterText == null) return false;
                    _items = _allItems;
                    _activeFilterText = null;
                    return true;
                }
                // Every filter starts again from _allItems, so a new text replaces the previous
                // filter instead of narrowing it. Rows before _fileStart are always kept, and null
                // rows in the file range are dropped.
                var filtered = _allItems.Take(_fileStart).ToList();
                var selector = DbPlayItemSource.GetFilterFieldSelector(sortKey);
                filtered.AddRange(_allItems.Skip(_fileStart).Where(p => p != null && selector(p)?.ToLower().Contains(filter) == true));
                _items = filtered;
                _activeFilterText = filter;
                return true;
            }
        }
    }
}
