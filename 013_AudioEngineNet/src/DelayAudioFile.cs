/*
 * Adds a feedback echo to a 16-bit PCM source by keeping past samples in a ring buffer. Read pulls
 * a block from the inner file and mixes each sample with the one written DelayMs earlier. It
 * writes the input plus the feedback-scaled echo back into the ring and advances the write
 * position. After the inner file ends, Read keeps producing output from silent input so the echo
 * tail can ring out, and Seek resets the ring. DelayMs, Feedback and Mix may change between reads.
 */
using System;

namespace AudioEngineNet
{
    public class DelayAudioFile : AudioFileBase
    {
        private readonly IAudioFile _innerFile;
        /// <summary>
        /// Ring of interleaved samples. _writePos is the next slot to overwrite and wraps at
        /// _maxSamplesDelay.
        /// </summary>
        private short[] _delayBuffer;
        private int _writePos;
        private int _maxSamplesDelay;
        private int _maxDelayMs;
        private int _channels;
        private int _sampleRate;
        private bool _eof;
        private double _delayMs = 500.0;
        private double _feedback = 0.5;
        private double _mix = 0.5;

        public DelayAudioFile(IAudioFile innerFile, int maxDelayMs = 2000)
        {
            _innerFile = innerFile ?? throw new ArgumentNullException(nameof(innerFile));

            // The constructor treats any nonzero result from GetFormat as failure.
            if (_innerFile.GetFormat(out _waveFormat) != 0)
                throw new ArgumentException("innerFile issue: can't fetch waveFormat");

            _innerFile.GetInfo(out var info);
            _channels = info.Channels;
            _sampleRate = (int)_waveFormat.SamplesPerSec;

            _maxDelayMs = maxDelayMs;
            // Ring capacity in samples across all channels. For example, 2000 ms at 44100 Hz
            // stereo gives 88200*2 = 176400. Because this is a multiple of the channel count, the
            // channel interleave stays aligned when the ring wraps.
            _maxSamplesDelay = (int)(maxDelayMs * (long)_sampleRate / 1000L) * _channels;
            _delayBuffer = new short[_maxSamplesDelay];
            _writePos = 0;
            _eof = false;
        }

        public double DelayMs
        {
            get => _delayMs;
            set
            {
                // Clamped to 0 through the maxDelayMs given at construction, since the ring cannot
                // hold a longer delay.
                if (value < 0) value = 0;
                if (value > _maxDelayMs) value = _maxDelayMs;
                _delayMs = value;
            }
        }

        public double Feedback
        {
            get => _feedback;
            set
            {
                if (value < 0) value = 0;
                if (value > 1) value = 1;
                _feedback = value;
            }
        }

        public double Mix
        {
            get => _mix;
            set
            {
                if (value < 0) value = 0;
                if (value > 1) value = 1;
                _mix = value;
            }
        }

        public override int Read(byte[] buffer, uint count)
        {
            if (!_innerFile.IsOpened)
                return -1;

            // Output is produced in whole 16-bit samples, so a trailing odd byte in count is never
            // written.
            int samplesNeeded = (int)count / 2;
            if (samplesNeeded == 0)
                return 0;

            // Step 1: Read input from the inner file (buffer is already in 16-bit PCM format)
            byte[] tempInBuffer = new byte[count];
            int bytesRead = 0;

            if (!_eof)
            {
                bytesRead = _innerFile.Read(tempInBuffer, count);
                if (bytesRead <= 0)
                {
                    _eof = true;
                    bytesRead = 0;
                }
            }

            // Step 2: Process samples with delay
            int actualSamplesRead = bytesRead / 2;
            // Delay in interleaved samples. It is a multiple of the channel count, so each echo
            // comes from the same channel. For example, 500 ms at 44100 Hz stereo gives 22050*2 =
            // 44100.
            int delaySamples = (int)(DelayMs * _sampleRate / 1000.0) * _channels;
            if (delaySamples > _maxSamplesDelay)
                delaySamples = _maxSamplesDelay;

            int outPos = 0;
            // Every requested sample is produced even when the inner read was short or past EOF.
            // Missing input counts as 0, so only the echo is heard.
            for (int i = 0; i < samplesNeeded; i++)
            {
                // Get current input sample (if exists, else 0)
                short currentSample = 0;
                if (i < actualSamplesRead)
                {
                    currentSample = BitConverter.ToInt16(tempInBuffer, i * 2);
                }

                // Calculate delayed sample index
                int readIdx = _writePos - delaySamples;
                if (readIdx < 0)
                    readIdx += _maxSamplesDelay;

                // Get delayed sample (will be 0's if nothing is left)
                short delayedSample = _delayBuffer[readIdx];

                // Convert to floating point for processing
                double current = (double)currentSample / 32768.0;
                double delayed = (double)delayedSample / 32768.0;

                // Mix current and delayed signals
                double mixed = (1.0 - Mix) * current + Mix * delayed;

                // Write to delay buffer: current + feedback * delayed
                short inToDelay = (short)MathExtensions.Clamp((current + delayed * Feedback) * 32768.0, -32768.0, 32767.0);
                _delayBuffer[_writePos] = inToDelay;

                // Convert back to 16-bit PCM and write to output
                short outSample = (short)MathExtensions.Clamp(mixed * 32768.0, -32768.0, 32767.0);
                buffer[outPos] = (byte)(outSample & 0xFF);         // low byte
                buffer[outPos + 1] = (byte)((outSample >> 8) & 0xFF); // high byte
                outPos += 2;

                // Update write position
                _writePos++;
                if (_writePos >= _maxSamplesDelay)
                    _writePos = 0;
            }

            // If EOF and no samples read, check if buffer is nearly silent
            if (_eof && actualSamplesRead == 0 && IsRingBufferAlmostSilent())
                return 0;

            return outPos;
        }

        /// <summary>
        /// Probes about 100 evenly spaced slots instead of all of them. The threshold is about 3 in
        /// 16-bit units, so slots with a magnitude of 3 or less count as silent.
        /// </summary>
        private bool IsRingBufferAlmostSilent()
        {
            // Check a subset of the buffer for efficiency
            int step = _delayBuffer.Length / 100; // Sample 1% of the buffer
            if (step < 1) step = 1;

            double silenceThreshold = 0.0001;

            for (int i = 0; i < _delayBuffer.Length; i += step)
            {
                if (Math.Abs(_delayBuffer[i] / 32768.0) > silenceThreshold)
                    return false;
            }
            return true;
        }

        public override bool Seek(float whereTo)
        {
            // Clearing the ring and the EOF flag stops the echo from the old position carrying
            // over into the new one.
            Array.Clear(_delayBuffer, 0, _delayBuffer.Length);
            _writePos = 0;
            _eof = false;
            return _innerFile.Seek(whereTo);
        }

        public override int Open(string path)
        {
            // Only marks this wrapper as open and returns 0. The path is ignored and the inner
            // file is not opened, and Read checks the inner file's state, not this one.
            _isOpened = true;
            return 0;
        }

        public override int Close()
        {
            // Closing this wrapper also closes the inner file.
            _innerFile.Close();
            return base.Close();
        }
    }

}
