/*
 * Estimates a track's musical key from FFT frames of channel 0. Each frame's local spectral peaks,
 * together with up to three lower pitches derived from each peak, are folded into two 12-bin
 * pitch-class energy profiles split at 500 Hz. These profiles accumulate across frames.
 * FinalizeAnalysis normalizes each profile to a maximum of 1, sums them, zeroes weak classes, and
 * correlates all 12 rotations against a major and a minor template. The best of the 24 scores
 * gives the key name and Camelot code, and its gap to the runner-up gives the confidence, so every
 * frame must be fed before FinalizeAnalysis.
 */
using System;
using System.Numerics;
using NLog;
using BrimeTra.Analysis.Core;

namespace BrimeTra.Analysis.Analyzers.Spectral
{
    /// <summary>
    /// Ключ и тональность (Key / Camelot).
    /// Алгоритм: HPCP (Harmonic Pitch Class Profile) из спектра, как в Essentia KeyExtractor.
    /// Хрома из спектра → профили мажора/минора для 24 ключей → выбор максимума корреляции.
    /// </summary>
    public sealed class KeyDetector : SpectralAnalyzerBase
    {
        /// <summary>
        /// The split uses the derived pitch f, not the peak bin. A peak at 1200 Hz adds to the high
        /// profile for h=1 (1200 Hz) and h=2 (600 Hz), but to the low profile for h=3 (400 Hz) and
        /// h=4 (300 Hz).
        /// </summary>
        private const double BandSplitHz = 500.0;
        /// <summary>
        /// Each spectral peak is credited to its own frequency and to 1/2, 1/3 and 1/4 of it,
        /// weighted 1/h.
        /// </summary>
        private const int NumHarmonics = 4;
        private const double GatingThreshold = 0.2; // обнулить классы < 20% от максимума (Essentia-style)
        private const double MinFreqHz = 40.0;
        private const double MaxFreqHz = 5000.0;
        /// <summary>
        /// Lower limit both for the first bin searched and for every derived frequency f0/h.
        /// </summary>
        private const double MinFundamentalHz = 40.0; // блокируем суб-40Hz из вычисления хромы
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        // Профили мажора и минора (C–B)
        private static readonly string[] NoteNames = { "C", "C#", "D", "D#", "E", "F", "F#", "G", "G#", "A", "A#", "B" };
        /// <summary>
        /// Indexed by semitones above the tonic. It is compared against a rotated chroma whose
        /// index 0 is the candidate tonic.
        /// </summary>
        private static readonly double[] MajorProfile = { 1, 0, 0.42, 0, 0.53, 0.37, 0, 0.77, 0, 0.38, 0.21, 0.30 };
        // Альтернативный профиль минора: гармонический акцент на доминанте
        private static readonly double[] MinorProfile = { 1, 0, 0.36, 0.39, 0, 0.38, 0, 0.74, 0.27, 0, 0.42, 0.23 };

        /// <summary>
        /// Indexed like NoteNames by the tonic's pitch class. C major (index 0) gives 8 and the
        /// code "8B"; A minor (index 9 in the minor table) gives 8 and "8A".
        /// </summary>
        private static readonly int[] MajorCamelotNumbers = { 8, 3, 10, 5, 12, 7, 2, 9, 4, 11, 6, 1 };
        private static readonly int[] MinorCamelotNumbers = { 5, 12, 7, 2, 9, 4, 11, 6, 1, 8, 3, 10 };

        /// <summary>
        /// Running sums of squared weighted magnitudes per pitch class. They are only added to, and
        /// FinalizeAnalysis reads them without clearing them.
        /// </summary>
        private readonly double[] _hpcpLo = new double[12];
        private readonly double[] _hpcpHi = new double[12];
        /// <summary>
        /// Counts accepted channel-0 frames; FinalizeAnalysis needs at least 10 of them.
        /// </summary>
        private long _frameCount;
        private bool _loggedFirstFrame;

        public override string Name => "Key Detector";

        /// <summary>
        /// These stay null until FinalizeAnalysis runs, and become empty strings and zeros when too
        /// few frames were seen.
        /// </summary>
        public string MusicalKey { get; private set; }
        public string CamelotCode { get; private set; }
        public int CamelotNumber { get; private set; }
        public string CamelotLetter { get; private set; }
        public float KeyConfidence { get; private set; }

