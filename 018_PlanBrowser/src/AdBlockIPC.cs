using System;
using System.IO;
using System.Text;
using System.Threading;
using NLog;

namespace PlanBrowser
{
    /// <summary>
    /// File-based IPC (Inter-Process Communication) implementation for ad_block playlist sending.
    /// Writes playlist XML to a temporary file, then moves it to the final location,
    /// so a reader does not pick up a partially-written file.
    /// The IPC directory is "ipc" under the application data path.
    /// </summary>
    public class AdBlockIPC
    {
        /// <summary>
        /// Any failure, including a rethrow from EnsureIPCDirectoryExists, is logged and turned
        /// into a false result, so callers of SendPlaylist never see an exception.
        /// </summary>
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        private const string IPC_FILENAME = "ad_block.xml";
        private string _ipcDirectory;

        /// <summary>
        /// Sends a playlist XML via file-based IPC.
        /// </summary>
        /// <param name="xmlContent">The playlist XML content to send.</param>
        /// <returns>True if the file was successfully written and moved, false otherwise.</returns>
        public bool SendPlaylist(string xmlContent)
        {
            try {
                int threadId = Thread.CurrentThread.ManagedThreadId;
                // A null payload is logged as length 0.
                int xmlLength = xmlContent?.Length ?? 0;
                Log.Info("AdBlockIPC: Starting playlist send operation. ThreadId={0}, XmlLength={1}", threadId, xmlLength);

                // Ensure IPC directory exists
                EnsureIPCDirectoryExists();

                // Write to temporary file first, then move to final location
                string tempFile = Path.Combine(_ipcDirectory, IPC_FILENAME + ".tmp");
                string finalFile = Path.Combine(_ipcDirectory, IPC_FILENAME);

                Log.Info("AdBlockIPC: Writing XML to temp file: {0} (final: {1})", tempFile, finalFile);

                // Write XML content to temp file with UTF-8 encoding
                File.WriteAllText(tempFile, xmlContent, Encoding.UTF8);

                Log.Info("AdBlockIPC: Temp file write complete: {0}", tempFile);

                // Move file to replace the final file
                if (File.Exists(finalFile)) {
                    // Delete existing final file first
                    Log.Info("AdBlockIPC: Deleting existing final file: {0}", finalFile);
                    // File.Move on .NET Framework throws if the destination already exists, so the
                    // old file is removed before the move.
                    File.Delete(finalFile);
                }

                Log.Info("AdBlockIPC: Moving temp file to final file: {0} -> {1}", tempFile, finalFile);
                // Temp and final file share one directory, so this is a rename and not a copy of
                // the data. A .tmp file left by an earlier failed call is overwritten by
                // WriteAllText on the next call.
                File.Move(tempFile, finalFile);

                Log.Info("AdBlockIPC: File written successfully. ThreadId={0}", threadId);
                Log.Info("AdBlockIPC: Playlist send operation completed successfully");
                return true;
            }
            catch (Exception ex) {
                Log.Error(ex, "AdBlockIPC: Failed to send playlist via IPC. IPCDirectory={0}", _ipcDirectory);
                Log.Error(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Ensures the IPC directory exists, creating it if necessary.
        /// </summary>
        private void EnsureIPCDirectoryExists()
        {
            try {
                if (!Directory.Exists(_ipcDirectory)) {
                    Directory.CreateDirectory(_ipcDirectory);
                    Log.Info("AdBlockIPC: Created IPC directory: {0}", _ipcDirectory);
                }
            }
            catch (Exception ex) {
                Log.Error(ex, "AdBlockIPC: Failed to create IPC directory: {0}", _ipcDirectory);
                // Rethrown so the constructor fails, and SendPlaylist reports false.
                throw;
            }
        }

        /// <summary>
        /// Gets the full path to the IPC file.
        /// </summary>
        public string IPCFilePath => 
            Path.Combine(_ipcDirectory, IPC_FILENAME);

        /// <summary>
        /// Gets the IPC directory path.
        /// </summary>
        public string IPCDirectory => 
            _ipcDirectory;

        public AdBlockIPC()
        {
            // The directory is created at construction, so construction throws if it cannot be
            // made. SendPlaylist checks again in case it was removed since.
            _ipcDirectory = RenreTra.DataPaths.AddFilenameToDataPath("ipc");
            EnsureIPCDirectoryExists();
        }
    }
}
