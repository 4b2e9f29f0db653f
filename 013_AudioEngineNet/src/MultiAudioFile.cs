/*
 * Mixes attached 16-bit stereo sources into one stream by summing their samples. AttachAudioFile
 * checks each source's format and raises the reported duration and byte length to those of the
 * longest source. Read reads the same byte count from every source, adds the samples as ints and
 * clips each sum to 16 bits. Close, Seek and IsOpened act on every source. GetInfo combines the
 * longest length with the first source's channels and rate. Open throws, so sources must be opened
 * before they are attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AudioEngineNet
{
    public class MultiAudioFile : AudioFileBase
    {
        private List<IAudioFile> _audioFiles = new List<IAudioFile>();
   
        private uint _frequency;
        private long _duration;

        public void AttachAudioFile(IAudioFile audioFile)
        {
            if (audioFile == null)
                throw new ArgumentNullException("audioFile");

            // Get audio format of the file
            WaveFormatEx format;
            // GetFormat must return 0 and report 2 channels at 16 bits. Sample rates are not
            // compared, and the last attached file's format becomes _waveFormat.
            if (audioFile.GetFormat(out format) != 0 || format.Channels != 2 || format.BitsPerSample != 16)
                throw new InvalidOperationException("All files must have the same channel count and bit depth (2 channels, 16 bits per sample).");

            WaveInfo waveInfo;
            audioFile.GetInfo(out waveInfo);

            _frequency = format.SamplesPerSec;
            // Duration is kept in milliseconds, so 3 s and 250 ms gives 3250. The longest source
            // wins.
            _duration = Math.Max(_duration, waveInfo.Seconds * 1000 + waveInfo.Milliseconds);
            _totalBytes = Math.Max(_totalBytes, waveInfo.ByteLength);

            _audioFiles.Add(audioFile);
            _waveFormat = format;
            _isOpened = true;
        }

        public override int Open(string path)
        {
            throw new NotImplementedException("Open operation is not supported for MultiAudioFile.");
        }

        public override int Close()
        {
            foreach (var file in _audioFiles)
                file.Close();

            _audioFiles.Clear();
            _isOpened = false;
            return 1;
        }

        public override int Read(byte[] buffer, uint count)
        {
            if (!_isOpened || _audioFiles.Count == 0)
                return -1;

            int bytesRead = 0;
            // Holds one int per 16-bit sample so that sums from several sources do not overflow
            // before clipping.
            int[] combinedBuffer = new int[count / 2];

            // Iterate through all audio files and sum their samples
            foreach (var file in _audioFiles)
            {
                byte[] tempBuffer = new byte[count];
                int read = file.Read(tempBuffer, count);

                if (read > 0)
                {
                    // The result length is the longest single read. Positions that a shorter
                    // source did not fill add nothing to the sum.
                    bytesRead = Math.Max(bytesRead, read);

                    for (int i = 0; i < read / 2; i++)
                    {
                        short sample = BitConverter.ToInt16(tempBuffer, i * 2);
                        combinedBuffer[i] += sample;
                    }
                }
            }

            // Clip the combined samples to 16-bit range and write to the output buffer
            for (int i = 0; i < bytesRead / 2; i++)
            {
                // Saturates each sum, so 30000 + 10000 = 40000 is written as 32767.
                Buffer.BlockCopy(BitConverter.GetBytes(ClipTo16Bit(combinedBuffer[i])), 0, buffer, i * 2, 2);
            }

            return bytesRead;
        }

        public override bool Seek(float whereTo)
        {
            bool result = true;

            foreach (var file in _audioFiles)
            {
                // &= does not short-circuit, so every file is seeked even after one fails. The
                // result is true only when all seeks succeed.
                result &= file.Seek(whereTo);
            }

            return result;
        }

        public override int GetInfo(out WaveInfo waveInfo)
        {
            waveInfo = new WaveInfo();

            if (_audioFiles.Count == 0)
                return 0;

            WaveInfo info;
            _audioFiles[0].GetInfo(out info);

            waveInfo.ByteLength = _totalBytes;
            waveInfo.Seconds = (int)(_duration / 1000);
            waveInfo.Milliseconds = (int)(_duration % 1000);
            waveInfo.Channels = info.Channels;
            waveInfo.SamplingFrequency = info.SamplingFrequency;

            return 1;
        }

        private short ClipTo16Bit(int sample)
        {
            if (sample < short.MinValue)
                return short.MinValue;
            if (sample > short.MaxValue)
                return short.MaxValue;
            return (short)sample;
        }

        public override bool IsOpened
        {
            get
            {
                // Checks the attached files themselves rather than the _isOpened flag that Read
                // tests.
                return _audioFiles.Count > 0 && _audioFiles.All(f => f.IsOpened);
            }
        }
    }
}
