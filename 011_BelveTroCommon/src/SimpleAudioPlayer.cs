/*
 * Wraps a native wave-output object as a Component. Construction allocates and initializes that
 * object under lockObject. The public methods that need it read the native pointer under the same
 * lock and return -1, or do nothing, when it is null. Each locked method ends with
 * GC.KeepAlive(this), so the instance stays reachable until the native call has returned. Disposal
 * with disposing true releases native resources before the base Component disposal.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

namespace BelveTro.Common
{
	public partial class SimpleAudioPlayer : Component
	{
		private object lockObject;

		private bool isOpened;

		private unsafe CFinalWaveOut* m_pWaveOut;

		private string _path;

		private int _lastPosition;

		private int _lastSeekLandingMs;

		private unsafe CAudioFile* m_pAudioFile;

		public SimpleAudioPlayer(IContainer container)
		{
			// success stays false if Add or either initializer throws, so the finally block
			// disposes the partly built component before the exception propagates.
			bool success = false;
			try
			{
				container.Add(this);
				InitializeComponent();
				InitSimpleAudioPlayer();
				success = true;
			}
			finally
			{
				if (!success)
				{
					base.Dispose(true);
				}
			}
		}

		public SimpleAudioPlayer()
		{
			bool success = false;
			try
			{
				InitializeComponent();
				InitSimpleAudioPlayer();
				success = true;
			}
			finally
			{
				if (!success)
				{
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// Only records the path; no lock is taken and no native object is touched.
		/// </summary>
		public void SetFile(string path)
		{
			_path = path;
		}

		public int GetLastSeekLandingMs()
		{
			Monitor.Enter(lockObject);
			// Holds -1 from initialization until some other member of the class assigns it.
			int result = _lastSeekLandingMs;
			Monitor.Exit(lockObject);
			GC.KeepAlive(this);
			return result;
		}

		public unsafe int GetPlayStartLatencyMs()
		{
			Monitor.Enter(lockObject);
			CFinalWaveOut* ptr = m_pWaveOut;
			// A null pointer means no native object was set up, so callers get -1 instead of a
			// native call.
			if (ptr == null)
			{
				Monitor.Exit(lockObject);
				GC.KeepAlive(this);
				return -1;
			}
			int result = NativeMethods.WaveOutGetPlayStartLatencyMs(ptr);
			Monitor.Exit(lockObject);
			GC.KeepAlive(this);
			return result;
		}

		public unsafe int GetQueuedDepthMs()
		{
			Monitor.Enter(lockObject);
			CFinalWaveOut* ptr = m_pWaveOut;
			if (ptr == null)
			{
				Monitor.Exit(lockObject);
				GC.KeepAlive(this);
				return -1;
			}
			int result = NativeMethods.WaveOutGetQueuedDepthMs(ptr);
			Monitor.Exit(lockObject);
			GC.KeepAlive(this);
			return result;
		}

		public unsafe void FadeOut(double duration, FadeType fadeMode)
		{
			Monitor.Enter(lockObject);
			CFinalWaveOut* ptr = m_pWaveOut;
			if (ptr == null)
			{
				Monitor.Exit(lockObject);
				GC.KeepAlive(this);
			}
			else
			{
				// The enum is passed to native code as its underlying integer value.
				NativeMethods.WaveOutFadeOut(ptr, duration, (int)fadeMode);
				Monitor.Exit(lockObject);
				GC.KeepAlive(this);
			}
		}

		private unsafe void InitSimpleAudioPlayer()
		{
			lockObject = new object();
			isOpened = false;
			_lastSeekLandingMs = -1;
			Monitor.Enter(lockObject);
			CFinalWaveOut* ptr2;
			// 1216 bytes are allocated natively and the object is constructed in place; if
			// construction throws, the finally block frees the block with the same size.
			CFinalWaveOut* ptr = (CFinalWaveOut*)NativeMethods.@new(1216uL);
			bool success = false;
			try
			{
				if (ptr != null)
				{
					ptr2 = NativeMethods.WaveOutConstruct(ptr);
					success = true;
				}
				else
				{
					ptr2 = null;
					success = true;
				}
			}
			finally
			{
				if (!success)
				{
					NativeMethods.delete(ptr, 1216uL);
				}
			}
			m_pWaveOut = ptr2;
			NativeMethods.WaveOutInitialize(ptr2, 3, 32768);
			Monitor.Exit(lockObject);
			GC.KeepAlive(this);
		}

		private void InitializeComponent()
		{
		}

		/// <summary>
		/// With disposing true, native resources are released first, and base disposal still runs if that
		/// release throws. The finalizer path (false) never touches native state.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseNativeResources();
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			base.Dispose(false);
		}
	}
}
