/*
 * Reads song metadata from audio files in two passes. First it parses the raw ID3v1 block in the
 * last 128 bytes, decoding it as Windows-1250. Then it opens the file with TagLib and uses the
 * ID3v2 tag only to fill fields that ID3v1 left empty. If TagLib opened the file, DateCreated
 * falls back to the file's creation time. Errors are logged, not thrown, so callers always get a
 * FileMetaData whose Path is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TagLib;
using File = TagLib.File;
using Tag = TagLib.Tag;
using TagTypes = TagLib.TagTypes;
using NLog;

namespace CalneRaNet.FileHandling
{
    /// <summary>
    /// Enables access to song meta data from ID3V1 and ID3V2 tags.
    /// </summary>
    internal class TagReader
    {
        static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Fetches the meta data of multiple files at once.
        /// </summary>
        /// <param name="files">The files.</param>
        /// <returns>The enumeration of files with their meta data.</returns>
        public IEnumerable<FileMetaData> ReadMp3Tags(IEnumerable<string> files)
        {
            // Select is lazy, so each file is read only when the result is enumerated, and
            // enumerating it twice reads every file twice.
            return files.Select(this.ReadMp3Tags);
        }

        /// <summary>
        /// Čita samo ID3v1 tagove iz datoteke koristeći CP1250
        /// i popunjava samo prazna polja u FileMetaData.
        /// </summary>
        private void ReadId3v1Tags(string filePath, FileMetaData result)
        {
            try
            {
                using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // ID3v1 je uvek u poslednjih 128 bajtova
                    if (fs.Length < 128)
                        return;

                    // The ID3v1 layout is: bytes 0–2 hold "TAG", 3–32 the title, 33–62 the artist,
                    // 63–92 the album and 93–96 the year.
                    fs.Seek(-128, SeekOrigin.End);
                    byte[] buffer = new byte[128];
                    // On a short read the method returns without touching result, just as it does
                    // when the "TAG" marker is missing.
                    if (fs.Read(buffer, 0, buffer.Length) != 128)
                        return;

                    // "TAG" u prvoj poziciji
                    if (buffer[0] != (byte)'T' ||
                        buffer[1] != (byte)'A' ||
                        buffer[2] != (byte)'G')
                        return;

                    // Text fields are decoded with the Windows-1250 code page, not by TagLib.
                    var enc = System.Text.Encoding.GetEncoding("windows-1250");

                    // The local function reads from the captured buffer and encoding. It copies
                    // length bytes from offset and trims trailing NULs and spaces, so "Song\0\0\0"
                    // becomes "Song". A field of only NULs or spaces becomes empty and counts as
                    // absent.
                    string ReadField(int offset, int length)
                    {
                        byte[] bytes = new byte[length];
                        Buffer.BlockCopy(buffer, offset, bytes, 0, length);
                        string s = enc.GetString(bytes);

                        // skini null i razmake iz dena
                        return s.TrimEnd('\0', ' ');
                    }

                    string title = ReadField(3, 30);
                    string artist = ReadField(33, 30);
                    string album = ReadField(63, 30);
                    string yearStr = ReadField(93, 4);

                    // Only non-empty fields are assigned, so a blank ID3v1 field leaves that
                    // property for the ID3v2 pass to fill.
                    if (!string.IsNullOrEmpty(title))
                        result.Title = title;
                    if (!string.IsNullOrEmpty(artist))
                        result.Artist = artist;
                    if (!string.IsNullOrEmpty(album))
                        result.Album = album;

                    // The year is read from four characters. Text that isn't a number, or "0000",
                    // leaves Year unchanged.
                    if (int.TryParse(yearStr, out int y) && y > 0)
                        result.Year = y;

                    Logger.Debug(
                        "ID3V1 CP1250: path='{0}' title='{1}' artist='{2}' album='{3}' year={4}",
                        filePath, result.Title, result.Artist, result.Album, result.Year);
                }
            }
            catch (System.Exception ex)
            {
                // Failures here are only logged as warnings, and ReadMp3Tags goes on to the TagLib
                // pass with whatever was filled.
                Logger.Warn(ex, "Error while reading ID3v1 tags for '{0}'", filePath);
            }
        }
        /// <summary>
        /// Reads the meta data from the file.
        /// If ID3v1 has valid title/artist, it has priority.
        /// Otherwise data from the ID3v2 tag is used.
        /// </summary>
        public FileMetaData ReadMp3Tags(string filePath)
        {
            // result is created before the try block, so every catch path still returns it, with
            // Path set and any ID3v1 fields kept.
            FileMetaData result = new FileMetaData();
            result.Path = filePath;

            try
            {
                // 1. Prvo ID3v1 (ove vrednosti zadržavamo stabilno)
                ReadId3v1Tags(filePath, result);

                // 2. Pa TagLib preko ostatka
                using (File file = File.Create(filePath))
                {
                    // Eksplicitno ID3v2
                    Tag id3v2 = file.GetTag(TagTypes.Id3v2, false);

                    // Passing false to GetTag means no tag is created, so the call returns null
                    // when the file has no ID3v2 tag.
                    if (id3v2 != null)
                    {
                        // Popunjavamo samo ono što je prazno iz ID3v1
                        if (string.IsNullOrEmpty(result.Title) && !string.IsNullOrEmpty(id3v2.Title))
                            result.Title = id3v2.Title;

                        if (string.IsNullOrEmpty(result.Album) && !string.IsNullOrEmpty(id3v2.Album))
                            result.Album = id3v2.Album;

                        if (string.IsNullOrEmpty(result.Artist) && !string.IsNullOrEmpty(id3v2.FirstPerformer))
                            result.Artist = id3v2.FirstPerformer;

                        // TagLib reports Year as an unsigned value, and 0 means no year, so only
                        // positive values are copied.
                        if (result.Year == 0 && id3v2.Year > 0)
                            result.Year = (int)id3v2.Year;

                        if (string.IsNullOrEmpty(result.Genre) && !string.IsNullOrEmpty(id3v2.FirstGenre))
                            result.Genre = id3v2.FirstGenre;

                        Logger.Debug(
                            "TAGLIB ID3v2: path='{0}' title='{1}' artist='{2}' album='{3}' genre='{4}'",
                            filePath,
                            id3v2.Title,
                            id3v2.FirstPerformer,
                            id3v2.Album,
                            id3v2.FirstGenre);
                    }

                    // Neither tag pass sets DateCreated, so it normally comes from the file
                    // system. This is skipped when TagLib throws before reaching it.
                    if (!result.DateCreated.HasValue)
                    {
                        result.DateCreated = System.IO.File.GetCreationTime(filePath);
                    }
                }

                Logger.Debug(
                    "FINAL META: path='{0}' title='{1}' artist='{2}' album='{3}' year={4} genre='{5}'",
                    result.Path,
                    result.Title,
                    result.Artist,
                    result.Album,
                    result.Year,
                    result.Genre);
            }
            catch (CorruptFileException ex)
            {
                // TagLib's own format exceptions are caught first and logged as warnings. Any
                // other exception is logged as an error below.
                Logger.Warn(ex, "CorruptFileException while reading tags for '{0}'", filePath);
            }
            catch (UnsupportedFormatException ex)
            {
                Logger.Warn(ex, "UnsupportedFormatException while reading tags for '{0}'",
                    filePath);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Unexpected error while reading tags for '{0}'",
                    filePath);
            }

            // On failure this is a partial result, never null.
            return result;
        }
    }
}
