using System;

namespace AudioEngineNet
{
    /// <summary>
    /// An endless tone source of interleaved 16-bit PCM, with the same value on every channel.
    /// </summary>
    public class SineWaveGenerator : AudioFileBase
    {
        private readonly int _channels;
        private readonly int _sampleRate;
        private readonly double _frequency;
        private readonly double _amplitude;
        private long _position;

        public SineWaveGenerator(int channels, int sampleRate, double frequency, double amplitude)
        {
            _channels = channels;
            _sampleRate = sampleRate;
            _frequency = frequency;
            // Amplitude is clamped to [0, 1] so that amplitude × 32767 always fits in a short.
            _amplitude = Clamp(amplitude, 0.0, 1.0);

            // For example, 2 channels at 44100 Hz give AvgBytesPerSec 176400 and BlockAlign 4.
            _waveFormat = new WaveFormatEx
            {
                FormatTag = 1,
                Channels = (ushort)_channels,
                SamplesPerSec = (uint)_sampleRate,
                AvgBytesPerSec = (uint)(sampleRate * _channels * 2), // 2 bytes per sample
                BlockAlign = (ushort)(_channels * 2),                // 2 bytes per sample
                BitsPerSample = 16,
                Size = 0
            };
        }

        private double Clamp(double value, double min, double max)
        {
            return value < min ? min : (value > max ? max : value);
        }


        // Open the generator and reset the position
        public override int Open(string path)
        {
            // The path is ignored. Opening restarts the phase at frame 0 and returns 0 for
            // success.
            _isOpened = true;
            _position = 0;
            return 0;
        }

        // Close the generator
        public override int Close()
        {
            _isOpened = false;
            return 0;
        }


        // Generate sine wave samples into the buffer
        public override int Read(byte[] buffer, uint count)
        {
            if (!_isOpened)
                return -1;

            // Each sample is 2 bytes in a 16-bit signed format
            int sampleCount = (int)count / (_channels * 2);
            // Radians per frame. For example, 440 Hz at 44100 Hz is about 0.0627.
            double omega = 2 * Math.PI * _frequency / _sampleRate; // Angular frequency

            // Counts whole frames only. Bytes left over that do not form a full frame are left
            // untouched.
            for (int i = 0; i < sampleCount; i++)
            {
                // Calculate sine value and scale by amplitude
                short sampleValue = (short)(_amplitude * Math.Sin(omega * _position) * 32767); // Scale to 16-bit range

                // Fill the buffer with the sine wave samples for all channels
                for (int channel = 0; channel < _channels; channel++)
                {
                    int byteIndex = (i * _channels + channel) * 2; // Position in the buffer
                    byte[] sampleBytes = BitConverter.GetBytes(sampleValue);

                    buffer[byteIndex] = sampleBytes[0];     // Low byte
                    buffer[byteIndex + 1] = sampleBytes[1]; // High byte
                }

                // The position counts frames and is shared by all channels, so the phase stays
                // continuous across Read calls.
                _position++;
            }

            // Always a multiple of channels × 2, and possibly less than count.
            return sampleCount * _channels * 2; // Total bytes written
        }


        // Seek to a position in the audio
        public override bool Seek(float whereTo)
        {
            // Converts seconds to a frame index. For example, 1.5 s at 44100 Hz is frame 66150.
            _position = (long)(whereTo * _sampleRate);

            return true;
        }

        // Get information about the audio
        public override int GetInfo(out WaveInfo waveInfo)
        {
            // int.MaxValue marks an endless length. Seconds follows from it: stereo at 44100 Hz
            // gives 2147483647 / 176400 = 12173.
            waveInfo = new WaveInfo
            {
                Channels = (ushort)_channels,
                SamplingFrequency = (uint)_sampleRate,
                ByteLength = int.MaxValue, // Infinite
                Seconds = int.MaxValue / (_sampleRate * _channels * 2), // Infinite
                Milliseconds = 0
            };

            return 1;
        }

        public override int GetFormat(out WaveFormatEx format)
        {
            format = _waveFormat;
            return 0;
        }
    }
}
