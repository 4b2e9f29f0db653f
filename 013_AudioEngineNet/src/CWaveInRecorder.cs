using System;
using System.Runtime.InteropServices;
using System.Threading;
using NLog;

namespace AudioEngineNet
{
    /// <summary>
    /// Records audio from wave input device (e.g, microphone).
    /// Output stream has dynamic length which length is determined by supplied one.
    /// </summary>
    public class CWaveInRecorder : AudioFileBase
    {
        #region P/Invoke

        // Wave header structure

        [StructLayout(LayoutKind.Sequential)]
        private struct WAVEHDR
        {
            public IntPtr lpData;
            public uint dwBufferLength;
            public uint dwBytesRecorded;
            public IntPtr dwUser;
            public uint dwFlags;
            public uint dwLoops;
            public IntPtr lpNext;
            public IntPtr reserved;
        }
        // Wave input callback delegate
        private delegate void WaveInProc(IntPtr hWaveIn, uint uMsg, IntPtr dwInstance, IntPtr waveHeader, IntPtr dwParam2);
        // Callback flags
        private const int CALLBACK_FUNCTION = 0x00030000;

        // Wave input device handle
        private IntPtr _hDevice;
        private int _deviceId;
        private WaveInProc _waveInProc;

        private bool _isRecording;
        private Thread _recordingThread;
        private ManualResetEvent _recordingStarted;
        private ManualResetEvent _recordingError;
        private AutoResetEvent _bufferDone;
        private ManualResetEvent _stopRecording;

        // Buffer management
        private byte[] _buffers;
        private GCHandle _bufferHandle;
        private IntPtr[] _waveHeaderPtrs;
        private int _bufferCount;
        private int _bufferSize;
        private int _currentReadBuffer;
        private int _currentReadOffset;
        private int _currentWriteBuffer;
        private object _bufferLock;
        private long[] _bytesRecorded;

        private const int WAVE_MAPPER = -1;
        private const int WAVE_FORMAT_PCM = 1;
        private const int DEFAULT_BUFFER_COUNT = 3;
        private const int DEFAULT_BUFFER_SIZE = 8192;
        // MMSYSERR codes
        private const int MMSYSERR_NOERROR = 0;
        private const int WAVERR_STILLPLAYING = 33;

        [DllImport("winmm.dll", EntryPoint = "waveInOpen")]
        private static extern int waveInOpen(out IntPtr hWaveIn, int deviceId, IntPtr wfx,
    WaveInProc callback, IntPtr instance, int flags);

        [DllImport("winmm.dll", EntryPoint = "waveInPrepareHeader")]
        private static extern int waveInPrepareHeader(IntPtr hWaveIn, IntPtr pwh, int size);

        [DllImport("winmm.dll", EntryPoint = "waveInUnprepareHeader")]
        private static extern int waveInUnprepareHeader(IntPtr hWaveIn, IntPtr pwh, int size);

        [DllImport("winmm.dll", EntryPoint = "waveInAddBuffer")]
        private static extern int waveInAddBuffer(IntPtr hWaveIn, IntPtr pwh, int size);

        [DllImport("winmm.dll", EntryPoint = "waveInStart")]
        private static extern int waveInStart(IntPtr hWaveIn);

        [DllImport("winmm.dll", EntryPoint = "waveInStop")]
        private static extern int waveInStop(IntPtr hWaveIn);

        [DllImport("winmm.dll", EntryPoint = "waveInReset")]
        private static extern int waveInReset(IntPtr hWaveIn);

        [DllImport("winmm.dll", EntryPoint = "waveInClose")]
        private static extern int waveInClose(IntPtr hWaveIn);

