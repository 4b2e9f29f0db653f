// Stand-in for CSCore.CoreAudioAPI (CSCore is not served): Core Audio endpoint enumeration
// (MMDeviceEnumerator, MMDeviceCollection, MMDevice) built on the waveOut / waveIn device lists of
// winmm.dll, which on these machines is the winmm stand-in in stubs/native. Render endpoints are
// the waveOut devices (with the endpoint id the device reports, which 013's CWasapiOut looks up),
// capture endpoints the waveIn devices (by name only), all of them active.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace CSCore.CoreAudioAPI
{
    public enum DataFlow
    {
        Render = 0,
        Capture = 1,
        All = 2
    }

    [Flags]
    public enum DeviceState
    {
        Active = 0x1
    }

    public class MMDevice : IDisposable
    {
        internal MMDevice(string friendlyName, string deviceId)
        {
            FriendlyName = friendlyName;
            DeviceID = deviceId;
        }

        public string FriendlyName { get; private set; }
        public string DeviceID { get; private set; }

        public void Dispose()
        {
        }
    }

    public class MMDeviceCollection : IDisposable
    {
        private readonly List<MMDevice> devices;

        internal MMDeviceCollection(List<MMDevice> devices)
        {
            this.devices = devices;
        }

        public int Count { get { return devices.Count; } }

        public MMDevice this[int index] { get { return devices[index]; } }

        public void Dispose()
        {
        }
    }

    public class MMDeviceEnumerator : IDisposable
    {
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

        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        private struct WaveInCaps
        {
            public short wMid;
            public short wPid;
            public int vDriverVersion;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public char[] szPname;
            public uint dwFormats;
            public short wChannels;
            public short wReserved1;
        }

        [DllImport("winmm.dll")]
        private static extern int waveOutGetNumDevs();
        [DllImport("winmm.dll")]
        private static extern int waveInGetNumDevs();
        [DllImport("winmm.dll", EntryPoint = "waveOutGetDevCaps")]
        private static extern int waveOutGetDevCaps(int uDeviceID, ref WaveOutCaps lpCaps, int uSize);
        [DllImport("winmm.dll", EntryPoint = "waveInGetDevCaps")]
        private static extern int waveInGetDevCaps(int uDeviceID, ref WaveInCaps lpCaps, int uSize);
        [DllImport("winmm.dll", EntryPoint = "waveOutMessage", CharSet = CharSet.Unicode)]
        private static extern int waveOutMessage(IntPtr uDeviceID, int uMsg, StringBuilder id, IntPtr size);

        private const int DRV_QUERYFUNCTIONINSTANCEID = 0x0811;

        private static string Name(char[] pname)
        {
            string name = new string(pname);
            int end = name.IndexOf('\0');
            return end < 0 ? name : name.Substring(0, end);
        }

        public MMDeviceCollection EnumAudioEndpoints(DataFlow dataFlow, DeviceState stateMask)
        {
            List<MMDevice> devices = new List<MMDevice>();
            if (dataFlow == DataFlow.Render || dataFlow == DataFlow.All)
            {
                int count = waveOutGetNumDevs();
                for (int i = 0; i < count; i++)
                {
                    WaveOutCaps caps = new WaveOutCaps();
                    StringBuilder id = new StringBuilder(256);
                    if (waveOutGetDevCaps(i, ref caps, Marshal.SizeOf(typeof(WaveOutCaps))) == 0 &&
                        waveOutMessage(new IntPtr(i), DRV_QUERYFUNCTIONINSTANCEID, id, new IntPtr(id.Capacity * 2)) == 0)
                        devices.Add(new MMDevice(Name(caps.szPname), id.ToString()));
                }
            }
            if (dataFlow == DataFlow.Capture || dataFlow == DataFlow.All)
            {
                int count = waveInGetNumDevs();
                for (int i = 0; i < count; i++)
                {
                    WaveInCaps caps = new WaveInCaps();
                    if (waveInGetDevCaps(i, ref caps, Marshal.SizeOf(typeof(WaveInCaps))) == 0)
                        devices.Add(new MMDevice(Name(caps.szPname), null));
                }
            }
            return new MMDeviceCollection(devices);
        }

        public void Dispose()
        {
        }
    }
}
