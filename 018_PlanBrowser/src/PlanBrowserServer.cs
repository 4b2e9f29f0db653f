/*
 * Hosts a PlanEmitiranjaViewer window next to an embedded HTTP server whose root directory is a
 * PlanBrowserDirectory built around this instance. The constructor only records options; Start
 * registers a crash logger, creates the server, builds the viewer through CreateUI and only then
 * starts listening. SetUI places the viewer window, preferring a location saved in the exe's
 * app.config and otherwise lining it up with the BelveTro process window and saving that spot.
 * Stop and Dispose shut the HTTP server down, with Dispose calling Stop first.
 */
using System;
using System.Windows.Forms;
using System.Configuration;
using System.Drawing; 
using NLog;
using System.ComponentModel;
using System.Diagnostics;

namespace PlanBrowser
{
    internal class PlanBrowserServer : IDisposable
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        private bool _disposed;
        private bool _initialised = false;
        /// <summary>
        /// Turns true when the viewer raises Closed or when Stop runs; CreateUI resets it to false
        /// for each new viewer.
        /// </summary>
        private bool _closed;
        private bool _stop;
        private System.Threading.Thread _uiThread;
        private MiniHttpd.HttpWebServer _httpServer;
        private IPlanBrowserUI _ui;
        private bool _uiVisible = true;
        private bool _runWithoutBelveTro = false;
        private bool _readOnlyMode = false;
        private string _replacementAudioPath = null;
        /// <summary>
        /// Path of the prefix-rules file handed to the viewer; null means none was given.
        /// </summary>
        private string _pathReplacementsFile = null;

        /// <summary>
        /// Only stores the options; no window or server exists until Start or CreateUI runs, and
        /// each viewer created later receives these same values.
        /// </summary>
        public PlanBrowserServer(bool visible, bool runWithoutBelveTro = false, bool readOnlyMode = false, string replacementAudioPath = null, string pathReplacementsFile = null)
        {
            Log.Info("PlanBrowserServer CTOR called. UI Visible: {0}. RunWithoutBelveTro: {1}. ReadOnlyMode: {2}. ReplacementAudioPath: {3}.", visible, runWithoutBelveTro, readOnlyMode, string.IsNullOrEmpty(replacementAudioPath) ? "<none>" : replacementAudioPath);
            _uiVisible = visible;
            _runWithoutBelveTro = runWithoutBelveTro;
            _readOnlyMode = readOnlyMode;
            _replacementAudioPath = replacementAudioPath;
            _pathReplacementsFile = pathReplacementsFile;
            Log.Info("PlanBrowserServer CTOR - PathReplacementsFile: {0}", string.IsNullOrEmpty(_pathReplacementsFile) ? "<none>" : _pathReplacementsFile);
        }

