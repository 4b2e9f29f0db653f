using System.Globalization;
using System.Text.RegularExpressions;

namespace BelveTro.ControlHost.Services;

/// <summary>
/// Validation for the appearance values of the library buttons. Tab colors are checked against the palette
/// BelveTro reports at the moment a value is checked.
/// </summary>
public sealed class LibraryButtonAppearance
{
    /// <summary>The longest label accepted for a library button.</summary>
    public const int MaximumTextLength = 32767;

    /// <summary>The last image index there is.</summary>
    public const int MaximumImageIndex = 6;

    /// <summary>The longest tab color accepted before it is looked up in the palette.</summary>
    private const int MaximumTabColorLength = 64;

    /// <summary>
    /// The doubled backslash matches one literal backslash, so only keys for buttons 0 to 5 count
    /// as tab colors; IgnoreCase lets differently cased keys through the same check.
    /// </summary>
    private static readonly Regex TabColorKeyPattern = new(
        @"^LibraryButtons\\Button[0-5]TabColor$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// No IgnoreCase here, so an upper-case letter fails; the 64 limit also bounds the length
    /// before anything is stored.
    /// </summary>
    private static readonly Regex IconPattern = new(
        @"^[a-z0-9_]{1,64}$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    private readonly TabColorPalette palette;

    /// <param name="palette">Source of the palette tokens.</param>
    public LibraryButtonAppearance(TabColorPalette palette)
    {
        this.palette = palette;
    }

    /// <summary>
    /// Removes the whitespace around a tab color and rejects a value that is too long or holds a null character.
    /// An empty result means "automatic color".
    /// </summary>
    public static string TrimTabColor(string key, string value)
    {
        // Trim comes first, so surrounding whitespace neither counts toward the 64-character limit
        // nor reaches the palette comparison.
        var trimmed = value.Trim();
        if (trimmed.Length > MaximumTabColorLength || trimmed.IndexOf('\0') >= 0)
        {
            throw new ArgumentException($"Boja jezičca u postavci '{key}' mora biti prazna ili token iz palete BelveTroa.");
        }
        return trimmed;
    }

    /// <summary>
    /// Checks a tab color against the palette and returns what is stored. An empty color is valid and means
    /// "BelveTro decides for the button". If the palette cannot be read, the request is rejected with status 503.
    /// </summary>
    public async Task<string> NormalizeTabColorAsync(string key, string value, CancellationToken cancellationToken)
    {
        var trimmed = TrimTabColor(key, value);
        // An empty value returns before the palette is read, so clearing a color still works when
        // the palette is unavailable.
        if (trimmed.Length == 0)
        {
            return string.Empty;
        }
        IReadOnlyList<TabColorEntry> colors;
        try
        {
            // The palette is fetched on every call, so a value that passed earlier can fail once
            // the live palette changes.
            colors = await palette.GetColorsAsync(cancellationToken);
        }
        catch (BelveTroCommandException error)
        {
            // A palette failure becomes 503 instead of a validation error, so the caller can tell
            // "cannot check now" from "not in the palette".
            throw new BelveTroCommandException(StatusCodes.Status503ServiceUnavailable,
                $"Boju jezičca u postavci '{key}' nije moguće provjeriti jer paleta BelveTroa nije dostupna: " + error.Message);
        }
        foreach (var entry in colors)
        {
            // Ordinal, case-sensitive comparison: a token differing only in case is rejected.
            if (entry.Token == trimmed)
            {
                return trimmed;
            }
        }
        throw new ArgumentException($"Boja jezičca '{trimmed}' u postavci '{key}' nije u paleti BelveTroa.");
    }

    /// <summary>
    /// Checks the tab colors among values about to be saved, the same check
    /// <see cref="NormalizeTabColorAsync"/> makes for a single value. Values that are not a tab color are left alone.
    /// </summary>
    public async Task ValidateTabColorsAsync(IReadOnlyDictionary<string, string> values, CancellationToken cancellationToken)
    {
        foreach (var entry in values)
        {
            // Keys that do not match the pattern are neither checked nor changed; the normalized
            // result is discarded, so this only throws on the first bad color.
            if (TabColorKeyPattern.IsMatch(entry.Key))
            {
                await NormalizeTabColorAsync(entry.Key, entry.Value, cancellationToken);
            }
        }
    }

    /// <summary>
    /// Checks an icon name and returns what is stored. An empty icon is valid and means "the image decides the icon".
    /// Only lower-case letters, digits and underscores are accepted.
    /// </summary>
    public static string NormalizeIcon(string key, string value)
    {
        var trimmed = value.Trim();
        if (trimmed.Length == 0)
        {
            return string.Empty;
        }
        if (!IconPattern.IsMatch(trimmed))
        {
            throw new ArgumentException(
                $"Ikona u postavci '{key}' mora biti prazna ili ime Material ikone (mala slova, brojke i _).");
        }
        return trimmed;
    }

    /// <summary>
    /// Checks a label and returns it unchanged, spaces included. Only the length and null characters are checked.
    /// </summary>
    public static string NormalizeText(string key, string value)
    {
        // The label is not trimmed, so leading and trailing spaces count toward the 32767 limit
        // and are kept.
        if (value.Length > MaximumTextLength || value.IndexOf('\0') >= 0)
        {
            throw new ArgumentException($"Vrijednost postavke '{key}' je preduga ili sadrži nedopušten znak.");
        }
        return value;
    }

    /// <summary>
    /// Checks an image index, 0 to <see cref="MaximumImageIndex"/>.
    /// </summary>
    public static int ParseImageIndex(string key, string value)
    {
        // NumberStyles.None rejects signs, whitespace and separators, so "-1", " 3" and "+2" fail;
        // values above 6 fail too.
        if (!int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out var index)
            || index < 0 || index > MaximumImageIndex)
        {
            throw new ArgumentException($"Vrijednost postavke '{key}' nije valjana.");
        }
        return index;
    }
}
