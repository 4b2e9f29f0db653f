/*
 * Holds basic tag and cue data for one audio file, filled from a SongInfo through FromSongInfo or
 * CopyFromSongInfo.
 */
using System;
using BelveTro.XmlIme;

namespace CalneRaNet.FileHandling
{
    public class FileInfo
    {
        public string Path { get; set; }
        public string Title { get; set; }
        public string Album { get; set; }
        public string Artist { get; set; }
        public int Year { get; set; }
        public string Genre { get; set; }
        public double? Duration { get; set; }
        public DateTime? DateCreated { get; set; }

        public double? StartCue { get; set; }
        public double? EndCue { get; set; }
        public double? Intro { get; set; }
        public double? EomStart { get; set; }


        public static FileInfo FromSongInfo(SongInfo songInfo)
        {
            var fileInfo = new FileInfo();
            fileInfo.CopyFromSongInfo(songInfo);
            return fileInfo;
        }

        /// <summary>
        /// Path, Genre and Duration keep their values. Cue points arrive in milliseconds and are
        /// stored in seconds, so a ToVocals duration of 12500 gives Intro 12.5. A missing source
        /// part leaves its field null through the ?. chain.
        /// </summary>
        public void CopyFromSongInfo(SongInfo songInfo)
        {
            Title = songInfo.Title;
            Album = songInfo.Album?.Title;
            Artist = songInfo.Author;
            Year = songInfo.Year;
            Intro = songInfo.ToVocals?.Duration / 1000.0;
            StartCue = songInfo.LogicalStart?.Duration / 1000.0;
            EndCue = songInfo.LogicalEnd?.Duration / 1000.0;
            EomStart = songInfo.Length?.Duration / 1000.0;
            DateCreated = songInfo.DateRecorded;
        }
    }
}
