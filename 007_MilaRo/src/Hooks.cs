/*
 * Holds four millisecond positions within a track, plus a name and creation time, and fits them to
 * a given track length. ClampInPlace passes this instance to HookDefinitionUtils.Clamp, which
 * returns a new instance, and then copies back only the four positions. Clamp moves each point
 * into 0 to duration and then raises later points so that cue-in ≤ fade-in ≤ EOM ≤ cue-out.
 */
using System;

namespace MilaRo
{
    /// <summary>
    /// Represents the cue-in, fade-in, end-of-message and cue-out points of a track.
    /// </summary>
    public sealed class HookDefinition
    {
        public string Name { get; set; } = string.Empty;
        public DateTime Created { get; set; } = DateTime.Now;

        public int CueInMs { get; set; }
        public int FadeInMs { get; set; }
        public int EOMMs { get; set; }
        public int CueOutMs { get; set; }

        public HookDefinition Clone()
        {
            // Shallow copy, but strings are immutable and DateTime is a value type, so the copy
            // shares nothing that can change.
            return (HookDefinition)MemberwiseClone();
        }

        public void ClampInPlace(int totalDurationMs)
        {
            var normalized = HookDefinitionUtils.Clamp(this, totalDurationMs);
            if (normalized == null)
            {
                return;
            }

            // Name and Created stay as they were.
            CueInMs = normalized.CueInMs;
            FadeInMs = normalized.FadeInMs;
            EOMMs = normalized.EOMMs;
            CueOutMs = normalized.CueOutMs;
        }
    }

    internal static class HookDefinitionUtils
    {
        public static HookDefinition Clamp(HookDefinition hook, int totalDurationMs)
        {
            if (hook == null)
            {
                return null;
            }

            // A negative duration is treated as zero, which pulls every point to 0.
            if (totalDurationMs < 0)
            {
                totalDurationMs = 0;
            }

            int ClampToRange(int value)
            {
                if (value < 0) return 0;
                if (value > totalDurationMs) return totalDurationMs;
                return value;
            }

            int cueIn = ClampToRange(hook.CueInMs);
            int fadeIn = ClampToRange(hook.FadeInMs);
            int eom = ClampToRange(hook.EOMMs);
            int cueOut = ClampToRange(hook.CueOutMs);

            // Order is kept by raising later points and never lowering earlier ones. For example,
            // with a duration of 1000, positions 500, 200, 1200 and 900 become 500, 500, 1000 and
            // 1000.
            if (fadeIn < cueIn) fadeIn = cueIn;
            if (eom < fadeIn) eom = fadeIn;
            if (cueOut < eom) cueOut = eom;

            return new HookDefinition
            {
                CueInMs = cueIn,
                FadeInMs = fadeIn,
                EOMMs = eom,
                CueOutMs = cueOut,
                Name = hook.Name,
                Created = hook.Created
            };
        }
    }
}
