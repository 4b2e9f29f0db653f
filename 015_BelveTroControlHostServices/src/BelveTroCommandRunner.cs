/*
 * Locates the BelveTro.exe installation and runs its command switches as child processes, one at a
 * time, returning the bytes of the files each command writes. RunAsync builds the executable
 * identity and checks that the switch's marker text occurs in the executable bytes, caching that
 * answer per identity. It then waits up to 15 s for the single gate, and RunExclusiveAsync starts
 * the process with unique temporary output paths, a 5 s limit and exit-code checks. Every failure
 * becomes a BelveTroCommandException carrying an HTTP status code, and repeated identical failure
 * messages are logged once.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;

namespace BelveTro.ControlHost.Services;

/// <summary>
/// Resolves the installation root once at construction; later calls only combine paths against it.
/// </summary>
public sealed class BelveTroInstallation
{
    public const string ExecutableName = "BelveTro.exe";
    public const string FontsFolderName = "fonts";

    /// <summary>
    /// Candidates are tried in insertion order: the configured root, if one is given, then the
    /// parent of the base directory.
    /// </summary>
    public BelveTroInstallation(string? configuredRoot, string baseDirectory, ILogger<BelveTroInstallation> logger)
    {
        var candidates = new List<string>();
        if (!string.IsNullOrWhiteSpace(configuredRoot))
            candidates.Add(Path.GetFullPath(configuredRoot));

        var baseFullPath = Path.GetFullPath(baseDirectory);
        // Trailing separators are trimmed because Directory.GetParent of "C:\app\bin\" returns
        // "C:\app\bin" itself, while for "C:\app\bin" it returns "C:\app".
        var parent = Directory.GetParent(baseFullPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
        if (parent is not null)
            candidates.Add(parent.FullName);

        // The configured root wins only if it holds BelveTro.exe; next the parent of the base
        // directory is tried; if neither has it, the base directory is used even though the
        // executable may be absent.
        RootDirectory = candidates.FirstOrDefault(candidate =>
            File.Exists(Path.Combine(candidate, ExecutableName))) ?? baseFullPath;
        // Captured once, so this flag does not follow later changes to the file;
        // GetExecutableIdentity checks again on each call.
        ExecutableFound = File.Exists(ExecutablePath);

        logger.LogInformation(
            "BelveTro mapa za pregled tipki i fontove: '{BelveTroRoot}' (BelveTro.exe {ExecutableState}); provjereni kandidati: {Candidates}",
            RootDirectory,
            ExecutableFound ? "postoji" : "NE postoji",
            candidates.Count == 0 ? "-" : string.Join(", ", candidates));
    }

    public string RootDirectory { get; }
    public bool ExecutableFound { get; }
    public string ExecutablePath => Path.Combine(RootDirectory, ExecutableName);

    /// <summary>
    /// The result sits under RootDirectory\fonts, for example "fonts\x.ttf" for fileName "x.ttf".
    /// </summary>
    public string GetFontPath(string fileName)
        => Path.Combine(RootDirectory, FontsFolderName, fileName);
}

/// <summary>
/// Info is null whenever the info switch was not passed or the command wrote no info file.
/// </summary>
public sealed class BelveTroCommandOutput
{
    public BelveTroCommandOutput(byte[] output, byte[]? info)
    {
        Output = output;
        Info = info;
    }

    public byte[] Output { get; }
    public byte[]? Info { get; }
}

/// <summary>
/// StatusCode holds the HTTP status the runner chose: 503 for an absent, unsupported, unstartable
/// or busy executable, 504 for a timeout and 502 for a bad exit or a missing output file.
/// </summary>
public sealed class BelveTroCommandException : Exception
{
    public BelveTroCommandException(int statusCode, string message) : base(message)
    {
        StatusCode = statusCode;
    }

    public int StatusCode { get; }
}

/// <summary>
/// Shared executor for short-lived BelveTro.exe command switches. Commands run strictly
/// one at a time, each with a timeout, and their output files are read back and deleted.
/// </summary>
public sealed class BelveTroCommandRunner
{
    /// <summary>
    /// Limit on a single process run; once it passes, the process is killed.
    /// </summary>
    private static readonly TimeSpan CommandTimeout = TimeSpan.FromSeconds(5);
    /// <summary>
    /// Longest wait for another command to finish before giving up with 503.
    /// </summary>
    private static readonly TimeSpan QueueTimeout = TimeSpan.FromSeconds(15);

    private readonly BelveTroInstallation installation;
    private readonly ILogger<BelveTroCommandRunner> logger;
    /// <summary>
    /// Capacity of one makes commands strictly sequential across all callers of this instance.
    /// </summary>
    private readonly SemaphoreSlim commandGate = new(1, 1);
    /// <summary>
    /// Guards both support dictionaries and lastLoggedFailure.
    /// </summary>
    private readonly object stateLock = new();
    /// <summary>
    /// Maps each marker to the executable identity it was last checked against; supportResults
    /// holds the matching answer, and both are written together.
    /// </summary>
    private readonly Dictionary<string, string> supportCheckedFor = new(StringComparer.Ordinal);
    private readonly Dictionary<string, bool> supportResults = new(StringComparer.Ordinal);
    private string lastLoggedFailure = string.Empty;

    public BelveTroCommandRunner(BelveTroInstallation installation, ILogger<BelveTroCommandRunner> logger)
    {
        this.installation = installation;
        this.logger = logger;
    }

    /// <summary>
    /// Throws a 503 failure when the executable is missing at call time.
    /// </summary>
    public string GetExecutableIdentity()
    {
        var executablePath = installation.ExecutablePath;
        if (!File.Exists(executablePath))
            throw Failure(StatusCodes.Status503ServiceUnavailable, $"BelveTro.exe nije pronađen: {executablePath}");

        var info = new FileInfo(executablePath);
        // Identity is path, byte length and UTC write ticks joined with '|', for example
        // "C:\\FP\\BelveTro.exe|1048576|638400000000000000"; any change in these invalidates
        // cached support results.
        return string.Concat(info.FullName, "|",
            info.Length.ToString(CultureInfo.InvariantCulture), "|",
            info.LastWriteTimeUtc.Ticks.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Support is checked before queueing, so an unsupported switch fails at once without waiting
    /// behind other commands.
    /// </summary>
    public async Task<BelveTroCommandOutput> RunAsync(string commandSwitch,
        string description,
        IReadOnlyList<string> leadingArguments,
        IReadOnlyList<string> commandArguments,
        string outputExtension,
        string? infoMarker,
        CancellationToken cancellationToken)
    {
        var identity = GetExecutableIdentity();
        var executablePath = installation.ExecutablePath;
        // Leading dashes are stripped, so "--render" is searched for as "render".
        if (!SupportsMarker(executablePath, identity, commandSwitch.TrimStart('-')))
        {
            throw Failure(StatusCodes.Status503ServiceUnavailable,
                $"Instalirani BelveTro.exe ne podržava naredbu za {description} ({commandSwitch}): {executablePath}");
        }

        // If cancellationToken fires, WaitAsync throws OperationCanceledException instead of
        // returning false, and that exception is not converted to a BelveTroCommandException.
        var lockTaken = await commandGate.WaitAsync(QueueTimeout, cancellationToken);
        if (!lockTaken)
            throw Failure(StatusCodes.Status503ServiceUnavailable, "BelveTro trenutno radi drugu naredbu. Pokušajte ponovno.");

        try
        {
            // If the info marker is absent, the command still runs, just without --info.
            var hasInfoMarker = infoMarker is not null && SupportsMarker(executablePath, identity, infoMarker);
            // cancellationToken is not passed on, so once the process starts only CommandTimeout
            // can stop it.
            return await RunExclusiveAsync(executablePath, commandSwitch, description,
                leadingArguments, commandArguments, outputExtension, hasInfoMarker);
        }
        finally
        {
            // Reached only after the gate was acquired, because the busy case throws before the
            // try.
            commandGate.Release();
        }
    }

    private async Task<BelveTroCommandOutput> RunExclusiveAsync(string executablePath,
        string commandSwitch,
        string description,
        IReadOnlyList<string> leadingArguments,
        IReadOnlyList<string> commandArguments,
        string outputExtension,
        bool withInfo)
    {
        var temporaryDirectory = Path.Combine(Path.GetTempPath(), "BelveTroControlHost", "belvetro-command");
        Directory.CreateDirectory(temporaryDirectory);
        // A fresh GUID stem keeps the paths of separate runs apart in the shared folder.
        var stem = Guid.NewGuid().ToString("N");
        var outputPath = Path.Combine(temporaryDirectory, $"out-{stem}{outputExtension}");
        var infoPath = Path.Combine(temporaryDirectory, $"info-{stem}.json");

        try
        {
            var startInfo = new ProcessStartInfo(executablePath)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                WorkingDirectory = installation.RootDirectory
            };
            // Argument order is leading arguments, the switch, "--out" with its path, then
            // optionally "--info" with its path, then the command arguments; ArgumentList quotes
            // each entry separately.
            foreach (var argument in leadingArguments)
                startInfo.ArgumentList.Add(argument);
            startInfo.ArgumentList.Add(commandSwitch);
            startInfo.ArgumentList.Add("--out");
            startInfo.ArgumentList.Add(outputPath);
            if (withInfo)
            {
                startInfo.ArgumentList.Add("--info");
                startInfo.ArgumentList.Add(infoPath);
            }
            foreach (var argument in commandArguments)
                startInfo.ArgumentList.Add(argument);

            using var process = new Process { StartInfo = startInfo };
            try
            {
                process.Start();
            }
            catch (Win32Exception ex)
            {
                throw Failure(StatusCodes.Status503ServiceUnavailable, $"BelveTro.exe nije moguće pokrenuti: {ex.Message}");
            }

            // The timeout token is separate from any caller token, so cancellation here always
            // means the 5 s elapsed.
            using var timeout = new CancellationTokenSource(CommandTimeout);
            try
            {
                await process.WaitForExitAsync(timeout.Token);
            }
            catch (OperationCanceledException)
            {
                // The process is ended before the finally block deletes the output paths.
                KillStartedProcess(process);
                throw Failure(StatusCodes.Status504GatewayTimeout,
                    $"BelveTro nije završio ({description}) u {CommandTimeout.TotalSeconds.ToString(CultureInfo.InvariantCulture)} s; proces je ugašen.");
            }

            // A nonzero exit is reported as 502 even if an output file exists.
            if (process.ExitCode != 0)
                throw Failure(StatusCodes.Status502BadGateway, ExitCodeMessage(process.ExitCode, description));
            if (!File.Exists(outputPath))
                throw Failure(StatusCodes.Status502BadGateway, $"BelveTro je završio bez izlazne datoteke ({description}).");

            var output = await File.ReadAllBytesAsync(outputPath);
            // A missing info file is not an error; Info is just null.
            var info = withInfo && File.Exists(infoPath) ? await File.ReadAllBytesAsync(infoPath) : null;
            return new BelveTroCommandOutput(output, info);
        }
        finally
        {
            // Runs on success and on every failure, so no output or info file is left behind by
            // this method.
            DeleteTemporaryFile(outputPath);
            DeleteTemporaryFile(infoPath);
        }
    }

    /// <summary>
    /// Only codes 2 and 3 get specific messages; for example, 1 gives the generic "unexpected exit
    /// code 1" text.
    /// </summary>
    private static string ExitCodeMessage(int exitCode, string description)
    {
        if (exitCode == 2)
            return $"BelveTro je odbio argumente ({description}, izlazni kod 2).";
        if (exitCode == 3)
            return $"BelveTro nije uspio ({description}, izlazni kod 3).";
        return $"BelveTro je završio s neočekivanim izlaznim kodom {exitCode.ToString(CultureInfo.InvariantCulture)} ({description}).";
    }

    private void KillStartedProcess(Process process)
    {
        try
        {
            // Waiting after Kill makes sure the process has ended before its files are deleted.
            process.Kill();
            process.WaitForExit();
        }
        catch (InvalidOperationException)
        {
            // The process could not be started or exited during cancellation.
        }
        catch (Win32Exception ex)
        {
            logger.LogInformation("BelveTro naredba: proces {ProcessId} nije moguće ugasiti: {Reason}", process.Id, ex.Message);
        }
    }

    /// <summary>
    /// Deletion errors are only logged, so they neither replace the returned result nor hide an
    /// exception already in flight.
    /// </summary>
    private void DeleteTemporaryFile(string path)
    {
        try
        {
            if (File.Exists(path))
                File.Delete(path);
        }
        catch (IOException ex)
        {
            logger.LogInformation("BelveTro naredba: privremenu datoteku '{Path}' nije moguće obrisati: {Reason}", path, ex.Message);
        }
        catch (UnauthorizedAccessException ex)
        {
            logger.LogInformation("BelveTro naredba: privremenu datoteku '{Path}' nije moguće obrisati: {Reason}", path, ex.Message);
        }
    }

    /// <summary>
    /// Reads the whole executable and reports support if the marker occurs as ASCII bytes or as
    /// UTF-16 little-endian bytes.
    /// </summary>
    private bool SupportsMarker(string executablePath, string identity, string marker)
    {
        lock (stateLock)
        {
            // Results are cached per marker together with the executable identity, so replacing
            // BelveTro.exe (new size or write time) forces a rescan instead of reusing an old
            // answer.
            if (supportCheckedFor.TryGetValue(marker, out var checkedFor) && checkedFor == identity)
                return supportResults[marker];

            // The file read happens under stateLock, so concurrent checks wait for one another.
            var bytes = File.ReadAllBytes(executablePath);
            var supported = bytes.AsSpan().IndexOf(Encoding.ASCII.GetBytes(marker)) >= 0
                || bytes.AsSpan().IndexOf(Encoding.Unicode.GetBytes(marker)) >= 0;
            supportCheckedFor[marker] = identity;
            supportResults[marker] = supported;
            logger.LogInformation("BelveTro naredba: {ExecutablePath} {Support} '{Marker}'.",
                executablePath, supported ? "podržava" : "NE podržava", marker);
            return supported;
        }
    }

    /// <summary>
    /// Returns rather than throws, so callers write "throw Failure(...)"; a message is logged only
    /// when it differs from the last logged one, so the same failure repeated logs once until a
    /// different message appears.
    /// </summary>
    private BelveTroCommandException Failure(int statusCode, string message)
    {
        lock (stateLock)
        {
            if (message != lastLoggedFailure)
            {
                logger.LogInformation("BelveTro naredba nije uspjela: {Reason}", message);
                lastLoggedFailure = message;
            }
        }
        return new BelveTroCommandException(statusCode, message);
    }
}
