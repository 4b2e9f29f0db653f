/*
 * Plays looped or chained audio segments described by a JSON project. Open loads and checks the
 * segment list and starts a preparation thread, StartSegment asks for a segment by name, and Read
 * streams the playing segment, switching to a prepared one or looping when it runs out. Names
 * reach the worker through a concurrent queue and an auto-reset event, and the worker decodes the
 * file, cuts it to the segment's time range and stores it as the prepared segment. One lock guards
 * the playing segment, the prepared segment and the byte position for the worker, the caller and
 * the reader.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Newtonsoft.Json;
using NLog;

/// <summary>
/// One segment entry; start and end are in seconds, and next-segment names the segment queued for
/// preparation when this one starts playing.
/// </summary>
public class SegmentConfig
{
    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("file")]
    public string AudioFilePath { get; set; }

    [JsonProperty("start")]
    public float StartTime { get; set; }

    [JsonProperty("end")]
    public float EndTime { get; set; }

    [JsonProperty("loop")]
    public bool IsLoop { get; set; }

    [JsonProperty("next-segment")]
    public string NextSegment { get; set; }

    [JsonProperty("syncPoints")]
    public List<float> SyncPoints { get; set; } = new List<float>();
}

public class AudioProjectConfig
{
    [JsonProperty("segments")]
    public List<SegmentConfig> Segments { get; set; } = new List<SegmentConfig>();
}

public class LoopAudioFile : AudioEngineNet.AudioFileBase
{
    private readonly object _lock = new object();
    private AudioProjectConfig loadedConfig;
    private string configBasePath;

    public List<string> SegmentNames => loadedConfig.Segments.ConvertAll(s => s.Name);
    public SegmentConfig ActiveSegment { get; private set; }
    public AudioEngineNet.CutlistFile currentSegment;
    private Thread _preparationThread;
    private volatile bool _keepPreparing;
    private ConcurrentQueue<string> _segmentQueue = new ConcurrentQueue<string>();
    private AutoResetEvent _segmentAvailable = new AutoResetEvent(false);
    /// <summary>
    /// Name of the last segment whose file failed to open, so a waiting StartSegment can give up.
    /// </summary>
    private volatile string _failedSegment;

    /// <summary>
    /// Only one segment is held ready at a time; preparing another closes and replaces it.
    /// </summary>
    private AudioEngineNet.CutlistFile nextSegment;
    private SegmentConfig nextSegmentConfig;
    /// <summary>
    /// Bytes read from the current segment since it started or last looped; CurrentPosition turns
    /// this into progress.
    /// </summary>
    private long loopPosition; // in bytes
    private static readonly Logger Log = LogManager.GetCurrentClassLogger();

    public override int Open(string configPath)
    {
        try
        {
            string json = File.ReadAllText(configPath);
            configBasePath = Path.GetDirectoryName(configPath);
            loadedConfig = JsonConvert.DeserializeObject<AudioProjectConfig>(json);

            // Relative paths are resolved against the config file's folder before the existence
            // check; any failing segment throws, and the catch turns that into -1 with the file
            // left unopened.
            foreach (var segment in loadedConfig.Segments)
            {
                segment.AudioFilePath = ResolveFilePath(segment.AudioFilePath);
                ValidateSegment(segment);
            }

            _isOpened = true;
            _keepPreparing = true;
            _preparationThread = new Thread(PrepareSegments);
            _preparationThread.Start();
            return 0;
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error opening LoopAudioFile");
            return -1;
        }
    }

    //polled progress slider
    public string CurrentSegmentName
    {
        get
        {
            lock (_lock)
            {
                return ActiveSegment?.Name;
            }
        }
    }

    public float CurrentPosition
    {
        get
        {
            lock (_lock)
            {
                // Progress is zero when nothing plays, no format is known or the segment has no
                // positive length, which also keeps the division below away from zero.
                if (ActiveSegment == null || currentSegment == null || _waveFormat == null ||
                    ActiveSegment.EndTime <= ActiveSegment.StartTime)
                {
                    return 0f;
                }

                // Calculate segment duration in seconds
                double segDuration = ActiveSegment.EndTime - ActiveSegment.StartTime; // s
                // Bytes per second are rebuilt from the format: 44100 Hz × 16 bits × 2 channels =
                // 1411200 bits, or 176400 bytes/s, so a loopPosition of 352800 is 2 s, and in a
                // segment from 2 s to 6 s (4 s long) that gives 0.5.
                double bitsPerSecond = _waveFormat.SamplesPerSec * _waveFormat.BitsPerSample * _waveFormat.Channels;
                double bytesPerSecond = bitsPerSecond / 8.0;

                // Convert loopPosition (bytes) to seconds
                double posSec = loopPosition / bytesPerSecond;
                float progress = (float)(posSec / segDuration);

                // Clamp into [0,1]
                if (progress < 0f) progress = 0f;
                if (progress > 1f) progress = 1f;
                return progress;
            }
        }
    }
    /// <summary>
    /// Loads next segments in background
    /// </summary>
    private void PrepareSegments()
    {
        while (_keepPreparing)
        {
            // Sleeps until a name is enqueued or Close sets the event, then drains queued names
            // while preparation continues.
            _segmentAvailable.WaitOne();
            while (_keepPreparing && _segmentQueue.TryDequeue(out string segmentName))
            {
                var configEntry = loadedConfig.Segments.Find(s => s.Name == segmentName);
                if (configEntry == null)
                {
                    Log.Error($"Segment '{segmentName}' not found.");
                    continue;
                }

                var decodedFile = new AudioEngineNet.FfmpegDecodedFile();
                if (decodedFile.Open(configEntry.AudioFilePath) != 1)
                {
                    Log.Error($"Failed to open audio file for segment '{segmentName}'.");
                    // Tells a blocking StartSegment that this name failed to open, so its wait can
                    // stop.
                    _failedSegment = segmentName;
                    continue;
                }

                // Seconds become whole milliseconds by truncation, so 1.25 s gives 1250.
                int startMs = (int)(configEntry.StartTime * 1000);
                int endMs = (int)(configEntry.EndTime * 1000);
                var segment = new AudioEngineNet.CutlistFile();
                segment.Attach(decodedFile, startMs, startMs, endMs, endMs);

                lock (_lock)
                {
                    // A newer preparation replaces one not yet played, closing the older one
                    // first.
                    nextSegment?.Close();
                    nextSegment = segment;
                    nextSegmentConfig = configEntry;
                }

                Log.Info($"Prepared segment '{segmentName}'");
            }
        }
    }
    /// <summary>
    /// Requests playback of a segment.
    /// </summary>
    /// <param name="segmentName"></param>
    public int StartSegment(string segmentName)
    {
        if (!IsOpened)
            return -1;

        var config = loadedConfig.Segments.Find(s => s.Name == segmentName);
        if (config == null)
            return -1;

        // Clearing the failure marker first keeps a failure from an earlier request from ending
        // this wait.
        _failedSegment = null;
        _segmentQueue.Enqueue(segmentName);
        _segmentAvailable.Set();

        // With nothing playing, the caller blocks until the worker has prepared this exact
        // segment. Polling stops on success, when the audio thread has taken a segment, when
        // preparing this segment fails, or when Close clears _keepPreparing.
        if (currentSegment == null)
        {
            bool segmentStarted = false;
            // Wait until the background thread has prepared the segment.
            while (_keepPreparing && !segmentStarted && currentSegment == null && _failedSegment != segmentName)
            {
                lock (_lock)
                {
                    // Only a prepared segment with the requested name is taken, so a stale
                    // prepared segment does not start instead.
                    if (nextSegment != null && nextSegmentConfig.Name == segmentName)
                    {
                        currentSegment = nextSegment;
                        ActiveSegment = nextSegmentConfig;
                        currentSegment.GetFormat(out _waveFormat);
                        nextSegment = null;
                        nextSegmentConfig = null;
                        segmentStarted = true;
                    }
                }
                if (!segmentStarted)
                {
                    Thread.Sleep(10);
                }
            }
        }
        else
        {
            // While something plays, the prepared segment is dropped so Read does not switch to
            // it, and the name is queued again; Read later promotes whatever the worker prepares
            // next.
            lock (_lock)
            {
                nextSegment = null;
                _segmentQueue.Enqueue(segmentName);
            }
        }

        return 0;
    }
    /// <summary>
    /// Done this way if segment queues up a new segment so preparing is already started and will be ready before current segment ends
    /// </summary>
    /// <param name="segmentName"></param>
    private void QueueNextSegment(string segmentName)
    {
        var config = loadedConfig.Segments.Find(s => s.Name == segmentName);
        if (config != null)
        {
            var file = new AudioEngineNet.FfmpegDecodedFile();
            file.Open(config.AudioFilePath);
            var segment = new AudioEngineNet.CutlistFile();

            int startMs = (int)(config.StartTime * 1000);
            int endMs = (int)(config.EndTime * 1000);
            segment.Attach(file, startMs, startMs, endMs, endMs);

            nextSegment = segment;
            nextSegmentConfig = config;
        }
        else
        {
            Log.Error($"Next segment '{segmentName}' not found.");
        }
    }

    /// <summary>
    /// Tries to fill count bytes from the playing segment, then from a prepared segment, then from
    /// a loop restart, and with silence when nothing is left to play. It returns count, except when
    /// a non-looping segment ends or a loop restart fails with nothing prepared; that call returns
    /// what it has read so far, and the next call yields silence.
    /// </summary>
    public override int Read(byte[] buffer, uint count)
    {
        int totalRead = 0;
        int toRead = (int)count;
        int offset = 0;

        while (toRead > 0)
        {
            if (currentSegment == null || !currentSegment.IsOpened)
            {
                lock (_lock)
                {
                    if (nextSegment != null)
                    {
                        currentSegment = nextSegment;
                        ActiveSegment = nextSegmentConfig;
                        currentSegment.GetFormat(out _waveFormat);
                        nextSegment = null;
                        nextSegmentConfig = null;
                        loopPosition = 0;

                        // Queuing the chained segment right away gives the worker the whole
                        // playing time of this segment to prepare it.
                        if (!string.IsNullOrEmpty(ActiveSegment.NextSegment))
                        {
                            _segmentQueue.Enqueue(ActiveSegment.NextSegment);
                            _segmentAvailable.Set();
                        }
                        continue;
                    }
                }

                // With no segment to play, the rest of the buffer is filled with silence in the
                // current format and counted as read, so the caller gets a full buffer.
                byte[] silenceBuffer = new byte[toRead];
                GetSilenceData(silenceBuffer);
                Buffer.BlockCopy(silenceBuffer, 0, buffer, offset, toRead);
                totalRead += toRead;
                break;
            }

            var tempBuffer = new byte[toRead];
            // The segment's Read writes from index 0, so a fresh buffer sized to the remainder is
            // read into and then copied at offset.
            int readBytes = currentSegment.Read(tempBuffer, (uint)toRead);

            if (readBytes > 0)
            {
                Buffer.BlockCopy(tempBuffer, 0, buffer, offset, readBytes);
                offset += readBytes;
                totalRead += readBytes;
                toRead -= readBytes;
                loopPosition += readBytes;
            }
            else
            {
                // A segment returning zero or less counts as finished, and a prepared segment
                // takes priority over looping, so a StartSegment request interrupts a loop at its
                // end.
                lock (_lock)
                {
                    if (nextSegment != null)
                    {
                        currentSegment.Close();
                        currentSegment = nextSegment;
                        ActiveSegment = nextSegmentConfig;
                        currentSegment.GetFormat(out _waveFormat);
                        nextSegment = null;
                        nextSegmentConfig = null;
                        loopPosition = 0;

                        if (!string.IsNullOrEmpty(ActiveSegment.NextSegment))
                        {
                            _segmentQueue.Enqueue(ActiveSegment.NextSegment);
                            _segmentAvailable.Set();
                        }
                        continue;
                    }

                    if (ActiveSegment.IsLoop)
                    {
                        // Looping rewinds the same segment to its start and resets the progress
                        // position.
                        if (!currentSegment.Seek(0))
                        {
                            currentSegment = null;
                            ActiveSegment = null;
                            break;
                        }
                        loopPosition = 0;
                        continue;
                    }
                    else
                    {
                        currentSegment.Close();
                        currentSegment = null;
                        ActiveSegment = null;
                        break;
                    }
                }
            }
        }

        return totalRead;
    }

    public override int Close()
    {
        // Clearing the flag and then setting the event wakes the worker from WaitOne, so it sees
        // the flag and exits before Join.
        _keepPreparing = false;
        _segmentAvailable.Set();
        _preparationThread?.Join();
        currentSegment?.Close();
        nextSegment?.Close();
        loadedConfig = null;
        _isOpened = false;
        return 0;
    }
    public override bool Seek(float whereTo)
    {
        return false;
    }
    /// <summary>
    /// A relative name is joined to the config file's folder, so music/a.wav beside proj/song.json
    /// becomes proj/music/a.wav; a rooted path passes through unchanged.
    /// </summary>
    private string ResolveFilePath(string relativePath)
    {
        if (!Path.IsPathRooted(relativePath))
        {
            return Path.Combine(configBasePath, relativePath);
        }
        return relativePath;
    }
    /// <summary>
    /// Rejects a segment whose file is missing or whose start is not before its end; the exception
    /// makes Open fail.
    /// </summary>
    private void ValidateSegment(SegmentConfig segment)
    {
        if (!File.Exists(segment.AudioFilePath))
        {
            throw new FileNotFoundException($"Audio file missing for {segment.Name}", segment.AudioFilePath);
        }
        if (segment.StartTime >= segment.EndTime)
        {
            throw new InvalidDataException($"Invalid segment times for {segment.Name}");
        }
    }
}
