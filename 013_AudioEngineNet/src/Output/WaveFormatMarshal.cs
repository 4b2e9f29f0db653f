using System;
using System.Runtime.InteropServices;

namespace AudioEngineNet.Output
{
    /// <summary>WaveFormatEx in native memory (WAVEFORMATEX) for winmm; freed with Marshal.FreeHGlobal.</summary>
    public static class WaveFormatMarshal
    {
        public static IntPtr Allocate(WaveFormatEx format)
        {
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WaveFormatEx)));
            Marshal.StructureToPtr(format, ptr, false);
            return ptr;
        }
    }
}
