namespace CalneRaNet.DataAccess
{
    using Dapper;
    using CalneRaNet.DataAccess.Model;
    using Dapper.FluentMap;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;
    using System.Linq;
    using NLog;

    /// <summary>
    /// Data access layer
    /// </summary>
    internal class DataAccessLayer
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The connection string
        /// </summary>
        private readonly string connectionString;

        /// <summary>
        /// The sql from selection builder.
        /// </summary>
        private SavedQuerySqlBuilder sqlBuilder = new SavedQuerySqlBuilder();

        /// <summary>
        /// Aktivna postavka polja izvođača.
        /// </summary>
        private ArtistField artistField;

        /// <summary>
        /// Ukupna odluka za mapiranje (čita postavku i proverava da li
        /// kolona u bazi postoji).
        /// </summary>
        private bool useDisplayArtist;

        /// <summary>
        /// Da li u tabeli LIBRARY postoji kolona DisplayArtist.
        /// </summary>
        private bool hasDisplayArtistColumn;

        /// <summary>
        /// All attributes
        /// </summary>
        private IEnumerable<Attribute> attributes;

        private class TableColumnInfo
        {
            public string Name { get; set; }
        }

        /// <summary>
        /// Initializes the <see cref="DataAccessLayer"/> class.
        /// </summary>
        static DataAccessLayer()
        {
            // FluentMapper mappings are global, so registration happens once per process in the
            // static constructor.
            FluentMapper.Initialize(config =>
            {
                config.AddMap(new LibraryMap());
            });
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessLayer"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="artistField">Postavka polja izvođača.</param>
        public DataAccessLayer(string connectionString, ArtistField artistField)
        {
            this.connectionString = connectionString;
            this.artistField = artistField;
            this.Init();
        }

        /// <summary>
        /// Initializes the instance.
        /// </summary>
        private void Init()
        {
            using (IDbConnection connection = new SQLiteConnection(this.connectionString))
            {
                connection.Open();
                // Attributes are loaded once at construction and reused for every saved-query SQL
                // build.
                this.attributes = connection.Query<Attribute>("SELECT * FROM Attributes");

                // Proveravamo da li tabela LIBRARY ima kolonu DisplayArtist
                var columns = connection.Query<TableColumnInfo>("PRAGMA table_info(LIBRARY)");
                this.hasDisplayArtistColumn = false;
                foreach (var column in columns)
                {
                    if (string.Equals(column.Name, "DisplayArtist", System.StringComparison.OrdinalIgnoreCase))
                    {
                        this.hasDisplayArtistColumn = true;
                        break;
                    }
                }

                // DisplayArtist is used only when both requested and present, so older databases
                // without the column fall back to Autor.
                this.useDisplayArtist = this.artistField == ArtistField.DisplayArtist && this.hasDisplayArtistColumn;

                Log.Info("ArtistField: postavka={0} kolona DisplayArtist={1} -> izvodjac iz {2}", this.artistField, this.hasDisplayArtistColumn ? "postoji" : "ne postoji", this.useDisplayArtist ? "DisplayArtist" : "Autor");

                // Creates the hook table and indexes on every start if absent; the unique index
                // allows one row per song and HookIndex.
                connection.Execute(@"
CREATE TABLE IF NOT EXISTS HOOKS (
    HookID    INTEGER PRIMARY KEY AUTOINCREMENT,
    SongID    INTEGER NOT NULL,
    HookIndex INTEGER NOT NULL,
    Name      TEXT    NOT NULL DEFAULT '',
    CueInMs   INTEGER NOT NULL,
    FadeInMs  INTEGER NOT NULL,
    EOMMs     INTEGER NOT NULL,
    CueOutMs  INTEGER NOT NULL,
    Created   DATETIME NOT NULL DEFAULT (CURRENT_TIMESTAMP),
    Active    INTEGER NOT NULL DEFAULT 0
);");
                connection.Execute(@"
CREATE UNIQUE INDEX IF NOT EXISTS UX_HOOKS_SongID_HookIndex 
ON HOOKS (SongID, HookIndex);");
                connection.Execute(@"
CREATE INDEX IF NOT EXISTS IX_HOOKS_SongID 
ON HOOKS (SongID);");
            }
        }

        /// <summary>
        /// Gets the categories.
        /// </summary>
        /// <returns>The enumeration of categories.</returns>
        public IEnumerable<Category> GetCategories()
        {
            using (IDbConnection connection = new SQLiteConnection(this.connectionString))
            {
                // Results are mapped with aliases id and name to match Category.
                return connection.Query<Category>("SELECT KategorijaID id, naziv name FROM Kategorija");
            }    
        }

        /// <summary>
        /// Gets the saved queries.
        /// </summary>
        /// <returns>The enumeration of saved queries.</returns>
        public IEnumerable<SavedQuery> GetSavedQueries()
        {
            using (IDbConnection connection = new SQLiteConnection(this.connectionString))
            {
                return connection.Query<SavedQuery>("SELECT SavedQueryId id, title, queryData, repeatMinutes FROM Saved_Queries");
            }
        }
        /// <summary>
        /// Da li u bazi postoji kolona <see cref="Library.DisplayArtist"/>.
        /// </summary>
        public bool HasDisplayArtistColumn => this.hasDisplayArtistColumn;

        /// <summary>
        /// Menja tekuću postavku polja izvođača bez ponovnog
        /// otvaranja konekcije.
        /// </summary>
        /// <param name="requestedField">Zahtevana postavka.</param>
        /// <returns>
        /// Stvarno primenjeno polje: DisplayArtist samo ako je
        /// zatraženo i kolona postoji, inače Autor.
        /// </returns>
        public ArtistField SetArtistField(ArtistField requestedField)
        {
            this.artistField = requestedField;
            // Same rule as in Init; the column check from construction is reused, not repeated.
            this.useDisplayArtist = this.artistField == ArtistField.DisplayArtist && this.hasDisplayArtistColumn;
            return this.useDisplayArtist ? ArtistField.DisplayArtist : ArtistField.Autor;
        }

        /// <summary>
        /// Ako je aktivna postavka DisplayArtist, polje Autor se za svaki
        /// red popunjava vrednošću iz kolone DisplayArtist (ako je nije null/prazna).
        /// U suprotnom se redovi vraćaju nepromenjeni.
        /// </summary>
        private List<Library> ApplyArtistField(IEnumerable<Library> rows)
        {
            // Materialised before the connection is disposed by the caller's using block.
            var list = rows.ToList();
            if (this.useDisplayArtist)
            {
                foreach (var row in list)
                {
                    // Blank DisplayArtist values keep the Autor value rather than overwriting it.
                    if (!string.IsNullOrWhiteSpace(row.DisplayArtist))
                    {
                        row.Author = row.DisplayArtist;
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Gets all library.
        /// </summary>
        /// <returns>The enumeration of all library songs.</returns>
        public List<Library> GetAllLibrary()
        {
            using (IDbConnection connection = new SQLiteConnection(this.connectionString))
            {
                var rows = connection.Query<Library>("SELECT * FROM Library");
                return this.ApplyArtistField(rows);
            }    
        }

        /// <summary>
        /// Gets the songs available in the library depending on the category.
        /// </summary>
        /// <param name="categoryId">The category identifier.</param>
        /// <returns>The enumeration of library songs.</returns>
        public IEnumerable<Library> GetSongsByCategory(int categoryId)
        {
            using (IDbConnection connection = new SQLiteConnection(this.connectionString))
            {
                var rows = connection.Query<Library>("SELECT * FROM Library WHERE KategorijaID = @categoryId", new { categoryId = categoryId });
                return this.ApplyArtistField(rows);
            }    
        }

        /// <summary>
        /// Gets the songs based on the saved query.
        /// </summary>
        /// <param name="sq">The saved query.</param>
        /// <returns>The enumeration of library songs.</returns>
        public IEnumerable<Library> GetSongsBySavedQuery(SavedQuery sq)
        {
            if (sq != null && !string.IsNullOrEmpty(sq.QueryData))
            {
                using (IDbConnection connection = new SQLiteConnection(this.connectionString))
                {
                    // The builder is told which artist column is active so filters match the
                    // artist field shown.
                    var sql = sqlBuilder.BuildSql(sq.QueryData, this.attributes, this.useDisplayArtist);
                    var rows = connection.Query<Library>(sql);
                    return this.ApplyArtistField(rows);
                }    
            }
            else
            {
                // A null query or empty query data yields an empty sequence, not null.
                return Enumerable.Empty<Library>();
            }
        }

        /// <summary>
        /// Učitava sve hook-ove iz baze i grupiše ih po SongID.
        /// </summary>
        public Dictionary<int, List<HookData>> GetAllHooks()
        {
            using (IDbConnection connection = new SQLiteConnection(this.connectionString))
            {
                var rows = connection.Query<HookData>(
                    "SELECT HookID, SongID, HookIndex, Name, CueInMs, FadeInMs, EOMMs, CueOutMs, Created, Active " +
                    "FROM HOOKS ORDER BY SongID, HookIndex");
                // Songs without hooks have no key; rows arrive sorted, so each list is in
                // HookIndex order.
                var result = new Dictionary<int, List<HookData>>();
                foreach (var row in rows)
                {
                    if (!result.ContainsKey(row.SongID))
                    {
                        result[row.SongID] = new List<HookData>();
                    }

                    result[row.SongID].Add(row);
                }

                return result;
            }
        }

        /// <summary>
        /// Vraća sve hook-ove jedne pesme, poređane po HookIndex.
        /// </summary>
        public IList<HookData> GetHooksForSong(int songId)
        {
            using (IDbConnection connection = new SQLiteConnection(this.connectionString))
            {
                var hooks = connection.Query<HookData>(
                    "SELECT HookID, SongID, HookIndex, Name, CueInMs, FadeInMs, EOMMs, CueOutMs, Created, Active " +
                    "FROM HOOKS WHERE SongID = @songId ORDER BY HookIndex",
                    new { songId = songId });
                return hooks.ToList();
            }
        }

        /// <summary>
        /// Atomično čuva kompletan skup hook-ova za datu pesmu.
        /// Prvo briše sve postojeće HOOKS redove za tu pesmu, zatim upisuje prosleđene.
        /// </summary>
        public void SaveHooksForSong(int songId, IList<HookData> hooks)
        {
            using (IDbConnection connection = new SQLiteConnection(this.connectionString))
            {
                connection.Open();
                // Delete and inserts share one transaction, so a failed insert leaves the previous
                // hooks in place. Duplicate HookIndex values in the list violate the unique index
                // and abort the save.
                using (var transaction = ((SQLiteConnection)connection).BeginTransaction())
                {
                    connection.Execute("DELETE FROM HOOKS WHERE SongID = @songId", new { songId = songId }, transaction);
                    foreach (var hook in hooks)
                    {
                        // Each hook's own SongID is written, not the songId argument used for the
                        // delete.
                        connection.Execute(
                            "INSERT INTO HOOKS (SongID, HookIndex, Name, CueInMs, FadeInMs, EOMMs, CueOutMs, Created, Active) " +
                            "VALUES (@SongID, @HookIndex, @Name, @CueInMs, @FadeInMs, @EOMMs, @CueOutMs, @Created, @Active)",
                            hook,
                            transaction);
                    }

                    transaction.Commit();
                }
            }
        }
    }
}
