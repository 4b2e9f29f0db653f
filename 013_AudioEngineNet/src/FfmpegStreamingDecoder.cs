using FFmpeg.AutoGen;
using NLog;
using System.Collections.Generic;

namespace AudioEngineNet
{
	public class FfmpegStreamingDecoder : AudioFileBase
	{
		/// <summary>
		/// Takes effect only for files opened after the call.
		/// </summary>
		public void SetFreq(int sampleRate)
		{
			_targetSampleRate = sampleRate;
		}

		public void SetChannels(int channels)
		{
			_targetChannels = channels;
		}

		int _targetSampleRate = 44100;
        unsafe AVFormatContext* _formatContext;
        unsafe AVCodecContext* _codecContext;
        unsafe SwrContext* _swrContext;
		int _streamIndex;
		int _channels;
		string _currentFilePath;
		List<byte> _internalBuffer;
		int _targetChannels;

        public unsafe FfmpegStreamingDecoder()
		{
			_formatContext = null;
			_codecContext = null;
			_swrContext = null;
			_isOpened = false;
			_internalBuffer = new List<byte>();
			_currentFilePath = null;
			FfmpegStreamingDecoder.Log.Info("FfmpegStreamingDecoder instance created.");
		}

		public override unsafe int GetInfo(out WaveInfo waveInfo)
		{
			waveInfo = default(WaveInfo);
			// Returns 0 with a default WaveInfo when no file is open, and 1 on success.
			if (!_isOpened)
			{
				FfmpegStreamingDecoder.Log.Error("GetInfo called on a closed file.");
				return 0;
			}
			// The container duration is in microseconds, so dividing by 1000 gives milliseconds,
			// for example 183456789 becomes 183456 ms, which is 183 s and 456 ms.
			long num = _formatContext->duration / 1000L;
			waveInfo.Seconds = (int)(num / 1000L);
			waveInfo.Milliseconds = (int)(num % 1000L);
			// A byte length of -1 reports that the decoded size is not known ahead of time for a
			// streaming source.
			waveInfo.ByteLength = -1L;
			waveInfo.Channels = _waveFormat.Channels;
			waveInfo.SamplingFrequency = _waveFormat.SamplesPerSec;
			FfmpegStreamingDecoder.Log.Info<int, ushort, uint>("Returning audio file info: Seconds={0}, Channels={1}, SamplingFrequency={2}", waveInfo.Seconds, waveInfo.Channels, waveInfo.SamplingFrequency);
			return 1;
		}

		private static readonly Logger Log = LogManager.GetCurrentClassLogger();
	}
}
