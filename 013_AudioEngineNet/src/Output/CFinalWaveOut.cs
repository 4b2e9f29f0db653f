/*
 * Plays 16-bit PCM from an IAudioFile through the winmm waveOut API on its own high-priority
 * thread. Before each block is queued, it applies per-channel volume, an optional ramp and an
 * optional fade. Play checks the format, starts WaveOutThread and blocks until that thread signals
 * either an open device or an error. The thread fills a pinned ring of equal-size buffers, each
 * with its own WAVEHDR, in ring order, while the winmm callback counts finished buffers back as
 * free and wakes it. Stop and Fade reach the thread only through events and shared fields.
 * GetEnergy and GetPlayTime read the device position and the ring under _deviceLock, which the
 * thread also holds while tearing these down.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using NLog;

namespace AudioEngineNet.Output
{
public class CFinalWaveOut : IAudioOut
{
    static private readonly Logger Log = LogManager.GetCurrentClassLogger();
    #region Win API constants and structures
    /// <summary>
    /// Callers set wType to TIME_SAMPLES and read the position from uSamples; no other member is
    /// read.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct MMTIME
    {
        public uint wType;
        public uint uSamples;      // read this to get playback position in samples
        public uint uMilliseconds;
    }

    /// <summary>
    /// Sequential layout lets Marshal copy this to and from the unmanaged header that winmm reads.
    /// dwUser holds the buffer's index in the ring.
    /// </summary>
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

    /// <summary>
    /// Signature of the native callback that winmm invokes with WOM_* messages; dwParam1 carries
    /// the WAVEHDR pointer on WOM_DONE.
    /// </summary>
    private delegate void WaveOutProc(IntPtr hwo, uint uMsg, IntPtr dwInstance, IntPtr dwParam1, IntPtr dwParam2);

    [DllImport("winmm.dll", CharSet = CharSet.Auto)]
    private static extern int waveOutOpen(out IntPtr phwo, uint uDeviceID, IntPtr lpFormat, WaveOutProc dwCallback, IntPtr dwInstance, uint dwFlags);
    [DllImport("winmm.dll")]
    private static extern int waveOutPrepareHeader(IntPtr hwo, IntPtr pwh, int cbwh);
    [DllImport("winmm.dll")]
    private static extern int waveOutUnprepareHeader(IntPtr hwo, IntPtr pwh, int cbwh);
    [DllImport("winmm.dll")]
    private static extern int waveOutWrite(IntPtr hwo, IntPtr pwh, int cbwh);
    [DllImport("winmm.dll")]
    private static extern int waveOutReset(IntPtr hwo);
    [DllImport("winmm.dll")]
    private static extern int waveOutClose(IntPtr hwo);
    [DllImport("winmm.dll")]
    private static extern int waveOutGetPosition(IntPtr hwo, ref MMTIME pmmt, int cbmmt);

    /// <summary>
    /// CALLBACK_FUNCTION makes winmm report buffer completion by calling the delegate passed to
    /// waveOutOpen.
    /// </summary>
    private const int CALLBACK_FUNCTION = 0x00030000;
    private const int WAVE_ALLOWSYNC = 0x0002;
    private const int TIME_SAMPLES = 0x0002;
    private const int MMSYSERR_NOERROR = 0;
    private const int WHDR_PREPARED = 0x00000002;
    
    /// <summary>
    /// Holding the delegate in a field keeps it reachable for as long as the object lives, which
    /// the native callback needs because winmm keeps only a function pointer.
    /// </summary>
    private readonly WaveOutProc _waveOutCallback;

    private const int WAVERR_BASE = 32;
    private const int WAVERR_BADFORMAT = (WAVERR_BASE + 0);
    private const int WAVERR_STILLPLAYING = (WAVERR_BASE + 1);
    private const int WAVERR_UNPREPARED = (WAVERR_BASE + 2);
    private const int WAVERR_SYNC = (WAVERR_BASE + 3);
    private const int WAVERR_LASTERROR = (WAVERR_BASE + 3);
    /// <summary>
    /// 65536 is unity gain: samples are scaled by level/65536, so at 32768 a sample of 1000 becomes
    /// 500, and at 65536 it stays unchanged.
    /// </summary>
    private const int VOLUME_MAX = 65536;
    private const int STARTING_FADE_LEVEL = VOLUME_MAX;

    #endregion

    #region Defaults

    /// <summary>
    /// The defaults give a ring of 3 x 8192 = 24576 bytes.
    /// </summary>
    private const int FWO_DEFAULT_BUFFER_COUNT = 3;
    private const int FWO_DEFAULT_BUFFER_SIZE = 0x2000;
    /// <summary>
    /// Caps BufferConfig's buffer count; the same value 16 is also compared against BitsPerSample
    /// in Play and used as a shift in GetEnergy.
    /// </summary>
    private const int OUTPUT_BUFFERS_MAX = 16;

    #endregion

    /// <summary>
    /// uint.MaxValue as device id is winmm's WAVE_MAPPER, so without SetDevice the system chooses
    /// the output device.
    /// </summary>
    public CFinalWaveOut()
    {
        _nBufferCount = FWO_DEFAULT_BUFFER_COUNT;
        _nBufferSize = FWO_DEFAULT_BUFFER_SIZE;
        _nLeftVolume = VOLUME_MAX;
        _nRightVolume = VOLUME_MAX;
        _playStopLock = new object();
        _getEnergyLock = new object();
        _hPlayBackStarted = new ManualResetEvent(false);
        _hPlayBackError = new ManualResetEvent(false);
        _hStop = new ManualResetEvent(false);
        _hFade = new ManualResetEvent(false);
        _hBufferDone = new AutoResetEvent(false);
        _hPlaybackThread = null;
        _nDevice = uint.MaxValue;
        _pAudioOutReport = null;
        _triggerEvent = IntPtr.Zero;
        _ramp = null;
        _logWaveFile = string.Empty;
        _writter = new WavFileWriter();
        _waveOutCallback = WaveOutCallback;
    }

    /// <summary>
    /// If the playback thread is still alive at finalization, it is stopped first, then the wait
    /// handles are released.
    /// </summary>
    ~CFinalWaveOut()
    {
        if (IsPlaying())
            Stop();
        if (_hPlaybackThread != null)
        {
            _hPlaybackThread = null;
        }
        _hPlayBackStarted.Dispose();
        _hPlayBackError.Dispose();
        _hStop.Dispose();
        _hBufferDone.Dispose();
        _hFade.Dispose();
    }

    /// <summary>
    /// Serializes position and ring reads in GetEnergy and GetPlayTime with the playback thread's
    /// teardown of buffers and device handle.
    /// </summary>
    private object _deviceLock = new object();

    /// <summary>
    /// Set volume levels for the left and right channels
    /// </summary>
    /// <param name="Left">Level from 0 - 0x10000 for left channel</param>
    /// <param name="Right">Level from 0 - 0x10000 for right channel</param>
    public void SetVolume(int Left, int Right)
    {
        _nLeftVolume = Left;
        _nRightVolume = Right;
    }

    /// <summary>
    /// Sets a handle to an event to be triggered when sound out is finished
    /// </summary>
    /// <param name="TriggerEvent">Handle to event to be triggered when playback is done</param>
    public void SetTriggerEvent(IntPtr TriggerEvent)
    {
        _triggerEvent = TriggerEvent;
    }

    /// <summary>
    /// Start playing the sound
    /// </summary>
    /// <param name="pAudioFile">Audio source (must be 16-bit PCM, mono or stereo, no compression)</param>
    /// <returns>True on success, false on failure</returns>
    public bool Play(IAudioFile pAudioFile)
    {
        lock (_playStopLock)
        {
            // Rejections record the reason in _lastError and return false before any thread is
            // started.
            if (pAudioFile == null)
            {
                _lastError = FWOError.NoFile;
                return false;
            }
            if (_IsPlaying())
            {
                _lastError = FWOError.Playing;
                return false;
            }

            WaveFormatEx format;
            int nFormatResult = pAudioFile.GetFormat(out format);
            if (nFormatResult != 0 && nFormatResult != 1 && format == null)
            {
                _lastError = FWOError.Format;
                return false;
            }

            // Requires format tag 1 (PCM), one or two channels, and 16 bits per sample, since
            // OUTPUT_BUFFERS_MAX is 16.
            if (format.FormatTag != 1
                || (format.Channels != 1 && format.Channels != 2)
                || format.BitsPerSample != OUTPUT_BUFFERS_MAX)
            {
                _lastError = FWOError.Format;
                return false;
            }

            _pWaveFormat = format;
            _pAudioFile = pAudioFile;
            // Resetting the multiplier keeps a fade that finished on the previous sound from
            // silencing this one.
            _currentFadeMultiplier = 1.0;
            // Notify ramp about the sampling frequency
            if (_ramp != null)
                _ramp.SetSamplingFreq((int)_pWaveFormat.SamplesPerSec);

            // start playback thread
            _hPlayBackStarted.Reset();
            // These are manual-reset events, so signals left over from the previous run must be
            // cleared before the new thread can report.
            _hPlayBackError.Reset();
            _hStop.Reset();
            _hFade.Reset();
            if (_hPlaybackThread != null)
            {
                _hPlaybackThread = null;
            }
            _hPlaybackThread = new Thread(WaveOutThread);
            _hPlaybackThread.Priority = ThreadPriority.Highest;
            _hPlaybackThread.Start();
            // Play blocks here until the thread has either opened the device and built its buffers
            // (index 0) or failed (index 1). On error, the thread has set _lastError and is
            // returning, so Join finishes promptly.
            int nWhichEvent = WaitHandle.WaitAny(new WaitHandle[] { _hPlayBackStarted, _hPlayBackError});
            if (nWhichEvent == 1 /* error */)
            {
                if (_hPlaybackThread != null)
                {
                    _hPlaybackThread.Join();
                }
                _hPlaybackThread = null;
                return false;
            }
            _lastError = FWOError.NoError;

            // Peaks are collected per Play call and start again from zero.
            _nPeakLeft = 0;
            _nPeakRight = 0;

            // handle file logging
            if (_logWaveFile.Length > 0)
            {
                // WriteBuffer copies each queued block into this file only while the writer
                // reports it is open.
                _writter.SetFormat(format);
                _writter.CreateFile(_logWaveFile);
            }

            return true;
        }
    }

    /// <summary>
    /// Stops playback
    /// </summary>
    /// <returns>True on success, false on failure</returns>
    public bool Stop()
    {
        // Shares _playStopLock with Play and Fade, so a new Play cannot start while this call is
        // still joining the old thread.
        lock (_playStopLock)
        {
            if (!_IsPlaying())
            {
                _lastError = FWOError.NotPlaying;
                return false;
            }
            // The event wakes the thread from WaitForFreeBuffer or is seen after its current
            // block. Join returns only after the thread has reset and closed the device and called
            // SoundDone.
            _hStop.Set();
            if (_hPlaybackThread != null)
            {
                _hPlaybackThread.Join();
                _hPlaybackThread = null;
            }
            return true;
        }
    }

    /// <summary>
    /// Checks if still playing
    /// </summary>
    /// <returns></returns>
    public bool IsPlaying()
    {
        lock (_playStopLock)
        {
            return _IsPlaying();
        }
    }

    /// <summary>
    /// Set channel number
    /// </summary>
    /// <param name="Channel">Channel number</param>
    public void SetChannel(int Channel)
    {
        _nChannel = Channel;
    }

    private int _nPeakLeft;
    private int _nPeakRight;

    /// <summary>
    /// Get current energy levels
    /// </summary>
    /// <param name="Left">Left channel energy level on success, 0 if not playing back</param>
    /// <param name="Right">Right channel energy level on success, 0 if not playing back</param>
    public void GetEnergy(out int Left, out int Right)
    {
        lock (_deviceLock)
        {
            // Returns zeros unless the thread is alive and has signalled that its device and
            // buffers exist.
            if (!_IsPlaying() || !_hPlayBackStarted.WaitOne(0))
            {
                Right = 0;
                Left = 0;
            }
            else
            {
                // get current position
                var mmtime = new MMTIME();
                mmtime.wType = TIME_SAMPLES;
                // The position is in sample frames since the device was opened, so it advances in
                // step with the ring.
                waveOutGetPosition(_hDevice, ref mmtime, Marshal.SizeOf(typeof(MMTIME)));
                if (_buffers == null || _pWaveFormat == null)
                {
                    Right = 0;
                    Left = 0;
                    return;
                }

                int channels = _pWaveFormat.Channels;
                int bytesPerFrame = channels * _pWaveFormat.BitsPerSample / 8;
                int ringLength = _nBufferCount * _nBufferSize;
                if (bytesPerFrame <= 0 || ringLength <= 0)
                {
                    Right = 0;
                    Left = 0;
                    return;
                }

                // Maps the frame position onto a byte offset in the ring. For example, with stereo
                // 16-bit (4 bytes per frame), the default 24576-byte ring and uSamples 10000,
                // 40000 % 24576 gives offset 15424.
                int playbackByteOffset = (int)((long)mmtime.uSamples * bytesPerFrame % ringLength);
                int frameCount = ENERGY_WINDOW_FRAMES;
                // The window is capped at the ring's frame count so it never covers the same bytes
                // twice; with defaults, 6144 frames allow the full 1024.
                int ringFrameCount = ringLength / bytesPerFrame;
                if (frameCount > ringFrameCount)
                    frameCount = ringFrameCount;

                long leftSquare = 0;
                long rightSquare = 0;
                // The window ends at the playback offset and is wrapped back into the ring.
                // Continuing the example, 15424 - 1024*4 = 11328.
                int offset = playbackByteOffset - frameCount * bytesPerFrame;
                while (offset < 0)
                    offset += ringLength;
                for (int i = 0; i < frameCount; i++)
                {
                    short leftSample = ReadRingSample(offset, ringLength);
                    // Each square is shifted down by 16 bits to keep the sum small. For example,
                    // 16384² >> 16 = 4096, and a full-scale 32767 contributes 16383.
                    leftSquare += (leftSample * leftSample) >> OUTPUT_BUFFERS_MAX;
                    if (channels == 2)
                    {
                        // In a stereo frame, the right sample sits 2 bytes after the left one.
                        short rightSample = ReadRingSample(offset + 2, ringLength);
                        rightSquare += (rightSample * rightSample) >> OUTPUT_BUFFERS_MAX;
                    }
                    offset += bytesPerFrame;
                    if (offset >= ringLength)
                        offset -= ringLength;
                }

                // Guards the division when the ring holds no whole frame.
                if (frameCount == 0)
                    frameCount = 1;
                Left = (int)(leftSquare / frameCount);
                // Mono sources report the same value for both channels.
                Right = channels == 2 ? (int)(rightSquare / frameCount) : Left;
                // Peaks keep the highest energy seen since Play; GetPeak returns them without
                // taking any lock.
                if (_nPeakLeft < Left) _nPeakLeft = Left;
                if (_nPeakRight < Right) _nPeakRight = Right;
            }
        }
    }

    public void GetPeak(out int PeakLeft, out int PeakRight)
    {
        PeakLeft = _nPeakLeft;
        PeakRight = _nPeakRight;
    }


    /// <summary>
    /// Fade out currently playing sound
    /// </summary>
    /// <returns></returns>
    public bool Fade()
    {
        // Default fade: linear over one second.
        return Fade(1f, 1f);
    }

    /// <summary>EX — fade varijanta sa parametrima (FadeDuration u sekundama, FadeType: 1 linearni, 0..1 eksponencijalni)
    /// </summary>
    public bool Fade(float fadeDuration, float fadeType)
    {
        lock (_playStopLock)
        {
            if (!_IsPlaying())
            {
                _lastError = FWOError.NotPlaying;
                return false;
            }

            // While a fade is already running, another request is ignored and still returns true.
            if (!_hFade.WaitOne(0))
            {
                // Odredi tip fade-a
                if (fadeType == 1.0f)
                {
                    // Linearni fade
                    _isLinearFade = true;
                    // Linear: the multiplier drops by 1/totalSamples per frame. For example, 1 s
                    // at 44100 Hz gives a step of 1/44100 over 44100 frames, and a duration of 0
                    // becomes one frame.
                    int totalSamples = (int)(fadeDuration * _pWaveFormat.SamplesPerSec);
                    if (totalSamples <= 0) totalSamples = 1;
                    _fadeStepPerSample = 1.0 / totalSamples;
                    _fadeSamplesRemaining = totalSamples;
                }
                else if (fadeType > 0.0f && fadeType < 1.0f)
                {
                    // Exponencijalni fade
                    _isLinearFade = false;
                    double sampleRate = _pWaveFormat.SamplesPerSec;

                    // Exponential: the per-frame factor is fadeType^(1/rate), so the multiplier
                    // reaches fadeType after one second of frames.
                    _fadeGeometricFactor = Math.Pow(fadeType, 1.0 / sampleRate);

                    // Traži broj uzoraka da snizimo volume do 1% od originalnog
                    double logFactor = Math.Log(_fadeGeometricFactor);
                    // Counts frames until the multiplier reaches 1%. For example, fadeType 0.5 at
                    // 48000 Hz gives ceil(48000 * log2(100)) = 318906 frames, about 6.64 s.
                    int totalSamples = (int)(Math.Ceiling(Math.Log(0.01) / logFactor));
                    _fadeSamplesRemaining = totalSamples;
                }
                else
                {
                    // A fadeType of 0 or less, or above 1, is rejected.
                    _lastError = FWOError.Params;
                    return false;
                }

                // The playback thread picks up _isFading and the new parameters when it processes
                // its next block.
                _currentFadeMultiplier = 1.0;
                _isFading = true;
                _hFade.Set();
            }
            return true;
        }
    }

    /// <summary>
    /// Set reporting interface
    /// </summary>
    /// <param name="pAudioOutReport">Reporting interface</param>
    public void SetReporting(IAudioOutReport pAudioOutReport)
    {
        _pAudioOutReport = pAudioOutReport;
    }

    /// <summary>
    /// Configure buffering (only valid if not playing)
    /// </summary>
    /// <param name="Count">Number of buffers</param>
    /// <param name="Size">Buffer size in bytes</param>
    /// <returns></returns>
    public bool BufferConfig(int Count, int Size)
    {
        lock (_playStopLock)
        {
            if (_IsPlaying())
            {
                _lastError = FWOError.Playing;
                return false;
            }

            // Count must be 2 to 16. Size must be a multiple of 4, so stereo frames never straddle
            // buffers, and at least 1024 bytes.
            if (Count < 2 || ((Size % 4) != 0) || Size < ENERGY_WINDOW_FRAMES ||
                Count > OUTPUT_BUFFERS_MAX)
            {
                _lastError = FWOError.Params;
                return false;
            }

            // Takes effect on the next Play, when the thread allocates the ring from these values.
            _nBufferCount = Count;
            _nBufferSize = Size;
            return true;
        }
    }

    /// <summary>
    /// Sets output device index
    /// </summary>
    /// <param name="Device">Device index</param>
    public void SetDevice(uint Device)
    {
        // Used only when the next playback opens the device.
        _nDevice = Device;
    }

    /// <summary>
    /// Returns the last encountered error
    /// </summary>
    /// <returns>Error code</returns>
    public FWOError GetLastError()
    {
        return _lastError;
    }

    /// <summary>
    /// Returns current playing time in ms
    /// </summary>
    /// <returns></returns>
    public int GetPlayTime()
    {
        lock (_deviceLock)
        {
            // Returns 0 before the device is open or after it has been torn down.
            if (!_IsPlaying() || !_hPlayBackStarted.WaitOne(0) || _hDevice == IntPtr.Zero)
            {
                return 0;
            }
            // get current position
            var mmtime = new MMTIME();
            mmtime.wType = TIME_SAMPLES;
            waveOutGetPosition(_hDevice, ref mmtime, Marshal.SizeOf(typeof(MMTIME)));
            // Frames divided by rate, in milliseconds; for example, 22050 frames at 44100 Hz gives
            // 500.
            return (int)((mmtime.uSamples / (float)_pWaveFormat.SamplesPerSec) * 1000f);
        }
    }

    /// <summary>
    /// Returns currently set ramp
    /// </summary>
    /// <returns></returns>
    public IVolumeRamp GetRamp()
    {
        return _ramp;
    }

    /// <summary>
    /// Sets new volume ramp
    /// </summary>
    /// <param name="Ramp">IVolumeRamp interface implementation</param>
    public void SetRamp(IVolumeRamp Ramp)
    {
        _ramp = Ramp;
    }

    /// <summary>
    /// Log wave file name
    /// </summary>
    /// <param name="LogWaveFileName"></param>
    public void SetLogWaveFileName(string LogWaveFileName)
    {
        _logWaveFile = LogWaveFileName;
    }

    #region Private methods and members

    /// <summary>
    /// Private helper for checking if audio output is playing right NOW
    /// </summary>
    /// <returns>True if playing, false if not</returns>
    private bool _IsPlaying()
    {
        // Playing means the playback thread exists and is still running, including its teardown
        // phase.
        if (_hPlaybackThread == null)
            return false;
        return _hPlaybackThread.IsAlive;
    }

    /// <summary>
    /// Playback thread
    /// </summary>
    private void WaveOutThread()
    {
        int i;
        bool stopSignaled = false;

        // init wave format structure
        IntPtr waveFormatPtr = WaveFormatMarshal.Allocate(_pWaveFormat);
        // The unmanaged format block is freed whether or not the open succeeds.
        try
        {
            // The result is kept in _mmres. On failure, the error event lets the blocked Play call
            // return false.
            _mmres = waveOutOpen(out _hDevice, _nDevice, waveFormatPtr, _waveOutCallback, IntPtr.Zero, CALLBACK_FUNCTION | WAVE_ALLOWSYNC);
        }
        finally
        {
            Marshal.FreeHGlobal(waveFormatPtr);
        }
        if (_mmres != MMSYSERR_NOERROR)
        {
            _lastError = FWOError.Device;
            _hPlayBackError.Set();
            return;
        }

        // setup buffers
        int totalBufferBytes = _nBufferCount * _nBufferSize;
        // A single array is pinned so its address stays fixed while winmm reads from it. GetEnergy
        // reads the same bytes as one ring.
        _buffers = new byte[totalBufferBytes];
        _bufferMemoryHandle = GCHandle.Alloc(_buffers, GCHandleType.Pinned);

        if (_buffers == null || !_bufferMemoryHandle.IsAllocated)
        {
            _lastError = FWOError.Memory;
            _hPlayBackError.Set();
            return;
        }

        _waveHeaderPtrs = new IntPtr[_nBufferCount];
        for (var buffer = 0; buffer < _nBufferCount; ++buffer)
        {
            // Each header lives in unmanaged memory so winmm can keep its pointer between write
            // and completion. Buffer k points at offset k*size; with defaults, buffer 2 starts at
            // byte 16384.
            _waveHeaderPtrs[buffer] = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WAVEHDR)));
            WAVEHDR hdr = new WAVEHDR();
            hdr.lpData = IntPtr.Add(_bufferMemoryHandle.AddrOfPinnedObject(), buffer * _nBufferSize);
            hdr.dwBufferLength = (uint)_nBufferSize;
            hdr.dwFlags = 0;
            hdr.dwUser = (IntPtr)buffer;
            hdr.lpNext = IntPtr.Zero;
            hdr.reserved = IntPtr.Zero;
            hdr.dwBytesRecorded = 0;
            Marshal.StructureToPtr(hdr, _waveHeaderPtrs[buffer], false);
        }

        // All buffers start free and writing starts at slot 0. Setting the started event releases
        // Play.
        _nFreeBuffers = _nBufferCount;
        _nNextToWriteTo = 0;
        _bInputExhausted = false;
        _hPlayBackStarted.Set();
        stopSignaled = false;

        do
        {
            // False means stop was signalled while waiting, which ends the loop.
            if (!WaitForFreeBuffer(ref stopSignaled))
            {
                break;
            }

            // The next slot is prepared each time before it is filled. If preparation fails, stop
            // is treated as signalled so the device is reset below.
            if (!PrepareBuffer(_nNextToWriteTo))
            {
                // nema svrhe handle-ati - na kraju se uvijek desi ovo
                stopSignaled = true;
                break;
            }

            // If the source is exhausted, nothing is queued for this slot, and the loop ends after
            // this pass.
            ReadData();
            if (!_bInputExhausted)
            {
                Log.Debug("input read ok");

                ProcessVolume();

                WriteBuffer();
            }
            else
            {
                Log.Debug("input exhausted");
            }
            // Stop is checked after each block, so at most one more block is queued after Stop is
            // called.
            stopSignaled = stopSignaled || _hStop.WaitOne(0);
            Log.Debug("stopSignaled={0}  inputExhausted={1}", stopSignaled, _bInputExhausted);
        } while (!stopSignaled && !_bInputExhausted);

        // waveOutReset hands back every queued buffer through WOM_DONE. Without it, as on natural
        // end of input, the queued audio plays out before teardown.
        if (stopSignaled)
        {
            waveOutReset(_hDevice);
        }
        // Teardown waits until every queued buffer has come back. Each completion raises
        // _hBufferDone, and the count is rechecked after every wake.
        while (_nFreeBuffers < _nBufferCount)
            _hBufferDone.WaitOne();

        // Under _deviceLock, so GetEnergy and GetPlayTime never read freed buffers or a closed
        // handle; they see _buffers null or _hDevice zero instead.
        lock (_deviceLock)
        {
            // stop playing and close device
            for (i = 0; i < _nBufferCount; ++i)
            {
                UnprepareBuffer(i);
            }
            foreach (var whdr in _waveHeaderPtrs)
            {
                Marshal.FreeHGlobal(whdr);
            }
            _waveHeaderPtrs = null;
            if (_bufferMemoryHandle.IsAllocated)
            {
                _bufferMemoryHandle.Free();
            }
            _buffers = null;

            waveOutClose(_hDevice);
            _hDevice = IntPtr.Zero;
        }

        // The source is closed and dropped when playback ends, whether by stop, error or
        // exhaustion.
        if (_pAudioFile != null)
        {
            _pAudioFile.Close();
            _pAudioFile = null;
        }

        if (_logWaveFile.Length > 0)
        {
            _writter.CloseFile();
        }

        // Clearing the started event makes position queries return zero from now on.
        _hPlayBackStarted.Reset();

        // Notify callers
        if (_pAudioOutReport != null)
            _pAudioOutReport.SoundDone(_nDevice, _nChannel);

        Log.Debug("playback thread exiting");
    }

    /// <summary>
    /// WaveOut callback
    /// </summary>
    /// <param name="hwo"></param>
    /// <param name="uMsg"></param>
    /// <param name="dwInstance"></param>
    /// <param name="dwParam1"></param>
    /// <param name="dwParam2"></param>
    private void WaveOutCallback(IntPtr hwo, uint uMsg, IntPtr dwInstance, IntPtr dwParam1, IntPtr dwParam2)
    {
        // Runs on a winmm thread. Only WOM_DONE is handled; it returns one buffer to the free
        // count with Interlocked because the playback thread decrements the same counter.
        if (uMsg == (uint)WaveMessage.WOM_DONE)
        {
            // mark a buffer as free
            var pwh = (WAVEHDR)Marshal.PtrToStructure(dwParam1, typeof(WAVEHDR));
            var completedBufferIndex = pwh.dwUser.ToInt32();
            Interlocked.Increment(ref _nFreeBuffers);
            _hBufferDone.Set();
        }
    }

    /// <summary>
    /// Prepare wave buffer for writing
    /// </summary>
    /// <param name="bufferIndex"></param>
    /// <returns></returns>
    private bool PrepareBuffer(int bufferIndex)
    {
        // Failure sets _hStop as well, so Stop, Fade and the loop all see playback as ending.
        var headerPtr = _waveHeaderPtrs[bufferIndex];

        // prepare this buffer
        if (waveOutPrepareHeader(_hDevice, headerPtr, Marshal.SizeOf(typeof(WAVEHDR))) != 0)
        {
            _hStop.Set();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Unprepare given buffer
    /// </summary>
    /// <param name="bufferIndex"></param>
    private void UnprepareBuffer(int bufferIndex)
    {
        // Only headers still flagged as prepared are unprepared.
        var headerPtr = _waveHeaderPtrs[bufferIndex];
        var wh = (WAVEHDR)Marshal.PtrToStructure(headerPtr, typeof(WAVEHDR));
        if ((wh.dwFlags & WHDR_PREPARED) != 0)
        {
            waveOutUnprepareHeader(_hDevice, headerPtr, Marshal.SizeOf(typeof(WAVEHDR)));
        }
    }

    /// <summary>
    /// Wait (if needed) for a free buffer or to stop playback
    /// </summary>
    /// <param name="bStopSignaled">Returns true if stop has been signaled</param>
    /// <returns>True if got a buffer, false if not</returns>
    private bool WaitForFreeBuffer(ref bool bStopSignaled)
    {
        //
        // Wait until we have a spare buffer or playback should stop
        //
        while (_nFreeBuffers == 0 && !bStopSignaled)
        {
            // Index 0 is stop and ends the wait. A buffer-done signal loops back to recheck the
            // free count, because one signal can stand for several completions.
            int which = WaitHandle.WaitAny(new WaitHandle[] {_hStop, _hBufferDone});
            if (which == 0)
            {
                bStopSignaled = true;
                return false;
            }
        }
        // Stop is not tested when a buffer is already free, so in that case it is only noticed at
        // the loop's end-of-block check.
        if (bStopSignaled)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reads data from source to a buffer
    /// </summary>
    private void ReadData()
    {
        // Reads up to one buffer's worth into a temporary array, then copies it into the current
        // slot's slice of the pinned ring.
        var buffer = new byte[_nBufferSize];

        var bytesRead = _pAudioFile.Read(buffer, (uint)_nBufferSize);
        Log.Debug("audioFile.Read() got us {0} bytes", bytesRead);
        var headerPtr = _waveHeaderPtrs[_nNextToWriteTo];
        var wh = (WAVEHDR)Marshal.PtrToStructure(headerPtr, typeof(WAVEHDR));
        // A read of zero or fewer bytes ends the input and leaves this slot empty.
        if (bytesRead <= 0)
        {
            _bInputExhausted = true;
            wh.dwBufferLength = 0;
        }
        else
        {
            Marshal.Copy(buffer, 0, wh.lpData, bytesRead);
            // A short read shortens only this block, because the length is set again on every
            // read.
            wh.dwBufferLength = (uint)bytesRead;
        }

        Marshal.StructureToPtr(wh, headerPtr, false);
    }
                
    /// <summary>
    /// Applies volume, ramp and fade to the current buffer
    /// </summary>
    private void ProcessVolume()
    {
        // The block length comes from the header that ReadData just wrote.
        var headerPtr = _waveHeaderPtrs[_nNextToWriteTo];
        var wh = (WAVEHDR)Marshal.PtrToStructure(headerPtr, typeof(WAVEHDR));
        var bytesRead = wh.dwBufferLength;

        if (bytesRead == 0)
        {
            return;
        }

        // process volume level

        bool bStereo = _pWaveFormat.Channels == 2;
        int nBytePerSample = bStereo ? 4 : 2;
        var nTotalSamples = (int)bytesRead / nBytePerSample;
        // The samples are processed in a managed copy and written back to the ring afterwards.
        byte[] buffer = new byte[(int)bytesRead];
        Marshal.Copy(wh.lpData, buffer, 0, (int)bytesRead);

        // The ramp level is read once per block, so ramp changes take effect block by block.
        int rampLevel = _ramp != null ? _ramp.GetCurrentVolume() : VOLUME_MAX;
        int i = 0;
        int tickSampleCount = 0;
        while (i < bytesRead)
        {
            if (bStereo)
            {
                short old_sample_left = BitConverter.ToInt16(buffer, i);
                short old_sample_right = BitConverter.ToInt16(buffer, i + 2);
                short new_sample_left;
                short new_sample_right;

                // The fade multiplier is applied before channel volume and ramp, and it advances
                // once per frame, not per channel.
                if (_isFading)
                {
                    old_sample_left = (short)(old_sample_left * _currentFadeMultiplier);
                    old_sample_right = (short)(old_sample_right * _currentFadeMultiplier);
                    tickSampleCount = 1; // 1 frame (2 kanala)
                }

                // Position level
                new_sample_left = (short)(old_sample_left * _nLeftVolume / VOLUME_MAX);
                new_sample_right = (short)(old_sample_right * _nRightVolume / VOLUME_MAX);

                // Envelope level
                if (_ramp != null)
                {
                    // Ramp scaling works like volume: for example, a level of 16384 quarters the
                    // sample after volume has been applied.
                    new_sample_left = (short)(new_sample_left * rampLevel / VOLUME_MAX);
                    new_sample_right = (short)(new_sample_right * rampLevel / VOLUME_MAX);
                }

                Array.Copy(BitConverter.GetBytes(new_sample_left), 0, buffer, i, 2);
                Array.Copy(BitConverter.GetBytes(new_sample_right), 0, buffer, i + 2, 2);

                // A stereo frame is 4 bytes: a left then a right 16-bit sample.
                i += 4;
            }
            else
            {
                short old_sample = BitConverter.ToInt16(buffer, i);
                short new_sample;

                if (_isFading)
                {
                    old_sample = (short)(old_sample * _currentFadeMultiplier);
                    tickSampleCount = 1; // 1 kanal
                }

                // Volume
                new_sample = (short)(old_sample * _nRightVolume / VOLUME_MAX);

                // Envelope level
                if (_ramp != null)
                {
                    new_sample = (short)(new_sample * rampLevel / VOLUME_MAX);
                }

                Array.Copy(BitConverter.GetBytes(new_sample), 0, buffer, i, 2);

                i += 2;
            }

            // Linearni / eksponencijalni fade na eksplicitan zahtev (poziv Fade())
            if (_isFading)
            {
                if (_isLinearFade)
                {
                    // Linear fade: one step per frame, clamped at zero.
                    _currentFadeMultiplier -= _fadeStepPerSample * tickSampleCount;
                    // da ne ode ispod 0
                    if (_currentFadeMultiplier < 0.0)
                        _currentFadeMultiplier = 0.0;

                    _fadeSamplesRemaining -= tickSampleCount;
                }
                else
                {
                    // Exponential fade: multiplied by the per-frame factor once per frame.
                    _currentFadeMultiplier *= Math.Pow(_fadeGeometricFactor, tickSampleCount);
                    _fadeSamplesRemaining -= tickSampleCount;
                }

                // kad istekne vreme fade-a ili multiplier padne na 0, buffer se skraćuje
                if (_fadeSamplesRemaining <= 0 || _currentFadeMultiplier <= 0.0)
                {
                    // When the fade ends, the block is cut at i, which already includes the last
                    // faded frame. For example, a stereo fade ending on frame 100 of the block
                    // leaves 400 bytes.
                    _currentFadeMultiplier = 0.0;
                    _isFading = false;
                    _hFade.Reset();
                    wh.dwBufferLength = (uint)i;
                    break;
                }
            }
        }

        // save volume adjusted buffer
        Marshal.Copy(buffer, 0, wh.lpData, (int)wh.dwBufferLength);
        // Writing the header back carries the possibly shortened length to waveOutWrite.
        Marshal.StructureToPtr(wh, headerPtr, false);

        // A fully faded sound ends the input. The caller checked _bInputExhausted before this
        // call, so this final block is still queued.
        if (_currentFadeMultiplier <= 0.0)
        {
            // terminate loop
            _bInputExhausted = true;
        }
    }

    /// <summary>
    /// Writes audio data
    /// </summary>
    private void WriteBuffer()
    {
        var headerPtr = _waveHeaderPtrs[_nNextToWriteTo];
        // A copy of the block goes to the log file only while the writer is open.
        if (_logWaveFile.Length > 0 && _writter != null && _writter.IsOpen())
        {
            var wh = (WAVEHDR)Marshal.PtrToStructure(headerPtr, typeof(WAVEHDR));
            byte[] buffer = new byte[(int)wh.dwBufferLength];
            Marshal.Copy(wh.lpData, buffer, 0, (int)wh.dwBufferLength);
            _writter.WriteData(buffer, buffer.Length);
        }

        // ship buffer out
        _mmres = waveOutWrite(_hDevice, headerPtr, Marshal.SizeOf(typeof(WAVEHDR)));
        // On failure, the slot and free count stay unchanged and stop is signalled; the loop's
        // stop check then ends playback.
        if (_mmres != MMSYSERR_NOERROR)
        {
            _hStop.Set();
            return;
        }

        // Slots are used in ring order, wrapping from the last slot back to 0.
        _nNextToWriteTo++;
        if (_nNextToWriteTo == _nBufferCount)
            _nNextToWriteTo = 0;

        // Decremented only after a successful queue; the callback increments it again on
        // completion.
        Interlocked.Decrement(ref _nFreeBuffers);
    }

    /// <summary>
    /// Čita mono/stereo uzorak iz ring buffera na lokaciji byte offset (modulo ringLength).
    /// Podržava čitanje koje seže preko granice ring segmenta jer audio podatak ide
    /// niz linearni buffer i može se razdeliti između dva WAVEHDR chunka.
    /// </summary>
    private short ReadRingSample(int byteOffset, int ringLength)
    {
        // Assembles a little-endian 16-bit sample, wrapping each byte separately. For example, at
        // offset ringLength-1 the low byte is the ring's last byte and the high byte is byte 0.
        int b0 = byteOffset % ringLength;
        int b1 = (byteOffset + 1) % ringLength;
        return (short)((uint)_buffers[b0] | ((uint)_buffers[b1] << 8));
    }

    #endregion Private methods and members
    #region Private data members

    /// <summary>
    /// Prozor (broj frame-ova) za RMS analizu pri svakom GetEnergy pozivu.
    /// </summary>
    private const int ENERGY_WINDOW_FRAMES = 1024;
    
    // Critical sections
    private object _playStopLock;
    private object _getEnergyLock;

    // Handles
    private ManualResetEvent _hPlayBackStarted;
    /// <summary>
    /// Signalled by the thread when opening or allocating fails, which lets Play stop waiting.
    /// </summary>
    private ManualResetEvent _hPlayBackError;
    private ManualResetEvent _hStop;
    /// <summary>
    /// Auto-reset, so one Set can cover several completions, and waiters must recheck
    /// _nFreeBuffers.
    /// </summary>
    private AutoResetEvent _hBufferDone;
    private ManualResetEvent _hFade;
    private Thread _hPlaybackThread;

    private IAudioFile _pAudioFile;
    private WaveFormatEx _pWaveFormat;
    private IntPtr _hDevice;

    // Variables
    private int _nLeftVolume;
    private int _nRightVolume;
    private uint _nDevice;
    private int _mmres;
    private byte[] _buffers;
    private GCHandle _bufferMemoryHandle;
    private IntPtr[] _waveHeaderPtrs;
    /// <summary>
    /// Shared between the playback thread and the winmm callback; changed only through Interlocked.
    /// </summary>
    private int _nFreeBuffers;
    /// <summary>
    /// Ring slot the playback thread fills next; only that thread touches it during playback.
    /// </summary>
    private int _nNextToWriteTo;
    private bool _bInputExhausted;
    private int _nBufferCount;
    private int _nBufferSize;
    private int _nFadeLevel;
    private FWOError _lastError;
    private IAudioOutReport _pAudioOutReport;
    private IVolumeRamp _ramp;
    private string _logWaveFile;
    private WavFileWriter _writter;
    private IntPtr _triggerEvent;
    private int _nChannel;

    // VARIJABLE ZA FADING (linearni/eksponencijalni)
    private double _fadeStepPerSample;   // o koliko umanjiti po semplu (linearni)
    private int _fadeSamplesRemaining;   // koliko preostalo semplova fade-a
    private double _currentFadeMultiplier = 1.0; // 1.0 => puni volume, 0.0 => totalna tišina
    /// <summary>
    /// Set by Fade under _playStopLock; read and cleared by the playback thread in ProcessVolume
    /// without that lock.
    /// </summary>
    private bool _isFading;
    private bool _isLinearFade = true;
    private double _fadeGeometricFactor = 1.0; // faktor za olikanje volume-a (eksponencijalni)

    #endregion
}
}
