using System;
using System.IO;

namespace AudioEngineNet
{
    /// <summary>
    /// Helper utility for video container file types. Provides detection of
    /// video files and derivation of extracted audio file paths.
    /// </summary>
    public static class VideoFileTypes
    {
        /// <summary>
        /// Recognized video extensions.
        /// </summary>
        public static readonly string[] Extensions =
            new string[] { ".mp4", ".mov", ".mpg", ".mpeg", ".vob", ".avi" };

        /// <summary>
        /// Determines whether the path has a video extension.
        /// </summary>
        public static bool IsVideo(string path)
        {
            // A null or empty path returns false instead of throwing.
            if (string.IsNullOrEmpty(path))
                return false;

            // The extension includes the leading dot. On .NET Framework this throws
            // ArgumentException for paths with invalid characters.
            string extension = Path.GetExtension(path);
            if (string.IsNullOrEmpty(extension))
                return false;

            // Lower-cased before lookup, so ".MP4" matches ".mp4".
            return Array.IndexOf(Extensions, extension.ToLowerInvariant()) >= 0;
        }

        /// <summary>
        /// Path of the wav extract for a video file (the video path with .wav appended).
        /// </summary>
        public static string GetAudioExtractPath(string path)
        {
            // Appends rather than replaces. For example, "clip.mp4" becomes "clip.mp4.wav". A null
            // path gives ".wav".
            return path + ".wav";
        }

        /// <summary>
        /// Determines whether the path is an audio extract for a video file,
        /// i.e. foo.mp4.wav with video extension foo.mp4.
        /// </summary>
        public static bool IsAudioExtract(string path)
        {
            if (string.IsNullOrEmpty(path))
                return false;

            if (!path.EndsWith(".wav", StringComparison.OrdinalIgnoreCase))
                return false;

            // Strips the four characters of ".wav". "foo.mp4.wav" becomes "foo.mp4", which is
            // true. "foo.wav" becomes "foo", which is false.
            return IsVideo(path.Substring(0, path.Length - 4));
        }

        /// <summary>
        /// True when an audio extract exists for the video and is not older
        /// than the source file.
        /// </summary>
        public static bool HasFreshAudioExtract(string path)
        {
            string extract = GetAudioExtractPath(path);

            if (!File.Exists(extract))
                return false;

            // Equal timestamps count as fresh. A missing source file reports the earliest file
            // time, so any existing extract passes.
            return File.GetLastWriteTimeUtc(extract) >= File.GetLastWriteTimeUtc(path);
        }

        /// <summary>
        /// Resolves the path to actually play: the audio extract when a fresh
        /// one exists, otherwise the path itself. No extraction happens here.
        /// </summary>
        public static string ResolvePlaybackPath(string path)
        {
            // Non-video paths, including extract paths themselves, are returned unchanged.
            if (!IsVideo(path))
                return path;

            if (HasFreshAudioExtract(path))
                return GetAudioExtractPath(path);

            return path;
        }
    }
}
