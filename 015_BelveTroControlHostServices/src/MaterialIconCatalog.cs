/*
 * Supplies the Material icon list and the icon and label font paths, all resolved through the
 * installation's font location. The codepoints file is parsed once, under a lock, on the first
 * GetIcons call. Each line must hold a name and a hexadecimal codepoint no greater than 0xFFFF,
 * and other lines are skipped.
 */
using System.Globalization;

namespace BelveTro.ControlHost.Services;

public sealed class MaterialIconCatalog
{
    public const string CodepointsFileName = "MaterialIcons-Regular.codepoints";
    public const string IconFontFileName = "MaterialIcons-Regular.ttf";
    public const string LabelFontFileName = "UNI05_53.TTF";

    readonly BelveTroInstallation installation;
    /// <summary>
    /// Stays null until a load succeeds, because a throwing Load leaves it unassigned and the next
    /// call retries.
    /// </summary>
    IReadOnlyList<MaterialIconEntry>? icons;
    readonly object loadLock = new();

    public MaterialIconCatalog(BelveTroInstallation installation)
    {
        this.installation = installation;
    }

    public IReadOnlyList<MaterialIconEntry> GetIcons()
    {
        lock (loadLock)
        {
            icons ??= Load(installation.GetFontPath(CodepointsFileName));
            return icons;
        }
    }

    /// <summary>
    /// Existence is checked on every call, not cached.
    /// </summary>
    public string GetIconFontPath()
    {
        return RequireFile(installation.GetFontPath(IconFontFileName));
    }

    public string GetLabelFontPath()
    {
        return RequireFile(installation.GetFontPath(LabelFontFileName));
    }

    static string RequireFile(string path)
    {
        if (!File.Exists(path))
        {
            throw new FileNotFoundException("Datoteka fonta nije pronađena: " + path, path);
        }

        return path;
    }

    static IReadOnlyList<MaterialIconEntry> Load(string path)
    {
        if (!File.Exists(path))
        {
            throw new FileNotFoundException("Popis Material ikona nije pronađen: " + path, path);
        }

        var values = new List<MaterialIconEntry>();
        foreach (var line in File.ReadLines(path))
        {
            var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A line such as "home e88a" yields the name "home" and codepoint 0xE88A. A value like
            // "f0001" exceeds 65535 and is skipped, as is any line with more or fewer than two
            // fields.
            if (parts.Length != 2 ||
                !int.TryParse(parts[1], NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out var codepoint) ||
                codepoint > 65535)
            {
                continue;
            }
            values.Add(new MaterialIconEntry(
                parts[0],
                codepoint.ToString("x", CultureInfo.InvariantCulture)));
        }

        return values;
    }
}

public sealed class MaterialIconEntry
{
    public MaterialIconEntry(string name, string codepoint)
    {
        Name = name;
        Codepoint = codepoint;
    }

    public string Name { get; }
    public string Codepoint { get; }
}
