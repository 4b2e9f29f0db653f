using System;
using System.Threading;

namespace BelveTro.Common
{
	public partial class SimpleAudioPlayer
	{
		/// <summary>
		/// Length of the file set with SetFile, in milliseconds; 0 if it cannot be read.
		/// </summary>
		public int GetLength()
		{
			Monitor.Enter(lockObject);
			int result = string.IsNullOrEmpty(_path) ? 0 : NativeMethods.AudioFileGetLengthMs(_path);
			Monitor.Exit(lockObject);
			GC.KeepAlive(this);
			return result;
		}

		private unsafe void ReleaseNativeResources()
		{
			Monitor.Enter(lockObject);
			CFinalWaveOut* ptr = m_pWaveOut;
			m_pWaveOut = null;
			if (ptr != null)
			{
				NativeMethods.WaveOutDestruct(ptr);
				NativeMethods.delete(ptr, 1216uL);
			}
			Monitor.Exit(lockObject);
		}
	}
}
