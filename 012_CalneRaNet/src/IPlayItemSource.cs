using System;
using System.Threading;

namespace CalneRaNet
{
    /// <summary>
    /// Item source for PlayItemsCtrl: the song database (DbPlayItemSource) or the file system
    /// (FileSystemPlayItemSource). Changes are queued and signalled through ChangesReady.
    /// </summary>
    internal interface IPlayItemSource
    {
        WaitHandle ChangesReady { get; }
        void ResetQuery(PlayItemsQuery query);
        PlayItem GetItem(int visibleIndex);
        bool HasAnyItemAtOrAfter(int visibleIndex);
        bool TryGetHookContext(string itemId, out HookItemContext context);
        bool TryDequeueChange(out PlayItemSourceChange change);
        bool HandleSearchText(string text, string sortKey);
    }

    internal enum PlayItemSourceChangeKind
    {
        FullRefresh,
        ItemRangeChanged,
        LoadingStateChanged
    }

    internal enum PlayItemSourceLoadingState
    {
        Idle,
        InitialScan,
        FullScan,
        SingleScan
    }

    /// <summary>
    /// Program mode: song library from the database or file browser.
    /// </summary>
    public enum ProgType
    {
        CalneRa,
        FireExplorer
    }

    internal sealed class PlayItemSelectionEventData
    {
        public System.Collections.Generic.List<PlayItem> SelectedPlayItems { get; set; }
    }

    internal sealed class PlayItemClickEventData
    {
        public PlayItem Item { get; set; }
    }
}
