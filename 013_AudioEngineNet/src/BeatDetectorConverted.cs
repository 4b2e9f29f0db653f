using System;
using System.Collections.Generic;
using fftwlib;

namespace AudioEngineNet
{
	/**
     * Beat Detector - detects onsets in songs with music beat (measuring -60 to 0 dBFS)
     * Converted from JavaScript version by adding multi-channel accumulation logic
     * to match JavaScript's behavior of processing multi-channel sums
     */
    public class BeatDetectorConverted : IFrequencyDomainProcessor
    {
        /// <summary>
        /// At most 10 fluxes are kept for the median threshold.
        /// </summary>
        private readonly List<float> _spectrumFluxes = new List<float>(); // Store recent spectrum fluxes
        private readonly List<float> _smootherValues = new List<float>();  // Store recent smoother values
        private double _lastBeatTime = -1000.0; // Initialize to a time in the past
        private readonly List<double> _beatTimes = new List<double>(); // Store all detected beat times
        private double _sampleRate;
        private int _windowSize;
        private float[] _previousFFT = Array.Empty<float>(); // Store previous FFT for comparison
        private float _median = 0.0f;           // Median for thresholding
        private float _smoothMedian = 0.0f;     // Smoothed median for threshold adjustment
        private float _thresholdSmoother = 0.0f; // Threshold adjustment value
        private float _specFlux = 0.0f;          // Current spectral flux
        private double _currentFrameStartTime = -1.0;
        private float[] _currentSpectrumSum = Array.Empty<float>(); // Store accumulated spectrum for current frame
        private int _channelsAccumulated = 0;  // Track how many channels we've accumulated
        private int _maxChannel = -1;  // Highest channel index seen in earlier calls
        private const double RefractoryPeriod = 0.35; // Minimum time between beats (350ms)

        public void Initialize(double sampleRate, int windowSize)
        {
            _sampleRate = sampleRate;
            _windowSize = windowSize;
            int numOutputSamples = windowSize / 2 + 1;
            _previousFFT = new float[numOutputSamples];
            for (int i = 0; i < numOutputSamples; i++)
            {
                _previousFFT[i] = 0;
            }
            _currentSpectrumSum = new float[numOutputSamples];
            _spectrumFluxes.Clear();
            _smootherValues.Clear();
            _median = 0.0f;
            _smoothMedian = 0.0f;
            _thresholdSmoother = 0.0f;
            _specFlux = 0.0f;
            _lastBeatTime = -1000.0;
            _beatTimes.Clear();
            _channelsAccumulated = 0;
            _maxChannel = -1;
            _currentFrameStartTime = -1.0;
        }

        public void ProcessFrequencyDomain(fftw_complexarray fftOutput, double sampleRate, int windowSize,
                                         double frameStartTime, int channel)
        {
            // Check if this is a new frame
            if (Math.Abs(frameStartTime - _currentFrameStartTime) > double.Epsilon)
            {
                // Process the previous frame if it had accumulated data
                if (_currentFrameStartTime >= 0 && _channelsAccumulated > 0)
                {
                    ProcessFrame();
                }
                // Start new frame
                _currentFrameStartTime = frameStartTime;
                _channelsAccumulated = 0;
                Array.Clear(_currentSpectrumSum, 0, _currentSpectrumSum.Length);
            }

            // Convert complex FFT output to magnitudes
            int numOutputSamples = windowSize / 2 + 1;
            float[] currentFFT = new float[numOutputSamples];
            for (int i = 0; i < numOutputSamples; i++)
            {
                fftOutput.GetComplex(i, out double real, out double imaginary);
                currentFFT[i] = (float)Math.Sqrt(real * real + imaginary * imaginary);
            }

            // Accumulate spectrum data for multi-channel
            for (int i = 0; i < numOutputSamples; i++)
            {
                _currentSpectrumSum[i] += currentFFT[i];
            }
            _channelsAccumulated++;

            // Process when all channels of the frame are done
            if (channel == _maxChannel) // Last channel
            {
                ProcessFrame();

                _channelsAccumulated = 0; // Reset for next frame
            }
            if (channel > _maxChannel) _maxChannel = channel;
        }

