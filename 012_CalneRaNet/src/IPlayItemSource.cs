using System;
using System.Threading;

namespace CalneRaNet
{
    /// <summary>
    /// Izvor stavki za PlayItemsCtrl: baza pjesama (DbPlayItemSource) ili datotečni sustav
    /// (FileSystemPlayItemSource). Promjene se stavljaju u red i javljaju kroz ChangesReady.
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
    /// Način rada programa: knjižnica pjesama iz baze ili preglednik datoteka.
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
