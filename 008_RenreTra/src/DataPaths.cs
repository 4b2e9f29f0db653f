namespace RenreTra
{
    using System;
    using System.IO;

    /// <summary>
    /// DataPaths - centralno određivanje putanja do svih datoteka koje program koristi.
    ///
    /// Sve datoteke žive unutar jednog direktorija profila:
    /// {CommonApplicationData}\BelveTro2020\{profil}
    /// npr. C:\ProgramData\BelveTro2020\Main
    /// 
    /// služi za:
    ///  - punu putanju do datoteke u profilu (AddFilenameToDataPath, AddPathToDataPath)
    ///  - korijen podatkovnog stabla (GetDataRoot) i ime profila (ProfileName)
    ///  - sqlite connection string, NE određuje gdje je baza
    /// 
    /// </summary>
    public static class DataPaths
    {
        private static readonly NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>Zadani profil ako se profil ne navede</summary>
        private const string ProfilDefault = "Main";

        /// <summary>Aktivna putanja profila (bez zavrsnog separatora).</summary>
        private static string dataDir;

        /// <summary>Aktivno ime profila.</summary>
        private static string profil;

        /// <summary>Opis zadnje greske pri Initialize.</summary>
        private static string zadnjaGreska;

        /// <summary>Opis zadnje greske pri Initialize (prazno ako nije bilo greske).</summary>
        public static string LastError
        {
            get { return zadnjaGreska; }
        }

        /// <summary>Ime aktivnog profila (default "Main" prije Initialize).</summary>
        public static string ProfileName
        {
            // Falls back to Main until Initialize succeeds.
            get { return string.IsNullOrEmpty(profil) ? ProfilDefault : profil; }
        }

        /// <summary>
        /// Korijenski direktorij svih profila:
        /// C:\ProgramData\BelveTro2020.
        /// </summary>
        public static string GetDataRoot()
        {
	return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BelveTro2020");
        }

        /// <summary>Provjerava dozvoljene znakove u imenu profila.</summary>
        public static bool IsProfileNameValid(string imeProfila)
        {
	if (string.IsNullOrEmpty(imeProfila))
		return false;
	foreach (char c in imeProfila)
	{
		// Only ASCII letters, digits, '-' and '_' are allowed. The name therefore cannot hold a
		// separator, a dot or a colon, and stays one folder below the root.
		bool dozvoljen =
		    (c >= 'a' && c <= 'z') ||
		    (c >= 'A' && c <= 'Z') ||
		    (c >= '0' && c <= '9') ||
		    c == '-' || c == '_';
		if (!dozvoljen)
			return false;
	}
	return true;
        }

        /// <summary>Čita vrijednost opcije -profile iz argumenata.</summary>
        public static string ReadProfileFromArgs(string[] args)
        {
	if (args == null)
		return string.Empty;

	for (int i = 0; i < args.Length; i++)
	{
		// "-profile", "--profile" and "/profile" all match, in any case. The first match that has
		// a following value wins. A trailing option with no value is ignored.
		string opcija = args[i].TrimStart('-', '/');
		if (string.Equals(opcija, "profile", StringComparison.OrdinalIgnoreCase)
		    && i + 1 < args.Length)
		{
			return args[i + 1];
		}
	}

	return string.Empty;
        }

        /// <summary>
        /// Postavlja aktivni profil iz argumenata komandne linije.
        /// Ako opcija -profile nije zadana koristi se profil Main.
        /// </summary>
        public static bool Initialize(string[] args)
        {
	return Initialize(ReadProfileFromArgs(args));
        }

        /// <summary>
        /// Postavlja aktivni profil.
        /// Ako profil ne postoji, automatski se stvara samo profil Main.
        /// </summary>
        public static bool Initialize(string imeProfila)
        {
	// Cleared first so that LastError describes only this call.
	zadnjaGreska = string.Empty;
	if (string.IsNullOrEmpty(imeProfila))
		imeProfila = ProfilDefault;

	if (!IsProfileNameValid(imeProfila))
	{
		zadnjaGreska = "Ime profila '" + imeProfila +
		    "' nije ispravno. Dozvoljena su samo slova, brojke, - i _.";
		return false;
	}

	string direktorij = Path.Combine(GetDataRoot(), imeProfila);
	if (!Directory.Exists(direktorij))
	{
		// Only Main is created on demand. Any other name must already exist, so a mistyped name
		// fails instead of producing an empty profile.
		if (imeProfila != ProfilDefault)
		{
			zadnjaGreska = "Profil '" + imeProfila + "' ne postoji: " + direktorij;
			return false;
		}
		Directory.CreateDirectory(direktorij);
	}

	// Both fields change only on success. A failed call keeps the previous profile active.
	profil = imeProfila;
	dataDir = direktorij;
	return true;
        }

        /// <summary>
        /// Aktivna putanja profila - direktorij svih datoteka programa.
        /// Bez zavrsnog separatora putanje.
        /// </summary>
        public static string GetDataDir()
        {
	// Before a successful Initialize this returns the Main folder path without creating it.
	return string.IsNullOrEmpty(dataDir) ? Path.Combine(GetDataRoot(), ProfilDefault) : dataDir;
        }

        /// <summary>
        /// Puna putanja do datoteke (FileName) u aktivnom profilu.
        /// Primjer: AddFilenameToDataPath("settings.cfg") -> C:\ProgramData\BelveTro2020\Main\settings.cfg 
        /// </summary>
        public static string AddFilenameToDataPath(string fileName)
        {
	return Path.Combine(GetDataDir(), fileName);
        }

        /// <summary>
        /// Nepotpunu (relativnu) putanju spaja s direktorijem aktivnog profila.
        /// Apsolutna putanja vraća se nepromijenjena.
        ///
        /// Primjer: AddPathToDataPath("tvoj_folder\")
        ///   -> C:\ProgramData\BelveTro2020\Main\tvoj_folder\
        /// </summary>
        public static string AddPathToDataPath(string path)
        {
	if (path == null)
		path = string.Empty;

	// apsolutna putanja - korisnik je namjerno zadao kompletan put
	if (IsPathAbsolute(path))
		return path;

	string putProfila = GetDataDir();
	// A separator is added only if missing. Example: ...\Main with "x\" gives ...\Main\x\. An
	// empty path gives the profile folder plus '\'.
	if (putProfila.Length > 0 && putProfila[putProfila.Length - 1] != '\\')
		putProfila += '\\';

	return putProfila + path;
        }

        /// <summary>
        /// Razrješava relativni put iz opcije konfiguracije.
        /// settingName služi samo za ispis u log.
        /// </summary>
        public static string ResolveSettingPath(string settingName, string path)
        {
	if (string.IsNullOrEmpty(path))
		return path;

	string rezultat = AddPathToDataPath(path);
	// Logs only when a relative path was actually expanded.
	if (rezultat != path)
		Log.Info("Putanja: {0} '{1}' -> '{2}'", settingName, path, rezultat);
	return rezultat;
        }

        /// <summary>Provjerava je li putanja apsolutna ('C:\...', '\\server\...', 'X:...').</summary>
        public static bool IsPathAbsolute(string path)
        {
	if (path == null || path.Length <= 1)
		return false;
	// Looks only at the second character and a leading "\\". "X:file" counts as absolute.
	// "\folder" and one-character paths count as relative.
	return path[1] == ':' || path.StartsWith(@"\\", StringComparison.Ordinal);
        }

        /// <summary>
        /// SQLite connection string za bazu na zadanoj putanji.
        /// Ne određuje gdje je baza - punu putanju zadaje pozivatelj, npr.:
        ///      string playListDbPath = DataPaths.AddFilenameToDataPath("playlists.db");
        ///      string setting = DataPaths.SqliteConnectionString(playListDbPath, "");
        ///
        /// options su opcionalni SQLite parametri, npr. "Version=3" ili "Mode=ReadOnly;...".
        /// </summary>
        public static string SqliteConnectionString(string path, string options)
        {
	// Nothing is quoted. Example: ("D:\a.db", "Version=3") gives "Data Source=D:\a.db;Version=3".
	string cs = "Data Source=" + SqliteDataSourceValue(path);
	if (!string.IsNullOrEmpty(options))
		cs += ";" + options;
	return cs;
        }

        /// <summary>
        /// Vrijednost Data Source za sqlite - UNC putanje moraju počinjati s četiri kose crte.
        /// (npr. "\\server\share\baza" -> "\\\\server\share\baza").
        /// </summary>
        public static string SqliteDataSourceValue(string path)
        {
	if (path == null)
		return string.Empty;
	// Example: "\\srv\share\a.db" becomes "\\\\srv\share\a.db". A path that already starts with
	// three backslashes is left as it is, so a second call adds nothing. Null becomes an empty
	// string.
	if (path.StartsWith(@"\\", StringComparison.Ordinal) && !path.StartsWith(@"\\\", StringComparison.Ordinal))
		return @"\\" + path;
	return path;
        }

        /// <summary>
        /// Ispravlja postojeći sqlite connection string iz konfiguracije - UNC putanju
        /// u "Data Source=" vrijednosti (vidi SqliteDataSourceValue).
        /// Čuva ostale parametre ("Version=3", "Mode=ReadOnly", ...) nepromijenjene.
        /// </summary>
        public static string FixSqliteConnectionString(string connectionString)
        {
	if (string.IsNullOrEmpty(connectionString))
		return connectionString;

	// Splitting on ';' means no value in the string may itself contain a semicolon.
	string[] dijelovi = connectionString.Split(';');
	for (int i = 0; i < dijelovi.Length; i++)
	{
		int znak = dijelovi[i].IndexOf('=');
		if (znak < 0)
			continue;
		string kljuc = dijelovi[i].Substring(0, znak).Trim();
		// Both spellings match in any case. Every other key is kept unchanged.
		if (!string.Equals(kljuc, "Data Source", StringComparison.OrdinalIgnoreCase)
		    && !string.Equals(kljuc, "DataSource", StringComparison.OrdinalIgnoreCase))
		    continue;

		string value = dijelovi[i].Substring(znak + 1);
		// zadrži vodeće razmake i eventualni navodnik
		int razmak = 0;
		while (razmak < value.Length && char.IsWhiteSpace(value[razmak]))
			razmak++;
		if (razmak < value.Length && value[razmak] == '"')
			razmak++;
		dijelovi[i] = dijelovi[i].Substring(0, znak + 1) + value.Substring(0, razmak)
		    + SqliteDataSourceValue(value.Substring(razmak));
	}

	// Parts without '=' and empty parts are rejoined in their original places.
	return string.Join(";", dijelovi);
        }

	}
}
