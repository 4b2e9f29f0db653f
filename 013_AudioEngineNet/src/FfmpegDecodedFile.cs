/*
 * Decodes a whole audio file into an in-memory 16-bit PCM byte array at 44100 Hz, then serves Read
 * and Seek from that array. An optional process-wide cache, keyed by path, shared by all instances
 * and guarded by one lock, lets later opens of the same path reuse the decoded bytes. The cache is
 * active only when MaxCacheMemoryBytes or MaxCacheFiles is positive, and it evicts the least
 * recently accessed entries to stay within both limits. Open must succeed before Read, Seek or
 * GetInfo return data.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AudioEngineNet
{
    /// <summary>
    /// Handles decoding a single audio file and storing it in memory.
    /// </summary>
    public class FfmpegDecodedFile : AudioFileBase
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        private static readonly object _cacheLock = new object();
        /// <summary>
        /// _cache holds the entries and _currentCacheMemory the sum of their Size values. Both are
        /// changed only while _cacheLock is held.
        /// </summary>
        private static Dictionary<string, CachedAudioData> _cache = new Dictionary<string, CachedAudioData>();
        private static long _currentCacheMemory = 0;

        /// <summary>
        /// _audioData may be the same array the cache hands to every instance opened on that path.
        /// _currentPosition is the byte offset of the next Read.
        /// </summary>
        private byte[] _audioData;
        private int _currentPosition;

        private class CachedAudioData
        {
            public byte[] Data { get; set; }
            public WaveFormatEx WaveFormat { get; set; }
            public int Size { get; set; }
            public string FilePath { get; set; }
            public DateTime LastAccessed { get; set; }
        }

        /// <summary>
        /// A value of 0 or less means that limit is not applied; caching is on when either limit is
        /// positive.
        /// </summary>
        public static long MaxCacheMemoryBytes { get; set; } = 0; // No limit by default
        public static int MaxCacheFiles { get; set; } = 0;        // No limit by default

        public FfmpegDecodedFile()
        {
            _audioData = null;
            _currentPosition = 0;
            Log.Debug("FfmpegDecodedFile instance created.");
        }

        /// <summary>
        /// Returns 1 on success and 0 if the instance is already open, in which case the path is
        /// ignored. Returns -1 if decoding throws, leaving the instance closed.
        /// </summary>
        public override int Open(string path)
        {
            if (_isOpened)
            {
                Log.Debug("Open called, but file already open: {0}", path);
                return 0;
            }

            try
            {
                // Potential decode+cache
                bool cachingEnabled = (MaxCacheMemoryBytes > 0 || MaxCacheFiles > 0);
                CachedAudioData cachedData = null;

                if (cachingEnabled)
                {
                    // A cache hit refreshes LastAccessed, which moves the entry to the back of the
                    // eviction order.
                    cachedData = TryGetCachedData(path);
                    if (cachedData != null)
                    {
                        Log.Debug("Loaded audio file from cache: {0}", path);
                        _audioData = cachedData.Data;
                        _waveFormat = cachedData.WaveFormat;
                        _isOpened = true;
                        _currentPosition = 0;
                        return 1;
                    }
                }

                // Decode the audio data from FFmpeg => PCM
                Log.Debug("Decoding audio file: {0}", path);
                // The decoder keeps the source's channel count, and numChannels sets BlockAlign
                // and AvgBytesPerSec below. Stereo gives 4 and 176400.
                byte[] decodedData = AudioDecoder.DecodeAudioTo16BitSamplesResampleSmartMem(path, 44100, out int numChannels);

                // Create a fallback WaveFormat if we don't already have a cached entry:
                // We know from the decode method:
                //   16-bit PCM => wFormatTag=1, wBitsPerSample=16,
                //   blockAlign=channels*2, avgBytesPerSec=sampleRate*blockAlign
                //   sample rate=44100
                var decodedWaveFormat = new WaveFormatEx
                {
                    FormatTag = 1,   // PCM
                    Channels = (ushort)numChannels,
                    SamplesPerSec = 44100,
                    BitsPerSample = 16,
                    BlockAlign = (ushort)(numChannels * 2),
                    AvgBytesPerSec = (uint)(44100 * numChannels * 2)
                };

                // If caching is on, try to add new data to the cache
                if (cachingEnabled)
                {
                    Log.Debug("Adding decoded audio data to cache for file: {0}", path);
                    // AddToCache may return an entry that another caller stored for the same path
                    // in the meantime. It may also return null when the new data cannot fit, and
                    // the fallback below then uses the freshly decoded bytes without caching them.
                    cachedData = AddToCache(new CachedAudioData
                    {
                        Data = decodedData,
                        WaveFormat = decodedWaveFormat,
                        Size = decodedData.Length,
                        FilePath = path,
                        LastAccessed = DateTime.UtcNow
                    });
                }

                // Use data from the cache if it exists, otherwise fallback to newly decoded
                _audioData = cachedData?.Data ?? decodedData;
                _waveFormat = cachedData?.WaveFormat ?? decodedWaveFormat;

                _isOpened = true;
                _currentPosition = 0;
                Log.Debug("Successfully opened audio file: {0}", path);
                return 1;
            }
            catch (Exception ex)
            {
                _isOpened = false;
                Log.Error(ex, "Error opening audio file: {0}", path);
                return -1;
            }
        }

        private static CachedAudioData TryGetCachedData(string path)
        {
            lock (_cacheLock)
            {
                if (_cache.TryGetValue(path, out var cachedEntry))
                {
                    cachedEntry.LastAccessed = DateTime.UtcNow;
                    Log.Debug("Cache hit for file: {0}", path);
                    return cachedEntry;
                }

                Log.Debug("No cached data found for file: {0}", path);
                return null;
            }
        }

        private static CachedAudioData AddToCache(CachedAudioData newEntry)
        {
            lock (_cacheLock)
            {
                // Checked again under the lock because two opens of the same path can both miss
                // and both decode. The first stored entry wins, which keeps the memory count from
                // counting the same path twice.
                if (_cache.TryGetValue(newEntry.FilePath, out var existing))
                {
                    Log.Debug("Cache entry already exists for file: {0}", newEntry.FilePath);
                    return existing;
                }

                // Evict items if needed
                EvictCacheIfNeeded(newEntry.Size, 1);

                // Limits are checked again after eviction, because an entry larger than
                // MaxCacheMemoryBytes still does not fit even with the cache emptied. Such an
                // entry is not cached.
                bool memLimitOk = (MaxCacheMemoryBytes <= 0 || (_currentCacheMemory + newEntry.Size) <= MaxCacheMemoryBytes);
                bool fileLimitOk = (MaxCacheFiles <= 0 || (_cache.Count + 1) <= MaxCacheFiles);

                if (memLimitOk && fileLimitOk)
                {
                    _cache[newEntry.FilePath] = newEntry;
                    _currentCacheMemory += newEntry.Size;
                    Log.Debug("File cached successfully: {0}. Current cache count: {1}, memory used: {2} bytes",
                              newEntry.FilePath, _cache.Count, _currentCacheMemory);
                    return newEntry;
                }
                else
                {
                    Log.Warn("Cache limits reached. Unable to cache file: {0}", newEntry.FilePath);
                    return null;
                }
            }
        }

        /// <summary>
        /// Called only from AddToCache, with _cacheLock already held. Removes entries oldest
        /// LastAccessed first until the cache plus the incoming size and count fits both limits.
        /// For example, with MaxCacheFiles 3 and three entries, 3+1 exceeds 3, so one entry goes
        /// and 2+1 fits.
        /// </summary>
        private static void EvictCacheIfNeeded(long additionalMemory, int additionalCount)
        {
            bool memLimitOk = (MaxCacheMemoryBytes <= 0 || (_currentCacheMemory + additionalMemory) <= MaxCacheMemoryBytes);
            bool fileLimitOk = (MaxCacheFiles <= 0 || (_cache.Count + additionalCount) <= MaxCacheFiles);

            if (memLimitOk && fileLimitOk)
            {
                Log.Debug("Cache eviction not required. Current cache count: {0}, memory used: {1} bytes",
                          _cache.Count, _currentCacheMemory);
                return;
            }

            Log.Debug("Evicting cache entries to accommodate additional memory: {0} bytes and additional file count: {1}",
                      additionalMemory, additionalCount);

            // Evict entries in LRU order
            var entriesToRemove = _cache.Values.OrderBy(e => e.LastAccessed).ToList();
            // The sorted list is a snapshot, which lets entries be removed from the dictionary
            // during the loop. The loop may empty the whole cache.
            foreach (var entry in entriesToRemove)
            {
                Log.Debug("Evicting cached file: {0}", entry.FilePath);
                _currentCacheMemory -= entry.Size;
                _cache.Remove(entry.FilePath);

                memLimitOk = (MaxCacheMemoryBytes <= 0 || (_currentCacheMemory + additionalMemory) <= MaxCacheMemoryBytes);
                fileLimitOk = (MaxCacheFiles <= 0 || (_cache.Count + additionalCount) <= MaxCacheFiles);
                if (memLimitOk && fileLimitOk) break;
            }

            Log.Debug("Cache eviction complete. Current cache count: {0}, memory used: {1} bytes",
                      _cache.Count, _currentCacheMemory);
        }

        public override int Close()
        {
            Log.Debug("Closing audio file.");
            // Only this instance's reference is dropped; any cached copy stays in the cache for
            // later opens.
            _audioData = null;
            _isOpened = false;
            return 1;
        }

        public override int Read(byte[] buffer, uint count)
        {
            if (!_isOpened || _audioData == null)
            {
                Log.Error("Attempted to read from a closed or uninitialized audio file.");
                return -1;
            }

            // count is clamped to the bytes left, so the final read may be short. Bytes are always
            // copied to the start of buffer.
            int bytesToCopy = (int)Math.Min(count, _audioData.Length - _currentPosition);
            if (bytesToCopy <= 0)
            {
                Log.Debug("No more data available to read from audio file.");
                return 0; // EOF
            }

            Array.Copy(_audioData, _currentPosition, buffer, 0, bytesToCopy);
            // The logged position is converted from bytes to seconds.
            Log.Debug("Read {0} bytes from audio file. From position: {1}", bytesToCopy, (double)_currentPosition / _waveFormat.AvgBytesPerSec);

            _currentPosition += bytesToCopy;
            return bytesToCopy;
        }

        public override bool Seek(float whereTo)
        {
            if (!_isOpened)
            {
                Log.Error("Seek operation attempted on a closed audio file.");
                return false;
            }

            // whereTo is in milliseconds; rounding down to BlockAlign keeps position on a frame
            // boundary, e.g. 1500 ms stereo gives 264600.
            int seekPosition = (int)(_waveFormat.AvgBytesPerSec * (whereTo / 1000.0)); // Ensure byte alignment
            seekPosition = (seekPosition / _waveFormat.BlockAlign) * _waveFormat.BlockAlign;

            // A position at or past the end of the data fails and leaves the current position
            // unchanged.
            if (seekPosition < 0 || seekPosition >= _audioData.Length)
            {
                Log.Error("Seek position {0} is out of range for the current audio data.", seekPosition);
                return false;
            }

            _currentPosition = seekPosition;
            Log.Debug("Seeked to new position: {0} in audio file.", seekPosition);
            return true;
        }

        public override int GetInfo(out WaveInfo waveInfo)
        {
            waveInfo = new WaveInfo();
            if (!_isOpened)
            {
                Log.Error("GetInfo called on a closed audio file.");
                return 0;
            }

            waveInfo.ByteLength = _audioData.Length;
            // Seconds is whole seconds by integer division and Milliseconds is the remainder. For
            // example, 441000 bytes at 176400 bytes per second gives 2 and 500.
            waveInfo.Seconds = _audioData.Length / (int)_waveFormat.AvgBytesPerSec;
            waveInfo.Milliseconds = (int)(1000.0 * _audioData.Length / _waveFormat.AvgBytesPerSec) % 1000;
            waveInfo.Channels = _waveFormat.Channels;
            waveInfo.SamplingFrequency = _waveFormat.SamplesPerSec;

            Log.Debug("Returning audio file info: ByteLength={0}, Seconds={1}, Channels={2}, SamplingFrequency={3}",
                       waveInfo.ByteLength, waveInfo.Seconds, waveInfo.Channels, waveInfo.SamplingFrequency);
            return 1;
        }
    }
}
