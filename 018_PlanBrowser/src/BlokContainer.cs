/*
 * Lays out one BlokControl tile per block of a termin's plan items and keeps each tile's counters
 * in step afterwards. SetTermin first runs CheckPaths to collect, per Blok, the titles of spots
 * whose audio has no path, cannot be read or has zero length. It then walks the items in order,
 * sums each run of equal Blok values into counters and turns the run into a tile, stacking tiles
 * into 202-pixel columns. Tile clicks raise OnBlockClicked. AddedToPlaylist, RemovedFromPlaylist
 * and Played find the tile whose Blok matches an item's and adjust its counts, repainting through
 * Invoke.
 */
using PlanEmitiranja.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using BelveTro.Common;
using System.IO;
using NLog;

namespace PlanBrowser
{
    public class BlokContainer : UserControl
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Raised with the termin last passed to SetTermin and the Blok number of the clicked tile.
        /// </summary>
        internal delegate void BlockClicked(TerminDto Termin, byte Blok);
        internal event BlockClicked OnBlockClicked;
        /// <summary>
        /// Has the same signature as CheckPaths; AfterCheck expects the async state to be an
        /// instance of this delegate so it can call EndInvoke on it.
        /// </summary>
        private delegate Dictionary<byte, string[]> CheckSpotPaths(PlanEmitiranjaModel planModel, TerminDto termin);
        /// <summary>
        /// SetTermin calls Contains on this for every item, so it must be assigned before SetTermin
        /// is given a termin that has items, or a NullReferenceException is thrown.
        /// </summary>
        internal List<int> StavkeOnPlaylist;
        /// <summary>
        /// When non-empty, CheckPaths does no file checks and returns an empty map, so no tile
        /// lists missing spots.
        /// </summary>
        private string _replacementAudioPath;
        /// <summary>
        /// Never null, because the setter falls back to PathReplacer.Empty, so CheckPaths can call
        /// Apply on it without checking.
        /// </summary>
        private PathReplacer _pathReplacer = PathReplacer.Empty;
        private TerminDto _termin;
        private PlanEmitiranjaModel _planModel;
        /// <summary>
        /// Holds the map from the last completed AfterCheck, empty maps included.
        /// </summary>
        private Dictionary<byte, string[]> _spotoviBezDatoteke;
        private System.ComponentModel.IContainer components;

        public BlokContainer()
        {
            InitializeComponent();
            // All painting is done by the control itself into a back buffer, which avoids flicker
            // when tiles are repainted.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            BackColor = Color.Transparent;
        }

        internal string ReplacementAudioPath
        {
            get { return _replacementAudioPath; }
            set
            {
                _replacementAudioPath = value;
                Log.Info("BlokContainer ReplacementAudioPath set to: {0}", String.IsNullOrEmpty(value) ? "<none>" : value);
            }
        }

        internal PathReplacer PathReplacer
        {
            get { return _pathReplacer; }
            set
            {
                _pathReplacer = value ?? PathReplacer.Empty;
                Log.Info("BlokContainer PathReplacer set. HasRules={0}", _pathReplacer.HasRules);
            }
        }

