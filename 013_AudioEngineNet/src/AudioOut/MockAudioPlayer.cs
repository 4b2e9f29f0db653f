/*
 * Stands in for an audio output device. Play drains an opened audio file by calling Read with a
 * buffer of the configured size until Read returns zero or less. It logs each read and the totals,
 * then returns true, or false for a missing or unopened file or any exception. The call is
 * synchronous, so the file is fully consumed before it returns. The other output members log,
 * store the report sink, or return fixed values such as zero levels, a null ramp, and false from
 * Stop and IsPlaying.
 */
using AudioEngineNet.Output;
using NLog;
using System;

namespace AudioEngineNet.AudioOut
{
    public class MockAudioPlayer : IAudioOut
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        private readonly int _bufferSize;
        private IAudioOutReport _audioOutReport;

        /// <summary>
        /// bufferSize sets how many bytes each Read requests, 8192 by default.
        /// </summary>
        public MockAudioPlayer(int bufferSize = 8192)
        {
            _bufferSize = bufferSize;
            Log.Info($"Created MockAudioPlayer with buffer size: {_bufferSize}");
        }

        public bool Play(IAudioFile audioFile)
        {
            Log.Info("Starting playback");
            if (audioFile == null || !audioFile.IsOpened)
            {
                Log.Error("Invalid audio file");
                return false;
            }

            try
            {
                // Read through the entire file without actually playing it
                byte[] buffer = new byte[_bufferSize];
                int readCount=0;
                long totalBytesRead = 0;
                bool endOfFile = false;

                while (!endOfFile)
                {
                    // A negative return ends the loop just like zero; the data read is only
                    // counted, never kept.
                    int bytesRead = audioFile.Read(buffer, (uint)_bufferSize);
                    readCount++;
                    
                    Log.Info($"Read operation #{readCount} returned {bytesRead} bytes");
                    
                    if (bytesRead > 0)
                    {
                        totalBytesRead += bytesRead;
                        // Just consume the data, don't play it
                    }
                    else
                    {
                        endOfFile = true;
                    }
                }

                Log.Info($"Playback completed. Total reads: {readCount}, Total bytes: {totalBytesRead}");
                return true;
            }
            catch (Exception ex)
            {
                // Any exception thrown by the file's Read ends playback with false instead of
                // propagating.
                Log.Error(ex, "Playback error");

                return false;
            }
        }

        public void SetVolume(int left, int right) 
        {
            Log.Info($"Volume set to L:{left}, R:{right}");
        }

        public void SetReporting(IAudioOutReport audioOutReport)
        {
            _audioOutReport = audioOutReport;
        }

        // Implement remaining IAudioOut methods with logging or no-op implementations
        public void SetTriggerEvent(IntPtr triggerEvent) { }
        public void SetChannel(int channel) { }
        /// <summary>
        /// Levels are reported as zero because no audio is actually played.
        /// </summary>
        public void GetEnergy(out int left, out int right) { left = right = 0; }
        public void GetPeak(out int peakLeft, out int peakRight) { peakLeft = peakRight = 0; }
        public bool Fade() { return true; }
        public int GetPlayTime() { return 0; }
        public IVolumeRamp GetRamp() { return null; }
        public void SetRamp(IVolumeRamp Ramp) { }
        public bool Stop() { return false; }
        public bool IsPlaying() { return false; }
    }
}
