/*
 * Forwards every call to an inner audio file but splits each Read into inner reads of at most
 * chunkSize bytes, copied one after another into the caller's buffer.
 */
using System;

namespace AudioEngineNet
{
	public class ChunkedPassthroughAudioFile : AudioFileBase
	{
		private readonly IAudioFile _innerFile;
		private readonly int _chunkSize;

		public ChunkedPassthroughAudioFile(IAudioFile innerFile, int chunkSize)
		{
			if (innerFile == null)
				throw new ArgumentNullException(nameof(innerFile));
			if (chunkSize <= 0)
				throw new ArgumentException("chunkSize must be > 0");

			_innerFile = innerFile;
			_chunkSize = chunkSize;
		}

		public override int Read(byte[] buffer, uint count)
		{
			if (!_innerFile.IsOpened) return -1;

			int totalBytesRead = 0;
			while (totalBytesRead < (int)count)
			{
				// Example: count 10000 with chunkSize 4096 reads 4096, 4096 and then 1808 bytes. A
				// short or empty inner read ends the loop early.
				int bytesToRead = Math.Min((int)count - totalBytesRead, _chunkSize);
				byte[] temp = new byte[bytesToRead];
				int actualBytesRead = _innerFile.Read(temp, (uint)bytesToRead);
				if (actualBytesRead <= 0)
					break;

				Buffer.BlockCopy(temp, 0, buffer, totalBytesRead, actualBytesRead);
				totalBytesRead += actualBytesRead;

				if (actualBytesRead < bytesToRead)
					break;
			}

			return totalBytesRead;
		}

		#region Forwarding to inner file
		public override int Open(string path) => _innerFile.Open(path);
		public override int Close() => _innerFile.Close();
		public override bool Seek(float whereTo) => _innerFile.Seek(whereTo);
		public override int GetInfo(out WaveInfo waveInfo) => _innerFile.GetInfo(out waveInfo);
		public override bool IsOpened => _innerFile.IsOpened;
		#endregion
	}
}
