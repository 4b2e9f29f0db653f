using System.IO.Pipes;

namespace CalneRaNet
{
    /// <summary>
    /// Per-instance state threaded through pipe-server callbacks as their async
    /// StateObject, so handlers and the shutdown path do not need to reach into
    /// the Main form instance. 
    /// </summary>
    internal class ServerState
    {
        /// <summary>
        /// The single main form instance of this application process.
        /// </summary>
        public Main MainForm { get; set; }

        /// <summary>
        /// The pipe server that is currently waiting for a connection.
        /// </summary>
        public NamedPipeServerStream PipeServer { get; set; }

        /// <summary>
        /// The pipe name, needed to re-create the server after each processed connection.
        /// </summary>
        public string PipeName { get; set; }

        /// <summary>
        /// Set once Execute has decided to tear the form down, so that callbacks
        /// which are already in flight stop re-listening for connections.
        /// Read and written only under <see cref="Lock"/>.
        /// </summary>
        public bool ShuttingDown { get; set; }

        /// <summary>
        /// Guards the check-and-use of <see cref="ShuttingDown"/> against
        /// <see cref="PipeServer"/>, so a connection handler cannot re-create the
        /// pipe that Execute is disposing (check-then-act race).
        /// </summary>
        public object Lock { get; } = new object();
    }
}