        /// <summary>
        /// Frames from other channels, and null or empty spectra, are ignored and not counted.
        /// </summary>
        public override void OnSpectrumFrame(Complex[] spectrum, int sampleRate, int windowSize, double timeSec, int channelIndex)
        {
            if (channelIndex != 0 || spectrum == null || spectrum.Length == 0)
                return;

            // Hz per bin, e.g. 44100 / 4096 ≈ 10.77 Hz.
            double binHz = (double)sampleRate / windowSize;

            if (!_loggedFirstFrame)
            {
                _loggedFirstFrame = true;
                Logger.Info("KeyDetector HPCP: sampleRate={0}, windowSize={1}, binHz={2:F2}, harmonics={3}, bandSplit={4} Hz",
                    sampleRate, windowSize, binHz, NumHarmonics, BandSplitHz);
            }

            int len = spectrum.Length;
            var mag = new double[len];
            for (int i = 0; i < len; i++)
            {
                double re = spectrum[i].Real;
                double im = spectrum[i].Imaginary;
                mag[i] = Math.Sqrt(re * re + im * im);
            }

            // Якорь: не допускаем суб-40Hz в фундамент
            int lo = (int)Math.Ceiling(MinFundamentalHz / binHz);
            // With 10.77 Hz bins, lo = ceil(3.71) = 4 and hi = floor(464.4) = 464.
            int hi = (int)Math.Floor(MaxFreqHz / binHz);
            if (lo < 1) lo = 1;
            // Keeps k-1 and k+1 inside the array for the neighbour test below; lo is held at 1 or
            // more for the same reason.
            if (hi >= len - 1) hi = len - 2;

            for (int k = lo; k <= hi; k++)
            {
                if (mag[k] <= 0) continue;
                // Only strict local maxima count, so a flat top made of two equal bins contributes
                // nothing.
                if (mag[k] <= mag[k - 1] || mag[k] <= mag[k + 1]) continue;

                double f0 = k * binHz;

                for (int h = 1; h <= NumHarmonics; h++)
                {
                    // Treats the peak as the h-th harmonic of a lower pitch f0/h. f0 is not
                    // interpolated, so its precision is one bin.
                    double f = f0 / h;
                    // Не учитываем гармоники ниже 40 Гц — суб-40Hz навсегда вне хромы
                    if (f < MinFundamentalHz) continue;

                    double weight = 1.0 / h;
                    // MIDI note number with 440 Hz as 69; rounding snaps to the nearest semitone.
                    // For example, 440 Hz gives 69 and pitch class 9 (A), while 261.6 Hz gives 60
                    // and class 0 (C).
                    double midi = 12.0 * Math.Log(f / 440.0, 2.0) + 69.0;
                    int pc = (int)Math.Round(midi) % 12;
                    if (pc < 0) pc += 12;

                    // Energy falls off as 1/h², so h=2 adds a quarter of mag².
                    double power = mag[k] * mag[k] * (weight * weight);
                    if (f < BandSplitHz)
                        _hpcpLo[pc] += power;
                    else
                        _hpcpHi[pc] += power;
                }
            }

            // A frame is counted even if it contained no peaks.
            _frameCount++;
        }

