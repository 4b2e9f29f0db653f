/*
 * Holds one A-to-B crossfade plan built by CrossfadeProfileGenerator: times in seconds, a curve
 * name, and a 0–100 score with its verdict.
 */
namespace BrimeTra.Analysis.Mixing
{
    public class CrossfadeProfile
    {
        public float FadeOutStartSec { get; set; }
        public float FadeInStartSec { get; set; }
        public float OverlapDurationSec { get; set; }
        public string FadeCurve { get; set; }
        public int ProfileScore { get; set; }
        public string ProfileVerdict { get; set; }
        public string SongAPath { get; set; }
        public string SongBPath { get; set; }
    }
}
