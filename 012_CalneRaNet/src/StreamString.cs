using System;
using System.IO;
using System.Text;

namespace CalneRaNet
{
    public class StreamString
    {
        #region Private fields

        private Stream _ioStream;
        private UnicodeEncoding _streamEncoding;

        #endregion
    
        #region Constructor

        public StreamString(Stream ioStreamParameter)
        {
            _ioStream = ioStreamParameter;
            _streamEncoding = new UnicodeEncoding();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Reads a two-byte big-endian length and then that many bytes of UTF-16. At end of stream
        /// ReadByte gives -1, which makes the length negative and the allocation throw. Reads
        /// repeat until the whole length has come.
        /// </summary>
        public string ReadString()
        {
            int len = _ioStream.ReadByte() * 256;
            len += _ioStream.ReadByte();
            var inBuffer = new byte[len];
            int offset = 0;
            while (offset < len)
            {
                int read = _ioStream.Read(inBuffer, offset, len - offset);
                if (read <= 0)
                {
                    break;
                }
                offset += read;
            }

            return _streamEncoding.GetString(inBuffer, 0, offset);
        }

        /// <summary>
        /// Writes the same framing as ReadString expects. The text is cut at 65535 bytes, but the
        /// return value counts the full encoded length plus the two prefix bytes.
        /// </summary>
        public int WriteString(string outStringParameter)
        {
            byte[] outBuffer = _streamEncoding.GetBytes(outStringParameter);
            int len = outBuffer.Length;
            if (len > UInt16.MaxValue)
            {
                len = UInt16.MaxValue;
            }

            _ioStream.WriteByte((byte)(len / 256));
            _ioStream.WriteByte((byte)(len & 255));
            _ioStream.Write(outBuffer, 0, len);
            _ioStream.Flush();

            return outBuffer.Length + 2;
        }

        #endregion
    }
}
