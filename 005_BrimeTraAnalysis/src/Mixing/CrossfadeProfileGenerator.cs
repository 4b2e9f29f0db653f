/*
 * Builds a crossfade plan from the end of song A into song B. It first gets the overall MixScore,
 * then places the fade-out start from A's detected fade or A's last five seconds and sets the
 * fade-in at B's cue-in. A better score picks a longer overlap, and the fade-out start is pulled
 * back so the overlap ends by A's cue-out. The curve follows the chroma score, and the plan is
 * then rated again by comparing chroma and loudness inside the chosen windows.
 */
using System;
using BrimeTra.Analysis.Results;

namespace BrimeTra.Analysis.Mixing
{
    public static class CrossfadeProfileGenerator
    {
        /// <summary>
        /// Generates a crossfade profile for transitioning from the outro of A to the intro of B.
        /// Uses MixScore for a high-level recommendation and rates the profile with actual chroma/energy.
        /// </summary>
        public static CrossfadeProfile Generate(
            AudioAnalysisResult songA, AudioAnalysisResult songB)
        {
            if (songA == null) throw new ArgumentNullException("songA");
            if (songB == null) throw new ArgumentNullException("songB");

            // The overall score sets the overlap length below, and ChromaScore sets the curve.
            MixScore mixScore = MixCompatibilityScorer.Score(songA, songB);

            var profile = new CrossfadeProfile
            {
                SongAPath = songA.FilePath,
                SongBPath = songB.FilePath
            };

            // 1. Default structural timing
            if (songA.FadeOutStartSec > 0)
                profile.FadeOutStartSec = songA.FadeOutStartSec;
            else
                profile.FadeOutStartSec = Math.Max(0f, songA.TotalDuration - 5f);

            // Fade-in at song B's cue-in
            profile.FadeInStartSec = songB.CueInSec;

            // 2. Overlap heuristic based on compatibility
            if (mixScore.OverallScore >= 80)
                profile.OverlapDurationSec = 6.0f;
            else if (mixScore.OverallScore >= 60)
                profile.OverlapDurationSec = 4.0f;
            else if (mixScore.OverallScore >= 40)
                profile.OverlapDurationSec = 2.5f;
            else
                profile.OverlapDurationSec = 1.5f;

            // Ensure overlap doesn't go past A's natural cue-out
            float aOutBound =
                songA.CueOutSec > 0 ? songA.CueOutSec : songA.TotalDuration;

            // Example: A lasts 200 s with no detected fade, so the fade-out starts at 195. With
            // cue-out 198 and a 4 s overlap only 3 s remain, so the start moves back to 194. A
            // start that already leaves enough room is kept.
            float aOutRemaining = aOutBound - profile.FadeOutStartSec;
            if (aOutRemaining < profile.OverlapDurationSec)
                profile.FadeOutStartSec =
                    Math.Max(0f, aOutBound - profile.OverlapDurationSec);

            // 3. Fade curve selection based on harmonic match
            if (mixScore.ChromaScore > 70)
                profile.FadeCurve = "equal_power";
            else if (mixScore.ChromaScore > 40)
                profile.FadeCurve = "scurve";
            else
                profile.FadeCurve = "linear";

            // 4. Refine overlap score using actual signal snapshots
            int overlapChromaScore = ScoreOverlapChroma(songA, songB, profile);
            int overlapEnergyScore = ScoreOverlapEnergy(songA, songB, profile);

            // Chroma weighs 60% and energy 40%. For example, 90 and 80 give 54 + 32 = 86, which
            // maps to Excellent. The cast truncates toward zero.
            profile.ProfileScore =
                (int)(overlapChromaScore * 0.6 + overlapEnergyScore * 0.4);

            if (profile.ProfileScore >= 80)
                profile.ProfileVerdict = "Excellent";
            else if (profile.ProfileScore >= 60)
                profile.ProfileVerdict = "Good";
            else if (profile.ProfileScore >= 40)
                profile.ProfileVerdict = "Fair";
            else
                profile.ProfileVerdict = "Poor";

            return profile;
        }