        #endregion

        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Constructor.
        /// </summary>
        public CWaveInRecorder()
        {
            _bufferCount = DEFAULT_BUFFER_COUNT;
            _bufferSize = DEFAULT_BUFFER_SIZE;
            _deviceId = WAVE_MAPPER;
            _bufferLock = new object();
            _recordingStarted = new ManualResetEvent(false);
            _recordingError = new ManualResetEvent(false);
            _bufferDone = new AutoResetEvent(false);
            _stopRecording = new ManualResetEvent(false);
            _bytesRecorded = new long[_bufferCount];
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~CWaveInRecorder()
        {
            Close();
        }

        /// <summary>
        /// Opens file.
        /// </summary>
        /// <param name="path">URI-like string. "wavein://..."</param>
        /// <returns>Result.</returns>
        public override int Open(string path)
        {
            if (_isOpened)
                return -1;

            // Check protocol
            string protocol = "wavein://";
            if (!path.StartsWith(protocol))
                return -1;

            // Split parameters
            string[] parameters = path.Substring(protocol.Length).Split(';');
            // Nine semicolon-separated integers are expected: format tag, channels, sample rate,
            // average bytes/sec, block align, bits/sample, extra size, device id, and duration in
            // ms. Any extra fields are ignored.
            if (parameters.Length < 9)
                return -1;

            // Convert parameters
            int[] param = new int[9];
            for (int i = 0; i < 9; ++i)
                if (!int.TryParse(parameters[i], out param[i]))
                    return -1;

            // Check format tag
            if (param[0] != WAVE_FORMAT_PCM)
                return -1;

            // Check number of channels
            int nChannels = param[1];
            if (nChannels < 1 || nChannels > 2)
                return -2;

            // Check sampling rate
            switch (param[2])
            {
                case 8000:
                case 11025:
                case 12000:
                case 16000:
                case 22050:
                case 24000:
                case 32000:
                case 44100:
                case 48000:
                    break;
                default:
                    return -3;
            }

            // Check average bytes/sec param
            if (param[2] * param[4] != param[3])
                return -4;

            // Check bits/sample
            if (param[5] != 8 && param[5] != 16)
                return -5;

            // Check size param
            if (param[6] != 0)
                return -6;

            // Copy parameters
            _waveFormat = new WaveFormatEx()
            {
                FormatTag = (ushort)param[0],
                Channels = (ushort)param[1],
                SamplesPerSec = (uint)param[2],
                AvgBytesPerSec = (uint)param[3],
                BlockAlign = (ushort)param[4],
                BitsPerSample = (ushort)param[5],
                Size = (ushort)param[6]
            };
            // A device id of -1 (WAVE_MAPPER) lets the system choose the input device.
            _deviceId = param[7];

            // Calculate total bytes
            long totalBytes = param[8] * (long)_waveFormat.AvgBytesPerSec / 1000;
            _bytesLeft = totalBytes;
            _totalBytes = totalBytes;

            // Initialize internal resources
            int initResult = Initialize();
            if (initResult != 0)
                return initResult;

            // Start recording
            int startResult = StartRecording();
            // The file counts as opened only after the device has started. A failed start returns
            // the winmm error code.
            if (startResult == 0)
                _isOpened = true;

            // Return result
            return startResult;
        }

        /// <summary>
        /// Closes opened file.
        /// </summary>
        /// <returns>Result.</returns>
        public override int Close()
        {
            // Stop recording
            if (_isOpened)
            {
                StopRecording();

                _isOpened = false;
            }

            // Return result
            return 0;
        }

        /// <summary>
        /// Reads audio stream.
        /// </summary>
        /// <param name="buffer">Buffer for read data.</param>
        /// <param name="count">Bytes to read.</param>
        /// <returns>Read bytes. 0: EOF, negative: Error.</returns>
        public override int Read(byte[] buffer, uint count)
        {
            // Check opened
            if (!_isOpened || !_isRecording)
                return -1;

            // Check EOF
            if (_bytesLeft <= 0)
                return 0;

            // Wait for buffer
            lock (_bufferLock)
            {
                // Waits for the callback to fill the current buffer. PulseAll wakes this wait, and
                // a stop in between makes Read return -1.
                while (_bytesRecorded[_currentReadBuffer] == 0)
                {
                    Monitor.Wait(_bufferLock);
                    if (!_isRecording)
                        return -1;
                }

                // Read
                long readCount = Math.Min(count, (uint)_bytesRecorded[_currentReadBuffer]);
                readCount = Math.Min(readCount, _bytesLeft);
                if (readCount <= 0)
                    return 0;

                // Buffer i occupies bytes i x 8192 up to (i+1) x 8192 of the pinned array. Copying
                // goes on where the previous read of this buffer stopped.
                int offset = _bufferSize * _currentReadBuffer + _currentReadOffset;
                Array.Copy(_buffers, offset, buffer, 0, readCount);

                // Change read buffer
                _bytesRecorded[_currentReadBuffer] -= readCount;
                _currentReadOffset += (int)readCount;
                _bytesLeft -= readCount;
                // The read index moves on only when the buffer is drained, following the order the
                // device fills buffers in. Only then is the buffer given back to the device, so it
                // is never refilled before it has been read.
                if (_bytesRecorded[_currentReadBuffer] == 0)
                {
                    if (!_stopRecording.WaitOne(0))
                        waveInAddBuffer(_hDevice, _waveHeaderPtrs[_currentReadBuffer], Marshal.SizeOf(typeof(WAVEHDR)));
                    _currentReadBuffer = (_currentReadBuffer + 1) % _bufferCount;
                    _currentReadOffset = 0;
                }

                return (int)readCount;
            }
        }

        /// <summary>
        /// Seeks current positions.
        /// </summary>
        /// <param name="whereTo">Position.</param>
        /// <returns>Always false; seeking is not supported.</returns>
        public override bool Seek(float whereTo)
        {
            // Do nothing and return failure
            return false;
        }

        /// <summary>
        /// Initializes device.
        /// </summary>
        private int Initialize()
        {
            // Allocate buffers
            int allBufferSize = _bufferCount * _bufferSize;
            _buffers = new byte[allBufferSize];
            // The array is pinned because the device writes into it asynchronously through lpData
            // pointers. It must stay pinned until the headers are unprepared.
            _bufferHandle = GCHandle.Alloc(_buffers, GCHandleType.Pinned);
            if (!_bufferHandle.IsAllocated)
                return -1;

            // Create wave header for each buffers
            _waveHeaderPtrs = new IntPtr[_bufferCount];
            for (int i = 0; i < _bufferCount; ++i)
            {
                // Headers live in unmanaged memory so their addresses stay fixed while the device
                // owns them.
                _waveHeaderPtrs[i] = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WAVEHDR)));
                WAVEHDR header = new WAVEHDR()
                {
                    lpData = IntPtr.Add(_bufferHandle.AddrOfPinnedObject(), i * _bufferSize),
                    dwBufferLength = (uint)_bufferSize,
                    dwFlags = 0,
                    dwUser = new IntPtr(i)
                };
                Marshal.StructureToPtr(header, _waveHeaderPtrs[i], false);
            }

