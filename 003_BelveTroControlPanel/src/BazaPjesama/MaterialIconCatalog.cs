/*
 * Loads a Material Design icon font and its name-to-codepoint list once, lazily, into one shared
 * catalog, and draws each icon as a single glyph of that font. Load reads both files from the
 * BelveTro font folder and keeps lines with a name and a hex codepoint in the Basic Multilingual
 * Plane, outside the surrogate range. A missing file or one of the handled load errors gives an
 * empty catalog whose Error holds the reason. Callers check Available, look icons up by exact name
 * with Find, and draw them either into a given Graphics with DrawGlyph or into a new square bitmap
 * with RenderGlyph.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using NLog;

namespace BelveTro.ControlPanel.BazaPjesama
{
    /// <summary>Jedna Material Design ikona: njen naziv i slovo u fontu.</summary>
    internal sealed class MaterialIcon
    {
        public MaterialIcon(string name, int codepoint)
        {
            Name = name;
            // Load has already filtered to non-surrogate BMP values, so each Glyph is a single
            // UTF-16 char; for example, codepoint 0xE000 gives the one character U+E000.
            Glyph = char.ConvertFromUtf32(codepoint);
        }

        /// <summary>Naziv Material Design ikone, npr. play_circle.</summary>
        public string Name { get; }

        /// <summary>Znak kojim se ikona iscrtava iz fonta.</summary>
        public string Glyph { get; }
    }

    /// <summary>
    /// Katalog Material Design ikona: font i popis naziv-kod, zapakirani uz BelveTro.
    /// Ikona se iscrtava kao znak fonta.
    /// </summary>
    internal sealed class MaterialIconCatalog
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        public const string FontFileName = "MaterialIcons-Regular.ttf";
        public const string CodepointsFileName = "MaterialIcons-Regular.codepoints";

        /// <summary>
        /// Lazy runs Load at most once, even when several threads read Shared first; a catalog that
        /// loaded with Error set is kept for the rest of the process and nothing retries it.
        /// </summary>
        private static readonly Lazy<MaterialIconCatalog> SharedValue = new Lazy<MaterialIconCatalog>(Load);

        private readonly PrivateFontCollection fonts;
        private readonly Dictionary<string, MaterialIcon> iconsByName;

        private MaterialIconCatalog(PrivateFontCollection fonts, List<MaterialIcon> icons, string error)
        {
            this.fonts = fonts;
            Icons = icons;
            Error = error;
            // The comparer is ordinal, so names match case-sensitively; if a name appears twice in
            // the codepoints file, the lookup keeps the later line while Icons lists both.
            iconsByName = new Dictionary<string, MaterialIcon>(StringComparer.Ordinal);
            foreach (MaterialIcon icon in icons)
            {
                iconsByName[icon.Name] = icon;
            }
        }

        public static MaterialIconCatalog Shared
        {
            get { return SharedValue.Value; }
        }

        public IReadOnlyList<MaterialIcon> Icons { get; }

        /// <summary>Razlog zašto katalog nije dostupan, ili null kad jest.</summary>
        public string Error { get; }

        public bool Available
        {
            get { return Error == null; }
        }

        public FontFamily Family
        {
            // Reads the first family, so callers need Available first: an unavailable catalog can
            // hold an empty collection.
            get { return fonts.Families[0]; }
        }

        public MaterialIcon Find(string name)
        {
            // Returns null for a name that is not in the list, so callers test the result.
            return iconsByName.ContainsKey(name) ? iconsByName[name] : null;
        }

        /// <summary>
        /// Iscrtava znak ikone centrirano u dani pravokutnik.
        /// </summary>
        public void DrawGlyph(Graphics graphics, MaterialIcon icon, Font font, Color color, Rectangle bounds)
        {
            // These hints are set on the caller's Graphics and stay set after the call.
            graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
            using (SolidBrush brush = new SolidBrush(color))
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                // GenericTypographic leaves out the extra padding GDI+ adds around text, so
                // centring uses the glyph's own box. NoClip lets overhanging parts still draw, and
                // clearing LineLimit keeps a partly fitting line from being dropped.
                format.FormatFlags = (format.FormatFlags | StringFormatFlags.NoWrap | StringFormatFlags.NoClip)
                    & ~StringFormatFlags.LineLimit;
                graphics.DrawString(icon.Glyph, font, brush, bounds, format);
            }
        }

        public Bitmap RenderGlyph(string name, int size, Color color)
        {
            // Null is returned both for an unavailable catalog and for an unknown name; only the
            // first case leaves a reason in Error.
            MaterialIcon icon = Available ? Find(name) : null;
            if (icon == null)
            {
                return null;
            }
            // Font size is in pixels equal to the bitmap side, so a 24 px request draws a 24 px em
            // box. By family name: libgdiplus draws a private collection's family with a fallback
            // font, the installed font of that name (the same file) as it is.
            Bitmap bitmap = new Bitmap(size, size);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font font = new Font(Family.Name, size, FontStyle.Regular, GraphicsUnit.Pixel))
            {
                // Clearing to transparent leaves only the glyph coloured; the caller owns the
                // returned bitmap and must dispose it.
                graphics.Clear(Color.Transparent);
                DrawGlyph(graphics, icon, font, color, new Rectangle(0, 0, size, size));
            }
            return bitmap;
        }

        private static MaterialIconCatalog Load()
        {
            string fontPath = BelveTroFolder.GetFontPath(FontFileName);
            string codepointsPath = BelveTroFolder.GetFontPath(CodepointsFileName);
            PrivateFontCollection fonts = new PrivateFontCollection();
            List<MaterialIcon> icons = new List<MaterialIcon>();

            if (!File.Exists(fontPath) || !File.Exists(codepointsPath))
            {
                // The message names the font path when the font file is missing, and otherwise the
                // codepoints path.
                return Unavailable(fonts, "Font s ikonama nije pronađen: "
                    + (File.Exists(fontPath) ? codepointsPath : fontPath));
            }

            try
            {
                fonts.AddFontFile(fontPath);
                foreach (string line in File.ReadAllLines(codepointsPath))
                {
                    // Each line should be a name and a hex code separated by spaces; for example,
                    // "abc e000" gives name abc and codepoint 0xE000. Lines with another number of
                    // fields, with a code that is not hex, or with a code outside the drawable
                    // range are skipped silently.
                    string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    int codepoint;
                    if (parts.Length == 2
                        && int.TryParse(parts[1], NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out codepoint)
                        && IsDrawableByBelveTro(codepoint))
                    {
                        icons.Add(new MaterialIcon(parts[0], codepoint));
                    }
                }
            }
            catch (IOException ex)
            {
                return Unavailable(fonts, "Font s ikonama nije moguće učitati: " + ex.Message);
            }
            catch (UnauthorizedAccessException ex)
            {
                return Unavailable(fonts, "Font s ikonama nije moguće učitati: " + ex.Message);
            }
            catch (ArgumentException ex)
            {
                return Unavailable(fonts, "Font s ikonama nije moguće učitati: " + ex.Message);
            }

            // Family indexes Families[0], so a catalog is marked available only when at least one
            // family was loaded.
            if (fonts.Families.Length == 0)
            {
                return Unavailable(fonts, "Font s ikonama nije moguće učitati: " + fontPath);
            }

            Log.Info("Material ikone: {0} ikona iz '{1}'", icons.Count, fontPath);
            return new MaterialIconCatalog(fonts, icons, null);
        }

        private static MaterialIconCatalog Unavailable(PrivateFontCollection fonts, string error)
        {
            Log.Info("Material ikone: {0}", error);
            return new MaterialIconCatalog(fonts, new List<MaterialIcon>(), error);
        }

        /// <summary>
        /// Propušta samo BMP-kodne točke izvan UTF-16 surrogate raspona.
        /// </summary>
        private static bool IsDrawableByBelveTro(int codepoint)
        {
            // For example, 0xE000 passes, while 0xD800 (a surrogate) and 0x10000 (above the BMP)
            // fail. Those values would not fit in one UTF-16 char or would make ConvertFromUtf32
            // throw.
            return codepoint >= 0
                && codepoint <= 0xFFFF
                && (codepoint < 0xD800 || codepoint > 0xDFFF);
        }
    }
}
