using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using AudioEngineNet;
using RenreTra;
using MilaRo;
using Newtonsoft.Json;
using NLog;

namespace CalneRaNet
{
  // Reads one directory - drives, "..", subdirectories and audio/video
  // files - as an ordered list of base keys for the play list grid, with
  // the kind of each key and the files' write and creation times.
  internal sealed class DirectoryReader
  {
    private static readonly Logger Log = LogManager.GetCurrentClassLogger();

    readonly static string[] AudioExtensions = new string[] { ".mp3", ".mp2", ".wav", ".m4a", ".aac", ".ogg", ".flac" };

    // A bare "C:" would send Directory.Exists to the drive's current
    // directory, so it gets the trailing separator; GetFullPath collapses
    // "x\..\y" parents and doubled separators before they reach the file
    // system.
    private static string NormalizePathForIo(string path)
    {
      if (string.IsNullOrWhiteSpace(path))
        return path;
      string trimmed = path.Trim();
      if (trimmed.Length == 2 && trimmed[1] == ':')
        trimmed += Path.DirectorySeparatorChar; // "C:" is the drive's current dir
      return Path.GetFullPath(trimmed); // collapses "x\..\y" and duplicate separators
    }

    internal static string NormalizePathForCompare(string path)
    {
      if (string.IsNullOrWhiteSpace(path))
        return string.Empty;
      return NormalizePathForIo(path)
        .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
    }

    internal sealed class Result
    {
      internal List<string> BaseOrder;
      internal Dictionary<string, BaseItemKind> KindByKey;

      // Last write time (UTC) of each listed file.
      internal Dictionary<string, DateTime> LastModifiedByPath;

      // Creation time (UTC) of each listed file.
      internal Dictionary<string, DateTime> CreatedByPath;
    }

    internal enum BaseItemKind
    {
      // What each base key refers to.
      Placeholder, // the reserved per-row pad marker, never a real item
      Drive,
      LevelUp,
      Directory,
      File,
      Missing
    }

    /// <summary>
    /// Reads <paramref name="query"/>'s directory under its substitution. Returns
    /// null when the path can't be normalized or the directory is not there;
    /// otherwise drives, "..", directories and files (files sorted by name).
    /// </summary>
    public Result Read(PlayItemsQuery query, CancellationToken cancellationToken)
    {
      if (query == null)
        throw new ArgumentNullException(nameof(query));
      string dirName = query.DirectoryPath;
      if (string.IsNullOrEmpty(dirName))
      {
        // An empty path lists nothing, not even drives; both time maps are null in this case.
        return new Result
        {
          BaseOrder = new List<string>(),
          KindByKey = new Dictionary<string, BaseItemKind>(StringComparer.OrdinalIgnoreCase)
        };
      }

      // The returned keys are built from the normalized display path; only
      // its substituted form reaches the file system.
      string displayDir;
      // Normalizing can throw for illegal characters or unsupported formats; null then tells the
      // caller the path can't be listed.
      try { displayDir = NormalizePathForIo(dirName); }
      catch (Exception ex)
      {
        Log.Warn(ex, "DirectoryReader: failed to normalize path '{0}'", dirName);
        return null;
      }

      List<string> dirs = new List<string>();
      Dictionary<string, BaseItemKind> kindByKey = new Dictionary<string, BaseItemKind>(StringComparer.OrdinalIgnoreCase);
      Dictionary<string, DateTime> lastModifiedByPath = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);
      Dictionary<string, DateTime> createdByPath = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);

      List<string> drives = new List<string>();
      try { drives.AddRange(Directory.GetLogicalDrives()); }
      catch { /* enumeration failure isn't fatal for the rest of the listing */ }
      dirs.AddRange(drives);
      foreach (string drive in drives)
      {
        if (!string.IsNullOrEmpty(drive))
          kindByKey[drive] = BaseItemKind.Drive;
      }
      // Pads the drive row to a multiple of five cells, e.g. 7 drives give (5 - 2) % 5 = 3 fillers
      // and 5 drives give 0; no drives give no padding.
      int fillerCount = drives.Count > 0 ? (5 - drives.Count % 5) % 5 : 0;
      for (int i = 0; i < fillerCount; i++)
        dirs.Add(string.Empty); // reserved color-only placeholder

      string io;
      // Substitution maps the shown path to the one read from disk; listed entries are later
      // mapped back to the display prefix so keys stay in display form.
      try { io = NormalizePathForIo(RenreTra.DirSubstitution.Substitute(displayDir)); }
      catch (Exception ex)
      {
        Log.Warn(ex, "DirectoryReader: failed to normalize substituted path for '{0}'", displayDir);
        return null;
      }

