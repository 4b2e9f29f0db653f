namespace BrimeTra.Analysis.Pipeline
{
    /// <summary>
    /// Options for one pipeline run; spectral steps run only if at least one spectral flag is set.
    /// </summary>
    public class AnalysisOptions
    {
        // Single source of truth for FFT size
        public int WindowSize { get; set; } = 8192;

        // Default recommended overlap = 0.875 (7/8) for spectral analysis
        public double OverlapFactor { get; set; } = 0.875;

        // Frame size for time-domain analysis
        public int TimeDomainFrameSize { get; set; } = 4096;

        public bool EnableRms { get; set; } = true;
        public bool EnableDuration { get; set; } = true;
        public bool EnableEnergyProfile { get; set; } = true;
        public bool EnableKeyDetection { get; set; } = true;
        public bool EnableChroma { get; set; } = true;
        public bool EnableBpm { get; set; } = true;
        public bool EnableVocal { get; set; } = false;

        /// <summary>
        /// Each access builds a fresh instance, so changing it does not affect other callers.
        /// </summary>
        public static AnalysisOptions Default => new AnalysisOptions();
    }
}
