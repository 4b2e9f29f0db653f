/*
 * Sends decoded audio as UDP datagrams timed to its fixed sample rate. Configure opens a connected
 * socket, and Play checks the format and starts a background send thread. The thread reads 20 ms
 * blocks, runs them through ProcessVolume, sends them and sleeps to keep pace. It then waits until
 * the sent audio has had time to play, closes the file and calls SoundDone. Stop sets _stop and
 * joins the thread, and Fade only sets a step that ProcessVolume applies. Callers and the send
 * thread share _stop (volatile), _framesSent (Interlocked) and plain fields for volume, fade and
 * meters.
 */
using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;
using NLog;

namespace AudioEngineNet.Output
{
    /// <summary>
    /// Realtime output: sends 16-bit PCM of the played file as UDP datagrams to host:port at the
    /// pace of its fixed sample rate (the decoder is set to that rate, see IFixedSampleRateOutput).
    /// Volume is fixed point, 65536 is unity gain, as in CFinalWaveOut.
    /// </summary>
    public class RealtimeAudioOut : IAudioOut, IFixedSampleRateOutput, IDisposable
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        private const int VOLUME_MAX = 65536;
        // One datagram carries 20 ms of audio.
        private const int PACKETS_PER_SECOND = 50;

        /// <summary>
        /// Serialises Play and Stop, so two threads cannot start or join at the same time.
        /// </summary>
        private readonly object _lock = new object();
        private UdpClient _udp;
        private string _streamName;
        private int _sampleRate;
        private Thread _thread;
        private volatile bool _stop;
        private IAudioFile _audioFile;
        private WaveFormatEx _format;
        private IAudioOutReport _report;
        private IVolumeRamp _ramp;
        private int _channel;
        private int _leftVolume = VOLUME_MAX;
        private int _rightVolume = VOLUME_MAX;
        /// <summary>
        /// Counts frames, not bytes, since Play. It is added to on the send thread and read by
        /// GetPlayTime on others, hence Interlocked.
        /// </summary>
        private long _framesSent;
        private int _energyLeft, _energyRight, _peakLeft, _peakRight;
        /// <summary>
        /// Gain applied before volume. _fadeStep is taken off it once per frame, and 0 means no
        /// fade.
        /// </summary>
        private double _fadeMultiplier = 1.0;
        private double _fadeStep;

        public int SampleRate => _sampleRate;