      // The input may point at a nonexistent directory (mistyped path,
      // unmounted share); then the result is null.
      long latencyMs = -1L;
      bool exists = false;
      try
      {
        Stopwatch existsWatch = Stopwatch.StartNew();
        exists = Directory.Exists(io);
        existsWatch.Stop();
        latencyMs = existsWatch.ElapsedMilliseconds;
      }
      catch (Exception ex)
      {
        Log.Warn(ex, "DirectoryReader: Directory.Exists failed dir='{0}'", io);
      }
      Log.Info("DirectoryReader: Directory.Exists dir='{0}' io='{1}' exists={2} took={3}ms thread={4}",
        displayDir, io, exists, latencyMs, Thread.CurrentThread.ManagedThreadId);
      // An exception from Exists leaves exists false, so the directory is treated as not there.
      if (!exists)
        return null;

      cancellationToken.ThrowIfCancellationRequested(); // responsive to a new refresh

      List<string> fileDirs = new List<string>();
      List<string> files = new List<string>();
      // The ".." level-up entry is left out for a root directory.
      string trimmedDisplay = NormalizePathForCompare(displayDir);
      string trimmedRoot = NormalizePathForCompare(Path.GetPathRoot(displayDir));
      bool isDriveRoot = string.Equals(trimmedDisplay, trimmedRoot, StringComparison.OrdinalIgnoreCase);
      Log.Info("DirectoryReader: path normalize input='{0}' normalized='{1}' root='{2}' isRoot={3}", dirName, displayDir, Path.GetPathRoot(displayDir), isDriveRoot);
      if (!isDriveRoot)
      {
        // Keeps the literal "..\" in the key, so the level-up entry differs from the directory's
        // own key.
        string display = displayDir + "\\..\\";
        fileDirs.Add(display);
        kindByKey[display] = BaseItemKind.LevelUp;
      }

      DirectoryInfo info = new DirectoryInfo(io);
      // Not caught here: access denied or a vanished directory after the Exists check reaches the
      // caller as an exception.
      FileSystemInfo[] dirInfo = info.GetFileSystemInfos();
      string ioTrim = io.TrimEnd(Path.DirectorySeparatorChar);
      string displayTrim = displayDir.TrimEnd(Path.DirectorySeparatorChar);
      // When substitution changed the path, each entry's full name is rebased, e.g. io "D:\x",
      // display "M:", entry "D:\x\a.mp3" becomes "M:\a.mp3".
      bool mapPaths = !string.Equals(ioTrim, displayTrim, StringComparison.OrdinalIgnoreCase);
      foreach (FileSystemInfo f in dirInfo)
      {
        cancellationToken.ThrowIfCancellationRequested(); // responsive to a new refresh
        string path = mapPaths ? displayTrim + f.FullName.Substring(ioTrim.Length) : f.FullName;
        if (f is DirectoryInfo)
        {
          fileDirs.Add(path);
          kindByKey[path] = BaseItemKind.Directory;
        }
        else if (f is FileInfo fInfo && !VideoFileTypes.IsAudioExtract(fInfo.FullName))
        {
          // Lower-cased so ".MP3" matches the lower-case extension tables.
          string ext = fInfo.Extension.ToLowerInvariant();
          if (Array.IndexOf(AudioExtensions, ext) < 0 &&
              Array.IndexOf(VideoFileTypes.Extensions, ext) < 0)
            continue;
          files.Add(path);
          kindByKey[path] = BaseItemKind.File;
          lastModifiedByPath[path] = fInfo.LastWriteTimeUtc;
          createdByPath[path] = fInfo.CreationTimeUtc;
        }
      }

      // Drives, then ".." and directories, each padded with empty cells to
      // a full row of five, then the files sorted by name.
      int dirCount = fileDirs.Count;
      // Same five-column padding as the drives, e.g. ".." plus 3 directories give 1 empty cell.
      int emptyDirSlots = dirCount > 0 ? (5 - dirCount % 5) % 5 : 0;
      List<string> baseOrder = new List<string>(dirs);
      baseOrder.AddRange(fileDirs);
      for (int i = 0; i < emptyDirSlots; i++)
        baseOrder.Add(string.Empty);
      files.Sort(StringComparer.OrdinalIgnoreCase); // keys are unique, so this is a total order
      baseOrder.AddRange(files);
      return new Result
      {
        BaseOrder = baseOrder,
        KindByKey = kindByKey,
        LastModifiedByPath = lastModifiedByPath,
        CreatedByPath = createdByPath
      };
    }
  }

  public class HookItemContext
  {
    public PlayItem Parent { get; set; }
    public int HookIndex { get; set; }
  }
}
