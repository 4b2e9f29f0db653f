/*
 * Wraps another audio file and streams its 16-bit PCM through a short-time Fourier transform
 * chain, returning the processed PCM from Read. Each loop in Read pulls one hop of interleaved
 * samples from the inner file. For each channel, PrepareAnalysisBlock joins the hop with saved
 * history, and the block is windowed, forward-transformed with FFTW, optionally handed to a
 * frequency-domain processor, inverse-transformed, unwindowed and added into the overlap buffer.
 * WriteHopToOutput then converts the oldest hop of that buffer to PCM, drops the initial half
 * window, spills what does not fit into a pending buffer, and shifts the overlap buffer. Seek
 * clears all of this state, and Close releases the FFTW plans and the inner file.
 */
using System;
using System.IO;
using fftwlib;
using NLog;

namespace AudioEngineNet
{
    public class WeightedOverlapAddAudioFile : AudioFileBase
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        private readonly IAudioFile _innerFile;
        private readonly int _windowSize;
        /// <summary>
        /// Sample frames advanced per step; also the number of new frames requested from the inner
        /// file on each step.
        /// </summary>
        private readonly int _hopSize;
        private readonly int _channels;
        /// <summary>
        /// Has exactly _windowSize entries; it is multiplied in before the FFT and divided out
        /// after the inverse FFT.
        /// </summary>
        private double[] _analysisWindow;

        /// <summary>
        /// Shared by both plans: the r2c plan reads real samples from _fftInput into the spectrum
        /// in _fftOutput, and the c2r plan writes time samples back into _fftInput.
        /// </summary>
        private fftw_complexarray _fftInput;
        private fftw_complexarray _fftOutput;
        private fftw_plan _fftPlan;
        private fftw_plan _ifftPlan;

        /// <summary>
        /// One region of _windowSize doubles per channel, with channel c starting at c*_windowSize,
        /// holding the running overlap-add sum of unwindowed frames.
        /// </summary>
        private double[] _overlapData;
        /// <summary>
        /// Same layout as _overlapData, but only the first windowSize-hop entries of each region
        /// are used. They hold the raw normalized samples that open the next block.
        /// </summary>
        private double[] _inputHistory;
        /// <summary>
        /// Output sample frames still to drop from the start of the stream. It starts at
        /// windowSize/2 and Seek sets it again.
        /// </summary>
        private int _samplesToDiscard;
        // Bytes of the last hop that did not fit the caller's buffer; the next Read returns them
        // first.
        private byte[] _pending;
        /// <summary>
        /// _pendingOffset is the read position in _pending and _pendingCount is the number of bytes
        /// left from that position.
        /// </summary>
        private int _pendingOffset;
        private int _pendingCount;

        /// <summary>
        /// Null when no processor was given; the spectrum then passes through unchanged.
        /// </summary>
        private readonly IFrequencyDomainProcessor _freqProcessor;
        /// <summary>
        /// Stream time of the current frame in seconds, passed to the processor and written to
        /// trace lines.
        /// </summary>
        private double _currentTimeSec;

        /// <summary>
        /// When true, the processor is skipped even if one was supplied.
        /// </summary>
        public bool Direct { get; set; } = false;

        /// <summary>
        /// Copies of the spectrum of the most recently processed channel, taken just before and
        /// just after the processor runs.
        /// </summary>
        public Complex[] WindowBeforeProcessing;
        public Complex[] WindowAfterProcessing;

        // Trace support
        private bool _traceEnabled;
        private string _traceFilePath;
        private int _frameIndex; // increments each processed frame
        private StreamWriter _traceWriter;

