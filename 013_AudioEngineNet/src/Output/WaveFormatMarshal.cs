using System;
using System.Runtime.InteropServices;

namespace AudioEngineNet.Output
{
    /// <summary>WaveFormatEx u nativnoj memoriji (WAVEFORMATEX) za winmm; oslobadja se s Marshal.FreeHGlobal.</summary>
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
