/*
 * Lets reads run ahead of a slower source: a background thread pulls fixed-size chunks from an
 * attached IAudioFile into a bounded queue, and Read hands the queued bytes to the caller in
 * whatever sizes it asks for. Attach must come before Open and starts the worker at once. Seek
 * stops and joins the worker, discards queued data, repositions the inner source and starts a
 * fresh worker. Close stops everything and closes the inner source. The queue, the cancellation
 * source and the current-chunk cursor are the state these steps share.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using NLog;

namespace AudioEngineNet
{
    public class BufferedAudioFile : AudioFileBase
    {
        private IAudioFile _innerFile;

        private Thread _readThread;
        /// <summary>
        /// Bounded to _maxBuffers chunks, so the worker blocks in Add once that many are waiting
        /// and reads at most that far ahead.
        /// </summary>
        private BlockingCollection<byte[]> _bufferQueue;
        private CancellationTokenSource _cts;

        private int _bufferSize;
        private int _maxBuffers;

        private volatile bool _isReading;
        /// <summary>
        /// Partly consumed chunk and its read position; bytes left over from one Read call are
        /// served first by the next.
        /// </summary>
        private byte[] _currentChunk;
        private int _currentChunkOffset;
        private int _currentChunkCount;

        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        public BufferedAudioFile(int bufferSize, int maxBuffers)
        {
            _bufferSize = bufferSize;
            _maxBuffers = maxBuffers;
            _bufferQueue = new BlockingCollection<byte[]>(_maxBuffers);
            _cts = new CancellationTokenSource();
        }

        public void Attach(IAudioFile innerFile)
        {
            if (innerFile == null)
                throw new ArgumentNullException(nameof(innerFile));

            _innerFile = innerFile;
            // The inner file's format becomes this file's own, so GetSilenceData works from the
            // inner source's bit depth.
            _innerFile.GetFormat(out _waveFormat);
            Log.Info("BufferedAudioFile attached to inner file.");

            _isReading = true;
            _readThread = new Thread(ReadAheadWorker);
            _readThread.IsBackground = true;
            _readThread.Name = "ReadAhead Thread";
            _readThread.Start();
        }

        private void ReadAheadWorker()
        {
            byte[] tempBuffer = new byte[_bufferSize];
            // The token is captured once, so a worker keeps the source it started with even after
            // Seek swaps in a new one.
            CancellationToken token = _cts?.Token ?? CancellationToken.None;

            try
            {
                while (_isReading && !token.IsCancellationRequested)
                {
                    int readCount = _innerFile.Read(tempBuffer, (uint)_bufferSize);
                    if (readCount <= 0)
                    {
                        Log.Info("BufferedAudioFile: End of inner file reached or error encountered.");
                        break;
                    }

                    // Each chunk gets its own array of exactly readCount bytes because tempBuffer
                    // is reused on the next pass.
                    byte[] newChunk = new byte[readCount];
                    Array.Copy(tempBuffer, 0, newChunk, 0, readCount);

                    try
                    {
                        _bufferQueue.Add(newChunk, token);
                        Log.Debug("BufferedAudioFile: Preloaded chunk of {0} bytes; queue count: {1}", readCount, _bufferQueue.Count);
                    }
                    catch (OperationCanceledException)
                    {
                        Log.Info("BufferedAudioFile: Read-ahead worker canceled while adding to queue.");
                        break;
                    }
                    catch (InvalidOperationException)
                    {
                        Log.Info("BufferedAudioFile: Buffer queue closed while adding; exiting worker.");
                        break;
                    }
                }
            }
            finally
            {
                // Completing the queue on every exit lets a Read blocked in TryTake return once
                // the remaining chunks are drained, instead of waiting forever.
                if (_bufferQueue != null && !_bufferQueue.IsAddingCompleted)
                {
                    _bufferQueue.CompleteAdding();
                }
                Log.Info("BufferedAudioFile: Read-ahead worker exiting.");
            }
        }


        /// <summary>
        /// Copies chunk by chunk until count bytes are filled; with 4096-byte chunks and count 6000
        /// it takes 4096 from one chunk and 1904 from the next, keeping the other 2192 for the
        /// following call. It returns fewer bytes only when the queue is completed and empty.
        /// </summary>
        public override int Read(byte[] buffer, uint count)
        {
            int copiedCount = 0;
            while (copiedCount < count)
            {
                if (_currentChunk == null || _currentChunkOffset >= _currentChunkCount)
                {
                    byte[] nextChunk;
                    // Timeout -1 waits without limit; false means adding was completed and nothing
                    // is left.
                    if (!_bufferQueue.TryTake(out nextChunk, -1))
                        break;
                    _currentChunk = nextChunk;
                    _currentChunkOffset = 0;
                    _currentChunkCount = _currentChunk.Length;
                    Log.Debug("BufferedAudioFile: New chunk dequeued; length: {0}", _currentChunkCount);
                }
                int remainingInChunk = _currentChunkCount - _currentChunkOffset;
                int toCopy = Math.Min((int)count - copiedCount, remainingInChunk);
                Array.Copy(_currentChunk, _currentChunkOffset, buffer, copiedCount, toCopy);
                copiedCount += toCopy;
                _currentChunkOffset += toCopy;
            }
            return copiedCount;
        }

        public override bool Seek(float milliseconds)
        {
            Log.Info("BufferedAudioFile: Seeking to {0} ms.", milliseconds);
            // The worker must be stopped and joined before the queue is drained, or it could add
            // pre-seek data after the clear.
            _isReading = false;
            if (_cts != null && !_cts.IsCancellationRequested)
                _cts.Cancel();

            if (_readThread != null && _readThread.IsAlive)
            {
                _readThread.Join();
                Log.Info("BufferedAudioFile: Background read-ahead thread stopped.");
            }

            if (_bufferQueue != null)
            {
                byte[] chunk;
                while (_bufferQueue.TryTake(out chunk)) { }
                _currentChunk = null;
                _currentChunkOffset = 0;
                _currentChunkCount = 0;
                Log.Info("BufferedAudioFile: Cleared pre-read buffers.");

                // A completed collection cannot accept adds again, so the restarted worker needs a
                // fresh one.
                if (_bufferQueue.IsAddingCompleted)
                {
                    _bufferQueue.Dispose();
                    _bufferQueue = new BlockingCollection<byte[]>(_maxBuffers);
                }
            }

            if (_cts != null)
                _cts.Dispose();
            // A cancelled source cannot be reset, so the new worker needs a new one.
            _cts = new CancellationTokenSource();

            // If the inner seek fails, no worker is restarted and adding is completed, so Read
            // returns a short count instead of blocking on the empty queue.
            if (!_innerFile.Seek(milliseconds))
            {
                Log.Error("BufferedAudioFile: Seek on inner file failed at {0} ms.", milliseconds);
                if (_bufferQueue != null && !_bufferQueue.IsAddingCompleted)
                    _bufferQueue.CompleteAdding();
                return false;
            }
            Log.Info("BufferedAudioFile: Inner file seek succeeded.");

            _isReading = true;
            _readThread = new Thread(ReadAheadWorker);
            _readThread.IsBackground = true;
            _readThread.Start();
            Log.Info("BufferedAudioFile: Restarted background preloading after seek.");

            return true;
        }

        /// <summary>
        /// Only marks this file open; the inner file is not opened here.
        /// </summary>
        public override int Open(string path)
        {
            if (_innerFile == null)
            {
                throw new NotSupportedException("BufferedAudioFile requires an attached inner file.");
            }
            _isOpened = true;
            return 1;
        }

        public override int GetInfo(out WaveInfo waveInfo)
        {
            if (_innerFile == null)
            {
                throw new InvalidOperationException("No inner file attached.");
            }
            return _innerFile.GetInfo(out waveInfo);
        }

        /// <summary>
        /// The worker is cancelled and joined before the inner file it reads from is closed and the
        /// queue it adds to is disposed.
        /// </summary>
        public override int Close()
        {
            _isReading = false;
            if (_cts != null && !_cts.IsCancellationRequested)
            {
                _cts.Cancel();
            }
            if (_readThread != null && _readThread.IsAlive)
            {
                _readThread.Join();
            }
            if (_innerFile != null)
            {
                _innerFile.Close();
            }
            if (_bufferQueue != null)
            {
                _bufferQueue.Dispose();
            }
            if (_cts != null)
            {
                _cts.Dispose();
                _cts = null;
            }
            Log.Info("BufferedAudioFile: Closed.");
            return 1;
        }
    }
}
