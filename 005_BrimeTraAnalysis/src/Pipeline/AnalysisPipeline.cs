/*
 * Runs the full analysis of one audio file into an AudioAnalysisResult. Analyze opens the file
 * with FfmpegDecodedFile, reads its format, and makes a time-domain pass for RMS and effective
 * duration. It derives cue points and fades from the per-second RMS, then seeks back to the start
 * for an overlapped, Hann-windowed FFT pass that feeds the enabled spectral analyzers. The
 * AnalysisOptions given at construction decide which stages run. Failures are reported on the
 * result through Success and ErrorMessage rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AudioEngineNet;
using BrimeTra.Analysis.Analyzers.Spectral;
using BrimeTra.Analysis.Analyzers.Time;
using BrimeTra.Analysis.Core;
using BrimeTra.Analysis.Results;
using NLog;

namespace BrimeTra.Analysis.Pipeline
{
    public class AnalysisPipeline
    {
        /// <summary>
        /// Held by reference, so changes made to the options object after construction affect later
        /// Analyze calls.
        /// </summary>
        private readonly AnalysisOptions _options;

        // Minimal NLog logger
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Uses a fresh default options instance.
        /// </summary>
        public AnalysisPipeline()
            : this(AnalysisOptions.Default)
        {
        }

        public AnalysisPipeline(AnalysisOptions options)
        {
            // Null options fall back to defaults, so _options is never null.
            _options = options ?? AnalysisOptions.Default;
        }

        public AudioAnalysisResult Analyze(string path)
        {
            // The result is created before any work, so every exit path, including the catch,
            // returns it with path and start time filled.
            var result = new AudioAnalysisResult
            {
                FilePath = path,
                AnalyzedAt = DateTime.UtcNow
            };

            var sw = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // Throwing inside the try turns a blank path into a failed result, not an
                // exception for the caller.
                if (string.IsNullOrWhiteSpace(path))
                    throw new ArgumentException("Path is null or empty.", "path");

                Logger.Info("Starting analysis for file: {0}", path);

                // 1) Open audio file and read basic info
                var file = new FfmpegDecodedFile();
                int openResult = file.Open(path);
                // A zero or negative return code counts as failure, and the code is copied into
                // the message.
                if (openResult <= 0)
                {
                    result.Success = false;
                    result.ErrorMessage = "Failed to open audio file (code " + openResult + ").";

                    Logger.Error(
                        "Failed to open audio file: {0}, code={1}",
                        path,
                        openResult);

                    return result;
                }

                AudioEngineNet.WaveInfo info = default(AudioEngineNet.WaveInfo);
                int infoResult = file.GetInfo(out info);
                // On this failure path the file is closed before returning.
                if (infoResult <= 0)
                {
                    file.Close();
                    result.Success = false;
                    result.ErrorMessage = "Failed to retrieve WaveInfo.";

                    Logger.Error("Failed to retrieve WaveInfo for file: {0}", path);

                    return result;
                }

                result.SampleRate = (int)info.SamplingFrequency;
                result.Channels = info.Channels;
                // TotalDuration is divided by 1000 to store seconds; for example, 215400 becomes
                // 215.4.
                result.TotalDuration = info.TotalDuration / 1000.0f;

                // 2) TIME-DOMAIN: RMS, Effective Duration, Fade Detection (if enabled)
                var timeAnalyzers = new List<ITimeDomainAnalyzer>();

                // These are kept as locals so their outputs can be copied into the result after
                // the shared runner finishes.
                RmsAnalyzer rmsAnalyzer = null;
                EffectiveDurationAnalyzer effectiveDurationAnalyzer = null;

                if (_options.EnableRms)
                {
                    rmsAnalyzer = new RmsAnalyzer();
                    timeAnalyzers.Add(rmsAnalyzer);
                }

                if (_options.EnableDuration)
                {
                    effectiveDurationAnalyzer = new EffectiveDurationAnalyzer();
                    timeAnalyzers.Add(effectiveDurationAnalyzer);
                }

                // Both time-domain analyzers go to one runner call together with
                // TimeDomainFrameSize (4096 by default).
                if (timeAnalyzers.Count > 0)
                {
                    Logger.Info("Running time-domain analysis for file: {0}", path);
                    TimeDomainAnalysisRunner.Analyze(
                        file,
                        info,
                        _options.TimeDomainFrameSize,
                        timeAnalyzers.ToArray());
                }

                // Fill time-domain results
                if (rmsAnalyzer != null)
                {
                    result.OverallRms = rmsAnalyzer.OverallRms;
                    result.PeakSample = rmsAnalyzer.PeakLevel;
                    // ToArray makes a new array, so the result does not share storage with the
                    // analyzer's collection.
                    result.RmsPerSecond = rmsAnalyzer.RmsPerSecond.ToArray();
                }

                if (effectiveDurationAnalyzer != null)
                {
                    result.EffectiveDuration = effectiveDurationAnalyzer.EffectiveDuration;
                    result.FadeInDuration = effectiveDurationAnalyzer.FadeInDuration;
                    result.FadeOutDuration = effectiveDurationAnalyzer.FadeOutDuration;
                }
                // Fade detection needs per-second RMS, so it runs only when RMS analysis produced
                // data. Its fade-in and fade-out durations replace the ones just copied from the
                // effective-duration analyzer.
                if (rmsAnalyzer != null && result.RmsPerSecond != null && result.RmsPerSecond.Length > 0)
                {
                    var fadeDetector = new BrimeTra.Analysis.Analyzers.Time.FadeDetector();
                    fadeDetector.Detect(result.RmsPerSecond, result.TotalDuration);
                    result.CueInSec = fadeDetector.CueInSec;
                    result.CueOutSec = fadeDetector.CueOutSec;
                    result.FadeInDuration = fadeDetector.FadeInDuration;
                    result.FadeOutDuration = fadeDetector.FadeOutDuration;
                    result.FadeOutStartSec = fadeDetector.FadeOutStartSec;
                }

                // 3) SPECTRAL: Energy Profile, BPM, KeyDetector, Chroma (if enabled)
                bool needSpectral =
                    _options.EnableEnergyProfile ||
                    _options.EnableBpm ||
                    _options.EnableKeyDetection ||
                    _options.EnableChroma;

                // When every spectral option is off, this second pass is skipped. Otherwise the
                // time-domain pass has already read the file, so the position is reset to the
                // start before the FFT reader wraps it.
                if (needSpectral)
                {
                    // Seek back before STFT run
                    file.Seek(0);

                    var spectralAnalyzers = new List<ISpectralAnalyzer>();

                    EnergyProfileAnalyzer energyProfileAnalyzer = null;
                    OnsetEnvelopeAnalyzer onsetAnalyzer = null;
                    BpmDetector bpmDetector = null;
                    KeyDetector keyDetector = null;
                    ChromaExtractor chromaExtractor = null;

                    if (_options.EnableEnergyProfile)
                    {
                        energyProfileAnalyzer = new EnergyProfileAnalyzer();
                        spectralAnalyzers.Add(energyProfileAnalyzer);
                    }

                    if (_options.EnableBpm)
                    {
                        onsetAnalyzer = new OnsetEnvelopeAnalyzer();
                        // The detector is built on the onset analyzer and added after it, so it
                        // comes later in the list and is finalized after it.
                        bpmDetector = new BpmDetector(onsetAnalyzer);
                        spectralAnalyzers.Add(onsetAnalyzer);
                        spectralAnalyzers.Add(bpmDetector);
                    }

                    if (_options.EnableKeyDetection)
                    {
                        keyDetector = new KeyDetector();
                        spectralAnalyzers.Add(keyDetector);
                    }

                    if (_options.EnableChroma)
                    {
                        chromaExtractor = new ChromaExtractor();
                        spectralAnalyzers.Add(chromaExtractor);
                    }

                    // Common FFT size & window
                    int windowSize = _options.WindowSize;
                    // All spectral analyzers share one processor and one FFT size taken from the
                    // options.
                    var freqProcessor = new AnalysisFreqProcessor(spectralAnalyzers, windowSize);

                    // The Hann window has the same length as the FFT.
                    double[] window = FftTools.GenerateWindow(FftTools.hannWindow, windowSize);

                    // Combines the decoder, FFT size, overlap factor, window and processor.
                    // Reading from this object is what drives the spectral pass.
                    var woaaf = new WeightedOverlapAddAudioFile(
                        file,
                        windowSize,
                        _options.OverlapFactor,   // 0.875 (7/8) or custom overlap
                        window,
                        freqProcessor);

                    Logger.Info(
                        "Running spectral analysis (window={0}, overlap={1}, bpm={2}) for file: {3}",
                        _options.WindowSize,
                        _options.OverlapFactor,
                        _options.EnableBpm,
                        path);

                    // Compute expected hop and read exactly one hop per chunk
                    int hopSamples = (int)(_options.WindowSize * (1.0 - _options.OverlapFactor));
                    // The buffer holds one hop: 8192 × (1 − 0.875) = 1024 samples, times 2 bytes
                    // and the channel count, which is 4096 bytes for stereo.
                    int hopBytes = hopSamples * /*bytesPerSample=*/2 * info.Channels;
                    // An overlap factor of 1 or more gives a zero or negative hop. The exception
                    // is caught below and returned as a failed result.
                    if (hopBytes <= 0) throw new InvalidOperationException("Computed hopBytes is invalid.");

                    var buffer = new byte[hopBytes];
                    while (true)
                    {
                        // The bytes read are discarded; the loop only pulls the whole file through
                        // the wrapper and stops when Read returns zero or less.
                        int readBytes = woaaf.Read(buffer, (uint)buffer.Length);
                        if (readBytes <= 0) break;
                    }

                    // Finalize spectral analyzers
                    foreach (var analyzer in spectralAnalyzers)
                    {
                        // Runs in list order after the last read and before any analyzer property
                        // is copied out.
                        analyzer.FinalizeAnalysis();
                    }

                    // The wrapper is closed here, whereas the branch without spectral work calls
                    // file.Close.
                    woaaf.Close();

                    // Fill spectral results
                    if (energyProfileAnalyzer != null)
                    {
                        result.BrightnessIndex = energyProfileAnalyzer.BrightnessIndex;
                        result.WarmthIndex = energyProfileAnalyzer.WarmthIndex;
                        result.LowEnergy = energyProfileAnalyzer.LowEnergy;
                        result.MidEnergy = energyProfileAnalyzer.MidEnergy;
                        result.HighEnergy = energyProfileAnalyzer.HighEnergy;
                    }

                    if (bpmDetector != null)
                    {
                        result.Bpm = bpmDetector.PrimaryBpm;
                        result.BpmCandidates = bpmDetector.Candidates;
                        result.BpmConfidence = bpmDetector.Confidence;
                        result.BeatTimesSeconds = bpmDetector.BeatTimesSeconds;
                    }

                    if (keyDetector != null)
                    {
                        result.MusicalKey = keyDetector.MusicalKey;
                        result.CamelotCode = keyDetector.CamelotCode;
                        result.CamelotNumber = keyDetector.CamelotNumber;
                        result.CamelotLetter = keyDetector.CamelotLetter;
                        result.KeyConfidence = keyDetector.KeyConfidence;
                    }

                    if (chromaExtractor != null)
                    {
                        // The mixing code reads this flat array as 12 values per second.
                        result.ChromaPerSecond = chromaExtractor.ChromaPerSecond;
                        result.ChromaPerSecondBins = chromaExtractor.ChromaPerSecondBins;
                        result.ChromaGlobal = chromaExtractor.ChromaGlobal;
                    }
                }
                else
                {
                    // If no spectral analysis, simply release native file resources.
                    file.Close();
                }

                sw.Stop();
                result.AnalysisDuration = sw.Elapsed;
                // Success is set only after every enabled stage finished without throwing.
                result.Success = true;

                Logger.Info(
                    "Finished analysis for file: {0} in {1} ms (success={2})",
                    path,
                    sw.ElapsedMilliseconds,
                    result.Success);

                return result;
            }
            catch (Exception ex)
            {
                // Any failure in the stages lands here. The elapsed time is still recorded, and
                // the exception message is returned on the result.
                sw.Stop();
                result.AnalysisDuration = sw.Elapsed;
                result.Success = false;
                result.ErrorMessage = ex.Message;

                Logger.Error(ex, "Analysis failed for file: {0}", path);

                return result;
            }
        }
    }
}
