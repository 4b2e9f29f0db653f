namespace CalneRaNet.FileHandling
{
    using Dapper;
    using BelveTro.XmlIme;
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using System.IO;
    using NLog;

    /// <summary>
    /// Reads meta data from mp3 files.
    /// </summary>
    internal class MetaDataReader
    {
        /// <summary>
        /// Gets or sets a value indicating whether [disable tag reading].
        /// </summary>
        /// <value>
        /// <c>true</c> if [disable tag reading]; otherwise, <c>false</c>.
        /// </value>
        public bool DisableTagReading { get; set; }

        /// <summary>
        /// Gets the song information XML reader.
        /// </summary>
        /// <value>
        /// The song information XML reader.
        /// </value>
        private readonly SongInfoXmlReader songInfoXmlReader = new SongInfoXmlReader();

        /// <summary>
        /// The tag reader
        /// </summary>
        private readonly TagReader tagReader;

        /// <summary>
        /// The duration handler
        /// </summary>
        private DurationHandler durationHandler = new DurationHandler();

        /// <summary>
        /// Initializes a new instance of the <see cref="MetaDataReader"/> class.
        /// </summary>
        public MetaDataReader()
        {
            this.tagReader = new TagReader();
        }



        /// <summary>
        /// Scans the now.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>FileMetaData</returns>
        public FileMetaData ScanNow(string filePath) // Ovde se vadi i .IME
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return null;
            }
            // The substituted path is used only for reading; the caller's original path is
            // restored on the result, so Path never carries the substituted form.
            var subsPath = RenreTra.DirSubstitution.Substitute(filePath);
            FileMetaData md = ReadMetaData(subsPath);
            // Duration must be known before EnsureCueAndEom, which does nothing when Duration is
            // null or not positive.
            durationHandler.UpdateDuration(md, true);
            EnsureCueAndEom(md);
            md.Path = filePath;
            return md;
        }

        /// <summary>
        /// Reads the meta data.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>FileMetaData.</returns>
        public FileMetaData ReadMetaData(string filePath)
        {
            using (new Performancer(null))
            {
                FileMetaData result = new FileMetaData();
                result.Path = filePath;
                // Sources are tried in a fixed order: .ime, then .ime.xml, then file tags; the
                // first sidecar found wins and tags are not read at all.
                if ( TryIME(filePath, result))
                {
                    return result;
                }
                else if (TryImeXml(filePath, result))
                {
                    return result;
                }
                else if (!this.DisableTagReading)
                {
                    try
                    {
                        // On success the tag result replaces the whole object, so only the Path
                        // set here survives from the fresh instance; on exception the empty result
                        // is kept.
                        FileMetaData md = this.tagReader.ReadMp3Tags(filePath);
                        if (md != null)
                        {
                            result = md;
                            result.MetaDataSource = "ID3TAG";
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Unable to read tags for {filePath }. Error: {ex}");
                    }
                }
                // Any path that set no source, including disabled tag reading or a failed tag
                // read, is marked "file only" so MetaDataSource is never empty on return.
                if (string.IsNullOrEmpty(result.MetaDataSource))
                {
                    result.MetaDataSource = "file only";
                }
                return result;
        }
        }

        /// <summary>
        /// Shared by all instances; the per-file error above is logged here rather than rethrown.
        /// </summary>
        static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Tries the IME.
        /// </summary>
        /// <param name="originalFilePath">The original file path.</param>
        /// <param name="songMetadata">The song metadata.</param>
        /// <returns></returns>
        private bool TryIME(string originalFilePath, FileMetaData songMetadata)
        {
            if (string.IsNullOrEmpty(originalFilePath)) 
                return false;

            var dir = Path.GetDirectoryName(originalFilePath);
            if (string.IsNullOrEmpty(dir))
                return false;
            // The sidecar shares the song's base name in the same folder, e.g. "C:\m\song.mp3"
            // looks for "C:\m\song.ime".
            var imeFilePath = Path.Combine(dir, Path.GetFileNameWithoutExtension(originalFilePath) + ".ime");

            if (File.Exists(imeFilePath))
            {
                // Sidecar files are read as Windows-1250 text, not the platform default, so
                // non-ASCII characters keep their meaning.
                string[] lines = File.ReadAllLines(imeFilePath, System.Text.Encoding.GetEncoding("Windows-1250"));
                foreach (string line in lines)
                {
                    // Splits at the first colon only, so times like "01:23.45" stay whole in the
                    // content part. Lines without a colon are skipped.
                    string[] parts = line.Split(new[] { ':' }, 2);
                    if (parts.Length >= 2)
                    {
                        string category = parts[0].Trim();
                        string content = parts[1].Trim();

                        // Keys are matched case-insensitively; unknown keys are ignored. A
                        // malformed time or date throws and ends the whole read.
                        switch (category.ToLower())
                        {
                            case "name":
                                songMetadata.Title = content;
                                break;
                            case "artist":
                                songMetadata.Artist = content;
                                break;
                            case "trivia":
                                songMetadata.Album = content;
                                break;
                            case "intro":
                                // The "trivia" key above is stored into Album, and each time value
                                // is converted to seconds, the unit FileMetaData keeps.
                                songMetadata.Intro = ParseTimeToMilliseconds(content) / 1000.0;
                            break;
                            case "eom-start":
                                songMetadata.EomStart = ParseTimeToMilliseconds(content) / 1000.0;
                                break;
                            case "start-cue":
                                songMetadata.StartCue = ParseTimeToMilliseconds(content) / 1000.0;
                                break;
                            case "end-cue":
                                songMetadata.EndCue = ParseTimeToMilliseconds(content) / 1000.0;
                                break;
                            case "recorded":
                                songMetadata.DateCreated = ParseDate(content);
                                break;

                        }
                    }
                }
                // A sidecar that exists counts as a hit even if no line matched, leaving fields
                // unset.
                songMetadata.MetaDataSource = ".IME";
                return true;
            }
            return false;
        }

        /// <summary>
        /// Parses the time to milliseconds.
        /// </summary>
        /// <param name="time">The time.</param>
        /// <returns>int</returns>
        /// <exception cref="System.ArgumentException">Invalid time format. Please use MM:ss.ff format. - time</exception>
        public static int ParseTimeToMilliseconds(string time)
        {
            // Expects MM:ss.ff with hundredths, e.g. "03:25.50" gives 3*60000 + 25*1000 + 50*10 =
            // 205500 ms. Non-numeric parts throw FormatException from int.Parse; the field count
            // is checked first.
            string[] parts = time.Split(new[] { ':', '.' });
            if (parts.Length != 3)
                throw new ArgumentException("Invalid time format. Please use MM:ss.ff format.", nameof(time));

            int minutes = int.Parse(parts[0]);
            int seconds = int.Parse(parts[1]);
            int hundredths = int.Parse(parts[2]);

            int milliseconds = (minutes * 60 * 1000) + (seconds * 1000) + (hundredths * 10);

            return milliseconds;
        }

        /// <summary>
        /// Parsira datum u DD.MM.YYYY formatu. Sa IME fajlovima, nema drugog.
        /// </summary>
        /// <param name="dateString"></param>
        /// <returns>DateTime</returns>
        /// <exception cref="ArgumentException">The date string is not in the expected format: DD.MM.YYYY</exception>
        public static DateTime ParseDate(string dateString)
        {
            try
            {
                // Exact day.month.year with invariant culture, e.g. "05.03.2021"; other layouts
                // are rethrown as ArgumentException.
                DateTime date = DateTime.ParseExact(dateString, "dd.MM.yyyy", System.Globalization.CultureInfo.InvariantCulture);
                return date;
            }
            catch (FormatException)
            {
                throw new ArgumentException("The date string is not in the expected format: DD.MM.YYYY");
            }
        }

        /// <summary>
        /// Tries the IME XML.
        /// </summary>
        /// <param name="originalFilePath">The original file path.</param>
        /// <param name="songMetadata">The song metadata.</param>
        /// <returns>bool</returns>
        private bool TryImeXml(string originalFilePath, FileMetaData songMetadata)
        {
            if (string.IsNullOrEmpty(originalFilePath))
                return false;

            var dir = Path.GetDirectoryName(originalFilePath);
            if (string.IsNullOrEmpty(dir))
                return false;
            // Checked only after the plain .ime sidecar is absent; a null reader result falls
            // through to tag reading.
            var imeFilePath = Path.Combine(dir, Path.GetFileNameWithoutExtension(originalFilePath) + ".ime.xml");

            if (File.Exists(imeFilePath))
            {
                SongInfo info = songInfoXmlReader.ReadFromFile(imeFilePath);
                if (info != null)
                {
                    songMetadata.CopyFromSongInfo(info);
                    // XML sidecars report the same source label as plain .ime files.
                    songMetadata.MetaDataSource = ".IME";
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Ensures the cue and eom.
        /// </summary>
        /// <param name="md">The md.</param>
        private void EnsureCueAndEom(FileMetaData md)
        {
            // Without a positive duration no defaults can be derived, so existing values are left
            // as they are.
            if (md.Duration == null || md.Duration <= 0)
                return;

            if (md.StartCue == null)
                md.StartCue = 0;

            // A missing or non-positive end cue means play to the end of the file.
            if (md.EndCue == null || md.EndCue <= 0)
                md.EndCue = md.Duration;

            if (md.EomStart == null || md.EomStart <= 0)
            {
                double start = md.StartCue.GetValueOrDefault();
                double end = md.EndCue.HasValue ? md.EndCue.Value : md.Duration.Value;

                // EOM defaults to the playable span, e.g. StartCue 2 and EndCue 180 give
                // 178; negative spans are clamped to 0.
                double eom = end - start;
                if (eom < 0)
                    eom = 0;

                md.EomStart = eom;
            }
        }
    }
}
