/*
 * Gets the tab color palette by running the BelveTro command with the list switch and parsing its
 * JSON output into validated entries. Results are cached against the executable identity string.
 * GetColorsAsync checks the cache under a lock, runs the command outside it, then stores the
 * parsed list. Parse rejects the whole palette if any entry is bad, throwing a command exception
 * with status 502.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace BelveTro.ControlHost.Services;

public sealed class TabColorPalette
{
    private const string ListSwitch = "--list-tab-colors";
    private const string Description = "paletu boja jezičca";

    // #RRGGBB
    private static readonly Regex SwatchPattern = new(
        "^#[0-9A-Fa-f]{6}$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    private readonly BelveTroCommandRunner runner;
    private readonly object cacheLock = new();
    /// <summary>
    /// Identity the cached list was built for; the cache is used only when the current identity
    /// matches it exactly.
    /// </summary>
    private string cachedIdentity = string.Empty;
    private IReadOnlyList<TabColorEntry> cachedColors = Array.Empty<TabColorEntry>();

    public TabColorPalette(BelveTroCommandRunner runner)
    {
        this.runner = runner;
    }

    public async Task<IReadOnlyList<TabColorEntry>> GetColorsAsync(CancellationToken cancellationToken)
    {
        string identity = runner.GetExecutableIdentity();
        lock (cacheLock)
        {
            if (identity == cachedIdentity)
            {
                return cachedColors;
            }
        }

        // The lock is not held here, so concurrent callers that see a changed identity may each
        // run the command, and the last one to finish overwrites the cache.
        BelveTroCommandOutput output = await runner.RunAsync(
            ListSwitch,
            Description,
            Array.Empty<string>(),
            Array.Empty<string>(),
            ".json",
            null,
            cancellationToken);

        // Parse throws before the cache is touched, so a bad palette keeps the previous cache and
        // is retried on the next call.
        IReadOnlyList<TabColorEntry> colors = Parse(output.Output);
        lock (cacheLock)
        {
            cachedIdentity = identity;
            cachedColors = colors;
        }

        return colors;
    }

    private static IReadOnlyList<TabColorEntry> Parse(byte[] json)
    {
        PaletteDocument? document;
        try
        {
            document = JsonSerializer.Deserialize<PaletteDocument>(json);
        }
        catch (JsonException exception)
        {
            throw InvalidPalette("JSON nije ispravan: " + exception.Message);
        }

        if (document is null || document.Colors is null || document.Colors.Count == 0)
        {
            throw InvalidPalette("nema nijedne boje.");
        }

        List<TabColorEntry> entries = new();
        // Ordinal comparison means "red" twice fails, while "Red" and "red" are both accepted.
        HashSet<string> seen = new(StringComparer.Ordinal);
        foreach (PaletteColor color in document.Colors)
        {
            // One invalid or duplicate entry fails the whole palette; no partial list is returned.
            if (string.IsNullOrWhiteSpace(color.Token)
                || string.IsNullOrWhiteSpace(color.Name)
                || color.Swatch is null
                || !SwatchPattern.IsMatch(color.Swatch)
                || !seen.Add(color.Token))
            {
                throw InvalidPalette("boja '" + color.Token + "' nema ispravan token, ime ili swatch.");
            }

            // Swatches are normalized, e.g. "#a1b2c3" becomes "#A1B2C3".
            entries.Add(new TabColorEntry(color.Token, color.Name, color.Swatch.ToUpperInvariant()));
        }

        return entries;
    }

    private static BelveTroCommandException InvalidPalette(string reason)
    {
        return new BelveTroCommandException(
            StatusCodes.Status502BadGateway,
            "BelveTro je vratio neispravnu paletu boja jezičca: " + reason);
    }

    private sealed class PaletteDocument
    {
        [JsonPropertyName("colors")]
        public List<PaletteColor>? Colors { get; set; }
    }

    private sealed class PaletteColor
    {
        [JsonPropertyName("token")]
        public string? Token { get; set; }

        [JsonPropertyName("name")]
        public string? Name { get; set; }

        [JsonPropertyName("swatch")]
        public string? Swatch { get; set; }
    }
}

// Jedna boja iz palete jezičca; swatch je #RRGGBB.
public sealed class TabColorEntry
{
    /// <summary>
    /// Performs no checks; Parse validates the values before construction.
    /// </summary>
    public TabColorEntry(string token, string name, string swatch)
    {
        Token = token;
        Name = name;
        Swatch = swatch;
    }

    public string Token { get; }

    public string Name { get; }

    public string Swatch { get; }
}
