/*
 * Compares pitch-class (chroma) profiles. Cosine scores two 12-value vectors, and
 * AverageChromaRange collapses a flat per-second chroma array into one 12-value mean over a span
 * of seconds. The mixing scorers feed those means into Cosine.
 */
namespace BrimeTra.Analysis.Mixing
{
    public static class ChromaSimilarity
    {
        public static double Cosine(float[] a, float[] b)
        {
            // Only the first 12 values are compared, and a null or shorter array scores 0.
            if (a == null || b == null || a.Length < 12 || b.Length < 12)
                return 0.0;

            double dot = 0, normA = 0, normB = 0;
            for (int i = 0; i < 12; i++)
            {
                dot   += a[i] * b[i];
                normA += a[i] * a[i];
                normB += b[i] * b[i];
            }

            double denom = System.Math.Sqrt(normA) * System.Math.Sqrt(normB);
            // A zero vector on either side gives 0 instead of dividing by zero.
            return denom < 1e-12 ? 0.0 : dot / denom;
        }

        /// <summary>
        /// Averages all chroma vectors in the specified second index range (both inclusive).
        /// Negative or out-of-range indices are clamped safely.
        /// </summary>
        public static float[] AverageChromaRange(float[] chromaPerSecond, int startSec, int endSec)
        {
            if (chromaPerSecond == null || chromaPerSecond.Length < 12)
                return new float[12];

            // Integer division drops any trailing partial vector. For example, length 36 gives 3
            // seconds, and startSec -2 with endSec 10 clamp to 0..2 with count 3.
            int totalBins = chromaPerSecond.Length / 12;
            if (startSec < 0) startSec = 0;
            if (endSec >= totalBins) endSec = totalBins - 1;
            // A window wholly past the end returns a zero vector, which Cosine turns into 0.
            if (startSec > endSec) return new float[12];

            float[] result = new float[12];
            int count = endSec - startSec + 1;

            for (int sec = startSec; sec <= endSec; sec++)
            {
                int offset = sec * 12;
                for (int p = 0; p < 12; p++)
                    result[p] += chromaPerSecond[offset + p];
            }

            for (int p = 0; p < 12; p++)
                result[p] /= count;

            return result;
        }
    }
}
