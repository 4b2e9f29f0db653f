using System;
using System.Diagnostics;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CommandLine;
using RenreTra;


namespace CalneRaNet
{
    /// <summary>
    /// Coordinates one running instance per profile and mode: the first instance holds a named
    /// mutex and listens on a named pipe, and later launches hand their arguments to it and exit.
    /// </summary>
    internal class SingleInstanceManager
    {
        /// <summary>
        /// NLog logger for trailing log entries
        /// </summary>
        private static readonly NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();
        //Global options parsed from command line 
        private readonly Options _options;

        /// <summary>
        /// Kept unparsed so the exact command line can be re-sent to the first instance, which
        /// parses it again itself.
        /// </summary>
        private readonly string[] _originalArgs;

        /// <summary>
        /// Per-profile single-instance identity. Distinct profiles own distinct
        /// instances, tracked through distinct mutex/pipe names.
        /// Never changes after construction.
        /// </summary>
        private readonly string _profileName;
        //Checks if application is already started or more that once is allowed
        private readonly InstanceMutex _mutex;

        //Global name of pipe used for comunication between instances
        private readonly string _pipeName;
        /// <summary>
        /// The server end of the pipe that the first instance listens on.
        /// Assigned in ProcessInstance when this instance becomes the first one.
        /// </summary>
        private NamedPipeServerStream _pipeServer;

        /// <summary>
        /// The second instance hands its arguments over and waits for this much
        /// before giving up; covers the first instance being busy while it parses
        /// and applies a previous set of arguments.
        /// </summary>
        private const int HandOverTotalMs = 10000;

        /// <summary>
        /// Timeout for connecting to the first instance's pipe on each attempt.
        /// </summary>
        private const int HandOverConnectMs = 200;

        /// <summary>
        /// The longest a write to the first instance, or the wait for its
        /// confirmation, may take before it is considered not responding.
        /// </summary>
        private const int HandOverAckMs = 30000;

        /// <summary>
        /// Confirmation bytes sent by the first instance over the hand-over pipe.
        /// </summary>
        private const byte AckApplied = 1;
        /// <summary>
        /// Any other byte, or a closed connection with no byte, is read by the second instance as
        /// NotDelivered and retried.
        /// </summary>
        private const byte AckInvalidArgs = 2;

        /// <summary>
        /// The outcome of one hand-over attempt, so the second instance never
        /// mistakes an in-flight apply for a failure and never gives up while the
        /// first instance is still busy.
        /// </summary>
        private enum HandOverResult
        {
            /// <summary>The first instance parsed and applied the arguments.</summary>
            Delivered,
            /// <summary>It received them, but could not parse them; its state is unchanged.</summary>
            DeliveredNotUnderstood,
            /// <summary>No pipe at all. Worth retrying briefly, because the first instance may be about to come up.</summary>
            NotDelivered,
            /// <summary>The first instance's pipe exists but it takes no action on it; it is gone or hung.</summary>
            FirstInstanceNotResponding
        }

        #region Constructor

        /// <summary>
        /// Primary constructor
        /// </summary>
        /// <param name="optionsParameter">Parsed options from command line for main processing</param>
        /// <param name="originalArgsParameter">Original program start arguments for IPC mechanism (sending to other already existing program)</param>
        /// <param name="profileName">Validated profile name (valid characters only)</param>
        public SingleInstanceManager(Options optionsParameter, string[] originalArgsParameter,
            string profileName)
        {
            // Fail fast on bad caller input before touching any shared naming state.
            if (!DataPaths.IsProfileNameValid(profileName))
            {
                // Validated before building the names, because the profile becomes part of a
                // system-wide mutex and pipe name.
                throw new ArgumentException("Neispravan naziv profila.", "profileName");
            }

            _options = optionsParameter;
            _originalArgs = originalArgsParameter;
            _profileName = profileName;

            // Profile-specific single-instance identity: CalneRa.<PROFILE> /
            // MyPipeCalneRa.<PROFILE> for CalneRa, FireExplorer.<PROFILE> /
            // MyPipeFireExplorer.<PROFILE> for FireExplorer.
            string identityProfile = profileName.ToUpperInvariant();
            // Both launcher modes can run side by side for the same profile, because each mode
            // gets its own names.
            string identityMode = _options.FireExplorer ? "FireExplorer" : "CalneRa";
            string mutexName = identityMode + "." + identityProfile;
            _pipeName = "MyPipe" + identityMode + "." + identityProfile;

            // Created without initial ownership; ownership is taken only through AcquireMutexNow
            // so an abandoned mutex is handled in one place.
            _mutex = new InstanceMutex(mutexName);
            Log.Info("Single-instance identitet: mode={0}, profile={1}, mutex={2}, pipe={3}",
                identityMode, profileName, mutexName, _pipeName);
        }

