/*
 * Shows a page of play items as a grid of painted slots, and turns clicks into selection,
 * directory navigation or preview playback. A source supplies items by absolute index.
 * DisplayItems copies the items from position onward into slots, and OnPaint draws only from the
 * slot fields. Source changes reach the UI through a background pump thread: it waits on the
 * source's ChangesReady handle and posts each dequeued change with BeginInvoke, so the pump itself
 * never writes to slots. Init must run after ResourceManager is set and the control is sized,
 * because it loads drawing resources and derives both grid layouts from the current size.
 */
using AudioEngineNet;
using CalneRaNet.DataAccess.Model;
using CalneRaNet.FileHandling;
using MilaRo;
using RenreTra;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CalneRaNet.Controls
{
    /// <summary>
    /// Each slot holds a new PlayItem built in ClonePlayItem, and its text fields are computed once
    /// in PopulateSlot. Painting never goes back to the source, so the view changes only when
    /// DisplayItems, a range change or UpdateFileItem refills the slots.
    /// </summary>
    public class PlayItemsCtrl : UserControl
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// A value of 5 selects the five-column layout; any other value selects the two-column one.
        /// </summary>
        private int _columns = 5;
        private int itemsPerPage;
        /// <summary>
        /// Absolute source index shown in slot 0. The page number is derived from it in Page.
        /// </summary>
        private int position;
        private GridLayout _layout5;
        private GridLayout _layout2;
        /// <summary>
        /// One of the two layouts above. _slots is rebuilt to match its ItemCount in Init and
        /// SwitchColumns.
        /// </summary>
        private GridLayout _activeLayout;
        private ItemSlot[] _slots = Array.Empty<ItemSlot>();
        private IPlayItemSource _source;
        /// <summary>
        /// The pump thread's copy of the source. It is read and written only under _sourcePumpLock.
        /// </summary>
        private IPlayItemSource _queuedSource;
        private Thread _sourcePumpThread;
        private readonly object _sourcePumpLock = new object();
        /// <summary>
        /// Auto-reset wake signal for the pump, set on a source change, on handle creation and on
        /// shutdown. It lets the pump re-read _queuedSource or retry a drain, and one Set is
        /// consumed by one wait.
        /// </summary>
        private readonly AutoResetEvent _sourcePumpControlEvent = new AutoResetEvent(false);
        /// <summary>
        /// Manual-reset stop flag: once set it stays signaled, so the loop test and every later
        /// WaitAny see it.
        /// </summary>
        private readonly ManualResetEvent _sourcePumpStopEvent = new ManualResetEvent(false);
        /// <summary>
        /// Last loading state and absolute item index reported by the source; they are compared
        /// against position to place the loading marker.
        /// </summary>
        private PlayItemSourceLoadingState _loadingState = PlayItemSourceLoadingState.Idle;
        private int _loadingPointer = -1;
        private Bitmap _bmpItem5;
        private Bitmap _bmpItem2;
        private Bitmap _bmpDrive5;
        private Bitmap _bmpDrive2;
        private Bitmap _bmpDir5;
        private Bitmap _bmpDir2;
        private Bitmap _bmpOverlay;
        private Bitmap _bmpHistoryHour;
        private Bitmap _bmpHistoryDay;
        private Bitmap _bmpHistoryWeek;
        private Bitmap _bmpDriveLocal;
        private Bitmap _bmpDriveNetwork;
        private Font _itemFont;
        private Font _videoBadgeFont;
        private Brush _titleBrush;
        private Brush _performerBrush;
        private Brush _durationBrush;
        private Brush _dateBrush;
        private Brush _selectionBackBrush;
        private Brush _selectionTextBrush;
        private Brush _selectionTextActiveBrush;
        private Brush _driveTextBrush;
        private Brush _directoryTextBrush;
        private Pen _videoBadgePen;
        private SolidBrush _videoBadgeBrush;
        private const int DriveIconTop = 7;      // icon top gap (px) inside the slot
        private const int DriveNameRightMargin = 6; // right inset of the drive name (px)
        /// <summary>
        /// Stays -1 until the first drive slot is drawn, then holds the measured width of one
        /// space.
        /// </summary>
        private int _driveGap = -1;              // spacing estimate between drive letter/icon and name
        private StringFormat _driveNameFormat;   // trailing-space-aware format for the drive name
        /// <summary>
        /// Keyed by format kind plus text only. The key holds no font, so entries assume the
        /// _itemFont set by Init.
        /// </summary>
        private readonly Dictionary<string, InkExtent> _inkCache = new();
        private bool showOverlay;
        /// <summary>
        /// Selected items in the order they were picked. A slot's SelectionOrder is its index here
        /// plus one, matched by Id.
        /// </summary>
        private List<PlayItem> selectedPlayItems = new List<PlayItem>();
        private MetaDataReader _metaDataReader;
        /// <summary>
        /// Static, so every instance plays through the same player. PlayTrack starts nothing while
        /// it is null.
        /// </summary>
        public static ICalneRaPlayerControl Player;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Raised after each selection click with the control's own selectedPlayItems list, not a
        /// copy, so handlers see later changes to it.
        /// </summary>
        internal event Action<PlayItemSelectionEventData> SelectionChanged;
        /// <summary>
        /// Raised for clicks on directory slots instead of selecting or playing them.
        /// </summary>
        internal event Action<PlayItemClickEventData> DirectoryClick;
        /// <summary>
        /// Raised on the UI thread after a full-refresh change has been redisplayed.
        /// </summary>
        internal event Action SourceRefreshed;
        /// <summary>
        /// When false, clicks on items whose IsEmpty is true are ignored. Directory clicks are
        /// handled before this check.
        /// </summary>
        internal bool AllowEmptySlotClick { get; set; }
        internal SongHistoryReader SongHistory { get; set; }

        public PlayItemsCtrl()
        {
            InitializeComponent();
            TabStop = false;
            // Painting is fully custom and double-buffered, with no background erase pass.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            MouseWheel += PlayItemsCtrl_MouseWheel;
            MouseClick += PlayItemsCtrl_MouseClick;
            HandleCreated += PlayItemsCtrl_HandleCreated;
            // The pump starts here, before any Source is set, and waits idle until one is queued.
            StartSourcePumpThread();
        }

        /// <summary>
        /// Pairs with the early return in DrainSourceQueueOnPumpThread, taken while IsHandleCreated
        /// is false.
        /// </summary>
        private void PlayItemsCtrl_HandleCreated(object sender, EventArgs e)
        {
            // window might already be available a bit later; kick the pump so queued changes can drain
            _sourcePumpControlEvent.Set();
        }

        internal IResourceManager2020 ResourceManager { get; set; }
        /// <summary>
        /// Setting a new source hands it to the pump under the lock, jumps back to the first item
        /// and wakes the pump so it stops waiting on the old source's handle. The slots are not
        /// refilled here, only when DisplayItems runs, for example on a FullRefresh change.
        /// </summary>
        internal IPlayItemSource Source
        {
            get { return _source; }
            set
            {
                // Assigning the same source again does nothing and keeps the current position.
                if (_source == value)
                {
                    return;
                }

                lock (_sourcePumpLock)
                {
                    _source = value;
                    _queuedSource = _source;
                }
                position = 0;
                _sourcePumpControlEvent.Set();
            }
        }
        /// <summary>
        /// Only stores the value; SwitchColumns is what rebuilds the layout and slots.
        /// </summary>
        public int Columns
        {
            get { return _columns; }
            set { _columns = value; }
        }
        public int Position
        {
            get { return position; }
            // Redraws only when the value actually changes.
            set { bool changed = position != value; position = value; if (changed) DisplayItems(); }
        }
        /// <summary>
        /// 1-based page number. For example, position 24 with 20 items per page gives 24 / 20 + 1 =
        /// 2; before Init sets itemsPerPage it reports page 1.
        /// </summary>
        public int Page { get { return itemsPerPage <= 0 ? 1 : position / itemsPerPage + 1; } }
        public int ItemsPerPage { get { return itemsPerPage; } }
        public bool ShowOverlay { get { return showOverlay; } set { if (showOverlay != value) { showOverlay = value; Invalidate(); } } }

        public static int SelectionCount { get; private set; }
        public ProgType ProgType { get; set; }
        public bool MultipleSelection { get; set; }
        internal MetaDataReader MetaDataReader { get { return _metaDataReader; } set { _metaDataReader = value; } }
        /// <summary>
        /// True when there is no source or the source has nothing from the first index of the next
        /// page on. For example, position 40 with 20 per page asks about index 60.
        /// </summary>
        public bool IsLastPage => _source == null || !_source.HasAnyItemAtOrAfter(position + ItemsPerPage);

        /// <summary>
        /// Recomputes each visible slot's history class against the current UTC time, so icons
        /// change without refetching items. Repaints only if at least one class changed.
        /// </summary>
        internal void RefreshHistory()
        {
            bool changed = false;
            DateTime now = DateTime.UtcNow;

            for (int i = 0; i < _slots.Length; i++)
            {
                int cls = ComputeHistoryClass(_slots[i].Data, now);
                if (cls != _slots[i].HistoryClass)
                {
                    _slots[i].HistoryClass = cls;
                    changed = true;
                }
            }

            if (changed)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Loads bitmaps, fonts and brushes and computes the grid layouts once after construction.
        /// </summary>
        public void Init()
        {
            // Drops any child controls, since everything is painted directly on this control.
            Controls.Clear();

            ResourceManager.LoadBitmap(out _bmpItem5, "playitem.image");
            ResourceManager.LoadBitmap(out _bmpItem2, "bigplayitem.image");
            // Drive and directory bitmaps, drive icons and the drive brushes and format below
            // exist only for FireExplorer. Outside it the drive icons stay null, so PopulateSlot
            // never sets DriveIcon and DrawDriveIconAndName is never reached.
            if (ProgType == ProgType.FireExplorer)
            {
                ResourceManager.LoadBitmap(out _bmpDrive5, "driveitem.image");
                ResourceManager.LoadBitmap(out _bmpDrive2, "bigdriveitem.image");
                ResourceManager.LoadBitmap(out _bmpDir5, "diritem.image");
                ResourceManager.LoadBitmap(out _bmpDir2, "bigdiritem.image");
                ResourceManager.LoadBitmap(out _bmpDriveLocal, "drivelocal.image");
                ResourceManager.LoadBitmap(out _bmpDriveNetwork, "drivenetwork.image");
            }
            ResourceManager.LoadBitmap(out _bmpOverlay, "ctrl-overlay");
            // The overlay is drawn with Utils.DrawBitmapWithAlphaBlending; a bitmap in any other
            // pixel format is converted to 32bpp ARGB first.
            if (_bmpOverlay.PixelFormat != PixelFormat.Format32bppArgb)
            {
                _bmpOverlay = Utils.ConvertToArgb(_bmpOverlay);
            }
            ResourceManager.LoadBitmap(out _bmpHistoryHour, "historyhour.image");
            ResourceManager.LoadBitmap(out _bmpHistoryDay, "historyday.image");
            ResourceManager.LoadBitmap(out _bmpHistoryWeek, "historyweek.image");
            ResourceManager.CreateFont(out _itemFont, "libitem_font");
            // Badge font keeps the item font's family and unit, two units smaller and bold.
            _videoBadgeFont = new Font(_itemFont.FontFamily, _itemFont.Size - 2, FontStyle.Bold, _itemFont.Unit);

            _titleBrush = new SolidBrush(ResourceManager.GetColor("title.textcolor"));
            _performerBrush = new SolidBrush(ResourceManager.GetColor("performer.textcolor"));
            _durationBrush = new SolidBrush(ResourceManager.GetColor("duration.textcolor"));
            // The date line deliberately shares the duration color key.
            _dateBrush = new SolidBrush(ResourceManager.GetColor("duration.textcolor"));
            _videoBadgePen = new Pen(Color.FromArgb(160, 160, 160));
            _videoBadgeBrush = new SolidBrush(Color.FromArgb(160, 160, 160));
            _selectionBackBrush = new SolidBrush(ResourceManager.GetColor("selected_item.background"));
            _selectionTextBrush = new SolidBrush(ResourceManager.GetColor("selected_item.textcolor"));
            _selectionTextActiveBrush = new SolidBrush(ResourceManager.GetColor("selected_item.textcolor2"));

            if (ProgType == ProgType.FireExplorer)
            {
                _driveTextBrush = new SolidBrush(ResourceManager.GetColor("drive.textcolor"));
                _directoryTextBrush = new SolidBrush(ResourceManager.GetColor("libitem.textcolor"));

                _driveNameFormat = (StringFormat)StringFormat.GenericTypographic.Clone();
                // GenericTypographic leaves trailing spaces out of measurements.
                // MeasureTrailingSpaces lets a single space be measured for _driveGap, and NoWrap
                // with ellipsis trimming keeps long drive names on one line.
                _driveNameFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
                _driveNameFormat.Trimming = StringTrimming.EllipsisCharacter;
            }

            // Both layouts come from the current Width and Height, so the control needs its final
            // size here; a later resize does not recompute them.
            _layout5 = ComputeLayout(5);
            _layout2 = ComputeLayout(2);
            _activeLayout = _columns == 5 ? _layout5 : _layout2;
            // Fresh slots carry only their bounds and stay empty until DisplayItems fills them.
            _slots = new ItemSlot[_activeLayout.ItemCount];
            for (int i = 0; i < _slots.Length; i++)
                _slots[i] = new ItemSlot { Bounds = _activeLayout.GetSlotBounds(i) };
            itemsPerPage = _activeLayout.ItemCount;
        }

        /// <summary>
        /// Uses the layouts computed by Init, so Init must run first; any value other than 5
        /// selects the two-column layout. The new slots lose their content and selection marks, so
        /// pass displayItems to refill and re-mark them. Position is kept as it was.
        /// </summary>
        public void SwitchColumns(int columns, bool displayItems = false)
        {
            _columns = columns;
            _activeLayout = columns == 5 ? _layout5 : _layout2;
            _slots = new ItemSlot[_activeLayout.ItemCount];
            for (int i = 0; i < _slots.Length; i++)
                _slots[i] = new ItemSlot { Bounds = _activeLayout.GetSlotBounds(i) };
            itemsPerPage = _activeLayout.ItemCount;
            if (displayItems)
            {
                DisplayItems();
            }
            else
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Fits as many whole item bitmaps as the control holds in each direction, and spaces them
        /// by the smaller of the spare horizontal and vertical room per cell. The control must be
        /// at least one bitmap wide and high. Example with 843x448 and a 160x100 bitmap: 5 columns
        /// and 4 rows; maxSpacing 843/5-160 = 8 and vertical spare 448/4-100 = 12, so spacing is 8.
        /// The leftover 843-800-32 = 11 gives LeftOffset 5, which centres the grid.
        /// </summary>
        private GridLayout ComputeLayout(int cols)
        {
            var bmpItem = (cols == 5) ? _bmpItem5 : _bmpItem2;
            int columns = Convert.ToInt32(Math.Floor(Width * 1.0 / bmpItem.Width));
            int rows = Convert.ToInt32(Math.Floor(Height * 1.0 / bmpItem.Height));
            int maxSpacing = Width / columns - bmpItem.Width;
            int spacing = Math.Min(Height / rows - bmpItem.Height, maxSpacing);
            int leftOffset = Width - columns * bmpItem.Width - (columns - 1) * spacing;
            return new GridLayout
            {
                Columns = columns,
                Rows = rows,
                ItemSize = new Size(bmpItem.Width, bmpItem.Height),
                Spacing = spacing,
                LeftOffset = leftOffset / 2,
                ItemCount = columns * rows
            };
        }

        /// <summary>
        /// Advances one full page only when the source has something past the current page.
        /// </summary>
        public void Next()
        {
            if (!IsLastPage)
            {
                position += itemsPerPage;
                DisplayItems();
            }
        }
        /// <summary>
        /// Steps back one page, clamped at 0. For example, position 30 with 20 per page goes to 10,
        /// then to 0.
        /// </summary>
        public void Previous()
        {
            if (Position > 0)
            {
                position = Math.Max(0, position - itemsPerPage);
                DisplayItems();
            }
        }
        /// <summary>
        /// Reset paging to first frame.
        /// </summary>
        public void ResetPaging()
        {
            // Only resets the index; nothing is redrawn until DisplayItems runs.
            position = 0;
        }
        private void PlayItemsCtrl_MouseWheel(object sender, MouseEventArgs e)
        {
            // A negative delta (wheel turned toward the user) pages forward, a positive one pages
            // back, and zero does nothing.
            if (e.Delta < 0) Next();
            else if (e.Delta > 0) Previous();
        }

        /// <summary>
        /// Populate slots starting at 'position' from source only (source is authoritative).
        /// </summary>
        public void DisplayItems()
        {
            // Slot i shows absolute index position + i. Each item is cloned, formatted by
            // PopulateSlot and then marked from selectedPlayItems.
            int basePosition = position;
            for (int i = 0; i < _slots.Length; i++)
            {
                int absolutePosition = basePosition + i;
                // A null result, or no source at all, clears the slot in PopulateSlot.
                PlayItem si = _source?.GetItem(absolutePosition);
                PlayItem snapshotItem = ClonePlayItem(si);
                PopulateSlot(ref _slots[i], snapshotItem);
                ApplySelectionState(ref _slots[i], snapshotItem);
            }
            // PopulateSlot cleared the status overrides, so the loading marker is put back for the
            // new page.
            ApplyLoadingStatusMarker();
            Invalidate();
        }

        /// <summary>
        /// Resets every display field first, so a reused slot keeps nothing from its previous item.
        /// It then formats by kind: database items, drive roots, directories and plain files.
        /// </summary>
        private void PopulateSlot(ref ItemSlot slot, PlayItem data)
        {
            slot.Data = data;
            slot.Title = slot.Performer = slot.Duration = slot.Date = slot.Drive = slot.Directory = slot.DriveName = string.Empty;
            slot.DriveIcon = null;
            slot.StatusTitleOverride = null;
            slot.StatusPerformerOverride = null;
            slot.IsVideo = false;
            slot.HistoryClass = 0;
            if (data == null)
            {
                return;
            }
            // Duration is in seconds. For example, 125.5 gives millis 125500, duration "02:05" and
            // durationMs ".500". Minutes are not wrapped into hours, so 3725 s shows as "62:05".
            int millis = Convert.ToInt32(data.Duration * 1000);
            string duration = string.Empty, durationMs = string.Empty;
            if (data.Duration != null)
            {
                duration = (millis / 60000).ToString("00") + ":" + (millis / 1000 % 60).ToString("00");
                durationMs = "." + (millis % 1000).ToString("000");
            }
            // Date must match yyyy-MM-dd HH:mm:ss exactly and is shown as dd.MM.yyyy; anything
            // else gives an empty date string.
            bool dateParsed = DateTime.TryParseExact(data.Date, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out DateTime date);
            string dateString = dateParsed ? date.ToString("dd.MM.yyyy") : string.Empty;
            if (data.IsDbItem)
            {
                slot.Title = data.Title;
                slot.Performer = data.Author;
                // Shows the gap between Start and StartCue with one decimal, then the duration.
                // Start 3.5, StartCue 1 and duration 125.5 give ":2.5 02:05.500"; if either cue is
                // null, the gap part is empty.
                slot.Duration = ":" + ((data.DatabaseItem.Start - data.DatabaseItem.StartCue)?.ToString("#0.0")) + " " + duration + durationMs;
                if (dateParsed)
                {
                    slot.Date = dateString;
                }
                // Only database items get a history class; OnPaint draws the matching icon from
                // it.
                slot.HistoryClass = ComputeHistoryClass(data, DateTime.UtcNow);
            }
            else if (data.FileSystemItem.IsRoot)
            {
                slot.Drive = data.Title;
                // Name and icon are looked up by the drive's path; without a match only the drive
                // title is drawn.
                DriveName driveName = DriveNames.Get(data.FileSystemItem.Path);
                if (driveName != null)
                {
                    slot.DriveName = driveName.Name;
                    slot.DriveIcon = driveName.IsNetwork ? _bmpDriveNetwork : _bmpDriveLocal;
                }
            }
            else if (data.FileSystemItem.IsDirectory)
            {
                slot.Directory = data.Title;
            }
            else
            {
                slot.Title = data.Title;
                slot.Performer = data.Author;
                // For files the third line carries the album and the fourth the duration, two
                // spaces, then the date.
                slot.Duration = data.Album;
                slot.Date = duration + "  " + dateString;
                // Controls the AV badge and the narrower date line in OnPaint.
                slot.IsVideo = VideoFileTypes.IsVideo(data.FileSystemItem.Path);
            }
        }

        /// <summary>
        /// Marks a slot from selectedPlayItems by Id. SelectionOrder is the list index plus one,
        /// and LastSelected goes to the most recently added item. For example, the second of three
        /// picks gets order 2 and is not last.
        /// </summary>
        private void ApplySelectionState(ref ItemSlot slot, PlayItem data)
        {
            if (data != null)
            {
                if (selectedPlayItems.Any(sel => sel.Id == data.Id))
                {
                    slot.IsSelected = true;
                    int order = selectedPlayItems.FindIndex(sel => sel.Id == data.Id);
                    slot.SelectionOrder = order + 1;
                    slot.LastSelected = slot.SelectionOrder == selectedPlayItems.Count;
                }
                else
                {
                    slot.IsSelected = false;
                    slot.LastSelected = false;
                    slot.SelectionOrder = null;
                }
            }
            else
            {
                slot.IsSelected = false;
                slot.LastSelected = false;
                slot.SelectionOrder = null;
            }
        }

        /// <summary>
        /// Draws every slot from its precomputed fields: the background bitmap, then kind-specific
        /// text or icons, then the selection badge and the optional overlay on top. Any exception
        /// is logged and not rethrown, which ends that paint pass.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                var g = e.Graphics;
                var bmpItem = (_columns == 5) ? _bmpItem5 : _bmpItem2;
                var bmpDrive = (_columns == 5) ? _bmpDrive5 : _bmpDrive2;
                var bmpDir = (_columns == 5) ? _bmpDir5 : _bmpDir2;
                // Resources are null until Init runs, so painting does nothing before then.
                if (bmpItem == null || _itemFont == null) return;

                for (int i = 0; i < _slots.Length; i++)
                {
                    var slot = _slots[i];
                    var slotRect = slot.Bounds;

                    // Background
                    g.DrawImage(bmpItem, slotRect);

                    // Four text lines share the slot height with 2 px gaps. A 100 px slot gives
                    // lineHeight 22 and lines at Y+2, Y+26, Y+50 and Y+74.
                    int lineHeight = (slotRect.Height - 10) / 4;
                    int lineWidth = slotRect.Width - 4;
                    var titleArea = new Rectangle(slotRect.X + 2, slotRect.Y + 2, lineWidth, lineHeight);
                    var performerArea = new Rectangle(slotRect.X + 2, slotRect.Y + 4 + lineHeight, lineWidth, lineHeight);
                    var durationArea = new Rectangle(slotRect.X + 2, slotRect.Y + 6 + 2 * lineHeight, lineWidth, lineHeight);
                    var dateArea = new Rectangle(slotRect.X + 2, slotRect.Y + 8 + 3 * lineHeight, lineWidth, lineHeight);

                    if (slot.Data != null)
                    {
                        // Database items and plain files use the four-line layout; roots and
                        // directories have their own branches below.
                        if (slot.Data.IsDbItem || ((!slot.Data.FileSystemItem.IsRoot && !slot.Data.FileSystemItem.IsDirectory)))
                        {
                            // 23x15 badge in the bottom-right corner. When it is shown, the date
                            // line stops 4 px before it.
                            var videoBadgeRect = new Rectangle(slotRect.Right - 28, slotRect.Bottom - 20, 23, 15);
                            if (slot.IsVideo)
                            {
                                dateArea.Width = videoBadgeRect.X - dateArea.X - 4;
                            }
                            g.DrawString(slot.Title, _itemFont, _titleBrush, titleArea);
                            g.DrawString(slot.Performer, _itemFont, _performerBrush, performerArea);
                            g.DrawString(slot.Duration, _itemFont, _durationBrush, durationArea);
                            g.DrawString(slot.Date, _itemFont, _dateBrush, dateArea);
                            // Status overrides are drawn after the normal text, into the same line
                            // areas.
                            if (!string.IsNullOrEmpty(slot.StatusTitleOverride))
                            {
                                g.DrawString(slot.StatusTitleOverride, _itemFont, _titleBrush, titleArea);
                            }
                            if (!string.IsNullOrEmpty(slot.StatusPerformerOverride))
                            {
                                g.DrawString(slot.StatusPerformerOverride, _itemFont, _performerBrush, performerArea);
                            }
                            if (slot.IsVideo)
                            {
                                g.DrawRectangle(_videoBadgePen, videoBadgeRect.X, videoBadgeRect.Y, videoBadgeRect.Width - 1, videoBadgeRect.Height - 1);
                                using var badgeFormat = new StringFormat
                                {
                                    Alignment = StringAlignment.Center,
                                    LineAlignment = StringAlignment.Center
                                };
                                var textRect = new Rectangle(videoBadgeRect.X, videoBadgeRect.Y + 1, videoBadgeRect.Width, videoBadgeRect.Height);
                                g.DrawString("AV", _videoBadgeFont, _videoBadgeBrush, textRect, badgeFormat);
                            }
                            if (slot.HistoryClass > 0)
                            {
                                var historyBmp = HistoryBitmap(slot.HistoryClass);
                                if (historyBmp != null)
                                {
                                    // Drawn at its own size, anchored 18 px in from the
                                    // bottom-right corner.
                                    g.DrawImageUnscaled(historyBmp, slotRect.Right - 18, slotRect.Bottom - 18);
                                }
                            }
                        }
                        else if (slot.Data.FileSystemItem.IsRoot)
                        {
                            if (bmpDrive != null) g.DrawImage(bmpDrive, slotRect);
                            // The drive letter starts 4 px in and 5 px down. This rectangle is
                            // also the reference for placing the drive icon and name.
                            var driveArea = new Rectangle(slotRect.X + 4, slotRect.Y + 5, slotRect.Width - 4, slotRect.Height - 5);
                            if (_driveTextBrush != null) g.DrawString(slot.Drive, _itemFont, _driveTextBrush, driveArea);
                            if (slot.DriveIcon != null)
                            {
                                DrawDriveIconAndName(g, slot, slotRect, driveArea);
                            }
                        }
                        else if (slot.Data.FileSystemItem.IsDirectory)
                        {
                            if (bmpDir != null) g.DrawImage(bmpDir, slotRect);
                            // The directory title starts 30 px below the slot top.
                            var dirArea = new Rectangle(slotRect.X + 4, slotRect.Y + 30, slotRect.Width - 4, slotRect.Height - 30);
                            if (_directoryTextBrush != null) g.DrawString(slot.Directory, _itemFont, _directoryTextBrush, dirArea);
                        }
                    }
                    else
                    {
                        // Empty slots can still carry the loading marker, so the overrides are
                        // drawn even without data.
                        if (!string.IsNullOrEmpty(slot.StatusTitleOverride))
                        {
                            g.DrawString(slot.StatusTitleOverride, _itemFont, _titleBrush, titleArea);
                        }
                        if (!string.IsNullOrEmpty(slot.StatusPerformerOverride))
                        {
                            g.DrawString(slot.StatusPerformerOverride, _itemFont, _performerBrush, performerArea);
                        }
                    }

                    // Selection overlay
                    if (slot.IsSelected)
                    {
                        // 20x16 badge 3 px from the top-right corner showing the 1-based selection
                        // order. The newest pick uses the second text colour.
                        var selRect = new Rectangle(slotRect.Right - 23, slotRect.Y + 3, 20, 16);
                        g.FillRectangle(_selectionBackBrush, selRect);
                        using (var center = new StringFormat
                        {
                            Alignment = StringAlignment.Center,
                            LineAlignment = StringAlignment.Center
                        })
                        {
                            g.DrawString(slot.SelectionOrder?.ToString() ?? "", _itemFont,
                                         slot.LastSelected ? _selectionTextActiveBrush : _selectionTextBrush,
                                         selRect, center);
                        }
                    }

                    // Overlay effect (database and file items only)
                    if (showOverlay && slot.Data is { IsEmpty: false } && (slot.Data.IsDbItem || slot.Data.IsFile))
                    {
                        Utils.DrawBitmapWithAlphaBlending(g, _bmpOverlay, slotRect);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "PlayItemsCtrl.OnPaint failed");
            }
        }

        // Drive icon + name, positioned from measured drive-letter ink (GDI+ pads text).
        private void DrawDriveIconAndName(Graphics g, ItemSlot slot, Rectangle r, Rectangle letterBounds)
        {
            if (_driveGap < 0)
            {
                // A space's width, measured once with the trailing-space-aware format, is the gap
                // on both sides of the icon.
                _driveGap = (int)Math.Round(g.MeasureString(" ", _itemFont, 1000, _driveNameFormat).Width);
            }

            // Last is the rightmost inked column relative to the draw origin, so +1 is the first
            // free column after the letter. For example, ink ending at offset 11 in an area at X
            // 104 gives letterRight 116; with a 3 px gap the icon starts at 119.
            int letterRight = letterBounds.X + MeasureInk(g, slot.Drive, null).Last + 1; // draw-origin ink right
            int iconX = letterRight + _driveGap;
            var iconRect = new Rectangle(iconX, r.Y + DriveIconTop, slot.DriveIcon.Width, slot.DriveIcon.Height);
            g.DrawImage(slot.DriveIcon, iconRect);

            // Subtracting the name's leading ink offset makes its first visible pixel, not its
            // padded origin, land one gap after the icon. Icon right 135, gap 3 and First 2 give
            // drawX 136.
            int drawX = iconRect.Right + _driveGap - MeasureInk(g, slot.DriveName, _driveNameFormat).First;
            // Width runs to the right margin so ellipsis trimming cuts long names; 20 px is one
            // text line.
            var nameRect = new RectangleF(drawX, letterBounds.Y, r.Right - DriveNameRightMargin - drawX, 20);
            g.DrawString(slot.DriveName, _itemFont, _directoryTextBrush, nameRect, _driveNameFormat);
        }

        // First/last drawn x (relative to the origin) of the ink of given text with the given format.
        private InkExtent MeasureInk(Graphics g, string text, StringFormat format)
        {
            // The prefix keeps formatted and default-format measurements of the same text apart.
            string key = (format != null ? "f|" : "d|") + text;
            if (_inkCache.TryGetValue(key, out InkExtent cached))
            {
                return cached;
            }

            // Text is drawn white on black at the known origin (10, 5) with the caller's rendering
            // hint, then each column is scanned for ink. Results are cached because one scan can
            // take up to 9000 GetPixel calls. Text beyond the 280 px area is clipped, and blank
            // text leaves First and Last at InkExtent's defaults.
            var extent = new InkExtent();
            using (var bmp = new Bitmap(300, 30, PixelFormat.Format24bppRgb))
            {
                using (var mg = Graphics.FromImage(bmp))
                {
                    mg.TextRenderingHint = g.TextRenderingHint;
                    mg.Clear(Color.Black);
                    var rect = new RectangleF(10, 5, 280, 20);
                    if (format != null)
                    {
                        mg.DrawString(text, _itemFont, Brushes.White, rect, format);
                    }
                    else
                    {
                        mg.DrawString(text, _itemFont, Brushes.White, rect);
                    }
                }

                // A column counts as inked if any pixel has a nonzero RGB value; the alpha byte is
                // masked off.
                List<int> inked = Enumerable.Range(0, bmp.Width)
                                            .Where(x => Enumerable.Range(0, bmp.Height).Any(y => (bmp.GetPixel(x, y).ToArgb() & 0xFFFFFF) != 0))
                                            .ToList();
                if (inked.Count > 0)
                {
                    // Converts bitmap columns to offsets from the draw origin. For example, ink in
                    // columns 12..27 gives First 2 and Last 17.
                    extent.First = inked.First() - 10;
                    extent.Last = inked.Last() - 10;
                }
            }

            _inkCache[key] = extent;
            return extent;
        }

        /// <summary>
        /// Returns the first slot whose bounds contain the point, or -1 for points in the gaps
        /// between slots.
        /// </summary>
        private int HitTest(Point p)
        {
            for (int i = 0; i < _slots.Length; i++)
            {
                if (_slots[i].Bounds.Contains(p))
                    return i;
            }
            return -1;
        }

        private void PlayItemsCtrl_MouseClick(object sender, MouseEventArgs e)
        {
            int idx = HitTest(e.Location);
            if (idx < 0 || idx >= _slots.Length) return;
            var slot = _slots[idx];
            if (slot.Data == null) return;

            // Directory clicks are forwarded and never select or play.
            if (!slot.Data.IsDbItem && slot.Data.FileSystemItem != null && slot.Data.FileSystemItem.IsDirectory)
            {
                DirectoryClick?.Invoke(new PlayItemClickEventData { Item = slot.Data });
                return;
            }
            if (slot.Data.IsEmpty && !AllowEmptySlotClick)
            {
                return;
            }

            // In overlay mode the slot is split into three equal zones that choose the playback
            // start point; otherwise the click changes the selection.
            if (showOverlay)
            {
                int relX = e.X - slot.Bounds.X;
                int zoneWidth = slot.Bounds.Width / 3;
                // Max avoids a division by zero on slots narrower than 3 px, and Min folds the
                // remainder pixels into zone 2. Width 152 gives zoneWidth 50, and relX 151 yields
                // 3, capped to 2.
                int zoneIndex = Math.Min(relX / Math.Max(zoneWidth, 1), 2);
                PlayTrack(slot.Data, slot.Title, slot.Performer, zoneIndex);
            }
            else
            {
                HandleSelection(idx);
            }
        }

        /// <summary>
        /// With MultipleSelection, a click toggles the item in or out of the ordered list;
        /// otherwise it replaces the whole selection with this item. Either way the view repaints
        /// and SelectionChanged fires with the list.
        /// </summary>
        private void HandleSelection(int idx)
        {
            var slot = _slots[idx];
            if (MultipleSelection)
            {
                if (slot.IsSelected)
                {
                    int? removedOrder = slot.SelectionOrder;
                    slot.IsSelected = false;
                    slot.SelectionOrder = null;
                    slot.LastSelected = false;
                    // Matched by Id, because the slot's data is a separate PlayItem from whatever
                    // object was added to the list.
                    int listIndex = selectedPlayItems.FindIndex(i => i.Id == slot.Data.Id);
                    if (listIndex >= 0) selectedPlayItems.RemoveAt(listIndex);

                    // reindex later ordering
                    for (int i = 0; i < _slots.Length; i++)
                    {
                        // Renumbers the visible slots. For example, orders 1, 2, 3 with 2 removed
                        // leave 1 and 2; slots with a null order compare false and are skipped.
                        if (_slots[i].IsSelected && _slots[i].SelectionOrder > removedOrder)
                            _slots[i].SelectionOrder = _slots[i].SelectionOrder - 1;
                    }
                    UpdateLastSelectedFlag();
                }
                else
                {
                    slot.IsSelected = true;
                    selectedPlayItems.Add(slot.Data);
                    // The new item goes to the end, so its order equals the list count and it
                    // becomes the last selected.
                    slot.SelectionOrder = selectedPlayItems.Count;
                    UpdateLastSelectedFlag();
                    // Kick off parallel scan for the newly selected item
                    ScanSelectedItem(slot.Data, false); // fire & forget
                }
            }
            else
            {
                // Single selection: the list holds only this item, and every other slot's marks
                // are cleared.
                selectedPlayItems.Clear();
                selectedPlayItems.Add(slot.Data);
                for (int i = 0; i < _slots.Length; i++)
                {
                    _slots[i].IsSelected = false;
                    _slots[i].LastSelected = false;
                    _slots[i].SelectionOrder = null;
                }
                slot.IsSelected = true;
                slot.SelectionOrder = 1;
                slot.LastSelected = true;
                // Immediate synchronous scan
                ScanSelectedItem(slot.Data, true);
            }
            Invalidate();
            SelectionChanged?.Invoke(new PlayItemSelectionEventData { SelectedPlayItems = selectedPlayItems });
        }

        /// <summary>
        /// Flags the slot whose order equals the list length. When the last item is deselected, the
        /// new highest order takes the flag.
        /// </summary>
        private void UpdateLastSelectedFlag()
        {
            for (int i = 0; i < _slots.Length; i++)
                if (_slots[i].IsSelected)
                    _slots[i].LastSelected = _slots[i].SelectionOrder == selectedPlayItems.Count;
        }

        public void ClearSelection()
        {
            for (int i = 0; i < _slots.Length; i++)
            {
                _slots[i].IsSelected = false;
                _slots[i].LastSelected = false;
                _slots[i].SelectionOrder = null;
            }
            Invalidate();
        }

        /// <summary>
        /// Resolves a playable file for the item and lets the main form override the path for hook
        /// items. It then either hands playback to the main form's hook preview or seeks the shared
        /// Player to the zone's start point and plays. Without an existing file, or without a
        /// Player, nothing plays.
        /// </summary>
        private void PlayTrack(PlayItem data, string title, string performer, int zoneIndex)
        {
            string path = null;
            int? hookSongId = null;
            bool isHookItem = false;

            if (data.DatabaseItem != null)
            {
                path = Path.Combine(data.DatabaseItem.ServerPath, data.DatabaseItem.Directory, data.DatabaseItem.FileName);
            }
            // A file-system path wins over the database path when both parts exist.
            if (data.FileSystemItem != null)
            {
                path = data.FileSystemItem.Path;
            }

            var mainForm = Application.OpenForms.OfType<Main>().FirstOrDefault();
            // Hook items may replace the path. A null or empty hookPath keeps the resolved path
            // but still marks the item as a hook item.
            if (mainForm != null && mainForm.TryResolveHookPreviewContext(data, out string hookPath, out int? hookSong))
            {
                if (!string.IsNullOrEmpty(hookPath))
                {
                    path = hookPath;
                }
                hookSongId = hookSong;
                isHookItem = true;
            }

            string musicFile = FindMusicFile(path);
            Logger.Info("File to play: '{0}' (model: '{1}')", musicFile, path);
            if (!string.IsNullOrEmpty(musicFile) && File.Exists(musicFile))
            {
                int timeFrom = 0;
                // Cue values are in seconds and timeFrom is in milliseconds. Zone 0 starts at
                // StartCue, and zone 1 at StartCue + Intro; for example, 1.5 + 8 gives 9500.
                switch (zoneIndex)
                {
                    case 0: // StartCue
                        timeFrom = Convert.ToInt32(data.StartCue * 1000);
                        break;
                    case 1: // Intro
                        timeFrom = Convert.ToInt32((data.Intro + data.StartCue) * 1000);
                        break;
                    case 2: // EOM
                        // Zone 2 starts 10 s before the EOM point, or 10 s before EndCue when the
                        // EOM point lies within the last 10 s. StartCue 1, EOMStart 200 and EndCue
                        // 205 give 201 > 195, so 195000; EOMStart 150 gives 141000.
                        if ((data.EOMStart + data.StartCue) > (data.EndCue - 10))
                            timeFrom = Convert.ToInt32(data.EndCue * 1000) - 10000;
                        else
                            timeFrom = Convert.ToInt32((data.EOMStart + data.StartCue) * 1000) - 10000;
                        break;
                }
                Logger.Info("  timeFrom: '{0}'", timeFrom);
                // Play the track
                if (Player != null)
                {
                    // Song info session, metadata and file are set before either playback path is
                    // taken.
                    mainForm?.BeginSongInfoSession(musicFile, title, performer, data.DatabaseItem?.SongID, hookSongId, path);
                    Player.SetMetadata(title, performer);
                    Player.SetFile(musicFile);
                    // Hook items skip Seek and Play; the main form starts the preview itself.
                    if (isHookItem && mainForm != null)
                    {
                      Logger.Info("PlayTrack: hook item → PlayCurrentHookPreview for '{0}'", musicFile);
                      mainForm.PlayCurrentHookPreview();
                      return;
                    }
                    Logger.Info("PlayTrack: standard Seek+Play for '{0}', zone={1}, timeFrom={2}", musicFile, zoneIndex, timeFrom);
                    Player.Seek(timeFrom);
                    Player.Play();
                    return;
                }
            }
            else
            {
                Logger.Info("file does not exist");
            }
        }
        internal void StopPlaying()
        {
            if (Player != null && Player.IsPlaying())
            {
                Player.Stop();
            }
        }

        public static string FindMusicFile(string pathName)
        {
            if (pathName == null)
            {
                return null;
            }
            if (pathName.StartsWith("wavein://"))
            { 
                return pathName;
            }
            pathName = DirSubstitution.Substitute(pathName);
            if (File.Exists(pathName))
            {
                return pathName;
            }
            string candidate = pathName + ".mp2";
            if (File.Exists(candidate))
            {
                return candidate;
            }
            candidate = pathName + ".mp3";
            if (File.Exists(candidate))
            {
                return candidate;
            }
            candidate = pathName + ".wav";
            if (File.Exists(candidate))
            {
                return candidate;
            }
            return string.Empty;
        }

        /// <summary>
        /// Lowercase with a leading dot, to match Path.GetExtension after ToLowerInvariant in
        /// ScanSelectedItem.
        /// </summary>
        private static readonly string[] AudioExtensions = [".mp3", ".mp2", ".wav"];

        /// <summary>
        /// A background thread does not keep the process alive, and it only blocks on wait handles
        /// between drains.
        /// </summary>
        private void StartSourcePumpThread()
        {
            _sourcePumpThread = new Thread(SourcePumpThreadMain)
            {
                IsBackground = true,
                Name = "PlayItemsCtrl.SourcePump"
            };
            _sourcePumpThread.Start();
        }

        /// <summary>
        /// Stop is set before the wake, and WaitAny reports the lowest signaled index, so the pump
        /// sees stop even when both are set. The join waits at most 2 s.
        /// </summary>
        internal void ShutdownSourcePump()
        {
            _sourcePumpStopEvent.Set();
            _sourcePumpControlEvent.Set();
            try
            {
                if (_sourcePumpThread != null && _sourcePumpThread.IsAlive)
                {
                    _sourcePumpThread.Join(2000);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "PlayItemsCtrl source pump shutdown failed");
            }
        }

        /// <summary>
        /// Each pass snapshots the queued source under the lock. With no source it sleeps until
        /// stop or a wake; otherwise it sleeps until stop, a wake or ChangesReady, then drains. A
        /// wake from the Source setter breaks a wait on the old source's handle so the next pass
        /// picks up the new one. An exception is logged and ends the thread.
        /// </summary>
        private void SourcePumpThreadMain()
        {
            try
        {
            while (!_sourcePumpStopEvent.WaitOne(0))
            {
              IPlayItemSource localSource;
              lock (_sourcePumpLock)
              {
                localSource = _queuedSource;
              }

              if (localSource == null)
              {
                // Index 0 is the stop event; any other wake goes round the loop to re-read the
                // queued source.
                if (WaitHandle.WaitAny(new WaitHandle[] { _sourcePumpStopEvent, _sourcePumpControlEvent }) == 0)
                {
                  break;
                }
                continue;
              }

              // The same drain runs whether the wake came from the control event or from
              // ChangesReady; an empty queue simply yields nothing.
              int wake = WaitHandle.WaitAny(new WaitHandle[] { _sourcePumpStopEvent, _sourcePumpControlEvent, localSource.ChangesReady });
              if (wake == 0)
              {
                break;
              }

              DrainSourceQueueOnPumpThread(localSource);
            }
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "PlayItemsCtrl source pump thread crashed");
        }
        }

        /// <summary>
        /// Runs on the pump thread and only posts work. Each dequeued change goes to the UI thread
        /// with BeginInvoke in dequeue order, and the message loop runs those posts in that order.
        /// </summary>
        private void DrainSourceQueueOnPumpThread(IPlayItemSource source)
        {
            if (source == null || IsDisposed)
            {
                return;
            }
            if (!IsHandleCreated)
            {
                // BeginInvoke would throw if called too early; leave events queued and wait again when the window exists.
                Logger.Info("PlayItemsCtrl source pump: handle not created yet; keep queued changes for later drain");
                return;
            }

            while (source.TryDequeueChange(out PlayItemSourceChange change))
            {
                if (change == null)
                {
                    continue;
                }
                // The control may be disposed or lose its handle while draining; posting stops and
                // the rest stays queued.
                if (IsDisposed || !IsHandleCreated)
                {
                    return;
                }

                try
                {
                    BeginInvoke(new Action(() => ApplySourceChangeOnUiThread(change)));
                }
                catch (ObjectDisposedException)
                {
                    // BeginInvoke on a disposed control throws ObjectDisposedException, which ends
                    // this drain.
                    break;
                }
            }
        }

        /// <summary>
        /// FullRefresh redraws the current page and raises SourceRefreshed. ItemRangeChanged
        /// refills only the visible slots in the range. LoadingStateChanged moves the loading
        /// marker, and any other kind is ignored.
        /// </summary>
        private void ApplySourceChangeOnUiThread(PlayItemSourceChange change)
        {
            if (change == null || IsDisposed)
            {
                return;
            }

            if (change.Kind == PlayItemSourceChangeKind.FullRefresh)
            {
                DisplayItems();
                SourceRefreshed?.Invoke();
                return;
            }

            if (change.Kind == PlayItemSourceChangeKind.ItemRangeChanged)
            {
                RefreshVisibleIntersection(change.StartIndex, change.EndIndex);
                return;
            }

            if (change.Kind == PlayItemSourceChangeKind.LoadingStateChanged)
            {
                // The marker is stored and reapplied to the slot fields; it appears at the next
                // repaint.
                _loadingState = change.LoadingState;
                _loadingPointer = change.LoadingPointer;
                ApplyLoadingStatusMarker();
            }
        }

        /// <summary>
        /// Both ends are inclusive absolute indexes. With position 20 and 20 slots the view is
        /// 20..39: a change of 35..50 refills slots 15..19, and a change of 0..10 does nothing.
        /// </summary>
        private void RefreshVisibleIntersection(int changedStart, int changedEnd)
        {
            if (_slots == null || _slots.Length == 0)
            {
                return;
            }

            int viewStart = position;
            int viewEnd = position + _slots.Length - 1;
            int intersectionStart = Math.Max(viewStart, changedStart);
            int intersectionEnd = Math.Min(viewEnd, changedEnd);
            if (intersectionStart > intersectionEnd)
            {
                return;
            }

            for (int absoluteIndex = intersectionStart; absoluteIndex <= intersectionEnd; absoluteIndex++)
            {
                int slotIndex = absoluteIndex - position;
                if (slotIndex < 0 || slotIndex >= _slots.Length)
                {
                    continue;
                }

                PlayItem rawItem = _source?.GetItem(absoluteIndex);
                PlayItem snapshotItem = ClonePlayItem(rawItem);
                PopulateSlot(ref _slots[slotIndex], snapshotItem);
                ApplySelectionState(ref _slots[slotIndex], snapshotItem);
            }

            ApplyLoadingStatusMarker();
            Invalidate();
        }

        /// <summary>
        /// Puts the marker back on the slot showing _loadingPointer while a scan is running.
        /// Pointer 23 at position 20 marks slot 3, and a pointer off the page marks nothing.
        /// FullScan replaces the title line with a status text; SingleScan replaces the performer
        /// line.
        /// </summary>
        private void ApplyLoadingStatusMarker()
        {
            if (_slots == null || _slots.Length == 0)
            {
                return;
            }

            // Always clear old overlay before recalculating
            for (int i = 0; i < _slots.Length; i++)
            {
                _slots[i].StatusTitleOverride = null;
                _slots[i].StatusPerformerOverride = null;
            }

            if (_loadingState == PlayItemSourceLoadingState.Idle)
            {
                return;
            }

            int slotIndex = _loadingPointer - position;
            if (slotIndex < 0 || slotIndex >= _slots.Length)
            {
                return;
            }

            if (_loadingState == PlayItemSourceLoadingState.FullScan)
            {
                _slots[slotIndex].StatusTitleOverride = "skeniranje u tijeku";
            }
            else if (_loadingState == PlayItemSourceLoadingState.SingleScan)
            {
                _slots[slotIndex].StatusPerformerOverride = "... / ... / ...";
            }
        }

        /// <summary>
        /// 0 means no icon: no history reader, no item or a non-database item. Otherwise
        /// SongHistory decides by SongID.
        /// </summary>
        private int ComputeHistoryClass(PlayItem data, DateTime nowUtc)
        {
            if (SongHistory == null || data == null || !data.IsDbItem)
            {
                return 0;
            }

            return SongHistory.Classify(data.DatabaseItem.SongID, nowUtc);
        }

        /// <summary>
        /// Classes 1 to 3 select the hour, day and week bitmaps; any other value draws nothing.
        /// </summary>
        private Bitmap HistoryBitmap(int historyClass)
        {
            switch (historyClass)
            {
                case 1:
                    return _bmpHistoryHour;
                case 2:
                    return _bmpHistoryDay;
                case 3:
                    return _bmpHistoryWeek;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds the item's file path and asks the metadata reader to scan it: inline for single
        /// selection, on the thread pool for multiple selection. Paths ending in a backslash,
        /// without an extension, or with an extension that is neither audio nor video are skipped.
        /// </summary>
        private void ScanSelectedItem(PlayItem pi, bool synchronous)
        {
            if (pi == null) return;
            string path = null;
            if (pi.IsDbItem && pi.DatabaseItem != null)
            {
                path = Path.Combine(pi.DatabaseItem.ServerPath, pi.DatabaseItem.Directory, pi.DatabaseItem.FileName);
            }
            else if (pi.FileSystemItem != null)
            {
                path = pi.FileSystemItem.Path;
            }
            if (string.IsNullOrEmpty(path)) return;

            // Everything from the first "#H" on is cut off, unless it sits at the very start. For
            // example, "a\b.mp3#Hx" becomes "a\b.mp3".
            int hIndex = path.IndexOf("#H", StringComparison.Ordinal);
            if (hIndex > 0) path = path.Substring(0, hIndex);
            if (path.EndsWith("\\", StringComparison.Ordinal)) return;

            string ext = Path.GetExtension(path);
            if (string.IsNullOrEmpty(ext)) return;
            string extLower = ext.ToLowerInvariant();
            if (Array.IndexOf(AudioExtensions, extLower) < 0 && Array.IndexOf(VideoFileTypes.Extensions, extLower) < 0) return; // only audio/video scan

            try
            {
                if (synchronous)
                {
                    _metaDataReader?.ScanNow(path);
                }
                else
                {
                    // Fire and forget. The catch below covers the synchronous scan and the
                    // starting of this task.
                    Task.Run(() => _metaDataReader?.ScanNow(path));
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Selection scan failed for '{0}' (sync={1})", path, synchronous);
            }
        }

        /// <summary>
        /// Builds a new PlayItem around new Library and FileSystemItem objects made from the
        /// source's parts, so slots do not hold the source's own PlayItem instance.
        /// </summary>
        private PlayItem ClonePlayItem(PlayItem source)
        {
            if (source == null)
            {
                return null;
            }

            return new PlayItem
            {
                DatabaseItem = source.DatabaseItem != null ? new Library(source.DatabaseItem) : null,
                FileSystemItem = source.FileSystemItem != null ? new FileSystemItem(source.FileSystemItem) : null
            };
        }
        /// <summary>
        /// Refills every visible file slot whose path equals the given one (exact, case-sensitive
        /// string comparison) with pi as given. Selection marks are left as they are.
        /// </summary>
        internal void UpdateFileItem(string path, PlayItem pi)
        {
            for (int i = 0; i < _slots.Length; i++)
            {
                if (_slots[i].Data is { IsFile: true } && _slots[i].Data.FileSystemItem.Path == path)
                {
                    PopulateSlot(ref _slots[i], pi);
                }
            }
            Invalidate();
        }

        /// <summary>
        /// The pump is stopped first, waiting at most 2 s, before components and the base control
        /// are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ShutdownSourcePump();
            }

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets font-based autoscaling and the default 843x448 size. ComputeLayout in Init uses
        /// whatever size the control has at that point.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // SongsCtrl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "SongsCtrl";
            Size = new Size(843, 448);
            ResumeLayout(false);
        }
    }
}