        public void SetTermin(PlanEmitiranjaModel planModel, TerminDto termin)
        {
            Log.Info("SetTermin called for Termin ID: {0}, Name: {1}", termin.TerminID, termin.Naziv);

            // Tiles of the previous termin are dropped so Controls holds only this termin's
            // BlokControls; the update methods cast every child to BlokControl in their foreach
            // loops.
            Controls.Clear();

            _planModel = planModel;
            _termin = termin;
            // Layout cursor: x picks the column and y the top of the next tile, starting 1 pixel
            // down.
            int x = 0;
            int y = 1;
            List<StavkaPlanaDto> stavkePlana = planModel.GetStavkePlanaForTermin(termin.TerminID);
            Log.Debug("SetTermin - Found {0} stavke plana for processing", stavkePlana.Count);
            
            // Counters collect one block at a time. A non-empty run is turned into a tile before
            // blok moves on to the next item's block.
            byte blok = 1;
            int reklama = 0;
            int naPlaylisti = 0;
            int trajanje = 0;
            int odsviranih = 0;
            if (stavkePlana.Count > 0)
            {
                Log.Debug("SetTermin - Starting CheckPaths for file validation");
                string[] bezDatoteke;
                // Runs before any tile is created, so each tile gets its missing-spot list as it
                // is built.
                Dictionary<byte, string[]> rez = CheckPaths(planModel, termin);
                Log.Debug("SetTermin - CheckPaths completed, found {0} blocks with missing files", rez.Count);

                // Seeded from the first item and reset by the first item of every run, so each
                // tile spans its run's first start time to its last end time.
                DateTime vrijemeOd = stavkePlana[0].Vrijeme;
                DateTime vrijemeDo = stavkePlana[0].EndTime;
                foreach (StavkaPlanaDto sp in stavkePlana)
                {
                    // A new Blok value closes the current run. Items of one Blok are expected to
                    // be adjacent; a Blok that shows up again later gets a second tile.
                    if (sp.Blok != blok)
                    {
                        bezDatoteke = rez.ContainsKey(blok) ? rez[blok] : new string[0];
                        // Only zero when the first item's Blok is not 1, since nothing has been
                        // counted yet; no tile is made for that empty run.
                        if (reklama != 0)
                        {
                            AddBlockControl(reklama, naPlaylisti, odsviranih, trajanje, bezDatoteke, vrijemeDo, vrijemeOd, x, y, blok);
                            // A tile takes 75 pixels plus 26 per missing spot; a block with two
                            // missing spots moves y on by 75 + 2 * 26 = 127.
                            y = y + 75 + (bezDatoteke.Length * 26);
                            // Starts a new column 202 pixels to the right when a 74-pixel tile at
                            // y would pass the bottom. With Height 300, y = 226 stays (226 + 74 =
                            // 300), while y = 227 wraps to the top.
                            if (y + 75 - 1 > Height)
                            {
                                y = 1;
                                x = x + 202;
                            }
                            reklama = 0;
                            naPlaylisti = 0;
                            odsviranih = 0;
                            trajanje = 0;
                            bezDatoteke = new string[0];
                        }
                        blok = sp.Blok;
                    }
                    // Every item adds to the open run: one count, its SpotDuration in
                    // milliseconds, and its end time as the run's current end.
                    reklama++;
                    trajanje += sp.SpotDuration;
                    if (reklama == 1)
                    {
                        vrijemeOd = sp.Vrijeme;
                    }
                    vrijemeDo = sp.EndTime;

                    if (StavkeOnPlaylist.Contains(sp.StavkaPlanaID))
                    {
                        naPlaylisti++;
                    }

                    if (sp.Emitirana)
                    {
                        odsviranih++;
                    }


                }
                // The last run has no following Blok change to close it, so it is turned into a
                // tile here; reklama is at least 1 because the loop ran at least once.
                bezDatoteke = rez.ContainsKey(blok) ? rez[blok] : new string[0];

                AddBlockControl(reklama, naPlaylisti, odsviranih, trajanje, bezDatoteke, vrijemeDo, vrijemeOd, x, y, blok);

            }
            // Controls.Count here is the number of tiles just created.
            Log.Info("SetTermin completed for Termin ID: {0}, created {1} block controls", termin.TerminID, Controls.Count);
        }

        /// <summary>
        /// Fills a tile the same way as the overload below, but leaves SpotoviBezDatoteke unset.
        /// </summary>
        private void AddBlockControl(int reklama, int naPlaylisti, int odsviranih, int trajanje, DateTime vrijemeDo, DateTime vrijemeOd, int x, int y, byte Blok)
        {
            Log.Debug("blok:"+Blok.ToString()+" reklama:"+reklama.ToString());
            BlokControl blok = new BlokControl();
            blok.UkupnoSpotova = reklama;
            blok.SpotovaNaPlaylisti = naPlaylisti;
            blok.OdradjenihSpotova = odsviranih;
            blok.TrajanjeMsec = trajanje;
            blok.VrijemeOd = vrijemeOd;
            blok.VrijemeDo = vrijemeDo;
            // The 202 by 74 size matches the 202-pixel column step and leaves a 1-pixel gap under
            // the 75-pixel row step.
            blok.Size = new Size(202, 74);
            blok.Location = new Point(x, y);
            blok.Blok = Blok;
            Controls.Add(blok);
            blok.Click += blokControl_Click;
        }

