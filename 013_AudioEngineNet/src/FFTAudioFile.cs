using System;
using System.Runtime.InteropServices;

namespace AudioEngineNet
{
    /// <summary>
    /// A simple manual overlap-add FFT/iFFT processing file. 
    /// Reads from an inner 16-bit PCM IAudioFile, applies 
    /// chunk-based overlap-add with a user-supplied analysis/synthesis window.
    /// </summary>
    public class FFTAudioFile : AudioFileBase
    {
        private readonly IAudioFile _innerFile;
        private readonly int _windowSize;          // typically 512 or bigger
        private readonly int _hopSize;            // typically 50% of windowSize
        private readonly int _channels;
        private readonly double[] _analysisWindow;  // user-specified
        private readonly double[] _synthesisWindow; // user-specified

        private readonly fftwlib.fftw_complexarray _fftInput;  // reused input array
        private readonly fftwlib.fftw_complexarray _fftOutput; // reused output array
        private readonly fftwlib.fftw_plan _fftPlan;           // forward plan
        private readonly fftwlib.fftw_plan _ifftPlan;          // inverse plan

        private readonly int _chunkByteSize;  // bytes read from inner file each iteration
        private double[] _overlapData;        // accumulates leftover from previous chunk
        private double[] _overlapWeight;      // to accumulate synthesis windows
        private double[] _inputHistory;       // previous input samples for the next analysis frame

        public FFTAudioFile(IAudioFile innerFile, int windowSize, double overlapFactor,
                                   double[] analysisWindow, double[] synthesisWindow)
        {
            if (innerFile == null) throw new ArgumentNullException(nameof(innerFile));
            if (analysisWindow == null || synthesisWindow == null)
                throw new ArgumentNullException("windows cannot be null");
            if (analysisWindow.Length != windowSize || synthesisWindow.Length != windowSize)
                throw new ArgumentException("Window arrays must match windowSize");
            if (overlapFactor <= 0.0 || overlapFactor >= 1.0)
                throw new ArgumentException("overlapFactor must be between 0 and 1.");

            _innerFile = innerFile;
            _windowSize = windowSize;
            // Hop is the new-sample count per frame, e.g. windowSize 1024 with overlap 0.5 gives
            // 512.
            _hopSize = (int)(windowSize * (1.0 - overlapFactor));
            if (_hopSize <= 0)
                throw new ArgumentException("HopSize computed to 0 or negative; adjust overlapFactor or windowSize.");

            _innerFile.GetInfo(out var info);
            _channels = info.Channels;

            _analysisWindow = analysisWindow;
            _synthesisWindow = synthesisWindow;

            // Create FFT arrays & plans
            _fftInput = new fftwlib.fftw_complexarray(_windowSize);
            _fftOutput = new fftwlib.fftw_complexarray(_windowSize);

            // Create forward and backward plans once
            _fftPlan = fftwlib.fftw_plan.dft_r2c_1d(
                _windowSize,
                _fftInput,
                _fftOutput,
                fftwlib.fftw_flags.Estimate
            );

            // The inverse plan writes back into _fftInput, so the real output is read from there.
            _ifftPlan = fftwlib.fftw_plan.dft_c2r_1d(
                _windowSize,
                _fftOutput,
                _fftInput,
                fftwlib.fftw_direction.Backward,
                fftwlib.fftw_flags.Estimate
            );

            // For reading HopSize * 2 bytes * channels at a time
            _chunkByteSize = _hopSize * 2 * _channels;
        }

        public override int Read(byte[] buffer, uint count)
        {
            if (!_innerFile.IsOpened)
                return -1;

            // We produce `count` bytes of output. We'll do repeated FFT-chunk reads 
            // until we fill out the buffer or reach EOF on the inner file.
            int totalBytesProduced = 0;
            while (totalBytesProduced < (long)count)
            {
                int bytesNeeded = (int)count - totalBytesProduced;

                // Read the chunk and process FFT
                int bytesRead = ReadChunkFromInnerFile(bytesNeeded, out byte[] chunk);
                if (bytesRead <= 0)
                    break; // EOF or no data

                // Process & do iFFT to produce output samples
                int outSampleBytes = ProcessAndWriteChunk(chunk, bytesRead, buffer, totalBytesProduced, bytesNeeded);
                totalBytesProduced += outSampleBytes;

                // A short chunk means either the output buffer is full or the source is nearly
                // exhausted.
                if (outSampleBytes < bytesRead)
                {
                    // Means we ran out of `count` space or determined partial output
                    break;
                }
            }

            return totalBytesProduced;
        }

