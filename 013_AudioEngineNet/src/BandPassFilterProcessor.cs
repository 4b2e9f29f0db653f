using fftwlib;

namespace AudioEngineNet
{
	/**
	 * Band Pass Filter Processor - processes frequency domain data to apply filtering
	 */
	public class BandPassFilterProcessor : IFrequencyDomainProcessor
	{
		/** Low frequency limit for bandpass filter (stopband) - default 300Hz */
		public double LowFrequency { get; set; } = 300.0;

		/** High frequency limit for bandpass filter (stopband) - default 600Hz */
		public double HighFrequency { get; set; } = 600.0;

		/** Attenuation factor in stopband (0.0 to 1.0) */
		public double Attenuation { get; set; } = 0.0;

		private bool _initialized = false; // Track if we've been initialized

		/**
		 * Initialize processor with FFT parameters
		 */
		public void Initialize(double sampleRate, int windowSize)
		{
			// We just note that we're initialized, but don't pre-calculate everything
			_initialized = true;
		}

		/**
		 * Process frequency domain data - the main implementation
		 */
		public void ProcessFrequencyDomain(fftw_complexarray fftOutput, double sampleRate, int windowSize,
									   double frameStartTime, int channel)
		{
			if (!_initialized) {
				// Initialize with current parameters
				Initialize(sampleRate, windowSize);
			}

			// Calculate bins for bandpass filter on the fly
			int numBins = windowSize / 2 + 1;
			// Each bin spans sampleRate / windowSize Hz, for example 44100 / 1024 gives about
			// 43.07 Hz per bin.
			double binWidth = sampleRate / windowSize;

			// Truncation puts the band edges on whole bins, so 300 Hz at 43.07 Hz per bin starts
			// at bin 6 and 600 Hz ends at bin 13.
			int lowBinIndex = (int)(LowFrequency / binWidth);
			int highBinIndex = (int)(HighFrequency / binWidth);

			// Apply bandpass filter by attenuating values outside the specified range
			for (int i = 1; i < numBins; i++) {
				// Get complex values
				fftOutput.GetComplex(i, out double real, out double imag);

				double gain = 1.0;

				// Bins from lowBinIndex to highBinIndex inclusive keep unit gain, and all other
				// bins are scaled by Attenuation.
				if (i < lowBinIndex) {
					// Attenuate frequencies below LowFrequency
					gain = Attenuation;
				} else if (i > highBinIndex) {
					// Attenuate frequencies above HighFrequency
					gain = Attenuation;
				}

				// Apply gain to both real and imaginary parts with clamping to prevent distortion
				real = MathExtensions.Clamp(real * gain, -10.0, 10.0);
				// Every bin is limited to the range -10 to 10, including bins inside the pass
				// band.
				imag = MathExtensions.Clamp(imag * gain, -10.0, 10.0);

				// Set complex values back
				fftOutput.SetComplex(i, real, imag);
			}
		}
	}
}