        /// <summary>
        /// Requires a window of exactly windowSize entries and an overlapFactor strictly between 0
        /// and 1. It reads the format and channel count from the inner file up front, so each
        /// failed check throws before any FFTW buffer is allocated.
        /// </summary>
        public WeightedOverlapAddAudioFile(
            IAudioFile innerFile,
            int windowSize,
            double overlapFactor,
            double[] analysisWindow,
            IFrequencyDomainProcessor freqProcessor)
        {
            if (innerFile == null)
                throw new ArgumentNullException(nameof(innerFile));
            if (analysisWindow == null)
                throw new ArgumentNullException("Window cannot be null");
            if (analysisWindow.Length != windowSize)
                throw new ArgumentException("Window arrays must match windowSize");

            if (overlapFactor <= 0.0 || overlapFactor >= 1.0)
                throw new ArgumentException("overlapFactor must be between 0 and 1");

            _innerFile = innerFile;

            if (_innerFile.GetFormat(out _waveFormat) != 0)
                throw new ArgumentException("innerFile issue: can't fetch waveFormat");

            _windowSize = windowSize;
            // Example: windowSize 1024 with overlapFactor 0.75 gives (int)(1024*0.25) = 256, and
            // with 0.5 it gives 512.
            _hopSize = (int)(windowSize * (1 - overlapFactor));
            // A tiny window with overlap near 1 truncates the hop to 0, for example windowSize 4
            // with overlapFactor 0.8 gives (int)0.8 = 0.
            if (_hopSize <= 0)
                throw new ArgumentException("hopSize computed to 0 or negative; check overlapFactor/windowSize");

            _innerFile.GetInfo(out var info);
            _channels = info.Channels;

            // Analysis window
            _analysisWindow = analysisWindow;

            if (freqProcessor != null)
            {
                // Frequency domain processor (e.g. BPM detection)
                _freqProcessor = freqProcessor;
                // The processor receives the sample rate and frame size once, before any frame
                // reaches it.
                _freqProcessor.Initialize(_waveFormat.SamplesPerSec, _windowSize);
            }

            // FFTW aligned buffers
            _fftInput = new fftw_complexarray(windowSize);
            _fftOutput = new fftw_complexarray(windowSize);

            // Create r2c plan first
            _fftPlan = fftw_plan.dft_r2c_1d(windowSize, _fftInput, _fftOutput, fftw_flags.Estimate);

            // Create c2r using the actual r2c output layout
            _ifftPlan = fftw_plan.dft_c2r_1d(windowSize, _fftOutput, _fftInput,
                fftw_direction.Backward, fftw_flags.Estimate);

            // Example: windowSize 1024 drops the first 512 output frames, which at overlap 0.5 is
            // one whole hop.
            _samplesToDiscard = windowSize / 2;

            _currentTimeSec = 0;
        }

        /// <summary>
        /// Creates or truncates the trace file with AutoFlush, so each line is on disk as soon as
        /// it is written. Frame numbering restarts at 0, and Read advances it before each hop.
        /// </summary>
        public void EnableTrace(string filePath)
        {
            _traceFilePath = filePath;
            _traceEnabled = true;
            _frameIndex = 0;
            _traceWriter = new StreamWriter(filePath, append: false);
            _traceWriter.AutoFlush = true;
        }

        /// <summary>
        /// Writes one line per call with frame, channel, step and timing, then the values at
        /// indices 0, hop-2, hop-1, hop, len-2 and len-1, skipping any index outside 0..len-1. The
        /// R format keeps full round-trip precision.
        /// </summary>
        private void TraceBuffer(string step, int channel, double[] data, int len, string extra = "")
        {
            if (!_traceEnabled || _traceWriter == null) return;

            _traceWriter.Write($"FRAME {_frameIndex} CHANNEL {channel} STEP {step} ");
            _traceWriter.Write($"len={len} windowSize={_windowSize} hopSize={_hopSize} ");
            _traceWriter.Write($"timeSec={_currentTimeSec:0.000000} {extra} ");

            // a few representative indices
            int[] idxs = { 0, _hopSize - 2, _hopSize - 1, _hopSize, len - 2, len - 1 };
            bool first = true;
            foreach (var idx in idxs)
            {
                if (idx < 0 || idx >= len) continue;
                if (!first) _traceWriter.Write(" ");
                _traceWriter.Write($"i[{idx}]={data[idx]:R}");
                first = false;
            }

            _traceWriter.WriteLine();
        }

