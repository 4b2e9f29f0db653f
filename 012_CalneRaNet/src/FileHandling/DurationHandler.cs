/*
 * Fills in a file's playback length in seconds by opening the file with a decoder from
 * AudioEngineNet. UpdateDuration decides whether to probe, and GetAudioFileDuration picks a path
 * by file type. Each path opens, reads and closes its own decoder. A probe failure is thrown as an
 * exception, which UpdateDuration turns into a logged warning, leaving Duration unchanged.
 */
using AudioEngineNet;
using System;
using NLog;

namespace CalneRaNet.FileHandling
{
    class DurationHandler
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// With emptyOnly true, only a missing or non-positive Duration is probed; passing false
        /// forces a fresh probe even when a value is already present.
        /// </summary>
        public void UpdateDuration(FileMetaData fileInfo, bool emptyOnly = true)
        {
            if ((fileInfo.Duration == null || fileInfo.Duration <= 0) || !emptyOnly)
            {
                try
                {
                    var result = GetAudioFileDuration(fileInfo.Path);
                    fileInfo.Duration = result.TotalSeconds;
                }
                catch (Exception ex)
                {
                    logger.Warn("Error getting duration for " + fileInfo.Path);
                }
            }
        }
        private TimeSpan GetAudioFileDuration(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentException("filePath is null or empty", "filePath");

            // Video files go through the streaming decoder, which returns an estimate in seconds
            // rather than a decoded total.
            if (VideoFileTypes.IsVideo(filePath))
            {
                return GetVideoFileDuration(filePath);
            }

            FfmpegDecodedFile ffmpegFile = new FfmpegDecodedFile();
            int opened = ffmpegFile.Open(filePath);
            // Open returns a positive value on success. On failure the decoder is closed here,
            // because the try/finally below only covers a successfully opened file.
            if (opened <= 0)
            {
                ffmpegFile.Close();
                throw new InvalidOperationException(
                    string.Format("FfmpegDecodedFile.Open failed for '{0}' with code {1}", filePath, opened));
            }

            WaveInfo info = default(WaveInfo);
            try
            {
                int result = ffmpegFile.GetInfo(out info);
                if (result <= 0)
                {
                    throw new InvalidOperationException(
                        string.Format("FfmpegDecodedFile.GetInfo failed for '{0}' with code {1}", filePath, result));
                }

                // TotalDuration is read as milliseconds, so 215500 becomes a TimeSpan whose
                // TotalSeconds, stored by UpdateDuration, is 215.5.
                return TimeSpan.FromMilliseconds(info.TotalDuration);
            }
            finally
            {
                ffmpegFile.Close();
            }
        }

        private TimeSpan GetVideoFileDuration(string filePath)
        {
            FfmpegStreamingDecoder decoder = new FfmpegStreamingDecoder();
            int opened = decoder.Open(filePath);
            if (opened <= 0)
            {
                decoder.Close();
                throw new InvalidOperationException(
                    string.Format("FfmpegStreamingDecoder.Open failed for '{0}' with code {1}", filePath, opened));
            }

            try
            {
                return TimeSpan.FromSeconds(decoder.GetEstimatedDurationSeconds());
            }
            finally
            {
                decoder.Close();
            }
        }
    }
}
