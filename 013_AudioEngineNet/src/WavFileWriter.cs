using System.IO;
using System.Text;

namespace AudioEngineNet
{
    /// <summary>
    /// Writes PCM to a WAV file piece by piece: the header is written on opening, the RIFF and
    /// data sizes on closing.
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
            _writer.Write(0);                              // written on closing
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
            _writer.Write(0);                              // written on closing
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
