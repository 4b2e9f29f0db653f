namespace CalneRaNet.DataAccess
{
    /// <summary>
    /// Polje iz kojeg se čita izvođač: stupac Autor ili DisplayArtist.
    /// </summary>
    public enum ArtistField
    {
        Autor,
        DisplayArtist
    }

    /// <summary>
    /// Vrsta atributa za spremljeni upit, iz AttrTypeID, Fixed i Multiple.
    /// </summary>
    internal enum AttributeType
    {
        Unknown,
        SimpleNumber,
        LookupText,
        LookupTextMultiple
    }
}
