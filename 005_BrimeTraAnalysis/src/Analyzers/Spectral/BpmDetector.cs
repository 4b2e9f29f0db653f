/*
 * Estimates a track's tempo and beat grid from the onset envelope that the injected
 * OnsetEnvelopeAnalyzer holds, and does all its work in FinalizeAnalysis because it needs the
 * whole envelope. It builds an autocorrelation over lags spanning 30–300 BPM and takes its
 * local-maximum peaks. It folds each peak into 60–200 BPM along with its doublings, refines each
 * candidate with comb sweeps, and ranks them by comb regularity, ACF strength and ACF at two and
 * three beats. The winner passes through octave correction and a last refinement, then a phase
 * search and snapping to envelope maxima give the beat times. Every early exit calls SetEmpty, so
 * the outputs are either all filled or all zero and empty.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using BrimeTra.Analysis.Core;

namespace BrimeTra.Analysis.Analyzers.Spectral
{
    /// <summary>
    /// BPM and beat grid detector. Operates on a mono track, uses the onset envelope,
    /// ACF for coarse period estimation, comb-based tempo refinement, multi-signal
    /// octave correction, and a phase search to build a beat grid snapped to onset peaks.
    /// </summary>
    public sealed class BpmDetector : SpectralAnalyzerBase
    {
        /// <summary>
        /// This detector reads it only inside FinalizeAnalysis, so whatever GetEnvelope and
        /// GetFrameDurationSec return at that moment is what gets analyzed.
        /// </summary>
        private readonly OnsetEnvelopeAnalyzer _onset;

        // Tempo range for dance/electronic DJ music
        private const float MinBpm = 60f;
        /// <summary>
        /// Candidates are folded into MinBpm..MaxBpm, and a final tempo outside this range gives an
        /// empty result.
        /// </summary>
        private const float MaxBpm = 200f;
        /// <summary>
        /// Caps the length of Candidates, whose first entry is always the primary tempo.
        /// </summary>
        private const int MaxCandidates = 5;
        /// <summary>
        /// Each grid beat may move by up to ±20 ms to the strongest envelope frame, and never by
        /// less than one frame.
        /// </summary>
        private const double BeatSnapWindowSec = 0.02;
        /// <summary>
        /// Envelopes shorter than this give an empty result. The constant is also reused as the
        /// upper limit on phase offsets in ComputeOnBeatOffBeatRatio.
        /// </summary>
        private const int MinFramesForAnalysis = 64;

        // ACF tempo range
        private const float AcfMinBpm = 30f;
        /// <summary>
        /// The ACF range is wider than the output range so that half and double tempos and the 2×
        /// and 3× beat lags can still be looked up. With dt = 0.01 s this gives lagMin = ceil(0.2 /
        /// 0.01) = 20 and lagMax = floor(2 / 0.01) = 200.
        /// </summary>
        private const float AcfMaxBpm = 300f;
        /// <summary>
        /// Only the strongest 15 ACF peaks seed candidates, which keeps the number of comb
        /// refinements bounded.
        /// </summary>
        private const int TopAcfPeaks = 15;

        public override string Name => "BPM & Beat Grid Detector";

        /// <summary>Estimated primary BPM. 0 = no clear rhythm detected.</summary>
        public float PrimaryBpm { get; private set; }

        /// <summary>Candidate BPMs up to array length 5</summary>
        public float[] Candidates { get; private set; }

        /// <summary>Confidence of primary BPM, 0..1</summary>
        public float Confidence { get; private set; }

        /// <summary>
        /// Full beat grid in seconds (absolute), ascending, snapped to onset peaks.
        /// </summary>
        public float[] BeatTimesSeconds { get; private set; }

        public BpmDetector(OnsetEnvelopeAnalyzer onset)
        {
            _onset = onset ?? throw new ArgumentNullException(nameof(onset));
        }

        /// <summary>
        /// Intentionally empty, because frames reach this detector only through the onset
        /// analyzer's envelope.
        /// </summary>
        public override void OnSpectrumFrame(Complex[] spectrum, int sampleRate,
                                              int windowSize, double timeSec, int channelIndex)
        {
            // BPM detection happens entirely in FinalizeAnalysis (needs the whole envelope).
        }

        public override void FinalizeAnalysis()
        {
            var env = _onset.GetEnvelope();
            double dt = _onset.GetFrameDurationSec();

            // A frame duration of zero or less would make every lag and tempo conversion divide by
            // zero or flip sign.
            if (env == null || env.Length < MinFramesForAnalysis || dt <= 0)
            {
                SetEmpty();
                return;
            }

            int frameCount = env.Length;
            // This bounds both the phase search and the beat grid loop.
            double durationSec = frameCount * dt;

            // ---- 1. Compute normalized ACF over allowed lag range ----
            int lagMin = Math.Max(1, (int)Math.Ceiling(60.0 / AcfMaxBpm / dt)); // 60/AcfMaxBpm = max tempo
            // Long periods (slow tempos) map to large lags, so AcfMinBpm sets the upper lag bound.
            int lagMax = (int)Math.Floor(60.0 / AcfMinBpm / dt);                 // 60/AcfMinBpm = min tempo
            // This keeps every lag overlapping at least half the envelope. With 300 frames, lagMax
            // is at most 149.
            if (lagMax >= frameCount / 2) lagMax = frameCount / 2 - 1;
            // This happens when the envelope is too short for any lag in the tempo range.
            if (lagMax <= lagMin)
            {
                SetEmpty();
                return;
            }

            // This is the zero-lag autocorrelation. Dividing by it keeps every acf value within
            // [-1, 1], because each partial sum of products is bounded by the full energy.
            double energy = 0;
            for (int i = 0; i < frameCount; i++) energy += (double)env[i] * env[i];
            // A silent (all-zero) envelope stops here instead of dividing by zero.
            if (energy <= 0)
            {
                SetEmpty();
                return;
            }

            // The array is indexed directly by lag. Entries below lagMin stay zero, and
            // GetInterpolatedAcf never reads them because it rejects lags below lagMin.
            double[] acf = new double[lagMax + 1];
            for (int lag = lagMin; lag <= lagMax; lag++)
            {
                double s = 0;
                int n = frameCount - lag;
                for (int i = 0; i < n; i++) s += (double)env[i] * env[i + lag];
                acf[lag] = s / energy;
            }

            // ---- 2. Find top ACF peaks (local maxima) ----
            var peaks = new List<AcfPeak>();
            // The loop starts one lag in and stops one lag early so that both neighbours of each
            // lag were actually computed.
            for (int lag = lagMin + 1; lag < lagMax; lag++)
            {
                // The rise is strict on the left and non-strict on the right, so a flat top is
                // counted once, at its first lag. Peaks at 0.01 or below are ignored.
                if (acf[lag] > acf[lag - 1] && acf[lag] >= acf[lag + 1] && acf[lag] > 0.01)
                {
                    double alpha = acf[lag - 1];
                    double beta = acf[lag];
                    double gamma = acf[lag + 1];
                    // Parabolic fit through three points. Example: 0.4, 0.6, 0.5 gives denom 0.6
                    // and offset 0.1/0.6 ≈ 0.17, so the peak moves to lag + 0.17.
                    double denom = 2.0 * (2.0 * beta - alpha - gamma);
                    double refinedLag = lag;
                    // A near-zero denominator (flat triple) or an offset of half a lag or more
                    // keeps the integer lag.
                    if (Math.Abs(denom) > 1e-10)
                    {
                        double offset = (gamma - alpha) / denom;
                        if (Math.Abs(offset) < 0.5) refinedLag = lag + offset;
                    }
                    // Example: a lag of 50 with dt = 0.01 s is a 0.5 s period, which is 120 BPM.
                    double bpm = 60.0 / (refinedLag * dt);
                    // Strength is the ACF at the integer lag, not the height of the fitted
                    // parabola.
                    peaks.Add(new AcfPeak { Lag = refinedLag, Bpm = bpm, Strength = acf[lag] });
                }
            }

            if (peaks.Count == 0)
            {
                SetEmpty();
                return;
            }

            // Sort by ACF strength (descending)
            peaks.Sort((a, b) => b.Strength.CompareTo(a.Strength));

            // ---- 3. Generate tempo candidates from ACF peaks + harmonic expansion ----
            int peaksUsed = Math.Min(TopAcfPeaks, peaks.Count);
            var scored = new List<ScoredBpm>();

            for (int p = 0; p < peaksUsed; p++)
            {
                var peak = peaks[p];
                double baseBpm = peak.Bpm;

                // A peak at 45 BPM doubles to 90 and yields the candidates 90 and 180. A peak at
                // 250 halves to 125 and yields only 125, because 250 is above MaxBpm.
                var bpmUniverse = new List<double>();
                double actualTempo = baseBpm;
                while (actualTempo > MaxBpm) actualTempo /= 2.0;
                while (actualTempo < MinBpm) actualTempo *= 2.0;

                for (double u = actualTempo; u <= MaxBpm; u *= 2.0)
                {
                    if (u >= MinBpm) bpmUniverse.Add(u);
                }

                foreach (double bpmCandidate in bpmUniverse)
                {
                    // A candidate within 2 BPM of one already scored adds no new entry. It only
                    // raises that entry's AcfWeight to the larger strength.
                    bool duplicate = false;
                    foreach (var existing in scored)
                    {
                        if (Math.Abs(existing.Bpm - bpmCandidate) < 2.0)
                        {
                            if (peak.Strength > existing.AcfWeight) existing.AcfWeight = peak.Strength;
                            duplicate = true;
                            break;
                        }
                    }
                    if (duplicate) continue;

                    // The sweep can move the tempo by up to about ±3.3 BPM, so it is checked
                    // against the range again.
                    double refinedBpm = RefineBpmWithComb(env, dt, bpmCandidate, frameCount);
                    if (refinedBpm < MinBpm || refinedBpm > MaxBpm) continue;

                    var combResult = EvaluateCombInterpolated(env, dt, refinedBpm, frameCount);
                    // Fewer than 8 comb teeth inside the envelope means too few beats to judge
                    // regularity.
                    if (combResult.ToothCount < 8) continue;

                    // A mean of 0.001 or below gets a coefficient of variation of 10, which
                    // divides its score by 11.
                    double cv = combResult.Mean > 0.001
                        ? Math.Sqrt(combResult.Variance) / combResult.Mean
                        : 10.0;
                    // Example: mean 0.5 with standard deviation 0.25 gives cv 0.5 and a score of
                    // 0.5 / 1.5 ≈ 0.333.
                    double combScore = combResult.Mean / (1.0 + cv);

                    scored.Add(new ScoredBpm
                    {
                        Bpm = refinedBpm,
                        CombScore = combScore,
                        AcfWeight = peak.Strength,
                        FinalScore = 0
                    });
                }
            }

            if (scored.Count == 0)
            {
                SetEmpty();
                return;
            }

            // ---- 4. Second-pass comb using ACF weighting ----
            foreach (var s in scored)
            {
                // This is the beat period in envelope frames, possibly fractional.
                double periodSamples = 60.0 / s.Bpm / dt;
                // A lag outside lagMin..lagMax reads as 0, so slow tempos whose 2× or 3× lag
                // passes lagMax get no bonus from that lag.
                double acfAtBeat = GetInterpolatedAcf(acf, periodSamples, lagMin, lagMax);
                double acfAt2Beat = GetInterpolatedAcf(acf, periodSamples * 2, lagMin, lagMax);
                double acfAt3Beat = GetInterpolatedAcf(acf, periodSamples * 3, lagMin, lagMax);

                double harmonicBonus = 0.0;
                // Each bonus is proportional to the harmonic-to-beat ACF ratio and capped, at 0.30
                // and 0.15, so the total bonus is at most 0.45. Example: acfAtBeat 0.4 and
                // acfAt2Beat 0.2 add 0.15.
                if (acfAtBeat > 0.01)
                {
                    if (acfAt2Beat > 0) harmonicBonus += Math.Min(0.30, 0.30 * (acfAt2Beat / acfAtBeat));
                    if (acfAt3Beat > 0) harmonicBonus += Math.Min(0.15, 0.15 * (acfAt3Beat / acfAtBeat));
                }

                // Example: CombScore 0.3, AcfWeight 0.25 (square root 0.5) and harmonicBonus 0.15
                // give 0.3 × 1.15 × 1.15 ≈ 0.397.
                s.FinalScore = s.CombScore
                    * (1.0 + 0.30 * Math.Sqrt(Math.Max(0, s.AcfWeight)))
                    * (1.0 + harmonicBonus);
            }

            scored.Sort((a, b) => b.FinalScore.CompareTo(a.FinalScore));

            // Because scored is already sorted, whenever two entries lie within 2 BPM the
            // higher-scoring one is kept.
            var dedup = new List<ScoredBpm>();
            foreach (var s in scored)
            {
                bool dup = false;
                foreach (var existing in dedup)
                {
                    if (Math.Abs(existing.Bpm - s.Bpm) < 2.0)
                    {
                        dup = true;
                        break;
                    }
                }
                if (!dup) dedup.Add(s);
            }

            if (dedup.Count == 0)
            {
                SetEmpty();
                return;
            }
            // Octave correction and refinement may move this away from dedup[0].Bpm, while
            // confidence below still uses dedup's scores.
            double bestBpm = dedup[0].Bpm;

            // ---- 5. Multi-signal octave correction ----
            bestBpm = MultiSignalOctaveCheck(env, dt, bestBpm, frameCount, acf, lagMin, lagMax);

            // ---- 5b. Final fine comb refinement after octave correction ----
            bestBpm = RefineBpmWithComb(env, dt, bestBpm, frameCount);

            // Halving, doubling and the ±3.3 BPM sweep together can push the result out of 60–200.
            if (bestBpm < MinBpm || bestBpm > MaxBpm)
            {
                SetEmpty();
                return;
            }

            // Write back
            PrimaryBpm = (float)Math.Round(bestBpm, 1);
            // Entries after the first are raw dedup tempos. After an octave change, one of them
            // may lie close to the corrected primary.
            int outCount = Math.Min(MaxCandidates, dedup.Count);
            Candidates = new float[outCount];
            Candidates[0] = PrimaryBpm;
            for (int i = 1; i < outCount; i++)
                Candidates[i] = (float)Math.Round(dedup[i].Bpm, 1);

            // Compute confidence using score ratios
            double topScore = dedup[0].FinalScore;
            // Missing second or third scores count as 0, so a single candidate gets confidence 1.
            double second = dedup.Count > 1 ? dedup[1].FinalScore : 0.0;
            double third = dedup.Count > 2 ? dedup[2].FinalScore : 0.0;
            double scoreSum = topScore + second + third;
            // The score is the top score's share of the top three. Example: scores 3, 1 and 1 give
            // 0.6.
            Confidence = scoreSum > 0 ? (float)Math.Min(1.0, Math.Max(0.0, topScore / scoreSum)) : 0f;

            // ---- 6. Build beat grid: phase alignment ----
            double periodSec = 60.0 / bestBpm;
            // The result is an offset in [0, period), in seconds, from the start of the envelope.
            double bestPhase = FindBestPhaseSeconds(env, dt, periodSec, durationSec, frameCount);

            var beats = new List<float>();
            // Example: dt = 0.01 s gives round(2) = 2 frames on each side.
            int snapWindowFrames = Math.Max(1, (int)Math.Round(BeatSnapWindowSec / dt));
            // Each t advances from the unsnapped grid, so snapping never accumulates drift from
            // one beat to the next.
            for (double t = bestPhase; t < durationSec; t += periodSec)
            {
                int idx = (int)Math.Round(t / dt);
                // Near the end, rounding can give idx == frameCount, and that beat is skipped.
                if (idx < 0 || idx >= frameCount) continue;

                int searchLo = Math.Max(0, idx - snapWindowFrames);
                int searchHi = Math.Min(frameCount - 1, idx + snapWindowFrames);
                int peakIdx = idx;
                float peakVal = env[idx];
                // The comparison is strict, so on a tie the unsnapped frame idx is kept.
                for (int j = searchLo; j <= searchHi; j++)
                {
                    if (env[j] > peakVal)
                    {
                        peakVal = env[j];
                        peakIdx = j;
                    }
                }

                beats.Add((float)(peakIdx * dt));
            }

            BeatTimesSeconds = beats.ToArray();
        }

        // ---------------------------------------------------------------------
        // Multi-signal octave error correction
        // ---------------------------------------------------------------------

        /// <summary>
        /// Determines whether a candidate BPM is an octave error by combining three
        /// signals with weighted voting:
        /// 1. ODR (on-beat vs off-beat energy ratio) at double tempo
        /// 2. Comb score ratio of double tempo vs current tempo
        /// 3. ACF ratio of double tempo vs current tempo
        ///
        /// Escalating threshold for doubling:
        /// - &lt;70 BPM: 0.10
        /// - 70-80: 0.20
        /// - 80-95: 0.50
        /// - 95-105: 0.55
        /// - &gt;=105: 0.60
        /// plus 0.08 when the current tempo has a stronger ODR than the double.
        ///
        /// Halving (BPM &gt; 160): votes from low ODR, a strong half-tempo comb score
        /// and a stronger half-tempo ACF; halve if the vote sum reaches 1.0.
        /// </summary>
        private static double MultiSignalOctaveCheck(float[] env, double dt, double bpm,
            int frameCount, double[] acf, int lagMin, int lagMax)
        {
            // Octave-UP check: iterate doubling until the check rejects.
            double currentBpm = bpm;
            // Doubling stops at the first rejection or when the double exceeds MaxBpm. With an
            // input of at least 60 BPM, a second doubling would pass 200, so at most one doubling
            // is applied.
            for (int iteration = 0; iteration < 3; iteration++)
            {
                double doubleBpm = currentBpm * 2.0;
                if (doubleBpm > MaxBpm) break;

                // Negative ODR (off-beats stronger than on-beats) counts as 0.
                double doubleOdr = ComputeOnBeatOffBeatRatio(env, dt, doubleBpm, frameCount);
                double doubleOdrNorm = Math.Max(0, Math.Min(1, doubleOdr));

                // A comb ratio of 0.7 maps to 0 and 1.0 maps to 1. Example: a ratio of 0.85 gives
                // 0.5.
                double scoreSelf = ScoreBpmComb(env, dt, currentBpm, frameCount);
                double scoreDouble = ScoreBpmComb(env, dt, doubleBpm, frameCount);
                double scoreDoubleNorm = 0.0;
                if (scoreSelf > 0.0001)
                {
                    double ratio = scoreDouble / scoreSelf;
                    scoreDoubleNorm = Math.Max(0, Math.Min(1, (ratio - 0.7) / 0.3));
                }

                // An ACF ratio of 0.3 maps to 0 and 0.8 maps to 1. A double lag below lagMin reads
                // as 0.
                double doubleLag = 60.0 / doubleBpm / dt;
                double doubleAcf = GetInterpolatedAcf(acf, doubleLag, lagMin, lagMax);
                double doubleAcfNorm = 0.0;
                double selfLag = 60.0 / currentBpm / dt;
                double selfAcf = GetInterpolatedAcf(acf, selfLag, lagMin, lagMax);
                if (selfAcf > 0.001)
                {
                    double ratio = doubleAcf / selfAcf;
                    doubleAcfNorm = Math.Max(0, Math.Min(1, (ratio - 0.3) / 0.5));
                }

                // The weights sum to 1.8, so normalized stays in [0, 1]. Example: ODR 0.4, comb
                // 0.5 and ACF 1 give (0.4 + 0.25 + 0.3) / 1.8 ≈ 0.53.
                double score = doubleOdrNorm * 1.0 + scoreDoubleNorm * 0.5 + doubleAcfNorm * 0.3;
                double divisor = 1.8;
                double normalized = score / divisor;

                double odr = ComputeOnBeatOffBeatRatio(env, dt, currentBpm, frameCount);
                double bonus = 0.0;
                // When the current tempo already separates on-beats from off-beats better than the
                // double does, doubling needs 0.08 more.
                if (odr > doubleOdr && odr > 0.10) bonus = 0.08;

                // The threshold rises with tempo, so slow tempos are doubled on weak evidence and
                // faster ones need a clear majority of signals.
                double threshold;
                if (currentBpm < 70.0)
                    threshold = 0.10;
                else if (currentBpm < 80.0)
                    threshold = 0.20;
                else if (currentBpm < 95.0)
                    threshold = 0.50;
                else if (currentBpm < 105.0)
                    threshold = 0.55;
                else
                    threshold = 0.60;
                threshold += bonus;

                if (normalized > threshold)
                {
                    currentBpm = doubleBpm;
                }
                else
                {
                    break;
                }
            }

            // Octave-DOWN check (for BPM > 160)
            if (currentBpm > 160.0)
            {
                double halfBpm = currentBpm / 2.0;
                if (halfBpm >= MinBpm)
                {
                    // A low ODR at the current tempo means off-beats are nearly as strong as
                    // on-beats, which points to a tempo twice too fast.
                    double odr = ComputeOnBeatOffBeatRatio(env, dt, currentBpm, frameCount);
                    double scoreCurrent = ScoreBpmComb(env, dt, currentBpm, frameCount);
                    double scoreHalf = ScoreBpmComb(env, dt, halfBpm, frameCount);
                    double downVote = 0.0;

                    // The votes can total 1.8. An ODR below 0.12 reaches 1.0 alone, while an ODR
                    // of 0.15 together with a strong half-tempo comb also reaches it.
                    if (odr < 0.12) downVote += 1.0;
                    else if (odr < 0.20) downVote += 0.5;

                    if (scoreCurrent > 0.0001 && scoreHalf > scoreCurrent * 0.85)
                    {
                        downVote += 0.5;
                    }

                    double currentLag = 60.0 / currentBpm / dt;
                    double halfLag = 60.0 / halfBpm / dt;
                    double currentAcf = GetInterpolatedAcf(acf, currentLag, lagMin, lagMax);
                    double halfAcf = GetInterpolatedAcf(acf, halfLag, lagMin, lagMax);
                    if (halfAcf > currentAcf * 1.05) downVote += 0.3;

                    if (downVote >= 1.0)
                    {
                        currentBpm = halfBpm;
                    }
                }
            }

            return currentBpm;
        }

        // ---------------------------------------------------------------------
        // ACF interpolated lookup
        // ---------------------------------------------------------------------

        private static double GetInterpolatedAcf(double[] acf, double lag, int lagMin, int lagMax)
        {
            // Lags outside the computed range read as 0 rather than throwing, so callers can pass
            // any multiple of a period.
            if (lag < lagMin || lag > lagMax) return 0.0;
            int lo = (int)lag;
            double frac = lag - lo;
            if (lo < 0 || lo >= acf.Length) return 0.0;
            // Linear interpolation between neighbouring lags. Example: lag 50.25 gives
            // 0.75·acf[50] + 0.25·acf[51].
            if (lo + 1 < acf.Length && frac > 0)
            {
                return acf[lo] * (1.0 - frac) + acf[lo + 1] * frac;
            }
            return acf[lo];
        }

        // ---------------------------------------------------------------------
        // Phase discrimination at subdivision phases.
        // ---------------------------------------------------------------------

        private static double ComputePhaseDiscrimination(float[] env, double dt, double bpm, int frameCount)
        {
            double periodSamples = 60.0 / bpm / dt;
            if (periodSamples < 2.0 || periodSamples >= frameCount / 2) return 0.0;

            int nTest = Math.Min(32, (int)periodSamples);
            if (nTest < 8) nTest = 8;

            double maxE = double.NegativeInfinity;
            double minE = double.PositiveInfinity;

            for (int i = 0; i < nTest; i++)
            {
                double offset = (double)i / nTest * periodSamples;
                double e = 0;
                int count = 0;
                for (double t = offset; t < frameCount - 1; t += periodSamples)
                {
                    int lo = (int)t;
                    double f = t - lo;
                    if (lo >= 0 && lo < frameCount - 1)
                    {
                        e += env[lo] * (1.0 - f) + env[lo + 1] * f;
                        count++;
                    }
                }
                if (count > 0)
                {
                    double avg = e / count;
                    if (avg > maxE) maxE = avg;
                    if (avg < minE) minE = avg;
                }
            }

            if (maxE <= 0.0001) return 0.0;
            return (maxE - minE) / maxE;
        }

        // ---------------------------------------------------------------------
        // On-Beat vs Off-Beat Ratio (ODR) - best single indicator for octave errors.
        // ---------------------------------------------------------------------

        private static double ComputeOnBeatOffBeatRatio(float[] env, double dt, double bpm, int frameCount)
        {
            // Periods under two frames, or at least half the envelope (using integer division),
            // return 0.
            double periodSamples = 60.0 / bpm / dt;
            if (periodSamples < 2.0 || periodSamples >= frameCount / 2) return 0.0;

            // Between 8 and 64 evenly spaced phase offsets within one period are tried to locate
            // the on-beat phase.
            int nTest = Math.Min(MinFramesForAnalysis, (int)periodSamples);
            if (nTest < 8) nTest = 8;

            double bestOffset = 0;
            double bestVal = double.NegativeInfinity;

            // The chosen on-beat phase is the offset whose teeth have the highest mean
            // interpolated envelope.
            for (int i = 0; i < nTest; i++)
            {
                double offset = (double)i / nTest * periodSamples;
                double sum = 0;
                int count = 0;
                for (double t = offset; t < frameCount - 1; t += periodSamples)
                {
                    int lo = (int)t;
                    double f = t - lo;
                    if (lo >= 0 && lo < frameCount - 1)
                    {
                        sum += env[lo] * (1.0 - f) + env[lo + 1] * f;
                        count++;
                    }
                }
                if (count > 0)
                {
                    double avg = sum / count;
                    if (avg > bestVal)
                    {
                        bestVal = avg;
                        bestOffset = offset;
                    }
                }
            }

            // Off-beat samples sit half a period after each on-beat sample at the chosen phase.
            double halfPeriod = periodSamples / 2.0;
            double onBeatSum = 0;
            int onBeatCount = 0;
            double offBeatSum = 0;
            int offBeatCount = 0;

            for (double t = bestOffset; t < frameCount - 1; t += periodSamples)
            {
                int lo = (int)t;
                double f = t - lo;
                if (lo >= 0 && lo < frameCount - 1)
                {
                    onBeatSum += env[lo] * (1.0 - f) + env[lo + 1] * f;
                    onBeatCount++;
                }

                double offTime = t + halfPeriod;
                int offLo = (int)offTime;
                double offF = offTime - offLo;
                if (offLo >= 0 && offLo < frameCount - 1)
                {
                    offBeatSum += env[offLo] * (1.0 - offF) + env[offLo + 1] * offF;
                    offBeatCount++;
                }
            }

            if (onBeatCount == 0 || offBeatCount == 0) return 0.0;

            double onBeatAvg = onBeatSum / onBeatCount;
            double offBeatAvg = offBeatSum / offBeatCount;
            double total = onBeatAvg + offBeatAvg;
            if (total < 0.0001) return 0.0;

            // For a non-negative envelope the result lies in [-1, 1]. Example: on-beat mean 0.6
            // and off-beat mean 0.2 give 0.4 / 0.8 = 0.5.
            return (onBeatAvg - offBeatAvg) / total;
        }

        // ---------------------------------------------------------------------
        // Score a single BPM candidate via comb (uses linear interpolation).
        // ---------------------------------------------------------------------

        private static double ScoreBpmComb(float[] env, double dt, double bpm, int frameCount)
        {
            // The score matches the candidate scoring in FinalizeAnalysis but accepts 4 teeth
            // instead of 8. ToothCount below 4 only happens when no offset qualified.
            var result = EvaluateCombInterpolated(env, dt, bpm, frameCount);
            if (result.ToothCount < 4) return 0.0;
            double cv = result.Mean > 0.001
                ? Math.Sqrt(result.Variance) / result.Mean
                : 10.0;
            return result.Mean / (1.0 + cv);
        }

        /// <summary>
        /// ToothCount is the number of comb samples at the winning phase, and callers use it as the
        /// validity check.
        /// </summary>
        private struct CombResult
        {
            public double Mean;
            public double Variance;
            public int ToothCount;
        }

        /// <summary>
        /// Comb evaluation with linear interpolation for sub-sample accuracy.
        /// Searches multiple phase offsets within one period and keeps the one
        /// with the best mean / (1 + coefficient of variation) score.
        /// </summary>
        private static CombResult EvaluateCombInterpolated(float[] env, double dt, double bpm, int frameCount)
        {
            // Degenerate periods return ToothCount 0, which every caller treats as unusable.
            double periodSamples = 60.0 / bpm / dt;
            if (periodSamples < 2.0 || periodSamples >= frameCount / 2)
                return new CombResult { Mean = 0, Variance = double.MaxValue, ToothCount = 0 };

            // Between 8 and 48 phase offsets are tried, one per frame of the period up to 48.
            int nTestOffsets = Math.Min(48, (int)periodSamples);
            if (nTestOffsets < 8) nTestOffsets = 8;

            double best = double.NegativeInfinity;
            CombResult bestResult = default(CombResult);

            for (int oi = 0; oi < nTestOffsets; oi++)
            {
                double offset = (double)oi / nTestOffsets * periodSamples;
                double sum = 0;
                double sumSq = 0;
                int count = 0;

                // Each tooth is linearly interpolated between adjacent frames, so fractional
                // periods do not round toward a single frame.
                for (double t = offset; t < frameCount - 1; t += periodSamples)
                {
                    int lo = (int)t;
                    double f = t - lo;
                    if (lo >= 0 && lo < frameCount - 1)
                    {
                        double e = env[lo] * (1.0 - f) + env[lo + 1] * f;
                        sum += e;
                        sumSq += e * e;
                        count++;
                    }
                }

                if (count < 4) continue; // need at least matching a few beats

                double mean = sum / count;
                // This is the population variance from running sums. Rounding can make it slightly
                // negative, hence the clamp.
                double variance = (sumSq / count) - (mean * mean);
                if (variance < 0) variance = 0;

                // Coefficient of variation: lower is more rhythmic
                double cv = mean > 0.001 ? Math.Sqrt(variance) / mean : 10.0;
                double score = mean / (1.0 + cv);

                // The comparison is strict, so the earliest offset wins on ties. If no offset
                // reached 4 teeth, the default all-zero result is returned.
                if (score > best)
                {
                    best = score;
                    bestResult = new CombResult { Mean = mean, Variance = variance, ToothCount = count };
                }
            }

            return bestResult;
        }

        /// <summary>
        /// Tempo refinement using comb evaluation with linear interpolation.
        /// Phase 1: coarse sweep ±3 BPM at 0.1 BPM step.
        /// Phase 2: fine sweep ±0.3 BPM at 0.01 BPM step.
        /// </summary>
        private static double RefineBpmWithComb(float[] env, double dt, double coarseBpm, int frameCount)
        {
            // ScoreBpmFast never returns a negative value, so the first tempo inside 20–500 always
            // replaces this initial value.
            double bestBpm = coarseBpm;
            double bestScore = double.NegativeInfinity;

            // Coarse phase: ±3 BPM at 0.1 BPM step
            for (double bpm = coarseBpm - 3.0; bpm <= coarseBpm + 3.0; bpm += 0.1)
            {
                // Example: a coarse tempo of 120 scans about 117.0 to 123.0, and the fine pass
                // then scans ±0.3 around the coarse winner, so the result can move by up to about
                // 3.3 BPM.
                if (bpm < 20 || bpm > 500) continue;

                // Refinement ranks tempos by the raw mean at the best phase, without any
                // regularity penalty.
                double score = ScoreBpmFast(env, dt, bpm, frameCount);
                if (score > bestScore)
                {
                    bestScore = score;
                    bestBpm = bpm;
                }
            }

            // Fine phase: ±0.3 BPM at 0.01 BPM step
            double finalBest = bestBpm;
            double finalScore = double.NegativeInfinity;
            for (double bpm = bestBpm - 0.3; bpm <= bestBpm + 0.3; bpm += 0.01)
            {
                if (bpm < 20 || bpm > 500) continue;
                double score = ScoreBpmFast(env, dt, bpm, frameCount);
                if (score > finalScore)
                {
                    finalScore = score;
                    finalBest = bpm;
                }
            }

            return finalBest;
        }

        /// <summary>
        /// Fast comb score (linear interpolation) used for refinement sweeps.
        /// Only returns raw mean energy, no CV penalty, for maximum sweep speed.
        /// </summary>
        private static double ScoreBpmFast(float[] env, double dt, double bpm, int frameCount)
        {
            double periodSamples = 60.0 / bpm / dt;
            if (periodSamples < 2.0 || periodSamples >= frameCount / 2) return 0.0;

            // A fixed 16 offsets keeps each of the roughly 120 evaluations per refinement cheap.
            int nTest = 16;
            double best = 0;

            for (int offsetI = 0; offsetI < nTest; offsetI++)
            {
                double offset = (double)offsetI / nTest * periodSamples;
                double sum = 0;
                int count = 0;

                for (double t = offset; t < frameCount - 1; t += periodSamples)
                {
                    int lo = (int)t;
                    double f = t - lo;
                    if (lo >= 0 && lo < frameCount - 1)
                    {
                        sum += env[lo] * (1.0 - f) + env[lo + 1] * f;
                        count++;
                    }
                }

                if (count > 0)
                {
                    double avg = sum / count;
                    // The score is the highest mean tooth value over all tested offsets.
                    if (avg > best) best = avg;
                }
            }

            return best;
        }

        // ---------------------------------------------------------------------
        // Phase search
        // ---------------------------------------------------------------------

        private static double FindBestPhaseSeconds(float[] env, double dt, double period,
            double totalDuration, int frameCount)
        {
            // There are 128 offsets per period. Example: a 0.5 s period is searched in steps of
            // about 3.9 ms.
            int nTest = 128;
            double bestOffset = 0;
            double bestSum = double.NegativeInfinity;

            for (int i = 0; i < nTest; i++)
            {
                double offset = (double)i / nTest * period;
                double sum = 0;
                // Teeth are summed rather than averaged and read at the nearest frame, so an
                // offset that fits one more beat before the end gains from the extra tooth.
                for (double t = offset; t < totalDuration; t += period)
                {
                    int idx = (int)Math.Round(t / dt);
                    if (idx >= 0 && idx < frameCount) sum += env[idx];
                }
                // The comparison is strict, so on ties the earliest offset is kept.
                if (sum > bestSum)
                {
                    bestSum = sum;
                    bestOffset = offset;
                }
            }

            return bestOffset;
        }

        // ---------------------------------------------------------------------
        // Helpers
        // ---------------------------------------------------------------------

        private void SetEmpty()
        {
            // This is the documented "no clear rhythm" state: zero tempo and confidence, and empty
            // arrays rather than null.
            PrimaryBpm = 0f;
            Candidates = Array.Empty<float>();
            Confidence = 0f;
            BeatTimesSeconds = Array.Empty<float>();
        }

        private struct AcfPeak
        {
            public double Lag;
            public double Bpm;
            public double Strength;
        }

        /// <summary>
        /// ScoredBpm is a class, so updating AcfWeight on an existing entry and assigning
        /// FinalScore inside foreach change the stored list items.
        /// </summary>
        private class ScoredBpm
        {
            public double Bpm;
            public double CombScore;
            public double AcfWeight;
            public double FinalScore;
        }
    }
}
