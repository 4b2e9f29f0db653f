using System;
using System.Globalization;
using System.Linq;

namespace RenreTra
{
    /// <summary>
    ///     Helper class for the pictures.colorize() Fire Alpha syntax.
    /// </summary>
    internal class ColorizeChain
    {
        private const string BitmapPrefix = "bitmap(\"";
        private const string ColorizePrefix = ".colorize(";
        public string BitmapPath;
        public float Red, Green, Blue, Saturation, Brightness;

        /// <summary>
        /// Reports false when every adjustment is zero.
        /// </summary>
        public bool NeedsProcessing =>
            Red != 0 || Green != 0 || Blue != 0 || Saturation != 0 || Brightness != 0;

        /// <summary>
        ///     Parses a chained function in a string and returns a ColorizeChain object.
        ///     The chained function must have the form
        ///     bitmap("path")
        ///     followed by
        ///     .colorize(red, green, blue, saturation, brightness)
        ///     with zero to five numbers separated by comma.
        /// </summary>
        internal static ColorizeChain Parse(string value)
        {
            if (!value.StartsWith(BitmapPrefix))
                return null;

            // The path ends at the first quote followed by a parenthesis, so a path containing
            // that pair is cut short.
            int quoteEndIndex = value.IndexOf("\")", BitmapPrefix.Length);
            if (quoteEndIndex == -1)
                return null;

            // The search starts at the closing quote, so text between the bitmap call and
            // .colorize is skipped, not rejected.
            int colorizeStartIndex = value.IndexOf(ColorizePrefix, quoteEndIndex);
            if (colorizeStartIndex == -1)
                return null;

            ColorizeChain result = new ColorizeChain {
                BitmapPath = value.Substring(BitmapPrefix.Length, quoteEndIndex - BitmapPrefix.Length)
            };

            int colorizeNumbersStartIndex = colorizeStartIndex + ColorizePrefix.Length;
            int colorizeEndIndex = value.IndexOf(')', colorizeNumbersStartIndex);
            string[] colorizeParams = (colorizeEndIndex == -1) ? new string[0] :
                value.Substring(colorizeNumbersStartIndex, colorizeEndIndex - colorizeNumbersStartIndex)
                     .Split(',');
            // Fewer than five numbers, or no closing parenthesis, leaves every adjustment at zero,
            // so NeedsProcessing is false.
            if (colorizeParams.Length >= 5)
            {
                // Each of the first five numbers is divided by 255, so 255 becomes 1 and 51
                // becomes 0.2. Extra numbers are ignored, and a token that is not a number makes
                // float.Parse throw.
                float[] colorizeFloats = colorizeParams.Take(5).Select(t => float.Parse(t.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture) / 255f)
                                                       .ToArray();
                result.Red = colorizeFloats[0];
                result.Green = colorizeFloats[1];
                result.Blue = colorizeFloats[2];
                result.Saturation = colorizeFloats[3];
                result.Brightness = colorizeFloats[4];
            }

            return result;
        }
    }
}
