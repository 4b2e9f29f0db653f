/*
 * Describes PCM audio sources through a shared base: WaveFormatEx holds the stream format,
 * WaveInfo sums up length and layout, and AudioFileBase keeps the format, open flag and byte
 * counts that subclasses fill in their own Open. The base Open, Read and Seek throw, so a usable
 * source overrides them, while GetInfo, GetFormat and GetSilenceData work from whatever a subclass
 * has stored.
 */
using System;
using System.Runtime.InteropServices;

namespace AudioEngineNet
{
    public struct WaveInfo
    {
        public long ByteLength;
        public int Seconds;
        public int Milliseconds;
        public ushort Channels;
        public uint SamplingFrequency;
        
        public int TotalDuration => Seconds * 1000 + Milliseconds;
    }

    /// <summary>
    /// Sequential layout keeps the declared field order, which matters when an instance is
    /// marshalled to unmanaged memory as a wave format block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class WaveFormatEx
    {
        public ushort FormatTag { get; set; }
        public ushort Channels { get; set; }
        public uint SamplesPerSec { get; set; }
        public uint AvgBytesPerSec { get; set; }
        public ushort BlockAlign { get; set; }
        public ushort BitsPerSample { get; set; }
        public ushort Size { get; set; }
    }

    public class AudioFileBase : IAudioFile
    {
        protected WaveFormatEx _waveFormat;
        protected bool _isOpened;
        protected int _realBitrate;

        public AudioFileBase()
        {
            _isOpened = false;
            _waveFormat = null;
        }

        protected long _totalBytes;
        protected long _bytesLeft;

        /// <summary>
        /// Returns 1 with the duration derived from _totalBytes and AvgBytesPerSec, or 0 with a
        /// zeroed struct when nothing is open.
        /// </summary>
        public virtual int GetInfo(out WaveInfo waveInfo)
        {
            waveInfo = default;
            if (!_isOpened) return 0;

            waveInfo.ByteLength = _totalBytes;
            waveInfo.Seconds = (int)(_totalBytes / _waveFormat.AvgBytesPerSec);
            // For example, 264600 bytes at 176400 bytes/s give Seconds 1 and 1500 % 1000 = 500 ms.
            waveInfo.Milliseconds = (int)(1000.0 * _totalBytes / _waveFormat.AvgBytesPerSec) % 1000;
            waveInfo.Channels = _waveFormat.Channels;
            waveInfo.SamplingFrequency = _waveFormat.SamplesPerSec;
            
            return 1;
        }
        /// <summary>
        /// Unlike GetInfo, success here is 0 and failure -1, and the stored format object itself is
        /// handed out.
        /// </summary>
        public virtual int GetFormat(out WaveFormatEx format)
        {
            if (_isOpened)
            {
                format = _waveFormat;
                return 0;
            }
            format = null;
            return -1;
        }

        /// <summary>
        /// Silence is zero for 16-bit signed samples and the midpoint 128 for 8-bit unsigned ones;
        /// other bit depths or a closed source leave data untouched.
        /// </summary>
        public void GetSilenceData(byte[] data)
        {
            if (_isOpened && _waveFormat != null)
            {
                if (_waveFormat.BitsPerSample == 16)
                    Array.Clear(data, 0, data.Length);
                else if (_waveFormat.BitsPerSample == 8)
                    for (int i = 0; i < data.Length; i++)
                        data[i] = 128;
            }
        }

        public virtual int Open(string path) => throw new NotSupportedException();
        public virtual int Close() { _isOpened = false; return 0; }
        public virtual int Read(byte[] buffer, uint count) => throw new NotSupportedException();
        public virtual bool Seek(float whereTo) => throw new NotSupportedException();
        public virtual bool IsOpened => _isOpened;
    }
}
