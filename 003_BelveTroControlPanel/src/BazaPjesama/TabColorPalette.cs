/*
 * Gets the tab colour palette by running BelveTro.exe with --list-tab-colors, parses its JSON
 * reply into checked colours, and caches the result for each executable identity. Current and
 * Reload both go through Load, which under a lock reuses a cached success while the identity is
 * unchanged. It also reuses a cached failure until FailureRetryAfter has passed, unless Reload
 * forces a new attempt. Parse rejects the whole palette when any entry is malformed or repeats a
 * token, so a snapshot holds either every colour or none, with Error set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text.RegularExpressions;

namespace BelveTro.ControlPanel.BazaPjesama
{
    /// <summary>Jedna dopuštena boja jezičca: token i prikazano ime.</summary>
    internal sealed class TabColor
    {
        public TabColor(string token, string name, Color swatch)
        {
            Token = token;
            Name = name;
            Swatch = swatch;
        }

        public string Token { get; }

        public string Name { get; }

        public Color Swatch { get; }
    }

    /// <summary>
    /// Paleta boja jezičca s izvođenja.
    /// </summary>
    internal sealed class TabColorPaletteSnapshot
    {
        public TabColorPaletteSnapshot(IReadOnlyList<TabColor> colors, string error)
        {
            Colors = colors;
            Error = error;
        }

        public IReadOnlyList<TabColor> Colors { get; }

        /// <summary>Razlog zašto paleta nije dostupna, ili null kad jest.</summary>
        public string Error { get; }

        public bool Available
        {
            get { return Error == null; }
        }

        public TabColor Find(string token)
        {
            // This is a linear search with ordinal equality; an unknown token returns null.
            foreach (TabColor color in Colors)
            {
                if (color.Token == token)
                {
                    return color;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Paleta boja jezičca koju vraća BelveTro.exe naredbom --list-tab-colors.
    /// Uspješno učitana paleta vrijedi dok se exe ne promijeni; neuspjeh se
    /// ponovo pokušava tek nakon FailureRetryAfter.
    /// </summary>
    internal static class TabColorPalette
    {
        /// <summary>
        /// Vrijedi: "#", šest znamenaka heksadecimalne RGB vrijednosti.
        /// </summary>
        private static readonly Regex SwatchPattern = new Regex(
            "^#[0-9A-Fa-f]{6}$",
            RegexOptions.CultureInvariant);

        private static readonly object CacheLock = new object();
        private static readonly TimeSpan FailureRetryAfter = TimeSpan.FromSeconds(30);

        private static string cachedIdentity;
        private static TabColorPaletteSnapshot cached;
        private static DateTime cachedAtUtc;

        /// <summary>Popis boja; vrijedi dok se exe ne promijeni.</summary>
        public static TabColorPaletteSnapshot Current()
        {
            return Load(false);
        }

        /// <summary>
        /// Kao Current, ali raniji neuspjeh odmah pokušava ponovo.
        /// </summary>
        public static TabColorPaletteSnapshot Reload()
        {
            return Load(true);
        }

        private static TabColorPaletteSnapshot Load(bool retryFailureNow)
        {
            string identity = BelveTroFolder.ExecutableIdentity();
            if (identity == null)
            {
                // A missing exe is reported without being cached, so the next call looks again at
                // once.
                return Unavailable("BelveTro.exe nije pronađen: " + BelveTroFolder.ExecutablePath);
            }
            lock (CacheLock)
            {
                // A different identity skips the cache, so a replaced exe always triggers a fresh
                // run.
                if (identity == cachedIdentity)
                {
                    // Uspjeh se uvijek vraća iz spremnika, neuspjeh samo dok ne istekne FailureRetryAfter.
                    bool block = !retryFailureNow
                        && DateTime.UtcNow - cachedAtUtc < FailureRetryAfter;
                    if (cached.Available || block)
                    {
                        return cached;
                    }
                }
                // The command runs while CacheLock is held, so concurrent callers wait for this
                // one run instead of starting their own.
                BelveTroCommandResult result = BelveTroCommand.Run(
                    "--list-tab-colors",
                    "paletu boja jezičca",
                    new List<string>(),
                    new List<string>(),
                    ".json",
                    null);
                // Both command errors and parse errors are cached with a timestamp, so the retry
                // window applies to either.
                cached = result.Error != null
                    ? Unavailable(result.Error)
                    : Parse(result.Output);
                cachedIdentity = identity;
                cachedAtUtc = DateTime.UtcNow;
                return cached;
            }
        }

        /// <summary>
        /// Čita JSON popis boja i provjerava token, ime i swatch svake boje.
        /// </summary>
        private static TabColorPaletteSnapshot Parse(byte[] json)
        {
            PaletteDocument document;
            try
            {
                using (MemoryStream stream = new MemoryStream(json))
                {
                    document = (PaletteDocument)new DataContractJsonSerializer(
                        typeof(PaletteDocument)).ReadObject(stream);
                }
            }
            catch (SerializationException ex)
            {
                return Invalid("JSON nije ispravan: " + ex.Message);
            }
            // An empty list counts as a failure, so Available always means at least one colour.
            if (document == null || document.Colors == null || document.Colors.Count == 0)
            {
                return Invalid("nema nijedne boje.");
            }
            List<TabColor> colors = new List<TabColor>();
            HashSet<string> tokens = new HashSet<string>(StringComparer.Ordinal);
            foreach (PaletteColor entry in document.Colors)
            {
                if (string.IsNullOrWhiteSpace(entry.Token)
                    || string.IsNullOrWhiteSpace(entry.Name)
                    || entry.Swatch == null
                    || !SwatchPattern.IsMatch(entry.Swatch)
                    || !tokens.Add(entry.Token))
                {
                    return Invalid("boja '" + entry.Token + "' nema ispravan token, ime ili swatch.");
                }
                // This parse cannot fail because SwatchPattern has already required six hex
                // digits. For example, "#1A2B3C" gives 0x1A2B3C and then R 26, G 43 and B 60, at
                // full alpha.
                int value = int.Parse(
                    entry.Swatch.Substring(1),
                    NumberStyles.AllowHexSpecifier,
                    CultureInfo.InvariantCulture);
                colors.Add(new TabColor(
                    entry.Token,
                    entry.Name,
                    Color.FromArgb((value >> 16) & 255, (value >> 8) & 255, value & 255)));
            }
            return new TabColorPaletteSnapshot(colors, null);
        }

        private static TabColorPaletteSnapshot Invalid(string reason)
        {
            // The reason is passed through BelveTroCommand.Failure, and only its Error text is
            // kept.
            return Unavailable(BelveTroCommand.Failure(
                "BelveTro je vratio neispravnu paletu boja jezičca: " + reason).Error);
        }

        private static TabColorPaletteSnapshot Unavailable(string error)
        {
            // A failed snapshot gets an empty list, not null, so loops over Colors simply do
            // nothing.
            return new TabColorPaletteSnapshot(new List<TabColor>(), error);
        }
    }

    /// <summary>
    /// Sadržaj --list-tab-colors dokumenta.
    /// </summary>
    [DataContract]
    internal sealed class PaletteDocument
    {
        [DataMember(Name = "colors")]
        public List<PaletteColor> Colors { get; set; }
    }

    [DataContract]
    internal sealed class PaletteColor
    {
        [DataMember(Name = "token")]
        public string Token { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "swatch")]
        public string Swatch { get; set; }
    }
}
