/*
 * Collects song history paths, a shared memory name and size, and three numbered intervals.
 * Everything other than Key keeps its C# default, null or zero, until assigned.
 */
using Microsoft.Win32;

namespace RenreTra.Settings
{
    public class SongHistorySettings : BaseSettings
    {
        public SongHistorySettings()
        {
            Key = @"SOFTWARE\BelveTro\SongHistory";
        }

        public string SongHistoryPath { get; set; }

        public string SongHistoryLogPath { get; set; }

        public string SharedMemoryName { get; set; }

        public int SharedMemorySize { get; set; }

        public int SongHistoryInterval0 { get; set; }

        public int SongHistoryInterval1 { get; set; }

        public int SongHistoryInterval2 { get; set; }
    }
}
