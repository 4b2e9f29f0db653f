using System;

namespace AudioEngineNet
{
    /// <summary>
    /// Wraps an inner 16-bit PCM source. Each hop read goes through an analysis window, a forward
    /// and inverse FFT, a synthesis window and 1/_windowSize scaling, then is overlap-added into a
    /// buffer kept per channel.
    /// </summary>
    public class FftWithOverlapAndWindowAudioFile : AudioFileBase
    {
        private readonly IAudioFile _innerFile;
        private readonly int _windowSize;
        private readonly int _hopSize;
        private readonly int _channels;
        private readonly double[] _analysisWindow;
        private readonly double[] _synthesisWindow;

        private readonly fftwlib.fftw_complexarray _fftInput;
        private readonly fftwlib.fftw_complexarray _fftOutput;
        private readonly fftwlib.fftw_plan _planFwd;
        private readonly fftwlib.fftw_plan _planInv;

        // Buffer za overlap-add svih kanala (blok po kanalu)
        private double[] _overlapBuffer;
        // Neobrađeni ulaz prethodnog bloka (blok po kanalu)
        private double[] _inputHistory;

        public FftWithOverlapAndWindowAudioFile(IAudioFile innerFile, int windowSize, int hopSize,
                                                double[] analysisWindow, double[] synthesisWindow)
        {
            if (innerFile == null) throw new ArgumentNullException("innerFile");
            if (analysisWindow == null || synthesisWindow == null) throw new ArgumentNullException("windows");
            if (analysisWindow.Length != windowSize || synthesisWindow.Length != windowSize)
                throw new ArgumentException("window size mismatch");
            // The hop must be strictly between 0 and windowSize so some samples carry over between
            // blocks. For example, window 1024 with hop 256 keeps 768 samples per channel.
            if (hopSize <= 0 || hopSize >= windowSize)
                throw new ArgumentException("hopSize must be in (0, windowSize)");

            _innerFile = innerFile;
            _windowSize = windowSize;
            _hopSize = hopSize;
            _analysisWindow = analysisWindow;
            _synthesisWindow = synthesisWindow;

            WaveInfo info;
            _innerFile.GetInfo(out info);
            // The channel count is read once here and fixes every buffer size, so the inner file
            // must already report its info when this object is built.
            _channels = info.Channels;

            _fftInput = new fftwlib.fftw_complexarray(_windowSize);
            _fftOutput = new fftwlib.fftw_complexarray(_windowSize);
            _planFwd = fftwlib.fftw_plan.dft_r2c_1d(_windowSize, _fftInput, _fftOutput, fftwlib.fftw_flags.Estimate);
            // Both plans are bound to _fftInput/_fftOutput. Data must pass through those same
            // arrays, and the inverse writes its result back into _fftInput.
            _planInv = fftwlib.fftw_plan.dft_c2r_1d(_windowSize, _fftOutput, _fftInput, fftwlib.fftw_direction.Backward, fftwlib.fftw_flags.Estimate);
        }