        private int ReadChunkFromInnerFile(int bytesNeeded, out byte[] chunkData)
        {
            // Usually we read exactly HopSize * channels * 2 bytes, 
            // but if requested is smaller, adapt
            int readSize = Math.Min(bytesNeeded, _chunkByteSize);
            chunkData = new byte[readSize];
            int bytesRead = _innerFile.Read(chunkData, (uint)readSize);

            // If the read is short, chunkData might have zero or partial fill
            if (bytesRead < readSize)
            {
                if (bytesRead > 0)
                {
                    // Resize to actual bytes read
                    byte[] tmp = new byte[bytesRead];
                    Buffer.BlockCopy(chunkData, 0, tmp, 0, bytesRead);
                    chunkData = tmp;
                }
                else
                {
                    // Null signals no data; callers stop on bytesRead <= 0 before touching it.
                    chunkData = null;
                }
            }

            return bytesRead;
        }

        private int ProcessAndWriteChunk(byte[] chunk, int bytesRead, byte[] outputBuffer, int outOffset, int bytesNeeded)
        {
            // Overlap state is lazily allocated, and reallocated after Seek clears it.
            if (_overlapData == null)
            {
                // Each channel owns a windowSize slice of the buffers, starting at channel *
                // _windowSize.
                _overlapData = new double[_windowSize * _channels];
                _overlapWeight = new double[_windowSize * _channels];
                _inputHistory = new double[_windowSize * _channels];
            }

            // Convert how many samples we can produce (this chunk) => at most HopSize
            int samplesPerChunk = bytesRead / (2 * _channels);
            int samplesToProcess = Math.Min(samplesPerChunk, _hopSize);

            // Output bytes for the samples we will actually produce
            int bytesProduced = Math.Min(samplesToProcess * 2 * _channels, bytesNeeded);

            // Process each channel
            for (int c = 0; c < _channels; c++)
            {
                // ANALYSIS step: fill input array
                double[] channelInput = PrepareAnalysisInput(chunk, c, samplesToProcess);

                // FFT + IFFT step
                double[] channelOut = PerformFftAndIfft(channelInput);

                // Overlap-Add step
                WeightedOverlapAdd(channelOut, c, samplesToProcess);
            }

            // After overlap-add, write out the final data to outputBuffer
            // We'll produce HopSize output if we can fill it naturally. 
            // This data is from the front of _overlapData. 
            for (int i = 0; i < samplesToProcess; i++)
            {
                for (int c = 0; c < _channels; c++)
                {
                    int idxOut = i * _channels + c; // index in final 16-bit sample array
                    int outBytePos = outOffset + idxOut * 2;

                    // Bound check
                    if (outBytePos + 2 - outOffset > bytesProduced)
                        break;

                    int overlapIdx = c * _windowSize + i;
                    double sample = _overlapData[overlapIdx];
                    double w = _overlapWeight[overlapIdx];

                    // Protect from div-by-zero
                    double finalVal = (Math.Abs(w) < 1e-15)
                                            ? 0.0
                                            : sample / w;

                    // Convert to Int16
                    short outSample = (short)MathExtensions.Clamp(finalVal * 32768.0, -32768.0, 32767.0);

                    // Write little-endian 16-bit
                    byte[] tmp = BitConverter.GetBytes(outSample);
                    Buffer.BlockCopy(tmp, 0, outputBuffer, outBytePos, 2);

                    // Clear from overlap so we don't double count
                    _overlapData[overlapIdx] = 0.0;
                    _overlapWeight[overlapIdx] = 0.0;
                }
            }

            // Shift the remaining overlap forward for the next frame
            for (int c = 0; c < _channels; c++)
            {
                int baseIdx = c * _windowSize;
                Array.Copy(_overlapData, baseIdx + samplesToProcess, _overlapData, baseIdx, _windowSize - samplesToProcess);
                Array.Copy(_overlapWeight, baseIdx + samplesToProcess, _overlapWeight, baseIdx, _windowSize - samplesToProcess);
                Array.Clear(_overlapData, baseIdx + _windowSize - samplesToProcess, samplesToProcess);
                Array.Clear(_overlapWeight, baseIdx + _windowSize - samplesToProcess, samplesToProcess);
            }

            // Return how many bytes of 16-bit output we actually wrote
            return bytesProduced;
        }