        /// <summary>
        /// Sets the stream up; false when the UDP socket cannot be opened for host:port.
        /// </summary>
        public bool Configure(string streamName, int sampleRate, string host, int port)
        {
            try
            {
                _streamName = streamName;
                _sampleRate = sampleRate;
                _udp = new UdpClient();
                // Connect fixes the remote end, so Send(buffer, count) needs no address. A host
                // that cannot be resolved ends in the catch.
                _udp.Connect(host, port);
                Log.Info("realtime '{0}' {1} Hz -> udp {2}:{3}", streamName, sampleRate, host, port);
                return true;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "realtime '{0}' nije pokrenut", streamName);
                return false;
            }
        }

        public bool Play(IAudioFile audioFile)
        {
            lock (_lock)
            {
                // Refuses when Configure has not succeeded or a send thread is still alive.
                if (audioFile == null || _udp == null || IsPlaying())
                    return false;
                // Only 16-bit PCM at the stream's own rate is sent.
                if (audioFile.GetFormat(out WaveFormatEx format) != 0 || format == null || format.FormatTag != 1
                    || format.BitsPerSample != 16 || format.SamplesPerSec != _sampleRate)
                {
                    Log.Error("realtime '{0}': format nije 16-bit PCM na {1} Hz", _streamName, _sampleRate);
                    return false;
                }
                _audioFile = audioFile;
                _format = format;
                _ramp?.SetSamplingFreq(_sampleRate);
                _framesSent = 0;
                _peakLeft = _peakRight = 0;
                _fadeMultiplier = 1.0;
                _fadeStep = 0.0;
                _stop = false;
                // A background thread, so it does not keep the process alive at exit.
                _thread = new Thread(SendThread) { IsBackground = true, Priority = ThreadPriority.Highest };
                _thread.Start();
                return true;
            }
        }

        private void SendThread()
        {
            int blockAlign = _format.BlockAlign;
            // At 48000 Hz stereo 16-bit: 48000 / 50 = 960 frames × 4 bytes = 3840 bytes.
            byte[] buffer = new byte[_sampleRate / PACKETS_PER_SECOND * blockAlign];
            Stopwatch clock = Stopwatch.StartNew();
            try
            {
                while (!_stop)
                {
                    int read = _audioFile.Read(buffer, (uint)buffer.Length);
                    if (read <= 0)
                        break;
                    // Drops a partial frame: 3843 bytes read with BlockAlign 4 gives 3840.
                    read -= read % blockAlign;
                    bool faded = ProcessVolume(buffer, read);
                    _udp.Send(buffer, read);
                    Interlocked.Add(ref _framesSent, read / blockAlign);
                    if (faded)
                        break;

                    // Stay no more than one datagram ahead of real time.
                    long aheadMs = Interlocked.Read(ref _framesSent) * 1000 / _sampleRate - clock.ElapsedMilliseconds;
                    if (aheadMs > 1000 / PACKETS_PER_SECOND)
                        Thread.Sleep((int)(aheadMs - 1000 / PACKETS_PER_SECOND));
                }
                // The receiver plays what was sent; playback ends when the last datagram has played.
                long restMs = Interlocked.Read(ref _framesSent) * 1000 / _sampleRate - clock.ElapsedMilliseconds;
                while (!_stop && restMs > 0)
                {
                    Thread.Sleep((int)Math.Min(restMs, 10));
                    restMs = Interlocked.Read(ref _framesSent) * 1000 / _sampleRate - clock.ElapsedMilliseconds;
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "realtime '{0}': slanje prekinuto", _streamName);
            }
            // Runs after end of file, a finished fade, Stop or an error, so the file is closed and
            // SoundDone is reported each time.
            _audioFile.Close();
            _energyLeft = _energyRight = 0;
            _report?.SoundDone(0, _channel);
        }

        /// <summary>
        /// Applies fade, volume and ramp; returns true when a fade has reached silence.
        /// </summary>
        private bool ProcessVolume(byte[] buffer, int count)
        {
            int channels = _format.Channels;
            int rampLevel = _ramp != null ? _ramp.GetCurrentVolume() : VOLUME_MAX;
            long sumLeft = 0, sumRight = 0;
            // Two bytes per sample, so frames = bytes / (2 × channels).
            int frames = count / (2 * channels);
            for (int frame = 0; frame < frames; frame++)
            {
                for (int ch = 0; ch < channels; ch++)
                {
                    int offset = (frame * channels + ch) * 2;
                    // Reads a little-endian signed 16-bit sample.
                    int sample = (short)(buffer[offset] | (buffer[offset + 1] << 8));
                    int volume = channels == 2 && ch == 0 ? _leftVolume : _rightVolume;
                    // Fade, then volume, then ramp, each with 65536 as unity: 10000 at volume
                    // 32768 becomes 5000, and a ramp of 65536 leaves it at 5000.
                    sample = (int)(sample * _fadeMultiplier);
                    sample = (int)((long)sample * volume / VOLUME_MAX);
                    sample = (int)((long)sample * rampLevel / VOLUME_MAX);
                    // Clamped, because a volume or ramp above 65536 can push a sample past 16
                    // bits.
                    sample = Math.Max(short.MinValue, Math.Min(short.MaxValue, sample));
                    buffer[offset] = (byte)sample;
                    buffer[offset + 1] = (byte)(sample >> 8);
                    // Square scaled down by 16 bits: full scale 32767 adds 16383 per frame.
                    if (ch == 0) sumLeft += (sample * sample) >> 16;
                    else sumRight += (sample * sample) >> 16;
                }
                if (_fadeStep > 0.0)
                    _fadeMultiplier = Math.Max(0.0, _fadeMultiplier - _fadeStep);
            }
            if (frames > 0)
            {
                _energyLeft = (int)(sumLeft / frames);
                // With one channel sumRight stays 0, so right mirrors left.
                _energyRight = channels == 2 ? (int)(sumRight / frames) : _energyLeft;
                _peakLeft = Math.Max(_peakLeft, _energyLeft);
                _peakRight = Math.Max(_peakRight, _energyRight);
            }
            // True only during a fade whose gain has reached 0; the send loop then stops after
            // this block.
            return _fadeStep > 0.0 && _fadeMultiplier <= 0.0;
        }

        public bool Stop()
        {
            lock (_lock)
            {
                if (!IsPlaying())
                    return false;
                _stop = true;
                // Join returns only after the thread has closed the file and called SoundDone.
                _thread.Join();
                _thread = null;
                return true;
            }
        }

        public bool IsPlaying() => _thread != null && _thread.IsAlive;

        /// <summary>Linear fade to silence over one second, then playback ends.</summary>
        public bool Fade()
        {
            if (!IsPlaying())
                return false;
            // One step per frame: at 44100 Hz the gain goes from 1 to 0 over 44100 frames, one
            // second.
            _fadeStep = 1.0 / _sampleRate;
            return true;
        }

        public void SetVolume(int left, int right)
        {
            _leftVolume = left;
            _rightVolume = right;
        }

        public void SetReporting(IAudioOutReport audioOutReport) => _report = audioOutReport;
        public void SetTriggerEvent(IntPtr triggerEvent) { }
        public void SetChannel(int channel) => _channel = channel;

        public void GetEnergy(out int left, out int right)
        {
            // Meters read 0 when nothing is playing.
            left = IsPlaying() ? _energyLeft : 0;
            right = IsPlaying() ? _energyRight : 0;
        }

        public void GetPeak(out int peakLeft, out int peakRight)
        {
            peakLeft = _peakLeft;
            peakRight = _peakRight;
        }

        /// <summary>Milliseconds sent so far, i.e. played at the receiver.</summary>
        public int GetPlayTime()
        {
            if (!IsPlaying() || _sampleRate <= 0)
                return 0;
            // 96000 frames at 48000 Hz give 2000 ms.
            return (int)(Interlocked.Read(ref _framesSent) * 1000 / _sampleRate);
        }

        public IVolumeRamp GetRamp() => _ramp;
        public void SetRamp(IVolumeRamp ramp) => _ramp = ramp;

        public void Dispose()
        {
            // Stops the send thread before the socket is closed, so no send runs on a closed
            // client.
            Stop();
            _udp?.Close();
            _udp = null;
        }
    }
}
