using System.Runtime.InteropServices;

namespace BelveTro.Common
{
	/// <summary>
	/// Native part of SimpleAudioPlayer (sound output and audio file). On these machines it is
	/// given by the stand-in stubs/native/BelveTroCommonNative.plan.c.
	/// </summary>
	internal static unsafe class NativeMethods
	{
		private const string Dll = "BelveTroCommonNative.dll";

		[DllImport(Dll, EntryPoint = "new")]
		internal static extern void* @new(ulong size);

		[DllImport(Dll)]
		internal static extern void delete(void* ptr, ulong size);

		[DllImport(Dll)]
		internal static extern CFinalWaveOut* WaveOutConstruct(CFinalWaveOut* ptr);

		[DllImport(Dll)]
		internal static extern void WaveOutDestruct(CFinalWaveOut* ptr);

		[DllImport(Dll)]
		internal static extern void WaveOutInitialize(CFinalWaveOut* ptr, int bufferCount, int bufferSize);

		[DllImport(Dll)]
		internal static extern int WaveOutGetPlayStartLatencyMs(CFinalWaveOut* ptr);

		[DllImport(Dll)]
		internal static extern int WaveOutGetQueuedDepthMs(CFinalWaveOut* ptr);

		[DllImport(Dll)]
		internal static extern void WaveOutFadeOut(CFinalWaveOut* ptr, double duration, int fadeMode);

		/// <summary>Length of the file in ms, 0 if the file cannot be opened.</summary>
		[DllImport(Dll, CharSet = CharSet.Ansi)]
		internal static extern int AudioFileGetLengthMs(string path);

		[DllImport(Dll)]
		internal static extern CFFmpegVideoDecoder* VideoDecoderConstruct(CFFmpegVideoDecoder* ptr);

		[DllImport(Dll)]
		internal static extern void VideoDecoderDestruct(CFFmpegVideoDecoder* ptr);

		[DllImport(Dll)]
		internal static extern int VideoDecoderSetMaxOutputSize(CFFmpegVideoDecoder* ptr, int maxWidth, int maxHeight);

		[DllImport(Dll)]
		internal static extern int VideoDecoderSetInputCache(CFFmpegVideoDecoder* ptr, int inputCachingEnabled, int cacheSizeMb, int blockSizeKb, int readAheadMb);
	}

	/// <summary>Native video decoder of SimpleVideoPlayer; only the native part knows its content.</summary>
	internal struct CFFmpegVideoDecoder
	{
	}

	/// <summary>Native sound output; only the native part knows its content.</summary>
	internal struct CFinalWaveOut
	{
	}

	/// <summary>Native audio file; only the native part knows its content.</summary>
	internal struct CAudioFile
	{
	}

	/// <summary>Fade kind, handed to the native part as an integer.</summary>
	public enum FadeType
	{
		Exponential = 0,
		Linear = 1
	}
}
