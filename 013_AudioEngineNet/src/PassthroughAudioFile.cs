/*
 * Wraps another audio file and forwards every call to it unchanged, so it can stand in a
 * processing chain without altering the audio. Read returns -1, and does not call the inner Read,
 * when the inner file is not open.
 */
using System;

namespace AudioEngineNet
{
    public class PassthroughAudioFile : AudioFileBase
    {
        private readonly IAudioFile _innerFile;

        public PassthroughAudioFile(IAudioFile innerFile)
        {
            // A null inner file is rejected here, so later calls use _innerFile without checking
            // it.
            if (innerFile == null)
                throw new ArgumentNullException("innerFile");

            _innerFile = innerFile;
        }

        public override int Read(byte[] buffer, uint count)
        {
            if (!_innerFile.IsOpened) return -1;
            return _innerFile.Read(buffer, count);
        }

        // Open, Close, Seek and GetInfo are passed through to the inner file.
        public override int Open(string path)
        {
            return _innerFile.Open(path);
        }

        public override int Close()
        {
            return _innerFile.Close();
        }

        public override bool Seek(float whereTo)
        {
            return _innerFile.Seek(whereTo);
        }

        public override int GetInfo(out WaveInfo waveInfo)
        {
            return _innerFile.GetInfo(out waveInfo);
        }

        public override bool IsOpened
        {
            get { return _innerFile.IsOpened; }
        }
    }
}
