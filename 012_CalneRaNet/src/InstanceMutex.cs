using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace CalneRaNet
{
    /// <summary>
    /// Named single-instance mutex. On Windows it is the system mutex itself. Mono on Linux
    /// shares a named mutex only within one process, so a flock on the file &lt;temp&gt;/NAME.lock
    /// is held beside it: the kernel releases it when the process ends, like an abandoned mutex.
    /// </summary>
    internal sealed class InstanceMutex
    {
        private const int LOCK_EX = 2;
        private const int LOCK_NB = 4;
        private const int LOCK_UN = 8;

        [DllImport("libc", SetLastError = true)]
        private static extern int flock(int fd, int operation);

        private readonly Mutex _mutex;
        private readonly string _lockPath;
        private FileStream _lockFile;

        public InstanceMutex(string name)
        {
            _mutex = new Mutex(false, name);
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                _lockPath = Path.Combine(Path.GetTempPath(), name + ".lock");
            }
        }

        /// <summary>Like Mutex.WaitOne; AbandonedMutexException reaches the caller.</summary>
        public bool WaitOne(TimeSpan timeout, bool exitContext)
        {
            if (!_mutex.WaitOne(timeout, exitContext))
            {
                return false;
            }
            if (_lockPath == null)
            {
                return true;
            }
            var file = new FileStream(_lockPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            if (flock(file.SafeFileHandle.DangerousGetHandle().ToInt32(), LOCK_EX | LOCK_NB) != 0)
            {
                file.Dispose();
                _mutex.ReleaseMutex();
                return false;
            }
            _lockFile = file;
            return true;
        }

        public void ReleaseMutex()
        {
            if (_lockFile != null)
            {
                flock(_lockFile.SafeFileHandle.DangerousGetHandle().ToInt32(), LOCK_UN);
                _lockFile.Dispose();
                _lockFile = null;
            }
            _mutex.ReleaseMutex();
        }
    }
}