        /// <summary>
        /// Same line format as TraceBuffer, but it reads the channel's region of _overlapData
        /// directly.
        /// </summary>
        private void TraceOverlap(string step, int channel)
        {
            if (!_traceEnabled || _traceWriter == null) return;

            int channelOffset = channel * _windowSize;
            int len = _windowSize;

            _traceWriter.Write($"FRAME {_frameIndex} CHANNEL {channel} STEP {step} ");
            _traceWriter.Write($"len={len} windowSize={_windowSize} hopSize={_hopSize} ");
            _traceWriter.Write($"timeSec={_currentTimeSec:0.000000} ");

            int[] idxs = { 0, _hopSize - 2, _hopSize - 1, _hopSize, len - 2, len - 1 };
            bool first = true;
            foreach (var idx in idxs)
            {
                if (idx < 0 || idx >= len) continue;
                int absolute = channelOffset + idx;
                if (!first) _traceWriter.Write(" ");
                _traceWriter.Write($"i[{idx}]={_overlapData[absolute]:R}");
                first = false;
            }

            _traceWriter.WriteLine();
        }

        /// <summary>
        /// Returns -1 when the inner file is closed; otherwise returns the number of bytes placed
        /// in buffer, which is 0 once input is exhausted and nothing is pending. Bytes left over
        /// from the previous call go out first, and if they alone fill count, no new audio is read.
        /// </summary>
        public override int Read(byte[] buffer, uint count)
        {
            if (!_innerFile.IsOpened)
                return -1;

            // Created on the first Read, with one _windowSize region per channel.
            if (_overlapData == null)
                _overlapData = new double[_windowSize * _channels];
            if (_inputHistory == null)
                _inputHistory = new double[_windowSize * _channels];

            int totalOutput = 0;
            if (_pendingCount > 0)
            {
                totalOutput = Math.Min(_pendingCount, (int)count);
                Buffer.BlockCopy(_pending, _pendingOffset, buffer, 0, totalOutput);
                _pendingOffset += totalOutput;
                _pendingCount -= totalOutput;
            }
            // Example: hop 512 in stereo gives 512*2*2 = 2048 bytes per inner read.
            int bytesPerHop = _hopSize * 2 * _channels;

            while (totalOutput < count)
            {
                if (_traceEnabled)
                    _frameIndex++;

                int bytesRemaining = (int)count - totalOutput;
                int bytesNeeded = bytesPerHop;

                byte[] chunk = new byte[bytesNeeded];
                // Exactly one hop is requested per iteration. A result of 0 or less ends the loop
                // before any overlap state changes.
                int bytesRead = _innerFile.Read(chunk, (uint)bytesNeeded);
                if (bytesRead <= 0)
                    break;

                // Partial sample frames at the end are rounded down: 6 bytes in stereo gives 1
                // frame, and fewer than 4 bytes ends the loop.
                int samplesPerChannel = bytesRead / (2 * _channels);
                if (samplesPerChannel <= 0)
                    break;

                // Process per channel
                for (int ch = 0; ch < _channels; ch++)
                {
                    // Every channel's frame must be added into the overlap buffer before
                    // WriteHopToOutput reads and shifts it, which is why writing happens only
                    // after this loop.
                    double[] analysisBlock = PrepareAnalysisBlock(chunk, ch, samplesPerChannel);

                    ApplyWindow(analysisBlock, _analysisWindow);
                    if (_traceEnabled)
                    {
                        // Now length is _windowSize
                        TraceBuffer("AfterWindow", ch, analysisBlock, _windowSize);
                    }

                    PerformFftIfft(analysisBlock, ch);
                    if (_traceEnabled)
                    {
                        TraceBuffer("AfterIFFT", ch, analysisBlock, _windowSize);
                    }

                    // Unwindowing works on a copy, so analysisBlock keeps the inverse-FFT result
                    // as it was traced.
                    double[] outputData = new double[_windowSize];
                    Array.Copy(analysisBlock, outputData, _windowSize);

                    ApplyUnWindow(outputData, _analysisWindow);
                    if (_traceEnabled)
                    {
                        TraceBuffer("AfterUnWindow", ch, outputData, _windowSize);
                    }

                    WeightedOverlapAdd(outputData, ch);
                }

                // The returned value is a byte count. It may be smaller than the bytes read,
                // because the initial discard and the final buffer limit both trim it.
                int bytesWritten = WriteHopToOutput(buffer, totalOutput, bytesRemaining);
                totalOutput += bytesWritten;

                // Example: hop 512 at 44100 Hz advances the time by about 0.0116 s per frame.
                _currentTimeSec += (double)_hopSize / _waveFormat.SamplesPerSec;

                // A short read marks the end of input. The final partial hop has already been
                // zero-padded and emitted, so no further read is attempted in this call.
                if (bytesRead < bytesNeeded)
                    break;
            }

            return totalOutput;
        }

