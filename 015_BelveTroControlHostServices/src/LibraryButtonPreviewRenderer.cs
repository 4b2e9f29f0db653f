using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BelveTro.ControlHost.Services;

/// <summary>
/// Draws what a library button looks like for given appearance values by asking BelveTro to render it
/// with <c>--render-library-button</c>.
/// </summary>
public sealed class LibraryButtonPreviewRenderer
{
    private const string RenderSwitch = "--render-library-button";
    private const string Description = "pregled tipke";

    /// <summary>The marker of the report the renderer writes about the label.</summary>
    private const string LabelInfoMarker = "labelFits";

    private readonly BelveTroCommandRunner runner;

    public LibraryButtonPreviewRenderer(BelveTroCommandRunner runner)
    {
        this.runner = runner;
    }

    /// <summary>
    /// Draws one button according to the request and reads back the <c>labelFits</c> flag from the renderer's report.
    /// </summary>
    public async Task<LibraryButtonPreview> RenderAsync(LibraryButtonPreviewRequest request, CancellationToken cancellationToken)
    {
        var profiles = new List<string>();
        if (request.ProfileName.Length > 0)
        {
            profiles.Add("-profile");
            profiles.Add(request.ProfileName);
        }

        // The image index is always passed, even when every other appearance value is empty.
        var parameters = new List<string> { "--image-index", request.ImageIndex.ToString(CultureInfo.InvariantCulture) };
        if (request.TabColor.Length > 0)
        {
            parameters.Add("--tab-color");
            parameters.Add(request.TabColor);
        }
        if (request.Icon.Length > 0)
        {
            parameters.Add("--icon");
            parameters.Add(request.Icon);
        }
        // A label of only spaces is left out so the renderer uses its default, but a label with
        // text is passed untrimmed, spaces included.
        if (request.Text.Trim().Length > 0)
        {
            parameters.Add("--text");
            parameters.Add(request.Text);
        }

        // The ".png" and marker arguments ask for the image as the main output and the report
        // tagged with the labelFits marker as the side output.
        var output = await runner.RunAsync(RenderSwitch, Description, profiles, parameters, ".png", LabelInfoMarker, cancellationToken);
        return new LibraryButtonPreview(output.Output, ReadLabelFits(output.Info));
    }

    /// <summary>
    /// Takes the <c>labelFits</c> flag out of the renderer's report, <c>null</c> when there is no report or it can't be read.
    /// </summary>
    private static bool? ReadLabelFits(byte[]? info)
    {
        // A missing report gives null, read as "renderer didn't say" rather than as "does not
        // fit".
        if (info is null)
        {
            return null;
        }
        try
        {
            // A JSON null document also ends as null through the null-conditional access.
            var document = JsonSerializer.Deserialize<LabelInfo>(info);
            return document?.LabelFits;
        }
        catch (JsonException)
        {
            // Only malformed JSON is swallowed; other failures propagate, and a report without
            // labelFits also yields null.
            return null;
        }
    }

    /// <summary>Only the part of the renderer's report that the warning needs.</summary>
    private sealed class LabelInfo
    {
        /// <summary>
        /// The explicit name is needed because the default serializer options match property names
        /// case-sensitively.
        /// </summary>
        [JsonPropertyName("labelFits")]
        public bool? LabelFits { get; set; }
    }
}

/// <summary>One rendered button, and what the renderer said about the label.</summary>
public sealed class LibraryButtonPreview
{
    /// <param name="png">The rendered image.</param>
    /// <param name="labelFits">Whether the label fits the button; null when the renderer didn't say.</param>
    public LibraryButtonPreview(byte[] png, bool? labelFits)
    {
        Png = png;
        LabelFits = labelFits;
    }

    public byte[] Png { get; }

    public bool? LabelFits { get; }
}

/// <summary>
/// Holds the preview values as given; none are validated here, so callers are expected to normalize
/// them first.
/// </summary>
public sealed class LibraryButtonPreviewRequest
{
    /// <param name="profileName">Profile to render with, empty for none.</param>
    /// <param name="imageIndex">Image index, 0 to <see cref="LibraryButtonAppearance.MaximumImageIndex"/>.</param>
    /// <param name="tabColor">Palette token, empty for an automatic color.</param>
    /// <param name="icon">Icon name, empty for the image's icon.</param>
    /// <param name="text">Label, empty for the default.</param>
    public LibraryButtonPreviewRequest(string profileName, int imageIndex, string tabColor, string icon, string text)
    {
        ProfileName = profileName;
        ImageIndex = imageIndex;
        TabColor = tabColor;
        Icon = icon;
        Text = text;
    }

    public string ProfileName { get; }

    public int ImageIndex { get; }

    public string TabColor { get; }

    public string Icon { get; }

    public string Text { get; }
}
