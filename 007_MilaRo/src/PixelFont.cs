using System.Drawing;

namespace MilaRo
{
    /// <summary>
    /// Provides helper functions for creating GDI+ fonts that use pixel-sized
    /// lines rather than typographic points.
    /// </summary>
    internal static class PixelFont
    {
        private const float PixelsPerPointAt96Dpi = 96f / 72f; // 1.333333...

        /// <summary>
        /// Creates a <see cref="Font"/> from a point size at 96 DPI, converted
        /// to device pixels so GDI+ does not scale the font a second time.
        /// </summary>
        public static Font FromPoints(string family, float pointSizeAt96Dpi, FontStyle style)
        {
            // At 96 DPI, 9 points becomes 9 × 96/72 = 12 pixels, and this size is then kept
            // regardless of the actual screen DPI.
            float pixelSize = pointSizeAt96Dpi * PixelsPerPointAt96Dpi;
            return new Font(family, pixelSize, style, GraphicsUnit.Pixel);
        }
    }
}