        /// <summary>
        /// Builds one window for a channel. The leading windowSize-hop samples come from this
        /// channel's previous raw input, followed by the new samples normalized to [-1, 1), with
        /// zero padding after them.
        /// </summary>
        private double[] PrepareAnalysisBlock(byte[] chunk, int channel, int samplesPerChannel)
        {
            double[] analysisBlock = new double[_windowSize];

            // Example: windowSize 1024 and hop 256 give 768 history samples at positions 0..767,
            // with up to 256 new samples at 768..1023.
            int overlapCount = _windowSize - _hopSize;

            // Copy overlap from previous frame
            for (int i = 0; i < overlapCount; i++)
            {
                int srcIndex = channel * _windowSize + i;
                analysisBlock[i] = _inputHistory[srcIndex];
            }

            // Fill new samples
            for (int n = 0; n < samplesPerChannel; n++)
            {
                // Samples are interleaved by channel: in stereo, frame 3 of channel 1 sits at byte
                // (3*2+1)*2 = 14.
                int byteOffset = (n * _channels + channel) * 2;
                if (byteOffset + 2 <= chunk.Length)
                {
                    short rawSample = BitConverter.ToInt16(chunk, byteOffset);
                    // Dividing by 32768 maps -32768..32767 onto -1 up to just below 1.
                    analysisBlock[overlapCount + n] = rawSample / 32768.0;
                }
            }

            // Clear padding beyond available input samples
            for (int i = overlapCount + samplesPerChannel; i < _windowSize; i++)
            {
                // This only has entries to clear when the inner read came up short.
                analysisBlock[i] = 0.0;
            }

            // Keep the raw tail of this block as the leading part of the next one
            for (int i = 0; i < overlapCount; i++)
            {
                // Saves positions hop..windowSize-1 of this block, raw and before windowing, so
                // the next block starts with the latest windowSize-hop samples.
                _inputHistory[channel * _windowSize + i] = analysisBlock[i + _hopSize];
            }


            if (_traceEnabled)
                TraceBuffer("PrepareBlock", channel, analysisBlock, _windowSize,
                    $"samplesPerChannel={samplesPerChannel}");

            return analysisBlock;
        }

        private void WeightedOverlapAdd(double[] outputData, int channel)
        {
            for (int n = 0; n < _windowSize; n++)
            {
                int idx = channel*_windowSize + n;
                // Positions that already hold parts of earlier frames accumulate the sum of all
                // overlapping frames.
                _overlapData[idx] += outputData[n];
            }

            if (_traceEnabled)
                TraceOverlap("OverlapAfterAdd", channel);
        }

