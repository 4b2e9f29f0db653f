using System;
using System.Runtime.InteropServices;
using System.Text;

namespace AudioEngineNet.Output
{
    /// <summary>
    /// A waveOut device found by name: its index and the name from its caps.
    /// </summary>
    public class WaveOutDeviceMatch
    {
        public uint DeviceIndex { get; set; }
        public string CapsName { get; set; }
    }

    /// <summary>
    /// Finds a waveOut device by the name the settings hold, or by its endpoint id. The caps name
    /// (szPname) holds at most 31 characters, so the settings may hold the full endpoint name that
    /// begins with it.
    /// </summary>
    public static class WaveOutDeviceResolver
    {
        public const uint WAVE_MAPPER = uint.MaxValue;
        private const int DRV_QUERYFUNCTIONINSTANCEID = 0x0811;
        private const int DRV_QUERYFUNCTIONINSTANCEIDSIZE = 0x0812;

        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        private struct WaveOutCaps
        {
            public short wMid;
            public short wPid;
            public int vDriverVersion;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public char[] szPname;
            public uint dwFormats;
            public short wChannels;
            public short wReserved1;
            public uint dwSupport;
        }

        [DllImport("winmm.dll")]
        private static extern int waveOutGetNumDevs();
        [DllImport("winmm.dll", EntryPoint = "waveOutGetDevCaps")]
        private static extern int waveOutGetDevCapsA(int uDeviceID, ref WaveOutCaps lpCaps, int uSize);
        [DllImport("winmm.dll", EntryPoint = "waveOutMessage")]
        private static extern int waveOutMessageSize(IntPtr hwo, int uMsg, ref int size, IntPtr dw2);
        [DllImport("winmm.dll", EntryPoint = "waveOutMessage", CharSet = CharSet.Unicode)]
        private static extern int waveOutMessageId(IntPtr hwo, int uMsg, StringBuilder id, IntPtr size);

        /// <summary>
        /// Exact caps name first, then the first device whose caps name begins the given name.
        /// Null when nothing matches.
        /// </summary>
        public static WaveOutDeviceMatch FindByFriendlyName(string friendlyName)
        {
            if (string.IsNullOrEmpty(friendlyName))
                return null;

            int count = waveOutGetNumDevs();
            WaveOutDeviceMatch prefixMatch = null;
            for (int deviceId = 0; deviceId < count; deviceId++)
            {
                WaveOutCaps caps = new WaveOutCaps();
                if (waveOutGetDevCapsA(deviceId, ref caps, Marshal.SizeOf(typeof(WaveOutCaps))) != 0)
                    continue;
                string name = new string(caps.szPname);
                int nul = name.IndexOf('\0');
                if (nul >= 0)
                    name = name.Substring(0, nul);
                if (name.Length == 0)
                    continue;

                if (string.Equals(name, friendlyName, StringComparison.OrdinalIgnoreCase))
                    return new WaveOutDeviceMatch { DeviceIndex = (uint)deviceId, CapsName = name };
                if (prefixMatch == null && friendlyName.StartsWith(name, StringComparison.OrdinalIgnoreCase))
                    prefixMatch = new WaveOutDeviceMatch { DeviceIndex = (uint)deviceId, CapsName = name };
            }
            return prefixMatch;
        }

        /// <summary>
        /// The waveOut device whose endpoint id (the id WASAPI / MMDevice use) is endpointId;
        /// WAVE_MAPPER (the default device) when none is.
        /// </summary>
        public static uint FindByEndpointId(string endpointId)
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
                if (string.Equals(id.ToString(), endpointId, StringComparison.OrdinalIgnoreCase))
                    return (uint)i;
            }
            return WAVE_MAPPER;
        }
    }
}
