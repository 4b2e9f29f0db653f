using System;
using System.Collections.Generic;
using fftwlib;

namespace AudioEngineNet
{
    public class BassStyleBeatDetector : IFrequencyDomainProcessor
    {
        /// <summary>
        /// At 43 frames of history, about one second of past frames is covered when the frame rate
        /// is near 43 per second.
        /// </summary>
        private const int HISTORY = 43; // Number of energy values to keep in history
        private const double MIN_BEAT_INTERVAL = 0.35; // Minimum time between beats (seconds)

        private readonly Queue<double> _energyHistory = new Queue<double>();
        private double _lastBeatTime = -1000.0;
        private readonly List<double> _beatTimes = new List<double>();
        private double _sampleRate;
        private int _windowSize;
        private double _currentFrameStartTime = -1.0;
        private double _currentEnergySum;
        private int _channelsAccumulated;
        private int _maxChannel = -1;  // Highest channel index seen in earlier calls

        public void Initialize(double sampleRate, int windowSize)
        {
            _sampleRate = sampleRate;
            _windowSize = windowSize;
            _energyHistory.Clear();
            _lastBeatTime = -1000.0;
            _beatTimes.Clear();
            _currentEnergySum = 0.0;
            _channelsAccumulated = 0;
            _maxChannel = -1;
            _currentFrameStartTime = -1.0;
        }

        public void ProcessFrequencyDomain(fftw_complexarray fftOutput, double sampleRate, int windowSize,
                                           double frameStartTime, int channel)
        {
            // A change in frame start time marks a new frame, and any partly gathered frame is
            // finished before the sums are reset.
            if (Math.Abs(frameStartTime - _currentFrameStartTime) > double.Epsilon)
            {
                if (_currentFrameStartTime >= 0 && _channelsAccumulated > 0)
                {
                    ProcessFrame();
                }
                _currentFrameStartTime = frameStartTime;
                _channelsAccumulated = 0;
                _currentEnergySum = 0.0;
            }

            int numOutputSamples = windowSize / 2 + 1;
            double energy = 0.0;

            // Calculate energy (spectral power) excluding DC and very low frequencies
            // to focus on musically relevant beat content
            for (int i = 2; i < numOutputSamples; i++)
            {
                fftOutput.GetComplex(i, out double real, out double imaginary);
                energy += Math.Sqrt(real * real + imaginary * imaginary); // Magnitude
            }

            _currentEnergySum += energy;
            _channelsAccumulated++;

            // The highest channel index seen in earlier frames is treated as the last channel, so
            // the first frame is flushed only when the next frame begins.
            if (channel == _maxChannel) // Last channel
            {
                ProcessFrame();
                _channelsAccumulated = 0; // Reset for next frame
            }
            if (channel > _maxChannel) _maxChannel = channel;
        }

        private void ProcessFrame()
        {
            // The summed magnitude is averaged over the channels gathered, so the threshold does
            // not depend on the channel count.
            double avgEnergy = _channelsAccumulated > 0 ? _currentEnergySum / _channelsAccumulated : _currentEnergySum;
            ProcessDetection(avgEnergy, _currentFrameStartTime);
        }

        private void ProcessDetection(double energy, double frameTime)
        {
            // Calculate instant energy (square of the energy value)
            double instantEnergy = energy * energy;

            // Calculate local average energy
            double localAvgEnergy = 0.0;
            foreach (double pastEnergy in _energyHistory)
            {
                localAvgEnergy += pastEnergy * pastEnergy;
            }
            // The history average squares each stored value, which matches the squared instant
            // energy computed above.
            localAvgEnergy = _energyHistory.Count > 0 ? localAvgEnergy / _energyHistory.Count : 0.0;

            // Calculate variance for sensitivity control
            double variance = 0.0;
            foreach (double pastEnergy in _energyHistory)
            {
                variance += Math.Pow(pastEnergy * pastEnergy - localAvgEnergy, 2.0);
            }
            variance = _energyHistory.Count > 0 ? variance / _energyHistory.Count : 0.0;

            // Calculate beat detection threshold
            double C = (-0.0025714 * variance) + 1.5142857; // Linear approximation of C as function of variance
            // With zero variance, C is 1.5142857 × 1.15, about 1.741, so a beat needs about 1.74
            // times the average squared energy.
            C *= 1.15; // C slightly increased as it was too sensitive to false positive

            // Detect beat if instant energy exceeds threshold and energy level is significant
            // and enough time has passed since the last detected beat
            if (instantEnergy > C * localAvgEnergy &&
                energy > 0.5 && // Minimum energy level to avoid noise
                (frameTime - _lastBeatTime) > MIN_BEAT_INTERVAL)
            {
                _beatTimes.Add(frameTime);
                _lastBeatTime = frameTime;
            }

            // Add current energy to history (remove oldest if necessary)
            if (_energyHistory.Count >= HISTORY)
            {
                _energyHistory.Dequeue();
            }
            _energyHistory.Enqueue(energy);
        }

        public List<double> GetBeatTimes()
        {
            return new List<double>(_beatTimes);
        }
    }
}
