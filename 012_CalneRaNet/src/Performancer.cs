/*
 * Times a block of code and logs the results through NLog. The constructor records the calling
 * method's name and starts a stopwatch. Each Checkpoint logs the time since the previous
 * checkpoint, or since construction for the first one. Dispose logs the total, so the intended use
 * is a using block.
 */
using NLog;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace CalneRaNet
{
    internal class Performancer : IDisposable
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private string _methodName;
        private string _title;
        private Stopwatch _s;
        private double _timeSoFar;

        /// <summary>
        /// NoInlining keeps the constructor in its own stack frame, so frame 1 is the method that
        /// created the instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Performancer(string Title = null)
        {
            _methodName = new StackFrame(1, true).GetMethod().Name;
            _title = Title;
            _s = Stopwatch.StartNew();
        }

        public void Dispose()
        {
            _s.Stop();

            if (_title != null)
            {
                Logger.Info("'{0}' used {1}ms", _title, (double)_s.ElapsedMilliseconds);
            }
            else
            {
                Logger.Info("method '{0}' used {1}ms", _methodName, (double)_s.ElapsedMilliseconds);
            }
        }

        internal void Checkpoint(string v)
        {
            var elapsedMilliseconds = (double)_s.ElapsedMilliseconds;

            if (_title != null)
            {
                Logger.Info("checkpoint '{0}' '{1}' used {2}ms", v, _title, (elapsedMilliseconds - _timeSoFar));
            }
            else
            {
                Logger.Info("checkpoint '{0}' method '{1}' used {2}ms", v, _methodName, (elapsedMilliseconds - _timeSoFar));
            }

            // The next checkpoint measures from here. For example, checkpoints at 120ms and then
            // 300ms log 120 and 180.
            _timeSoFar = elapsedMilliseconds;
        }
    }
}
