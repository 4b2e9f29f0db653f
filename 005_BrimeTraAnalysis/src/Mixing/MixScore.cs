namespace BrimeTra.Analysis.Mixing
{
    /// <summary>
    /// Result of MixCompatibilityScorer.Score: four 0–100 sub-scores, an unweighted 0–10 key bonus,
    /// their weighted total with a verdict, and both file paths.
    /// </summary>
    public class MixScore
    {
        public int EnergyScore { get; set; }
        public int ChromaScore { get; set; }
        public int SpectralScore { get; set; }
        public int BpmScore { get; set; }
        public int KeyBonus { get; set; }
        public int OverallScore { get; set; }
        public string Verdict { get; set; }
        public string SongA { get; set; }
        public string SongB { get; set; }
    }
}