        /// <summary>
        /// Compares average chroma over the overlapping time window and returns
        /// a score from 0–100.
        /// </summary>
        private static int ScoreOverlapChroma(
            AudioAnalysisResult songA,
            AudioAnalysisResult songB,
            CrossfadeProfile profile)
        {
            // Missing chroma on either side yields a neutral 50.
            if (songA.ChromaPerSecond == null || songB.ChromaPerSecond == null)
                return 50;

            // Seconds are truncated to whole indices and the end index is inclusive. So a 2.5 s
            // overlap starting at 194.7 covers seconds 194..196, three bins, and
            // AverageChromaRange clamps ranges past the array.
            int idxAStart = (int)profile.FadeOutStartSec;
            int idxAEnd = idxAStart + (int)profile.OverlapDurationSec;
            float[] chromaA = ChromaSimilarity.AverageChromaRange(
                songA.ChromaPerSecond, idxAStart, idxAEnd);

            int idxBStart = (int)profile.FadeInStartSec;
            int idxBEnd = idxBStart + (int)profile.OverlapDurationSec;
            float[] chromaB = ChromaSimilarity.AverageChromaRange(
                songB.ChromaPerSecond, idxBStart, idxBEnd);

            double cosine = ChromaSimilarity.Cosine(chromaA, chromaB);
            // Negative cosines clamp to 0, so the result lies in 0..100.
            return Math.Max(0, (int)(cosine * 100));
        }

        /// <summary>
        /// Compares RMS values over the overlapping time window and returns a
        /// score (100 = same loudness, 10 = extreme loudness mismatch).
        /// </summary>
        private static int ScoreOverlapEnergy(
            AudioAnalysisResult songA,
            AudioAnalysisResult songB,
            CrossfadeProfile profile)
        {
            // Missing RMS arrays give the neutral 50.
            if (songA.RmsPerSecond == null || songB.RmsPerSecond == null)
                return 50;

            int idxAStart = (int)profile.FadeOutStartSec;
            // The end index is clamped to the last element. A start beyond the array leaves the
            // loop empty and falls through to 50 below.
            int idxAEnd = Math.Min(
                idxAStart + (int)profile.OverlapDurationSec,
                songA.RmsPerSecond.Length - 1);

            int idxBStart = (int)profile.FadeInStartSec;
            int idxBEnd = Math.Min(
                idxBStart + (int)profile.OverlapDurationSec,
                songB.RmsPerSecond.Length - 1);

            float sumA = 0f;
            int cntA = 0;

            for (int i = idxAStart; i <= idxAEnd && i < songA.RmsPerSecond.Length; i++)
            {
                sumA += songA.RmsPerSecond[i];
                cntA++;
            }

            float sumB = 0f;
            int cntB = 0;

            for (int i = idxBStart; i <= idxBEnd && i < songB.RmsPerSecond.Length; i++)
            {
                sumB += songB.RmsPerSecond[i];
                cntB++;
            }

            if (cntA == 0 || cntB == 0) return 50;

            float avgRmsA = sumA / cntA;
            float avgRmsB = sumB / cntB;

            // Near-silence on either side would make the log ratio unbounded, so it is scored
            // neutral.
            if (avgRmsA < 1e-9f || avgRmsB < 1e-9f) return 50;

            // The loudness gap is in decibels and symmetric in A and B: average RMS 0.2 against
            // 0.1 gives about 6.02 dB, which scores 30.
            double diffDb = Math.Abs(20.0 * Math.Log10(avgRmsA / avgRmsB));

            if (diffDb < 2.0) return 100;
            if (diffDb < 4.0) return 80;
            if (diffDb < 6.0) return 60;
            if (diffDb < 10.0) return 30;
            return 10;
        }
    }
}
