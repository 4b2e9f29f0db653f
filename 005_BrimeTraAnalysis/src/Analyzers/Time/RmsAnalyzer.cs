using System;
using System.Collections.Generic;
using AudioEngineNet;
using BrimeTra.Analysis.Core;

namespace BrimeTra.Analysis.Analyzers.Time
{
    /// <summary>
    /// RMS amplitude analyzer: overall RMS, peak level, and per-second RMS buffer for fade/cue detection.
    /// Implements ITimeDomainAnalyzer for use with TimeDomainAnalysisRunner.Analyze.
    /// </summary>
    public class RmsAnalyzer : TimeDomainAnalyzerBase
    {
        public override string Name => "RMS Analyzer";

        /// <summary>Sliding bucket size (seconds) for per-second RMS.</summary>
        private const double BucketLengthSec = 1.0;

        private double _sumSquares;
        private long _totalSamples;
        private double _bucketSumSquares;
        private long _bucketSamples;
        private double _bucketDurationSec;

        /// <summary>
        /// Peak is the absolute first-channel sample, 0…1.
        /// </summary>
        public float OverallRms { get; private set; }
        public float PeakLevel { get; private set; }
        /// <summary>RMS at each second (constant-size: one float per second). Flushed at stream end.</summary>
        public List<float> RmsPerSecond { get; } = new List<float>();

        public override void OnSamples(short[] interleaved, WaveInfo info, long frameIndex)
        {
            base.OnSamples(interleaved, info, frameIndex);

            int channels = info.Channels;
            int sampleRate = (int)info.SamplingFrequency;
            if (channels <= 0 || sampleRate <= 0) return;

            int totalFrames = interleaved.Length / channels;

            for (int f = 0; f < totalFrames; f++)
            {
                // Use first channel to save CPU
                short sample = interleaved[f * channels + 0];
                double value = sample / 32768.0;

                _sumSquares += value * value;
                _totalSamples++;

                _bucketSumSquares += value * value;
                _bucketSamples++;

                double absVal = Math.Abs(value);
                if (absVal > PeakLevel) PeakLevel = (float)absVal;

                // Advance sliding bucket; flush when ≥ 1 second (constant-size output, memory-protected)
                _bucketDurationSec += 1.0 / sampleRate;
                // Bucket is measured by accumulated time, so a floating-point drift can make a
                // bucket one sample longer than sampleRate.
                if (_bucketDurationSec >= BucketLengthSec)
                {
                    if (_bucketSamples > 0)
                    {
                        double rms = Math.Sqrt(_bucketSumSquares / _bucketSamples);
                        RmsPerSecond.Add((float)rms);
                    }
                    _bucketSumSquares = 0;
                    _bucketSamples = 0;
                    _bucketDurationSec = 0;
                }
            }
        }

        public override void FinalizeAnalysis()
        {
            if (_totalSamples > 0)
            {
                OverallRms = (float)Math.Sqrt(_sumSquares / _totalSamples);
            }

            // Flush partial bucket at stream end so short files produce at least one value.
            if (_bucketSamples > 0)
            {
                double rms = Math.Sqrt(_bucketSumSquares / _bucketSamples);
                RmsPerSecond.Add((float)rms);
            }
        }
    }
}