        #endregion

        /// <summary>
        /// Execute Method
        /// This method is core for Single instance mechanism.
        /// </summary>
        public void Execute()
        {
            ProcessInstance(_mutex, _pipeName, _options, _originalArgs, ref _pipeServer);
        }

       
        /// <summary>
        /// Process Instance
        /// </summary>
        /// <param name="mutexParameter">global Mutex Object for Single instance operation</param>
        /// <param name="pipeNameParameter">global Pipe Name object for synchronization between instances</param>
        /// <param name="optionsParameter">Global options parsed from command line</param>
        /// <param name="argsParameter"> Commandline arguments for setting up form</param>
        /// <param name="pipeServerParameter">the pipe listener created for IPC; retained by the caller</param>
        private void ProcessInstance(InstanceMutex mutexParameter, string pipeNameParameter, Options optionsParameter,
            string[] argsParameter, ref NamedPipeServerStream pipeServerParameter)
        {
            // A second instance is given a moment to take over if the first one is
            // shutting down moments after the hand-over; for a normal pairing it
            // loses immediately and goes to handing its arguments over.
            bool acquired = AcquireMutexNow(mutexParameter);
            // Losing the mutex does not end this instance outright: the hand-over may still find
            // the first instance gone and take the mutex over.
            if (!acquired)
            {
                acquired = HandOverOrWaitForFirstInstance(mutexParameter, pipeNameParameter, argsParameter,
                    optionsParameter.FireExplorer ? "FireExplorer" : "CalneRa");
            }

            // When this is true the mutex is held by this thread and is released in the finally
            // below, on the thread that took it.
            if (acquired)
            {
                // First instance
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                var frmMain = new Main(optionsParameter);
                // Runtime settings changes are handed to the form through the dispatcher.
                var runtimeDispatcher = new RuntimeSettingsDispatcher(frmMain);
                // Subscribed before the form is shown, so no settings change reaches the form
                // before a handler exists.
                runtimeDispatcher.Subscribe(frmMain, frmMain.ApplyRuntimeSettingsChanged);
                // Started once the form is shown.
                var runtimeClient = new ControlHostRuntimeClient(_profileName, runtimeDispatcher);
                // The handler is kept in a variable so the same delegate can be removed again
                // during shutdown.
                EventHandler startRuntimeClient = (_, __) => runtimeClient.Start();
                frmMain.Shown += startRuntimeClient;

                // One server instance at a time; each connection is served and then a fresh server
                // is created by ListenForNextConnection.
                pipeServerParameter = new NamedPipeServerStream(pipeNameParameter, PipeDirection.InOut, 1,
                                                                PipeTransmissionMode.Byte,
                                                                PipeOptions.Asynchronous);

                var serverState = new ServerState
                {
                    MainForm = frmMain,
                    PipeServer = pipeServerParameter,
                    PipeName = pipeNameParameter
                };

                // Listening starts before Application.Run, so a second launch that comes while the
                // form is loading can already connect.
                pipeServerParameter.BeginWaitForConnection((IAsyncResult ar) => WaitForConnectionCallBack(ar),
                    serverState);
                try
                {
                    Log.Info("Pokreće se glavna forma.");
                    // Blocks until the form closes; connection callbacks run on pool threads
                    // meanwhile.
                    Application.Run(frmMain);
                    Log.Info("Glavna forma zatvorena.");
                }
                finally
                {
                    // Dispose the pipe under the same lock that guards
                    // ListenForNextConnection, so no connection handler can recreate
                    // it after it has been disposed.
                    lock (serverState.Lock)
                    {
                        serverState.ShuttingDown = true;
                        // Disposing completes the pending wait, and its callback then sees
                        // ShuttingDown and does not listen again.
                        serverState.PipeServer.Dispose();
                    }

                    Log.Info("Single-instance pipe zatvoren pri gasenju: pipe={0}", serverState.PipeName);
                    // Stop the runtime client first, then detach the dispatcher,
                    // then release the mutex.
                    frmMain.Shown -= startRuntimeClient;
                    runtimeClient.Dispose();
                    runtimeDispatcher.UnsubscribeOwner(frmMain);
                    runtimeDispatcher.Dispose();
                    // Must run on this thread, which owns the mutex; releasing it lets a waiting
                    // second instance take over as first.
                    mutexParameter.ReleaseMutex();
                }
            }
        }

