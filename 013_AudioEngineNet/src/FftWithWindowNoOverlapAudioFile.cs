/*
 * Reads 16-bit PCM from a wrapped audio file and passes each channel through an analysis window, a
 * forward FFT, an inverse FFT and a synthesis window, one block at a time with no overlap between
 * blocks. Read fetches up to one block of interleaved bytes, turns them into doubles, processes
 * each channel with the FFTW plans built in the constructor, and converts the result back to
 * 16-bit bytes. Nothing changes the spectrum between the two transforms. Open, Seek, GetInfo and
 * IsOpened go straight to the inner file, and Close also destroys the plans.
 */
using System;

namespace AudioEngineNet
{
    public class FftWithWindowNoOverlapAudioFile : AudioFileBase
    {
        private readonly IAudioFile _innerFile;
        private readonly int _blockSize;
        private readonly int _channels;
        private readonly double[] _analysisWindow;
        private readonly double[] _synthesisWindow;

        private readonly fftwlib.fftw_complexarray _fftInput;
        private readonly fftwlib.fftw_complexarray _fftOutput;
        private readonly fftwlib.fftw_plan _planFwd;
        private readonly fftwlib.fftw_plan _planInv;

        /// <summary>
        /// Both windows must have exactly blockSize entries. The channel count is taken from the
        /// inner file's GetInfo once, here, and every later Read uses it.
        /// </summary>
        public FftWithWindowNoOverlapAudioFile(IAudioFile innerFile, int blockSize, double[] analysisWindow, double[] synthesisWindow)
        {
            if (innerFile == null) throw new ArgumentNullException("innerFile");
            if (analysisWindow == null || synthesisWindow == null) throw new ArgumentNullException("windows");
            if (analysisWindow.Length != blockSize || synthesisWindow.Length != blockSize)
                throw new ArgumentException("window size mismatch");

            _innerFile = innerFile;
            _blockSize = blockSize;
            _analysisWindow = analysisWindow;
            _synthesisWindow = synthesisWindow;

            WaveInfo info;
            _innerFile.GetInfo(out info);
            _channels = info.Channels;

            _fftInput = new fftwlib.fftw_complexarray(_blockSize);
            _fftOutput = new fftwlib.fftw_complexarray(_blockSize);
            // The forward plan reads _fftInput and writes _fftOutput, and the inverse plan writes
            // back into _fftInput, so the two buffers serve both directions.
            _planFwd = fftwlib.fftw_plan.dft_r2c_1d(_blockSize, _fftInput, _fftOutput, fftwlib.fftw_flags.Estimate);
            _planInv = fftwlib.fftw_plan.dft_c2r_1d(_blockSize, _fftOutput, _fftInput, fftwlib.fftw_direction.Backward, fftwlib.fftw_flags.Estimate);
        }

        public override int Read(byte[] buffer, uint count)
        {
            // Returns -1 without reading when the inner file is not open. Otherwise it returns the
            // number of bytes written into buffer.
            if (!_innerFile.IsOpened) return -1;

            int totalOut = 0;
            // One block is _blockSize frames of 2-byte samples per channel. For example, 1024
            // frames in stereo is 1024 * 2 * 2 = 4096 bytes.
            int bytesPerBlock = _blockSize * 2 * _channels;
            while (totalOut < count)
            {
                int needed = (int)count - totalOut;
                int toRead = Math.Min(needed, bytesPerBlock);

                byte[] inBytes = new byte[toRead];
                int actuallyRead = _innerFile.Read(inBytes, (uint)toRead);
                if (actuallyRead <= 0) break;

                double[] blockData = ByteArrayToDouble(inBytes, actuallyRead);

                // Integer division is used here. A short final read gives fewer than _blockSize
                // frames, and ApplyWindow then weights only those frames.
                int frames = blockData.Length / _channels;
                double[] channelData = new double[frames];
                for (int ch = 0; ch < _channels; ch++)
                {
                    // De-interleaves one channel: frame f of channel ch sits at index f *
                    // _channels + ch.
                    for (int f = 0; f < frames; f++) channelData[f] = blockData[f * _channels + ch];

                    ApplyWindow(channelData, _analysisWindow);

                    PerformFftIfft(channelData);

                    ApplyWindow(channelData, _synthesisWindow);

                    // Dividing by _blockSize removes the factor of N that an unnormalized FFTW
                    // forward-plus-inverse pair leaves on each sample.
                    for (int f = 0; f < frames; f++) blockData[f * _channels + ch] = channelData[f] / _blockSize;
                }

                // The output array holds exactly actuallyRead bytes, so copyLen equals the number
                // of bytes read from the inner file.
                byte[] outBytes = DoubleArrayToByteArray(blockData, actuallyRead);
                int copyLen = Math.Min(outBytes.Length, actuallyRead);
                Buffer.BlockCopy(outBytes, 0, buffer, totalOut, copyLen);

                totalOut += copyLen;
                // A short read means the inner file has run out, so the loop ends instead of
                // asking again.
                if (actuallyRead < toRead) break;
            }
            return totalOut;
        }

