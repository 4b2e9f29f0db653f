/*
 * Rates how well the end of song A leads into the start of song B. Score runs five independent
 * sub-scores and sums them into an overall value and verdict: loudness of A's last 10 s against
 * B's first 10 s, chroma of A's last 15 s against B's first 15 s, spectral brightness and warmth,
 * tempo, and a Camelot key bonus. Each sub-score falls back to a fixed neutral value when its
 * input is missing or unreliable.
 */
using System;
using BrimeTra.Analysis.Results;

namespace BrimeTra.Analysis.Mixing
{
    public static class MixCompatibilityScorer
    {
        /// <summary>
        /// Window lengths in seconds, used as counts of per-second bins.
        /// </summary>
        private const int EnergyWindowSec = 10;
        private const int ChromaWindowSec = 15;

        /// <summary>
        /// Compares the outro of songA with the intro of songB and returns a mix compatibility score.
        /// </summary>
        public static MixScore Score(
            AudioAnalysisResult songA, AudioAnalysisResult songB)
        {
            if (songA == null) throw new ArgumentNullException("songA");
            if (songB == null) throw new ArgumentNullException("songB");

            // The four weights add to 0.90 and KeyBonus (0..10) is added unweighted, so the
            // overall tops out at 100. For example, energy 100, chroma 80, spectral 80, BPM 100
            // and bonus 9 give 30 + 20 + 16 + 15 + 9 = 90, which is Excellent.
            var result = new MixScore
            {
                SongA = songA.FilePath,
                SongB = songB.FilePath
            };

            // 1) Energy outro (A) vs intro (B)
            result.EnergyScore = ScoreEnergy(songA, songB);

            // 2) Chroma outro (A) vs intro (B)
            result.ChromaScore = ScoreChroma(songA, songB);

            // 3) Spectral (brightness + warmth)
            result.SpectralScore = ScoreSpectral(songA, songB);

            // 4) BPM
            result.BpmScore = ScoreBpm(songA, songB);

            // 5) Key bonus
            result.KeyBonus = CamelotWheel.CalculateBonus(
                songA.CamelotNumber, songA.CamelotLetter, songA.KeyConfidence,
                songB.CamelotNumber, songB.CamelotLetter, songB.KeyConfidence);

            // Weighted aggregation
            result.OverallScore = (int)(
                result.EnergyScore * 0.30 +
                result.ChromaScore * 0.25 +
                result.SpectralScore * 0.20 +
                result.BpmScore * 0.15 +
                result.KeyBonus);

            // Verdict
            if (result.OverallScore >= 80) result.Verdict = "Excellent";
            else if (result.OverallScore >= 60) result.Verdict = "Good";
            else if (result.OverallScore >= 40) result.Verdict = "Fair";
            else result.Verdict = "Poor";

            return result;
        }

        private static int ScoreEnergy(AudioAnalysisResult a, AudioAnalysisResult b)
        {
            float avgRmsA = AverageRmsTail(a.RmsPerSecond, EnergyWindowSec);
            float avgRmsB = AverageRmsHead(b.RmsPerSecond, EnergyWindowSec);

            // A silent or missing side (the helpers return 0) gives a neutral 50.
            if (avgRmsA < 1e-9f || avgRmsB < 1e-9f) return 50;

            // This is the ratio in dB. Its sign is dropped next, so a louder or a quieter B scores
            // alike.
            double diffDb = 20.0 * Math.Log10(avgRmsA / avgRmsB);
            double absDiff = Math.Abs(diffDb);

            if (absDiff < 2) return 100;
            if (absDiff < 4) return 80;
            if (absDiff < 6) return 60;
            if (absDiff < 10) return 30;
            return 10;
        }

