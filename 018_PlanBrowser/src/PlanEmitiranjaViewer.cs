/*
 * Displays one day's plan of time slots and their ad blocks, and turns a clicked block into an XML
 * playlist sent over AdBlockIPC to an external process. PlanEmitiranjaLoader builds a
 * PlanEmitiranjaModel that the termin and block containers render. One list of playlist item IDs
 * is handed to both containers and is updated by MarkAdded, MarkDeleted and SetDataForTime. A
 * ten-second timer compares the plan's database change time and, through ShouldRefresh, starts
 * RefreshData on the UI thread. Plays reported to MarkPlayed are written at once, or buffered
 * while paused or disconnected and replayed on the next refresh.
 */
using PlanEmitiranja.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Threading;
using System.Diagnostics;
using System.IO;
using BelveTro.Common;
using BelveTro.UI;
using System.Linq;
using PlanBrowser.Properties;
using System.Collections.Generic;
using NLog;
using System.Timers;
using System.IO.Pipes;

namespace PlanBrowser
{
    public partial class PlanEmitiranjaViewer : FormTiled, IPlanBrowserUI
    {
        /// <summary>
        /// Current plan. It is read and replaced through PlanModel, which locks _lock, because both
        /// the poll thread in CheckForChanges and the UI thread read it.
        /// </summary>
        private PlanEmitiranjaModel _planModel;
        private int _newestStavkaID = -1;
        /// <summary>
        /// Backing field of ShouldRefresh. Assign it through the property so that OnShouldRefresh
        /// runs.
        /// </summary>
        private bool _shouldRefresh;
        private object _lock = new object();
        /// <summary>
        /// Holds plays reported while paused or disconnected, or whose database write failed, keyed
        /// by plan item ID with the reported start time. A later report for the same ID overwrites
        /// the earlier one. The whole buffer is replayed by MarkPlayed(Dictionary) at the start of
        /// RefreshData.
        /// </summary>
        private Dictionary<int, DateTime> _playedBuffer = new Dictionary<int, DateTime>();
        /// <summary>
        /// Change poll. It is created here stopped, with a 10 000 ms interval and AutoReset, and
        /// started only in OnLoad. As a System.Timers.Timer, it raises Elapsed on a pool thread,
        /// not on the UI thread.
        /// </summary>
        private System.Timers.Timer _checker;
        /// <summary>
        /// Stays null when InitializeIPC fails or has not run. blokContainer_OnBlockClicked then
        /// refuses to send and shows an error.
        /// </summary>
        private AdBlockIPC _adBlockIPC;
        private bool _allowClose;
        /// <summary>
        /// IDs of plan items currently on the external playlist. MarkAdded adds an ID only when it
        /// is absent, so the list holds no duplicates. Only MarkAdded, MarkDeleted and the pruning
        /// in SetDataForTime change it.
        /// </summary>
        private List<int> _stavkeOnPlaylist;

        public PlanEmitiranjaViewer()
        {
            Log.Info("PlanEmitiranjaViewer CTOR započet");
            InitializeComponent();
            // Choosing a termin in the left container fills the block container through
            // terminContainer_OnTerminSelected.
            terminContainer.OnTerminSelected += terminContainer_OnTerminSelected;
            cmdTerminiDown.BackgroundImage = Resources.dolje;
            cmdTerminiUp.BackgroundImage = Resources.gore;
            cmdNow.BackgroundImage = Resources.nesto;
            cmdStopReset.BackgroundImage = Resources.play;
            pbLogo.Image = Resources.cyraNia;
            // With user paint and double buffering, the form draws into a buffer; OnPaint then
            // adds the connection indicator on top of it.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // KeyPreview lets OnKeyDown see PageUp, PageDown, Escape and Alt+F4 before the focused
            // child control does.
            KeyPreview = true;
            _allowClose = false;
            _stavkeOnPlaylist = new List<int>();
            // The same list object goes to both containers, so the IDs added or removed by this
            // form are the ones they consult.
            terminContainer.StavkeOnPlaylist = _stavkeOnPlaylist;
            blokContainer.StavkeOnPlaylist = _stavkeOnPlaylist;
            // _replacementAudioPath is still null at this point, so the container starts without
            // replacement audio until the ReplacementAudioPath property is set.
            blokContainer.ReplacementAudioPath = _replacementAudioPath;
            // No database poll can run before the form has loaded, because the timer stays
            // disabled until OnLoad calls Start.
            _checker = new System.Timers.Timer(10000);
            _checker.Enabled = false;
            _checker.AutoReset = true;
            _checker.Elapsed += _checker_Elapsed;
        }

        /// <summary>
        /// Creates the loader on first use, then loads and shows the plan for the current time. The
        /// load runs on the calling thread.
        /// </summary>
        internal void Initialize()
        {
            // 1. KREIRAJ plan loader
            if (_planLoader == null)
            {
                _planLoader = new PlanEmitiranjaLoader(Program.Database);
            }

            // 2. LOAD plan i postavi terminima
            SetDataForTime(TimeProvider.Now);
        }

        /// <summary>
        /// Connection state drawn by OnPaint as a red dot. A failed poll in CheckForChanges makes
        /// it false, and MarkPlayed buffers plays while it is false.
        /// </summary>
        private bool _canConnect = true;
        private bool _isVisibleOnFirstRun = true;
        /// <summary>
        /// Starts as PathReplacer.Empty, so every Apply call works before PathReplacementsFile is
        /// set.
        /// </summary>
        PathReplacer _pathReplacer = PathReplacer.Empty;
        /// <summary>
        /// True only while RefreshData runs. During that time, termin selection and the change poll
        /// do nothing.
        /// </summary>
        private bool _isRefreshing;
        /// <summary>
        /// Toggled only by cmdStopReset_Click. While it is true, plays are buffered, the change
        /// poll is skipped and the mouse wheel does not move the selection.
        /// </summary>
        private bool _isPaused;
        /// <summary>
        /// Read by timerShutDownCheck_Tick, which keeps the form open when no external process is
        /// found.
        /// </summary>
        private bool _runWithoutBelveTro = false;
        /// <summary>
        /// When true, MarkPlayed still marks items as played in the model and on screen, but skips
        /// the database write.
        /// </summary>
        private bool _readOnlyMode = false;
        /// <summary>
        /// Setting it to false puts the window in the Minimized state; setting it to true puts it
        /// back in the Normal state.
        /// </summary>
        internal bool IsVisibleOnFirstRun
        {
            get
            {
                lock (new object())
                {
                    return _isVisibleOnFirstRun;
                }
            }
            set
            {
                lock (new object())
                {
                    _isVisibleOnFirstRun = value;
                    base.WindowState = value ? FormWindowState.Normal : FormWindowState.Minimized;
                }
            }
        }


        /// <summary>
        /// Read only by timerShutDownCheck_Tick in this class. Each change is logged.
        /// </summary>
        internal bool RunWithoutBelveTro
        {
            get
            {
                lock (new object())
                {
                    return _runWithoutBelveTro;
                }
            }
            set
            {
                lock (new object())
                {
                    _runWithoutBelveTro = value;
                    Log.Info("RunWithoutBelveTro set to: {0}", value);
                }
            }
        }

        /// <summary>
        /// Checked by MarkPlayed on every play that is not buffered.
        /// </summary>
        internal bool ReadOnlyMode
        {
            get
            {
                lock (new object())
                {
                    return _readOnlyMode;
                }
            }
            set
            {
                lock (new object())
                {
                    _readOnlyMode = value;

                    Log.Info("ReadOnlyMode set to: {0}", value);
                }
            }
        }

        private string _replacementAudioPath;
        /// <summary>
        /// When non-empty, this single audio file replaces every spot and both jingles of a block
        /// sent by blokContainer_OnBlockClicked. Each of those rows takes that file's cached
        /// duration. The setter also passes the value to blokContainer.
        /// </summary>
        internal string ReplacementAudioPath
        {
            get
            {
                lock (new object())
                {
                    return _replacementAudioPath;
                }
            }
            set
            {
                lock (new object())
                {
                    _replacementAudioPath = value;

                    Log.Info("ReplacementAudioPath set to: {0}", string.IsNullOrEmpty(value) ? "<none>" : value);

                    // Forward to blokContainer so UI/paths use the replacement
                    blokContainer.ReplacementAudioPath = value;
                }
            }
        }

