/*
 * Edits a full FFT spectrum in place. Bin 0, and bin N/2 when N is even, are written back
 * unchanged. Bins 1 to N/2 - 1 are scaled by 0.5 + 0.5 * sin(2πk/N). Each bin k above N/2 is then
 * set to the conjugate of bin N - k, so the upper half matches the scaled lower half.
 */
using System;
using NLog;

namespace AudioEngineNet
{
    public class FormantShifter2 : IFrequencyDomainProcessor
    {
        private static readonly Logger Log = NLog.LogManager.GetCurrentClassLogger();

        // Formant shifting faktor (>1.0 = podiže formante, <1.0 = snižava)
        private double _sampleRate;
        private int _windowSize;
        private double _formantShiftFactor;

        public FormantShifter2(double formantShiftFactor)
        {
            _formantShiftFactor = formantShiftFactor;
        }

        public void Initialize(double sampleRate, int windowSize)
        {
            _sampleRate = sampleRate;
            _windowSize = windowSize;
        }

        public void ProcessFrequencyDomain(
            fftwlib.fftw_complexarray fftOutput,
            double sampleRate,
            int windowSize,
            double frameStartTime,
            int channel)
        {
            // Uses the windowSize passed to this call, not the value kept by Initialize.
            int N = windowSize;
            int halfN = N / 2;

            double real, imag;
            fftOutput.GetComplex(0, out real, out imag);
            fftOutput.SetComplex(0, real, imag);  // Nema promjene

            if (N % 2 == 0)
            {
                fftOutput.GetComplex(halfN, out real, out imag);
                fftOutput.SetComplex(halfN, real, imag);  // Nema promjene
            }

            // Primjeni Hann window skaliranje od 1 do halfN-1 bez shiftinga
            for (int k = 1; k < halfN; k++)
            {
                fftOutput.GetComplex(k, out real, out imag);

                // With N = 8, k = 1 gives 0.5 + 0.5 * sin(π/4) ≈ 0.854, and k = 2 gives 0.5 + 0.5
                // * 1 = 1.0.
                double hann = 0.5 + 0.5 * Math.Sin(2.0 * Math.PI * k / N);
                real *= hann;
                imag *= hann;

                fftOutput.SetComplex(k, real, imag);

            }




            // Hermitian simetrija kompleksno konjugirano od halfN+1 do N-1
            // Svaki element X[N-k] = Complex.Conjugate(X[k])
            for (int k = halfN + 1; k < N; k++)
            {
                // Writes indices up to N - 1, so fftOutput must hold all N complex bins. For N =
                // 8, bins 5, 6 and 7 take the conjugates of bins 3, 2 and 1.
                int mirrorIndex = N - k;
                fftOutput.GetComplex(mirrorIndex, out real, out imag);

                fftOutput.SetComplex(k, real, -imag);  // Konjugat
            }

            Log.Info("Trivialna transformacija primijenjena na FFT buffer.");
        }

        public void SetShift(double value)
        {

            _formantShiftFactor = value;
            Log.Info("Shift faktor postavljen na: " + value);


        }
    }

}
