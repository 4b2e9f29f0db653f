namespace BrimeTra.Analysis.Mixing
{
    /// <summary>
    /// Scores key compatibility of two tracks on the Camelot wheel; returns 0, 4, 8, 9 or 10, and 0
    /// whenever either key is unreliable or malformed.
    /// </summary>
    public static class CamelotWheel
    {
        public static int CalculateBonus(
            int numberA, string letterA, float confidenceA,
            int numberB, string letterB, float confidenceB,
            float confidenceThreshold = 0.7f)
        {
            // If either confidence is below the threshold → neutral.
            if (confidenceA < confidenceThreshold || confidenceB < confidenceThreshold)
                return 0;

            // If numbers are out of valid range → neutral.
            if (numberA < 1 || numberA > 12 || numberB < 1 || numberB > 12)
                return 0;

            // Uncertain mode (empty) → neutral.
            if (string.IsNullOrEmpty(letterA) || string.IsNullOrEmpty(letterB))
                return 0;

            // Letters compare case-insensitively, so "a" and "A" count as the same mode.
            bool sameMode = string.Equals(letterA, letterB, System.StringComparison.OrdinalIgnoreCase);

            // Perfect match (same key).
            if (numberA == numberB && sameMode) return 10;
            // Relative major/minor (e.g. 8B ↔ 8A).
            if (numberA == numberB && !sameMode) return 8;

            if (sameMode)
            {
                // 11 and 10 cover wrap-around: 12 and 1 differ by 11 but are adjacent, 12 and 2
                // differ by 10 but are second neighbours.
                int diff = System.Math.Abs(numberA - numberB);
                // Adjacent number (dominant/subdominant).
                if (diff == 1 || diff == 11) return 9;
                // Second-order neighbour (energy boost or drop).
                if (diff == 2 || diff == 10) return 4;
            }

            // All other combinations are neutral in the scorer context.
            return 0;
        }
    }
}
