using System;

namespace BrimeTra.Analysis.Results
{
    /// <summary>
    /// One track's analysis; times in seconds unless noted. Failures still return this with Success
    /// false.
    /// </summary>
    [Serializable]
    public class AudioAnalysisResult
    {
        // --- Metadata ---
        public string FilePath { get; set; }
        public DateTime AnalyzedAt { get; set; }  // UTC assumed
        public TimeSpan AnalysisDuration { get; set; }

        // --- Basic audio properties ---
        public int SampleRate { get; set; }
        public int Channels { get; set; }
        /// <summary>
        /// Converted from milliseconds by the pipeline.
        /// </summary>
        public float TotalDuration { get; set; } // seconds

        // --- RMS per second and basic stats ---
        public float OverallRms { get; set; } // linear RMS
        public float PeakSample { get; set; }
        public float[] RmsPerSecond { get; set; } // RMS per 1-second bin

        // --- Fade/effective duration ---
        public float EffectiveDuration { get; set; }
        public float FadeInDuration { get; set; }
        public float FadeOutDuration { get; set; }

        // --- Spectral indices and band energies ---
        public int BrightnessIndex { get; set; }
        public int WarmthIndex { get; set; }
        public float LowEnergy { get; set; }
        public float MidEnergy { get; set; }
        public float HighEnergy { get; set; }

        // --- Key detection ---
        public string MusicalKey { get; set; }
        public string CamelotCode { get; set; }
        /// <summary>
        /// Expected 1–12; other values make the key bonus 0.
        /// </summary>
        public int CamelotNumber { get; set; }
        public string CamelotLetter { get; set; }
        public float KeyConfidence { get; set; }

        // --- Cue points ---
        public float CueInSec { get; set; }
        /// <summary>
        /// 0 is read by the crossfade generator as "not set" and the total duration is used.
        /// </summary>
        public float CueOutSec { get; set; }
        /// <summary>
        /// 0 is read as "not set"; the generator then fades 5 s before the end.
        /// </summary>
        public float FadeOutStartSec { get; set; }

        // --- Chroma per second ---
        /// <summary>
        /// Chroma vector per second.
        /// Layout: [sec0_pc0, sec0_pc1, ..., sec0_pc11, sec1_pc0, ...].
        /// </summary>
        public float[] ChromaPerSecond { get; set; }

        /// <summary>
        /// Number of chroma bins per second (typically 12).
        /// </summary>
        public int ChromaPerSecondBins { get; set; }

        /// <summary>
        /// Global chroma over the whole track (12 values).
        /// </summary>
        public float[] ChromaGlobal { get; set; }

        // --- BPM ---
        public float Bpm { get; set; }
        public float[] BpmCandidates { get; set; }
        public float BpmConfidence { get; set; }
        public float[] BeatTimesSeconds { get; set; }

        // --- Vocal density (optional) ---
        public float VocalDensity { get; set; }
        /// <summary>
        /// Dynamic profile: "constant" | "gradual" | "peaks" | "drop" | "erratic".
        /// </summary>
        public string DynamicType { get; set; }

        // --- Status & error ---
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
    }
}