        public override void FinalizeAnalysis()
        {
            // Below 10 frames, every result is set to empty or zero.
            if (_frameCount < 10)
            {
                SetEmptyResult();
                return;
            }

            Logger.Info("KeyDetector: {0} frames processed", _frameCount);
            LogChroma("HPCP Lo (<500Hz) raw", _hpcpLo);
            LogChroma("HPCP Hi (>=500Hz) raw", _hpcpHi);

            // Essentia-style: полоса 1 норм. по макс., полоса 2 норм. по макс.
            var loChroma = NormalizeUnitMax(_hpcpLo);
            var hiChroma = NormalizeUnitMax(_hpcpHi);

            LogChroma("HPCP Lo normalized", loChroma);
            LogChroma("HPCP Hi normalized", hiChroma);

            // Сумма, норм. после суммы
            var combined = new double[12];
            for (int i = 0; i < 12; i++)
                combined[i] = loChroma[i] + hiChroma[i];
            // After summing, the maximum is 1 unless both bands were silent, in which case every
            // class stays 0.
            combined = NormalizeUnitMax(combined);

            LogChroma("Combined HPCP", combined);

            // GATE: обнулить шумовые классы < 20% от максимума — только доминанты сравниваются
            double chromaMax = 0;
            for (int i = 0; i < 12; i++)
                if (combined[i] > chromaMax) chromaMax = combined[i];
            // With the maximum at 1, any class below 0.2 becomes 0.
            for (int i = 0; i < 12; i++)
                if (combined[i] < chromaMax * GatingThreshold)
                    combined[i] = 0;

            LogChroma("Gated HPCP", combined);

            // Tracks the best and second-best of all 24 scores. Strict comparisons mean the
            // earlier key keeps a tie, and major is tested before minor for the same tonic.
            double bestScore = double.NegativeInfinity;
            double secondScore = double.NegativeInfinity;
            int bestKeyIndex = 0;
            bool bestIsMajor = true;

            var allScores = new System.Text.StringBuilder("Key correlations:\n");

            for (int keyIndex = 0; keyIndex < 12; keyIndex++)
            {
                var rotated = new double[12];
                // Shifts the chroma so the candidate tonic sits at index 0; keyIndex 7 (G) puts
                // combined[7] at rotated[0].
                for (int i = 0; i < 12; i++)
                    rotated[i] = combined[(i + keyIndex) % 12];

                double majorScore = PearsonCorrelation(rotated, MajorProfile);
                double minorScore = PearsonCorrelation(rotated, MinorProfile);

                allScores.AppendFormat("  {0,2} = {1:F3}   {2,3} = {3:F3}\n",
                    NoteNames[keyIndex], majorScore,
                    NoteNames[keyIndex] + "m", minorScore);

                // A new best pushes the old best down to second place; otherwise the score may
                // still raise the second-best.
                if (majorScore > bestScore)
                {
                    secondScore = bestScore;
                    bestScore = majorScore;
                    bestKeyIndex = keyIndex;
                    bestIsMajor = true;
                }
                else if (majorScore > secondScore)
                    secondScore = majorScore;

                if (minorScore > bestScore)
                {
                    secondScore = bestScore;
                    bestScore = minorScore;
                    bestKeyIndex = keyIndex;
                    bestIsMajor = false;
                }
                else if (minorScore > secondScore)
                    secondScore = minorScore;
            }

            Logger.Info(allScores.ToString());
            Logger.Info("Best: {0}{1} = {2:F4},  2nd = {3:F4},  gap = {4:F4}",
                NoteNames[bestKeyIndex], bestIsMajor ? "" : "m",
                bestScore, secondScore, bestScore - secondScore);

            if (bestIsMajor)
            {
                MusicalKey = NoteNames[bestKeyIndex];
                CamelotNumber = MajorCamelotNumbers[bestKeyIndex];
                CamelotLetter = "B";
            }
            else
            {
                MusicalKey = NoteNames[bestKeyIndex] + "m";
                CamelotNumber = MinorCamelotNumbers[bestKeyIndex];
                CamelotLetter = "A";
            }
            // CamelotNumber 8 with letter "B" gives "8B".
            CamelotCode = CamelotNumber + CamelotLetter;

            // If every score is 0, as with an all-zero chroma where PearsonCorrelation returns 0,
            // the first major score (C) wins and the confidence stays 0.
            if (bestScore > 0.0 && secondScore > double.NegativeInfinity)
            {
                // The gap is taken relative to the best score and clamped to 0..1, so best 0.80
                // and second 0.60 give 0.25. The 1e-9 term prevents division by zero.
                double margin = (bestScore - secondScore) / (Math.Abs(bestScore) + 1e-9);
                KeyConfidence = (float)Math.Max(0.0, Math.Min(1.0, margin));
            }
            else
                KeyConfidence = 0f;

            Logger.Info("RESULT: {0} ({1}), confidence={2:F3}", MusicalKey, CamelotCode, KeyConfidence);
        }

        /// <summary>
        /// Empty strings and zeros mark that too few frames were collected to judge a key.
        /// </summary>
        private void SetEmptyResult()
        {
            MusicalKey = "";
            CamelotCode = "";
            CamelotNumber = 0;
            CamelotLetter = "";
            KeyConfidence = 0f;
        }

        /// <summary>
        /// Как Essentia: делит на MAXIMUM каждый элемент вектора (0–1).
        /// </summary>
        private static double[] NormalizeUnitMax(double[] input)
        {
            // With no positive value, the output stays all zeros rather than dividing by zero.
            double max = 0;
            for (int i = 0; i < input.Length; i++)
                if (input[i] > max) max = input[i];

            var output = new double[input.Length];
            if (max > 0)
                for (int i = 0; i < input.Length; i++)
                    output[i] = input[i] / max;

            return output;
        }

        private void LogChroma(string label, double[] chroma)
        {
            var sb = new System.Text.StringBuilder(label + ": ");
            for (int i = 0; i < 12; i++)
                sb.AppendFormat("{0}={1:F4} ", NoteNames[i], chroma[i]);
            Logger.Info(sb.ToString());
        }

        /// <summary>
        /// Standard Pearson coefficient in -1..1 over equal-length arrays; only the profile's shape
        /// matters, not its scale.
        /// </summary>
        private static double PearsonCorrelation(double[] x, double[] y)
        {
            int n = x.Length;
            double meanX = 0, meanY = 0;
            for (int i = 0; i < n; i++)
            {
                meanX += x[i];
                meanY += y[i];
            }
            meanX /= n;
            meanY /= n;

            double num = 0, denomX = 0, denomY = 0;
            for (int i = 0; i < n; i++)
            {
                double dx = x[i] - meanX;
                double dy = y[i] - meanY;
                num += dx * dy;
                denomX += dx * dx;
                denomY += dy * dy;
            }
            double denom = Math.Sqrt(denomX * denomY);
            // A constant vector, such as an all-zero gated chroma, has no variance and scores 0
            // instead of NaN.
            if (denom < 1e-12)
                return 0;
            return num / denom;
        }
    }
}
