using System;
using AudioEngineNet;
using BrimeTra.Analysis.Core;

namespace BrimeTra.Analysis.Analyzers.Time
{
    /// <summary>
    /// Effective duration analyzer.
    /// Finds first and last samples above configurable threshold (e.g. -40 dB)
    /// to compute effective duration and standard fade lengths.
    /// Implements ITimeDomainAnalyzer for use with TimeDomainAnalysisRunner.Analyze.
    /// </summary>
    public class EffectiveDurationAnalyzer : TimeDomainAnalyzerBase
    {
        public override string Name => "Effective Duration Analyzer";

        // dB threshold below which audio is considered silence.
        public float SilenceThresholdDb { get; set; } = -40.0f;

        // In seconds
        public float EffectiveDuration { get; private set; } = 0.0f;

        // Suggested fade-in length in seconds
        public float FadeInDuration { get; private set; } = 0.0f;

        // Suggested fade-out length in seconds
        public float FadeOutDuration { get; private set; } = 0.0f;

        // Internal state for global time tracking and boundaries
        private double _globalTimeSec = 0.0;
        private double _startAboveThresholdSec = -1.0;
        private double _endAboveThresholdSec = -1.0;
        private double _lastAboveThresholdSec = -1.0;

        /// <summary>
        /// Not used by the shown logic.
        /// </summary>
        private const double MinHoldSec = 0.2;

        public override void OnSamples(short[] interleaved, WaveInfo info, long frameIndex)
        {
            base.OnSamples(interleaved, info, frameIndex);

            int channels = info.Channels;
            int sampleRate = (int)info.SamplingFrequency;
            if (channels <= 0 || sampleRate <= 0) return;

            int totalFrames = interleaved.Length / channels;
            double thresholdDb = SilenceThresholdDb;

            for (int f = 0; f < totalFrames; f++)
            {
                // First channel only
                short sample = interleaved[f * channels];
                double value = sample / 32768.0;
                // The 1e-9 offset keeps zero samples finite, near −180 dB, so they count as
                // silence.
                double levelDb = 20.0 * Math.Log10(Math.Abs(value) + 1e-9);

                bool above = levelDb > thresholdDb;

                if (above)
                {
                    if (_startAboveThresholdSec < 0)
                        _startAboveThresholdSec = _globalTimeSec;

                    _lastAboveThresholdSec = _globalTimeSec;
                }

                // Time accumulates per frame, so an earlier block's sample rate stays baked into
                // the elapsed time if the rate changes.
                _globalTimeSec += 1.0 / sampleRate;
            }
        }

        public override void FinalizeAnalysis()
        {
            if (_startAboveThresholdSec >= 0.0 && _lastAboveThresholdSec >= 0.0)
            {
                _endAboveThresholdSec = _lastAboveThresholdSec;
                // Duration spans first to last above-threshold sample; a single loud sample gives
                // 0.
                EffectiveDuration = (float)(_endAboveThresholdSec - _startAboveThresholdSec);

                // Standard fades — simple heuristic: 0.3s each
                FadeInDuration = 0.3f;
                FadeOutDuration = 0.3f;
            }
            else
            {
                EffectiveDuration = 0.0f;
                FadeInDuration = 0.0f;
                FadeOutDuration = 0.0f;
            }
        }
    }
}
