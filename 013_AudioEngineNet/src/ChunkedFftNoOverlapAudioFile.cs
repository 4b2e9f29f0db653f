/*
 * Wraps another audio file and passes its 16-bit PCM through a forward and an inverse FFT of
 * blockSize points per channel, changing nothing in the frequency domain. Read pulls at most one
 * block of interleaved frames at a time and converts the bytes to doubles in [-1, 1). It splits
 * them by channel into a zero-padded buffer for the two FFTW plans, rescales the result and writes
 * 16-bit samples back. Open, Seek and GetInfo pass straight to the inner file, and Close also
 * destroys the plans.
 */
using fftwlib;
using System;
using System.Numerics;

namespace AudioEngineNet
{
	public class ChunkedFftNoOverlapAudioFile : AudioFileBase
	{
		private readonly IAudioFile _innerFile;
		private readonly int _blockSize;
		private readonly int _channels;

		private readonly fftw_complexarray _fftInput;
		private readonly fftw_complexarray _fftOutput;
		private readonly fftw_plan _planFwd;
		private readonly fftw_plan _planInv;

		public ChunkedFftNoOverlapAudioFile(IAudioFile innerFile, int blockSize)
		{
			if (innerFile == null)
				throw new ArgumentNullException(nameof(innerFile));
			if (blockSize <= 0)
				throw new ArgumentException("blockSize must be > 0");

			_innerFile = innerFile;
			_blockSize = blockSize;

			_innerFile.GetInfo(out var info);
			// The channel count is read once here and fixes both the chunk size and the
			// de-interleaving for the object's lifetime.
			_channels = info.Channels;

			_fftInput = new fftw_complexarray(_blockSize);
			_fftOutput = new fftw_complexarray(_blockSize);

			// Both plans share the same two buffers. The forward plan reads real samples from
			// _fftInput into _fftOutput, and the inverse plan writes real samples back into
			// _fftInput, which PerformFftIfft relies on.
			_planFwd = fftw_plan.dft_r2c_1d(_blockSize, _fftInput, _fftOutput, fftw_flags.Estimate);
			_planInv = fftw_plan.dft_c2r_1d(_blockSize, _fftOutput, _fftInput, fftw_direction.Backward, fftw_flags.Estimate);
		}

		public override int Read(byte[] buffer, uint count)
		{
			if (!_innerFile.IsOpened) return -1;

			int totalBytesRead = 0;
			// Gives the bytes in one block of 16-bit frames, for example 4096 bytes for 1024
			// stereo frames.
			int bytesPerChunk = _blockSize * 2 * _channels;

			while (totalBytesRead < (int)count)
			{
				int bytesToRead = Math.Min((int)count - totalBytesRead, bytesPerChunk);
				byte[] tempBuffer = new byte[bytesToRead];

				int actualBytesRead = _innerFile.Read(tempBuffer, (uint)bytesToRead);
				if (actualBytesRead <= 0)
					break;

				// Convert byte data to double array
				double[] blockData = ByteArrayToDouble(tempBuffer, actualBytesRead, _channels);

				// Process FFT and IFFT
				PerformFftIfft(blockData);

				// Apply gain compensation
				for (int i = 0; i < blockData.Length; i++)
				{
					// FFTW transforms are unnormalized, so a forward pass followed by an inverse
					// pass scales each sample by the block size; dividing by it restores the
					// original level.
					blockData[i] /= _blockSize; // Compensate for FFT/IFFT gain
				}

				// Convert back to byte array
				byte[] processedBytes = DoubleArrayToByteArray(blockData, actualBytesRead, _channels);

				// Copy to output buffer
				int bytesToCopy = Math.Min(processedBytes.Length, actualBytesRead);
				Buffer.BlockCopy(processedBytes, 0, buffer, totalBytesRead, bytesToCopy);

				totalBytesRead += bytesToCopy;

				// A short read from the inner file is taken as its end.
				if (actualBytesRead < bytesToRead)
					break;
			}

			return totalBytesRead;
		}

		// Directly handle FFT processing
		private void PerformFftIfft(double[] blockData)
		{
			// Frames in this chunk, rounded up. A short last chunk leaves the tail of channelData
			// at zero, which pads the transform and is never copied back.
			int frames = (blockData.Length + _channels - 1) / _channels;
			double[] channelData = new double[_blockSize];
			for (int ch = 0; ch < _channels; ch++)
			{
				Array.Clear(channelData, 0, _blockSize);
				for (int f = 0; f < frames && f * _channels + ch < blockData.Length; f++)
					channelData[f] = blockData[f * _channels + ch];

				// Copy data to FFT input array
				System.Runtime.InteropServices.Marshal.Copy(channelData, 0, _fftInput.Handle, _blockSize);

				// Forward FFT
				_planFwd.Execute();

				// Forward FFT done - no modifications

				// Perform IFFT
				_planInv.Execute();

				// Copy back to block data
				System.Runtime.InteropServices.Marshal.Copy(_fftInput.Handle, channelData, 0, _blockSize);
				for (int f = 0; f < frames && f * _channels + ch < blockData.Length; f++)
					blockData[f * _channels + ch] = channelData[f];
			}
		}

		// Simple data conversion functions
		private double[] ByteArrayToDouble(byte[] src, int length, int channels)
		{
			int sampleCount = length / 2;
			double[] result = new double[sampleCount];

			for (int i = 0; i < sampleCount; i++)
			{
				short sample = BitConverter.ToInt16(src, i * 2);
				// Samples are read in the machine's byte order; -32768 maps to -1.0 and 32767 to
				// just under 1.0.
				result[i] = (double)sample / 32768.0;
			}

			return result;
		}

		private byte[] DoubleArrayToByteArray(double[] src, int bytesRead, int channels)
		{
			int sampleCount = bytesRead / 2;
			byte[] result = new byte[bytesRead];

			for (int i = 0; i < sampleCount && i < src.Length; i++)
			{
				// Clamping stops 1.0 from wrapping to -32768, and the cast then truncates toward
				// zero. A trailing odd byte stays zero in the result.
				short sample = (short)MathExtensions.Clamp(src[i] * 32768.0, -32768.0, 32767.0);
				Buffer.BlockCopy(BitConverter.GetBytes(sample), 0, result, i * 2, 2);
			}

			return result;
		}

		#region Forwarding methods
		public override int Open(string path) => _innerFile.Open(path);
		public override int Close()
		{
			fftw.destroy_plan(_planFwd.Handle);
			fftw.destroy_plan(_planInv.Handle);
			return _innerFile.Close();
		}
		public override bool Seek(float whereTo) => _innerFile.Seek(whereTo);
		public override int GetInfo(out WaveInfo waveInfo) => _innerFile.GetInfo(out waveInfo);
		public override bool IsOpened => _innerFile.IsOpened;
		#endregion
	}
}
