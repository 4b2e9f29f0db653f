/*
 * Maps the properties of Library to the column names of the LIBRARY table, so Dapper can fill
 * Library objects from SELECT * queries. DataAccessLayer registers this map once, in its static
 * constructor, before any query runs.
 */
using Dapper.FluentMap.Mapping;
using CalneRaNet.DataAccess.Model;

namespace CalneRaNet.DataAccess
{
    public class LibraryMap : EntityMap<Library>
    {
        public LibraryMap()
        {
            Map(p => p.SongID).ToColumn("PjesmaID", true);
            Map(p => p.Title).ToColumn("Naziv", true);
            Map(p => p.Author).ToColumn("Autor", true);
            // This value is only read for the artist override: DataAccessLayer copies it into
            // Author when the setting asks for DisplayArtist and the column exists.
            Map(p => p.DisplayArtist).ToColumn("DisplayArtist", true);
            Map(p => p.CategoryID).ToColumn("KategorijaID", true);
            Map(p => p.Duration).ToColumn("Duzina", true);
            Map(p => p.Date).ToColumn("Datum", true);
            Map(p => p.ServerPath).ToColumn("ServerPath", true);
            Map(p => p.Directory).ToColumn("Directory", true);
            Map(p => p.FileName).ToColumn("FileName", true);
            Map(p => p.Start).ToColumn("Pocetak", true);
            Map(p => p.End).ToColumn("Zavrsetak", true);
            Map(p => p.StartCue).ToColumn("StartCue", true);
            Map(p => p.EndCue).ToColumn("EndCue", true);
            Map(p => p.DurationMs).ToColumn("DuzinaMsec", true);
        }
    }
}
