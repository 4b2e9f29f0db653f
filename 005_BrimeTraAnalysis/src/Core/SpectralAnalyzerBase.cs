/*
 * Defines the contract for analyzers that receive one FFT frame at a time and then a single
 * FinalizeAnalysis call. The base class makes both steps optional no-ops, so subclasses override
 * only what they use.
 */
using System.Numerics;

namespace BrimeTra.Analysis.Core
{
    public interface ISpectralAnalyzer
    {
        string Name { get; }

        void OnSpectrumFrame(
            Complex[] spectrum,
            int sampleRate,
            int windowSize,
            double timeSec,
            int channelIndex);

        void FinalizeAnalysis();
    }

    public abstract class SpectralAnalyzerBase : ISpectralAnalyzer
    {
        public abstract string Name { get; }

        public virtual void OnSpectrumFrame(
            Complex[] spectrum,
            int sampleRate,
            int windowSize,
            double timeSec,
            int channelIndex)
        {

        }

        public virtual void FinalizeAnalysis()
        {

        }
    }
}
