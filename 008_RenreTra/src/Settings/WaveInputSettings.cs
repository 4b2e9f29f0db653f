/*
 * Describes wave input settings: names and mix values for four numbered channels, a selected
 * Channel, and duration, start and end times split into hour, minute and second ints. It also
 * holds mix, intro and outro values and a play-item name.
 */
using Microsoft.Win32;

namespace RenreTra.Settings
{
    public class WaveInputSettings : BaseSettings
    {
        public WaveInputSettings()
        {
            Key = @"SOFTWARE\BelveTro\WaveInput";
        }

        public string Channel0Name { get; set; }

        public string Channel1Name { get; set; }

        public string Channel2Name { get; set; }

        public string Channel3Name { get; set; }

        public int Channel0Mix { get; set; }

        public int Channel1Mix { get; set; }

        public int Channel2Mix { get; set; }

        public int Channel3Mix { get; set; }

        /// <summary>
        /// Each time is kept as separate hour, minute and second ints, so a duration of 1:02:03
        /// takes three assignments: DurationHH 1, DurationMM 2 and DurationSS 3. The class never
        /// combines them into one value.
        /// </summary>
        public int DurationHH { get; set; }

        public int DurationMM { get; set; }

        public int DurationSS { get; set; }

        public int Channel { get; set; }

        public int StartHH { get; set; }

        public int StartMM { get; set; }

        public int StartSS { get; set; }

        public int EndHH { get; set; }

        public int EndMM { get; set; }

        public int EndSS { get; set; }

        public int MixDuration { get; set; }

        public int SoftIntro { get; set; }

        public int SoftOutro { get; set; }

        public string PlayitemName { get; set; }
    }
}
