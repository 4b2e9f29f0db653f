/*
 * A WinForms control that plays one audio file through a replaceable output device and shows its
 * waveform, a spectrum and four slot labels. SetFile resets the state and starts a background
 * task. The task loads a cached AudioIndex or decodes the file to build one, optionally writes a
 * WAV extract for video sources, and reads an optional analysis JSON. It then hands the result to
 * the UI thread, where a generation counter discards results from superseded files. Each playback
 * start builds a new chain: decoder, BufferedAudioFile, an optional CutlistFile,
 * WeightedOverlapAddAudioFile, then the output. A 30 ms timer shows _seekFromMs plus the output's
 * play time and feeds the spectrum.
 */
using System;
using System.CodeDom;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using AudioEngineNet;
using AudioEngineNet.Output;
using MilaRo.Properties;
using NLog;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using AudioEngineNet.Utilities;

namespace MilaRo {
	public class EmbeddedPlayerControl : UserControl, IAudioOutReport
	{
		/// <summary>
		/// Current file; while it is null or empty, Play, PlayHook and StartPlaybackFromCurrentSeek
		/// return without doing anything.
		/// </summary>
		private string _filePath;

		/// <summary>Incremented on every SetFile; background AudioIndex work discarded if stale.</summary>
		private volatile int _audioIndexGeneration;

		/// <summary>
		/// Can be null after ReleaseOutput; PlayHook and StartPlaybackFromCurrentSeek recreate it
		/// through CreateOutput when needed.
		/// </summary>
		private IAudioOut _output;
		// === ANALYSIS ===
		private double[] _beatTimesSeconds;
		/// <summary>
		/// Stays 0 when the analysis JSON is missing or has no beats, because SetFile resets it.
		/// </summary>
		private float _bpm;
		private float _bpmConfidence;

		[System.ComponentModel.Browsable(false)]
		public double PlaybackPositionMillis => _wavePanel.PlaybackPositionMillis;

		[System.ComponentModel.Browsable(false)]
		public bool IsPlaying => _output != null && _output.IsPlaying();

		private HookDefinition _hook;
		[System.ComponentModel.Browsable(false)]
		public HookDefinition Hook
		{
			get { return _hook; }
			// The setter does not raise HookChanged; only edits made in the wave panel do, through
			// the handler attached in the constructor.
			set
			{
				_hook = value;
				_wavePanel.Hook = value;
				_wavePanel.Invalidate();
			}
		}

		/// <summary>
		/// Only PlayHook sets this; StopTimerOnly clears it together with _wola.
		/// </summary>
		private CutlistFile _cutlist;

		public event EventHandler<HookDefinition> HookChanged;
		/// <summary>
		/// Selektovani output spec koji se prosljedjuje <see cref="AudioOutFactory"/>. Setuje se preko <see cref="SetOutputDevice"/>.
		/// </summary>
		private string _outputSpec = string.Empty;

		private readonly Bitmap _backgroundBitmap;

		/// <summary>
		/// _decoder, _buffered and _wola form the live playback chain; _buffered is closed before a
		/// new chain replaces it and again on dispose.
		/// </summary>
		private FfmpegStreamingDecoder _decoder;
		private BufferedAudioFile _buffered;
		private WeightedOverlapAddAudioFile _wola;
		private Timer _timer;
		private bool _isPaused;
		/// <summary>
		/// Pause writes this and copies it into _seekFromMs; resuming reads _seekFromMs.
		/// </summary>
		private int _pausedPositionMs;
		/// <summary>
		/// Millisecond offset in the file where the current chain started; the displayed position
		/// is this value plus the output's play time.
		/// </summary>
		private int _seekFromMs;
		/// <summary>
		/// An all-zero spectrum frame sized like the last real window; it is sent while no chain is
		/// active so the spectrum falls to zero.
		/// </summary>
		private Complex[] _silentFft;

		/// <summary>
		/// One flag per label H1..H4; _activeHookIndex -1 matches no slot.
		/// </summary>
		private bool[] _hookExists = new bool[4];
		private int _activeHookIndex = -1;

		private static readonly Logger Log = LogManager.GetCurrentClassLogger();

		private System.ComponentModel.IContainer components = null;
		private Label _lblTitle;
		private Label _lblArtist;
		private WaveformControl _wavePanel;

		private SpectrumControl _spectrumPanel;
		private Label lblH2;
		private Label lblH3;
		private Label lblH4;
		private Label lblH1;

