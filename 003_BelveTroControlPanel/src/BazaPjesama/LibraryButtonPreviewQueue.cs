/*
 * Coalesces preview requests so that only the latest one waiting is rendered, on at most one
 * thread-pool worker at a time. Submit stores the request and its callback in shared fields under
 * QueueLock, and starts a worker only when none is running. Drain takes the waiting pair, renders
 * it outside the lock and calls the callback on the worker thread. It clears the running flag only
 * when it finds nothing waiting.
 */
using NLog;
using System;
using System.Threading;

namespace BelveTro.ControlPanel.BazaPjesama
{
    /// <summary>
    /// Red pregleda tipki: čeka samo zadnji zahtjev, a iscrtavanje ide jedno po jedno u pozadini.
    /// </summary>
    internal static class LibraryButtonPreviewQueue
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        private static readonly object QueueLock = new object();

        private static bool running;
        private static LibraryButtonPreviewRequest pendingRequest;
        private static Action<LibraryButtonPreviewResult> pendingCompleted;

        public static void Submit(LibraryButtonPreviewRequest request, Action<LibraryButtonPreviewResult> completed)
        {
            lock (QueueLock)
            {
                // A request that arrives while another is still waiting replaces it, and the older
                // callback is never called.
                pendingRequest = request;
                pendingCompleted = completed;
                if (running)
                {
                    return;
                }
                // Setting the flag inside the lock keeps two Submit calls that overlap from both
                // starting a worker.
                running = true;
            }
            ThreadPool.QueueUserWorkItem(delegate { Drain(); });
        }

        private static void Drain()
        {
            while (true)
            {
                LibraryButtonPreviewRequest request;
                Action<LibraryButtonPreviewResult> completed;
                lock (QueueLock)
                {
                    if (pendingRequest == null)
                    {
                        // Clearing the flag in the same lock as the null check means a Submit that
                        // races with this exit is either picked up here or starts a new worker
                        // itself.
                        running = false;
                        return;
                    }
                    request = pendingRequest;
                    completed = pendingCompleted;
                    pendingRequest = null;
                    pendingCompleted = null;
                }

                LibraryButtonPreviewResult result;
                try
                {
                    result = LibraryButtonPreviewRenderer.Render(request);
                }
                catch (Exception ex)
                {
                    // A render failure still becomes a result, so the callback always runs and the
                    // loop goes on.
                    result = LibraryButtonPreviewRenderer.UnexpectedFailure(request, ex);
                }
                // A callback exception is logged and swallowed. Otherwise it would leave Drain
                // with running still true, and no later Submit would start a worker.
                try
                {
                    completed(result);
                }
                catch (Exception ex)
                {
                    Log.Info("Pregled tipke: rezultat nije predan: {0}", ex.Message);
                }
            }
        }
    }
}
