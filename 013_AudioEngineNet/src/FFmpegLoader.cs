/*
 * Prepares the FFmpeg native libraries on Windows. It picks the x64 or x86 subfolder of ffmpegPath
 * by process bitness, adds that folder to the DLL search path, preloads four libraries and points
 * FFmpeg.AutoGen at the same folder.
 */
using FFmpeg.AutoGen;
using System.Runtime.InteropServices;
using System;
using System.IO;

namespace AudioEngineNet
{
    public static class FFmpegLoader
    {
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool SetDllDirectory(string lpPathName);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr LoadLibrary(string lpFileName);

        public static void LoadFFmpeg(string ffmpegPath)
        {
            var dir = Environment.Is64BitProcess ? "x64" : "x86";
            var platformPath = Path.Combine(ffmpegPath, dir);

            //设置FFMPEG库所在的路径
            SetDllDirectory(platformPath);
            // The libraries are loaded in dependency order, avutil first and avformat last.
            LoadLibrary(Path.Combine(platformPath, "avutil-59.dll"));
            LoadLibrary(Path.Combine(platformPath, "swresample-5.dll"));

            LoadLibrary(Path.Combine(platformPath, "avcodec-61.dll"));
            LoadLibrary(Path.Combine(platformPath, "avformat-61.dll"));

            ffmpeg.RootPath = platformPath;
        }
    }
}