        /// <summary>
        /// Emits the oldest hop of every channel as interleaved 16-bit PCM at outOffset and returns
        /// how many bytes it wrote, never more than bytesNeeded. Samples past that limit go to
        /// _pending in the same interleaved order, and discarded frames go nowhere. Afterwards each
        /// channel's region shifts left by one hop and its tail is zeroed, ready for the next
        /// frame's add.
        /// </summary>
        private int WriteHopToOutput(byte[] buffer, int outOffset, int bytesNeeded)
        {
            // Example: hop 512 in stereo with only 1000 bytes free gives min(2048, 1000) = 1000.
            int bytesToWrite = Math.Min(_hopSize * 2 * _channels, bytesNeeded);
            int bytesWritten = 0;

            // Trace only channel 0
            double[] frameTrace = _traceEnabled ? new double[_hopSize] : null;

            for (int n = 0; n < _hopSize; n++)
            {
                bool discard = false;
                // Discarding works per sample frame, so all channels of frame n are dropped
                // together.
                if (_samplesToDiscard > 0)
                {
                    discard = true;
                    _samplesToDiscard--;
                }

                for (int ch = 0; ch < _channels; ch++)
                {
                    int idx = ch*_windowSize + n;
                    // Halves the accumulated sum. With overlapFactor 0.5, exactly two frames
                    // overlap at every output position.
                    double overlappedSample = _overlapData[idx] / 2.0;

                    if (frameTrace != null && ch == 0)
                        frameTrace[n] = overlappedSample;

                    // The value is scaled back to 16-bit and clamped: for example, 1.2 becomes
                    // 39321.6 and clamps to 32767.
                    short pcm = (short)MathExtensions.Clamp(overlappedSample * 32768, -32768, 32767);
                    byte[] bytes = BitConverter.GetBytes(pcm);

                    if (!discard)
                    {
                        int outIndex = outOffset + bytesWritten;
                        // The rest of this hop, past the free space, is kept for the next Read.
                        if (outIndex + 2 > outOffset + bytesToWrite)
                        {
                            if (_pending == null)
                                _pending = new byte[_hopSize * 2 * _channels];
                            // Read calls this only after the pending bytes are used up, so the
                            // spill starts again at offset 0.
                            if (_pendingCount == 0)
                                _pendingOffset = 0;
                            Buffer.BlockCopy(bytes, 0, _pending, _pendingOffset + _pendingCount, 2);
                            _pendingCount += 2;
                            continue;
                        }
                        Buffer.BlockCopy(bytes, 0, buffer, outIndex, 2);
                        bytesWritten += 2;
                    }
                }
            }

            if (_traceEnabled && frameTrace != null)
                TraceBuffer("HopOutput", 0, frameTrace, _hopSize);

            int overlapCount = _windowSize - _hopSize;
            for (int ch = 0; ch < _channels; ch++)
            {
                for (int n = 0; n < overlapCount; n++)
                {
                    // Example: windowSize 1024 and hop 256 move entries 256..1023 to 0..767, and
                    // then 768..1023 are cleared.
                    int src = ch * _windowSize + n + _hopSize;
                    int dst = ch * _windowSize + n;
                    _overlapData[dst] = _overlapData[src];
                }
                for (int n = overlapCount; n < _windowSize; n++)
                {
                    int idx = ch * _windowSize + n;
                    _overlapData[idx] = 0.0;
                }

                if (_traceEnabled)
                    TraceOverlap("OverlapAfterShift", ch);
            }

            return bytesWritten;
        }

        private void ApplyWindow(double[] data, double[] window)
        {
            for (int i = 0; i < data.Length; i++)
                data[i] *= window[i];
        }

        private void ApplyUnWindow(double[] data, double[] window)
        {
            for (int i = 0; i < data.Length; i++)
            {
                // Positions where the window is effectively zero, such as both ends of hannWindow,
                // are set to 0 instead of being divided by a near-zero value.
                if (window[i] < 1e-7)
                {
                    data[i] = 0.0;
                    continue;
                }
                data[i] /= window[i];
            }
        }