        public override int Read(byte[] buffer, uint count)
        {
            if (!_innerFile.IsOpened) return -1;
            // This is a byte count: hop frames × 2 bytes × channels. For example, hop 256 in
            // stereo is 1024 bytes.
            int bytesPerHop = _hopSize * 2 * _channels;

            // Allocated on the first Read as one block of _windowSize per channel. It persists
            // across calls, so the tail of one read feeds the next.
            if (_overlapBuffer == null) _overlapBuffer = new double[_windowSize * _channels];
            if (_inputHistory == null) _inputHistory = new double[_windowSize * _channels];

            int totalOut = 0;
            while (totalOut < count)
            {
                int needed = (int)count - totalOut;
                // Each pass consumes at most one hop of input bytes, or less when the caller needs
                // less.
                int toRead = Math.Min(needed, bytesPerHop);

                byte[] inBytes = new byte[toRead];
                int actuallyRead = _innerFile.Read(inBytes, (uint)toRead);
                // Zero or a negative value from the inner file ends the loop. The bytes produced
                // so far are still returned.
                if (actuallyRead <= 0) break; // kraj

                // Konvertuj u double
                double[] newSamples = ByteArrayToDouble(inBytes, actuallyRead);

                // Priprema bloka (neobrađeni ulaz prethodnog bloka + novi uzorci)
                double[] blockData = PrepareBlock(newSamples);

                // Analysis window
                ApplyWindow(blockData, _analysisWindow);

                // FFT/IFFT
                PerformFftIfft(blockData);

                // Synthesis window
                ApplyWindow(blockData, _synthesisWindow);

                // Normalizacija za FFT skaliranje
                for (int i = 0; i < blockData.Length; i++) blockData[i] /= _windowSize;

                // Overlap-add: akumuliraj u OLA buffer (po kanalima)
                OverlapAdd(blockData, newSamples.Length);

                // Pomakni naprijed, izlaz spremi u buffer (iz OLA bufferja)
                int written = WriteHopToOutput(buffer, totalOut, needed);
                // written can be less than a full hop when the caller's remaining space is
                // smaller.
                totalOut += written;

                // A short read means the inner source has run out, so no further read is
                // attempted.
                if (actuallyRead < toRead) break; // kraj
            }
            // Returns a byte count. -1 is returned only when the inner file is not open.
            return totalOut;
        }

        // --- Priprema bloka: vraća novi blok za sve kanale ---
        private double[] PrepareBlock(double[] newSamples)
        {
            // Pomakni stare podatke za window - hop (za sve kanale)
            double[] blockData = new double[_windowSize * _channels];
            // The first windowSize - hopSize values of each channel block are copied from the
            // previous block's raw input into the head of the new block.
            int preserveLen = _windowSize - _hopSize;
            for (int ch = 0; ch < _channels; ch++)
            {
                for (int i = 0; i < preserveLen; i++)
                    blockData[ch * _windowSize + i] = _inputHistory[ch * _windowSize + i];
            }

            // Dodaj nove uzorke iza sačuvanih podataka
            for (int i = 0; i < newSamples.Length; i++)
            {
                // Interleaved frames are split by channel: each sample goes after preserveLen in
                // its own channel block. Any that fall past the end of the block are dropped by
                // the check below.
                int pos = (i % _channels) * _windowSize + preserveLen + (i / _channels);
                if (pos < blockData.Length)
                    blockData[pos] = newSamples[i];
            }

            // Neobrađeni rep svakog kanala postaje početak sljedećeg bloka
            for (int ch = 0; ch < _channels; ch++)
                Array.Copy(blockData, ch * _windowSize + _hopSize, _inputHistory, ch * _windowSize, preserveLen);

            return blockData;
        }
        // --- Overlap add: akumuliraj novi blok na OLA buffer (po kanalima) ---
        private void OverlapAdd(double[] blockData, int newSamplesCount)
        {
            for (int ch = 0; ch < _channels; ch++)
            {
                // Ostatak prethodnih blokova pomakni za _hopSize (prvi hop je već zapisan)
                int shiftLen = _windowSize - _hopSize;
                Array.Copy(_overlapBuffer, ch * _windowSize + _hopSize, _overlapBuffer, ch * _windowSize, shiftLen);
                Array.Clear(_overlapBuffer, ch * _windowSize + shiftLen, _hopSize);

                // Overlap add: prvih _hopSize ide odmah na izlaz, ostatak držimo u overlap bufferu
                for (int i = 0; i < _windowSize; i++)
                    _overlapBuffer[ch * _windowSize + i] += blockData[ch * _windowSize + i];
            }
        }
        // --- Zapiši _hopSize uzoraka na izlaz i očisti OLA buffer po kanalima ---
        private int WriteHopToOutput(byte[] outputBuffer, int outOffset, int needed)
        {
            // Capped to the caller's remaining space. For example, with hop 256 stereo (1024
            // bytes) and 300 bytes needed, only 300 are written.
            int bytesToWrite = Math.Min(_hopSize * 2 * _channels, needed);
            int written = 0;
            for (int i = 0; i < _hopSize; i++)
            {
                for (int ch = 0; ch < _channels; ch++)
                {
                    // Output is interleaved by frame, while the overlap buffer holds one block per
                    // channel. With window 1024, stereo, i 3 and ch 1, the code reads bufIdx 1027
                    // and writes byte offset 14.
                    int pos = i * _channels + ch;
                    int bufIdx = ch * _windowSize + i;
                    // Scaled back to the 16-bit range and clamped, so 1.0 becomes 32767 rather
                    // than wrapping.
                    byte[] sampleBytes = BitConverter.GetBytes((short)MathExtensions.Clamp(_overlapBuffer[bufIdx] * 32768.0, -32768.0, 32767.0));
                    int idx = outOffset + pos * 2;
                    // Positions past the limit are skipped and keep their values in the overlap
                    // buffer, because only written positions are zeroed.
                    if (idx + 2 > outOffset + bytesToWrite) break;
                    Buffer.BlockCopy(sampleBytes, 0, outputBuffer, idx, 2);
                    written += 2;
                    // Očisti zapisanu poziciju u OLA bufferu
                    _overlapBuffer[bufIdx] = 0;
                }
            }
            return written;
        }

