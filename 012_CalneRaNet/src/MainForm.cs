/*
 * Builds the main window of a music browser that runs in one of two modes chosen by the start
 * options. In database mode a category or saved-query list feeds queries into a database-backed
 * song source. In file-system mode it walks directories from a starting folder, bounded by a limit
 * directory. The constructor runs a fixed chain: settings, controls, skin, data source, player and
 * song history, and each later step reads what the earlier ones set up. Toolbar buttons, the
 * filter box, category clicks and directory clicks all update a shared sort key, current item or
 * current directory, reset paging on the items control and then reset the source's query. Public
 * methods let outside code apply a second start's arguments, reload changed settings, and run the
 * hook audition session that loads, previews and saves a song's four hook slots.
 */
using CalneRaNet.Controls;
using CalneRaNet.DataAccess;
using CalneRaNet.DataAccess.Model;
using CalneRaNet.FileHandling;
using CalneRaNet.Properties;
using MilaRo;
using NLog;
using RenreTra;
using RenreTra.Settings;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CalneRaNet
{
    /// <summary>
    /// Main form: categories and saved queries (CategoriesCtrl), songs of the chosen item
    /// (PlayItemsCtrl), sort and paging buttons, the "." filter box and the audition player.
    /// Settings are read from the profile's registry.db, the skin from ResourceManager2020.
    /// </summary>
    internal class Main : Form
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Skin file used whenever the settings leave the skin name null or empty.
        /// </summary>
        private const string DefaultSkin = "hr_belvetroskin.fres";
        /// <summary>
        /// Toolbar height also sizes the buttons, which are six pixels shorter so they fit inside
        /// the bar.
        /// </summary>
        private const int ToolbarHeight = 44;
        private const int PlayerHeight = 150;

        /// <summary>
        /// ResetForm replaces this object wholesale, and Mode is recomputed from it on every read.
        /// </summary>
        private Options _options;
        private BelveTroSettings _settings;
        /// <summary>
        /// Created with the form; InitSkin calls Init on it before any control uses it.
        /// </summary>
        private readonly IResourceManager2020 _resourceManager = new ResourceManager2020();
        /// <summary>
        /// Null in file-system mode, when the database file is missing, or after a failed open; the
        /// methods here check it before each database use.
        /// </summary>
        private DataAccessLayer _dal;
        /// <summary>
        /// Assigned only after the data access layer and the category reads succeed, so a selected
        /// category item implies a usable query source.
        /// </summary>
        private DbPlayItemSource _dbSource;
        /// <summary>
        /// The active source for either mode; search text and hook resolution go through it without
        /// checking the mode.
        /// </summary>
        private IPlayItemSource _source;

        private FlowLayoutPanel _toolbar;
        private Panel _content;
        private CategoriesCtrl _categoriesCtrl;
        private PlayItemsCtrl _playItemsCtrl;
        private TextBox _txtSearch;
        private Label _lblStatus;
        private EmbeddedPlayerControl _player;
        /// <summary>
        /// Keyed by button name, which InitSkin also uses as the bitmap name in the skin.
        /// </summary>
        private readonly Dictionary<string, Button> _buttons = new Dictionary<string, Button>();

        /// <summary>
        /// A sort key is a field prefix plus a three-character direction suffix, "_az" or "_za";
        /// ApplySort depends on that layout.
        /// </summary>
        private string _sortKey = "sort_title_az";
        /// <summary>
        /// Null until the first category or saved-query selection, and RunQuery does nothing while
        /// it is null.
        /// </summary>
        private CategoriesCtrlItem _currentItem;

        // Hook audition: context of the last clicked hook item and the song whose info is open.
        private HookItemContext _hookPreviewContext;
        /// <summary>
        /// Null here, or a hook index of -1, means there is no editable hook, and
        /// Player_HookChanged then ignores handle edits.
        /// </summary>
        private int? _sessionSongId;
        private int _sessionHookIndex = -1;

        private SongHistoryReader _songHistory;
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread alongside the form's other
        /// handlers.
        /// </summary>
        private Timer _historyTimer;

        /// <summary>
        /// InitializeComponent must run before the Init steps because they assign into the controls
        /// it creates; settings come first because skin, database, player and history read them.
        /// </summary>
        public Main(Options options)
        {
            // A null argument becomes default options, so Mode and the option reads below never
            // see null.
            _options = options ?? new Options();
            ReadSettings();
            InitializeComponent();
            InitSkin();
            InitDatabase();
            InitPlayer();
            InitSongHistory();
            // Loading of items and categories is deferred to Load.
            Load += Main_Load;
            FormClosed += Main_FormClosed;
        }

        /// <summary>Current options; ResetForm replaces them with those of a second start.</summary>
        internal Options CurrentOptions => _options;

        internal IPlayItemSource Source => _source;

        internal PlayItemsCtrl PlayItems => _playItemsCtrl;

        internal CategoriesCtrl Categories => _categoriesCtrl;

        internal EmbeddedPlayerControl Player => _player;

        private ProgType Mode => _options.FireExplorer ? ProgType.FireExplorer : ProgType.CalneRa;

        #region Inicijalizacija

        private void ReadSettings()
        {
            // The settings database connection string comes from the application settings, not
            // from the start options.
            var connString = (string)Settings.Default["dbSettingsConnString"];
            _settings = new SettingsDataAccess(connString).ReadSettings();
            // An empty registry.db gives no sections, so empty (default) values are used.
            _settings.Options = _settings.Options ?? new OptionsSettings();
            _settings.FileLocations = _settings.FileLocations ?? new FileLocationsSettings();
            _settings.Audio = _settings.Audio ?? new AudioSettings();
            _settings.SongHistory = _settings.SongHistory ?? new SongHistorySettings();
            // Logs the values the later Init steps depend on, after empty sections were replaced
            // with defaults.
            Log.Info("Postavke učitane: BelveTroDb='{0}', Skin='{1}', ArtistField='{2}', CuerDeviceName='{3}'",
                _settings.FileLocations.BelveTroDb, _settings.Options.Skin, _settings.Options.CalneRaArtistField,
                _settings.Audio.CuerDeviceName);
        }

        /// <summary>
        /// Each toolbar button gets its name as Name, Text and Tag; ToolbarButton_Click dispatches
        /// on Tag, and the button set depends on Mode. KeyPreview makes the form see Ctrl presses
        /// even while a child control has focus. The content panel is added before the player and
        /// the toolbar, so it is docked last and fills only the space the top and bottom bars
        /// leave. The items control starts hidden, so the categories show first.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            Text = Mode == ProgType.FireExplorer ? "FireExplorer" : "CalneRa";
            ClientSize = new Size(1040, 720);
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.Black;
            KeyPreview = true;

            _toolbar = new FlowLayoutPanel
            {
                Dock = DockStyle.Top,
                Height = ToolbarHeight,
                BackColor = Color.FromArgb(31, 32, 33),
                WrapContents = false
            };
            string[] names = Mode == ProgType.FireExplorer ? Constants.FireExplorerButtons : Constants.CalneRaButtons;
            foreach (string name in names)
            {
                var btn = new NoFocusButton
                {
                    Name = name,
                    Text = name,
                    Tag = name,
                    Height = ToolbarHeight - 6,
                    Width = 78,
                    FlatStyle = FlatStyle.Flat,
                    ForeColor = Color.White
                };
                btn.Click += ToolbarButton_Click;
                _buttons[name] = btn;
                _toolbar.Controls.Add(btn);
            }
            _txtSearch = new TextBox { Width = 160, Margin = new Padding(6, 10, 3, 3) };
            _txtSearch.TextChanged += TxtSearch_TextChanged;
            _toolbar.Controls.Add(_txtSearch);
            _lblStatus = new Label { AutoSize = true, ForeColor = Color.White, Margin = new Padding(6, 14, 3, 3) };
            _toolbar.Controls.Add(_lblStatus);

            _player = new EmbeddedPlayerControl { Dock = DockStyle.Bottom, Height = PlayerHeight };

            _content = new Panel { Dock = DockStyle.Fill, BackColor = Color.Black };
            _categoriesCtrl = new CategoriesCtrl { Dock = DockStyle.Fill };
            _categoriesCtrl.ItemSelected += CategoriesCtrl_ItemSelected;
            _playItemsCtrl = new PlayItemsCtrl { Dock = DockStyle.Fill, ProgType = Mode, MultipleSelection = true, Visible = false };
            _playItemsCtrl.DirectoryClick += PlayItemsCtrl_DirectoryClick;
            _content.Controls.Add(_playItemsCtrl);
            _content.Controls.Add(_categoriesCtrl);

            Controls.Add(_content);
            Controls.Add(_player);
            Controls.Add(_toolbar);
            KeyDown += Main_KeyChanged;
            KeyUp += Main_KeyChanged;
            ResumeLayout(true);
        }

        /// <summary>
        /// A skin that fails to load is only logged; startup continues, and the controls still
        /// receive the resource manager.
        /// </summary>
        private void InitSkin()
        {
            string skin = string.IsNullOrEmpty(_settings.Options.Skin) ? DefaultSkin : _settings.Options.Skin;
            if (!_resourceManager.Init(skin))
            {
                Log.Error("Skin '{0}' nije učitan.", skin);
            }
            _categoriesCtrl.ResourceManager = _resourceManager;
            _playItemsCtrl.ResourceManager = _resourceManager;
            // Each button whose bitmap exists in the skin shows the image instead of its text;
            // clearing Text keeps the name from being drawn over the image.
            foreach (var kv in _buttons)
            {
                // A button with no image in the skin keeps its text.
                if (_resourceManager.LoadBitmap(out Bitmap bmp, kv.Key, "normal"))
                {
                    kv.Value.BackgroundImage = bmp;
                    kv.Value.BackgroundImageLayout = ImageLayout.Stretch;
                    kv.Value.Text = string.Empty;
                }
            }
        }

        private void InitDatabase()
        {
            // File-system mode never opens the song database, so _dal and _dbSource stay null.
            if (Mode == ProgType.FireExplorer)
            {
                _source = CreateFileSystemSource();
                _playItemsCtrl.Source = _source;
                return;
            }

            // A relative path from the settings is resolved under the profile; an empty result
            // falls into the missing-file branch.
            string dbPath = SettingPath("BelveTroDb", _settings.FileLocations.BelveTroDb);
            if (string.IsNullOrEmpty(dbPath) || !File.Exists(dbPath))
            {
                Log.Error("Baza pjesama ne postoji: '{0}'", dbPath);
                MessageBox.Show(Resources.dbNotFoundError + Environment.NewLine + dbPath, "CalneRa",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Empty lists give the category control something to show, so the form still opens
                // without a database.
                _categoriesCtrl.Categories = Enumerable.Empty<Category>();
                _categoriesCtrl.SavedQueries = Enumerable.Empty<SavedQuery>();
                return;
            }

            // Any failure in connecting, parsing the artist field or reading categories lands in
            // the catch.
            try
            {
                _dal = new DataAccessLayer(DataPaths.SqliteConnectionString(dbPath, "Version=3"),
                    ArtistFieldSetting.Parse(_settings.Options.CalneRaArtistField));
                // ToList reads the rows here, inside the try, so read errors are caught instead of
                // surfacing later during display.
                _categoriesCtrl.Categories = _dal.GetCategories().ToList();
                _categoriesCtrl.SavedQueries = _dal.GetSavedQueries().ToList();
                _dbSource = new DbPlayItemSource(_dal);
                _source = _dbSource;
                _playItemsCtrl.Source = _source;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Baza pjesama '{0}' se ne može otvoriti.", dbPath);
                MessageBox.Show(Resources.dbOpenProblem + Environment.NewLine + ex.Message, "CalneRa",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The constructor may have succeeded before a later read threw; the rest of the
                // form treats a non-null _dal as usable.
                _dal = null;
                _categoriesCtrl.Categories = Enumerable.Empty<Category>();
                _categoriesCtrl.SavedQueries = Enumerable.Empty<SavedQuery>();
            }
        }

        /// <summary>
        /// A relative path from the settings goes under the profile directory; a rooted one (and
        /// "/..." on Linux) stays as it is.
        /// </summary>
        private static string SettingPath(string settingName, string path)
        {
            // Null or empty paths come back unchanged, so callers check emptiness themselves. For
            // example "songs.db" goes to ResolveSettingPath, while "C:\Music\songs.db" is returned
            // as is.
            return string.IsNullOrEmpty(path) || Path.IsPathRooted(path) ? path : DataPaths.ResolveSettingPath(settingName, path);
        }

        /// <summary>
        /// FireExplorer source: directories and files from the starting directory.
        /// </summary>
        private IPlayItemSource CreateFileSystemSource()
        {
            // Any non-zero DisableTagsInExplorer turns tag reading off; the same reader is given
            // to the items control and the source.
            var reader = new MetaDataReader { DisableTagReading = _settings.Options.DisableTagsInExplorer != 0 };
            _playItemsCtrl.MetaDataReader = reader;
            return new FileSystemPlayItemSource(reader, CreateMetadataCache(), _settings.Options.FileScanLimit,
                FireExplorerDateFieldSetting.Parse(_settings.Options.FireExplorerDateField));
        }

        private IMetadataCache CreateMetadataCache()
        {
            // An empty setting or a cache that fails to open both fall back to an in-memory cache,
            // so the explorer still starts.
            string cacheDb = SettingPath("FireExplorerCacheDb", _settings.FileLocations.FireExplorerCacheDb);
            if (string.IsNullOrEmpty(cacheDb))
            {
                return new MemoryMetadataCache();
            }
            try
            {
                return new SqliteMetadataCache(cacheDb);
            }
            catch (Exception ex)
            {
                Log.Warn(ex, "Cache metapodataka '{0}' se ne može otvoriti, koristi se memorijski.", cacheDb);
                return new MemoryMetadataCache();
            }
        }

        private void InitPlayer()
        {
            // The device is passed both by name and by the stored device value.
            _player.SetOutputDevice(_settings.Audio.CuerDeviceName, _settings.Audio.CuerDevice);
            _player.HookChanged += Player_HookChanged;
            // Player is set through the type name rather than the instance, so the adapter is
            // shared at the type level.
            PlayItemsCtrl.Player = new WinFormsPlayerAdapter(_player);
        }

        private void InitSongHistory()
        {
            var sh = _settings.SongHistory;
            // The reader receives three intervals in fixed order, and ApplyRuntimeSettingsChanged
            // later replaces them in the same order.
            _songHistory = new SongHistoryReader(sh.SharedMemoryName,
                new[] { sh.SongHistoryInterval0, sh.SongHistoryInterval1, sh.SongHistoryInterval2 });
            _playItemsCtrl.SongHistory = _songHistory;
            // 5000 ms, so the history is polled every five seconds; the timer is created here but
            // started only in Main_Load.
            _historyTimer = new Timer { Interval = 5000 };
            _historyTimer.Tick += (s, e) =>
            {
                // The items are redrawn only when Refresh returns true, which avoids repainting on
                // every tick.
                if (_songHistory.Refresh())
                {
                    _playItemsCtrl.RefreshHistory();
                }
            };
        }

        private void Main_Load(object sender, EventArgs e)
        {
            // Init needs the final size of the controls, so it runs only after the form is laid out.
            _playItemsCtrl.Init();
            // File-system mode shows the items at once and loads the starting directory; database
            // mode opens on the categories.
            if (Mode == ProgType.FireExplorer)
            {
                ShowItems();
                NavigateTo(StartingDirectory());
            }
            else
            {
                _categoriesCtrl.Init();
            }
            // One refresh before starting the timer gives the first display its history without
            // waiting five seconds.
            _songHistory.Refresh();
            _historyTimer.Start();
            UpdateStatus();
        }

        private void Main_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stopping the timer before disposing the reader keeps a later tick from refreshing a
            // disposed reader.
            _historyTimer.Stop();
            _songHistory.Dispose();
            PlayItemsCtrl.Player?.Stop();
        }

        #endregion

        #region Kategorije, sortiranje, filter i listanje

        private void CategoriesCtrl_ItemSelected(object sender, CategoriesCtrlEventArgs e)
        {
            // Selections are ignored in file-system mode or when the database failed to open.
            if (_dbSource == null || e.Item == null)
            {
                return;
            }
            // With the setting at 0, checked songs are cleared when the category changes; any
            // other value keeps them.
            if (_settings.Options.CalneRaKeepSelectionAcrossCategories == 0)
            {
                _playItemsCtrl.ClearSelection();
            }
            _currentItem = e.Item;
            Log.Info("Odabrano: {0} '{1}' ({2})", e.Item.ItemType, e.Item.Name, e.Item.Id);
            // The handler is detached while the filter box is cleared, so clearing does not
            // trigger a search before the new query is set.
            _txtSearch.TextChanged -= TxtSearch_TextChanged;
            _txtSearch.Text = string.Empty;
            _txtSearch.TextChanged += TxtSearch_TextChanged;
            // RunQuery runs before ShowItems so that the status update inside ShowItems already
            // shows the new item's name.
            RunQuery();
            ShowItems();
        }

        /// <summary>
        /// Only one of CategoryId and SavedQueryId is set, chosen by item type; for a category with
        /// Id 7 this gives CategoryId 7 and SavedQueryId null. Any other item type leaves both
        /// null.
        /// </summary>
        private void RunQuery()
        {
            if (_currentItem == null)
            {
                return;
            }
            // Paging is reset first, so new results start on the first page.
            _playItemsCtrl.ResetPaging();
            _dbSource.ResetQuery(new PlayItemsQuery
            {
                Mode = ProgType.CalneRa,
                CategoryId = _currentItem.ItemType == CategoriesCtrlItemType.Category ? _currentItem.Id : (int?)null,
                SavedQueryId = _currentItem.ItemType == CategoriesCtrlItemType.SavedQuery ? _currentItem.Id : (int?)null,
                SortKey = _sortKey
            });
        }

        /// <summary>
        /// ShowItems and ShowCategories switch which of the two fill controls is visible, and the
        /// status then reads the page of the visible one.
        /// </summary>
        private void ShowItems()
        {
            _categoriesCtrl.Visible = false;
            _playItemsCtrl.Visible = true;
            UpdateStatus();
        }

        private void ShowCategories()
        {
            _playItemsCtrl.Visible = false;
            _categoriesCtrl.Visible = true;
            UpdateStatus();
        }

        private void TxtSearch_TextChanged(object sender, EventArgs e)
        {
            // Paging and display are reset only when the source reports that it handled the text.
            if (_source != null && _source.HandleSearchText(_txtSearch.Text, _sortKey))
            {
                _playItemsCtrl.ResetPaging();
                _playItemsCtrl.DisplayItems();
                UpdateStatus();
            }
        }

        private void ToolbarButton_Click(object sender, EventArgs e)
        {
            // The Tag holds the button name; an unknown name falls through the switch, and only
            // the status is refreshed.
            string name = (string)((Control)sender).Tag;
            switch (name)
            {
                case "sort_title_az":
                case "sort_artist_az":
                case "sort_year_za":
                case "sort_duration_az":
                case "sort_album_az":
                    ApplySort(name);
                    break;
                case "prev":
                    // Prev and next page whichever of the two lists is visible.
                    if (_categoriesCtrl.Visible) _categoriesCtrl.Previous(); else _playItemsCtrl.Previous();
                    break;
                case "next":
                    if (_categoriesCtrl.Visible) _categoriesCtrl.Next(); else _playItemsCtrl.Next();
                    break;
                case "category":
                case "calnerapuno":
                    // In file-system mode these buttons do nothing.
                    if (Mode == ProgType.CalneRa) ShowCategories();
                    break;
                case "5or2_5":
                    // Any column count other than 5 switches to 5.
                    _playItemsCtrl.SwitchColumns(_playItemsCtrl.Columns == 5 ? 2 : 5, true);
                    break;
                case "homedir":
                    // In database mode NavigateTo returns at once, so this button has no effect
                    // there.
                    NavigateTo(StartingDirectory());
                    break;
                case "ok":
                    Close();
                    break;
            }
            UpdateStatus();
        }

        /// <summary>
        /// Clicking the active sort again reverses its direction (_az / _za), unless the
        /// direction is locked by the CalneRaLockSortDirection setting.
        /// </summary>
        private void ApplySort(string buttonName)
        {
            // The last three characters are the direction; "sort_year_za" gives the field
            // "sort_year".
            string field = buttonName.Substring(0, buttonName.Length - 3);
            // The trailing underscore keeps one field from matching another that only shares its
            // prefix. With key "sort_year_az", clicking any year button gives "sort_year_za". The
            // direction flips from the current key, not from the button's own suffix.
            if (_sortKey.StartsWith(field + "_", StringComparison.Ordinal))
            {
                // With the lock on, clicking the active sort again changes nothing and does not
                // re-query.
                if (_settings.Options.CalneRaLockSortDirection != 0)
                {
                    return;
                }
                _sortKey = field + (_sortKey.EndsWith("_za", StringComparison.Ordinal) ? "_az" : "_za");
            }
            else
            {
                _sortKey = buttonName;
            }
            Log.Info("Sortiranje: {0}", _sortKey);
            // File-system mode reloads the current directory, and NavigateTo reads the new sort
            // key.
            if (Mode == ProgType.FireExplorer)
            {
                NavigateTo(_fsDirectory);
            }
            else
            {
                RunQuery();
            }
        }

        private void UpdateStatus()
        {
            // For example the item "Rock" with the default key gives "Rock  [sort_title_az]  str.
            // " followed by the page of the visible list.
            string what = Mode == ProgType.FireExplorer ? _fsDirectory : _currentItem?.Name;
            int page = _categoriesCtrl.Visible ? _categoriesCtrl.Page : _playItemsCtrl.Page;
            _lblStatus.Text = (what ?? string.Empty) + "  [" + _sortKey + "]  str. " + page;
        }

        /// <summary>
        /// This runs on both KeyDown and KeyUp, so releasing Ctrl hides the overlay again.
        /// </summary>
        private void Main_KeyChanged(object sender, KeyEventArgs e)
        {
            // While Ctrl is held, the tiles show the audition zones (start / intro / EOM).
            _playItemsCtrl.ShowOverlay = e.Control;
        }

        #endregion

        #region FireExplorer

        /// <summary>
        /// Null until the first navigation; the status line and a re-sort read it.
        /// </summary>
        private string _fsDirectory;

        /// <summary>
        /// The first non-empty value wins: the start option, then the FireExplorerDirectory
        /// setting, then LimitDir, then the user's Music folder.
        /// </summary>
        private string StartingDirectory()
        {
            string dir = _options.StartingDir;
            if (string.IsNullOrEmpty(dir))
            {
                dir = _settings.FileLocations.FireExplorerDirectory;
            }
            if (string.IsNullOrEmpty(dir))
            {
                dir = string.IsNullOrEmpty(_options.LimitDir) ? Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) : _options.LimitDir;
            }
            return dir;
        }

        private void PlayItemsCtrl_DirectoryClick(PlayItemClickEventData e)
        {
            var item = e.Item?.FileSystemItem;
            if (item == null)
            {
                return;
            }
            // A level-up entry is trimmed first; for "C:\Music\Rock\.." the trim gives
            // "C:\Music\Rock", and its parent "C:\Music" is the target.
            string target = item.LevelUp ? Path.GetDirectoryName(item.Path.TrimEnd('\\', '/', '.').TrimEnd('\\', '/')) : item.Path;
            NavigateTo(target);
        }

        /// <summary>
        /// Enters a directory; never above LimitDir (it then stays at LimitDir).
        /// </summary>
        private void NavigateTo(string directory)
        {
            // Navigation needs the file-system source and a non-empty directory; otherwise it
            // returns without changing anything.
            if (!(_source is FileSystemPlayItemSource fs) || string.IsNullOrEmpty(directory))
            {
                return;
            }
            directory = FileSystemPlayItemSource.ClampToLimit(directory, _options.LimitDir);
            _fsDirectory = directory;
            _playItemsCtrl.ResetPaging();
            // The limit is copied to the source on each navigation, so a limit changed by a second
            // start takes effect.
            fs.LimitDir = _options.LimitDir;
            fs.ResetQuery(new PlayItemsQuery { Mode = ProgType.FireExplorer, DirectoryPath = directory, SortKey = _sortKey });
            UpdateStatus();
        }

        #endregion

        #region Drugo pokretanje i postavke

        /// <summary>
        /// Applies the arguments of a second start (called on the UI thread via the pipe).
        /// </summary>
        public void ResetForm(Options options)
        {
            Log.Info("ResetForm: fireexplorer={0} startingdir='{1}' limitdir='{2}'",
                options.FireExplorer, options.StartingDir, options.LimitDir);
            // Only file-system navigation reacts to the new options; the controls and source built
            // at startup stay as they are.
            _options = options;
            // The window is restored before Activate so that it becomes visible.
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }
            Activate();
            if (Mode == ProgType.FireExplorer)
            {
                NavigateTo(StartingDirectory());
            }
        }

        /// <summary>
        /// Rereads the profile's registry.db and .cfg files after a change in the Control Panel.
        /// </summary>
        public void ApplyRuntimeSettingsChanged(RuntimeSettingsChangedEvent settingsEvent)
        {
            Log.Info("Promjena postavki {0}: datoteke={1}", settingsEvent.RequestId,
                string.Join(",", settingsEvent.ChangedFiles ?? new string[0]));
            // A null list counts as empty. Only filesubstitutions.cfg, matched by file name
            // ignoring case, reloads substitutions; the old entries are cleared first so removed
            // lines disappear.
            foreach (string file in settingsEvent.ChangedFiles ?? new string[0])
            {
                if (string.Equals(Path.GetFileName(file), "filesubstitutions.cfg", StringComparison.OrdinalIgnoreCase))
                {
                    DirSubstitution.Clear();
                    DirSubstitution.LoadConfigFromFile(file);
                }
            }

            // The settings are replaced wholesale; of these, only the artist field, output device
            // and history intervals are reapplied below.
            ReadSettings();
            if (_dal != null)
            {
                var applied = _dal.SetArtistField(ArtistFieldSetting.Parse(_settings.Options.CalneRaArtistField));
                Log.Info("ArtistField nakon promjene: {0}", applied);
                // Forces the listed songs to be read again with the new artist field; _dbSource is
                // set whenever _dal is.
                _dbSource.ForceRefresh();
            }
            _player.SetOutputDevice(_settings.Audio.CuerDeviceName, _settings.Audio.CuerDevice);
            _songHistory.SetIntervals(new[] { _settings.SongHistory.SongHistoryInterval0,
                _settings.SongHistory.SongHistoryInterval1, _settings.SongHistory.SongHistoryInterval2 });
            _playItemsCtrl.RefreshHistory();
            UpdateStatus();
        }

        #endregion

        #region Preslušavanje i hookovi

        /// <summary>
        /// For a hook item (child of a song, "#H1".."#H4") gives the path of the parent song and
        /// its SongID, and keeps the context for PlayCurrentHookPreview.
        /// </summary>
        public bool TryResolveHookPreviewContext(PlayItem data, out string hookPath, out int? hookSongId)
        {
            // The out values are cleared first, so a false return leaves both null.
            hookPath = null;
            hookSongId = null;
            if (_source == null || data == null || !_source.TryGetHookContext(data.Id, out HookItemContext context))
            {
                // Clearing the stored context keeps a later session from using a stale hook index.
                _hookPreviewContext = null;
                return false;
            }
            _hookPreviewContext = context;
            string path = data.FileSystemItem?.Path;
            // For "D:\a.mp3#H2" the marker is found and "D:\a.mp3" remains. A path without a
            // marker, or with one at index 0, is kept whole.
            int marker = path?.LastIndexOf("#H", StringComparison.Ordinal) ?? -1;
            hookPath = marker > 0 ? path.Substring(0, marker) : path;
            // Null when the parent or its database item is missing.
            hookSongId = context.Parent?.DatabaseItem?.SongID;
            return true;
        }

        /// <summary>
        /// Opens a song "session" in the player: which song plays and which of its hooks exist.
        /// </summary>
        public void BeginSongInfoSession(string musicFile, string title, string performer, int? songId, int? hookSongId, string path)
        {
            // The hook's parent song id takes precedence over the song's own id.
            _sessionSongId = hookSongId ?? songId;
            // A hook slot is active only when both a stored context and a hook song id exist;
            // otherwise -1 marks no slot.
            _sessionHookIndex = _hookPreviewContext != null && hookSongId.HasValue ? _hookPreviewContext.HookIndex : -1;
            Log.Info("Sesija pjesme: '{0}' songId={1} hook={2} file='{3}'", title, _sessionSongId, _sessionHookIndex, musicFile);
            // One flag per slot, 0 to 3; hook indices outside that range are ignored.
            var exists = new bool[4];
            // Without a song id or a database, the list is empty and every flag stays false.
            IList<HookData> hooks = _sessionSongId.HasValue && _dal != null ? _dal.GetHooksForSong(_sessionSongId.Value) : new List<HookData>();
            foreach (var h in hooks)
            {
                if (h.HookIndex >= 0 && h.HookIndex < 4) exists[h.HookIndex] = true;
            }
            _player.SetHookStatus(_sessionHookIndex, exists);
            // With index -1 no hook matches, so the player gets a null hook.
            var active = hooks.FirstOrDefault(h => h.HookIndex == _sessionHookIndex);
            _player.Hook = active == null ? null : new HookDefinition
            {
                Name = active.Name,
                Created = active.Created,
                CueInMs = active.CueInMs,
                FadeInMs = active.FadeInMs,
                EOMMs = active.EOMMs,
                CueOutMs = active.CueOutMs
            };
        }

        public void PlayCurrentHookPreview()
        {
            // Without an active hook the request is only logged.
            if (_player.Hook == null)
            {
                Log.Info("PlayCurrentHookPreview: nema hooka za sesiju {0}/{1}", _sessionSongId, _sessionHookIndex);
                return;
            }
            _player.PlayHook();
        }

        /// <summary>
        /// A hook changed with the player's handles: it is saved to HOOKS and the list is refreshed.
        /// </summary>
        private void Player_HookChanged(object sender, HookDefinition hook)
        {
            // Edits are dropped unless a database, a hook, a song and a hook slot are all present.
            if (_dal == null || hook == null || !_sessionSongId.HasValue || _sessionHookIndex < 0)
            {
                return;
            }
            int songId = _sessionSongId.Value;
            // Read-modify-write: the other slots are kept and this slot is replaced. If slots 0
            // and 2 exist and slot 2 is edited, slot 0 and the new slot 2 are saved in index
            // order.
            var hooks = _dal.GetHooksForSong(songId).Where(h => h.HookIndex != _sessionHookIndex).ToList();
            hooks.Add(new HookData
            {
                SongID = songId,
                HookIndex = _sessionHookIndex,
                Name = hook.Name ?? string.Empty,
                CueInMs = hook.CueInMs,
                FadeInMs = hook.FadeInMs,
                EOMMs = hook.EOMMs,
                CueOutMs = hook.CueOutMs,
                Created = hook.Created,
                Active = 1
            });
            _dal.SaveHooksForSong(songId, hooks.OrderBy(h => h.HookIndex).ToList());
            Log.Info("Hook {0} pjesme {1} spremljen: {2}/{3}/{4}/{5}", _sessionHookIndex, songId,
                hook.CueInMs, hook.FadeInMs, hook.EOMMs, hook.CueOutMs);
            // The source is told which song changed so its hook items can be refreshed.
            _dbSource.NotifySongHooksChanged(songId);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the timer is disposed here; the history reader is disposed in
                // Main_FormClosed.
                _historyTimer?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
