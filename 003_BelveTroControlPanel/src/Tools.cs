using System;
using Microsoft.Win32;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections;
using CSCore.CoreAudioAPI;
using System.Collections.Generic;

namespace BelveTro.ControlPanel
{
	public class Tools
	{
        public class WasapiDeviceInfo
        {
            public string FriendlyName { get; set; }
            public string DeviceId { get; set; }
        }

		/// <summary>
		/// Filled once by Enumerate and then reused. Devices added later appear only after a
		/// restart.
		/// </summary>
		public static ArrayList WaveInDevices;
		public static ArrayList WaveOutDevices;

		[DllImport("winmm.dll")]
		public static extern int waveInGetNumDevs ();
		[DllImport("winmm.dll")]
		public static extern int waveOutGetNumDevs ();
		/// <summary>
		/// With the default ANSI character set, each szPname char is marshalled as one byte. The
		/// struct's field order and sizes must match the native layout.
		/// </summary>
		[DllImport("winmm.dll", EntryPoint = "waveInGetDevCaps")]
		public static extern int waveInGetDevCapsA (int uDeviceID, ref WaveInCaps lpCaps, int uSize);
		[DllImport("winmm.dll", EntryPoint = "waveOutGetDevCaps")]
		public static extern int waveOutGetDevCapsA (int uDeviceID, ref WaveOutCaps lpCaps, int uSize);

