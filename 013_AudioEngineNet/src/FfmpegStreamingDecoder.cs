using FFmpeg.AutoGen;
using NLog;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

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
			// The stream duration in milliseconds, for example 183.456789 s becomes 183456 ms, which
			// is 183 s and 456 ms.
			long durationMs = (long)(GetEstimatedDurationSeconds() * 1000.0);
			waveInfo.Seconds = (int)(durationMs / 1000L);
			waveInfo.Milliseconds = (int)(durationMs % 1000L);
			// A byte length of -1 reports that the decoded size is not known ahead of time for a
			// streaming source.
			waveInfo.ByteLength = -1L;
			waveInfo.Channels = _waveFormat.Channels;
			waveInfo.SamplingFrequency = _waveFormat.SamplesPerSec;
			FfmpegStreamingDecoder.Log.Info<int, ushort, uint>("Returning audio file info: Seconds={0}, Channels={1}, SamplingFrequency={2}", waveInfo.Seconds, waveInfo.Channels, waveInfo.SamplingFrequency);
			return 1;
		}

		unsafe AVFrame* _frame;
		unsafe AVPacket* _packet;
		AVRational _timeBase;
		long _streamDuration;
		bool _draining;
		bool _endOfStream;
		double _seekTargetSec = -1.0;

		/// <summary>
		/// Opens the file for streaming decode to 16-bit interleaved PCM at the rate set by SetFreq
		/// and the channels set by SetChannels (0 keeps the source's, at most 2). Returns 1 on
		/// success and -1 on failure.
		/// </summary>
		public override unsafe int Open(string path)
		{
			if (_isOpened)
				Close();
			// Runs AudioDecoder's static constructor, which sets up the FFmpeg libraries.
			new AudioDecoder();

			AVFormatContext* formatContext = null;
			if (ffmpeg.avformat_open_input(&formatContext, path, null, null) < 0)
			{
				FfmpegStreamingDecoder.Log.Error("Cannot open file {0}", path);
				return -1;
			}
			_formatContext = formatContext;
			_currentFilePath = path;

			if (ffmpeg.avformat_find_stream_info(_formatContext, null) < 0)
				return FailOpen("no stream info");

			AVCodec* codec = null;
			_streamIndex = ffmpeg.av_find_best_stream(_formatContext, AVMediaType.AVMEDIA_TYPE_AUDIO, -1, -1, &codec, 0);
			if (_streamIndex < 0 || codec == null)
				return FailOpen("no audio stream");

			AVCodecParameters* codecpar;
			ReadStream(_formatContext->streams[_streamIndex], out codecpar, out _timeBase, out _streamDuration);
			if (codecpar == null || codecpar->codec_type != AVMediaType.AVMEDIA_TYPE_AUDIO)
				return FailOpen("unexpected stream layout");

			_codecContext = ffmpeg.avcodec_alloc_context3(codec);
			if (_codecContext == null || ffmpeg.avcodec_parameters_to_context(_codecContext, codecpar) < 0
				|| ffmpeg.avcodec_open2(_codecContext, codec, null) < 0)
				return FailOpen("cannot open codec");

			AVChannelLayout layout;
			if (ffmpeg.av_opt_get_chlayout(_codecContext, "ch_layout", 0, &layout) < 0 || layout.nb_channels <= 0)
				return FailOpen("unknown channel layout");
			_channels = layout.nb_channels;
			ffmpeg.av_channel_layout_uninit(&layout);

			int outChannels = _targetChannels > 0 ? _targetChannels : Math.Min(_channels, 2);
			_waveFormat = new WaveFormatEx
			{
				FormatTag = 1,
				Channels = (ushort)outChannels,
				SamplesPerSec = (uint)_targetSampleRate,
				BitsPerSample = 16,
				BlockAlign = (ushort)(outChannels * 2),
				AvgBytesPerSec = (uint)(_targetSampleRate * outChannels * 2)
			};

			_frame = ffmpeg.av_frame_alloc();
			_packet = ffmpeg.av_packet_alloc();
			_internalBuffer.Clear();
			_draining = false;
			_endOfStream = false;
			_seekTargetSec = -1.0;
			_isOpened = true;
			FfmpegStreamingDecoder.Log.Info("Opened {0}: {1} channels -> {2} Hz, {3} channels", path, _channels, _targetSampleRate, outChannels);
			return 1;
		}

		private unsafe int FailOpen(string reason)
		{
			FfmpegStreamingDecoder.Log.Error("Cannot open {0}: {1}", _currentFilePath, reason);
			Close();
			return -1;
		}

		/// <summary>
		/// AVStream has another layout in FFmpeg 5.x (avformat 59) than in the 7.1 bindings, so its
		/// fields are read through the matching layout.
		/// </summary>
		private static unsafe void ReadStream(AVStream* stream, out AVCodecParameters* codecpar, out AVRational timeBase, out long duration)
		{
			if ((ffmpeg.avformat_version() >> 16) <= 59)
			{
				AVStream59* old = (AVStream59*)stream;
				codecpar = old->codecpar;
				timeBase = old->time_base;
				duration = old->duration;
			}
			else
			{
				codecpar = stream->codecpar;
				timeBase = stream->time_base;
				duration = stream->duration;
			}
		}

		[StructLayout(LayoutKind.Sequential)]
		private unsafe struct AVStream59
		{
			public int index;
			public int id;
			public void* priv_data;
			public AVRational time_base;
			public long start_time;
			public long duration;
			public long nb_frames;
			public int disposition;
			public AVDiscard discard;
			public AVRational sample_aspect_ratio;
			public AVDictionary* metadata;
			public AVRational avg_frame_rate;
			public AVPacket attached_pic;
			public AVPacketSideData* side_data;
			public int nb_side_data;
			public int event_flags;
			public AVRational r_frame_rate;
			public AVCodecParameters* codecpar;
			public int pts_wrap_bits;
		}

		/// <summary>
		/// Reads up to count bytes of PCM. Returns the bytes read, 0 at the end and -1 when no file
		/// is open.
		/// </summary>
		public override int Read(byte[] buffer, uint count)
		{
			if (!_isOpened)
				return -1;
			while (_internalBuffer.Count < count && DecodeNextFrame())
			{
			}
			int n = (int)Math.Min(count, (uint)_internalBuffer.Count);
			n -= n % _waveFormat.BlockAlign;
			_internalBuffer.CopyTo(0, buffer, 0, n);
			_internalBuffer.RemoveRange(0, n);
			return n;
		}

		/// <summary>
		/// Decodes one frame and appends its resampled PCM to the internal buffer. False at the end
		/// of the stream or on an error.
		/// </summary>
		private unsafe bool DecodeNextFrame()
		{
			if (_endOfStream)
				return false;
			while (true)
			{
				int ret = ffmpeg.avcodec_receive_frame(_codecContext, _frame);
				if (ret == 0)
				{
					AppendFrame();
					ffmpeg.av_frame_unref(_frame);
					return true;
				}
				if (ret != -ffmpeg.EAGAIN || _draining)
				{
					_endOfStream = true;
					return false;
				}
				ret = ffmpeg.av_read_frame(_formatContext, _packet);
				if (ret < 0)
				{
					// End of input: drain the frames the decoder still holds.
					_draining = true;
					ffmpeg.avcodec_send_packet(_codecContext, null);
					continue;
				}
				if (_packet->stream_index == _streamIndex)
					ffmpeg.avcodec_send_packet(_codecContext, _packet);
				ffmpeg.av_packet_unref(_packet);
			}
		}

		private unsafe void AppendFrame()
		{
			int outChannels = _waveFormat.Channels;
			if (_swrContext == null)
			{
				// The source sample format is only known from the first frame.
				AVChannelLayout inLayout, outLayout;
				ffmpeg.av_opt_get_chlayout(_codecContext, "ch_layout", 0, &inLayout);
				if (inLayout.order == AVChannelOrder.AV_CHANNEL_ORDER_UNSPEC)
					ffmpeg.av_channel_layout_default(&inLayout, inLayout.nb_channels);
				ffmpeg.av_channel_layout_default(&outLayout, outChannels);
				long inRate;
				ffmpeg.av_opt_get_int(_codecContext, "ar", 0, &inRate);
				SwrContext* swr = null;
				ffmpeg.swr_alloc_set_opts2(&swr, &outLayout, AVSampleFormat.AV_SAMPLE_FMT_S16, _targetSampleRate,
					&inLayout, (AVSampleFormat)_frame->format, (int)inRate, 0, null);
				if (inLayout.nb_channels == 1 && outChannels == 2)
				{
					// Mono to both channels at full level.
					double* matrix = stackalloc double[] { 1.0, 1.0 };
					ffmpeg.swr_set_matrix(swr, matrix, 1);
				}
				ffmpeg.av_channel_layout_uninit(&inLayout);
				ffmpeg.av_channel_layout_uninit(&outLayout);
				if (ffmpeg.swr_init(swr) < 0)
				{
					ffmpeg.swr_free(&swr);
					throw new InvalidOperationException("swr_init failed");
				}
				_swrContext = swr;
			}

			int maxOut = ffmpeg.swr_get_out_samples(_swrContext, _frame->nb_samples);
			byte[] pcm = new byte[Math.Max(maxOut, 0) * outChannels * 2];
			int converted;
			fixed (byte* p = pcm)
			{
				byte* outPtr = p;
				converted = ffmpeg.swr_convert(_swrContext, &outPtr, maxOut, _frame->extended_data, _frame->nb_samples);
			}
			if (converted <= 0)
				return;

			int skipBytes = 0;
			if (_seekTargetSec >= 0.0)
			{
				// First frame after a seek: samples before the target are dropped so the position
				// lands exactly.
				if (_frame->pts != ffmpeg.AV_NOPTS_VALUE && _timeBase.den != 0)
				{
					double frameStart = _frame->pts * (double)_timeBase.num / _timeBase.den;
					long skipSamples = (long)Math.Round((_seekTargetSec - frameStart) * _targetSampleRate);
					if (skipSamples > 0)
					{
						if (skipSamples >= converted)
							return;
						skipBytes = (int)skipSamples * outChannels * 2;
					}
				}
				_seekTargetSec = -1.0;
			}

			int bytes = converted * outChannels * 2;
			_internalBuffer.AddRange(new ArraySegment<byte>(pcm, skipBytes, bytes - skipBytes));
		}

		/// <summary>
		/// Seeks to the position in milliseconds.
		/// </summary>
		public override unsafe bool Seek(float whereTo)
		{
			if (!_isOpened)
				return false;
			long target = (long)(whereTo * 1000.0);
			if (ffmpeg.av_seek_frame(_formatContext, -1, target, ffmpeg.AVSEEK_FLAG_BACKWARD) < 0)
			{
				FfmpegStreamingDecoder.Log.Error("Seek to {0} ms failed", whereTo);
				return false;
			}
			ffmpeg.avcodec_flush_buffers(_codecContext);
			SwrContext* swr = _swrContext;
			ffmpeg.swr_free(&swr);
			_swrContext = null;
			_internalBuffer.Clear();
			_draining = false;
			_endOfStream = false;
			_seekTargetSec = whereTo / 1000.0;
			return true;
		}

		public override unsafe int Close()
		{
			SwrContext* swr = _swrContext;
			if (swr != null)
				ffmpeg.swr_free(&swr);
			_swrContext = null;
			AVFrame* frame = _frame;
			if (frame != null)
				ffmpeg.av_frame_free(&frame);
			_frame = null;
			AVPacket* packet = _packet;
			if (packet != null)
				ffmpeg.av_packet_free(&packet);
			_packet = null;
			AVCodecContext* codecContext = _codecContext;
			if (codecContext != null)
				ffmpeg.avcodec_free_context(&codecContext);
			_codecContext = null;
			AVFormatContext* formatContext = _formatContext;
			if (formatContext != null)
				ffmpeg.avformat_close_input(&formatContext);
			_formatContext = null;
			_internalBuffer.Clear();
			_isOpened = false;
			return 0;
		}

		/// <summary>
		/// Length of the audio stream in seconds, from the stream's duration and time base; when
		/// the container does not give it, from the packets' timestamps.
		/// </summary>
		public unsafe double GetEstimatedDurationSeconds()
		{
			if (!_isOpened || _timeBase.den == 0)
				return 0.0;
			if (_streamDuration != ffmpeg.AV_NOPTS_VALUE && _streamDuration > 0)
				return _streamDuration * (double)_timeBase.num / _timeBase.den;

			// Scan the packets of a second opening of the file, without decoding.
			AVFormatContext* fmt = null;
			if (ffmpeg.avformat_open_input(&fmt, _currentFilePath, null, null) < 0)
				return 0.0;
			long end = 0;
			AVPacket* packet = ffmpeg.av_packet_alloc();
			while (ffmpeg.av_read_frame(fmt, packet) >= 0)
			{
				if (packet->stream_index == _streamIndex && packet->pts != ffmpeg.AV_NOPTS_VALUE)
					end = Math.Max(end, packet->pts + packet->duration);
				ffmpeg.av_packet_unref(packet);
			}
			ffmpeg.av_packet_free(&packet);
			ffmpeg.avformat_close_input(&fmt);
			// Kept, so a later call does not scan the file again.
			_streamDuration = end;
			return end * (double)_timeBase.num / _timeBase.den;
		}

		private static readonly Logger Log = LogManager.GetCurrentClassLogger();
	}
}
