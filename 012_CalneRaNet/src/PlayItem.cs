/*
 * Presents a song as one PlayItem, whether it comes from a database Library row, from a
 * file-system entry, or both. Most properties use the database value first and fall back to the
 * file's Metadata. FromDirectory and FromFile build items that have only file-system data;
 * FillMetaData copies FileMetaData into Metadata. PlayItemSourceChange describes list updates, and
 * PlayItemsQuery holds the parameters for listing items.
 */
using CalneRaNet.DataAccess.Model;
using CalneRaNet.FileHandling;
using System.IO;

namespace CalneRaNet
{
    public class PlayItem
    {
        public Library DatabaseItem { get; set; }
        public FileSystemItem FileSystemItem { get; set; }

        public bool IsDbItem => DatabaseItem != null;
        /// <summary>
        /// A database item is identified by its SongID. Otherwise the file path is used, and an
        /// item with neither ends up with a null Id, which makes IsEmpty true.
        /// </summary>
        public string Id => DatabaseItem?.SongID.ToString() ?? FileSystemItem?.Path;
        /// <summary>
        /// Falls back to the file name when neither the database nor the file metadata has a title.
        /// </summary>
        public string Title => DatabaseItem?.Title ?? FileSystemItem?.Metadata?.Title ?? FileSystemItem?.Name;
        public string Author => DatabaseItem?.Author ?? FileSystemItem?.Metadata?.Author;
        public double? Duration => DatabaseItem?.TotalDuration ?? FileSystemItem?.Metadata?.Duration;
        public string Date => DatabaseItem?.Date ?? FileSystemItem?.Metadata?.Date;

        /// <summary>
        /// Unlike the other properties, a database item always yields an empty string here, and
        /// only file-system items report an album.
        /// </summary>
        public string Album => DatabaseItem is null ? FileSystemItem?.Metadata?.Album : string.Empty;
        public bool IsDirectory => FileSystemItem?.IsDirectory == true;
        public bool IsFile => !IsEmpty && FileSystemItem != null && !IsDirectory;
        public bool IsRoot => FileSystemItem?.IsRoot == true;
        public bool IsEmpty => string.IsNullOrEmpty(Id);
        public double? StartCue => DatabaseItem?.StartCue ?? FileSystemItem?.Metadata?.StartCue;
        public double? EndCue => DatabaseItem?.EndCue ?? FileSystemItem?.Metadata?.EndCue;
        public double? Intro => DatabaseItem?.Start ?? FileSystemItem?.Metadata?.Intro;


        /// <summary>
        /// The order is reversed from the other properties. The file's EOM start comes first, then
        /// the file duration, and the database TotalDuration only when neither is present.
        /// </summary>
        public double? EOMStart => FileSystemItem?.Metadata?.EOMStart ?? FileSystemItem?.Metadata?.Duration ?? DatabaseItem?.TotalDuration;

        /// <summary>
        /// Directory items carry no Metadata, so all of their metadata-based properties come out
        /// null.
        /// </summary>
        public static PlayItem FromDirectory(string path) => new PlayItem
        {
            FileSystemItem = new FileSystemItem() { Path = path, Name = Path.GetFileName(path), IsDirectory = true },
        };

        public static PlayItem FromFile(FileMetaData f) => new PlayItem
        {
            FileSystemItem = new FileSystemItem()
            {
                Path = f.Path,
                Name = Path.GetFileName(f.Path),
                Metadata = FillMetaData(f)
            }
        };

        private static Metadata FillMetaData(FileMetaData f) => new Metadata()
        {
            Title = f.Title,
            Album = f.Album,
            Author = f.Artist,
            Duration = f.Duration,
            Date = Utils.ToIsoString(f.DateCreated),
            StartCue = f.StartCue,
            EndCue = f.EndCue,
            Intro = f.Intro,
            EOMStart = f.EomStart,
         };
    }

    internal sealed class PlayItemSourceChange
    {
        public PlayItemSourceChangeKind Kind { get; set; }
        public int StartIndex { get; set; }
        public int EndIndex { get; set; }
        public PlayItemSourceLoadingState LoadingState { get; set; }
        public int LoadingPointer { get; set; }

        /// <summary>
        /// Both FullRefresh and LoadingStateChanged use StartIndex 0 and EndIndex -1 instead of an
        /// actual item range.
        /// </summary>
        public static PlayItemSourceChange FullRefresh() => new PlayItemSourceChange
        {
            Kind = PlayItemSourceChangeKind.FullRefresh,
            StartIndex = 0,
            EndIndex = -1,
        };

        public static PlayItemSourceChange ItemRangeChanged(int startIndex, int endIndex) => new PlayItemSourceChange
        {
            Kind = PlayItemSourceChangeKind.ItemRangeChanged,
            StartIndex = startIndex,
            EndIndex = endIndex,
        };

        public static PlayItemSourceChange LoadingStateChanged(PlayItemSourceLoadingState loadingState, int loadingPointer) => new PlayItemSourceChange
        {
            Kind = PlayItemSourceChangeKind.LoadingStateChanged,
            LoadingState = loadingState,
            LoadingPointer = loadingPointer,
            StartIndex = 0,
            EndIndex = -1,
        };
    }

    public sealed class PlayItemsQuery
    {
        public ProgType Mode { get; set; }
        public string DirectoryPath { get; set; }
        public int? CategoryId { get; set; }
        public int? SavedQueryId { get; set; }
        public string SortKey { get; set; }
        public string FilterText { get; set; }
    }
}