        private double[] PrepareAnalysisInput(byte[] chunk, int channel, int samplesToProcess)
        {
            // We'll build a "windowSize" array:
            // - The first part is the previous input from _inputHistory
            // - The second part is new from chunk, windowed
            double[] analysisIn = new double[_windowSize];

            // The window starts with windowSize - hop previous input values from the history buffer,
            // followed by new input.
            int overlapStart = _windowSize - _hopSize;
            // Copy leftover
            for (int i = 0; i < overlapStart; i++)
            {
                analysisIn[i] = _inputHistory[channel * _windowSize + i];
            }

            // Fill new samples
            for (int n = 0; n < samplesToProcess; n++)
            {
                int sampleOffset = (n * _channels + channel) * 2;
                if (sampleOffset + 2 <= chunk.Length)
                {
                    short val = BitConverter.ToInt16(chunk, sampleOffset);
                    double doubleVal = val / 32768.0;
                    analysisIn[overlapStart + n] = doubleVal;
                }
                else
                {
                    // Missing input past the chunk end is padded with zeros.
                    analysisIn[overlapStart + n] = 0.0;
                }
            }

            // Keep the unwindowed tail as history for the next frame
            Array.Copy(analysisIn, samplesToProcess, _inputHistory, channel * _windowSize, overlapStart);

            // Apply analysis window
            for (int i = 0; i < _windowSize; i++)
            {
                analysisIn[i] *= _analysisWindow[i];
            }

            return analysisIn;
        }

        private double[] PerformFftAndIfft(double[] inputData)
        {
            Marshal.Copy(inputData, 0, _fftInput.Handle, inputData.Length);

            // Forward
            _fftPlan.Execute();
            // Inverse
            _ifftPlan.Execute();

            double[] realOut = new double[_windowSize];
            Marshal.Copy(_fftInput.Handle, realOut, 0, realOut.Length);

            // The FFTW inverse is unnormalised, returning values windowSize times larger.
            double scale = 1.0 / (double)_windowSize;
            for (int i = 0; i < realOut.Length; i++)
            {
                realOut[i] *= scale;
            }
            return realOut;
        }

        private void WeightedOverlapAdd(double[] outputData, int channel, int samplesToProcess)
        {
            int overlapRemainder = _windowSize - _hopSize;

            // Apply synthesis window and accumulate
            for (int i = 0; i < _windowSize; i++)
            {
                outputData[i] *= _synthesisWindow[i];
            }

            // The first HopSize samples of the accumulation are "ready" output. 
            // The rest stays in _overlapData for the following frames.

            // Add them to _overlapData
            for (int i = 0; i < _windowSize; i++)
            {
                int idx = channel * _windowSize + i;
                _overlapData[idx] += outputData[i];
                _overlapWeight[idx] += _synthesisWindow[i];
            }
        }

        public override int Open(string path)
        {
            return _innerFile.Open(path);
        }

        public override int Close()
        {
            // Clean up
            fftwlib.fftw.destroy_plan(_fftPlan.Handle);
            fftwlib.fftw.destroy_plan(_ifftPlan.Handle);
            return _innerFile.Close();
        }

        public override bool Seek(float whereTo)
        {
            // Drop overlap state from the previous position
            _overlapData = null;
            _overlapWeight = null;
            return _innerFile.Seek(whereTo);
        }

        public override int GetInfo(out WaveInfo waveInfo)
        {
            return _innerFile.GetInfo(out waveInfo);
        }

        public override bool IsOpened => _innerFile.IsOpened;
    }
}