        /// <summary>Upper bound of the 16-bit message length, in bytes.</summary>
        private const int MaxHandOverMessageBytes = 65535;

        /// <summary>
        /// Encodes the single-instance hand-over message: a big-endian 16-bit
        /// count of the UTF-16 bytes, followed by that many bytes.
        /// </summary>
        private static byte[] EncodeArgsMessage(string text)
        {
            byte[] encodedParam = new UnicodeEncoding().GetBytes(text);
            // Longer text is cut to 65535 bytes so the length still fits in two bytes. A cut can
            // land inside a UTF-16 pair, and the receiver then decodes a shortened string.
            var length = Math.Min(encodedParam.Length, MaxHandOverMessageBytes);
            var buffer = new byte[length + 2];
            // High byte first, which is the order StreamString.ReadString expects: 300 bytes is
            // sent as 0x01, 0x2C.
            buffer[0] = (byte)((length & 0xFF00) >> 8);
            buffer[1] = (byte)(length & 0x00FF);
            Array.Copy(encodedParam, 0, buffer, 2, length);
            return buffer;
        }

        /// <summary>
        /// Takes the mutex if it is free right now.
        /// An instance that died without releasing it is treated the same as a
        /// free mutex.
        /// </summary>
        private static bool AcquireMutexNow(InstanceMutex mutexParameter)
        {
            try
            {
                // A zero timeout makes this a non-blocking try; the first instance is never waited
                // on here.
                return mutexParameter.WaitOne(TimeSpan.Zero, true);
            }
            catch (AbandonedMutexException)
            {
                Log.Info("Single-instance: prethodna instanca nije oslobodila mutex (pala je), preuzimam ga");
                // The abandoned mutex now belongs to this thread, so it counts as acquired and is
                // released at shutdown like any other.
                return true;
            }
        }

