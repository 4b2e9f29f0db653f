/*
 * Wraps a native video decoder as a Component. The decoder is created during construction unless
 * the component is used at design time, in which case the pointer stays null. The public methods
 * read the pointer and state fields under lockObject and return false when no decoder exists.
 * Input caching can only be configured while isOpened is false, and native calls report success by
 * returning 1.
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
	public partial class SimpleVideoPlayer : Component
	{
		private object lockObject;

		private unsafe CFFmpegVideoDecoder* m_pVideoDecoder;
		
		private string _path;

		private bool isOpened;

		private bool hasValidFrame;

		private double _currentFrameTimestampMs;

		public SimpleVideoPlayer(IContainer container)
		{
			// If Add or initialization throws, success stays false and base disposal runs before
			// the exception propagates.
			bool success = false;
			try
			{
				container.Add(this);
				InitializeComponent();
				InitSimpleVideoPlayer();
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

		public SimpleVideoPlayer()
		{
			bool success = false;
			try
			{
				InitializeComponent();
				InitSimpleVideoPlayer();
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

		public void SetFile(string path)
		{
			_path = path;
		}

		public int GetPosition()
		{
			Monitor.Enter(lockObject);
			// The stored timestamp is a double and the cast truncates toward zero, so 1234.9 ms is
			// reported as 1234.
			int currentFrameTimestampMs = (int)_currentFrameTimestampMs;
			Monitor.Exit(lockObject);
			GC.KeepAlive(this);
			return currentFrameTimestampMs;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool SetMaxOutputSize(int maxWidth, int maxHeight)
		{
			Monitor.Enter(lockObject);
			CFFmpegVideoDecoder* ptr = m_pVideoDecoder;
			if (ptr == null)
			{
				Monitor.Exit(lockObject);
				GC.KeepAlive(this);
				return false;
			}
			
			// Only a native return value of exactly 1 counts as success; any other value yields
			// false.
			bool result = NativeMethods.VideoDecoderSetMaxOutputSize(ptr, maxWidth, maxHeight) == 1;
			Monitor.Exit(lockObject);
			GC.KeepAlive(this);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool SetInputCache([MarshalAs(UnmanagedType.U1)] bool enabled, int cacheSizeMb, int blockSizeKb, int readAheadMb)
		{
			Monitor.Enter(lockObject);
			CFFmpegVideoDecoder* ptr = m_pVideoDecoder;
			// Cache settings are refused once isOpened is true, and also when no decoder was
			// created.
			if (ptr != null && !isOpened)
			{
				int inputCachingEnabled;
				// The native call takes an int flag, so true becomes 1 and false becomes 0.
				if (!enabled)
				{
					inputCachingEnabled = 0;
				}
				else
				{
					inputCachingEnabled = 1;
				}
				bool result = NativeMethods.VideoDecoderSetInputCache(ptr, inputCachingEnabled, cacheSizeMb, blockSizeKb, readAheadMb) == 1;
				Monitor.Exit(lockObject);
				GC.KeepAlive(this);
				return result;
			}
			Monitor.Exit(lockObject);
			GC.KeepAlive(this);
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool IsDesignMode()
		{
			// True only when LicenseManager reports design-time usage, as when a visual designer
			// hosts the component.
			bool result = LicenseManager.UsageMode == LicenseUsageMode.Designtime;
			GC.KeepAlive(this);
			return result;
		}

		private unsafe void InitSimpleVideoPlayer()
		{
			lockObject = new object();
			isOpened = false;
			hasValidFrame = false;
			_currentFrameTimestampMs = 0.0;
			Monitor.Enter(lockObject);
			// In design mode no native decoder is allocated, so SetMaxOutputSize and SetInputCache
			// both return false there.
			if (!IsDesignMode())
			{
				CFFmpegVideoDecoder* ptr2;
				// 240 bytes are allocated natively and the decoder is constructed in place; a
				// throw during construction frees them in the finally block.
				CFFmpegVideoDecoder* ptr = (CFFmpegVideoDecoder*)NativeMethods.@new(240uL);
				bool success = false;
				try
				{
					if (ptr != null)
					{
						ptr2 = NativeMethods.VideoDecoderConstruct(ptr);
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
						NativeMethods.delete(ptr, 240uL);
					}
				}
				m_pVideoDecoder = ptr2;
			}
			else
			{
				m_pVideoDecoder = null;
			}
			Monitor.Exit(lockObject);
			GC.KeepAlive(this);
		}

		private void InitializeComponent()
		{
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					// Native release comes first, and the finally block makes sure base disposal
					// still runs even if that release throws.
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
