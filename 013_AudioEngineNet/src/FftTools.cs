/*
 * Builds window coefficient arrays for spectral processing. GenerateWindow evaluates one of the
 * static window functions, each taking a sample index i and a length n, at every index from 0 to
 * size-1.
 */
using System;
using System.Linq;

namespace AudioEngineNet
{
    public class FftTools
    {
        public static double[] GenerateWindow(Func<int, int, double> windowFunction, int size)
        {
            return Enumerable.Range(0, size)
                .Select(i => windowFunction(i, size))
                .ToArray();
        }

        /// <summary>
        /// Dividing by n-1 makes index 0 and index n-1 both evaluate to 0.
        /// </summary>
        public static Func<int, int, double> hannWindow = (i, n) => 0.5 * (1 - Math.Cos(2 * Math.PI * i / (n - 1)));
        /// <summary>
        /// The 0.001 offset keeps every coefficient above the 1e-7 cut-off used when a window is
        /// divided out, so no position gets zeroed there.
        /// </summary>
        public static Func<int, int, double> hann2Window = (i, n) => 0.001 + 0.5 * (1 - Math.Cos(2 * Math.PI * i / (n - 1)));
        public static Func<int, int, double> hammingWindow = (i, n) => 0.54 - 0.46 * Math.Cos(2 * Math.PI * i / (n - 1));
        public static Func<int, int, double> rectangularWindow = (i, n) => 1.0; // Rectangular window (no weighting)
        public static Func<int, int, double> sqrtHannWindow = (i, n) => Math.Sqrt(0.5 * (1 - Math.Cos(2 * Math.PI * i / (n - 1)))); // Square root of Hann window
        public static Func<int, int, double> squaredHannWindow = (i, n) => 0.25 * (1 - Math.Cos(2 * Math.PI * i / (n - 1))) * (1 - Math.Cos(2 * Math.PI * i / (n - 1))); // Squared Hann window
        /// <summary>
        /// The peak is about 1. For example, with n = 5, i = 2 gives 2*2/4 = 1.
        /// </summary>
        public static Func<int, int, double> triangularWindow = (i, n) => i < n / 2 ? 2.0 * i / (n - 1) : 2.0 * (n - i - 1) / (n - 1); // Triangular window
    }
}
