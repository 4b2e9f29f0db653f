-- Shema baze pjesama BelveTro.db (SQLite): tablice koje čitaju Control Panel (KATEGORIJA,
-- DATABASE_VERSION) i CalneRaNet (LIBRARY, ATTRIBUTES, [VALUES], SAVED_QUERIES; HOOKS stvara
-- CalneRaNet sam). Nova prazna baza:
--   sqlite3 BelveTro.db < BelveTro.db.sql
CREATE TABLE IF NOT EXISTS DATABASE_VERSION (
    Version INTEGER NOT NULL
);
INSERT INTO DATABASE_VERSION (Version) SELECT 9 WHERE NOT EXISTS (SELECT 1 FROM DATABASE_VERSION);

CREATE TABLE IF NOT EXISTS KATEGORIJA (
    KategorijaID INTEGER PRIMARY KEY,
    Naziv        VARCHAR(20)
);

CREATE TABLE IF NOT EXISTS LIBRARY (
    PjesmaID      INTEGER PRIMARY KEY AUTOINCREMENT,
    Naziv         TEXT,
    Autor         TEXT,
    DisplayArtist TEXT,
    KategorijaID  INTEGER,
    Duzina        INTEGER,
    Datum         TEXT,
    ServerPath    TEXT,
    Directory     TEXT,
    FileName      TEXT,
    Pocetak       REAL,
    Zavrsetak     TEXT,
    StartCue      REAL,
    EndCue        REAL,
    DuzinaMsec    INTEGER,
    SoftIn        INTEGER,
    SoftOut       INTEGER
);

CREATE TABLE IF NOT EXISTS ATTRIBUTES (
    AttributeID INTEGER PRIMARY KEY,
    Name        TEXT,
    Description TEXT,
    AttrTypeID  INTEGER,
    Fixed       INTEGER,
    Multiple    INTEGER
);

CREATE TABLE IF NOT EXISTS [VALUES] (
    PjesmaID    INTEGER NOT NULL,
    AttributeID INTEGER NOT NULL,
    IntVal      INTEGER,
    EnumVal     INTEGER
);

CREATE TABLE IF NOT EXISTS SAVED_QUERIES (
    SavedQueryId  INTEGER PRIMARY KEY,
    Title         TEXT,
    QueryData     TEXT,
    RepeatMinutes REAL
);
