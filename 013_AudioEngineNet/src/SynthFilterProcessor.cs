using System;

namespace AudioEngineNet
{
    /// <summary>
    /// Applies a low-pass gain with an optional Gaussian peak at the cutoff to each bin. Only
    /// magnitude changes; phase is kept.
    /// </summary>
    public class SynthFilterProcessor : IFrequencyDomainProcessor
    {
        private bool _initialized;
        private double _sampleRate;
        private int _windowSize;

        public double CutoffFrequency { get; set; } = 1000.0; // u Hz
        public double Resonance { get; set; } = 0.0;          // 0 = neutralno, pozitivna vrijednost=rezonantni vrh
        public double QFactor { get; set; } = 1.0;            // širina rezonanse
        public int FilterOrder { get; set; } = 2;             // stroma (1–4 tipično)

        public void Initialize(double sampleRate, int windowSize)
        {
            _sampleRate = sampleRate;
            _windowSize = windowSize;
            // These are stored, but processing uses the sampleRate and windowSize passed with each
            // frame.
            _initialized = true;
        }



        public void ProcessFrequencyDomain(
             fftwlib.fftw_complexarray fftOutput,
             double sampleRate,
             int windowSize,
             double frameStartTime,
             int channel)
        {
            if (!_initialized)
                Initialize(sampleRate, windowSize);

            int binCount = windowSize / 2 + 1;
            // For example, 44100 Hz with N 1024 gives about 43.07 Hz per bin.
            double binWidth = sampleRate / windowSize; // Hz/bin

            // Parametri filtra
            double fc = CutoffFrequency;
            double resonance = Resonance;
            // A non-positive Q falls back to 1, and an order below 1 falls back to 1. Properties
            // are read on every frame, so changes apply from the next one.
            double q = (QFactor <= 0) ? 1.0 : QFactor;
            int order = (FilterOrder < 1) ? 1 : FilterOrder;

            // For example, fc 1000 with Q 2 gives a peak width of 500 Hz.
            double gaussianWidth = fc / q; // širina rezonantnog Gaussa

            // Donja granica širine Gaussa (izbjegava dijeljenje vrlo malim brojem)
            if (gaussianWidth < 1.0) gaussianWidth = 1.0;

            // Obrađuju se svi binovi od 0 do N/2
            for (int i = 0; i < binCount; i++)
            {
                double re, im;
                fftOutput.GetComplex(i, out re, out im);

                // At freq = fc the low-pass term is 1/√2 ≈ 0.707 for any order. At 2·fc with order
                // 2 it is 1/√17 ≈ 0.243. Resonance 1 doubles the gain at fc, giving about 1.414.
                double freq = i * binWidth;

                // Guard protiv division by zero
                double freqForLowPass = freq / fc;
                // The floor keeps bin 0's ratio positive, and its gain stays about 1.
                if (!(freqForLowPass >= 1e-12))
                    freqForLowPass = 1e-12;

                // 1. Glavni low-pass stage (monotono opada ka višim frekvencijama)
                double lowpass = 1.0 / Math.Sqrt(1.0 + Math.Pow(freqForLowPass, 2.0 * order));

                // 2. Rezonantni Gaussian vrh oko CutoffFrequency
                double resBoost = 1.0 + resonance *
                    Math.Exp(-Math.Pow((freq - fc) / gaussianWidth, 2.0) * 0.5);

                // 3. Kompozitni filter response
                double filter = lowpass * resBoost;

                // 4. Primijeni filter na bin
                re *= filter;
                // re and im get the same real factor, so the bin's phase is unchanged.
                im *= filter;

                // 5. Postavi nazad
                fftOutput.SetComplex(i, re, im);

                // 6. Simetrija FFT-a
                if (i > 0 && i < binCount - 1)
                {
                    // Bins 1..N/2-1 are mirrored as conjugates at N - i. DC and Nyquist have no
                    // mirror.
                    int mirrorIdx = windowSize - i;
                    fftOutput.SetComplex(mirrorIdx, re, -im);
                }
            }
        }
    }
}
