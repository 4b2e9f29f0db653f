/*
 * Converts each native FFT output frame into a managed Complex array of the non-negative frequency
 * bins, then passes the same array to each registered spectral analyzer in list order. Window size
 * and sample rate come from the call when positive; otherwise they come from the constructor or
 * the Initialize values, and the frame is dropped with a warning if none is positive. A failure
 * while packing, or inside one analyzer, is logged and does not stop the remaining analyzers or
 * later frames.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using AudioEngineNet;
using Complex = System.Numerics.Complex;
using fftwlib;
using NLog;

namespace BrimeTra.Analysis.Core
{
    /// <summary>
    /// Bridges the native AudioEngineNet frequency-domain pipeline to one or more
    /// ISpectralAnalyzer implementations operating on System.Numerics.Complex[].
    /// </summary>
    public sealed class AnalysisFreqProcessor : IFrequencyDomainProcessor
    {
        /// <summary>
        /// Holds the caller's list reference rather than a copy, so analyzers added to that list
        /// later are also fed.
        /// </summary>
        private readonly IList<ISpectralAnalyzer> _analyzers;
        private readonly int _configuredWindowSize;
        private int _initializedSampleRate;
        private int _initializedWindowSize;
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        public AnalysisFreqProcessor(IList<ISpectralAnalyzer> analyzers, int windowSize)
        {
            _analyzers = analyzers ?? throw new ArgumentNullException(nameof(analyzers));
            _configuredWindowSize = windowSize;
        }

        public void Initialize(double sampleRate, int windowSize)
        {
            _initializedSampleRate = (int)sampleRate;
            _initializedWindowSize = windowSize;

            // A mismatch only logs a warning; the value passed to each ProcessFrequencyDomain call
            // still takes precedence.
            if (_configuredWindowSize != 0 && _configuredWindowSize != windowSize)
            {
                Logger.Warn("AnalysisFreqProcessor configured windowSize ({0}) differs from initialize windowSize ({1}).",
                    _configuredWindowSize, windowSize);
            }
        }

        public void ProcessFrequencyDomain(
            fftw_complexarray fftOutput,
            double sampleRate,
            int windowSize,
            double frameStartTime,
            int channel)
        {
            if (_analyzers.Count == 0 || fftOutput == null)
                return;

            // Fallback order is the call's value, then the constructor's, then the one from
            // Initialize.
            int actualWindowSize = windowSize > 0 ? windowSize
                : _configuredWindowSize > 0 ? _configuredWindowSize
                : _initializedWindowSize;

            if (actualWindowSize <= 0)
            {
                Logger.Warn("ProcessFrequencyDomain called with invalid windowSize={0}.", windowSize);
                return;
            }

            // The rate is truncated to an integer, e.g. 44100.0 becomes 44100.
            int actualSampleRate = (int)(sampleRate > 0 ? sampleRate : _initializedSampleRate);
            if (actualSampleRate <= 0)
            {
                Logger.Warn("ProcessFrequencyDomain called with invalid sampleRate={0}.", sampleRate);
                return;
            }

            Complex[] spectrum;
            try
            {
                spectrum = PackToComplex(fftOutput, actualWindowSize);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failed to pack FFT output to Complex[] (windowSize={0}).", actualWindowSize);
                return;
            }

            // Every analyzer receives the same array instance, so one that writes into it changes
            // what analyzers later in the list see.
            foreach (var analyzer in _analyzers)
            {
                try
                {
                    analyzer.OnSpectrumFrame(spectrum, actualSampleRate, actualWindowSize, frameStartTime, channel);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Spectral analyzer '{0}' failed during OnSpectrumFrame.", analyzer.Name);
                }
            }
        }



        private static Complex[] PackToComplex(fftw_complexarray fftOutput, int windowSize)
        {
            return PackToComplexUnsafe(fftOutput, windowSize);
        }

        /// <summary>
        /// Unsafe copy from FFTW native handle to managed Complex[].
        /// fftw_complexarray stores interleaved { real, imag } doubles at Handle.
        /// </summary>
        private static unsafe Complex[] PackToComplexUnsafe(fftw_complexarray fftOutput, int windowSize)
        {
            // A real-input FFT of N samples has N/2+1 bins from 0 Hz up to half the sample rate,
            // e.g. 4096 samples give 2049 bins.
            int nBins = windowSize / 2 + 1;
            // If the native array is shorter, the spectrum is shortened to match it instead of
            // reading past its end.
            int safeLength = Math.Min(nBins, fftOutput.Length);
            Complex[] result = new Complex[safeLength];
            double* src = (double*)fftOutput.Handle;
            for (int i = 0; i < safeLength; i++)
            {
                // Each complex value is stored as two consecutive doubles, real then imaginary.
                double re = src[i * 2];
                double im = src[i * 2 + 1];
                result[i] = new Complex(re, im);
            }

            return result;
        }
    }
}