        /// <summary>
        /// The overload SetTermin uses; it also passes the block's missing-spot titles to the tile.
        /// </summary>
        private void AddBlockControl(int reklama, int naPlaylisti, int odsviranih, int trajanje, string[] bezDatoteke, DateTime vrijemeDo, DateTime vrijemeOd, int x, int y, byte Blok)
        {
            Log.Debug("blok:" + Blok.ToString() + " reklama:" + reklama.ToString());
            BlokControl blok = new BlokControl();
            blok.Size = new Size(202, 74);
            blok.UkupnoSpotova = reklama;
            blok.SpotovaNaPlaylisti = naPlaylisti;
            blok.OdradjenihSpotova = odsviranih;
            blok.TrajanjeMsec = trajanje;
            blok.SpotoviBezDatoteke = bezDatoteke;
            blok.VrijemeOd = vrijemeOd;
            blok.VrijemeDo = vrijemeDo;
            blok.Location = new Point(x, y);
            blok.Blok = Blok;
            Controls.Add(blok);
            blok.Click += blokControl_Click;
        }

        /// <summary>
        /// Only tiles are wired to this handler, so sender is always a BlokControl.
        /// </summary>
        private void blokControl_Click(object sender, EventArgs e)
        {
            if (OnBlockClicked != null)
            {
                OnBlockClicked(_termin, ((BlokControl)sender).Blok);
            }
        }

