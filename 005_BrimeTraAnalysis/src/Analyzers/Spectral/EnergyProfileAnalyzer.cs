/*
 * Sums the spectral power of channel 0 in three fixed, disjoint bands over every frame.
 * FinalizeAnalysis then turns these sums into per-frame averages and into the low and high bands'
 * percentage shares of the three-band total. Power between the bands, or outside 20 Hz–14 kHz, is
 * ignored.
 */
using System;
using System.Numerics;
using BrimeTra.Analysis.Core;

namespace BrimeTra.Analysis.Analyzers.Spectral
{
    /// <summary>
    /// Three-band energy profile (low/mid/high) plus whole-track brightness
    /// and warmth indices.
    /// </summary>
    public class EnergyProfileAnalyzer : SpectralAnalyzerBase
    {
        /// <summary>
        /// These are running power sums (squared magnitudes) over all accepted frames, read only by
        /// FinalizeAnalysis.
        /// </summary>
        private double _sumLow, _sumMid, _sumHigh;
        private long _frameCount;

        public override string Name => "Energy Profile Analyzer";

        /// <summary>Average low-band (20-200Hz) energy per frame</summary>
        public float LowEnergy { get; private set; }

        /// <summary>Average mid-band (300-1600Hz) energy per frame</summary>
        public float MidEnergy { get; private set; }

        /// <summary>Average high-band (6-14kHz) energy per frame</summary>
        public float HighEnergy { get; private set; }

        /// <summary>
        /// 0..100 share of high-band energy in the total band energy.
        /// </summary>
        public int BrightnessIndex { get; private set; }

        /// <summary>
        /// 0..100 share of low-band energy in the total band energy.
        /// </summary>
        public int WarmthIndex { get; private set; }

        public override void OnSpectrumFrame(Complex[] spectrum, int sampleRate,
                                              int windowSize, double timeSec, int channelIndex)
        {
            if (channelIndex != 0 || spectrum == null || spectrum.Length == 0) return;

            // Example: 44100 Hz with a 2048-point window gives about 21.5 Hz per bin, so bin 0 (0
            // Hz) falls outside every band.
            double binHz = (double)sampleRate / windowSize;
            double low = 0, mid = 0, high = 0;

            for (int i = 0; i < spectrum.Length; i++)
            {
                double freq = i * binHz;
                double re = spectrum[i].Real;
                double im = spectrum[i].Imaginary;
                // Squared magnitude (power), not magnitude, is what gets accumulated.
                double m = re * re + im * im;

                if (freq >= 20 && freq <= 200) low += m;
                else if (freq >= 300 && freq <= 1600) mid += m;
                else if (freq >= 6000 && freq <= 14000) high += m;
            }

            _sumLow += low;
            _sumMid += mid;
            _sumHigh += high;
            _frameCount++;
        }

        public override void FinalizeAnalysis()
        {
            // With no frames, every output keeps its default of 0.
            if (_frameCount == 0) return;

            LowEnergy = (float)(_sumLow / _frameCount);
            MidEnergy = (float)(_sumMid / _frameCount);
            HighEnergy = (float)(_sumHigh / _frameCount);

            // The shares sum to at most 100, with mid energy as the remainder. Example: sums 60,
            // 30 and 10 give warmth 60 and brightness 10.
            double total = _sumLow + _sumMid + _sumHigh;
            if (total <= 0)
            {
                BrightnessIndex = 0;
                WarmthIndex = 0;
            }
            else
            {
                double lowRatio = _sumLow / total;
                double highRatio = _sumHigh / total;
                BrightnessIndex = (int)Math.Round(highRatio * 100);
                WarmthIndex = (int)Math.Round(lowRatio * 100);
            }
        }
    }
}
