/*
 * Runs BelveTro.exe from the control panel's own base directory as a short-lived command-line
 * process and returns the bytes it writes to a temporary output file, plus an optional info file.
 * BelveTroFolder resolves that directory once and exposes the executable path and an identity
 * built from the file's size and write time. BelveTroCommand.Run first scans the executable's
 * bytes for the command's marker text, caching the answer per marker until that identity changes.
 * It then builds a quoted command line, runs one process at a time under a lock with a timeout,
 * and reads and deletes the temporary files. Every failure path returns a result carrying a
 * message, which is logged only when it differs from the previous one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using NLog;

namespace BelveTro.ControlPanel.BazaPjesama
{
    /// <summary>
    /// Mapa u kojoj je BelveTro, koji kontrolna ploča pokreće.
    /// </summary>
    internal static class BelveTroFolder
    {
        /// <summary>
        /// ExecutablePath appends this name to RootDirectory, and Resolve logs whether a file with
        /// this name exists in that directory.
        /// </summary>
        public const string ExecutableName = "BelveTro.exe";

        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Lazy runs Resolve only on first access, so the directory lookup and its log line happen
        /// once per process.
        /// </summary>
        private static readonly Lazy<string> RootDirectoryValue = new Lazy<string>(Resolve);

        /// <summary>
        /// Mapa u kojoj je izvršna datoteka.
        /// </summary>
        public static string RootDirectory
        {
            get { return RootDirectoryValue.Value; }
        }

        public static string ExecutablePath
        {
            get { return Path.Combine(RootDirectory, ExecutableName); }
        }

        /// <summary>
        /// Put do datoteke fonta u mapi "fonts".
        /// </summary>
        public static string GetFontPath(string fileName)
        {
            return Path.Combine(RootDirectory, "fonts", fileName);
        }

        /// <summary>
        /// Veličina i vrijeme promjene izvršne datoteke; promjena znači da je program zamijenjen.
        /// Za nepostojeći program vraća null.
        /// </summary>
        public static string ExecutableIdentity()
        {
            FileInfo info = new FileInfo(ExecutablePath);
            if (!info.Exists)
            {
                return null;
            }
            // Joins the file length and the UTC write time in ticks with "|"; for example, a
            // 1024-byte file gives "1024|" followed by the tick count. SupportsMarker compares
            // this string to decide whether its cached marker scans still apply.
            return info.Length.ToString(CultureInfo.InvariantCulture) + "|" + info.LastWriteTimeUtc.Ticks.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Uzima mapu aplikacije kontrolne ploče.
        /// </summary>
        private static string Resolve()
        {
            // BaseDirectory is the control panel's own application directory. The existence check
            // below only feeds the log line, and the directory is returned whether or not
            // BelveTro.exe is present.
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Log.Info("BelveTro mapa za pregled tipki i fontove: '{0}' (BelveTro.exe {1})", baseDirectory,
                File.Exists(Path.Combine(baseDirectory, ExecutableName)) ? "postoji" : "NE postoji");
            return baseDirectory;
        }
    }

    /// <summary>
    /// Rezultat jedne naredbe: ili izlazna i prateća datoteka ili poruka na hrvatskom.
    /// </summary>
    internal sealed class BelveTroCommandResult
    {
        /// <summary>
        /// Private, so results come only from Success or Failure: Failure sets Error and leaves
        /// Output and Info null, and Success leaves Error null.
        /// </summary>
        private BelveTroCommandResult(byte[] output, byte[] info, string error)
        {
            this.Output = output;
            this.Info = info;
            this.Error = error;
        }

        /// <summary>
        /// Bajtovi izlazne datoteke, ili null na neuspjehu.
        /// </summary>
        public byte[] Output { get; private set; }

        /// <summary>
        /// Bajtovi prateće datoteke s podacima, ako ih naredba daje; inače null.
        /// </summary>
        public byte[] Info { get; private set; }

        /// <summary>
        /// Poruka na hrvatskom, ili null na uspjehu.
        /// </summary>
        public string Error { get; private set; }

        public static BelveTroCommandResult Success(byte[] output, byte[] info)
        {
            return new BelveTroCommandResult(output, info, null);
        }

        public static BelveTroCommandResult Failure(string error)
        {
            return new BelveTroCommandResult(null, null, error);
        }
    }

    /// <summary>
    /// Samostalna naredba BelveTro procesa: kratkotrajan proces koji piše izlaznu datoteku
    /// zadanu argumentom <c>--out</c>.
    /// </summary>
    internal static class BelveTroCommand
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// ProcessLock serialises only the process run. StateLock guards the marker cache and
        /// lastLoggedFailure, which SupportsMarker and Failure share.
        /// </summary>
        private static readonly object ProcessLock = new object();
        private static readonly object StateLock = new object();
        /// <summary>
        /// Maps each marker to the executable identity seen at its last scan. SupportResults holds
        /// that scan's outcome under the same key, and the two are always written together.
        /// </summary>
        private static readonly Dictionary<string, string> SupportCheckedFor = new Dictionary<string, string>(StringComparer.Ordinal);
        private static readonly Dictionary<string, bool> SupportResults = new Dictionary<string, bool>(StringComparer.Ordinal);
        /// <summary>
        /// The message Failure last wrote to the log, used to suppress immediate repeats.
        /// </summary>
        private static string lastLoggedFailure = string.Empty;

        /// <summary>
        /// Vrijeme čekanja na kraj procesa.
        /// </summary>
        private const int TimeoutMilliseconds = 5000;

        /// <summary>
        /// Pokreće naredbu i čeka njen kraj; istodobno se izvodi najviše jedan proces.
        /// </summary>
        public static BelveTroCommandResult Run(string commandSwitch, string description,
            IList<string> leadingArguments, IList<string> commandArguments, string outputExtension, string infoMarker)
        {
            string executablePath = BelveTroFolder.ExecutablePath;
            if (!File.Exists(executablePath))
            {
                return Failure("BelveTro.exe nije pronađen: " + executablePath);
            }

            string outputPath = null;
            string infoPath = null;
            try
            {
                // Program mora poznavati naredbu; inače se ne pokreće.
                if (!SupportsMarker(executablePath, commandSwitch.TrimStart('-')))
                {
                    return Failure("BelveTro.exe ne podržava naredbu za " + description + " (" + commandSwitch + "): " + executablePath);
                }
                // The info marker is checked the same way. When it is absent, no --info argument
                // is passed and the result's Info stays null.
                bool writesInfo = infoMarker != null && SupportsMarker(executablePath, infoMarker);

                // A fresh GUID (32 hex digits with format "N") goes into each file name. This
                // keeps concurrent calls, which are serialised only around the process itself,
                // from sharing files.
                string directory = Path.Combine(Path.GetTempPath(), "BelveTroControlPanel", "belvetro-command");
                Directory.CreateDirectory(directory);
                string stamp = Guid.NewGuid().ToString("N");
                outputPath = Path.Combine(directory, "out-" + stamp + outputExtension);
                infoPath = Path.Combine(directory, "info-" + stamp + ".json");

                // The resulting order is: leading arguments, the switch, "--out path", optionally
                // "--info path", then the command's own arguments.
                List<string> arguments = new List<string>(leadingArguments);
                arguments.Add(commandSwitch);
                arguments.Add("--out");
                arguments.Add(outputPath);
                if (writesInfo)
                {
                    arguments.Add("--info");
                    arguments.Add(infoPath);
                }
                arguments.AddRange(commandArguments);

                // Only the process run is under the lock. Marker checks and reading the output are
                // not serialised, since each call uses its own file names.
                lock (ProcessLock)
                {
                    BelveTroCommandResult runResult = RunProcess(executablePath, arguments, description);
                    // RunProcess returns null when the process exited with code 0, and a Failure
                    // result otherwise.
                    if (runResult != null)
                    {
                        return runResult;
                    }
                }

                // Exit code 0 alone is not treated as success; the output file must also exist.
                if (!File.Exists(outputPath))
                {
                    return Failure("BelveTro je završio bez izlazne datoteke (" + description + ").");
                }
                byte[] outputBytes = File.ReadAllBytes(outputPath);
                // Prateća datoteka s podacima nije obvezna.
                byte[] infoBytes = (writesInfo && File.Exists(infoPath)) ? File.ReadAllBytes(infoPath) : null;
                return BelveTroCommandResult.Success(outputBytes, infoBytes);
            }
            catch (Win32Exception exception)
            {
                // Process.Start raises Win32Exception when the executable cannot be started.
                return Failure("BelveTro.exe nije moguće pokrenuti: " + exception.Message);
            }
            catch (IOException exception)
            {
                // Covers directory creation, the marker scan and reading the output files.
                return Failure("Izlaz BelveTroa nije dostupan (" + description + "): " + exception.Message);
            }
            catch (UnauthorizedAccessException exception)
            {
                return Failure("Izlaz BelveTroa nije dostupan (" + description + "): " + exception.Message);
            }
            finally
            {
                // Runs on every return path, including the early ones. A path still null, because
                // the failure came before it was assigned, is skipped by DeleteTemporaryFile.
                DeleteTemporaryFile(outputPath);
                DeleteTemporaryFile(infoPath);
            }
        }

        private static BelveTroCommandResult RunProcess(string executablePath, List<string> arguments, string description)
        {
            List<string> quotedArguments = new List<string>();
            foreach (string argument in arguments)
            {
                quotedArguments.Add(QuoteArgument(argument));
            }
            // Process.Start takes a single command-line string here, so each argument is quoted by
            // QuoteArgument and the results are joined with single spaces.
            ProcessStartInfo info = new ProcessStartInfo(executablePath, string.Join(" ", quotedArguments));
            // Starts the executable directly rather than through the shell; CreateNoWindow then
            // keeps a console window from appearing.
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            // Radna mapa je mapa BelveTroa.
            info.WorkingDirectory = BelveTroFolder.RootDirectory;

            using (Process process = Process.Start(info))
            {
                // Proces koji ne završi na vrijeme se gasi.
                if (!process.WaitForExit(TimeoutMilliseconds))
                {
                    KillStartedProcess(process);
                    // The "5 s" in this message matches TimeoutMilliseconds, so the two change
                    // together.
                    return Failure("BelveTro nije završio (" + description + ") u 5 s; proces je ugašen.");
                }
                if (process.ExitCode != 0)
                {
                    return Failure(ExitCodeMessage(process.ExitCode, description));
                }
            }
            return null;
        }

        /// <summary>
        /// Argumenti s razmacima i navodnicima idu pod navodnicima, jer se sastavljaju u jedan niz naredbenog retka.
        /// </summary>
        public static string QuoteArgument(string argument)
        {
            // Arguments with no whitespace or quote pass through unchanged. An empty argument is
            // still quoted, becoming "", so it is not lost from the command line.
            if (argument.Length > 0 && argument.IndexOfAny(new char[] { ' ', '\t', '\n', '\x0B', '"' }) < 0)
            {
                return argument;
            }
            StringBuilder builder = new StringBuilder();
            builder.Append('"');
            // Backslashes are counted and written only once the next character is known. Before a
            // quote each one is doubled and one more escapes the quote; elsewhere they stay as
            // they are; a trailing run is doubled so it does not escape the closing quote. For
            // example, a b\ gives "a b\\" and x\"y gives "x\\\"y".
            int slashes = 0;
            foreach (char c in argument)
            {
                if (c == '\\')
                {
                    slashes++;
                    continue;
                }
                if (c == '"')
                {
                    builder.Append('\\', slashes * 2 + 1);
                }
                else
                {
                    builder.Append('\\', slashes);
                }
                builder.Append(c);
                slashes = 0;
            }
            builder.Append('\\', slashes * 2);
            builder.Append('"');
            return builder.ToString();
        }

        /// <summary>
        /// Poruka za izlazni kod različit od nule.
        /// </summary>
        private static string ExitCodeMessage(int exitCode, string description)
        {
            // Codes 2 and 3 get their own messages; any other non-zero code is reported by its
            // number.
            if (exitCode == 2)
            {
                return "BelveTro je odbio argumente (" + description + ", izlazni kod 2).";
            }
            if (exitCode == 3)
            {
                return "BelveTro nije uspio (" + description + ", izlazni kod 3).";
            }
            return "BelveTro je završio s neočekivanim izlaznim kodom " + exitCode.ToString(CultureInfo.InvariantCulture) + " (" + description + ").";
        }

        /// <summary>
        /// Gasi proces i čeka njegov kraj.
        /// </summary>
        private static void KillStartedProcess(Process process)
        {
            try
            {
                // Kill is followed by WaitForExit so the process has ended before the using block
                // disposes it and Run deletes the temporary files.
                process.Kill();
                process.WaitForExit();
            }
            catch (InvalidOperationException)
            {
                // Proces je upravo završio sam.
            }
            catch (Win32Exception exception)
            {
                Log.Info("BelveTro naredba: proces {0} nije moguće ugasiti: {1}", process.Id, exception.Message);
            }
        }

        private static void DeleteTemporaryFile(string path)
        {
            if (path == null)
            {
                return;
            }
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (IOException exception)
            {
                Log.Info("BelveTro naredba: privremenu datoteku '{0}' nije moguće obrisati: {1}", path, exception.Message);
            }
            catch (UnauthorizedAccessException exception)
            {
                Log.Info("BelveTro naredba: privremenu datoteku '{0}' nije moguće obrisati: {1}", path, exception.Message);
            }
        }

        /// <summary>
        /// Neuspješan rezultat; ista poruka zaredom bilježi se u dnevnik samo jednom.
        /// </summary>
        public static BelveTroCommandResult Failure(string message)
        {
            // The compare-and-store runs under StateLock, so two threads failing with the same new
            // message log it only once.
            lock (StateLock)
            {
                if (!string.Equals(message, lastLoggedFailure, StringComparison.Ordinal))
                {
                    Log.Info("BelveTro naredba nije uspjela: {0}", message);
                    lastLoggedFailure = message;
                }
            }
            return BelveTroCommandResult.Failure(message);
        }

        private static bool SupportsMarker(string executablePath, string marker)
        {
            // Traži oznaku u izvršnoj datoteci; rezultat vrijedi dok se datoteka ne promijeni.
            string identity = BelveTroFolder.ExecutableIdentity();
            lock (StateLock)
            {
                if (SupportCheckedFor.ContainsKey(marker) && SupportCheckedFor[marker] == identity)
                {
                    return SupportResults[marker];
                }
                // Reads the whole executable into memory and searches for the marker both as
                // single-byte ASCII and as UTF-16 little-endian; for example, "ab" is searched as
                // 61 62 and as 61 00 62 00.
                byte[] content = File.ReadAllBytes(executablePath);
                bool present = Contains(content, Encoding.ASCII.GetBytes(marker))
                    || Contains(content, Encoding.Unicode.GetBytes(marker));
                SupportCheckedFor[marker] = identity;
                SupportResults[marker] = present;
                Log.Info("BelveTro naredba: {0} {1} '{2}'.", executablePath, present ? "podržava" : "NE podržava", marker);
                return present;
            }
        }

        /// <summary>
        /// Jednostavno traženje niza bajtova u sadržaju.
        /// </summary>
        private static bool Contains(byte[] content, byte[] pattern)
        {
            // last is the final start offset at which the pattern still fits. For example, 10
            // content bytes and a 3-byte pattern try starts 0 to 7; a pattern longer than the
            // content makes last negative, so the loop never runs and the result is false.
            int last = content.Length - pattern.Length;
            for (int start = 0; start <= last; start++)
            {
                // A cheap first-byte test comes before comparing the remaining bytes from offset
                // 1.
                if (content[start] != pattern[0])
                {
                    continue;
                }
                int offset = 1;
                while (offset < pattern.Length && content[start + offset] == pattern[offset])
                {
                    offset++;
                }
                if (offset == pattern.Length)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
