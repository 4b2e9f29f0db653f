using CommandLine;
using MilaRo;

namespace CalneRaNet
{
  public class FileSystemItem
  {
    public FileSystemItem() { }

    public FileSystemItem(FileSystemItem other)
    {
      // A null source leaves every member at its default instead of throwing.
      if (other == null)
        return;
      IsDirectory = other.IsDirectory;
      Name = other.Name;
      Path = other.Path;
      // Metadata is copied so edits to the copy's metadata do not reach the source; PlayItem-free
      // fields here are strings, nullable values and a bool.
      Metadata = other.Metadata != null ? new Metadata(other.Metadata) : null; // Deep copy metadata if it exists
      DateCreated = other.DateCreated;
      DateModified = other.DateModified;
      LevelUp = other.LevelUp;
    }

    public bool IsDirectory { get; set; }

    /// <summary>True for a directory that is its own root (e.g. C:\).</summary>
    public bool IsRoot
    {
      get
      {
        if (!IsDirectory || string.IsNullOrEmpty(Path))
          return false;
        // Ordinal, case-sensitive comparison against the root GetDirectoryRoot returns, so "C:\"
        // is a root while "C:" or "c:\" may not be. Can throw for an invalid path.
        return System.IO.Directory.GetDirectoryRoot(Path) == Path;
      }
    }

    public string Name { get; set; }

    public string Path { get; set; }

    public Metadata Metadata { get; set; }

    public System.DateTime? DateCreated { get; set; }

    public System.DateTime? DateModified { get; set; }

    public bool LevelUp { get; set; }
  }

  public class Metadata
  {
    public Metadata() { }

    public Metadata(Metadata other)
    {
      if (other == null)
        return;
      Title = other.Title;
      Author = other.Author;
      Duration = other.Duration;
      Date = other.Date;
      Album = other.Album;
      StartCue = other.StartCue;
      EndCue = other.EndCue;
      Intro = other.Intro;
      EOMStart = other.EOMStart;
    }

    public string Title { get; set; }

    public string Author { get; set; }

    public double? Duration { get; set; }

    public string Date { get; set; }

    public string Album { get; set; }

    public double? StartCue { get; set; }

    public double? EndCue { get; set; }

    public double? Intro { get; set; }

    public double? EOMStart { get; set; }
  }

  // Parent of a hook container currently expanded in place in the play list,
  // plus the hook items shown beneath it: a contiguous run of
  // 1 + HookItems.Length grid rows starting at the parent's row.
  public sealed class ExpandedContainer
  {
    public string BaseKey { get; set; }
    public PlayItem ParentItem { get; set; }
    public PlayItem[] HookItems { get; set; }

    // Rows this container occupies in the grid while expanded.
    public int VisibleCount
    {
      // A container with null HookItems still occupies its parent's row, so the count is never
      // below 1.
      get { return 1 + (HookItems?.Length ?? 0); }
    }
  }


}
