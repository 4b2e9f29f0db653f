/*
 * Builds one horizontal PNG strip of seven button tiles per profile and caches it. It runs the
 * external command once per tile index, decodes each 88x84 PNG and copies its rows into a shared
 * RGB buffer. The cache is keyed by profile name, ignoring case, and is cleared whenever the
 * runner reports a different executable identity.
 */
using System.Globalization;

namespace BelveTro.ControlHost.Services;

public sealed class LibraryButtonStripRenderer
{
    const string RenderSwitch = "--render-library-button";
    const string Description = "sličicu tipke";
    const int TileWidth = 88;
    const int TileHeight = 84;
    const int TileCount = 7;

    readonly BelveTroCommandRunner runner;
    readonly object cacheLock = new();
    readonly Dictionary<string, byte[]> stripsByProfile = new(StringComparer.OrdinalIgnoreCase);
    string cachedIdentity = string.Empty;

    public LibraryButtonStripRenderer(BelveTroCommandRunner runner)
    {
        this.runner = runner;
    }

    public async Task<byte[]> GetStripAsync(string profileName, CancellationToken cancellationToken)
    {
        var identity = runner.GetExecutableIdentity();
        // Any change of identity discards every cached strip, so strips rendered by an earlier
        // executable are not served.
        lock (cacheLock)
        {
            if (identity != cachedIdentity)
            {
                stripsByProfile.Clear();
                cachedIdentity = identity;
            }
            if (stripsByProfile.TryGetValue(profileName, out var cached))
            {
                return cached;
            }
        }

        // 88 * 7 gives a strip 616 pixels wide, so the buffer holds 616 * 84 * 3 bytes.
        const int stripWidth = TileWidth * TileCount;
        var rgb = new byte[stripWidth * TileHeight * 3];
        string[] profileArguments = ["-profile", profileName];
        for (var index = 0; index < TileCount; index++)
        {
            var output = await runner.RunAsync(
                RenderSwitch,
                Description,
                profileArguments,
                ["--image-index", index.ToString(CultureInfo.InvariantCulture)],
                ".png",
                cancellationToken: cancellationToken);
            var tile = DecodeTile(output.Output, index);
            for (var row = 0; row < TileHeight; row++)
            {
                // Each tile row is placed at its row in the strip, shifted right by the tile's
                // slot. For row 2 of tile 3, the source offset is 2*88*3 = 528 and the destination
                // offset is (2*616 + 3*88)*3 = 4488, copying 264 bytes.
                Array.Copy(
                    tile.Rgb,
                    row * TileWidth * 3,
                    rgb,
                    (row * stripWidth + index * TileWidth) * 3,
                    TileWidth * 3);
            }
        }

        var result = PngCodec.EncodeRgb(new PngRgbImage(stripWidth, TileHeight, rgb));
        // Rendering runs outside the lock, so concurrent calls may render the same profile. The
        // strip is stored only if the identity still matches the one read at the start.
        lock (cacheLock)
        {
            if (identity == cachedIdentity)
            {
                stripsByProfile[profileName] = result;
            }
        }
        return result;
    }

    /// <summary>
    /// A decode failure becomes a 502 error that names the failing tile index.
    /// </summary>
    static PngRgbImage DecodeTile(byte[] png, int index)
    {
        try
        {
            return PngCodec.DecodeRgb(png, TileWidth, TileHeight);
        }
        catch (InvalidDataException exception)
        {
            throw new BelveTroCommandException(
                StatusCodes.Status502BadGateway,
                "BelveTro je vratio neispravnu sličicu " + index.ToString(CultureInfo.InvariantCulture) + ": " + exception.Message);
        }
    }
}
