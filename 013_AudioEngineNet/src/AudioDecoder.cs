using FFmpeg.AutoGen;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace AudioEngineNet
{
    public class AudioDecoder
    {
        [DllImport("kernel32", SetLastError = true)]
        static extern bool SetDllDirectory(string lpPathName);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern IntPtr LoadLibrary(
                                     string dllToLoad);

        /// <summary>
        /// Runs once per process before any FFmpeg call; failures to load the libraries are only
        /// logged, the catch covers only DllNotFoundException.
        /// </summary>
        static AudioDecoder()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                // Linux (Mono): kernel32 does not exist; the system's FFmpeg libraries are used.
                UseSystemLibraries();
                return;
            }
            string dllPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Adds the assembly folder to the native DLL search path so FFmpeg's own dependencies
            // resolve.
            SetDllDirectory(dllPath);
            try
            {
                // Pre load dependent dlls with their full path, otherwise windows security will prevent finding them
                if (LoadLibrary(Path.Combine(dllPath, "avutil-59.dll")) == IntPtr.Zero)
                    Console.WriteLine(string.Format("Failed to load avutil: {0}", Marshal.GetLastWin32Error()));

                if (LoadLibrary(Path.Combine(dllPath, "swresample-5.dll")) == IntPtr.Zero)
                    Console.WriteLine(string.Format("Failed to load swresample: {0}", Marshal.GetLastWin32Error()));

                if (LoadLibrary(Path.Combine(dllPath, "avcodec-61.dll")) == IntPtr.Zero)
                    Console.WriteLine(string.Format("Failed to load avcodec: {0}", Marshal.GetLastWin32Error()));

                if (LoadLibrary(Path.Combine(dllPath, "avformat-61.dll")) == IntPtr.Zero)
                    Console.WriteLine(string.Format("Failed to load avformat: {0}", Marshal.GetLastWin32Error()));

                // Register the assembly directory as the path to find FFmpeg libraries

                ffmpeg.RootPath = dllPath;

                // Show FFmpeg version
                string version = ffmpeg.av_version_info();
                Console.WriteLine("FFmpeg version: " + version);
            }
            catch (DllNotFoundException ex)
            {
                Console.WriteLine("Failed to load FFmpeg DLLs: " + ex.Message);
                throw; // Rethrow the exception after logging
            }

        }

        /// <summary>
        /// FFmpeg libraries from the system library path (Debian 12: FFmpeg 5.1, avcodec 59,
        /// avformat 59, avutil 57, swresample 4), which the 7.1 bindings call by the same prototypes.
        /// </summary>
        private static void UseSystemLibraries()
        {
            ffmpeg.RootPath = string.Empty;
            ffmpeg.LibraryVersionMap["avcodec"] = 59;
            ffmpeg.LibraryVersionMap["avformat"] = 59;
            ffmpeg.LibraryVersionMap["avutil"] = 57;
            ffmpeg.LibraryVersionMap["swresample"] = 4;
            DynamicallyLoadedBindings.ThrowErrorIfFunctionNotFound = true;
            Console.WriteLine("FFmpeg version: " + ffmpeg.av_version_info());
        }

        /// <summary>
        /// Decodes the whole file to 16-bit interleaved PCM at sampleRate, keeping the source's
        /// channel count (at most 2). The memory stream is sized from the estimated duration so the
        /// data is not copied while it grows.
        /// </summary>
        public static byte[] DecodeAudioTo16BitSamplesResampleSmartMem(string path, int sampleRate, out int numChannels)
        {
            var decoder = new FfmpegStreamingDecoder();
            decoder.SetFreq(sampleRate);
            if (decoder.Open(path) <= 0)
                throw new InvalidOperationException("Cannot decode " + path);
            try
            {
                decoder.GetFormat(out WaveFormatEx format);
                numChannels = format.Channels;
                long estimate = (long)(decoder.GetEstimatedDurationSeconds() * format.AvgBytesPerSec) + format.AvgBytesPerSec;
                using (var ms = new MemoryStream((int)Math.Min(Math.Max(estimate, 0), int.MaxValue / 2)))
                {
                    byte[] chunk = new byte[65536];
                    int read;
                    while ((read = decoder.Read(chunk, (uint)chunk.Length)) > 0)
                        ms.Write(chunk, 0, read);
                    return ms.Length == ms.Capacity ? ms.GetBuffer() : ms.ToArray();
                }
            }
            finally
            {
                decoder.Close();
            }
        }

        /// <summary>
        /// Touching ffmpeg forces the static constructor to run before decoding.
        /// </summary>
        public AudioDecoder()
        {
            // Just in-order to invoke the static constructor
            ffmpeg.av_version_info();
        }
        /// <summary>
        /// Maps a channel count to an FFmpeg layout mask; unsupported counts give 0.
        /// </summary>
        private static long GetDefaultChannelLayout(int channels)
        {
            switch (channels)
            {
                case 1:
                    return (long)ffmpeg.AV_CH_LAYOUT_MONO;   // 1 channel (mono)
                case 2:
                    return (long)ffmpeg.AV_CH_LAYOUT_STEREO; // 2 channels (stereo)
                case 3:
                    return (long)ffmpeg.AV_CH_LAYOUT_2_1;    // 3 channels (2 front, 1 rear surround)
                case 4:
                    return (long)ffmpeg.AV_CH_LAYOUT_QUAD;   // 4 channels (quad)
                case 5:
                    return (long)ffmpeg.AV_CH_LAYOUT_5POINT0_BACK; // 5 channels (5-channel surround sound)
                case 6:
                    return (long)ffmpeg.AV_CH_LAYOUT_5POINT1_BACK; // 6 channels (5.1 surround sound)
                case 7:
                    return (long)ffmpeg.AV_CH_LAYOUT_7POINT1_WIDE_BACK;
                case 8:
                    return (long)ffmpeg.AV_CH_LAYOUT_7POINT1; // 8 channels (7.1 surround sound)
                default:
                    return 0; // Return 0 or some invalid layout if the channel count doesn't match any known value
            }
        }
    }
}
