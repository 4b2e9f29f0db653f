/*
 * Holds upload configuration as plain properties on a BaseSettings subclass. The constructor fills
 * in the subkey path, the default address, an empty ApiKey and the default interval, so a new
 * instance has usable values before anything else assigns them.
 */
using Microsoft.Win32;

namespace RenreTra.Settings
{
    public class FireStatUploadSettings : BaseSettings
    {
        public const string DefaultUrl = "https://stats.example";
        /// <summary>
        /// Default upload interval u sekundama (15 min).
        /// </summary>
        public const int DefaultIntervalSec = 900;

        public FireStatUploadSettings()
        {
            Key = @"SOFTWARE\BelveTro\FireStatUpload";
            Url = DefaultUrl;
            ApiKey = string.Empty;
            IntervalSec = DefaultIntervalSec;
        }

        public int Enabled { get; set; }
        public string Url { get; set; }
        public string ApiKey { get; set; }
        public int IntervalSec { get; set; }
    }
}