        private string _pathReplacementsFile;
        /// <summary>
        /// Setting it loads a PathReplacer from the file and installs that one instance in this
        /// form, in blokContainer and in AudioFileCache, so playlist paths, container paths and
        /// cached duration lookups are all mapped the same way. If installing it in the cache
        /// throws, the error is only logged and the other two keep the new replacer.
        /// </summary>
        internal string PathReplacementsFile
        {
            get
            {
                lock (new object())
                {
                    return _pathReplacementsFile;
                }
            }
            set
            {
                lock (new object())
                {
                    _pathReplacementsFile = value;

                    Log.Info("PathReplacementsFile set to: {0}", string.IsNullOrEmpty(value) ? "<none>" : value);

                    // Load PathReplacer from file (or empty if file doesn't exist)
                    _pathReplacer = PathReplacer.LoadFromFile(_pathReplacementsFile);

                    // Forward to blokContainer
                    blokContainer.PathReplacer = _pathReplacer;

                    // Install the same replacer into AudioFileCache so cached duration lookups can also map paths
                    try
                    {
                        AudioFileCache.Instance.SetPathReplacer(_pathReplacer);
                    }
                    catch (Exception ex)
                    {
                        Log.Warn(ex, "Failed to install PathReplacer into AudioFileCache");
                    }
                }
            }
        }

        /// <summary>
        /// Callers copy the model into a local variable once and use that local afterwards, so a
        /// reload in the middle of a method cannot switch models halfway through.
        /// </summary>
        private PlanEmitiranjaModel PlanModel
        {
            get
            {
                lock (_lock)
                {
                    return _planModel;
                }
            }
            set
            {
                lock (_lock)
                {
                    _planModel = value;
                }
            }
        }
        /// <summary>
        /// Shows the blocks of the selected termin. The call is ignored while RefreshData runs,
        /// because SetDataForTime is replacing the model at that time. A null model only logs a
        /// warning.
        /// </summary>
        private void terminContainer_OnTerminSelected(TerminDto termin)
        {
            if (termin == null)
            {
                Log.Warn("Termin selected: <null>");
                return;
            }

            Log.Info("Termin selected: Naziv={0}, TerminID={1}", termin.Naziv, termin.TerminID);

            if (IsRefreshing)
            {
                return;
            }
            var model = PlanModel;
            if (model == null)
            {
                Log.Warn("terminContainer_OnTerminSelected - PlanModel is null");
                return;
            }
            blokContainer.SetTermin(model, termin);
        }
        /// <summary>
        /// Installs a model and updates both containers; SetDataForTime calls it, and so does
        /// ScrollToTime through the UI thread. The warning label shows when the model is null or
        /// has no plan. The active termin is chosen from currentTime only when a plan exists.
        /// Resetting ShouldRefresh here also raises OnShouldRefreshChanged.
        /// </summary>
        public void SetViewParameters(PlanEmitiranjaModel planModel, DateTime currentTime)
        {
            PlanModel = planModel;
            terminContainer.SetPlan(planModel);
            bool hasPlan = planModel != null && planModel.HasPlan;
            lblWarn.Visible = !hasPlan;
            if (hasPlan)
            {
                terminContainer.SetActiveTermin(currentTime);
            }
            ShouldRefresh = false;
        }

