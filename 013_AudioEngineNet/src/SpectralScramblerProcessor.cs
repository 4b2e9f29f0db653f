/*
 * Shuffles spectrum bins in place. A random permutation of the N/2 + 1 bin indices is built in
 * Initialize, which runs directly or on the first ProcessFrequencyDomain call. In each block, bin
 * i receives the old bin permutation[i], DC and Nyquist included. The lower bins are then mirrored
 * as conjugates into the upper half. With RegeneratePermutationEveryBlock set, a new permutation
 * is drawn for every block; otherwise one permutation is reused.
 */
using System;

namespace AudioEngineNet
{
    public class SpectralScramblerProcessor : IFrequencyDomainProcessor
    {
        private bool _initialized;
        private int[] _permutation;

        // Ako je true, permutacija se generiše za svaki blok
        public bool RegeneratePermutationEveryBlock { get; set; } = false;

        public void Initialize(double sampleRate, int windowSize)
        {
            // Generiši permutaciju bin indices [0..(N/2)]
            _initialized = true;
            GeneratePermutation(windowSize);
        }

        public void ProcessFrequencyDomain(
            fftwlib.fftw_complexarray fftOutput,
            double sampleRate,
            int windowSize,
            double frameStartTime,
            int channel)
        {
            if (!_initialized)
            {
                Initialize(sampleRate, windowSize);
            }

            if (RegeneratePermutationEveryBlock)
            {
                GeneratePermutation(windowSize);
            }

            // The permutation's length comes from the window size it was generated with.
            // windowSize must therefore match that size unless the permutation is regenerated for
            // every block.
            int binCount = windowSize / 2 + 1;
            double[] reals = new double[binCount];
            double[] imags = new double[binCount];

            // Uzmi trenutne bin vrijednosti
            for (int i = 0; i < binCount; i++)
            {
                // Bins are copied out first because writing in place would let later reads pick up
                // values that have already been moved.
                double re, im;
                fftOutput.GetComplex(i, out re, out im);
                reals[i] = re;
                imags[i] = im;
            }

            // Skrambluj po permutaciji
            for (int i = 0; i < binCount; i++)
            {
                int srcIdx = _permutation[i];
                double re = reals[srcIdx];
                double im = imags[srcIdx];
                fftOutput.SetComplex(i, re, im);
            }

            // Hermitian simetrija za bin N-i
            for (int i = 1; i < binCount - 1; i++)
            {
                double re, im;
                fftOutput.GetComplex(i, out re, out im);
                // Writes up to index windowSize - 1, so fftOutput must hold all N bins. For N = 8,
                // bins 1, 2 and 3 go to 7, 6 and 5.
                int mirrorIdx = windowSize - i;
                fftOutput.SetComplex(mirrorIdx, re, -im);
            }
        }

        private void GeneratePermutation(int windowSize)
        {
            int binCount = windowSize / 2 + 1;
            _permutation = new int[binCount];
            for (int i = 0; i < binCount; i++)
                _permutation[i] = i;

            // Fisher-Yates shuffle
            for (int i = binCount - 1; i > 0; i--)
            {
                // Next(i + 1) returns a value from 0 to i, so every ordering of the bins is
                // equally likely.
                int j = _rng.Next(i + 1);
                int temp = _permutation[i];
                _permutation[i] = _permutation[j];
                _permutation[j] = temp;
            }
        }

        // Koristi jednu instancu Random zbog osiguravanja različitih seedeva u brzim loopovima
        private Random _rng = new Random();
    }
}
