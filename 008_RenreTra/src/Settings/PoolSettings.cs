/*
 * Holds four integer pool settings, each starting at -1, and sets the inherited Key to a
 * pool-specific path.
 */
namespace RenreTra.Settings
{
    public class PoolSettings : BaseSettings
    {
        public PoolSettings()
            : base()
        {
            base.Key = @"SOFTWARE\BelveTro\Pool";

            // Each value keeps -1 until a caller assigns it.
            this.Enabled = -1;
            this.MaxMB = -1;
            this.MaxRamPercent = -1;
            this.ListItems = -1;
        }
        public int Enabled { get; set; }
        public int MaxMB { get; set; }
        public int MaxRamPercent { get; set; }
        public int ListItems { get; set; }
    }
}