        private static int ScoreChroma(AudioAnalysisResult a, AudioAnalysisResult b)
        {
            // If per-second chroma arrays are unavailable, fall back to global chroma if ok
            if (a.ChromaPerSecond == null || b.ChromaPerSecond == null)
            {
                // Without per-second chroma, the whole-track vectors are compared instead. If
                // those are missing too, the score is a neutral 50.
                if (a.ChromaGlobal != null && b.ChromaGlobal != null)
                {
                    double globalCosine = ChromaSimilarity.Cosine(a.ChromaGlobal, b.ChromaGlobal);
                    return Math.Max(0, (int)(globalCosine * 100));
                }
                return 50;
            }

            int totalBinsA = a.ChromaPerSecond.Length / 12;
            int totalBinsB = b.ChromaPerSecond.Length / 12;

            // A track shorter than the window uses all its seconds; for example, 8 bins give a
            // tail of 0..7.
            int tailStart = Math.Max(0, totalBinsA - ChromaWindowSec);
            int tailEnd = totalBinsA - 1;

            float[] chromaA_tail = ChromaSimilarity.AverageChromaRange(
                a.ChromaPerSecond, tailStart, tailEnd);

            // If B has no complete 12-value vector, the average comes back as zeros. The cosine is
            // then 0, so the score is 0, not 50.
            int headEnd = Math.Min(ChromaWindowSec - 1, totalBinsB - 1);
            float[] chromaB_head = ChromaSimilarity.AverageChromaRange(
                b.ChromaPerSecond, 0, headEnd);

            double cosine = ChromaSimilarity.Cosine(chromaA_tail, chromaB_head);
            return Math.Max(0, (int)(cosine * 100));
        }

        private static int ScoreSpectral(AudioAnalysisResult a, AudioAnalysisResult b)
        {
            int brightDiff = Math.Abs(a.BrightnessIndex - b.BrightnessIndex);
            int warmthDiff = Math.Abs(a.WarmthIndex - b.WarmthIndex);
            // Example: brightness 50 vs 65 and warmth 40 vs 48 give (15 + 8) / 2 = 11.5, which
            // scores 80. The lowest possible result is 40.
            double avgDiff = (brightDiff + warmthDiff) / 2.0;

            if (avgDiff < 10) return 100;
            if (avgDiff < 20) return 80;
            if (avgDiff < 40) return 60;
            return 40;
        }

        private static int ScoreBpm(AudioAnalysisResult a, AudioAnalysisResult b)
        {
            // Low tempo confidence on either track yields 70 rather than a tempo comparison.
            if (a.BpmConfidence < 0.3f || b.BpmConfidence < 0.3f)
                return 70;

            // This is the raw tempo gap in BPM; for example, 124 vs 128 is 4, which scores 80.
            double diff = Math.Abs(a.Bpm - b.Bpm);

            if (diff < 3) return 100;
            if (diff < 8) return 80;
            if (diff < 15) return 60;
            if (diff < 30) return 40;
            return 20;
        }

        // Safe averaging helpers (avoid null and index bounds issues)

        private static float AverageRmsTail(float[] rmsPerSecond, int windowSec)
        {
            if (rmsPerSecond == null || rmsPerSecond.Length == 0) return 0f;

            // Example: 25 values and a 10 s window average indices 15..24. With fewer values than
            // the window, all of them are averaged.
            int start = Math.Max(0, rmsPerSecond.Length - windowSec);
            float sum = 0f;
            int cnt = 0;

            for (int i = start; i < rmsPerSecond.Length; i++)
            {
                sum += rmsPerSecond[i];
                cnt++;
            }

            return cnt > 0 ? sum / cnt : 0f;
        }

        private static float AverageRmsHead(float[] rmsPerSecond, int windowSec)
        {
            if (rmsPerSecond == null || rmsPerSecond.Length == 0) return 0f;

            // The head average covers the first min(window, length) values.
            int end = Math.Min(windowSec, rmsPerSecond.Length);
            float sum = 0f;

            for (int i = 0; i < end; i++)
                sum += rmsPerSecond[i];

            return end > 0 ? sum / end : 0f;
        }
    }
}
