using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace CalneRaNet
{
  /// <summary>
  /// Drive-letter to drive-name mapping for the explorer root panel. Caches
  /// read names; Refresh() starts a new generation so roots are read again.
  /// Get() only reads the cache, Request() arms the reads off the calling
  /// thread. Read per drive is: network -> share name from the MPR path;
  /// CD-ROM -> "CD/DVD"; otherwise DriveInfo.VolumeLabel (can throw
  /// IOException/UnauthorizedAccessException for inaccessible volumes -
  /// treated as no label), with the drive type used only when the label is
  /// empty (USB -> "USB disk").
  /// </summary>
  internal static class DriveNames
  {
    private static readonly NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

    // WinError.h ERROR_CONNECTION_UNAVAIL: a remembered connection that is
    // not currently established - normal for an unmounted network drive.
    private const int ErrorConnectionUnavail = 1201;

    [System.Runtime.InteropServices.DllImport("mpr.dll",
      CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    private static extern int WNetGetConnection(string localName, System.Text.StringBuilder remoteName,
      ref int length);

    private static readonly object _lock = new object();

    private static readonly System.Collections.Generic.Dictionary<string, DriveName>
      _names = new
        System.Collections.Generic.Dictionary<string, DriveName>(StringComparer.OrdinalIgnoreCase);

    // Bumped by Refresh(); a read is recorded under the generation it was
    // requested in.
    private static int _generation;

    // Root -> generation of its last completed read. A root whose read
    // completed in the CURRENT generation is not re-read on another
    // Request; a new generation (Refresh) lets the root be read again.
    // _reading still guards in-flight roots.
    private static readonly System.Collections.Generic.Dictionary<string, int>
      _readInGeneration = new
        System.Collections.Generic.Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

    // Roots whose async name read is currently in flight, so the same drive
    // is not queued for reading twice.
    private static readonly System.Collections.Generic.HashSet<string>
      _reading = new System.Collections.Generic.HashSet<string>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Cached name for <paramref name="root"/>, or null when it has not been
    /// read yet. Never blocks - reading is by Request() only.
    /// </summary>
    public static DriveName Get(string root)
    {
      // Dictionary is not safe for concurrent reads and writes, and ReadAndStore writes from task
      // threads.
      lock (_lock)
        return _names.ContainsKey(root) ? _names[root] : null;
    }

    /// <summary>
    /// Arms one async read per not-yet-read-in-CURRENT-generation,
    /// not-in-flight root. The read (DriveInfo / MPR, which stall on
    /// idle USB and policy-blocked network drives) blocks a .NET ThreadPool
    /// thread - not the caller's thread - and only then invokes
    /// <paramref name="onRead"/> on that thread. Requesting the same root
    /// twice while a read is pending starts one read, not two.
    /// </summary>
    public static void Request(System.Collections.Generic.IEnumerable<string> roots, Action<string> onRead)
    {
      // Captured under the lock together with the filtering below, so every read armed by this
      // call is recorded against one generation even if Refresh() runs meanwhile.
      int generation;
      System.Collections.Generic.List<string> pending = new System.Collections.Generic.List<string>();
      lock (_lock)
      {
        generation = _generation;
        foreach (string root in roots)
        {
          bool readForCurrentGeneration = _readInGeneration.ContainsKey(root) &&
                                          _readInGeneration[root] == generation;
          // _reading.Add returns false for a root already in flight, so a second Request while a
          // read is pending adds nothing; a root read in the current generation is skipped before
          // it is marked.
          if (readForCurrentGeneration || !_reading.Add(root))
            continue;
          pending.Add(root);
        }
      }
      foreach (string root in pending)
      {
        // LongRunning asks the default scheduler for a dedicated thread, so a read stalled on an
        // idle USB or blocked network drive does not hold a pool worker that other work is waiting
        // for.
        System.Threading.Tasks.Task.Factory.StartNew(
          () => ReadAndStore(root, generation, onRead),
          System.Threading.CancellationToken.None,
          System.Threading.Tasks.TaskCreationOptions.LongRunning,
          System.Threading.Tasks.TaskScheduler.Default);
      }
    }

    /// <summary>
    /// Starts a new generation (drive mounted/unmounted), so every root is
    /// read again on its next Request().
    /// </summary>
    public static void Refresh()
    {
      // Cached names are kept, so Get() keeps returning the previous name until the new read
      // completes.
      lock (_lock)
        _generation++;
    }

    private static void ReadAndStore(string root, int generation, Action<string> onRead)
    {
      try
      {
        DriveName name = Read(root);
        lock (_lock)
        {
          _names[root] = name;
          // The generation stored is the one the read was requested in; if Refresh() ran while it
          // was in flight, the stored value is older than _generation and the next Request reads
          // the root again.
          _readInGeneration[root] = generation;
        }
        // Called outside the lock and off the caller's thread; a handler that touches UI controls
        // has to marshal back itself. An exception thrown here is logged like a failed read.
        onRead(root);
      }
      catch (Exception ex)
      {
        // A faulted task here would be unobserved; log and drop.
        Log.Warn(ex, "DriveNames: {0} čitanje palo", root);
      }
      finally
      {
        // Runs on success and failure alike, so a root whose read threw can be requested again in
        // the same generation.
        lock (_lock)
          _reading.Remove(root);
      }
    }

    private static DriveName Read(string root)
    {
      Stopwatch sw = Stopwatch.StartNew();
      DriveInfo info = new DriveInfo(root);
      DriveType type = info.DriveType;
      string remotePath = string.Empty;
      string name;
      if (type == DriveType.Network)
      {
        remotePath = RemotePath(root);
        // Trailing separators are dropped first so the last path segment is the share name, e.g.
        // "\\srv\music\" gives "music". A path with no separator is returned whole, and an empty
        // path gives an empty name.
        string trimmed = remotePath.TrimEnd(new char[] {Path.DirectorySeparatorChar});
        name = trimmed.Substring(trimmed.LastIndexOf(Path.DirectorySeparatorChar) + 1);
      }
      else if (type == DriveType.CDRom)
      {
        name = "CD/DVD";
      }
      else
      {
        // DriveInfo.VolumeLabel can throw IOException / UnauthorizedAccessException
        // for inaccessible volumes; caught in VolumeLabel() -> treated as no label.
        string label = VolumeLabel(info);
        name = label.Length > 0
          ? label
          : (type == DriveType.Removable ? "USB disk" : "Lokalni disk");
      }
      Log.Info("DriveNames: {0} vrsta={1} ime='{2}' putanja='{3}' took={4}ms",
        root.TrimEnd(Path.DirectorySeparatorChar), type, name, remotePath, sw.ElapsedMilliseconds);
      return new DriveName {Name = name, IsNetwork = type == DriveType.Network};
    }

    private static string RemotePath(string root)
    {
      // ERROR_CONNECTION_UNAVAIL is the normal answer for a remembered
      // connection that is not currently established (NETRESOURCE
      // RESOURCE_REMEMBERED semantics) - not a failure worth logging.
      StringBuilder remote = new StringBuilder(512);
      // On input length is the buffer size in characters; the call may rewrite it, and any result
      // other than the two accepted ones gives an empty path.
      int length = remote.Capacity;
      // MPR takes the bare device name, so "Z:\" is cut to "Z:". The root must be at least two
      // characters or Substring throws, which ReadAndStore logs.
      int result = WNetGetConnection(root.Substring(0, 2), remote, ref length);
      if (result == 0 || result == ErrorConnectionUnavail)
        return remote.ToString();
      return string.Empty;
    }

    private static string VolumeLabel(DriveInfo info)
    {
      try
      {
        return info.VolumeLabel;
      }
      catch (IOException)
      {
        // Locked volume (BitLocker pre-unlock, media changing): fall back to
        // the drive-type label instead of propagating.
        return string.Empty;
      }
      catch (UnauthorizedAccessException)
      {
        // Redirected/inaccessible volume: same fallback.
        return string.Empty;
      }
    }
  }

  /// <summary>A drive's caption shown in the explorer root panel.</summary>
  internal sealed class DriveName
  {
    public string Name;
    public bool IsNetwork;
  }
}