        // --- FFT i IFFT ---
        private void PerformFftIfft(double[] blockData)
        {
            for (int ch = 0; ch < _channels; ch++)
            {
            System.Runtime.InteropServices.Marshal.Copy(blockData, ch * _windowSize, _fftInput.Handle, _windowSize);

            _planFwd.Execute();

            // FFTW transforms are unscaled, so forward plus inverse multiplies every value by
            // _windowSize. Read divides by it afterwards.
            _planInv.Execute();

            System.Runtime.InteropServices.Marshal.Copy(_fftInput.Handle, blockData, ch * _windowSize, _windowSize);
            }
        }

        // --- Primijeni window (analysis ili synthesis, mora biti lengtha _windowSize) ---
        private void ApplyWindow(double[] data, double[] window)
        {
            // The window is applied to every block of window length, so each channel block is
            // weighted.
            for (int i = 0; i < data.Length; i++)
                data[i] *= window[i % window.Length];
        }

        // --- Konverzija ---
        private double[] ByteArrayToDouble(byte[] src, int length)
        {
            // A trailing odd byte is ignored. -32768 maps to -1.0 and 32767 maps to just under
            // 1.0.
            int samples = length / 2;
            double[] dst = new double[samples];
            for (int i = 0; i < samples; i++)
            {
                short v = BitConverter.ToInt16(src, i * 2);
                dst[i] = v / 32768.0;
            }
            return dst;
        }

        // Otvori fajl
        public override int Open(string path)
        {
            return _innerFile.Open(path);
        }
        // Zatvori fajl i oslobodi FFTW planove
        public override int Close()
        {
            // The plans are destroyed here, so this instance cannot transform audio after Close.
            fftwlib.fftw.destroy_plan(_planFwd.Handle);
            fftwlib.fftw.destroy_plan(_planInv.Handle);
            return _innerFile.Close();
        }

        // Seek u fajlu
        public override bool Seek(float whereTo)
        {
            // Only the inner file moves. The overlap buffer keeps whatever it held before the
            // seek.
            return _innerFile.Seek(whereTo);
        }

        // Informacije o fajlu
        public override int GetInfo(out WaveInfo waveInfo)
        {
            return _innerFile.GetInfo(out waveInfo);
        }

        // Da li je fajl otvoren
        public override bool IsOpened
        {
            get { return _innerFile.IsOpened; }
        }
    }
}
