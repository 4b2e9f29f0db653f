/*
 * Holds one library song row and converts its stored duration fields to and from a single seconds
 * value. An instance is built empty, copied from another Library, or filled from a FileSystemItem
 * whose path SplitPath breaks into server, directory and file name. TotalDuration is computed from
 * Duration, DurationMs and StartCue, and writing it resets all three, so those fields should be
 * changed together.
 */
using Dapper.FluentMap.Mapping;
using System;
using System.IO;
using System.Xml.Serialization;

namespace CalneRaNet.DataAccess.Model
{
    public class Library
    {
        public Library() { }

        public Library(Library other)
        {
            // A null source leaves all properties at their defaults; TotalDuration needs no copy
            // because it follows from the copied fields.
            if (other == null)
                return;
        
            this.SongID = other.SongID;
            this.Title = other.Title;
            this.Author = other.Author;
            this.DisplayArtist = other.DisplayArtist;
            this.CategoryID = other.CategoryID;
            this.Duration = other.Duration;
            this.Date = other.Date;
            this.ServerPath = other.ServerPath;
            this.Directory = other.Directory;
            this.FileName = other.FileName;
            this.Start = other.Start;
            this.End = other.End;
            this.StartCue = other.StartCue;
            this.EndCue = other.EndCue;
            this.DurationMs = other.DurationMs;
            this.SoftIn = other.SoftIn;
            this.SoftOut = other.SoftOut;

        }

        public Library(FileSystemItem fileSystemItem)
        {
            // A missing item or missing metadata leaves the object empty; a missing title falls
            // back to the file name without its extension.
            if (fileSystemItem == null || fileSystemItem.Metadata == null)
                return;
            this.Title = fileSystemItem.Metadata.Title;
            this.Author = fileSystemItem.Metadata.Author;
            this.Date = fileSystemItem.Metadata.Date;
            string serverPath, directory, fileName;
            SplitPath(fileSystemItem.Path, out serverPath, out directory, out fileName);
            this.ServerPath = serverPath;
            this.Directory = directory;
            this.FileName = fileName;
            if (Title == null)
            {
                this.Title = Path.GetFileNameWithoutExtension(fileName);
            }
            TotalDuration = fileSystemItem.Metadata.Duration;
        }

        public static void SplitPath(string fullPath, out string serverPath, out string directory, out string fileName)
        {
            // The outputs stay null for a null or empty path; fileName is set even when no server
            // part is found.
            serverPath = null;
            directory = null;
            fileName = null;

            if (string.IsNullOrEmpty(fullPath))
                return;

            fileName = Path.GetFileName(fullPath);

            // Example: \\server\share\dir\file.mp3 gives server \\server\share and directory
            // \dir\, which is trimmed to dir. If there are fewer backslashes, index is not
            // positive and both values stay null.
            if (fullPath.StartsWith(@"\\"))
            {
                int index = fullPath.IndexOf('\\', 2);
                index = fullPath.IndexOf('\\', index + 1);
                if (index > 0)
                {
                    serverPath = fullPath.Substring(0, index);
                    directory = fullPath.Substring(index, fullPath.Length - index - fileName.Length);
                }
            }
            else
            {
                // Example: C:\Music\a.mp3 gives C: and Music; if there is no colon past position
                // zero, both values stay null.
                int index = fullPath.IndexOf(':');
                if (index > 0)
                {
                    serverPath = fullPath.Substring(0, index + 1);
                    directory = fullPath.Substring(index + 1, fullPath.Length - index - 1 - fileName.Length);
                }
            }
            // Trim removes only the backslashes at the ends, so \A\B\ becomes A\B.
            if (directory!=null)
               directory = directory.Trim(new[] {'\\'});

        }


        public int SongID { get; set; }
        public string Title { get; set; }
        public string Author { get; set; }
        /// <summary>
        /// Left out of XML serialization, though the copy constructor still copies it.
        /// </summary>
        [XmlIgnore]
        public string DisplayArtist { get; set; }
        public int? CategoryID { get; set; }
        public int? Duration { get; set; }
        public string Date { get; set; }
        public string ServerPath { get; set; }
        public string Directory { get; set; }
        public string FileName { get; set; }
        public double? Start { get; set; }
        public string End { get; set; }
        public double? StartCue { get; set; }
        public double? EndCue { get; set; }
        public int? DurationMs { get; set; }
        public int? SoftIn { get; set; }
        public int? SoftOut { get; set; }

        public double? TotalDuration
        {
            get
            {
                // Duration plus DurationMs/1000 minus StartCue, or null if any of the three is
                // null. Example: 185, 457 and 2.5 give 182.957.
                double? durationDbl = Duration == null ? null : (double?)Duration;
                double? durationMsDbl = DurationMs == null ? null : DurationMs * 1.0;
                const double thousand = 1000;
                double? durationMs = durationMsDbl == null ? null : durationMsDbl / thousand;
                var fileDuraction = durationDbl == null || durationMs == null
                    ? null
                    : durationDbl + durationMs;

                var totalDuration = fileDuraction == null || StartCue == null
                    ? null
                    : fileDuraction - StartCue;

                return totalDuration;
            }

            set
            {
                if (value != null)
                {
                    // Example: 185.4567 rounds to 185457 ms, which gives Duration 185 and
                    // DurationMs 457; StartCue 0 makes the getter return 185.457. Math.Round
                    // rounds halves to even here.
                    int wholeMiliseconds = (int)Math.Round(value.Value * 1000);
                    this.Duration = wholeMiliseconds / 1000;
                    this.DurationMs = wholeMiliseconds % 1000;
                    this.StartCue = 0;
                }
                else
                {
                    this.Duration = null;
                    this.DurationMs = null;
                    this.StartCue = null;
                }
            }

        }
    }
}