        /// <summary>
        /// Returns a map from Blok to the titles of spots with unusable audio; blocks with no such
        /// spots have no key. Items whose plan sub-item, schedule item or spot cannot be found are
        /// skipped and counted nowhere.
        /// </summary>
        private Dictionary<byte, string[]> CheckPaths(PlanEmitiranjaModel planModel, TerminDto termin)
        {
            Log.Debug("CheckPaths started for Termin ID: {0}", termin.TerminID);
            if (!string.IsNullOrEmpty(_replacementAudioPath))
            {
                Log.Debug("CheckPaths skipped due to ReplacementAudioPath: {0}", _replacementAudioPath);
                return new Dictionary<byte, string[]>();
            }

            // Reads the item list again, independently of the list SetTermin holds.
            List<StavkaPlanaDto> stavke = planModel.GetStavkePlanaForTermin(termin.TerminID);
            if (stavke.Count == 0)
            {
                Log.Debug("CheckPaths - No stavke found for Termin ID: {0}", termin.TerminID);
                return new Dictionary<byte, string[]>();
            }

            Log.Debug("CheckPaths - Processing {0} stavke for file validation", stavke.Count);

            Dictionary<byte, string[]> rez = new Dictionary<byte, string[]>();
            // Groups by the same run rule as SetTermin, starting from block 1.
            byte blok = 1;
            List<string> spotoviBezDatoteke = new List<string>();
            int processedFiles = 0;

            for (int i = 0; i < stavke.Count; i++)
            {
                StavkaPlanaDto stavkaPlana = stavke[i];

                if (blok != stavkaPlana.Blok)
                {
                    // A block is added only when it had missing spots. If one Blok value comes
                    // back after another block and both of its runs have missing spots, Add throws
                    // ArgumentException for the repeated key.
                    if (spotoviBezDatoteke.Count > 0)
                    {
                        Log.Debug("CheckPaths - Block {0} has {1} missing files", blok, spotoviBezDatoteke.Count);
                        rez.Add(blok, spotoviBezDatoteke.ToArray());
                        spotoviBezDatoteke = new List<string>();
                    }
                    blok = stavkaPlana.Blok;
                }

                PodstavkaDto podstavka = planModel.GetPodstavkaById(stavkaPlana.PodStavkaID);
                if (podstavka != null)
                {
                    StavkaTerminskogDto st = planModel.GetStavkaTerminskogById(podstavka.StavkaTerminskogID);
                    if (st != null)
                    {
                        SpotDto spot = planModel.Spotovi.ContainsKey(st.SpotID) ? planModel.Spotovi[st.SpotID] : null;

                        if (spot != null)
                        {
                            string spotTitle = spot.SpotTitle;

                            // A spot with no path is listed as missing without touching the cache.
                            if (String.IsNullOrEmpty(spot.PathName))
                            {
                                Log.Warn("CheckPaths - Missing path for spot: {0} (Block {1})", spotTitle, blok);
                                spotoviBezDatoteke.Add(spotTitle);
                            }
                            else
                            {
                                string originalPath = spot.PathName;
                                // The lookup uses the rewritten path; the original is kept for the
                                // log lines.
                                string mappedPath = _pathReplacer.Apply(originalPath);
                                // The mapping is logged only if it changed the path, ignoring
                                // letter case.
                                if (!string.Equals(mappedPath, originalPath, StringComparison.OrdinalIgnoreCase))
                                {
                                    Log.Debug("CheckPaths - Path mapped for spot '{0}': {1} -> {2}", spotTitle, originalPath, mappedPath);
                                }

                                Log.Debug("CheckPaths - Getting cached duration for spot: {0}", spotTitle);
                                try
                                {
                                    AccessResult fileCheckResult = AudioFileCache.Instance.GetDuration(mappedPath);
                                    // An error result, a zero duration or any exception from the
                                    // cache all put the spot on the missing list.
                                    if (fileCheckResult.IsError)
                                    {
                                        Log.Warn("CheckPaths - Missing audio for spot '{0}'. OriginalPath={1}, MappedPath={2}", spotTitle, originalPath, mappedPath);
                                        spotoviBezDatoteke.Add(spotTitle);
                                    }
                                    else if (fileCheckResult.DurationMs == 0)
                                    {
                                        Log.Warn("CheckPaths - Zero-length audio for spot '{0}'. OriginalPath={1}, MappedPath={2}", spotTitle, originalPath, mappedPath);
                                        spotoviBezDatoteke.Add(spotTitle);
                                    }
                                    else
                                    {
                                        Log.Debug("CheckPaths - Valid file {0}: {1}ms ({2})",
                                            System.IO.Path.GetFileName(mappedPath),
                                            fileCheckResult.DurationMs,
                                            fileCheckResult.WasCacheHit ? "CACHE HIT" : "CACHE MISS");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.Error(ex, "CheckPaths - Error getting cached duration for spot '{0}'. OriginalPath={1}, MappedPath={2}", spotTitle, originalPath, mappedPath);
                                    spotoviBezDatoteke.Add(spotTitle);
                                }
                            }

                            // Counts each spot that was found, including those with no path.
                            processedFiles++;
                            if (processedFiles % 10 == 0) // Log progress every 10 files
                            {
                                Log.Debug("CheckPaths - Progress: {0}/{1} files processed", processedFiles, stavke.Count);
                            }
                        }
                    }
                }

                // Because a block is only stored when the next Blok appears, the last block's list
                // is stored on the last item. With Blok values 1, 1, 2 and the third spot missing,
                // i = 2 switches to block 2 and then adds {2: [title]}.
                if (i == stavke.Count - 1 && spotoviBezDatoteke.Count > 0)
                {
                    Log.Debug("CheckPaths - Final block {0} has {1} missing files", blok, spotoviBezDatoteke.Count);
                    rez.Add(blok, spotoviBezDatoteke.ToArray());
                }
            }

            Log.Info("CheckPaths completed for Termin ID: {0}, processed {1} files, found {2} blocks with missing files",
                termin.TerminID, processedFiles, rez.Count);
            return rez;
        }

        /// <summary>
        /// Completion callback for an asynchronous CheckSpotPaths call. EndInvoke returns the map
        /// or rethrows whatever CheckPaths threw, which the catch below logs.
        /// </summary>
        private void AfterCheck(IAsyncResult ar)
        {
            Log.Debug("AfterCheck async callback started");
            
            if (ar.AsyncState == null)
            {
                Log.Warn("AfterCheck - AsyncState is null, returning");
                return;
            }

            CheckSpotPaths cs = ar.AsyncState as CheckSpotPaths;
            if (cs == null)
            {
                Log.Error("AfterCheck - Could not cast AsyncState to CheckSpotPaths delegate");
                return;
            }

            try
            {
                Log.Debug("AfterCheck - Calling EndInvoke on CheckSpotPaths delegate");
                Dictionary<byte, string[]> rez = cs.EndInvoke(ar);
                Log.Debug("AfterCheck - EndInvoke completed, found {0} blocks with missing files", rez.Count);

                // Stored before the empty check, so an empty result also replaces the previous
                // map.
                _spotoviBezDatoteke = rez;
                if (rez.Count == 0)
                {
                    Log.Debug("AfterCheck - No missing files found, exiting");
                    return;
                }

                Log.Debug("AfterCheck - Updating {0} BlokControls with missing file data", Controls.Count);
                // Runs on the callback's thread; only the assignment to each tile is passed to the
                // UI thread.
                foreach (BlokControl bc in Controls)
                {
                    if (rez.ContainsKey(bc.Blok))
                    {
                        Log.Debug("AfterCheck - Invoking UI update for Block {0} with {1} missing files", bc.Blok, rez[bc.Blok].Length);
                        SimpleDelegate sd = delegate
                                                {
                                                    bc.SpotoviBezDatoteke = rez[bc.Blok];
                                                };
                        // Invoke waits until the assignment has run on the thread that owns this
                        // control.
                        Invoke(sd);
                        Log.Debug("AfterCheck - UI invoke completed for Block {0}", bc.Blok);
                    }
                }

                Log.Debug("AfterCheck async callback completed successfully");
            }
            catch (Exception ex)
            {
                Log.Error(ex, "AfterCheck - Error in async callback processing");
            }
        }

        internal void AddedToPlaylist(int stavkaID)
        {
            // A playlist add raises the block's on-playlist count by one.
            AzurirajNaPlaylisti(stavkaID, 1);
        }

        /// <summary>
        /// Finds the item's Blok, changes the first tile with that Blok by Razlika and repaints.
        /// Any exception, including the one from a null _planModel before SetTermin, is logged and
        /// swallowed.
        /// </summary>
        private void AzurirajNaPlaylisti(int stavkaID, int Razlika)
        {
            Log.Debug("AzurirajNaPlaylisti called for stavkaID: {0}, Razlika: {1}", stavkaID, Razlika);
            
            try
            {
                StavkaPlanaDto sp = _planModel.GetStavkaPlanaById(stavkaID);
                if (sp == null)
                {
                    Log.Warn("AzurirajNaPlaylisti - No stavka found for stavkaID: {0}", stavkaID);
                    return;
                }

                byte b = sp.Blok;
                Log.Debug("AzurirajNaPlaylisti - Found block {0} for stavkaID: {1}", b, stavkaID);

                foreach (BlokControl ctl in Controls)
                {
                    if (ctl.Blok == b)
                    {
                        Log.Debug("AzurirajNaPlaylisti - Updating block {0}, old SpotovaNaPlaylisti: {1}", b, ctl.SpotovaNaPlaylisti);
                        // Not clamped, so unmatched removals can take the count below zero or adds
                        // can push it above the tile's total.
                        ctl.SpotovaNaPlaylisti = ctl.SpotovaNaPlaylisti + Razlika;
                        Log.Debug("AzurirajNaPlaylisti - New SpotovaNaPlaylisti: {0}", ctl.SpotovaNaPlaylisti);
                        
                        Log.Debug("AzurirajNaPlaylisti - Invoking UI refresh for block {0}", b);
                        // Refresh binds to this container, so the whole container and its tiles
                        // are redrawn on the tile's UI thread.
                        ctl.Invoke(new MethodInvoker(Refresh));
                        Log.Debug("AzurirajNaPlaylisti - UI invoke completed for block {0}", b);
                        break;
                    }
                }
                
                Log.Debug("AzurirajNaPlaylisti completed for stavkaID: {0}", stavkaID);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "AzurirajNaPlaylisti - Error updating playlist for stavkaID: {0}", stavkaID);
            }
        }

        internal void RemovedFromPlaylist(int stavkaID)
        {
            // A playlist removal lowers the block's on-playlist count by one.
            AzurirajNaPlaylisti(stavkaID, -1);
        }

        /// <summary>
        /// Same lookup as AzurirajNaPlaylisti, but raises the played count and has no try/catch, so
        /// exceptions reach the caller.
        /// </summary>
        internal void Played(int stavkaID)
        {
            StavkaPlanaDto sp = _planModel.GetStavkaPlanaById(stavkaID);
            if (sp == null)
            {
                Log.Warn("Played - No stavka found for stavkaID: {0}", stavkaID);
                return;
            }

            byte b = sp.Blok;

            foreach (BlokControl ctl in Controls)
            {
                if (ctl.Blok == b)
                {
                    ctl.OdradjenihSpotova++;
                    ctl.Invoke(new SimpleDelegate(Refresh));
                    break;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposes the container built in InitializeComponent.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

    }


}
