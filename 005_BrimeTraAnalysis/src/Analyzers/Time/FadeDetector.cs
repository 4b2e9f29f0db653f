using System;

namespace BrimeTra.Analysis.Analyzers.Time
{
    /// <summary>
    /// Fade and content boundary detector: finds first non-silent second (cue_in), last non-silent second
    /// (cue_out), fade-in duration and fade-out start/duration. Uses mean RMS of the middle part as
    /// full-signal level proxy; the noise floor is a fixed linear RMS threshold. Fade edges = first second
    /// reaching 80% of full level, searching forwards from CueInSec / backwards from CueOutSec. No FFT.
    /// </summary>
    public sealed class FadeDetector
    {
        /// <summary>Noise floor threshold (linear RMS). Time before first second ≥ this is pre-roll noise.</summary>
        private const double ContentThresholdLinear = 0.0316;

        /// <summary>Fraction of full-signal level considered "content active" for fade edge search.</summary>
        private const double FullLevelFraction = 0.8;

        /// <summary>Minimum consecutive seconds below noise floor to count as sustained decay end.</summary>
        private const int SustainedSilenceSec = 1;

        public float CueInSec { get; private set; }
        public float CueOutSec { get; private set; }
        public float FadeInDuration { get; private set; }
        public float FadeOutDuration { get; private set; }
        public float FadeOutStartSec { get; private set; }

        /// <summary>
        /// Detects cue_in (first second ≥ noise floor), cue_out (last second before sustained decay end),
        /// fade-in length, and fade-out start/duration.
        /// </summary>
        public void Detect(float[] rmsPerSecond, float totalDuration)
        {
            if (rmsPerSecond == null || rmsPerSecond.Length == 0)
            {
                CueInSec = 0f;
                CueOutSec = totalDuration;
                FadeInDuration = 0f;
                FadeOutDuration = 0f;
                FadeOutStartSec = totalDuration;
                return;
            }

            int seconds = rmsPerSecond.Length;

            // Step 1 — Signal profiling: exclude 20% at start and end to avoid ringing and post-roll
            int start20 = seconds / 5;
            // With fewer than 5 seconds the trimmed range can be empty (e.g. 4 s gives 0..4
            // unchanged), so the full array is used.
            int end80 = seconds - (seconds / 5);
            if (end80 <= start20)
            {
                start20 = 0;
                end80 = seconds;
            }
            double meanRms = 0;
            int count = 0;
            for (int i = start20; i < end80; i++)
            {
                meanRms += rmsPerSecond[i];
                count++;
            }
            meanRms = count > 0 ? meanRms / count : 0;
            double fullLevelThreshold = meanRms * FullLevelFraction;

            // Step 2 — cue_in: first second with RMS ≥ noise floor (ignores sub_in / pre-roll)
            CueInSec = 0f;
            for (int i = 0; i < seconds; i++)
            {
                // 0.0316 linear is about −30 dBFS RMS.
                if (rmsPerSecond[i] >= ContentThresholdLinear)
                {
                    CueInSec = i;
                    break;
                }
            }

            // Step 3 — cue_out: last second such that no value ≥ threshold for next SustainedSilenceSec
            CueOutSec = totalDuration;
            // With SustainedSilenceSec = 1 this stops at the last second at or above the floor;
            // the last array index always qualifies.
            for (int i = seconds - 1; i >= 0; i--)
            {
                if (rmsPerSecond[i] >= ContentThresholdLinear)
                {
                    bool sustainedSilenceAhead = true;
                    int consecutiveSilence = 0;
                    for (int j = i + 1; j < seconds && consecutiveSilence < SustainedSilenceSec; j++)
                    {
                        if (rmsPerSecond[j] >= ContentThresholdLinear)
                        {
                            sustainedSilenceAhead = false;
                            break;
                        }
                        consecutiveSilence++;
                    }
                    if (sustainedSilenceAhead || i == seconds - 1)
                    {
                        // CueOut is the end of that second, capped at totalDuration.
                        CueOutSec = Math.Min(i + 1, totalDuration);
                        break;
                    }
                }
            }

            // Step 4 — fade_in: go forwards from CueInSec to the first second at 80% level
            FadeInDuration = 0f;
            // If no second reaches 80% of the mean, fade-in stays 0.
            if (fullLevelThreshold > 0)
            {
                int cueInInt = (int)CueInSec;
                for (int i = cueInInt; i < seconds; i++)
                {
                    if (rmsPerSecond[i] >= fullLevelThreshold)
                    {
                        FadeInDuration = i - CueInSec;
                        break;
                    }
                }
            }

            // Step 5 — fade_out: go backwards from CueOutSec to the last second at 80% level
            FadeOutStartSec = CueOutSec;
            FadeOutDuration = 0f;
            if (fullLevelThreshold > 0)
            {
                int cueOutInt = (int)Math.Min(CueOutSec, seconds - 1);
                for (int i = cueOutInt; i >= 0; i--)
                {
                    if (rmsPerSecond[i] >= fullLevelThreshold)
                    {
                        // Fade-out starts after the last full-level second at or before cue out,
                        // e.g. full at 170, CueOut 178 gives start 171, length 7.
                        FadeOutStartSec = i + 1;
                        FadeOutDuration = CueOutSec - FadeOutStartSec;
                        if (FadeOutDuration < 0f)
                            FadeOutDuration = 0f;
                        break;
                    }
                }
            }

            // Clamp to bounds
            if (CueInSec < 0f) CueInSec = 0f;
            if (CueOutSec > totalDuration) CueOutSec = totalDuration;
            if (FadeOutStartSec > totalDuration) FadeOutStartSec = totalDuration;
            if (FadeInDuration < 0f) FadeInDuration = 0f;
            if (FadeOutDuration < 0f) FadeOutDuration = 0f;
        }
    }
}
