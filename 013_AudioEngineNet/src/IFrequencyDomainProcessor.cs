using fftwlib;

namespace AudioEngineNet
{
    /// <summary>
    /// Processes the spectrum of one frame (r2c output, N/2+1 bins) between the FFT and the inverse
    /// FFT; Initialize is called once with the sample rate and the window size.
    /// </summary>
    public interface IFrequencyDomainProcessor
    {
        void Initialize(double sampleRate, int windowSize);
        void ProcessFrequencyDomain(fftw_complexarray fftOutput, double sampleRate, int windowSize,
                                    double frameStartTime, int channel);
    }
}
