using System;
using System.IO;
using System.Text;

namespace AudioEngineNet
{
    /// <summary>
    /// Zapisuje PCM u WAV datoteku dio po dio: zaglavlje se pise kod otvaranja, a RIFF i data
    /// velicine se upisuju kod zatvaranja.
    /// </summary>
    public class WavFileWriter
    {
        private WaveFormatEx _format;
        private FileStream _stream;
        private BinaryWriter _writer;
        private long _dataBytes;

        public void SetFormat(WaveFormatEx format)
        {
            _format = format;
        }

        public bool CreateFile(string path)
        {
            CloseFile();
            _stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read);
            _writer = new BinaryWriter(_stream);
            _dataBytes = 0;

            _writer.Write(Encoding.ASCII.GetBytes("RIFF"));
            _writer.Write(0);                              // upisuje se kod zatvaranja
            _writer.Write(Encoding.ASCII.GetBytes("WAVE"));
            _writer.Write(Encoding.ASCII.GetBytes("fmt "));
            _writer.Write(16);
            _writer.Write(_format.FormatTag);
            _writer.Write(_format.Channels);
            _writer.Write(_format.SamplesPerSec);
            _writer.Write(_format.AvgBytesPerSec);
            _writer.Write(_format.BlockAlign);
            _writer.Write(_format.BitsPerSample);
            _writer.Write(Encoding.ASCII.GetBytes("data"));
            _writer.Write(0);                              // upisuje se kod zatvaranja
            return true;
        }

        public bool IsOpen()
        {
            return _writer != null;
        }

        public void WriteData(byte[] data, int count)
        {
            if (_writer == null)
                return;
            _writer.Write(data, 0, count);
            _dataBytes += count;
        }

        public void CloseFile()
        {
            if (_writer == null)
                return;
            _writer.Seek(4, SeekOrigin.Begin);
            _writer.Write((int)(36 + _dataBytes));
            _writer.Seek(40, SeekOrigin.Begin);
            _writer.Write((int)_dataBytes);
            _writer.Dispose();
            _writer = null;
            _stream = null;
        }
    }
}
