using System;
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

        private readonly CFinalWaveOut _output = new CFinalWaveOut();

        /// <summary>
        /// Plays to the waveOut device whose endpoint id is deviceId; to the wave mapper (default
        /// device) when none is.
        /// </summary>
        public void SetDeviceId(string deviceId)
        {
            uint device = WaveOutDeviceResolver.FindByEndpointId(deviceId ?? string.Empty);
            if (device == WaveOutDeviceResolver.WAVE_MAPPER)
                Log.Warn("wasapi deviceId '{0}' nema waveOut uredjaj, koristi se zadani", deviceId);
            _output.SetDevice(device);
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