		/// <summary>
		/// InitializeComponent must run first, because every later line sets properties on controls
		/// it creates.
		/// </summary>
		public EmbeddedPlayerControl()
		{
			InitializeComponent();
			
			// These fonts replace the ones InitializeComponent assigns.
			_lblTitle.Font = PixelFont.FromPoints("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
			_lblArtist.Font = PixelFont.FromPoints("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
			lblH1.Font = PixelFont.FromPoints("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
			lblH2.Font = PixelFont.FromPoints("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
			lblH3.Font = PixelFont.FromPoints("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
			lblH4.Font = PixelFont.FromPoints("Microsoft Sans Serif", 8.25f, FontStyle.Regular);

            this.DoubleBuffered = true;
            _backgroundBitmap = Resources.player_background;
            
            _wavePanel.BackgroundColor = Color.FromArgb(31, 32, 33);
            _wavePanel.InnerWaveColor = Color.FromArgb(31, 64, 117);
            _wavePanel.OuterWaveColor = Color.FromArgb(43, 115, 152);
            _wavePanel.TickColor = Color.Gray;
            _wavePanel.TextColor = Color.White;
            _wavePanel.ShowTimelineScale = true;
            _wavePanel.SimplePlaybackPointer = true;
            _wavePanel.WaveClicked += WaveControl_WaveClicked;
            // Edits in the panel update the backing field directly, so the panel is not given the
            // hook back and not repainted again.
            _wavePanel.HookChanged += (sender, hook) =>
            {
                _hook = hook;
                HookChanged?.Invoke(this, hook);
            };

			// These are static settings, so they apply to every player instance in the process.
			FfmpegDecodedFile.MaxCacheFiles = 10;
			FfmpegDecodedFile.MaxCacheMemoryBytes = 100 * 1024 * 1024; // 100 MB

			// _outputSpec is still empty here, so the factory's default or the CFinalWaveOut
			// fallback decides the first device.
			_output = CreateOutput();

			// This is the Windows Forms timer, so ticks run on the UI thread. It runs for the
			// control's whole life and is stopped only in Dispose.
			_timer = new Timer();
			_timer.Interval = 30;
			_timer.Tick += Timer_Tick;
			_timer.Start();
		}
		
		/// <summary>
		/// Aplicira biranje audio outputa preko <see cref="AudioOutFactory"/> na osnovu naziva uredjaja.
		/// Ukoliko factory ne vrati output, koristi se <see cref="CFinalWaveOut"/> (WAVE_MAPPER).
		/// <paramref name="legacyCuerDevice"/> se samo loguje.
		/// </summary>
		public void SetOutputDevice(string cuerDeviceName, int legacyCuerDevice)
		{
			// A null name becomes an empty spec, so the factory always receives a string.
			_outputSpec = (cuerDeviceName ?? string.Empty).Trim();

			// The old device is stopped and disposed before the new one is created; any current
			// playback ends and is not restarted on the new device.
			ReleaseOutput();

			AudioOutCreation creation = AudioOutFactory.Create(_outputSpec);
			if (creation.Output != null)
			{
				Log.Info("SetOutputDevice: CuerDeviceName='{0}' CuerDevice={1} -> {2}",
					_outputSpec, legacyCuerDevice, creation.Decision);
				_output = creation.Output;
				return;
			}

			Log.Info("SetOutputDevice: CuerDeviceName='{0}' CuerDevice={1} -> WAVE_MAPPER (razlog: {2})",
				_outputSpec, legacyCuerDevice, creation.Decision);
			_output = new CFinalWaveOut();
		}

		public void SetHookGrips(Bitmap gripCueIn, Bitmap gripFadeIn, Bitmap gripFadeOut, Bitmap gripCueOut,
							 Bitmap disabledCueIn, Bitmap disabledFadeIn, Bitmap disabledFadeOut, Bitmap disabledCueOut)
		{
			_wavePanel.SetHookGrips(gripCueIn, gripFadeIn, gripFadeOut, gripCueOut,
								disabledCueIn, disabledFadeIn, disabledFadeOut, disabledCueOut);
		}

		public void SetMetadata(string title, string artist)
		{
			_lblTitle.Text = title ?? string.Empty;
			_lblArtist.Text = artist ?? string.Empty;
		}

		public void SetFile(string filePath)
		{
			// Any current playback keeps running; only the position, the waveform data and the
			// analysis state are reset.
			_filePath = filePath;
			_seekFromMs = 0;
			_isPaused = false;
			_wavePanel.PlaybackPositionMillis = 0;
			_wavePanel.AudioIndex = null;
			_wavePanel.IsLoading = !string.IsNullOrEmpty(filePath);
			// === ANALYSIS ===
			_wavePanel.BeatTimesSeconds = null;
			_beatTimesSeconds = null;
			_bpm = 0;
			_bpmConfidence = 0;
			
			if (string.IsNullOrEmpty(filePath)) return;

			// Incrementing before capturing makes every earlier task's buildGeneration stale. The
			// task compares it with the volatile field before each expensive or visible step.
			_audioIndexGeneration++;
			int buildGeneration = _audioIndexGeneration;

			Task.Run(() =>
			{
				try
				{
					// For example, "a.mp3" gives the cache file "a.mp3.soundx" next to the source.
					string sidecarPath = filePath + ".soundx";
					AudioIndex index = LoadCachedAudioIndex(filePath, sidecarPath);

					if (index == null)
					{
						IAudioFile audioFile = new FfmpegStreamingDecoder();
						Log.Info("AudioIndex: opening file with streaming decoder: {0}", filePath);
						// A result of zero or less counts as failure. The loading indicator is
						// cleared only if this build is still current.
						if (audioFile.Open(filePath) <= 0)
						{
							Log.Warn("AudioIndex: failed to open file with streaming decoder: {0}", filePath);
							ClearLoadingIndicatorIfCurrent(buildGeneration);
							return;
						}

						WaveInfo info = new WaveInfo();
						audioFile.GetInfo(out info);

						WavFileWriter extractWriter = null;
						string extractTargetPath = null;
						string extractTmpPath = null;
						// Video sources also get their decoded PCM copied into a ".tmp" WAV. This
						// is skipped when VideoFileTypes reports a fresh extract already exists.
						if (VideoFileTypes.IsVideo(filePath))
						{
							if (VideoFileTypes.HasFreshAudioExtract(filePath))
							{
								Log.Info("extract skipped (fresh) {0}", VideoFileTypes.GetAudioExtractPath(filePath));
							}
							else
							{
								extractTargetPath = VideoFileTypes.GetAudioExtractPath(filePath);
								extractTmpPath = extractTargetPath + ".tmp";
								extractWriter = CreateExtractWriter(info, extractTmpPath);
							}
						}

						System.Diagnostics.Stopwatch readWatch = System.Diagnostics.Stopwatch.StartNew();
						byte[] audioData;
						try
						{
							// The lambda reads the volatile generation, so a newer SetFile can
							// stop the read partway.
							audioData = ReadAllBytes(audioFile,
								() => buildGeneration != _audioIndexGeneration,
								extractWriter);
						}
						catch
						{
							// The partial temporary WAV is deleted before the exception reaches
							// the outer catch, which logs it and clears the loading indicator.
							AbortExtract(extractWriter, extractTmpPath);
							throw;
						}
						readWatch.Stop();
						audioFile.Close();

						// A null result means ReadAllBytes stopped because the build went stale.
						if (audioData == null || buildGeneration != _audioIndexGeneration)
						{
							AbortExtract(extractWriter, extractTmpPath);
							Log.Info("AudioIndex: stale build discarded for {0} (generation {1})",
								filePath, buildGeneration);
							return;
						}

						if (extractWriter != null)
						{
							// Only a non-empty decode is promoted to the final extract path.
							if (audioData.Length > 0)
							{
								FinalizeExtract(extractWriter, extractTmpPath, extractTargetPath);
							}
							else
							{
								// decoder vratio 0 byte-ova — ne ostavljaj 0B WAV na disku
								AbortExtract(extractWriter, extractTmpPath);
							}
						}

						Log.Info("AudioIndex: decoded {0} bytes for {1} (ReadAllBytes {2} ms)",
							audioData.Length, filePath, readWatch.ElapsedMilliseconds);

						index = AudioIndex.CreateFromWaveData(audioData, info);
						Log.Info("AudioIndex: build complete for {0}. Samples={1}, TotalDurationMs={2}", filePath,
							index.Samples != null ? index.Samples.Length : 0, index.TotalDuration);

						// A stale build still returns below, but it writes no sidecar.
						if (buildGeneration == _audioIndexGeneration)
							SaveAudioIndexSidecar(index, sidecarPath);
					}

					// This check also covers the cache-hit path, which skipped every earlier
					// check.
					if (buildGeneration != _audioIndexGeneration)
					{
						Log.Info("AudioIndex: stale build discarded for {0} (generation {1})",
							filePath, buildGeneration);
						return;
					}

					TryLoadAnalysisJson(filePath);

					if (!IsDisposed)
					{
						BeginInvoke(new Action(() =>
						{
							// Checked again because SetFile or Dispose may have run between
							// posting and running this callback.
							if (IsDisposed || buildGeneration != _audioIndexGeneration)
								return;

							_wavePanel.IsLoading = false;
							_wavePanel.AudioIndex = index;
							int totalDuration = index.TotalDuration;
							// A negative duration is treated as 0 before the hook is clamped to
							// it.
							if (totalDuration < 0) totalDuration = 0;

							if (_hook != null)
							{
								// Assigning through the property pushes the clamped hook to the
								// panel and repaints it.
								Hook = HookDefinitionUtils.Clamp(_hook, totalDuration);
							}
							else
							{
								Hook = null; // Force it to null so it does not show
							}

							if (_beatTimesSeconds != null && _beatTimesSeconds.Length > 0)
							{
								double totalDurationSeconds = index.TotalDuration / 1000.0;
								// Keeps beats from 0 up to half a second past the end. For a
								// 180000 ms file the limit is 180.5 s: a beat at 180.3 is kept,
								// while 180.6 and -0.1 are dropped. An empty result leaves the
								// panel's beats null.
								double[] validBeats = Array.FindAll(_beatTimesSeconds, t => t >= 0 && t <= totalDurationSeconds + 0.5);
								_wavePanel.BeatTimesSeconds = validBeats.Length > 0 ? validBeats : null;
							}
						}));
					}
				}
				catch (Exception ex)
				{
					// Logging sits in its own try, so a logging failure cannot skip clearing the
					// indicator.
					try { Log.Warn(ex, "Failed to build AudioIndex or load analysis JSON for file {0}", filePath); } catch { }
					ClearLoadingIndicatorIfCurrent(buildGeneration);
				}
			});
		}

		/// <summary>
		/// Checks the generation both before posting and inside the posted action, because a newer
		/// SetFile may arrive in between.
		/// </summary>
		private void ClearLoadingIndicatorIfCurrent(int buildGeneration)
		{
			if (IsDisposed || buildGeneration != _audioIndexGeneration)
				return;

			BeginInvoke(new Action(() =>
			{
				if (!IsDisposed && buildGeneration == _audioIndexGeneration)
					_wavePanel.IsLoading = false;
			}));
		}

		/// <summary>
		/// Any failed check or exception returns null, which makes the caller rebuild the index. A
		/// sidecar with the same write time as the source counts as fresh; only an older one is
		/// rejected.
		/// </summary>
		private static AudioIndex LoadCachedAudioIndex(string filePath, string sidecarPath)
		{
			try
			{
				if (!File.Exists(sidecarPath))
					return null;

				if (File.GetLastWriteTimeUtc(sidecarPath) < File.GetLastWriteTimeUtc(filePath))
				{
					Log.Info("AudioIndex cache stale (sidecar stariji od izvora): {0}", sidecarPath);
					return null;
				}

				if (!AudioIndex.CheckFile(sidecarPath))
				{
					Log.Info("AudioIndex cache invalid (signature/verzija): {0}", sidecarPath);
					return null;
				}

				System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
				AudioIndex index = AudioIndex.LoadFromFile(sidecarPath);
				sw.Stop();
				// A file that passes CheckFile but has no RMS marker is still treated as a cache
				// miss.
				if (!index.HasRmsMarker)
				{
					Log.Info("AudioIndex: legacy soundx bez markera — rebuild: {0}", sidecarPath);
					return null;
				}
				Log.Info("AudioIndex cache hit {0} ({1} samples, {2} ms)", filePath, index.EnergySamples,
					sw.ElapsedMilliseconds);
				return index;
			}
			catch (Exception ex)
			{
				Log.Info("AudioIndex cache read failed for {0}: {1}", sidecarPath, ex.Message);
				return null;
			}
		}

		/// <summary>
		/// The index is written to a ".tmp" file first and only then moved over the old sidecar, so
		/// a failed write stays in the temporary file. That file is removed, and the next load
		/// simply rebuilds.
		/// </summary>
		private static void SaveAudioIndexSidecar(AudioIndex index, string sidecarPath)
		{
			string tmpPath = sidecarPath + ".tmp";
			try
			{
				index.SaveToFile(tmpPath);
				if (File.Exists(sidecarPath))
					File.Delete(sidecarPath);
				File.Move(tmpPath, sidecarPath);
				Log.Info("AudioIndex cache write {0}", sidecarPath);
			}
			catch (Exception ex)
			{
				Log.Info("AudioIndex cache write failed: {0} ({1})", ex.Message, sidecarPath);
				try
				{
					if (File.Exists(tmpPath))
						File.Delete(tmpPath);
				}
				catch { /* best-effort */ }
			}
		}

		public void PlayFromStart()
		{
			// The panel is updated at once; StartPlaybackFromCurrentSeek then opens the decoder at
			// 0.
			_seekFromMs = 0;
			_wavePanel.HorizontalOffset = 0.0; // Reset offset on user action
			_wavePanel.PlaybackPositionMillis = 0;
			StartPlaybackFromCurrentSeek();
		}

		public void Play()
		{
			if (string.IsNullOrEmpty(_filePath)) return;

			// Both branches start from _seekFromMs; after Pause that holds the paused position, so
			// playback resumes where it stopped.
			if (_isPaused)
			{
				_isPaused = false;
				StartPlaybackFromCurrentSeek();
				return;
			}

			StartPlaybackFromCurrentSeek();
		}

		/// <summary>
		/// Acts as a toggle: while playing it pauses, and while paused it resumes. Example:
		/// _seekFromMs 5000 and play time 2300 give a pause at 7300 ms, which becomes the new start
		/// offset.
		/// </summary>
		public void Pause()
		{
			if (_output != null && _output.IsPlaying())
			{
				int currentMs = _output.GetPlayTime();
				_pausedPositionMs = _seekFromMs + currentMs;
				_seekFromMs = _pausedPositionMs;

				StopTimerAndOutput();
				
				_isPaused = true;
				_wavePanel.PlaybackPositionMillis = _pausedPositionMs;
				return;
			}

			if (_isPaused)
			{
				_isPaused = false;
				StartPlaybackFromCurrentSeek();
			}
		}

		public void Stop()
		{
			_isPaused = false;
			_seekFromMs = 0;
			// Stops the output and drops the chain; the UI timer keeps running and shows position
			// 0.
			StopTimerAndOutput();
			_wavePanel.PlaybackPositionMillis = 0;
		}

		/// <summary>
		/// Negative input is clamped to 0. When nothing is playing, the position is only stored and
		/// used by the next Play.
		/// </summary>
		public void SeekAbsolute(int positionMs)
		{
			if (positionMs < 0)
				positionMs = 0;

			_seekFromMs = positionMs;
			_wavePanel.PlaybackPositionMillis = positionMs;

			if (_output != null && _output.IsPlaying())
			{
				_isPaused = false;
				StartPlaybackFromCurrentSeek();
			}
		}

		/// <summary>
		/// Follows the same steps as StartPlaybackFromCurrentSeek, but inserts a CutlistFile built
		/// from the hook's four times and does not call Seek on the decoder. The shown position
		/// starts at CueInMs.
		/// </summary>
		public void PlayHook()
		{
			if (string.IsNullOrEmpty(_filePath) || Hook == null) return;

			if (_output == null)
				_output = CreateOutput();

			StopTimerOnly();

			if (_output.IsPlaying())
			{
				_output.Stop();
			}

			_isPaused = false;
			_output.SetReporting(this);

			string playbackPath = VideoFileTypes.ResolvePlaybackPath(_filePath);
			if (!string.Equals(playbackPath, _filePath, StringComparison.OrdinalIgnoreCase))
				Log.Info("PlayHook: video item -> playing extract {0}", playbackPath);

			// The previous buffer is closed before the decoder it reads from is replaced.
			_buffered?.Close();
			_decoder = CreateDecoder();
			_decoder.Open(playbackPath);

			var buffered = new BufferedAudioFile(16384, 16);
			_buffered = buffered;
			buffered.Attach(_decoder);
			buffered.Open(string.Empty);

			_cutlist = new CutlistFile();
			_cutlist.Attach(buffered, Hook.CueInMs, Hook.FadeInMs, Hook.EOMMs, Hook.CueOutMs);

			// Reads from the cutlist, not straight from the buffer, so the hook's cue and fade
			// times shape the audio the output plays.
			_wola = new WeightedOverlapAddAudioFile(_cutlist, 1024, 0.5, FftTools.GenerateWindow(FftTools.hammingWindow, 1024), null);
			_wola.Open(string.Empty);

			_seekFromMs = Hook.CueInMs;
			_wavePanel.HorizontalOffset = 0.0; // Reset offset when new hook starts
			_wavePanel.PlaybackPositionMillis = Hook.CueInMs;

			// A failed Play is only logged; the panel is still marked as playing.
			if (!_output.Play(_wola))
			{
				Log.Info("PlayHook: Play FAILED spec='{0}'", _outputSpec);
			}

			_wavePanel.IsPlaying = true;
		}

		/// <summary>
		/// Postavlja postojanje svakog od 4 h-slota i indeks aktivnog h-a.
		/// null ili niz kraci od 4 se tretira kao da nijedan slot ne postoji.
		/// </summary>
		public void SetHookStatus(int activeIndex, bool[] hookExists)
		{
			// activeIndex is stored as given; a value outside 0..3 simply highlights no label.
			_activeHookIndex = activeIndex;
			if (hookExists != null && hookExists.Length >= 4)
				Array.Copy(hookExists, _hookExists, 4);
			else
				Array.Clear(_hookExists, 0, 4);
			
			UpdateHookLabelStyle(lblH1, 0);
			UpdateHookLabelStyle(lblH2, 1);
			UpdateHookLabelStyle(lblH3, 2);
			UpdateHookLabelStyle(lblH4, 3);
		}

		/// <summary>
		/// A missing slot takes precedence over the active index, so an active but missing slot is
		/// drawn grey. Each call creates a new Font from the label's current one.
		/// </summary>
		private void UpdateHookLabelStyle(Label lbl, int slotIndex)
		{
			if (lbl == null) return;

			if (!_hookExists[slotIndex])
			{
				// Nema tog h-a
				lbl.BackColor = Color.DarkGray;
				lbl.ForeColor = Color.Black;
				lbl.Font = new Font(lbl.Font, FontStyle.Regular);
			}
			else if (slotIndex == _activeHookIndex)
			{
				// Aktivni h
				lbl.BackColor = Color.Lime;
				lbl.ForeColor = Color.Black;
				lbl.Font = new Font(lbl.Font, FontStyle.Bold);
			}
			else
			{
				// Postoji, ali nije aktivan
				lbl.BackColor = Color.FromArgb(31, 64, 117); // Odgovara palette Player-a (plava)
				lbl.ForeColor = Color.White;
				lbl.Font = new Font(lbl.Font, FontStyle.Regular);
			}
		}

		/// <summary>
		/// Uses the same fallback as SetOutputDevice but does not log the decision.
		/// </summary>
		private IAudioOut CreateOutput()
		{
			AudioOutCreation creation = AudioOutFactory.Create(_outputSpec);
			if (creation.Output != null)
				return creation.Output;

			return new CFinalWaveOut();
		}

		/// <summary>
		/// Disposes the output only if it implements IDisposable, then leaves _output null so the
		/// next playback creates a new one.
		/// </summary>
		private void ReleaseOutput()
		{
			if (_output == null) return;

			if (_output.IsPlaying())
			{
				_output.Stop();
			}

			(_output as IDisposable)?.Dispose();
			_output = null;
		}

		/// <summary>
		/// For outputs with a fixed sample rate, the decoder is set to that rate. The spectrum uses
		/// the same rate so its frequency axis matches; other outputs leave the spectrum's previous
		/// rate.
		/// </summary>
		private FfmpegStreamingDecoder CreateDecoder()
		{
			FfmpegStreamingDecoder decoder = new FfmpegStreamingDecoder();
			if (_output is IFixedSampleRateOutput fixedSampleRateOutput)
			{
				decoder.SetFreq(fixedSampleRateOutput.SampleRate);
				_spectrumPanel.SamplingRate = fixedSampleRateOutput.SampleRate;
			}

			return decoder;
		}

		/// <summary>
		/// The order matters: stop the old output, close the old buffer, open and seek the new
		/// decoder, attach the buffer, wrap it, then play. Each phase is timed and logged.
		/// </summary>
		private void StartPlaybackFromCurrentSeek()
		{
			if (string.IsNullOrEmpty(_filePath)) return;

			if (_output == null)
				_output = CreateOutput();

			StopTimerOnly();

			if (_output.IsPlaying())
			{
				_output.Stop();
			}

			_isPaused = false;
			_output.SetReporting(this);

			string playbackPath = VideoFileTypes.ResolvePlaybackPath(_filePath);
			if (!string.Equals(playbackPath, _filePath, StringComparison.OrdinalIgnoreCase))
				Log.Info("[AUDITION] video item -> playing extract {0}", playbackPath);

			// fazni timing seek-a: open/seek/buffer/wola/play (ms)
			var sw = System.Diagnostics.Stopwatch.StartNew();
			// The previous chain's read-ahead worker is joined before its decoder is closed.
			_buffered?.Close();
			// A new decoder per start, so each Seek runs on a freshly opened stream.
			_decoder = CreateDecoder();
			_decoder.Open(playbackPath);
			double openMs = sw.Elapsed.TotalMilliseconds; sw.Restart();
			// The seek happens before the buffer attaches, so read-ahead begins at the requested
			// position.
			_decoder.Seek(_seekFromMs);
			double seekMs = sw.Elapsed.TotalMilliseconds; sw.Restart();

			var buffered = new BufferedAudioFile(16384, 16);
			_buffered = buffered;
			buffered.Attach(_decoder);
			buffered.Open(string.Empty);
			double bufferMs = sw.Elapsed.TotalMilliseconds; sw.Restart();

			_wola = new WeightedOverlapAddAudioFile(buffered, 1024, 0.5, FftTools.GenerateWindow(FftTools.hammingWindow, 1024), null);
			_wola.Open(string.Empty);
			double wolaMs = sw.Elapsed.TotalMilliseconds; sw.Restart();

			// On failure the chain stays assigned and the panel still shows playing; only the log
			// records it.
			bool playOk = _output.Play(_wola);
			double playMs = sw.Elapsed.TotalMilliseconds;
			Log.Info("[AUDITION] start: openMs={0:0} seekMs={1:0} bufferMs={2:0} wolaMs={3:0} playMs={4:0} file={5}", openMs, seekMs, bufferMs, wolaMs, playMs, _filePath);
			if (!playOk)
			{
				Log.Info("[AUDITION] Play FAILED spec='{0}'", _outputSpec);
			}

			_wavePanel.IsPlaying = true;
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			// While a chain exists, its latest window goes to the spectrum and the zero frame is
			// resized to match.
			if (_wola != null && _wola.WindowBeforeProcessing != null)
			{
				var buf = _wola.WindowBeforeProcessing;
				_spectrumPanel.UpdateFftData(buf);
				
				if (_silentFft == null || _silentFft.Length != buf.Length)
				{
					_silentFft = new Complex[buf.Length];
				}
			}
			else if (_silentFft != null)
			{
				_spectrumPanel.UpdateFftData(_silentFft);
			}

			int playTime = 0;
			if (_output != null && _output.IsPlaying())
			{
				playTime = _output.GetPlayTime();
			}
			
			// When the output is idle this shows _seekFromMs alone, for example the paused or
			// seeked position.
			_wavePanel.PlaybackPositionMillis = _seekFromMs + playTime;
		}

		private void StopTimerAndOutput()
		{
			StopTimerOnly();
			if (_output != null)
			{
				_output.Stop();
			}
		}

		/// <summary>
		/// Drops the chain references and clears the panel flag. It leaves the output, the UI timer
		/// and _buffered running.
		/// </summary>
		private void StopTimerOnly()
		{
			_wola = null;
			_cutlist = null;
			_wavePanel.IsPlaying = false;
		}

		// === ANALYSIS ===
		private const string AnalysisJsonSuffix = ".analysis.json";

		/// <summary>
		/// Runs on the background task. A missing "Success" counts as true. A missing or empty beat
		/// list returns early, leaving bpm and confidence at the zeros set by SetFile.
		/// </summary>
		private void TryLoadAnalysisJson(string filePath)
		{
			try
			{
				string jsonPath = filePath + AnalysisJsonSuffix;
				if (!File.Exists(jsonPath))
					return;

				string json = File.ReadAllText(jsonPath);
				var jo = JsonConvert.DeserializeObject<JObject>(json);
				if (jo == null)
					return;

				bool success = jo.Value<bool?>("Success") ?? true;
				if (!success)
					return;

				var beatsJson = jo["BeatTimesSeconds"] as JArray;
				if (beatsJson == null || beatsJson.Count == 0)
					return;

				_beatTimesSeconds = new double[beatsJson.Count];
				for (int i = 0; i < beatsJson.Count; i++)
					_beatTimesSeconds[i] = beatsJson[i].Value<double>();

				_bpm = (float?)jo.Value<double?>("Bpm") ?? 0;
				_bpmConfidence = (float?)jo.Value<double?>("BpmConfidence") ?? 0;
			}
			catch (Exception ex)
			{
				try { Log.Warn(ex, "Failed to load or parse analysis JSON for file {0}", filePath); } catch { }
			}
		}

		// === ANALYSIS END ===

		private static byte[] ReadAllBytes(IAudioFile audioFile)
		{
			// Reads without a stale check and without writing an extract.
			return ReadAllBytes(audioFile, null, null);
		}

		/// <param name="isStale">vraca true → cancel (novi file se ucitava).</param>
		private static byte[] ReadAllBytes(IAudioFile audioFile, Func<bool> isStale, WavFileWriter extractWriter)
		{
			// Rewinds first, because the file was opened just before and must be read from its
			// start.
			audioFile.Seek(0);
			using (MemoryStream ms = new MemoryStream())
			{
				byte[] buffer = new byte[4096];
				int bytesRead;
				uint chunk = 0;
				while ((bytesRead = audioFile.Read(buffer, (uint)buffer.Length)) > 0)
				{
					ms.Write(buffer, 0, bytesRead);
					// isti PCM se upisuje i u audio extract
					if (extractWriter != null)
						extractWriter.WriteData(buffer, bytesRead);
					chunk++;
					// The stale check runs once every 64 reads; with full 4096-byte reads that is
					// once per 262144 bytes.
					if (isStale != null && (chunk & 63) == 0 && isStale())
						return null;
				}
				// When Read returns zero or less at the first call, this returns an empty array,
				// and the caller then discards the extract.
				return ms.ToArray();
			}
		}

		/// <summary>Kreira writer za audio extract sa 16-bit PCM formatom.</summary>
		private static WavFileWriter CreateExtractWriter(WaveInfo info, string extractTmpPath) {
			// Format tag 1 is WAVE PCM. For stereo at 44100 Hz, BlockAlign is 4 and AvgBytesPerSec
			// is 176400. On failure it returns null, so decoding goes on without an extract.
			try
			{
				var writer = new WavFileWriter();
				WaveFormatEx format = new WaveFormatEx();
				format.FormatTag = 1;
				format.Channels = info.Channels;
				format.SamplesPerSec = info.SamplingFrequency;
				format.BitsPerSample = 16;
				format.BlockAlign = (ushort)(info.Channels * 2);
				format.AvgBytesPerSec = info.SamplingFrequency * (uint)(info.Channels * 2);
				writer.SetFormat(format);
				writer.CreateFile(extractTmpPath);
				return writer;
			}
			catch (Exception ex)
			{
				Log.Info("extract create failed {0}: {1}", extractTmpPath, ex.Message);
				return null;
			}
		}

		private static void AbortExtract(WavFileWriter extractWriter, string extractTmpPath)
		{
			// A null writer means no extract was started, so there is nothing to clean up.
			if (extractWriter == null)
				return;
			try
			{
				extractWriter.CloseFile();
				if (File.Exists(extractTmpPath))
					File.Delete(extractTmpPath);
			}
			catch (Exception ex)
			{
				Log.Info("extract tmp cleanup failed {0}: {1}", extractTmpPath, ex.Message);
			}
		}

		private static void FinalizeExtract(WavFileWriter extractWriter, string extractTmpPath, string extractTargetPath)
		{
			// Closes the temporary WAV before replacing the target, so the moved file is complete.
			// If this fails, only the temporary file is removed.
			try
			{
				extractWriter.CloseFile();
				if (File.Exists(extractTargetPath))
					File.Delete(extractTargetPath);
				File.Move(extractTmpPath, extractTargetPath);
				Log.Info("audio extract written {0}", extractTargetPath);
			}
			catch (Exception ex)
			{
				Log.Info("extract finalize failed {0}: {1}", extractTargetPath, ex.Message);
				try
				{
					if (File.Exists(extractTmpPath))
						File.Delete(extractTmpPath);
				}
				catch { /* best-effort */ }
			}
		}

		// audio output zove ovo kad dodje do kraja reprodukcije
		public void SoundDone(uint device, int channel) {
			// Clears the chain and the paused state but keeps _seekFromMs, so the timer then shows
			// the start offset of the finished run.
			_isPaused = false;
			StopTimerOnly();
		}

		private void WaveControl_WaveClicked(object sender, WaveClickEventArgs e)
		{
			// Seconds are truncated to whole milliseconds: 12.3456 s gives 12345 ms. Like
			// SeekAbsolute, playback restarts only if audio is playing.
			int newMs = (int)(e.TimeInSeconds * 1000.0);
			if (newMs < 0) newMs = 0;

			_seekFromMs = newMs;
			_wavePanel.PlaybackPositionMillis = newMs;

			if (_output != null && _output.IsPlaying())
			{
				_isPaused = false;
				StartPlaybackFromCurrentSeek();
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// The bitmap is stretched over the whole control instead of the default background
			// fill.
			if (_backgroundBitmap != null)
			{
				e.Graphics.DrawImage(_backgroundBitmap, 0, 0, Width, Height);
			}
			else
			{
				base.OnPaintBackground(e);
			}
		}

		protected override void ScaleCore(float dx, float dy)
		{
			// Ignore DPI scaling since we want it pixel-perfect per requirement
			base.ScaleCore(1f, 1f);
		}

		protected override void Dispose(bool disposing)
		{
			// The output is released before _buffered is closed and before the timer stops.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing)
			{
				ReleaseOutput();
				_buffered?.Close();
				_timer?.Stop();
				_timer?.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// These properties describe the layout; the constructor later replaces the label fonts and
		/// sets the panel colours again.
		/// </summary>
		private void InitializeComponent()
		{
			this._lblTitle = new System.Windows.Forms.Label();
			this._lblArtist = new System.Windows.Forms.Label();
			this.lblH2 = new System.Windows.Forms.Label();
			this.lblH3 = new System.Windows.Forms.Label();
			this.lblH4 = new System.Windows.Forms.Label();
			this.lblH1 = new System.Windows.Forms.Label();
			this._spectrumPanel = new SpectrumControl();
			this._wavePanel = new WaveformControl();
			this.SuspendLayout();
			this._lblTitle.BackColor = System.Drawing.Color.Transparent;
			this._lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._lblTitle.ForeColor = System.Drawing.Color.LightSteelBlue;
			this._lblTitle.Location = new System.Drawing.Point(11, 3);
			this._lblTitle.Name = "_lblTitle";
			this._lblTitle.Size = new System.Drawing.Size(183, 18);
			this._lblTitle.TabIndex = 3;
			this._lblTitle.Text = "Title";
			this._lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._lblArtist.BackColor = System.Drawing.Color.Transparent;
			this._lblArtist.ForeColor = System.Drawing.Color.LightSteelBlue;
			this._lblArtist.Location = new System.Drawing.Point(200, 4);
			this._lblArtist.Name = "_lblArtist";
			this._lblArtist.Size = new System.Drawing.Size(210, 16);
			this._lblArtist.TabIndex = 2;
			this._lblArtist.Text = "Artist";
			this._lblArtist.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblH2
			// 
			this.lblH2.BackColor = System.Drawing.Color.DimGray;
			this.lblH2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblH2.Location = new System.Drawing.Point(915, 5);
			this.lblH2.Name = "lblH2";
			this.lblH2.Size = new System.Drawing.Size(30, 15);
			this.lblH2.TabIndex = 4;
			this.lblH2.Text = "H2";
			this.lblH2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblH3
			// 
			this.lblH3.BackColor = System.Drawing.Color.DimGray;
			this.lblH3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblH3.Location = new System.Drawing.Point(951, 5);
			this.lblH3.Name = "lblH3";
			this.lblH3.Size = new System.Drawing.Size(30, 15);
			this.lblH3.TabIndex = 4;
			this.lblH3.Text = "H3";
			this.lblH3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblH4
			// 
			this.lblH4.BackColor = System.Drawing.Color.DimGray;
			this.lblH4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblH4.Location = new System.Drawing.Point(987, 5);
			this.lblH4.Name = "lblH4";
			this.lblH4.Size = new System.Drawing.Size(30, 15);
			this.lblH4.TabIndex = 4;
			this.lblH4.Text = "H4";
			this.lblH4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblH1
			// 
			this.lblH1.BackColor = System.Drawing.Color.DimGray;
			this.lblH1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblH1.Location = new System.Drawing.Point(879, 5);
			this.lblH1.Name = "lblH1";
			this.lblH1.Size = new System.Drawing.Size(30, 15);
			this.lblH1.TabIndex = 4;
			this.lblH1.Text = "H1";
			this.lblH1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			// 
			// _spectrumPanel
			// 
			this._spectrumPanel.BackColor = System.Drawing.Color.Black;
			this._spectrumPanel.Location = new System.Drawing.Point(879, 25);
			this._spectrumPanel.Name = "_spectrumPanel";
			this._spectrumPanel.SamplingRate = 44100D;
			this._spectrumPanel.Size = new System.Drawing.Size(138, 127);
			this._spectrumPanel.SmoothingFactor = 0.9D;
			this._spectrumPanel.TabIndex = 1;
			this._spectrumPanel.VerticalScaleFactorOverride = 0D;
			// 
			// _wavePanel
			// 
			this._wavePanel.AudioIndex = null;
			this._wavePanel.BackColor = System.Drawing.Color.FromArgb(32, 32, 32);
			this._wavePanel.BackgroundColor = System.Drawing.Color.FromArgb(31, 32, 33);
			this._wavePanel.BeatTimesSeconds = null;
			this._wavePanel.Hook = null;
			this._wavePanel.HorizontalOffset = 0D;
			this._wavePanel.InnerWaveColor = System.Drawing.Color.FromArgb(31, 64, 117);
			this._wavePanel.IsPlaying = false;
			this._wavePanel.Location = new System.Drawing.Point(13, 25);
			this._wavePanel.Name = "_wavePanel";
			this._wavePanel.OuterWaveColor = System.Drawing.Color.FromArgb(43, 115, 152);
			this._wavePanel.PlaybackPositionMillis = 0D;
			this._wavePanel.ShowHookEditor = true;
			this._wavePanel.ShowTimelineScale = true;
			this._wavePanel.SimplePlaybackPointer = true;
			this._wavePanel.Size = new System.Drawing.Size(860, 127);
			this._wavePanel.TabIndex = 0;
			this._wavePanel.TextColor = System.Drawing.Color.White;
			this._wavePanel.TickColor = System.Drawing.Color.Gray;
			this._wavePanel.ZoomFactor = 1D;
			// 
			// EmbeddedPlayerControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.lblH1);
			this.Controls.Add(this.lblH4);
			this.Controls.Add(this.lblH3);
			this.Controls.Add(this.lblH2);
			this.Controls.Add(this._spectrumPanel);
			this.Controls.Add(this._wavePanel);
			this.Controls.Add(this._lblArtist);
			this.Controls.Add(this._lblTitle);
			this.Name = "EmbeddedPlayerControl";
			this.Size = new System.Drawing.Size(1024, 160);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
