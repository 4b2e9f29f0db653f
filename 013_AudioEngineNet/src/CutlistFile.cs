/*
 * Plays only the part of an attached 16-bit PCM source that lies between a cue-in and a cue-out
 * time in milliseconds, and scales the samples by an envelope that fades in and out. Attach must
 * be called first. It seeks the source, copies its format and turns the times into byte offsets.
 * Read and Seek then keep _originalPosition and _leftToRead in step with the inner file. Each Read
 * passes through to the inner file and is clipped to what is left of the span.
 */
using System.Collections.Generic;

namespace AudioEngineNet
{
    public class CutlistFile : AudioFileBase
    {
        private IAudioFile _innerFile;
        private Envelope _envelope;
        private bool _stereo;
        /// <summary>
        /// _originalPosition is the source byte offset of the next byte Read returns, and
        /// _leftToRead is the number of bytes still allowed before cue-out.
        /// </summary>
        private long _originalPosition;
        private long _leftToRead;
        private int _cueIn;
        private int _fadeIn;
        private int _fadeOut;
        private int _cueOut;

        public CutlistFile()
        {
            _innerFile = null;
            _envelope = null;
        }

        /// <summary>
        /// Returns 0 and changes nothing when a source is already attached or cueOut is not after
        /// cueIn; otherwise it returns 1.
        /// </summary>
        public int Attach(IAudioFile audioFile, int cueIn, int fadeIn, int fadeOut, int cueOut)
        {
            if (_innerFile != null)
                return 0;

            if (cueOut <= cueIn)
                return 0;
            _cueIn = cueIn;
            _cueOut = cueOut;
            if (_cueOut < fadeOut)
                _cueOut = fadeOut;

            _innerFile = audioFile;
            _cueIn = cueIn;
            _fadeIn = fadeIn;
            _fadeOut = fadeOut;
            _cueOut = cueOut;
            _isOpened = true;
            if (_cueIn != 0)
                _innerFile.Seek(_cueIn);

            // The format has to be read before any SampleFromTime call, because that method
            // returns 0 while _waveFormat is null.
            _innerFile.GetFormat(out _waveFormat);
            _innerFile.GetInfo(out var info);
            _stereo = (info.Channels == 2);

            _originalPosition = SampleFromTime(_cueIn);
            _leftToRead = SampleFromTime(_cueOut - _cueIn);

            // Create envelope fading in/out
            List<EnvelopePoint> envelopePoints = new List<EnvelopePoint>();
            // An envelope value of 65536 is unity gain. A 0 point at cue-in or cue-out is added
            // only when the fade mark differs from it, so an edge with no fade starts or ends at
            // full level.
            if (_cueIn != _fadeIn || _cueOut != _fadeOut)
            {
                if (_cueIn != _fadeIn)
                    envelopePoints.Add(new EnvelopePoint(SampleFromTime(_cueIn), 0));

                envelopePoints.Add(new EnvelopePoint(SampleFromTime(_fadeIn), 65536));
                envelopePoints.Add(new EnvelopePoint(SampleFromTime(_fadeOut), 65536));

                if (_cueOut != _fadeOut)
                    envelopePoints.Add(new EnvelopePoint(SampleFromTime(_cueOut), 0));
            }
            else
            {
                envelopePoints.Add(new EnvelopePoint(SampleFromTime(_fadeIn), 65536));
                envelopePoints.Add(new EnvelopePoint(SampleFromTime(_fadeOut), 65536));
            }

            _envelope = new Envelope(envelopePoints);
            if (_cueOut < _fadeOut)
                _cueOut = _fadeOut;

            return 1;
        }

        public void InsertEnvelopePoint(int time, int value)
        {
            _envelope?.InsertPoint(SampleFromTime(time), value);
        }

        public override bool IsOpened => (_innerFile != null && _innerFile.IsOpened);

        public override int GetInfo(out WaveInfo waveInfo)
        {
            waveInfo = new WaveInfo();
            if (_innerFile == null)
                return 0;

            _innerFile.GetInfo(out waveInfo);
            // Example: a 2500 ms span at 44100 Hz stereo gives Seconds 2, Milliseconds 500 and
            // ByteLength 2500*2*44100*2/1000 = 441000.
            waveInfo.Seconds = (_cueOut - _cueIn) / 1000;
            waveInfo.Milliseconds = (_cueOut - _cueIn) % 1000;
            waveInfo.ByteLength = (long)((waveInfo.Seconds * 1000.0 + waveInfo.Milliseconds) * waveInfo.Channels * waveInfo.SamplingFrequency * 2.0 / 1000.0);
            return 1;
        }

        /// <summary>
        /// Opens nothing. The path is ignored, and success only reports that a source was attached
        /// earlier.
        /// </summary>
        public override int Open(string path)
        {
            if (_innerFile != null)
            {
                _isOpened = true;
                return 1;
            }
            return 0;
        }

        public override int Close()
        {
            if (_innerFile != null)
            {
                _isOpened = false;
                // Only the reference is dropped; the inner file itself is not closed here.
                _innerFile = null;
            }
            return 1;
        }

        /// <summary>
        /// Returns -1 when there is no open source, 0 once the span up to cue-out is used up, and
        /// otherwise the bytes read, clipped to _leftToRead.
        /// </summary>
        public override int Read(byte[] buffer, uint count)
        {
            if (_innerFile == null || !_innerFile.IsOpened)
                return -1;

            if (_leftToRead <= 0)
                return 0;

            var result = _innerFile.Read(buffer, count);
            if (result > _leftToRead)
                result = (int)_leftToRead;
            _leftToRead -= result;

            if (_envelope != null)
            {
                for (int i = 0; i < result; i += 2)
                {
                    // The envelope is looked up by the byte offset in the source. For stereo the
                    // same factor also scales the right sample of the frame, so i steps 4 bytes
                    // per frame.
                    int position = (int)_originalPosition + i;
                    int factor = _envelope.GetValue(position);
                    byte[] adjustedValue = System.BitConverter.GetBytes((short)(System.BitConverter.ToInt16(buffer, i) * factor / 65536));
                    buffer[i] = adjustedValue[0];
                    buffer[i + 1] = adjustedValue[1];

                    if (_stereo && i + 2 < result)
                    {
                        i += 2;
                        adjustedValue = System.BitConverter.GetBytes((short)(System.BitConverter.ToInt16(buffer, i) * factor / 65536));
                        buffer[i] = adjustedValue[0];
                        buffer[i + 1] = adjustedValue[1];
                    }
                }
            }

            _originalPosition += result;
            return result;
        }

        public override bool Seek(float whereTo)
        {
            if (_innerFile == null)
                return false;

            // whereTo is in milliseconds relative to cue-in, while the inner file is seeked to the
            // matching absolute time.
            _originalPosition = SampleFromTime((int)whereTo + _cueIn);
            _leftToRead = SampleFromTime(_cueOut - (int)whereTo - _cueIn);
            return _innerFile.Seek(whereTo + _cueIn);
        }

        private long SampleFromTime(int timeMilliseconds)
        {
            if (_waveFormat == null)
                return 0;

            // The result is a byte offset: whole frames times channels times 2 bytes. For example,
            // 1000 ms at 44100 Hz stereo gives 44100*2*2 = 176400.
            return (long)(timeMilliseconds / 1000.0 * _waveFormat.SamplesPerSec) * _waveFormat.Channels * 2;
        }
    }
}
