using System;

namespace AudioEngineNet.Output
{
    /// <summary>Audio output (waveOut, wasapi, realtime or mock).</summary>
    public interface IAudioOut
    {
        bool Play(IAudioFile audioFile);
        bool Stop();
        bool IsPlaying();
        bool Fade();
        void SetVolume(int left, int right);
        void SetReporting(IAudioOutReport audioOutReport);
        void SetTriggerEvent(IntPtr triggerEvent);
        void SetChannel(int channel);
        void GetEnergy(out int left, out int right);
        void GetPeak(out int peakLeft, out int peakRight);
        int GetPlayTime();
        IVolumeRamp GetRamp();
        void SetRamp(IVolumeRamp ramp);
    }

    /// <summary>The output reports the end of playback.</summary>
    public interface IAudioOutReport
    {
        void SoundDone(uint device, int channel);
    }

    /// <summary>Volume envelope (0 - 0x10000) the output applies to every buffer.</summary>
    public interface IVolumeRamp
    {
        void SetSamplingFreq(int samplingFreq);
        int GetCurrentVolume();
    }

    /// <summary>An output that runs at one sample rate only; the decoder is set to it.</summary>
    public interface IFixedSampleRateOutput
    {
        int SampleRate { get; }
    }

    public enum FWOError
    {
        NoError = 0,
        NoFile,
        Playing,
        NotPlaying,
        Format,
        Device,
        Memory,
        Params
    }

    /// <summary>winmm callback messages (mmsystem.h).</summary>
    public enum WaveMessage : uint
    {
        WOM_OPEN = 0x3BB,
        WOM_CLOSE = 0x3BC,
        WOM_DONE = 0x3BD,
        WIM_OPEN = 0x3BE,
        WIM_CLOSE = 0x3BF,
        WIM_DATA = 0x3C0
    }
}
