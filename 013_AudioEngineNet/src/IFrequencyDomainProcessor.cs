using fftwlib;

namespace AudioEngineNet
{
    /// <summary>
    /// Obrada spektra jednog okvira (r2c izlaz, N/2+1 binova) izmedju FFT-a i inverznog FFT-a;
    /// Initialize se zove jednom s frekvencijom uzorkovanja i velicinom prozora.
    /// </summary>
    public interface IFrequencyDomainProcessor
    {
        void Initialize(double sampleRate, int windowSize);
        void ProcessFrequencyDomain(fftw_complexarray fftOutput, double sampleRate, int windowSize,
                                    double frameStartTime, int channel);
    }
}