            // Return success
            return 0;
        }

        /// <summary>
        /// Starts recording.
        /// </summary>
        private int StartRecording()
        {
            // Check already recording
            if (_isRecording)
                return -1;

            // Clear handles
            _recordingStarted.Reset();
            _recordingError.Reset();
            _stopRecording.Reset();

            // Open the input device
            IntPtr pWaveFormat = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WaveFormatEx)));
            try
            {
                Marshal.StructureToPtr(_waveFormat, pWaveFormat, false);
                // The delegate is kept in a field so it stays alive while the native code still
                // holds the callback pointer.
                _waveInProc = WaveInCallback;
                int result = waveInOpen(out _hDevice, _deviceId, pWaveFormat, _waveInProc,
                    IntPtr.Zero, CALLBACK_FUNCTION);
                if (result != MMSYSERR_NOERROR)
                    return result;
            }
            finally
            {
                // The format is freed right after waveInOpen returns.
                Marshal.FreeHGlobal(pWaveFormat);
            }

            // Prepare wave header for each buffers and set
            for (int i = 0; i < _bufferCount; ++i)
            {
                int result = waveInPrepareHeader(_hDevice, _waveHeaderPtrs[i], Marshal.SizeOf(typeof(WAVEHDR)));
                if (result != MMSYSERR_NOERROR)
                    return result;

                result = waveInAddBuffer(_hDevice, _waveHeaderPtrs[i], Marshal.SizeOf(typeof(WAVEHDR)));
                if (result != MMSYSERR_NOERROR)
                    return result;
            }

            // Start recording
            int startResult = waveInStart(_hDevice);
            if (startResult != MMSYSERR_NOERROR)
                return startResult;
            // The flag is set only after waveInStart succeeds, so Read and the callback reject use
            // before a start.
            _isRecording = true;
            _currentReadBuffer = 0;
            _currentReadOffset = 0;
            _currentWriteBuffer = 0;

            // Create recording thread
            _recordingThread = new Thread(RecordingThread);
            _recordingThread.Priority = ThreadPriority.Highest;
            _recordingThread.Start();

            // Return recording started
            return 0;
        }

        /// <summary>
        /// Stops recording.
        /// </summary>
        private void StopRecording()
        {
            if (!_isRecording)
                return;

            // Stop recording
            _stopRecording.Set();

            // Stop and reset return all queued buffers to the callback. The stop event is set
            // first, so those buffers are not re-added. This runs even when the recording thread
            // has already seen the stop event and ended, since the buffers are freed below.
            waveInStop(_hDevice);
            waveInReset(_hDevice);

            // Stop recording thread
            if (_recordingThread != null && _recordingThread.IsAlive)
            {
                _recordingThread.Join();
                _recordingThread = null;
            }

            // Release buffer and wave header
            if (_waveHeaderPtrs != null)
            {
                for (int i = 0; i < _bufferCount; ++i)
                {
                    if (_waveHeaderPtrs[i] != IntPtr.Zero)
                    {
                        // Headers are unprepared before their memory is freed and before the
                        // device is closed.
                        waveInUnprepareHeader(_hDevice, _waveHeaderPtrs[i], Marshal.SizeOf(typeof(WAVEHDR)));
                        Marshal.FreeHGlobal(_waveHeaderPtrs[i]);
                    }
                }
                _waveHeaderPtrs = null;
            }

            if (_bufferHandle.IsAllocated)
                _bufferHandle.Free();

            if (_hDevice != IntPtr.Zero)
            {
                // The device is closed after the buffer is unpinned.
                waveInClose(_hDevice);
                _hDevice = IntPtr.Zero;
            }
            // A thread waiting in Read is woken, so it sees the stop and returns -1.
            lock (_bufferLock)
            {
                _isRecording = false;
                Monitor.PulseAll(_bufferLock);
            }
            _buffers = null;
        }

        /// <summary>
        /// Wave input callback.
        /// </summary>
        /// <param name="hWaveIn">Device channel.</param>
        /// <param name="uMsg">Callback code.</param>
        /// <param name="dwInstance">User specified value.</param>
        /// <param name="waveHeader">Wave header.</param>
        /// <param name="dwParam2">Unused.</param>
        private void WaveInCallback(IntPtr hWaveIn, uint uMsg, IntPtr dwInstance, IntPtr waveHeader, IntPtr dwParam2)
        {
            // Check if a buffer has been filled with input data
            if (uMsg == (uint)Output.WaveMessage.WIM_DATA)
            {
                // Read recorded data and update bytes recorded
                WAVEHDR header = (WAVEHDR)Marshal.PtrToStructure(waveHeader, typeof(WAVEHDR));
                // The index set in Initialize identifies which slot of _buffers was just filled.
                int currentBuffer = header.dwUser.ToInt32();
                lock (_bufferLock)
                {
                    // Read gives a buffer back to the device only once it is drained, so no unread
                    // part is replaced here.
                    _bytesRecorded[currentBuffer] = header.dwBytesRecorded;
                    Monitor.PulseAll(_bufferLock);
                }

                // Fire event
                _bufferDone.Set();
            }
        }

        /// <summary>
        /// Recording thread.
        /// </summary>
        private void RecordingThread()
        {
            try
            {
                // Wait while no exit signal
                while (!_stopRecording.WaitOne(0))
                    _bufferDone.WaitOne();
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Recording thread error");
                _recordingError.Set();
            }
        }
    }
}