        /// <summary>
        /// Transforms data forward, lets the processor edit the spectrum in _fftOutput in place,
        /// and then transforms it back into data. FFTW's inverse is unnormalized, so the final loop
        /// divides by windowSize; with no processor, data comes back as its windowed input up to
        /// rounding.
        /// </summary>
        private void PerformFftIfft(double[] data, int channel)
        {
            // Copies the doubles into FFTW's input buffer, which the r2c plan reads as real
            // samples.
            System.Runtime.InteropServices.Marshal.Copy(data, 0, _fftInput.Handle, data.Length);
            _fftPlan.Execute();

            WindowBeforeProcessing = PackFFT(_fftOutput);

            // Feed frequency components to processor
            if (_freqProcessor != null && !Direct)
                _freqProcessor.ProcessFrequencyDomain(_fftOutput, _waveFormat.SamplesPerSec, _windowSize, _currentTimeSec, channel);

            WindowAfterProcessing = PackFFT(_fftOutput);

            // The c2r plan reads _fftOutput and overwrites _fftInput, which is then copied back
            // into data.
            _ifftPlan.Execute();
            System.Runtime.InteropServices.Marshal.Copy(_fftInput.Handle, data, 0, data.Length);

            for (int i = 0; i < data.Length; i++)
                data[i] /= _windowSize;
        }

        /// <summary>
        /// Reads the first min(Length/2+1, Length) bins as interleaved real and imaginary doubles
        /// into a new managed array, so the snapshot stays fixed when FFTW reuses the buffer. For
        /// example, Length 1024 gives 513 bins.
        /// </summary>
        private unsafe Complex[] PackFFT(fftw_complexarray fftOutput)
        {
            int complexCount = Math.Min(fftOutput.Length / 2 + 1, fftOutput.Length);
            Complex[] complexSpectrum = new Complex[complexCount];

            double* fftData = (double*)fftOutput.Handle;

            // FFTW stores outputs as [Re0][Im0][Re1][Im1]...[ReN-1][ImN-1]
            for (int i = 0; i < complexCount; i++)
            {
                double real = fftData[i * 2];       // Real part
                double imag = fftData[i * 2 + 1];   // Imag part
                complexSpectrum[i] = new Complex(real, imag);
            }

            return complexSpectrum;
        }

        public override int Open(string path)
        {
            _isOpened = true;
            return 0;
        }

        /// <summary>
        /// Closes the trace file, destroys both FFTW plans, and returns the inner file's Close
        /// result.
        /// </summary>
        public override int Close()
        {
            if (_traceWriter != null)
            {
                _traceWriter.Dispose();
                _traceWriter = null;
            }

            fftw.destroy_plan(_fftPlan.Handle);
            fftw.destroy_plan(_ifftPlan.Handle);
            return _innerFile.Close();
        }

        /// <summary>
        /// Seeks the inner file first and changes nothing if that fails. On success it clears
        /// overlap sums, input history and pending bytes and sets the start-up discard again, so no
        /// audio from before the seek leaks into the new output. The time is set to whereTo/1000
        /// seconds.
        /// </summary>
        public override bool Seek(float whereTo)
        {
            if (!_innerFile.Seek(whereTo))
                return false;

            // Reset overlap so we don’t bleed samples from old position
            if (_overlapData != null)
                Array.Clear(_overlapData, 0, _overlapData.Length);
            if (_inputHistory != null)
                Array.Clear(_inputHistory, 0, _inputHistory.Length);
            _pendingCount = 0;

            _samplesToDiscard = _windowSize / 2;
            _currentTimeSec = whereTo / 1000.0;
            return true;
        }

        public override int GetInfo(out WaveInfo waveInfo)
        {
            // Rate and channel count pass through unchanged, because output keeps the inner file's
            // interleaved 16-bit layout.
            return _innerFile.GetInfo(out waveInfo);
        }

        public override bool IsOpened => _innerFile.IsOpened;
    }
}
