/*
 * Reads an audio file in fixed-size blocks of 16-bit interleaved samples and passes each block to
 * every time-domain analyzer. Once the file is exhausted, it calls FinalizeAnalysis on each of
 * them.
 */
using System;
using AudioEngineNet;

namespace BrimeTra.Analysis.Core
{
    public interface ITimeDomainAnalyzer
    {
        string Name { get; }

        void OnSamples(short[] interleaved, WaveInfo info, long frameIndex);

        void FinalizeAnalysis();
    }

    public abstract class TimeDomainAnalyzerBase : ITimeDomainAnalyzer
    {
        /// <summary>
        /// Holds the WaveInfo of the most recent block; it stays default until OnSamples runs, so
        /// overrides must call the base method to set it.
        /// </summary>
        protected WaveInfo _info;

        public abstract string Name { get; }

        public virtual void OnSamples(short[] interleaved, WaveInfo info, long frameIndex)
        {
            _info = info;
        }

        public virtual void FinalizeAnalysis()
        {

        }
    }

    public static class TimeDomainAnalysisRunner
    {
        public static void Analyze(IAudioFile file, WaveInfo info, int frameSizeSamples, params ITimeDomainAnalyzer[] analyzers)
        {
            if (file == null) throw new ArgumentNullException(nameof(file));
            if (analyzers == null || analyzers.Length == 0) return;
            if (frameSizeSamples <= 0) throw new ArgumentOutOfRangeException(nameof(frameSizeSamples));

            int channels = info.Channels;
            // With no channels, the method returns without feeding or finalizing any analyzer.
            if (channels <= 0) return;

            int bytesPerSample = 2;
            int framesToRead = frameSizeSamples;
            // For example, 1024 frames of stereo 16-bit audio need 4096 bytes per read.
            int totalBytesToRead = framesToRead * bytesPerSample * channels;
            byte[] buffer = new byte[totalBytesToRead];

            long frameIndex = 0;

            while (true)
            {
                int bytesRead = file.Read(buffer, (uint)buffer.Length);
                if (bytesRead <= 0) break;

                // A trailing partial frame left in the last read is dropped.
                int framesRead = bytesRead / (bytesPerSample * channels);
                if (framesRead <= 0) break;

                short[] interleaved = new short[framesRead * channels];
                Buffer.BlockCopy(buffer, 0, interleaved, 0, interleaved.Length * bytesPerSample);

                foreach (var analyzer in analyzers)
                {
                    analyzer.OnSamples(interleaved, info, frameIndex);
                }

                // Counts blocks, not sample frames, so the third block is passed index 2 whatever
                // its length.
                frameIndex++;
            }

            foreach (var analyzer in analyzers)
            {
                analyzer.FinalizeAnalysis();
            }
        }
    }
}