        private void ProcessFrame()
        {
            int numOutputSamples = _currentSpectrumSum.Length;
            float[] normalizedCurrentFFT = new float[numOutputSamples];

            // Normalize the accumulated spectrum by number of channels (default to stereo)
            int expectedChannels = _channelsAccumulated > 0 ? _channelsAccumulated : 2;
            for (int i = 0; i < numOutputSamples; i++)
            {
                normalizedCurrentFFT[i] = _currentSpectrumSum[i] / expectedChannels;
            }

            // Calculate spectral flux - difference between current spectrum and previous spectrum
            _specFlux = 0.0f;
            // Only bins that got louder add to the flux, which is half-wave rectified.
            for (int i = 0; i < numOutputSamples; i++)
            {
                float diff = normalizedCurrentFFT[i] - _previousFFT[i];
                if (diff > 0)
                {
                    _specFlux += diff;
                }
            }

            // Store spectrum flux for median calculation
            _spectrumFluxes.Add(_specFlux);

            // Limit the stored fluxes (DAFX suggests keeping 5-10 values)
            if (_spectrumFluxes.Count > 10)
                _spectrumFluxes.RemoveAt(0);

            // Calculate median of stored fluxes for threshold (using DAFX distributed energy approach)
            if (_spectrumFluxes.Count > 0)
            {
                List<float> sortedFluxes = new List<float>(_spectrumFluxes);
                sortedFluxes.Sort();
                // With an even count, the upper of the two middle values is taken, for example
                // index 5 of 10.
                _median = sortedFluxes[sortedFluxes.Count / 2];
            }

            // Store current flux for smoothing
            _smootherValues.Add(_specFlux);

            // Keep only the last 5 values for smoothing
            if (_smootherValues.Count > 5)
                _smootherValues.RemoveAt(0);

            // Calculate smooth median over the last values (using DAFX recommendations)
            if (_smootherValues.Count > 0)
            {
                List<float> sortedSmoother = new List<float>(_smootherValues);
                sortedSmoother.Sort();
                _smoothMedian = sortedSmoother[sortedSmoother.Count / 2];
            }

            // Adjust thresholdSmoother based on smoothMedian (as per DAFX Table 3.1)
            if (_smoothMedian > 6) _thresholdSmoother = 2.4f;
            else if (_smoothMedian > 4) _thresholdSmoother = 2.2f;
            else if (_smoothMedian > 2) _thresholdSmoother = 1.0f;
            else if (_smoothMedian > 1) _thresholdSmoother = 0.8f;
            else _thresholdSmoother = 0.6f; // Less than 1

            // Dynamic threshold: median + threshold smoother (as per DAFX distributed energy)
            float dynamicThreshold = _median + _thresholdSmoother;

            // Check for beat with the minimum separation (refractory period) check
            if (_specFlux > dynamicThreshold && (_currentFrameStartTime - _lastBeatTime) > RefractoryPeriod)
            {
                // Mark this as a beat - use the frame's start time
                _beatTimes.Add(_currentFrameStartTime);
                _lastBeatTime = _currentFrameStartTime;

                // Update spectralFluxSmoother after marking a beat to prevent double detection
                // This mimics the 'st' variable in DAFX that gets updated after beat detection
                _smootherValues.Add(_specFlux);
                if (_smootherValues.Count > 5)
                    _smootherValues.RemoveAt(0);
            }

            // Store current FFT for next iteration
            Array.Copy(normalizedCurrentFFT, _previousFFT, numOutputSamples);
        }

        public List<double> GetBeatTimes()
        {
            return new List<double>(_beatTimes);
        }
    }
}
