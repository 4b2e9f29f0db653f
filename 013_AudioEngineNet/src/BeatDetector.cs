/*
 * Turns per-channel FFT frames into a list of beat times in two stages. While frames stream in,
 * ProcessFrequencyDomain adds up bass and snare band magnitudes over the channels of a frame, and
 * ProcessPendingFrame appends that frame's rise over the previous frame to a flux list.
 * GetBeatTimes then works on the whole list at once: it smooths the flux, picks onsets above a
 * local mean plus two standard deviations, takes the tempo from a 5 BPM histogram of onset
 * intervals, and lays out an evenly spaced grid from the first onset. Initialize must run first,
 * because spectrum and bin sizes come from the values it stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using fftwlib;

namespace AudioEngineNet
{
    public class BeatDetector : IFrequencyDomainProcessor
    {
        /// <summary>
        /// Holds one entry per completed frame: its start time and its half-wave rectified energy
        /// rise. Only Initialize clears it, so GetBeatTimes always works on the whole history.
        /// </summary>
        private readonly List<(double timeSec, double noveltyValue)> _fluxList = new List<(double, double)>();
        private readonly List<double> _onsetTimes = new List<double>();
        /// <summary>
        /// Sets the minimum gap in seconds between picked onsets, so onset intervals are at least
        /// 0.25 s and histogram tempos are at most 240 BPM.
        /// </summary>
        private readonly double refractoryPeriod = 0.25;
        /// <summary>
        /// Sets the width in frames of the centred moving average; halving in integers gives 3
        /// frames on either side.
        /// </summary>
        private readonly int smoothingWindowSize = 7;
        /// <summary>
        /// Sets the frames in the window for the adaptive onset threshold, 12 on each side of a
        /// candidate peak.
        /// </summary>
        private readonly int localWindowSize = 25;
        private readonly double thresholdMultiplier = 2.0;

        /// <summary>
        /// Stored by Initialize and used for all bin sizes; the sampleRate and windowSize arguments
        /// of ProcessFrequencyDomain are not read.
        /// </summary>
        private double _sampleRate;
        private int _windowSize;
        /// <summary>
        /// Band energy of the last completed frame. It starts at 0, so the first frame's flux
        /// equals its whole energy.
        /// </summary>
        private double _prevFrameEnergy;
        private double _currentFrameEnergy;
        /// <summary>
        /// -1 marks that no frame is open; ProcessPendingFrame does nothing while it holds that
        /// value.
        /// </summary>
        private double _currentFrameStartTime = -1.0;

        public void Initialize(double sampleRate, int windowSize)
        {
            _sampleRate = sampleRate;
            _windowSize = windowSize;
            _prevFrameEnergy = 0.0;
            _fluxList.Clear();
            _onsetTimes.Clear();
            ResetFrameState();
        }

        /// <summary>
        /// Frames are told apart by start time, and a new start time closes whatever frame is still
        /// open. Channel energies are added, not averaged, so a stereo frame gives about twice the
        /// energy of a mono one.
        /// </summary>
        public void ProcessFrequencyDomain(fftw_complexarray fftOutput, double sampleRate, int windowSize,
                                           double frameStartTime, int channel)
        {
            if (Math.Abs(frameStartTime - _currentFrameStartTime) > double.Epsilon)
            {
                ProcessPendingFrame();
                _currentFrameStartTime = frameStartTime;
            }

            double[] magnitudeSpectrum = ComputeMagnitudeSpectrum(fftOutput);
            double energy = ComputeEnergyFromBands(magnitudeSpectrum);
            _currentFrameEnergy += energy;

            // Channel 1 is taken as the final channel and closes the frame at once, resetting the
            // start time to -1. For mono input the frame closes only when the next start time
            // arrives or when GetBeatTimes is called.
            if (channel == 1) // Last channel
            {
                ProcessPendingFrame();
            }
        }

        /// <summary>
        /// Returns one magnitude per bin from 0 to _windowSize / 2, the non-redundant half of a
        /// real-input FFT, for example 513 values for a 1024-sample window.
        /// </summary>
        private double[] ComputeMagnitudeSpectrum(fftw_complexarray fftOutput)
        {
            int numOutputSamples = _windowSize / 2 + 1;
            double[] magnitude = new double[numOutputSamples];

            for (int i = 0; i < numOutputSamples; i++)
            {
                fftOutput.GetComplex(i, out double real, out double imaginary);
                magnitude[i] = Math.Sqrt(real * real + imaginary * imaginary);
            }

            return magnitude;
        }

        /// <summary>
        /// Sums magnitudes over two inclusive bin ranges, kept inside the spectrum. At 44100 Hz
        /// with a 1024-sample window each bin is about 43.07 Hz wide, so after truncation bass
        /// covers bins 1 to 3 and snare covers bins 46 to 92.
        /// </summary>
        private double ComputeEnergyFromBands(double[] magnitudeSpectrum)
        {
            double binWidth = _sampleRate / _windowSize;

            // Define frequency bands for rap music
            // Bass(50-150Hz) + Snare(2kHz-4kHz)
            int bassMin = Math.Max(0, (int)(50.0 / binWidth));
            int bassMax = Math.Min(magnitudeSpectrum.Length - 1, (int)(150.0 / binWidth));
            int snareMin = Math.Max(0, (int)(2000.0 / binWidth));
            int snareMax = Math.Min(magnitudeSpectrum.Length - 1, (int)(4000.0 / binWidth));

            double bassEnergy = 0.0, snareEnergy = 0.0;

            for (int i = bassMin; i <= bassMax; i++)
                bassEnergy += magnitudeSpectrum[i];
            for (int i = snareMin; i <= snareMax; i++)
                snareEnergy += magnitudeSpectrum[i];

            return bassEnergy + snareEnergy;
        }

        private void ProcessPendingFrame()
        {
            if (_currentFrameStartTime < 0) return;

            // Only rises count: a frame quieter than the one before adds 0, so decays never look
            // like onsets.
            double energyDiff = Math.Max(0, _currentFrameEnergy - _prevFrameEnergy);
            _fluxList.Add((_currentFrameStartTime, energyDiff));
            _prevFrameEnergy = _currentFrameEnergy;

            ResetFrameState();
        }

        private void ResetFrameState()
        {
            _currentFrameEnergy = 0.0;
            _currentFrameStartTime = -1.0;
        }

        /// <summary>
        /// Flushes any open frame, then recomputes onsets, tempo and the beat grid from the full
        /// flux list on every call. The returned list is new each time, and a repeat call with no
        /// new frames gives the same result.
        /// </summary>
        public List<double> GetBeatTimes()
        {
            ProcessPendingFrame();

            // Apply noise reduction
            var smoothedFlux = SmoothFlux(_fluxList, smoothingWindowSize);

            // Step 1: Peak picking for beat detection
            DetectOnsets(smoothedFlux);

            // Step 2: Tempo estimation using histogram
            double estimatedTempo = EstimateTempoHistogram();

            // Step 3: Generate final beat sequence
            var finalBeats = GenerateBeatSequence(estimatedTempo);

            return finalBeats;
        }

        /// <summary>
        /// Example: onsets 0.5 s apart give 120 BPM, which falls in bin 120, and the result is the
        /// bin centre, 122.5 BPM. Fewer than two onsets give the 120 BPM default.
        /// </summary>
        private double EstimateTempoHistogram()
        {
            if (_onsetTimes.Count < 2) return 120.0;

            List<double> intervals = new List<double>();

            // 计算所有相邻beat的间隔
            for (int i = 1; i < _onsetTimes.Count; i++)
            {
                double interval = _onsetTimes[i] - _onsetTimes[i - 1];
                if (interval > 0)
                {
                    double bpm = 60.0 / interval;
                    intervals.Add(bpm);
                }
            }

            // 建立BPM直方图
            Dictionary<int, int> bpmHistogram = new Dictionary<int, int>();
            // Bins are 5 BPM wide and filled by truncation, so 120.0 BPM and 124.9 BPM both count
            // toward bin 120.
            foreach (double bpm in intervals)
            {
                // 将BPM量化到整数级别
                int quantizedBpm = (int)(bpm / 5) * 5; // 每5BPM一个区间
                if (!bpmHistogram.ContainsKey(quantizedBpm))
                {
                    bpmHistogram[quantizedBpm] = 0;
                }
                bpmHistogram[quantizedBpm]++;
            }

            // 找到出现次数最多的BPM区间
            int dominantBpm = -1;
            int maxCount = 0;
            // The comparison is strict, so among bins with equal counts the first one enumerated
            // wins.
            foreach (var kvp in bpmHistogram)
            {
                if (kvp.Value > maxCount)
                {
                    dominantBpm = kvp.Key;
                    maxCount = kvp.Value;
                }
            }

            // 转换回实际BPM值（在该区间中点）
            double estimatedTempo = dominantBpm + 2.5;

            // 如果估计的tempo太低，尝试使用倍频
            if (estimatedTempo < 60)
            {
                // The estimate is doubled once only: 42.5 BPM becomes 85 BPM.
                estimatedTempo *= 2;
            }

            return estimatedTempo;
        }

        /// <summary>
        /// Computes a centred moving average that shrinks at the ends instead of padding. With
        /// window 7, frame 0 averages frames 0 to 3, and frames in the middle average 7 values.
        /// Times are kept unchanged.
        /// </summary>
        private List<(double timeSec, double smoothedValue)> SmoothFlux(
            List<(double timeSec, double noveltyValue)> fluxList, int windowSize)
        {
            List<(double timeSec, double smoothedValue)> smoothed = new List<(double, double)>();

            int frameCount = fluxList.Count;
            for (int i = 0; i < frameCount; i++)
            {
                double sum = 0;
                int start = Math.Max(0, i - windowSize / 2);
                int end = Math.Min(frameCount - 1, i + windowSize / 2);

                int actualWindowSize = 0;
                for (int j = start; j <= end; j++)
                {
                    sum += fluxList[j].noveltyValue;
                    actualWindowSize++;
                }

                double smoothedValue = sum / actualWindowSize;
                smoothed.Add((fluxList[i].timeSec, smoothedValue));
            }

            return smoothed;
        }

        /// <summary>
        /// Rebuilds _onsetTimes from scratch. A candidate must be strictly above both neighbours,
        /// so the first and last frames and flat-topped peaks never qualify, and fewer than three
        /// frames give no onsets.
        /// </summary>
        private void DetectOnsets(List<(double timeSec, double noveltyValue)> fluxData)
        {
            _onsetTimes.Clear();
            int frameCount = fluxData.Count;
            if (frameCount < 3) return;

            // double.MinValue lets the first peak pass the refractory test.
            double lastOnsetTime = double.MinValue;
            int halfWindow = localWindowSize / 2;

            // Find local peaks in noveltyValue
            for (int i = 1; i < frameCount - 1; i++)
            {
                // Check if current frame is a local maximum
                if (fluxData[i].noveltyValue > fluxData[i - 1].noveltyValue &&
                    fluxData[i].noveltyValue > fluxData[i + 1].noveltyValue)
                {
                    // Calculate local average and standard deviation in window around peak
                    int start = Math.Max(0, i - halfWindow);
                    // The window includes the peak itself and is clipped at the ends of the list,
                    // so near the edges fewer than 25 values set the threshold.
                    int end = Math.Min(frameCount - 1, i + halfWindow);

                    // Calculate mean
                    double sum = 0;
                    double squareSum = 0;
                    int count = 0;
                    for (int j = start; j <= end; j++)
                    {
                        sum += fluxData[j].noveltyValue;
                        squareSum += fluxData[j].noveltyValue * fluxData[j].noveltyValue;
                        count++;
                    }
                    double mean = sum / count;

                    // Calculate standard deviation with the population formula:
                    // σ = sqrt((∑x² - (∑x)²/N) / N)
                    double variance = (squareSum / count) - (mean * mean);
                    // With nearly constant data, rounding can make E[x²] - mean² slightly
                    // negative, so a negative value is treated as zero deviation.
                    double stdDev = variance > 0 ? Math.Sqrt(variance) : 0;

                    // Calculate adaptive threshold:
                    // Threshold = mean + k * σ
                    // Where k = thresholdMultiplier
                    double adaptiveThreshold = mean + thresholdMultiplier * stdDev;

                    // Check if peak exceeds adaptive threshold and satisfies refractory period
                    if (fluxData[i].noveltyValue >= adaptiveThreshold &&
                        (fluxData[i].timeSec - lastOnsetTime) >= refractoryPeriod)
                    {
                        _onsetTimes.Add(fluxData[i].timeSec);
                        lastOnsetTime = fluxData[i].timeSec;
                    }
                }
            }
        }

        /// <summary>
        /// Takes the tempo from the median onset interval. For an even count the upper of the two
        /// middle intervals is used, so sorted intervals 0.4, 0.5, 0.5 and 0.6 give 0.5 s and 120
        /// BPM.
        /// </summary>
        private double EstimateTempo()
        {
            if (_onsetTimes.Count < 2) return 120.0; // Default tempo if insufficient data

            // Estimate tempo based on onset intervals
            List<double> intervals = new List<double>();
            for (int i = 1; i < _onsetTimes.Count; i++)
            {
                intervals.Add(_onsetTimes[i] - _onsetTimes[i - 1]);
            }

            // Calculate median interval
            intervals.Sort();
            double medianInterval = intervals[intervals.Count / 2];

            // Convert to BPM
            return 60.0 / medianInterval;
        }

        /// <summary>
        /// Uses only the first onset: beats are laid out at a fixed 60 / tempo spacing from there
        /// up to the last flux frame's time, inclusive. At 122.5 BPM the spacing is about 0.49 s.
        /// </summary>
        private List<double> GenerateBeatSequence(double tempo)
        {
            List<double> beatTimes = new List<double>();

            if (_onsetTimes.Count == 0) return beatTimes;

            // Initialize with first detected onset as beat
            double beatInterval = 60.0 / tempo; // in seconds
            double currentBeat = _onsetTimes[0];
            // _fluxList cannot be empty here, because an onset needs at least three frames.
            double endTime = _fluxList[_fluxList.Count - 1].timeSec;

            // Generate beat sequence across the entire track
            double t = currentBeat;
            while (t <= endTime)
            {
                beatTimes.Add(t);
                t += beatInterval;
            }

            return beatTimes;
        }
    }
}
