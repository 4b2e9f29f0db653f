using System.Runtime.InteropServices;

namespace BelveTro.Common
{
	/// <summary>
	/// Nativni dio SimpleAudioPlayera (izlaz zvuka i audio datoteka). Na ovim strojevima ga
	/// daje zamjena stubs/native/BelveTroCommonNative.plan.c.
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

		/// <summary>Trajanje datoteke u ms, 0 ako se datoteka ne može otvoriti.</summary>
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

	/// <summary>Nativni video dekoder SimpleVideoPlayera; sadržaj poznaje samo nativni dio.</summary>
	internal struct CFFmpegVideoDecoder
	{
	}

	/// <summary>Nativni izlaz zvuka; sadržaj poznaje samo nativni dio.</summary>
	internal struct CFinalWaveOut
	{
	}

	/// <summary>Nativna audio datoteka; sadržaj poznaje samo nativni dio.</summary>
	internal struct CAudioFile
	{
	}

	/// <summary>Vrsta fade-a, predaje se nativnom dijelu kao cijeli broj.</summary>
	public enum FadeType
	{
		Exponential = 0,
		Linear = 1
	}
}
