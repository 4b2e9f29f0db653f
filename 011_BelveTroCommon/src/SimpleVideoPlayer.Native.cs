/*
 * Frees the native video decoder: the pointer is taken and nulled under lockObject, then
 * destructed and its memory released.
 */
using System.Threading;

namespace BelveTro.Common
{
	public partial class SimpleVideoPlayer
	{
		private unsafe void ReleaseNativeResources()
		{
			Monitor.Enter(lockObject);
			CFFmpegVideoDecoder* ptr = m_pVideoDecoder;
			m_pVideoDecoder = null;
			if (ptr != null)
			{
				NativeMethods.VideoDecoderDestruct(ptr);
				NativeMethods.delete(ptr, 240uL);
			}
			Monitor.Exit(lockObject);
		}
	}
}