        /// <summary>
        /// A second instance hands its command line to the first one and waits
        /// for that to take, up to HandOverTotalMs. Only an instance that shuts
        /// down in that window lets it through; every other outcome ends this
        /// instance.
        /// </summary>
        private static bool HandOverOrWaitForFirstInstance(InstanceMutex mutexParameter, string pipeNameParameter,
            string[] argsParameter, string appName)
        {
            var watch = Stopwatch.StartNew();
            // Only NotDelivered with the mutex still held loops; each pass costs at least the 200
            // ms connect timeout, so roughly 50 attempts fit in 10 s.
            while (watch.ElapsedMilliseconds < HandOverTotalMs)
            {
                // Each attempt opens a new connection and sends the full message again, so a first
                // instance could apply the same arguments twice if a confirmation was lost.
                var result = SendArgsToFirstInstance(pipeNameParameter, argsParameter);

                if (result == HandOverResult.Delivered)
                {
                    return false; // quietly leave, the first instance handled it
                }

                // The first instance stayed as it was, so the user is told rather than left
                // wondering why nothing changed.
                if (result == HandOverResult.DeliveredNotUnderstood)
                {
                    MessageBox.Show(appName +
                                    " je već otvoren, ali nije razumio s čime ga se pokreće, pa ništa nije promijenio.",
                        appName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                if (result == HandOverResult.FirstInstanceNotResponding)
                {
                    break; // a live pipe, but nothing taking the arguments: retrying will not answer
                }

                // No pipe at all. The first instance may have shut down, in which
                // case this instance takes over.
                if (AcquireMutexNow(mutexParameter))
                {
                    Log.Info("Single-instance: prva instanca se ugasila prije nego je primila argumente, pokrecem se kao prva nakon {0} ms",
                        watch.ElapsedMilliseconds);
                    // The mutex is now held, so this instance runs the full first-instance path
                    // with its own arguments.
                    return true;
                }
            }

            Log.Info("Neuspjelo spajanje na instancu: prva instanca ne odgovara, a nije se ugasila (pokusavano {0} ms)",
                watch.ElapsedMilliseconds);
            MessageBox.Show(appName + " je već otvoren, ali ne odgovara. Zatvori ga (ako treba kroz Task Manager) pa ga pokreni ponovo.",
                appName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // This instance exits without its arguments being applied anywhere.
            return false;
        }

        /// <summary>
        /// Connects to the first instance and waits for it to confirm that it
        /// applied the arguments. A broken pipe leaves the outcome unknown, so the
        /// caller retries rather than concluding that the arguments were applied.
        /// </summary>
        private static HandOverResult SendArgsToFirstInstance(string pipeNameParameter, string[] argsParameter)
        {
            using (var pipeClient = new NamedPipeClientStream(".", pipeNameParameter, PipeDirection.InOut, PipeOptions.Asynchronous))
            {
                try
                {
                    // Can time out while the single server instance is busy serving another
                    // client; that counts as NotDelivered and is retried.
                    pipeClient.Connect(HandOverConnectMs);
                }
                catch (TimeoutException)
                {
                    return HandOverResult.NotDelivered;
                }
                catch (UnauthorizedAccessException)
                {
                    // A pipe exists, but its security does not grant this user duplex
                    // (InOut) access. It may be an instance that predates the
                    // confirmation protocol, so it still accepts the arguments: send
                    // them once, answer Delivered and let that instance handle them.
                    return SendArgsToLegacyInstance(pipeNameParameter, argsParameter);
                }
                catch (System.IO.IOException ioException)
                {
                    Log.Info("Single-instance: spajanje na prvu instancu nije uspjelo: {0}", ioException.Message);
                    return HandOverResult.NotDelivered;
                }

                try
                {
                    // Each argument ends with a null character, which no command-line argument
                    // holds, so an argument holding a comma arrives whole.
                    byte[] encodedParam = EncodeArgsMessage(string.Join("\0", argsParameter) + "\0");

                    var write = pipeClient.BeginWrite(encodedParam, 0, encodedParam.Length, null, null);
                    // A write blocks once the pipe buffer is full and nobody reads, so it is
                    // bounded as well; a timeout means the first instance is not reading.
                    if (!write.AsyncWaitHandle.WaitOne(HandOverAckMs))
                    {
                        return HandOverResult.FirstInstanceNotResponding;
                    }
                    pipeClient.EndWrite(write);

                    var ack = new byte[1];
                    var read = pipeClient.BeginRead(ack, 0, 1, null, null);
                    // The first instance answers only after ResetForm returns on its UI thread, so
                    // a busy UI can hold this read up to the 30 s limit.
                    if (!read.AsyncWaitHandle.WaitOne(HandOverAckMs))
                    {
                        return HandOverResult.FirstInstanceNotResponding;
                    }
                    // Zero bytes means the server closed without answering, which the checks below
                    // treat as not delivered.
                    var bytesRead = pipeClient.EndRead(read);

                    if (bytesRead == 1 && ack[0] == AckApplied)
                    {
                        return HandOverResult.Delivered;
                    }

                    if (bytesRead == 1 && ack[0] == AckInvalidArgs)
                    {
                        Log.Info("Single-instance: prva instanca je primila argumente, ali ih ne razumije");
                        return HandOverResult.DeliveredNotUnderstood;
                    }

                    Log.Info("Single-instance: prva instanca je zatvorila vezu bez potvrde (gasi se)");
                    // Retried, because the first instance may have been shutting down and the
                    // mutex may be free on the next pass.
                    return HandOverResult.NotDelivered;
                }
                catch (System.IO.IOException ioException)
                {
                    Log.Info("Single-instance: veza s prvom instancom prekinuta prije potvrde: {0}", ioException.Message);
                    return HandOverResult.NotDelivered;
                }
                catch (ObjectDisposedException objectDisposedException)
                {
                    Log.Info("Single-instance: veza s prvom instancom prekinuta prije potvrde: {0}", objectDisposedException.Message);
                    return HandOverResult.NotDelivered;
                }
            }
        }

        /// <summary>
        /// Last-resort delivery for a first instance that predates the
        /// confirmation protocol and cannot be reached with duplex access. The
        /// arguments are given to it as one message, and the outcome is not
        /// knowable afterwards.
        /// </summary>
        private static HandOverResult SendArgsToLegacyInstance(string pipeNameParameter, string[] argsParameter)
        {
            // Out-only access may be granted where InOut is refused; no confirmation can be read
            // back on it.
            using (var pipeClient = new NamedPipeClientStream(".", pipeNameParameter, PipeDirection.Out))
            {
                try
                {
                    pipeClient.Connect(HandOverConnectMs);
                    StreamString ss = new StreamString(pipeClient);
                    // Uses the same length-prefixed format as EncodeArgsMessage.
                    ss.WriteString(string.Join(",", argsParameter));
                    Log.Info("Single-instance: argumenti predani staroj verziji prve instance, bez potvrde");
                    return HandOverResult.Delivered;
                }
                catch (Exception exception)
                {
                    Log.Info("Single-instance: predaja staroj verziji prve instance nije uspjela: {0}", exception.Message);
                    return HandOverResult.NotDelivered;
                }
            }
        }

        /// <summary>
        /// Call back for server sync thread, which waits for new connections.
        /// The connection is answered either way: the confirmation byte tells the
        /// second instance whether the arguments were applied.
        /// </summary>
        /// <param name="ar">Async state object for thread synchronisation.</param>
        private void WaitForConnectionCallBack(IAsyncResult ar)
        {
            // The per-instance state carries the main form and pipe server that this
            // handler operates on.
            if (!(ar.AsyncState is ServerState serverState))
            {
                return;
            }

            // Once shutting down, the pipe has been disposed and the completed wait
            // ends here without listening again.
            if (IsShuttingDown(serverState))
            {
                return;
            }

            NamedPipeServerStream pipeServer = serverState.PipeServer;
            Main frmMain = serverState.MainForm;
            try
            {
                //End waiting for current connection
                pipeServer.EndWaitForConnection(ar);

                StreamString ss = new StreamString(pipeServer);
                // The same 16-bit length framing as EncodeArgsMessage and WriteString, so new and
                // legacy senders are both read.
                string message = ss.ReadString();
                // Current senders end each argument with a null character; a legacy sender joins
                // them with commas.
                var args = message.IndexOf('\0') >= 0
                    ? message.TrimEnd('\0').Split('\0')
                    : message.Split(new char[] { ',' });

                //Drop option switches that were left without a value
                args = ProgramPreProcessArgs(args);
                //Prepare and transform arguments from legacy format to current argument parsing format
                args = ProgramTransformArgsForParser(args);
                // Zero is never sent by the parser paths; it stays only if neither callback runs,
                // and the sender reads it as NotDelivered.
                byte ack = 0;

                // The form is reset on the UI thread.
                Parser.Default.ParseArguments<Options>(args)
                    .WithParsed(optionsFromHandOver =>
                    {
                        // Invoke waits for the UI thread, so the confirmation is sent only after
                        // ResetForm has finished.
                        frmMain.Invoke(new Action<Options>(frmMain.ResetForm), optionsFromHandOver);
                        ack = AckApplied;
                    })
                    .WithNotParsed(errors =>
                    {
                        foreach (var error in errors)
                        {
                            Log.Error("Parser error prilikom primanja argumenata: {0}", error.Tag);
                        }
                        ack = AckInvalidArgs;
                    });

                // Sent by the pipe thread after parsing, so the second instance hears whether the
                // arguments were applied or rejected.
                pipeServer.WriteByte(ack);
                pipeServer.Flush();
                pipeServer.Close();
                pipeServer.Dispose();
            }
            catch (Exception exception)
            {
                // Errors caused by the pipe being disposed during shutdown are not reported.
                if (!IsShuttingDown(serverState))
                {
                    Log.Error("Pogreška prilikom obrade klijentske veze: {0}", exception.Message);
                }
            }
            finally
            {
                // Disposing again after the try is harmless and covers the paths that threw before
                // reaching it.
                pipeServer.Dispose();
                //Recursive call to infinitive loop
                ListenForNextConnection(serverState);
            }
        }

        /// <summary>
        /// Replaces the disposed server with a fresh one so later launches can connect again; this
        /// keeps the listen loop going.
        /// </summary>
        private void ListenForNextConnection(ServerState serverState)
        {
            // Guarded by the same lock as Execute's disposal, so a connection handler
            // never recreates the pipe while it is being disposed (check-then-act).
            lock (serverState.Lock)
            {
                // Checked under the lock, so after shutdown sets the flag no new pipe can be
                // created and left undisposed.
                if (serverState.ShuttingDown)
                {
                    // Execute is already disposing the pipe: do not create a fresh one
                    // on its way out, and let this handler chain end the loop.
                    return;
                }

                try
                {
                    serverState.PipeServer = new NamedPipeServerStream(serverState.PipeName,
                        PipeDirection.InOut, 1,
                        PipeTransmissionMode.Byte,
                        PipeOptions.Asynchronous);

                    serverState.PipeServer.BeginWaitForConnection((IAsyncResult ar) => WaitForConnectionCallBack(ar),
                        serverState);
                }
                catch (Exception exception)
                {
                    // The first instance stays open, but no longer receives arguments.
                    Log.Info("Single-instance pipe nije ponovo kreiran, drugo pokretanje više ne šalje argumente ovoj instanci: pipe={0}, HResult=0x{1:X8}, {2}",
                        serverState.PipeName, exception.HResult, exception.Message);
                }
            }
        }

        private static bool IsShuttingDown(ServerState serverState)
        {
            lock (serverState.Lock)
            {
                return serverState.ShuttingDown;
            }
        }

        /// <summary>
        /// Pre-processes the received arguments before parsing.
        /// </summary>
        /// <param name="args">Arguments to pre-process</param>
        /// <returns>Pre-processed arguments</returns>
        private string[] ProgramPreProcessArgs(string[] args)
        {
            return PreProcessArgs(args);
        }

        private string[] PreProcessArgs(string[] args)

        {

            return RemoveDirOptionsWithoutValue(args);

        }

        /// <summary>
        /// Removes --limitdir and --startingdir when no value follows them.
        /// </summary>
        private string[] RemoveDirOptionsWithoutValue(string[] args)

        {

            var result = new System.Collections.Generic.List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                bool isDirOption = args[i] == "--limitdir" || args[i] == "--startingdir";
                // The last argument, or one followed by another "--" switch, counts as having no
                // value.
                bool hasValue = i != args.Length - 1 && !args[i + 1].StartsWith("--");
                if (!isDirOption || hasValue)
                {
                    result.Add(args[i]);
                }
            }

            return result.ToArray();

        }

        /// <summary>
        /// Helper method for program command line processing, to process and sort out app command line arguments 
        /// </summary>
        /// <param name="args">Original command line arguments</param>
        /// <returns>New transformed arguments</returns>
        private string[] ProgramTransformArgsForParser(string[] args)
        {
            var result = new System.Collections.Generic.List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                // An existing path such as "/home/music" (Linux) is a value, not a legacy switch.
                if (args[i].StartsWith("/") && !System.IO.Directory.Exists(args[i]) && !System.IO.File.Exists(args[i]))
                {
                    // Transform argument from "/device:dev/dvd" to "--device" "dev/dvd"
                    string[] kvp = args[i].Split(new[] { ':' }, 2);
                    string newArg = "--" + kvp[0].Substring(1);
                    result.Add(newArg);
                    if (kvp.Length > 1)
                    {
                        result.Add(kvp[1]);
                    }
                }
                else
                {
                    result.Add(args[i]);
                }
            }

            return result.ToArray();
        }
    }
}
