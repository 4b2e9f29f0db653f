/*
 * Entry point of the process. It first initializes DataPaths, showing an error box and returning
 * if that fails. It then loads the directory substitution config, sets the NLog global context
 * values and makes the process DPI aware. Arguments are normalized and parsed. Each headless test
 * option exits the process with its runner's return code; otherwise the SQLite settings connection
 * string is resolved and control passes to SingleInstanceManager. Any exception inside the try
 * block is logged, shown to the user and ends the process with code 1.
 */
using CommandLine;
using CalneRaNet.Properties;
using RenreTra;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace CalneRaNet
{
    internal static class Program
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        [DllImport("user32.dll")]
        private static extern bool SetProcessDPIAware();

        [STAThread]
        private static void Main(string[] args)
        {
            // Must come first, because the substitution config path, the log data directory and
            // the connection strings all come from DataPaths.
            if (!DataPaths.Initialize(args))
            {
                MessageBox.Show(DataPaths.LastError, "CalneRaNet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DirSubstitution.LoadConfigFromFile(DataPaths.AddFilenameToDataPath("filesubstitutions.cfg"));

            GlobalDiagnosticsContext.Set("app", "FPLIB");
            // Normalized separately here, because this runs before the try block reassigns args.
            GlobalDiagnosticsContext.Set("logname", IsFireExplorerMode(NormalizeArguments(args)) ? "FireExplorer" : "CalneRaNet");
            GlobalDiagnosticsContext.Set("datadir", DataPaths.GetDataDir());

            SetProcessDPIAware();

            try
            {
                // From here on args holds the normalized values, and those are what the parser and
                // SingleInstanceManager receive.
                args = NormalizeArguments(args);
                LogArguments(args);

                Parser.Default.ParseArguments<Options>(args)
                       .WithParsed<Options>(o =>
                       {
                           Log.Info("Argumenti uspješno parsirani.");

                           // The headless options are checked in this order, and the first one
                           // present exits the process, so any later ones are ignored.
                           if (o.TestHookClipboard)
                           {
                               Log.Info("Pokrećem --test-hook-clipboard headless test.");
                               Environment.Exit(ClipboardBuilderTest.Run());
                           }

                           if (!string.IsNullOrEmpty(o.TestSoundx))
                           {
                               Log.Info("Pokrećem --test-soundx headless test.");
                               Environment.Exit(SoundxTest.Run(o.TestSoundx));
                           }

                           if (!string.IsNullOrEmpty(o.AudioLatencyBatch))
                           {
                               Log.Info("Pokrećem --audio-latency-batch headless mjerenje.");
                               Environment.Exit(AudioLatencyBatch.Run(
                                   o.AudioLatencyBatch,
                                   o.AlbOut,
                                   o.AlbMaxFiles,
                                   o.AlbSustainSec));
                           }

                           if (!string.IsNullOrEmpty(o.AuditionStallTest))
                           {
                               Log.Info("Pokrećem --audition-stall-test headless test.");
                               Environment.Exit(AuditionStallTest.Run(
                                   o.AuditionStallTest,
                                   o.AstSeconds));
                           }

                           // The connection string has three cases. An explicit config path wins.
                           // The literal relative default is redirected to registry.db in the data
                           // directory. Any other stored value is passed through
                           // FixSqliteConnectionString.
                           if (!string.IsNullOrEmpty(o.Config))
                           {
                               var connString = DataPaths.SqliteConnectionString(o.Config, "Version=3");
                               Settings.Default["dbSettingsConnString"] = connString;
                               Log.Info($"Using custom config: {o.Config}");
                           }
                           else if ((string)Settings.Default["dbSettingsConnString"] == "Data Source=registry.db;Version=3")
                           {
                               var connString = DataPaths.SqliteConnectionString(DataPaths.AddFilenameToDataPath("registry.db"), "Version=3");
                               Settings.Default["dbSettingsConnString"] = connString;
                           }
                           else
                           {
                               var existingConnString = (string)Settings.Default["dbSettingsConnString"];
                               Settings.Default["dbSettingsConnString"] = DataPaths.FixSqliteConnectionString(existingConnString);
                           }

                           // Runs only after the connection string has been written into
                           // Settings.Default, so the instance manager sees the resolved value.
                           var instanceManager = new SingleInstanceManager(o, args, DataPaths.ProfileName);
                           instanceManager.Execute();
                       })
                       .WithNotParsed(errors =>
                       {
                           // Every parser error is logged before the single generic message box is
                           // shown.
                           LogParserErrors(errors);
                           MessageBox.Show("Došlo je do greške prilikom parsiranja argumenata. Provjerite log za detalje.", "Greška", MessageBoxButtons.OK, MessageBoxIcon.Error);
                           Environment.Exit(1);
                       });
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Neočekivana greška u Main metodi.");
                MessageBox.Show("Neočekivana greška: " + ex.Message, "Greška", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(1);
            }
        }

        private static bool IsFireExplorerMode(string[] args)
        {
            // Uses ordinal comparison and matches both the bare flag and the
            // "--fireexplorer=value" form.
            return args.Any(a => a == "--fireexplorer" || a.StartsWith("--fireexplorer=", StringComparison.Ordinal));
        }

        private static string[] NormalizeArguments(string[] args)
        {
            if (args == null)
                return new string[0];

            return args.Select(ProcessArgument).ToArray();
        }

        /// <summary>
        /// Normalizes trailing backslashes. For example, "C:\Music\" becomes "C:\Music", "D:"
        /// becomes "D:\", and "C:\" is left unchanged.
        /// </summary>
        private static string ProcessArgument(string argument)
        {
            if (argument.EndsWith("\\"))
            {
                // Ukloni završni backslash osim ako nije root direktorij
                if (argument.Length > 3 || !IsRootDirectory(argument))
                {
                    // TrimEnd removes every trailing backslash, not just one.
                    argument = argument.TrimEnd('\\');
                }
            }
            else
            {
                // Dodaj backslash na root direktorij bez njega (npr. "D:")
                if (IsRootDirectory(argument))
                {
                    argument += "\\";
                }
            }
            return argument;
        }

        /// <summary>
        /// Accepts a drive letter form such as "C:\" or "D:", checking only the colon position and
        /// the length.
        /// </summary>
        private static bool IsRootDirectory(string path)
        {
            // Provjerava da li je path root direktorij (npr. "C:\" ili "D:")
            if (path.Length == 3 && path[1] == ':' && path[2] == '\\')
                return true;
            if (path.Length == 2 && path[1] == ':')
                return true;

            if (path.StartsWith("\\\\") && path.EndsWith("\\") && path.LastIndexOf('\\') == 1)
                return true;
            return false;
        }
        private static void LogArguments(string[] args)
        {
            if (args == null || args.Length == 0)
            {
                Log.Info("Nema proslijeđenih argumenata.");
                return;
            }

            // Each argument is logged with its index, for example "args[0]='C:\Music'".
            Log.Info("Proslijeđeni argumenti: {0}", string.Join(" ", args.Select((arg, index) => $"args[{index}]='{arg}'")));
        }

        private static void LogParserErrors(IEnumerable<Error> errors)
        {
            foreach (var error in errors)
            {
                // Only the missing-value and unknown-option errors log the option name or token;
                // the other error kinds log a fixed message.
                switch (error.Tag)
                {
                    case ErrorType.BadFormatTokenError:
                        Log.Error("Neispravan format tokena.");
                        break;
                    case ErrorType.MissingRequiredOptionError:
                        Log.Error("Nedostaje obavezna opcija.");
                        break;
                    case ErrorType.MissingValueOptionError:
                        if (error is MissingValueOptionError missingValueError)
                        {
                            Log.Error("Nedostaje vrijednost za opciju: {0}", missingValueError.NameInfo.NameText);
                        }
                        break;
                    case ErrorType.UnknownOptionError:
                        if (error is UnknownOptionError unknownOptionError)
                        {
                            Log.Error("Nepoznata opcija: {0}", unknownOptionError.Token);
                        }
                        break;
                    default:
                        Log.Error("Nepoznata greška prilikom parsiranja argumenata.");
                        break;
                }
            }
        }

    }
}