        private void PerformFftIfft(double[] blockData)
        {
            // Kopiraj podatke u FFTW input buffer
            System.Runtime.InteropServices.Marshal.Copy(blockData, 0, _fftInput.Handle, blockData.Length);

            // FORWARD FFT
            _planFwd.Execute();

            // BACKWARD FFT
            _planInv.Execute();

            // Prebaci nazad u blockData
            System.Runtime.InteropServices.Marshal.Copy(_fftInput.Handle, blockData, 0, blockData.Length);
        }


        // Primjenjuje window na blok (uzorak po uzorak, do dužine prozora)
        private void ApplyWindow(double[] data, double[] window)
        {
            for (int i = 0, n = Math.Min(data.Length, window.Length); i < n; i++)
                data[i] *= window[i];
        }
        // Konverzija
        private double[] ByteArrayToDouble(byte[] src, int length)
        {
            int samples = length / 2; // 16-bit PCM: 2 bajta po uzorku
            double[] dst = new double[samples];
            for (int i = 0; i < samples; i++)
            {
                // Each pair of bytes is one signed 16-bit sample. Dividing by 32768 maps
                // -32768..32767 onto -1.0 up to just under 1.0.
                short v = BitConverter.ToInt16(src, i * 2);
                dst[i] = v / 32768.0;
            }
            return dst;
        }

        private byte[] DoubleArrayToByteArray(double[] src, int origBytes)
        {
            int samples = origBytes / 2; // Koliko 16-bitnih uzoraka možemo vratiti
            byte[] dst = new byte[origBytes];

            // Popuni dst samo koliko ima uzoraka u src, ostali ostaju tišina (0x00)
            for (int i = 0; i < samples && i < src.Length; i++)
            {
                // The value is scaled back by 32768 and clamped before the cast. A value of 1.0
                // becomes 32768, is clamped to 32767, and so does not wrap to a negative short.
                Buffer.BlockCopy(BitConverter.GetBytes((short)MathExtensions.Clamp(src[i] * 32768.0, -32768.0, 32767.0)), 0, dst, i * 2, 2);
            }
            return dst;
        }


        // Open the file
        public override int Open(string path)
        {
            return _innerFile.Open(path);
        }

        // Close the file and release FFTW resources
        public override int Close()
        {
            // Both plans are destroyed before the inner file is closed, and the inner Close result
            // is returned.
            fftwlib.fftw.destroy_plan(_planFwd.Handle);
            fftwlib.fftw.destroy_plan(_planInv.Handle);

            return _innerFile.Close();
        }

        // Seek operation
        public override bool Seek(float whereTo)
        {
            return _innerFile.Seek(whereTo);
        }

        // Get information about the file
        public override int GetInfo(out WaveInfo waveInfo)
        {
            return _innerFile.GetInfo(out waveInfo);
        }

        // Indicates if the file is opened
        public override bool IsOpened
        {
            get { return _innerFile.IsOpened; }
        }
    }
}
