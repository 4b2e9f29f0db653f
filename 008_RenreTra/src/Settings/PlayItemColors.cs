/*
 * Holds seven numbered colour entries as strings plus a DefaultColor int. Only Key is set on
 * construction, so the seven strings start as null and DefaultColor starts at zero.
 */
using Microsoft.Win32;

namespace RenreTra.Settings
{
    public class PlayItemColors : BaseSettings
    {
        public PlayItemColors()
        {
            Key = @"SOFTWARE\BelveTro\PlayItemColors";
        }

        public string Color0Index { get; set; }

        public string Color1Index { get; set; }

        public string Color2Index { get; set; }

        public string Color3Index { get; set; }

        public string Color4Index { get; set; }

        public string Color5Index { get; set; }

        public string Color6Index { get; set; }

        public int DefaultColor { get; set; }
    }
}
