namespace CalneRaNet.DataAccess
{
    /// <summary>
    /// Field the artist is read from: the Autor column or DisplayArtist.
    /// </summary>
    public enum ArtistField
    {
        Autor,
        DisplayArtist
    }

    /// <summary>
    /// Attribute kind for a saved query, from AttrTypeID, Fixed and Multiple.
    /// </summary>
    internal enum AttributeType
    {
        Unknown,
        SimpleNumber,
        LookupText,
        LookupTextMultiple
    }
}
