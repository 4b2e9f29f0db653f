/*
 * Describes one media file's tags, cue points and hook list, and builds that description from a
 * SongInfo. The metadata caches store this type, and SqliteMetadataCache persists it with
 * XmlSerializer. XmlSerializer writes public read/write properties, so these properties are what
 * ends up in the cache table.
 */
using System;
using System.Collections.Generic;
using BelveTro.XmlIme;
using CalneRaNet.DataAccess.Model;

namespace CalneRaNet.FileHandling
{
    public class FileMetaData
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
        public string MetaDataSource { get; set; }
        /// <summary>
        /// Starts as an empty list, so CopyFromSongInfo and other callers can add to it without a
        /// null check.
        /// </summary>
        public List<HookData> Hooks { get; set; } = new List<HookData>();

        public static FileMetaData FromSongInfo(SongInfo songInfo)
        {
            var fileInfo = new FileMetaData();
            fileInfo.CopyFromSongInfo(songInfo);
            return fileInfo;
        }

        /// <summary>
        /// Fields not set here, such as Path, Genre, Duration and MetaDataSource, keep their
        /// values. Cue points are converted from milliseconds to seconds, while the hook times
        /// below are copied in milliseconds unchanged.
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

            // Read hooks from the song info
            Hooks.Clear();
            // Because the list was just cleared, a null Hooks source leaves it empty, and a
            // repeated copy replaces the hook list rather than appending duplicates.
            if (songInfo.Hooks != null)
            {
                foreach (HookDefinition hookDef in songInfo.Hooks)
                {
                    HookData hookData = new HookData
                    {
                        CueInMs = hookDef.CueInMs,
                        FadeInMs = hookDef.FadeInMs,
                        EOMMs = hookDef.EOMMs,
                        CueOutMs = hookDef.CueOutMs,
                        Name = hookDef.Name,
                        Created = hookDef.Created
                    };
                    Hooks.Add(hookData);
                }
            }
        }
    }
}
