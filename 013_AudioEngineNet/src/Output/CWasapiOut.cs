using System;
using System.Runtime.InteropServices;
using System.Text;
using NLog;

namespace AudioEngineNet.Output
{
    /// <summary>
    /// Output to an audio endpoint given by its device id (the id WASAPI / MMDevice use). The
    /// endpoint is reached through the waveOut device that belongs to it (winmm reports each
    /// waveOut device's endpoint id), and playback goes through CFinalWaveOut.
    /// </summary>
    public class CWasapiOut : IAudioOut
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        private const int DRV_QUERYFUNCTIONINSTANCEID = 0x0811;
        private const int DRV_QUERYFUNCTIONINSTANCEIDSIZE = 0x0812;
        private const uint WAVE_MAPPER = uint.MaxValue;

        [DllImport("winmm.dll")]
        private static extern int waveOutGetNumDevs();
        [DllImport("winmm.dll", EntryPoint = "waveOutMessage")]
        private static extern int waveOutMessageSize(IntPtr hwo, int uMsg, ref int size, IntPtr dw2);
        [DllImport("winmm.dll", EntryPoint = "waveOutMessage", CharSet = CharSet.Unicode)]
        private static extern int waveOutMessageId(IntPtr hwo, int uMsg, StringBuilder id, IntPtr size);

        private readonly CFinalWaveOut _output = new CFinalWaveOut();

        public void SetDeviceId(string deviceId)
        {
            _output.SetDevice(FindWaveOutDevice(deviceId ?? string.Empty));
        }

        /// <summary>
        /// The waveOut device whose endpoint id is deviceId; the wave mapper (default device) when
        /// none is.
        /// </summary>
        private static uint FindWaveOutDevice(string deviceId)
        {
            int count = waveOutGetNumDevs();
            for (int i = 0; i < count; i++)
            {
                int size = 0;
                if (waveOutMessageSize(new IntPtr(i), DRV_QUERYFUNCTIONINSTANCEIDSIZE, ref size, IntPtr.Zero) != 0 || size <= 0)
                    continue;
                var id = new StringBuilder(size / 2 + 1);
                if (waveOutMessageId(new IntPtr(i), DRV_QUERYFUNCTIONINSTANCEID, id, new IntPtr(size)) != 0)
                    continue;
                if (string.Equals(id.ToString(), deviceId, StringComparison.OrdinalIgnoreCase))
                    return (uint)i;
            }
            Log.Warn("wasapi deviceId '{0}' nema waveOut uredjaj, koristi se zadani", deviceId);
            return WAVE_MAPPER;
        }

        public bool Play(IAudioFile audioFile) => _output.Play(audioFile);
        public bool Stop() => _output.Stop();
        public bool IsPlaying() => _output.IsPlaying();
        public bool Fade() => _output.Fade();
        public void SetVolume(int left, int right) => _output.SetVolume(left, right);
        public void SetReporting(IAudioOutReport audioOutReport) => _output.SetReporting(audioOutReport);
        public void SetTriggerEvent(IntPtr triggerEvent) => _output.SetTriggerEvent(triggerEvent);
        public void SetChannel(int channel) => _output.SetChannel(channel);
        public void GetEnergy(out int left, out int right) => _output.GetEnergy(out left, out right);
        public void GetPeak(out int peakLeft, out int peakRight) => _output.GetPeak(out peakLeft, out peakRight);
        public int GetPlayTime() => _output.GetPlayTime();
        public IVolumeRamp GetRamp() => _output.GetRamp();
        public void SetRamp(IVolumeRamp ramp) => _output.SetRamp(ramp);
    }
}