        private void _bwWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Application.Exit();
        }

        private void _bwWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (this._initialised)
                return;
            var UI = new PlanEmitiranjaViewer();
            UI.PathReplacementsFile = this._pathReplacementsFile;
            UI.Initialize();
           UI.IsVisibleOnFirstRun = _uiVisible;
            UI.RunWithoutBelveTro = _runWithoutBelveTro;
            UI.ReadOnlyMode = _readOnlyMode;
            UI.ReplacementAudioPath = _replacementAudioPath;
            SetUI(UI);
            this._closed = false;
            UI.Closed += new EventHandler(viewer_Closed);
            Application.Run(UI);
            this._initialised = true;
        }

        /// <summary>
        /// The finalizer passes false, which only logs; the HTTP server is stopped and disposed
        /// only through Dispose().
        /// </summary>
        ~PlanBrowserServer()
        {
            Dispose(false);
        }
       

        /// <summary>
        /// The rules file is assigned before Initialize and the other options after it; IPC is
        /// initialised once every option is set, and SetUI then places the window. Each call builds
        /// a new viewer and replaces the one the UI property returns.
        /// </summary>
        public void CreateUI()
        {
            var UI = new PlanEmitiranjaViewer();
            UI.PathReplacementsFile = this._pathReplacementsFile;
            UI.Initialize();
            UI.IsVisibleOnFirstRun = _uiVisible;
            UI.RunWithoutBelveTro = _runWithoutBelveTro;
            UI.ReadOnlyMode = _readOnlyMode;
            UI.ReplacementAudioPath = _replacementAudioPath;
            // Initialize IPC after UI is created
            UI.InitializeIPC();
            Log.Info("Initialized AdBlockIPC for relative IPC directory");
            SetUI(UI);
            this._closed = false;
            // The handler sets _closed so Stop can tell whether the window is still open.
            UI.Closed += viewer_Closed;
        }

        private void viewer_Closed(object sender, EventArgs e)
        {
            this._closed = true;
        }

        /// <summary>
        /// Crash logging is registered first, then the server and its root are built, then CreateUI
        /// runs, and the server starts last, so the UI property is already set when it begins
        /// taking connections.
        /// </summary>
        public void Start()
        {
            Log.Info("PlanBrowserServer.Start called.");
           
            // Each Start call adds another handler; it logs the exception as fatal and ends the
            // message loop of the thread that raised the event.
            AppDomain.CurrentDomain.UnhandledException += delegate (object sender, UnhandledExceptionEventArgs args)
            {
                var ex = (Exception)args.ExceptionObject;
                Log.Fatal(ex, "Unhandled AppDomain Exception");
                Application.ExitThread();
                return;
            };

            Log.Info("Creating HttpWebServer on port 4569.");
            this._httpServer = new MiniHttpd.HttpWebServer(4569);
            this._httpServer.Root = new PlanBrowserDirectory(this);

            Log.Info("Creating UI...");
            CreateUI();

            Log.Info("Starting HttpWebServer...");
            this._httpServer.Start();
            Log.Info("PlanBrowserServer.Start finished.");
        }

        /// <summary>
        /// Can be called before Start, since the server is only stopped when it exists; Dispose
        /// calls it as well.
        /// </summary>
        public void Stop()
        {
            Log.Info("PlanBrowserServer.Stop called.");
            if (_httpServer != null)
            {
                Log.Info("Stopping HttpWebServer...");
                _httpServer.Stop();
                Log.Info("HttpWebServer stopped.");
            }
            if (!_closed && _ui != null)
            {
                 Log.Info("UI not closed, attempting to terminate/close via _ui.Terminate() if it were active or direct close.");
                 _closed = true;
            }
            Log.Info("PlanBrowserServer.Stop finished.");
        }

        public void Pause()
        {
        }

        internal IPlanBrowserUI UI
        {
            get
            {
                lock (new object())
                {
                    return this._ui;
                }
            }
        }

        /// <summary>
        /// The viewer must also be a Form, since every positioning step below works on the result
        /// of the as-cast.
        /// </summary>
        internal void SetUI(IPlanBrowserUI viewer)
        {
            this._ui = viewer;
            var form = viewer as Form; 
            Log.Debug("PlanBrowserServer.SetUI called.");

            Log.Debug("Attempting to read window location from app.config.");
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            if (config.HasFile)
            {
                Log.Debug("app.config file found.");
                // Expected format is X;Y, so 100;250 places the window at Point(100, 250).
                KeyValueConfigurationElement locationSetting = config.AppSettings.Settings["location"];
                if (locationSetting != null && !string.IsNullOrEmpty(locationSetting.Value))
                {
                    Log.Debug("Found location in app.config: {0}", locationSetting.Value);
                    string[] coords = locationSetting.Value.Split(';');
                    if (coords.Length == 2)
                    {
                        if (int.TryParse(coords[0], out int x) && int.TryParse(coords[1], out int y))
                        {
                            Log.Debug("Setting window location to X:{0}, Y:{1} from app.config.", x, y);
                            form.Location = new Point(x, y);
                            EnsureOnScreen(form);
                            // A valid saved location ends SetUI here, so the BelveTro lookup and
                            // the save below run only when none is stored.
                            return; 
                        }
                        Log.Warn("Failed to parse X,Y from app.config location.");
                    }
                    else
                    {
                        Log.Warn("app.config location value is not in 'X;Y' format.");
                    }
                }
                else
                {
                    Log.Debug("No location found in app.config or value is empty.");
                }
            }
            else
            {
                Log.Debug("app.config file not found.");
            }

            Log.Debug("Checking for BelveTro process to position window...");
            // When several processes share this name, only the first one returned is used.
            Process[] p = Process.GetProcessesByName("BelveTro");
            if (p.Length == 0)
            {
                Log.Debug("BelveTro process not found. Window will use default position.");
                return;
            }
            
            Log.Debug("BelveTro process found (ID: {0}). Getting its window rect.", p[0].Id);
            RECT r;
            Win32Utils.GetWindowRect(p[0].MainWindowHandle, out r);

            // Aligns the bottom and left edges with BelveTro's window: for r.Bottom 1040 and a
            // form 300 high, Top becomes 740 and Left equals r.Left.
            form.Top = r.Bottom - form.Height;
            form.Left = r.Left;
            
            Log.Debug("Positioning window relative to BelveTro. New Top: {0}, Left: {1}. Saving to app.config.", form.Top, form.Left);
            // Corrected before saving, so the stored location is the on-screen one.
            EnsureOnScreen(form);

            // Remove then Add replaces any earlier value; after Save the next run takes the
            // app.config branch above.
            config.AppSettings.Settings.Remove("location");
            config.AppSettings.Settings.Add("location", form.Left.ToString() + ";" + form.Top.ToString());
            config.Save();
            Log.Debug("New location saved to app.config.");
        }

        void EnsureOnScreen(Form form)
        {
            // The whole window rectangle must fit inside a single screen's working area; a window
            // straddling two monitors, or partly past an edge, counts as off-screen.
            Rectangle formRect = new Rectangle(form.Location, form.Size);
            bool visibleOnAnyScreen = false;

            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.WorkingArea.Contains(formRect))
                {
                    visibleOnAnyScreen = true;
                    break;
                }
            }

            if (!visibleOnAnyScreen)
            {
                // Reposition to center of primary screen, bottom area
                Rectangle primaryScreen = Screen.PrimaryScreen.WorkingArea;
                // Example: a working area 1920 wide starting at 0 and a form 800 wide give X 560;
                // with Bottom 1040 and a height of 300, Y is 740.
                int newX = primaryScreen.Left + (primaryScreen.Width - form.Width) / 2;
                int newY = primaryScreen.Bottom - form.Height; // Position at the bottom

                Log.Info("Window was off-screen (X:{0}, Y:{1}). Repositioning to bottom-center: X:{2}, Y:{3}",
                         form.Left, form.Top, newX, newY);
                form.Location = new Point(newX, newY);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Releases all resources used by the <see cref="PlanBrowserServer"/> instance.
        /// </summary>
        public void Dispose()
        {
            Log.Debug("PlanBrowserServer.Dispose() called.");
            this.Dispose(true);
            // The finalizer is suppressed because Dispose(true) has already done the cleanup.
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Releases all resources used by the <see cref="PlanBrowserServer"/> instance. The 
        /// <paramref name="dispose"/> is a sanity measure that matches Microsoft's recommended Dispose
        /// pattern.
        /// </summary>
        private void Dispose(bool dispose)
        {
            Log.Debug("PlanBrowserServer.Dispose(bool {0}) called.", dispose);
            // _disposed is set only after a call with true, so repeated Dispose() calls run the
            // cleanup once.
            if (this._disposed == false)
            {
                if (dispose == true)
                {
                    Log.Debug("Disposing resources...");
                    // basic housekeeping, 
                    this.Stop();
                    if (_httpServer != null)
                    {
                        Log.Debug("Disposing HttpServer...");
                        this._httpServer.Dispose();
                        Log.Debug("HttpServer disposed.");
                    }
                    this._disposed = true;
                    Log.Debug("Resources disposed.");
                }
            }
            else
            {
                Log.Debug("Already disposed.");
            }
        }
        #endregion
    }
}
