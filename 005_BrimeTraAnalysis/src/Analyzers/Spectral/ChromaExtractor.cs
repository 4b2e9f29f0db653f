using System;
using System.Collections.Generic;
using System.Numerics;
using BrimeTra.Analysis.Core;
using NLog;

namespace BrimeTra.Analysis.Analyzers.Spectral
{
    /// <summary>
    /// 12-bin chroma extractor via FFT + harmonic peak summation:
    /// - Finds spectral peaks (local maxima above neighbors)
    /// - For each peak at frequency f, generates NumHarmonics synthetic harmonic
    ///   contributions at f/h, assigns each to its pitch class
    /// - Accumulates squared magnitude times squared harmonic weight per pitch class
    /// - Per-second chroma: averages per-frame chroma within each second
    /// - Global chroma: sum across entire track
    /// - L2 normalized per second and globally
    /// - Result stored as row-major float[seconds * 12]
    /// </summary>
    public sealed class ChromaExtractor : SpectralAnalyzerBase
    {
        /// <summary>
        /// Each peak also credits the pitches at f/2 and f/3, so a partial also supports the
        /// fundamental it may belong to.
        /// </summary>
        private const int NumHarmonics = 3;
        private const double MinFreqHz = 60.0;
        private const double MaxFreqHz = 2000.0;
        private const double MinFundamentalHz = 60.0;

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private static readonly string[] NoteNames = { "C", "C#", "D", "D#", "E", "F", "F#", "G", "G#", "A", "A#", "B" };

        // Per-second chroma accumulators
        private readonly double[] _currentSecondChroma = new double[12];
        private int _framesInCurrentSecond;
        private double _currentTimeSec;
        private int _currentSecondIndex;
        private readonly List<double[]> _chromaPerSecond = new List<double[]>();

        // Global chroma
        private readonly double[] _globalChroma = new double[12];
        private long _totalFrames;

        // Debug: one-time frame logging
        private bool _loggedFirstFrame;

        public override string Name => "Chroma Extractor";

        /// <summary>
        /// Per-second chroma, flattened row-major: [second0_b0, second0_b1, ..., second0_b11, second1_b0, ...]
        /// Length = ChromaPerSecondBins * number of seconds.
        /// Access: chroma[t * 12 + bin]
        /// </summary>
        public float[] ChromaPerSecond { get; private set; }

        public int ChromaPerSecondBins { get; private set; }

        /// <summary>Global chroma across entire track, 12 bins</summary>
        public float[] ChromaGlobal { get; private set; }

        public override void OnSpectrumFrame(Complex[] spectrum, int sampleRate,
                                              int windowSize, double timeSec, int channelIndex)
        {
            // Only process the first channel
            if (channelIndex != 0 || spectrum == null || spectrum.Length == 0)
                return;

            double binHz = (double)sampleRate / windowSize;
            if (!_loggedFirstFrame)
            {
                _loggedFirstFrame = true;
                Logger.Info("ChromaExtractor: sampleRate={0}, windowSize={1}, binHz={2:F2}, harmonics={3}",
                    sampleRate, windowSize, binHz, NumHarmonics);
            }

            // Frames are bucketed by whole second of timeSec; a gap skips seconds without adding
            // empty rows, so rows index seconds in order of arrival.
            int currentSecond = (int)timeSec;
            if (currentSecond > _currentSecondIndex && _framesInCurrentSecond > 0)
            {
                FinalizeCurrentSecond();
                _currentSecondIndex = currentSecond;
            }
            else if (_totalFrames == 0)
            {
                _currentSecondIndex = currentSecond;
            }

            _currentTimeSec = timeSec;
            _totalFrames++;

            // 1. Compute magnitude spectrum
            int len = spectrum.Length;
            var mag = new double[len];
            for (int i = 0; i < len; i++)
            {
                double re = spectrum[i].Real;
                double im = spectrum[i].Imaginary;
                mag[i] = Math.Sqrt(re * re + im * im);
            }

            // 2. Find all spectral peaks in valid fundamental range
            //    A peak at index i: mag[i] > mag[i-1] && mag[i] > mag[i+1]
            //    and the fundamental frequency is within our range
            int binMin = (int)Math.Ceiling(MinFundamentalHz / binHz);
            int binMax = (int)Math.Floor(MaxFreqHz / binHz);
            if (binMin < 1) binMin = 1;
            if (binMax >= len - 1) binMax = len - 2;

            double[] chroma = new double[12];

            for (int i = binMin; i <= binMax; i++)
            {
                double m = mag[i];
                if (m <= 0) continue;

                // Local maximum check
                if (m <= mag[i - 1] || m <= mag[i + 1]) continue;

                double freq = i * binHz;

                // 3. Harmonic summation: for each peak, project NumHarmonics
                //    harmonic components at f/h, each with weight (1/h)
                for (int h = 1; h <= NumHarmonics; h++)
                {
                    double harmFreq = freq / h;
                    if (harmFreq < MinFundamentalHz) continue;

                    // Weight per harmonic: 1/h (fundamental full weight, upper harmonics less)
                    double harmWeight = 1.0 / h;

                    // Assign each harmonic to nearest pitch class
                    double midiFloat = 12.0 * Math.Log(harmFreq / 440.0, 2.0) + 69.0;
                    int midiRound = (int)Math.Round(midiFloat);
                    int pc = midiRound % 12;
                    if (pc < 0) pc += 12;

                    // Project: peak² × harmWeight²
                    double projected = m * m * (harmWeight * harmWeight);
                    chroma[pc] += projected;
                }
            }

            // 4. L2 normalize per-frame (so each frame has equal weight)
            double frameSumSq = 0;
            for (int i = 0; i < 12; i++) frameSumSq += chroma[i] * chroma[i];
            double frameL2 = Math.Sqrt(frameSumSq);
            // Silent frames stay all-zero and still count toward the per-second frame average,
            // pulling that second's values down before normalisation.
            if (frameL2 > 1e-12)
            {
                for (int i = 0; i < 12; i++) chroma[i] /= frameL2;
            }

            // 5. Accumulate for current second and global
            for (int i = 0; i < 12; i++)
            {
                _currentSecondChroma[i] += chroma[i];
                _globalChroma[i] += chroma[i];
            }
            _framesInCurrentSecond++;
        }

