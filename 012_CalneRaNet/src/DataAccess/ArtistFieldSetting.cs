using System;

namespace CalneRaNet.DataAccess
{
    /// <summary>
    /// Parsiranje postavke polja izvođača.
    /// </summary>
    public static class ArtistFieldSetting
    {
        /// <summary>
        /// Pretvara vrednost iz appCfg ("DisplayArtist" ili "Autor")
        /// u tip <see cref="ArtistField"/>. Sve osim "DisplayArtist"
        /// (uključujući null i prazan string) znači <see cref="ArtistField.Autor"/>.
        /// </summary>
        public static ArtistField Parse(string value)
        {
            // Anything other than "DisplayArtist", case-insensitively, including null or empty,
            // selects Autor.
            if (string.Equals(value, "DisplayArtist", StringComparison.OrdinalIgnoreCase))
                return ArtistField.DisplayArtist;
            return ArtistField.Autor;
        }
    }
}