		[DllImport("winmm.dll")]
		public static extern int waveOutMessage (int uDeviceID, int uMsg,  System.Text.StringBuilder dw1, int dw2);
        /// <summary>
        ///     The WaveInCaps structure describes the capabilities of a waveform-audio input (waveIn) device. 
        /// </summary>
        [StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
        public struct WaveInCaps
        {
            /// <summary>
            /// Manufacturer identifier for the device driver for the waveform-audio input device. 
            /// Manufacturer identifiers are defined in Manufacturers.h. Use the MM_MICROSOFT manufacturer 
            /// identifier for Microsoft. This member cannot be NULL.
            /// </summary>
            public short wMid;
            /// <summary>
            /// Product identifier for the waveform-audio input device. Product identifiers are defined in Product.h. 
            /// This member cannot be NULL.
            /// </summary>
            public short wPid;
            /// <summary>
            /// Version number of the device driver for the waveform-audio input device. The high-order byte is 
            /// the major version number, and the low-order byte is the minor version number.
            /// </summary>
            public int vDriverVersion;
            /// <summary>
            /// Product name in a null-terminated string.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public char[] szPname;
            ///<summary>
            ///Standard formats that are supported
            ///</summary>
            public uint dwFormats;
            /// <summary>
            /// Number of channels supported.
            /// </summary>
            public Int16 wChannels;
            /// <summary>
            /// packing
            /// </summary>
            public Int16 wReserved1;
        }

        /// <summary>
        /// The WAVEOUTCAPS structure describes the capabilities of a waveform-audio output device. 
        /// </summary>
        [StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
        public struct WaveOutCaps
        {
            /// <summary>
            /// Manufacturer identifier for the device driver for the waveform-audio output device. 
            /// Manufacturer identifiers are defined in Manufacturer.h. This member can also be MM_MICROSOFT. 
            /// This member cannot be NULL.
            /// </summary>
            public short wMid;
            /// <summary>
            /// Product identifier for the waveform-audio output device. Product identifiers are defined in Product.h. 
            /// This member cannot be NULL.
            /// </summary>
            public short wPid;
            /// <summary>
            /// Version number of the device driver for the waveform-audio output device. The high-order byte is the 
            /// major version number, and the low-order byte is the minor version number.
            /// </summary>
            public int vDriverVersion;
            /// <summary>
            /// Product name in a null-terminated string.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public char[] szPname;
            /// <summary>
            /// Standard formats that are supported.
            /// </summary>
            public UInt32 dwFormats;
            /// <summary>
            /// Number of channels supported.
            /// </summary>
            public Int16 wChannels;
            /// <summary>
            /// packing
            /// </summary>
            public Int16 wReserved1;
            /// <summary>
            /// Optional functionality supported by the device.
            /// </summary>
            public UInt32 dwSupport;
        }

		public Tools( )
		{
		}

		public static void Enumerate()
		{
			if (WaveInDevices==null) {
				WaveInDevices = new ArrayList();

				int waveInDevicesCount = waveInGetNumDevs();
				if(waveInDevicesCount>0) {
					for(int deviceId=0; deviceId<waveInDevicesCount; deviceId++) {
						WaveInCaps waveInCap = new WaveInCaps();
						waveInGetDevCapsA(deviceId, ref waveInCap, Marshal.SizeOf(typeof(WaveInCaps)));
						string name = new string(waveInCap.szPname);
						// The name is cut at its first NUL terminator.
						name = name.Substring(0, name.IndexOf('\0'));
						// The waveOut names are short. They are expanded to the full endpoint name
						// by prefix match.
						WaveInDevices.Add(GetFullDeviceName(name));
					}
				}
			}
			if (WaveOutDevices == null) {
				WaveOutDevices = new ArrayList();

				int waveOutDevicesCount = waveOutGetNumDevs();
				if(waveOutDevicesCount>0) {
					for(int deviceId=0; deviceId<waveOutDevicesCount; deviceId++) {
						WaveOutCaps waveOutCap = new WaveOutCaps();
						waveOutGetDevCapsA(deviceId, ref waveOutCap, Marshal.SizeOf(typeof(WaveOutCaps)));
						string name = new string(waveOutCap.szPname);
						name = name.Substring(0, name.IndexOf('\0'));
						WaveOutDevices.Add(GetFullDeviceName(name));
					}
				}
			}
		}

		public delegate void SimpleDelegate();
		/// <summary>
		/// Returns the first active endpoint, render or capture, whose friendly name starts with
		/// shortName; otherwise shortName itself. The match is case-sensitive. When two endpoints
		/// share a prefix, the first one enumerated wins. An empty shortName matches the first
		/// endpoint.
		/// </summary>
		public static string GetFullDeviceName(string shortName)
		{
			using (MMDeviceEnumerator enumerator = new MMDeviceEnumerator())
			{
				using (MMDeviceCollection devices = enumerator.EnumAudioEndpoints(DataFlow.All, DeviceState.Active))
				{
					for (int i = 0; i < devices.Count; i++)
					{
						using (var device = devices[i])
						{
							if (device.FriendlyName.StartsWith(shortName))
								return device.FriendlyName;
						}
					}
				}
			}
			return shortName;
		}

        /// <summary>
        /// The Value of each CueDevice row is the device's position in WaveOutDevices, which is its
        /// waveOut device id. The table is cleared, but the list view is only appended to.
        /// </summary>
        public static void EnumAudioDevices(dsValues ds, ListView lst)
        {
			Enumerate();
			ds.CueDevice.Clear();
			int i = 0;
			foreach (string name in WaveOutDevices) {
				lst.Items.Add(name, 0);
				dsValues.CueDeviceRow row = ds.CueDevice.NewCueDeviceRow();
				row.Text = name;
				row.Value = i;
				ds.CueDevice.Rows.Add(row);
                i++;
			}
        }
        /// <summary>
        /// The table is not cleared first, so calling this twice duplicates rows.
        /// </summary>
        public static void EnumWaveInDevices(dsValues ds)
        {
			Enumerate();
			foreach (string name in WaveInDevices) {
				ds.WaveInDevices.AddWaveInDevicesRow(name);
			}
        }

        /// <summary>
        /// Vrati listu WASAPI output uređaja (Render).
        /// </summary>
        public static List<WasapiDeviceInfo> GetWasapiDevices()
        {
            var list = new List<WasapiDeviceInfo>();
            using (MMDeviceEnumerator enumerator = new MMDeviceEnumerator())
            using (MMDeviceCollection devices = enumerator.EnumAudioEndpoints(DataFlow.Render, DeviceState.Active))
            {
                for (int i = 0; i < devices.Count; i++)
                {
                    using (var device = devices[i])
                    {
                        list.Add(new WasapiDeviceInfo
                        {
                            FriendlyName = device.FriendlyName,
                            DeviceId = device.DeviceID
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Spremi preferred output u format "waveOut: &lt;FriendlyName&gt;".
        /// </summary>
        public static string MakeWaveOutSpec(string friendlyName)
        {
            return $"waveOut: {friendlyName ?? string.Empty}";
        }

        /// <summary>
        /// Spremi preferred output u format "wasapi: &lt;FriendlyName&gt; | &lt;DeviceId&gt;".
        /// </summary>
        public static string MakeWasapiSpec(string friendlyName, string deviceId)
        {
            // For example, ("Speakers", null) gives "wasapi: Speakers | ".
            return $"wasapi: {friendlyName ?? string.Empty} | {deviceId ?? string.Empty}";
        }

        /// <summary>
        /// Spremi realtime output u format "realtime: &lt;DeviceName&gt; | rate=NN | udp=HOST:PORT".
        /// </summary>
        public static string MakeRealtimeSpec(string deviceName, int sampleRate, string udpHost, int udpPort)
        {
            return $"realtime: {deviceName ?? string.Empty} | rate={sampleRate.ToString(System.Globalization.CultureInfo.InvariantCulture)} | udp={udpHost ?? "127.0.0.1"}:{udpPort.ToString(System.Globalization.CultureInfo.InvariantCulture)}";
        }

        /// <summary>
        /// Port names come from the value data of the SerialComm key, in registry order and
        /// unsorted. Returns an empty array when the key is absent.
        /// </summary>
        public static string[] GetSerialPorts()
        {
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"Hardware\DeviceMap\SerialComm");
            if (rk == null)
                return new string[] { };
            string[] s = rk.GetValueNames();

            ArrayList list = new ArrayList();
            foreach (var item in s)
            {
                list.Add(rk.GetValue(item).ToString());
            }
            String[] sspPorts = new String[list.Count];
            list.CopyTo(sspPorts);
            return sspPorts;
        }
	}
}