        /// <summary>
        /// Builds and sends the playlist for one block. Rows go into the BlokReklama Emitiranje
        /// table in this order: an optional start jingle, each qualifying spot, then an optional
        /// end jingle. The table is written as XML, handed to AdBlockIPC.SendPlaylist, and the form
        /// is hidden. No early return sends anything, whether it comes from a missing model,
        /// invalid replacement audio, missing IPC, no spots or a failed send.
        /// </summary>
        private void blokContainer_OnBlockClicked(TerminDto termin, byte blok)
        {
            if (termin == null)
            {
                Log.Warn("BLOCK CLICK START: Termin is null");
                return;
            }

            var model = PlanModel;
            if (model == null)
            {
                Log.Warn("BLOCK CLICK START: PlanModel is null");
                return;
            }

            Log.Info("BLOCK CLICK START: Termin='{0}' (ID={1}), Blok={2}", termin.Naziv, termin.TerminID, blok);

            // Check if BLOCK-LEVEL replacement audio is set (NOT individual emitting path replacement)
            // ReplacementAudioPath is the replacement audio for a BLOCK
            bool useReplacementAudio = !string.IsNullOrEmpty(_replacementAudioPath);
            Log.Debug("BLOCK CLICK: useReplacementAudio={0}", useReplacementAudio);

            // If a replacement is used -> apply same substitution to replacement path and validate it via cache
            AccessResult replacementInfo = null;
            // The replacement file is checked once here, and its duration is reused for every row
            // below. A missing or zero-length file stops the whole block with a message.
            if (useReplacementAudio)
            {
                string replacementMapped = _pathReplacer.Apply(_replacementAudioPath);
                if (!string.Equals(replacementMapped, _replacementAudioPath, StringComparison.OrdinalIgnoreCase))
                {
                    Log.Debug("ReplacementAudioPath mapped: {0} -> {1}", _replacementAudioPath, replacementMapped);
                }

                Log.Debug("BLOCK CLICK: validating replacement audio: {0}", replacementMapped);

                // Get duration from cache (uses already-mapped path)
                replacementInfo = AudioFileCache.Instance.GetDuration(replacementMapped);
                Log.Debug("BLOCK CLICK: replacement audio duration result - IsError={0}, DurationMs={1}, CacheHit={2}", replacementInfo.IsError, replacementInfo.DurationMs, replacementInfo.WasCacheHit);

                if (replacementInfo.IsError || replacementInfo.DurationMs == 0)
                {
                    Log.Warn("Replacement audio path invalid or zero duration: {0}", replacementMapped);
                    MessageBox.Show("Replacement audio file nije ispravan ili je prazan:\n" + replacementMapped,
                        "Greška u replacement audio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            // Check if IPC server is initialized
            if (_adBlockIPC == null)
            {
                Log.Error("BLOCK CLICK: AdBlockIPC not initialized. Cannot send playlist to BelveTro.");
                MessageBox.Show("Komunikacija sa BelveTro nije uspostavljena. Pokrenite BelveTro aplikaciju i pokušajte ponovo.",
                    "Greška u komunikaciji", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Read jingle paths
            string jingleStart = Program.GetCompanyParameter("master_jingleStartPath");
            // An empty value for either parameter skips that jingle below, unless replacement
            // audio overrides it.
            string jingleEnd = Program.GetCompanyParameter("master_jingleKrajPath");
            Log.Debug("BLOCK CLICK: jingle paths from params - start='{0}', end='{1}'", jingleStart, jingleEnd);

            // When replacement audio set, use it for jingles as well
            if (useReplacementAudio)
            {
                // With replacement audio set, both jingles are attempted using the replacement
                // file, even when the company parameters are empty.
                jingleStart = _replacementAudioPath;
                jingleEnd = _replacementAudioPath;
            }

            // Apply replacements to jingles as well
            jingleStart = _pathReplacer.Apply(jingleStart);
            jingleEnd = _pathReplacer.Apply(jingleEnd);
            Log.Debug("BLOCK CLICK: jingle paths mapped - start='{0}', end='{1}'", jingleStart, jingleEnd);

            // Only the Emitiranje table of this DataSet is filled and serialized.
            BlokReklama blokReklama = new BlokReklama();
            BlokReklama.EmitiranjeDataTable emitiranja = blokReklama.Emitiranje;

            // The start jingle is added before the spots. The count check below compares against
            // the rows present before the spots, so a block with no qualifying spots is not sent.
            if (jingleStart != null && jingleStart != "")
            {
                Log.Debug("BLOCK CLICK: adding start jingle '{0}'", jingleStart);
                AddJingle(jingleStart, emitiranja);
            }

            // Row count after the optional start jingle, so it is 0 or 1, because AddJingle adds
            // nothing for an unusable file. The check after the loop compares with it to detect
            // that no spot row was added.
            int jingleRowCount = emitiranja.Count;
            int reklamaUBloku = model.GetReklamaUBloku(termin.TerminID, blok);

            Log.Debug("BLOCK CLICK: reklamaU_Bloku={0}", reklamaUBloku);

            List<StavkaPlanaDto> stavkeTermina = model.GetStavkePlanaForTermin(termin.TerminID);
            Log.Debug("BLOCK CLICK: stavkeTermina count={0}", stavkeTermina.Count);

            Log.Debug("BLOCK CLICK: starting stavka loop for Blok={0}", blok);
            // A spot is included only if it belongs to this block, has not been played and is not
            // already on the playlist. Any missing link in the chain plan item → Podstavka →
            // StavkaTerminskog → Spot skips just that spot with a warning, so one broken item does
            // not stop the block.
            foreach (StavkaPlanaDto stavka in stavkeTermina)
            {
               
                if (stavka.Blok != blok || stavka.Emitirana || _stavkeOnPlaylist.Contains(stavka.StavkaPlanaID))
                {
                    continue;
                }

                PodstavkaDto podstavka = model.GetPodstavkaById(stavka.PodStavkaID);
                if (podstavka == null)
                {
                    Log.Warn("BLOCK CLICK: missing Podstavka for StavkaPlanaID={0}", stavka.StavkaPlanaID);
                    continue;
                }

                StavkaTerminskogDto stavkaTerminskog = model.GetStavkaTerminskogById(podstavka.StavkaTerminskogID);
                if (stavkaTerminskog == null)
                {
                    Log.Warn("BLOCK CLICK: missing StavkaTerminskog for PodStavkaID={0}", podstavka.PodStavkaID);
                    continue;
                }

                SpotDto spot = model.Spotovi.ContainsKey(stavkaTerminskog.SpotID) ? model.Spotovi[stavkaTerminskog.SpotID] : null;
                if (spot == null)
                {
                    Log.Warn("BLOCK CLICK: missing Spot for SpotID={0}", stavkaTerminskog.SpotID);
                    continue;
                }

                // A missing contract, client or agency leaves the client or agency name empty
                // instead of skipping the spot.
                TerminskiUgovorDto ugovor = model.TerminskiUgovori.ContainsKey(stavkaTerminskog.TerminskiUgovorID) ? model.TerminskiUgovori[stavkaTerminskog.TerminskiUgovorID] : null;
                string narucitelj = string.Empty;
                string agencija = string.Empty;
                if (ugovor != null)
                {
                    if (ugovor.KlijentID != null)
                    {
                        if (model.Partneri.ContainsKey(ugovor.KlijentID.Value))
                        {
                            narucitelj = model.Partneri[ugovor.KlijentID.Value].Naziv;
                        }
                    }
                    if (ugovor.AgencijaID != null)
                    {
                        if (model.Partneri.ContainsKey(ugovor.AgencijaID.Value))
                        {
                            agencija = model.Partneri[ugovor.AgencijaID.Value].Naziv;
                        }
                    }
                }

                BlokReklama.EmitiranjeRow row = emitiranja.NewEmitiranjeRow();
                // The row carries the plan item ID, which links it back to the plan; jingle rows
                // use -1 instead.
                row.EmitiranjeID = stavka.StavkaPlanaID;
                row.NazivReklame = spot.SpotTitle;
                row.Narucitelj = narucitelj;
                row.Agencija = agencija;
                row.Vrijeme = stavka.Vrijeme;
                // The duration comes from the spot record. EOM is set only when the spot has a
                // value for it.
                row.Trajanje = spot.SpotDuration;
                if (spot.EOM != null)
                {
                    row.EOM = spot.EOM.Value;
                }

                // If replacement audio is set, use it
                if (useReplacementAudio)
                {
                    // Use the mapped replacement path that was validated earlier
                    row.FileName = _pathReplacer.Apply(_replacementAudioPath);
                    // With replacement audio, both duration and EOM become the replacement file's
                    // length. Example: a spot whose record says 30 000 ms, sent with a 5 000 ms
                    // replacement file, goes out with Trajanje and EOM both set to 5 000.
                    row.Trajanje = replacementInfo.DurationMs;
                    row.EOM = replacementInfo.DurationMs;
                    Log.Debug("BLOCK CLICK - Replacement audio used for spot '{0}': {1}ms ({2}) path={3}", spot.SpotTitle, replacementInfo.DurationMs, replacementInfo.WasCacheHit ? "CACHE HIT" : "CACHE MISS", row.FileName);
                }
                else
                {
                    // Use cached duration for performance
                    if (string.IsNullOrEmpty(spot.PathName)) continue;

                    // Without replacement audio, the spot's own file is mapped and checked through
                    // the cache. An empty path, a lookup error or a zero duration drops the spot
                    // silently. The row keeps the database duration, not the cached one.
                    string originalPath = spot.PathName;
                    string mapped = _pathReplacer.Apply(originalPath);

                    AccessResult accessInfo = AudioFileCache.Instance.GetDuration(mapped);
                    if (accessInfo.IsError || accessInfo.DurationMs == 0)
                    {
                        continue;
                    }
                    row.FileName = mapped;
                    Log.Debug("BLOCK CLICK - Audio cache for spot '{0}': {1}ms ({2})", spot.SpotTitle, accessInfo.DurationMs, accessInfo.WasCacheHit ? "CACHE HIT" : "CACHE MISS");
                }

                // The spot's allowed time window and its first, last, only and fixed placement
                // flags are copied from the Podstavka.
                row.VrijemeMin = podstavka.TerminStartTime;
                row.VrijemeMax = podstavka.TerminEndTime;
                // Fixed category string for spot rows; AddJingle sets a different one on jingle
                // rows.
                row.Kategorije = "0x00000012";
                row.Prvi = podstavka.Prvi;
                row.Zadnji = podstavka.Zadnji;
                row.Jedini = podstavka.Jedini;
                row.Fiksni = podstavka.Fiksirani;

                emitiranja.AddEmitiranjeRow(row);
            }

            // ABORT if no emitiranja rows are available to send
            if (emitiranja.Count == jingleRowCount)
            {
                // Example: the start jingle was added, so jingleRowCount is 1. No spot qualifies,
                // so the count is still 1. Nothing is sent and the form stays visible.
                Log.Debug("BLOCK CLICK: no emitiranja to send, exiting");
                return;
            }

            // The end jingle is added only when at least one spot row exists. A block that would
            // contain nothing but jingles is therefore never sent.
            if (jingleEnd != null && jingleEnd != "")
            {
                Log.Debug("BLOCK CLICK: adding end jingle '{0}'", jingleEnd);
                AddJingle(jingleEnd, emitiranja);
            }

            Log.Debug("BLOCK CLICK: emitiranja count before XML={0}", emitiranja.Count);

            StringBuilder builder = new StringBuilder();
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.Indent = true;
            xmlWriterSettings.CloseOutput = true;
            xmlWriterSettings.ConformanceLevel = ConformanceLevel.Fragment;

            Log.Debug("BLOCK CLICK: XML generation start");
            // IgnoreSchema writes only the row data into the builder, with no inline XSD.
            blokReklama.WriteXml(XmlTextWriter.Create(builder, xmlWriterSettings), XmlWriteMode.IgnoreSchema);
            Log.Debug("BLOCK CLICK: XML generation end, length={0}", builder.Length);
            Log.Debug("Playlist XML content:\n{0}", builder.ToString());

            // Send playlist via IPC
            Log.Debug("BLOCK CLICK: sending playlist via IPC");
            // A false return shows an error and keeps the form open for another try. This method
            // never changes _stavkeOnPlaylist; that list changes only through MarkAdded,
            // MarkDeleted and SetDataForTime.
            bool sent = _adBlockIPC.SendPlaylist(builder.ToString());

            if (!sent)
            {
                Log.Error("BLOCK CLICK: Failed to send playlist via IPC to BelveTro");
                MessageBox.Show("Došlo je do greške pri slanju playliste BelveTro-u.",
                    "Greška u komunikaciji", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Log.Info("BLOCK CLICK: playlist successfully sent to BelveTro via IPC");

            // Hide the viewer after sending playlist
            RunOnUiThread(() => this.Hide(), "Hide after block click");

            Log.Info("BLOCK CLICK END: form hidden");
        }

        /// <summary>
        /// Appends one jingle row, or nothing when the audio file yields an error or a non-positive
        /// duration. The row name is the file name of the mapped jingle path, even when replacement
        /// audio supplies the file actually played. The row's time and its minimum and maximum
        /// times are all set to the current time.
        /// </summary>
        private void AddJingle(string jinglePath, BlokReklama.EmitiranjeDataTable emitiranja)
        {
            BlokReklama.EmitiranjeRow jingleRow = emitiranja.NewEmitiranjeRow();
            // -1 marks a row that belongs to no plan item.
            jingleRow.EmitiranjeID = -1;

            // Apply replacement to jingle path
            string jinglePathMapped = _pathReplacer.Apply(jinglePath);
            FileInfo file = new FileInfo(jinglePathMapped);

            jingleRow.NazivReklame = file.Name;
            jingleRow.Narucitelj = "";
            jingleRow.Agencija = "";
            jingleRow.Vrijeme = TimeProvider.Now;
            
            // Use replacement audio for BLOCK jingles if set, otherwise use the jingle file
            if (!string.IsNullOrEmpty(_replacementAudioPath))
            {
                string replacementMapped = _pathReplacer.Apply(_replacementAudioPath);
                AccessResult infoRep = AudioFileCache.Instance.GetDuration(replacementMapped);
                // A failure here only logs and adds no row. For the start jingle, the caller
                // detects this through the row count; a failed end jingle leaves the block to be
                // sent without it.
                if (infoRep.IsError || infoRep.DurationMs <= 0)
                {
                    Log.Warn("JINGLE - Replacement audio invalid or missing: {0}", replacementMapped);
                    return;
                }
                jingleRow.Trajanje = infoRep.DurationMs;
                jingleRow.EOM = jingleRow.Trajanje;
                jingleRow.FileName = replacementMapped;
                Log.Debug("JINGLE - Replacement audio used for '{0}': {1}ms ({2}) path={3}", file.Name, infoRep.DurationMs, infoRep.WasCacheHit ? "CACHE HIT" : "CACHE MISS", replacementMapped);
            }
            else
            {
                // Use cached duration for performance
                AccessResult infoJ = AudioFileCache.Instance.GetDuration(jinglePathMapped);
                if (infoJ.IsError || infoJ.DurationMs <= 0)
                {
                    Log.Warn("JINGLE - Invalid or missing jingle file: {0}", jinglePathMapped);
                    return;
                }

                jingleRow.Trajanje = infoJ.DurationMs;
                jingleRow.EOM = jingleRow.Trajanje;
                Log.Debug("JINGLE - Audio cache for '{0}': {1}ms ({2})", file.Name, infoJ.DurationMs, infoJ.WasCacheHit ? "CACHE HIT" : "CACHE MISS");
                jingleRow.FileName = jinglePathMapped;
            }

            jingleRow.TekstCitanca = "";
            jingleRow.VrijemeMin = TimeProvider.Now;
            jingleRow.VrijemeMax = TimeProvider.Now;
            // Fixed category string for jingle rows, different from the one used for spot rows.
            jingleRow.Kategorije = "0x00000065";
            jingleRow.Prvi = false;
            jingleRow.Zadnji = false;
            jingleRow.Jedini = false;
            jingleRow.Fiksni = false;

            emitiranja.AddEmitiranjeRow(jingleRow);
        }

        /// <summary>
        /// Both buttons, PageUp and PageDown, and the mouse wheel all end in the termin container's
        /// MoveSelectionUp or MoveSelectionDown.
        /// </summary>
        private void cmdTerminiDown_Click(object sender, EventArgs e)
        {
            terminContainer.MoveSelectionDown();
        }

        private void cmdTerminiUp_Click(object sender, EventArgs e)
        {
            terminContainer.MoveSelectionUp();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.KeyCode)
            {
                case Keys.Next:
                    terminContainer.MoveSelectionDown();
                    break;

                case Keys.Prior:
                    terminContainer.MoveSelectionUp();
                    break;

                // Escape only hides the form; timers and IPC keep running.
                case Keys.Escape:
                    Hide();
                    break;

                case Keys.F4:
                    // Hide namjesto zatvaranja
                    if (e.Alt)
                    {
                        e.Handled = true;
                        Hide();
                    }
                    break;
            }
        }

        /// <summary>
        /// The null check installs the wheel filter only once, even if OnLoad runs again. The
        /// change poll starts only after base.OnLoad has completed.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            Log.Info("Form OnLoad pozvan");
            blokContainer.OnBlockClicked += blokContainer_OnBlockClicked;

            // Global MouseWheel handling via IMessageFilter to win in modal/internal control focus scenarios
            if (_wheelFilter == null)
            {
                _wheelFilter = new WheelMessageFilter(this, HandleWheelDelta);
                Application.AddMessageFilter(_wheelFilter);
                Log.Info("MouseWheel IMessageFilter installed");
            }

            base.OnLoad(e);
            _checker.Start();
            Log.Info("Form OnLoad završen, timer pokrenut");
        }

        /// <summary>
        /// Removing the filter stops the application message loop from passing wheel messages to a
        /// closed form. Errors are logged and closing continues.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            try
            {
                if (_wheelFilter != null)
                {
                    Application.RemoveMessageFilter(_wheelFilter);
                    _wheelFilter = null;
                    Log.Info("MouseWheel IMessageFilter removed");
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error removing MouseWheel IMessageFilter");
            }

            base.OnFormClosed(e);
        }

        /// <summary>
        /// When the window is minimized or maximized, this only resets it to Normal; base.Show runs
        /// only when it is already Normal. It is declared with new, so a call made through a Form
        /// reference skips it.
        /// </summary>
        public new void Show()
        {
            if (WindowState != FormWindowState.Normal)
            {
                WindowState = FormWindowState.Normal;
            }
            else
            {
                base.Show();
            }
        }

        private bool _firstLoad = true;
        private bool _firstShow = true;
        /// <summary>
        /// While _firstShow is true, the call goes through Show() above and sets Owner only when
        /// owner is a Form. Otherwise base.Show(owner) is used.
        /// </summary>
        public new void Show(IWin32Window owner)
        {
            if (_firstShow)
            {
                Show();
                if (owner is Form)
                {
                    Owner = (Form)owner;
                }
            }
            else
            {
                base.Show(owner);
            }
        }

        PlanEmitiranjaLoader _planLoader;
        /// <summary>
        /// Installed in OnLoad and removed in OnFormClosed.
        /// </summary>
        WheelMessageFilter _wheelFilter;
        /// <summary>
        /// Re-entry guard for AnyControl_MouseWheel.
        /// </summary>
        bool _mouseWheelInProgress;

        /// <summary>
        /// Filter to intercept WM_MOUSEWHEEL messages globally for this UI form.
        /// Designed to work even when modal dialogs steal focus before MouseWheel reaches the handler.
        /// </summary>
        private class WheelMessageFilter : IMessageFilter
        {
            private const int WM_MOUSEWHEEL = 0x020A; // 522

            private readonly PlanEmitiranjaViewer _form;
            private readonly Action<int> _handleDelta;

            public WheelMessageFilter(PlanEmitiranjaViewer form, Action<int> handleDelta)
            {
                _form = form;
                _handleDelta = handleDelta;
            }

            /// <summary>
            /// Returning true removes the message before any control sees it, so a wheel turn is
            /// not handled twice. Wheel messages reaching a disposed or unfocused form, and
            /// messages whose handling throws, pass through unchanged.
            /// </summary>
            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg != WM_MOUSEWHEEL)
                {
                    return false;
                }

                try
                {
                    if (_form == null || _form.IsDisposed)
                    {
                        return false;
                    }

                    // Only handle when our form context has focus (reduces accidental interception)
                    if (!_form.ContainsFocus)
                    {
                        return false;
                    }

                    // Low word = key state, high word (WParam >> 16) = delta
                    int delta = (short)((m.WParam.ToInt64() >> 16) & 0xFFFF);

                    // Example: a high word of 0xFF88 casts to short as -120, one notch toward the
                    // user, which HandleWheelDelta turns into MoveSelectionDown.
                    Log.Debug("WM_MOUSEWHEEL intercepted: delta={0}, hwnd=0x{1:X}", delta, m.HWnd.ToInt64());

                    _handleDelta?.Invoke(delta);

                    // Consume message so modal dialog/host doesn't handle it
                    return true;
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "WheelMessageFilter error");
                    return false;
                }
            }
        }

        /// <summary>
        /// Turns a wheel delta into a number of selection moves in the termin container. Nothing
        /// moves while paused, or while the container is disabled or has no child controls.
        /// </summary>
        private void HandleWheelDelta(int delta)
        {
            try
            {
                if (_isPaused || terminContainer == null || !terminContainer.Enabled)
                {
                    return;
                }

                if (terminContainer.Controls.Count == 0)
                {
                    return;
                }

                // Deterministic mapping from accumulated delta (handles high-res wheels)
                int scrollLines = SystemInformation.MouseWheelScrollLines;
                // A system setting of 0 or below, such as the page-scroll setting, is treated as
                // one line, so wheelStep is never zero.
                if (scrollLines <= 0) scrollLines = 1;

                // WHEEL_DELTA is MouseWheelScrollDelta (not hardcoded 120)
                int wheelStep = SystemInformation.MouseWheelScrollDelta * scrollLines;

                // Example: with 120 per notch and 3 scroll lines, wheelStep is 360. One notch
                // (120) gives 0, which is raised to 1, so every notch moves at least once. Only a
                // delta of 720 or more gives 2 moves.
                int steps = Math.Abs(delta) / wheelStep;
                if (steps == 0) steps = 1;

                // Only unusual input is logged: a delta other than one notch, or more than one
                // move.
                if (Math.Abs(delta) != SystemInformation.MouseWheelScrollDelta || steps != 1)
                {
                    Log.Debug("MouseWheel: delta={0}, scrollLines={1}, wheelStep={2}, steps={3}",
                        delta, SystemInformation.MouseWheelScrollLines, wheelStep, steps);
                }

                // delta > 0 => up
                // delta < 0 => down
                for (int i = 0; i < steps; i++)
                {
                    if (delta > 0)
                    {
                        terminContainer.MoveSelectionUp();
                    }
                    else if (delta < 0)
                    {
                        terminContainer.MoveSelectionDown();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "HandleWheelDelta - error processing mouse wheel");
            }
        }

        /// <summary>
        /// Route for wheel events that reach individual controls instead of the message filter.
        /// Diagnostic failures are swallowed so the delta is still handled, and the finally block
        /// always clears the guard.
        /// </summary>
        private void AnyControl_MouseWheel(object sender, MouseEventArgs e)
        {
            if (_mouseWheelInProgress)
            {
                return;
            }

            try
            {
                _mouseWheelInProgress = true;
                try
                {
                    // Extra diagnostics (helps confirm whether the event reaches the form)
                    var senderCtrl = sender as Control;
                    string senderId = senderCtrl != null ? senderCtrl.Name + " (" + senderCtrl.GetType().Name + ")" : (sender != null ? sender.GetType().Name : "<null>");
                    var active = this.ActiveControl;
                    string activeId = active != null ? active.Name + " (" + active.GetType().Name + ")" : "<none>";
                    Log.Debug("MouseWheel event: sender={0}, delta={1}, activeControl={2}", senderId, e.Delta, activeId);
                }
                catch
                {
                }

                HandleWheelDelta(e.Delta);
            }
            finally
            {
                _mouseWheelInProgress = false;
            }
        }

        /// <summary>
        /// Focusing the control under the pointer keeps ContainsFocus true, which
        /// WheelMessageFilter requires before it takes a wheel message. Controls that cannot take
        /// focus are left alone.
        /// </summary>
        private void AnyControl_MouseEnter(object sender, EventArgs e)
        {
            // Focus follows mouse (KISS): allows wheel to continue working when pointer is over small child controls.
            try
            {
                var c = sender as Control;
                if (c != null && c.CanFocus)
                {
                    c.Focus();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Detaching each handler before attaching it means repeated calls leave one subscription
        /// per control instead of stacking them. Only controls present at the time of the call are
        /// covered.
        /// </summary>
        private void AttachWheelHandlersRecursive(Control root)
        {
            if (root == null)
            {
                return;
            }

            root.MouseWheel -= AnyControl_MouseWheel;
            root.MouseWheel += AnyControl_MouseWheel;

            root.MouseEnter -= AnyControl_MouseEnter;
            root.MouseEnter += AnyControl_MouseEnter;

            foreach (Control child in root.Controls)
            {
                AttachWheelHandlersRecursive(child);
            }
        }

        /// <summary>
        /// Off the UI thread, the action is queued with BeginInvoke and this method returns before
        /// it runs; exceptions from the queued action do not return to the caller. On the UI
        /// thread, it runs immediately.
        /// </summary>
        private void RunOnUiThread(Action action, string actionName)
        {
            if (action == null)
            {
                return;
            }

            int threadId = Thread.CurrentThread.ManagedThreadId;

            if (InvokeRequired)
            {
                Log.Debug("RunOnUiThread: BeginInvoke '{0}' (InvokeRequired=True, ThreadId={1})", actionName, threadId);
                // Prefer BeginInvoke to avoid blocking non-UI threads.
                BeginInvoke((MethodInvoker)(() => action()));
            }
            else
            {
                Log.Debug("RunOnUiThread: Execute '{0}' on UI thread (ThreadId={1})", actionName, threadId);
                action();
            }
        }

        /// <summary>
        /// Loads a plan on the calling thread only if the current one is missing, empty or for a
        /// different day. It then runs three UI steps in order: SetViewParameters, Show and
        /// Activate, each awaited for up to 10 s. Example: StartTime at 14:00 on a day other than
        /// the loaded plan's causes that day's plan to be loaded and the termin at 14:00 to become
        /// active.
        /// </summary>
        public void ScrollToTime(DateTime StartTime)
        {
            // Cross-thread UI protection + detailed timing
            var sw = Stopwatch.StartNew();
            int threadId = Thread.CurrentThread.ManagedThreadId;
            bool invokeRequired = InvokeRequired;

            Log.Info("ScrollToTime START: StartTime={0}, ThreadId={1}, InvokeRequired={2}, Visible={3}, WindowState={4}",
                StartTime, threadId, invokeRequired, Visible, WindowState);

            // Determine if we need a new plan for this date
            var model = PlanModel;
            bool need = model == null || !model.HasPlan || model.Plan.Datum.Date != StartTime.Date;

            if (need)
            {
                Log.Debug("ScrollToTime: loading plan for date {0} via DTO loader", StartTime.Date);

                if (_planLoader == null)
                {
                    _planLoader = new PlanEmitiranjaLoader(Program.Database);
                }

                // Do heavy work OFF the UI thread.
                model = _planLoader.LoadPlanForDate(StartTime.Date);
            }
            else
            {
                Log.Debug("ScrollToTime: using existing PlanModel for date {0}", StartTime.Date);
            }

            // Update data (on UI thread)
            SafeInvokeOnUiThread(delegate
            {
                Log.Debug("ScrollToTime UI: SetViewParameters START. StartTime={0}", StartTime);
                SetViewParameters(model, StartTime);
                Log.Debug("ScrollToTime UI: SetViewParameters END. StartTime={0}", StartTime);
            }, "ScrollToTime.SetViewParameters", timeoutMs: 10000);

            // Show window (on UI thread, NO recursion)
            SafeInvokeOnUiThread(delegate
            {
                Log.Debug("ScrollToTime UI: Show START. StartTime={0}", StartTime);
                this.Show();
                Log.Debug("ScrollToTime UI: Show END. StartTime={0}, Visible={1}, WindowState={2}", StartTime, this.Visible, this.WindowState);
            }, "ScrollToTime.Show", timeoutMs: 10000);

            // Activate (on UI thread)
            SafeInvokeOnUiThread(delegate
            {
                Log.Debug("ScrollToTime UI: Activate START. StartTime={0}", StartTime);
                this.Activate();
                Log.Debug("ScrollToTime UI: Activate END. StartTime={0}", StartTime);
            }, "ScrollToTime.Activate", timeoutMs: 10000);

            sw.Stop();
            Log.Info("ScrollToTime END: StartTime={0}, elapsedMs={1}", StartTime, sw.ElapsedMilliseconds);
        }

        /// <summary>
        /// Runs the action on the UI thread and waits for it. The direct path rethrows at once. The
        /// queued path captures the exception and rethrows it on the caller after the wait. On
        /// timeout it logs and returns normally, and the queued action may still run later.
        /// </summary>
        private void SafeInvokeOnUiThread(Action action, string actionName, int timeoutMs)
        {
            if (action == null)
            {
                return;
            }

            int callerThreadId = Thread.CurrentThread.ManagedThreadId;
            bool invokeRequired = InvokeRequired;

            Log.Debug("SafeInvokeOnUiThread START: action={0}, timeoutMs={1}, callerThreadId={2}, InvokeRequired={3}",
                actionName, timeoutMs, callerThreadId, invokeRequired);

            // If we're already on the UI thread, execute directly.
            if (!invokeRequired)
            {
                try
                {
                    var sw = Stopwatch.StartNew();
                    action();
                    sw.Stop();
                    Log.Debug("SafeInvokeOnUiThread END: action={0}, mode=direct, elapsedMs={1}", actionName, sw.ElapsedMilliseconds);
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "SafeInvokeOnUiThread ERROR (direct): action={0}", actionName);
                    throw;
                }
                return;
            }

            // BeginInvoke + Wait avoids Invoke deadlocks if UI thread is waiting for this thread.
            var done = new ManualResetEvent(false);
            Exception captured = null;

            BeginInvoke((MethodInvoker)delegate
            {
                int uiThreadId = Thread.CurrentThread.ManagedThreadId;
                Log.Debug("SafeInvokeOnUiThread UI ENTER: action={0}, uiThreadId={1}", actionName, uiThreadId);
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    captured = ex;
                    Log.Error(ex, "SafeInvokeOnUiThread ERROR (ui): action={0}", actionName);
                }
                finally
                {
                    done.Set();
                    Log.Debug("SafeInvokeOnUiThread UI EXIT: action={0}", actionName);
                }
            });

            // BeginInvoke plus a bounded wait means the caller is never blocked longer than
            // timeoutMs, even if the UI thread is stuck.
            if (!done.WaitOne(timeoutMs))
            {
                Log.Error("SafeInvokeOnUiThread TIMEOUT: action={0}, timeoutMs={1}. UI thread did not complete.", actionName, timeoutMs);
                return;
            }

            if (captured != null)
            {
                throw captured;
            }

            Log.Debug("SafeInvokeOnUiThread END: action={0}, mode=BeginInvoke+Wait", actionName);
        }

        /// <summary>
        /// Loads the plan for StartTime's date and drops playlist IDs that no longer exist in it;
        /// all IDs are dropped when the loader returns null. Then it updates the view with
        /// StartTime selecting the active termin.
        /// </summary>
        private void SetDataForTime(DateTime StartTime)
        {
            // TIMING: Ukupno vrijeme SetDataForTime
            var totalSw = Stopwatch.StartNew();

            DateTime startOfDay = StartTime.Date;

            if (_planLoader == null)
            {
                _planLoader = new PlanEmitiranjaLoader(Program.Database);
            }

            PlanEmitiranjaModel plan = _planLoader.LoadPlanForDate(startOfDay);

            // Cleanup stale playlist state: remove StavkaPlanaID entries that no longer exist in DTO model
            foreach (var stavkaId in _stavkeOnPlaylist.ToArray())
            {
                if (plan == null || plan.GetStavkaPlanaById(stavkaId) == null)
                {
                    _stavkeOnPlaylist.Remove(stavkaId);
                }
            }

            SetViewParameters(plan, StartTime);
            ShouldRefresh = false;

            totalSw.Stop();
            Log.Info("SetDataForTime COMPLETED - Total duration: {0}ms", totalSw.ElapsedMilliseconds);
        }

        /// <summary>
        /// Any exception from constructing AdBlockIPC leaves the field null instead of failing
        /// startup. Block clicks then show a communication error.
        /// </summary>
        internal void InitializeIPC()
        {
            try
            {
                _adBlockIPC = new AdBlockIPC();
                Log.Info("AdBlockIPC initialized successfully for relative IPC directory");
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Failed to initialize AdBlockIPC");
                _adBlockIPC = null;
            }
        }

        /// <summary>
        /// Closes the form through Invoke so it can be called from any thread.
        /// </summary>
        public void Terminate()
        {
            _allowClose = true;
            if (Handle != IntPtr.Zero)
            {
                Invoke((MethodInvoker)Close);
            }
        }

        /// <summary>
        /// Stopping the shutdown check first means it cannot tick again while the form is closing.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            try
            {
                timerShutDownCheck.Stop();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Došlo je do problema kod pohrane u bazu!\n" + ex.ToString());
            }
            base.OnClosing(e);
        }

        SimpleAudioPlayer sap = new SimpleAudioPlayer();
        /// <summary>
        /// Removes an ID from the shared playlist list on the UI thread; an ID that is not in the
        /// list changes nothing. The block container is told only when the item's termin is the one
        /// currently selected.
        /// </summary>
        public void MarkDeleted(int stavkaID)
        {
            try
            {
                RunOnUiThread(() =>
                {
                    if (_stavkeOnPlaylist.Contains(stavkaID))
                    {
                        _stavkeOnPlaylist.Remove(stavkaID);
                        if (blokContainer.Controls.Count > 0)
                        {
                            var model = PlanModel;
                            var stavka = model != null ? model.GetStavkaPlanaById(stavkaID) : null;
                            var podstavka = (model != null && stavka != null) ? model.GetPodstavkaById(stavka.PodStavkaID) : null;
                            if (podstavka != null && terminContainer.SelectedTermin != null && terminContainer.SelectedTermin.TerminID == podstavka.TerminID)
                            {
                                blokContainer.RemovedFromPlaylist(stavkaID);
                            }
                        }
                    }
                }, "MarkDeleted UI update");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
           }
        }

        /// <summary>
        /// Records that a plan item played at StartTime. While paused or disconnected, it only
        /// buffers the play. Otherwise it marks the item in the model, writes it to the database
        /// unless ReadOnlyMode is set, and updates the containers on the UI thread. An ID missing
        /// from the current model is dropped without buffering. An exception re-buffers the entry.
        /// </summary>
        public void MarkPlayed(int stavkaID, DateTime StartTime)
        {
            if (IsPaused || !CanConnect)
            {
                // While paused or disconnected, plays go into a buffer and are replayed on the
                // next RefreshData. A second play of the same stavkaID before that replay
                // overwrites the first.
                _playedBuffer[stavkaID] = StartTime;
                return;
            }
            else
            {
                // A buffered entry is removed only when its time matches. Example: with 7→10:00
                // buffered, MarkPlayed(7, 10:00) removes it, while MarkPlayed(7, 10:05) leaves it
                // for the next replay.
                if (_playedBuffer.ContainsKey(stavkaID) && _playedBuffer[stavkaID] == StartTime)
                {
                    _playedBuffer.Remove(stavkaID);
                }
            }

            StavkaPlanaDto stavka = null;
            try
            {
                var model = PlanModel;
                stavka = model != null ? model.GetStavkaPlanaById(stavkaID) : null;

                if (stavka != null)
                {
                    PodstavkaDto podstavka = model != null ? model.GetPodstavkaById(stavka.PodStavkaID) : null;

                    Log.Debug("Označavam emitirano (DTO): StavkaID={0}, StartTime={1}", stavkaID, StartTime);

                    // Set before the database write, so the model shows the item as played even if
                    // the write then throws and the play is re-buffered.
                    stavka.Emitirana = true;

                    if (ReadOnlyMode)
                    {
                        Log.Debug("ReadOnlyMode=True. Skipping DB writeback for emitirano. StavkaID={0}, StartTime={1}", stavkaID, StartTime);
                    }
                    else
                    {
                        Log.Debug("Emitirano writeback START. StavkaID={0}, StartTime={1}", stavkaID, StartTime);
                        // The stored procedure receives the plan item ID and the play start time,
                        // in that order.
                        int affected = Program.Database.ExecuteNonQuery(
                            "EXEC dbo.comm_InsertEmitirano @StavkaPlanaID=@p0, @VrijemeEmitiranja=@p1",
                            stavkaID, StartTime);
                        Log.Debug("Emitirano writeback END. ExecuteNonQuery affected={0}. StavkaID={1}", affected, stavkaID);
                    }

                    // The termin container is always told. The block container is told only if the
                    // item's termin is the selected one.
                    RunOnUiThread(() =>
                    {
                        if (terminContainer.Controls.Count > 0 && podstavka != null)
                        {
                            terminContainer.Played(podstavka.TerminID);
                        }

                        if (blokContainer.Controls.Count > 0 && podstavka != null &&
                            terminContainer.SelectedTermin != null &&
                            terminContainer.SelectedTermin.TerminID == podstavka.TerminID)
                        {
                            blokContainer.Played(stavkaID);
                        }
                    }, "MarkPlayed UI updates");
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "MarkPlayed failed. StavkaID={0}, StartTime={1}", stavkaID, StartTime);
                // The failed play goes back into the buffer and is retried at the next
                // RefreshData.
                _playedBuffer[stavkaID] = StartTime;
            }
        }

        /// <summary>
        /// Adds the ID only once, so a repeated call is ignored. The block container is updated
        /// only when the item's termin is selected.
        /// </summary>
        public void MarkAdded(int stavkaID)
        {
            try
            {
                RunOnUiThread(() =>
                {
                    if (!_stavkeOnPlaylist.Contains(stavkaID))
                    {
                        _stavkeOnPlaylist.Add(stavkaID);

                        var model = PlanModel;
                        var stavka = model != null ? model.GetStavkaPlanaById(stavkaID) : null;
                        var podstavka = (model != null && stavka != null) ? model.GetPodstavkaById(stavka.PodStavkaID) : null;
                        if (podstavka != null && blokContainer.Controls.Count > 0 &&
                            terminContainer.SelectedTermin != null &&
                            terminContainer.SelectedTermin.TerminID == podstavka.TerminID)
                        {
                            blokContainer.AddedToPlaylist(stavkaID);
                        }
                    }
                }, "MarkAdded UI update");
            }
            catch (Exception ex)
            {
                Log.Info(ex.ToString());
            }
        }

        /// <summary>
        /// Changed only by cmdStopReset_Click, which runs from the button or from the tray menu.
        /// </summary>
        public bool IsPaused
        {
            get
            {
                lock (new object())
                {
                    return _isPaused;
                }
            }
        }
        /// <summary>
        /// Every assignment calls OnShouldRefresh. Setting true starts RefreshData on the UI
        /// thread. Setting false only raises OnShouldRefreshChanged, so the false assignment inside
        /// RefreshData does not loop.
        /// </summary>
        private bool ShouldRefresh
        {
            get
            {
                lock (_lock)
                {
                    return _shouldRefresh;
                }
            }
            set
            {
                lock (new object())
                {
                    _shouldRefresh = value;
                    OnShouldRefresh();
                }
            }
        }

        /// <summary>
        /// Read-only view of _isRefreshing, which only RefreshData sets.
        /// </summary>
        private bool IsRefreshing
        {
            get
            {
                lock (new object())
                {
                    return _isRefreshing;
                }
            }
        }

        /// <summary>
        /// The setter invalidates the form only on an actual change and only once a window handle
        /// exists, so repeated successful polls cause no repaint.
        /// </summary>
        private bool CanConnect
        {
            get
            {
                lock (new object())
                {
                    return _canConnect;
                }
            }
            set
            {
                lock (new object())
                {
                    bool oldVal = _canConnect;
                    _canConnect = value;
                    if (oldVal != value && this.IsHandleCreated)
                    {
                        // Prefer BeginInvoke to avoid blocking non-UI threads.
                        // Keeps existing intention: repaint red indicator when connectivity changes.
                        BeginInvoke((MethodInvoker)(() => this.Invalidate()));
                    }
                }
            }
        }
        /// <summary>
        /// The red connection indicator is drawn after the base painting, so it stays on top of the
        /// tiled background.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (!_canConnect)
            {
                DrawConnectionError(e.Graphics);
            }
        }

        /// <summary>
        /// Example: with the designed client width of 1024, x = 1024 − 25 − 20 = 979, so a 20×20
        /// red circle is drawn at (979, 25) near the top-right corner. The smoothing mode is
        /// restored so later painting on the same Graphics is unaffected.
        /// </summary>
        private void DrawConnectionError(Graphics graphics)
        {
            int x = (ClientSize.Width - 25) - 20;
            int y = 25;

            // Enable anti-aliasing for smooth edges
            SmoothingMode oldSmoothingMode = graphics.SmoothingMode;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Draw filled red ellipse
            using (SolidBrush brush = new SolidBrush(Color.Red))
            {
                graphics.FillEllipse(brush, x, y, 20, 20);
            }

            // Restore original smoothing mode
            graphics.SmoothingMode = oldSmoothingMode;
        }

        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        private void CheckForChanges()
        {
            Log.Debug("CheckForChanges pozvan");

            // No database check runs while a refresh is running or pending, or while paused. The
            // check still runs while the database is unreachable, so a successful query restores
            // the connection state.
            if (IsRefreshing || ShouldRefresh || IsPaused)
            {
                return;
            }

            PlanEmitiranjaModel model = PlanModel;
            // A missing plan, an empty plan or a plan for another day forces a refresh, so the
            // view switches to the new day without any database timestamp check.
            if (model == null || !model.HasPlan || model.Plan.Datum.Date != TimeProvider.Now.Date)
            {
                Log.Debug("CheckForChanges: Postavljam ShouldRefresh=true jer nema plana ili datum ne odgovara");
                ShouldRefresh = true;
                return;
            }

            object lastChange = null;
            DateTime? lastChangeValue = null;
            Log.Debug("Provjeravam promjene u bazi za PlanEmitiranjaID: {0}", model.Plan.PlanEmitiranjaID);
            try
            {
                // Only the plan's last-change time is read. A value that differs from the loaded
                // one, or a missing local value, sets ShouldRefresh and starts a reload. A null
                // result changes nothing. Any exception marks the connection as lost, which shows
                // the red dot and makes MarkPlayed buffer.
                lastChange = Program.Database.ExecuteScalar("SELECT [PosljednjaIzmjena] FROM dbo.comm_PLAN_EMITIRANJA WHERE PlanEmitiranjaID=@p0", model.Plan.PlanEmitiranjaID);
                CanConnect = true;
                if (lastChange != null)
                {
                    lastChangeValue = (DateTime)lastChange;
                    ShouldRefresh = model.Plan.PosljednjaIzmjena == null || model.Plan.PosljednjaIzmjena.Value != lastChangeValue.Value;
                    Log.Debug("CheckForChanges rezultat: baza vrijeme={0}, lokalno={1}, ShouldRefresh={2}", lastChangeValue.Value, model.Plan.PosljednjaIzmjena != null ? model.Plan.PosljednjaIzmjena.Value : DateTime.MinValue, ShouldRefresh);
                }
                else
                {
                    Log.Debug("CheckForChanges: ExecuteScalar vratio null");
                }
            }
            catch (Exception ex)
            {
                CanConnect = false;
                Log.Warn("CheckForChanges greška: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Runs on a pool thread every 10 s once OnLoad has started the timer.
        /// </summary>
        private void _checker_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (!IsRefreshing)
            {
                CheckForChanges();
            }
        }

        /// <summary>
        /// Reloads the plan on the UI thread and keeps the selected slot. With no termin controls,
        /// StartTime is the current time; otherwise it is today's date plus the selected termin's
        /// start time of day. Example: with a termin starting at 18:30 selected, the reload uses
        /// today at 18:30. Buffered plays are replayed before the model is replaced.
        /// </summary>
        private void RefreshData()
        {
            // Contract: RefreshData is UI-thread affine.
            if (InvokeRequired)
            {
                Log.Warn("RefreshData called off UI thread. Dispatching to UI thread. ThreadId={0}", Thread.CurrentThread.ManagedThreadId);
                BeginInvoke((MethodInvoker)(() => RefreshData()));
                return;
            }

            Log.Debug("RefreshData executing on UI thread. ThreadId={0}", Thread.CurrentThread.ManagedThreadId);

            DateTime StartTime = terminContainer.Controls.Count <= 0 ? TimeProvider.Now : TimeProvider.Now.Date.Add(terminContainer.SelectedTermin.VrijemeOd.TimeOfDay);

            // Set before any work, so CheckForChanges, the timer handler and termin selection do
            // nothing during the reload.
            _isRefreshing = true;
            UseWaitCursor = true;
            Cursor = Cursors.WaitCursor;
            lblRefreshing.Visible = true;
            lblRefreshing.BringToFront();
            // Refresh paints the label at once, because the UI thread stays busy until the reload
            // ends.
            lblRefreshing.Refresh();

            try
            {
                MarkPlayed(_playedBuffer);
                // Invoke called from the UI thread runs SetDataForTime synchronously. Exceptions
                // from it or from the replay are only logged, and the flags below are still reset.
                this.Invoke(new SetDataForTimeDelegate(SetDataForTime), StartTime);
            }
            catch (Exception ex)
            {
                Log.Info(ex.ToString());
            }

            ShouldRefresh = false;
            _isRefreshing = false;
            lblRefreshing.Visible = false;
            lblRefreshing.Refresh();
            UseWaitCursor = false;
            Cursor = Cursors.Default;
        }
        private void StartRefAnimation()
        {
        }
        public event SimpleDelegate OnShouldRefreshChanged;
        /// <summary>
        /// Runs on every ShouldRefresh assignment. Both actions go through RunOnUiThread, so when
        /// called from the poll thread they are queued and this method returns at once.
        /// </summary>
        private void OnShouldRefresh()
        {
            if (_shouldRefresh)
            {
                RunOnUiThread(() => RefreshData(), "RefreshData from OnShouldRefresh");
            }

            if (OnShouldRefreshChanged != null)
            {
                RunOnUiThread(() => OnShouldRefreshChanged.Invoke(), "OnShouldRefreshChanged");
            }
        }

        /// <summary>
        /// Sets a property by name through reflection. It throws when typeof(C) has no public
        /// property with that name.
        /// </summary>
        private void SetControlProperty<C, T>(C ctrl, string propertyName, T val)
            where C : Control
        {
            var prop = typeof(C).GetProperty(propertyName);
            if (prop == null)
            {
                throw new Exception("Kontrola " + ctrl.Name + " ne sadrži property " + propertyName + "!");
            }
            if (ctrl.InvokeRequired)
            {
                new SetControlPropertyDelegate(prop.SetValue).Invoke(ctrl, val, null);
            }
            else
            {
                prop.SetValue(ctrl, val, null);
            }
        }

        /// <summary>
        /// RefreshData restores the previously selected slot; SetActiveTermin then replaces that
        /// selection with the termin for the current time.
        /// </summary>
        private void cmdNow_Click(object sender, EventArgs e)
        {
           RefreshData();
            terminContainer.SetActiveTermin(TimeProvider.Now);
        }

        private void pbLogo_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// Toggles pause. While paused, the navigation buttons and both containers are disabled and
        /// plays are buffered. On resume, RefreshData replays the buffer, reloads the plan and
        /// clears the wait cursor set here.
        /// </summary>
        private void cmdStopReset_Click(object sender, EventArgs e)
        {
            _isPaused = !_isPaused;
            cmdStopReset.BackgroundImage = _isPaused ? Resources.supljiPlay : Resources.play;
            cmdStopReset.BackgroundImageLayout = ImageLayout.Stretch;
            cmdNow.Enabled = cmdTerminiDown.Enabled = cmdTerminiUp.Enabled = terminContainer.Enabled = blokContainer.Enabled = !_isPaused;
            startToolStripMenuItem.Text = _isPaused ? "Start" : "Pauza";
            if (!_isPaused)
            {
                this.UseWaitCursor = true;
                RefreshData();
            }
        }

        /// <summary>
        /// The buffer is cleared and every buffered entry is replayed. If a replay meets the pause
        /// or disconnected state again, or its write fails, it re-adds its own entry for the next
        /// replay.
        /// </summary>
        private void MarkPlayed(Dictionary<int, DateTime> bufferedData)
        {
            // The buffer is copied with ToArray and cleared before the loop, because
            // MarkPlayed(int, DateTime) may add entries to it during the loop.
            var items = bufferedData.ToArray();
            _playedBuffer.Clear();
            foreach (var item in items)
            {
                MarkPlayed(item.Key, item.Value);
            }
        }

        private void timerShutDownCheck_Tick(object sender, EventArgs e)
        {
            // The check runs every second (set in the designer), and the process name is matched
            // exactly. The form closes as soon as no BelveTro process is found, unless the
            // run-without-BelveTro option is set.
            int pCount = Process.GetProcessesByName("BelveTro").Length;
            Log.Debug("timerShutDownCheck_Tick pozvan. BelveTro procesa: {0}", pCount);

            if (pCount == 0)
            {
                if (RunWithoutBelveTro)
                {
                    Log.Debug("NEMA BELVETROA ali je /runwithoutfp aktivan - nastavljam raditi");
                    return;
                }

                Log.Warn("NEMA BELVETROA - GASIM SE!");
                timerShutDownCheck.Stop();
                Close();
            }
        }

        private void startToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Setting the cursor and pumping messages shows the wait cursor before the toggle,
            // which may reload the plan. The menu reuses the button handler, so the menu text, the
            // button image and the pause state stay in step.
            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            cmdStopReset_Click(sender, e);
            this.Cursor = Cursors.Default;
        }

        private void osvjeziToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same path as the Now button.
            cmdNow_Click(null, e);
        }

        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            // Setting TopMost around Show brings the form above other windows. Clearing it
            // afterwards lets other windows cover it again.
            TopMost = true;
            Show();

            TopMost = false;
        }

        private void sakrijToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Hide();
        }

        private void PlanEmitiranjaViewer_VisibleChanged(object sender, EventArgs e)
        {
            // The Hide menu item is enabled only while the form is visible.
            sakrijToolStripMenuItem.Enabled = Visible;
        }

        private void gasiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The default button is No, so pressing Enter does not close the application.
            if (MessageBox.Show("Sigurno želite zatvoriti FireAdder?", "Zatvaranje?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                Close();
            }
        }

        private void lblRefreshing_VisibleChanged(object sender, EventArgs e)
        {

        }
    }

    /// <summary>
    /// Parameterless callback type used by OnShouldRefreshChanged.
    /// </summary>
    public delegate void SimpleDelegate();
}