        public override void FinalizeAnalysis()
        {
            // Finalize last second
            if (_framesInCurrentSecond > 0)
            {
                FinalizeCurrentSecond();
            }

            // Fewer than 10 frames yield an all-zero global chroma and no rows, but the bin count
            // is still set so the layout stays consistent.
            if (_totalFrames < 10)
            {
                // Too few frames for meaningful chroma
                ChromaPerSecond = new float[0];
                ChromaPerSecondBins = 12;
                ChromaGlobal = new float[12];
                Logger.Warn("ChromaExtractor: too few frames ({0}), returning empty chroma", _totalFrames);
                return;
            }

            Logger.Info("ChromaExtractor: {0} frames processed, {1} seconds", _totalFrames, _chromaPerSecond.Count);

            int numSeconds = _chromaPerSecond.Count;

            // Pack per-second chroma into flat row-major array
            // Layout: [second0_bin0, second0_bin1, ..., second0_bin11, second1_bin0, ...]
            ChromaPerSecondBins = 12;
            ChromaPerSecond = new float[12 * numSeconds];
            for (int t = 0; t < numSeconds; t++)
            {
                var secChroma = _chromaPerSecond[t];
                for (int b = 0; b < 12; b++)
                {
                    ChromaPerSecond[t * 12 + b] = (float)secChroma[b];
                }
            }

            // Global chroma: L2 normalize
            ChromaGlobal = new float[12];
            double globalSumSq = 0;
            for (int i = 0; i < 12; i++) globalSumSq += _globalChroma[i] * _globalChroma[i];
            double globalL2 = Math.Sqrt(globalSumSq);
            if (globalL2 > 1e-12)
            {
                for (int i = 0; i < 12; i++)
                    ChromaGlobal[i] = (float)(_globalChroma[i] / globalL2);
            }

            LogChroma("Global chroma", ChromaGlobal);
        }

        private void FinalizeCurrentSecond()
        {
            var result = new double[12];
            if (_framesInCurrentSecond > 0)
            {
                for (int i = 0; i < 12; i++)
                {
                    result[i] = _currentSecondChroma[i] / _framesInCurrentSecond;
                }
            }

            // L2 normalize per second
            double sumSq = 0;
            for (int i = 0; i < 12; i++) sumSq += result[i] * result[i];
            double l2 = Math.Sqrt(sumSq);
            if (l2 > 1e-12)
            {
                for (int i = 0; i < 12; i++) result[i] /= l2;
            }

            _chromaPerSecond.Add(result);

            // Reset
            for (int i = 0; i < 12; i++) _currentSecondChroma[i] = 0;
            _framesInCurrentSecond = 0;
        }

        private void LogChroma(string label, float[] chroma)
        {
            var sb = new System.Text.StringBuilder(label + ": ");
            for (int i = 0; i < 12; i++)
            {
                sb.AppendFormat("{0}={1:F3} ", NoteNames[i], chroma[i]);
            }
            Logger.Info(sb.ToString());
        }
    }
}
