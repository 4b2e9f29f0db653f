/*
 * Stands in for the database proxy by answering queries from a test XML plan held in memory. Load
 * parses <testplan> into termini, blocks and stavke, assigning times, ids and partner numbers, and
 * passes the lists to the constructor, which fixes the last-change timestamp and builds the query
 * routes. ExecuteQuery finds a route by searching the SQL text for a table or procedure name, then
 * calls a Build method that turns the lists into a DataTable with fixed columns. Each stavka id
 * doubles as the id of its contract, contract item, sub-item, plan item and spot, which links
 * those tables. Writes are only logged.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

namespace PlanBrowser
{
    /// <summary>
    /// Proxy koji umjesto SQL Servera daje podatke iz testnog XML-a.
    /// </summary>
    class DatabaseTestPlan : IDatabaseProxyService
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Fixed ids for the single plan, price list and price class rows; the Build methods that
        /// emit those rows and the rows that point at them use the same constants, so they join.
        /// </summary>
        private const int PlanEmitiranjaId = 1;
        private const int CjenikId = 1;
        private const int CijenovniRazredId = 1;

        /// <summary>
        /// Upper bound on the number of SQL characters that Shorten puts into log entries and
        /// exception messages.
        /// </summary>
        private const int MaxSqlInLog = 200;
        /// <summary>
        /// End used for a termin that runs to midnight, both for "24:00" in ParseTime and for a
        /// relative termin at hour 23, keeping the end inside the same day.
        /// </summary>
        private static readonly TimeSpan KrajDana = new TimeSpan(23, 59, 59);

        /// <summary>
        /// A time-of-day window: Id is its 1-based position in the file, and Od and Do are offsets
        /// from midnight, with Do after Od once ParseTermin returns.
        /// </summary>
        private class TestTermin
        {
            public int Id;
            public string Naziv;
            public TimeSpan Od;
            public TimeSpan Do;
        }

        /// <summary>
        /// One spot in the plan. ParseStavka fills the fields read from XML, and Load fills
        /// TerminId, Blok and Vrijeme afterwards from the enclosing termin and blok.
        /// </summary>
        private class TestStavka
        {
            public int Id;
            public int TerminId;
            public byte Blok;
            public DateTime Vrijeme;
            public string Naslov;
            public string Audio;
            public int Trajanje; // ms
            /// <summary>
            /// Null when the eom attribute is absent; BuildSpotovi exports that as DBNull.
            /// </summary>
            public int? Eom;
            /// <summary>
            /// 1-based index into the shared partner list, or null when the attribute is missing or
            /// empty.
            /// </summary>
            public int? NaruciteljId;
            public int? AgencijaId;
        }

        /// <summary>
        /// Pairs a substring searched for in the SQL text with the method that builds the reply
        /// table; ExecuteQuery tries routes in list order.
        /// </summary>
        private class QueryRoute
        {
            public QueryRoute(string key, Func<object[], DataTable> build)
            {
                Key = key;
                Build = build;
            }

            public string Key { get; private set; }
            public Func<object[], DataTable> Build { get; private set; }
        }

        private readonly int _companyId;
        private readonly DateTime _datum;
        /// <summary>
        /// Set once at construction. It is returned both in the plan row and by the
        /// PosljednjaIzmjena scalar query, so both report the same value for the object's lifetime.
        /// </summary>
        private readonly DateTime _posljednjaIzmjena;
        private readonly string _jingleStart;
        private readonly string _jingleKraj;
        private readonly List<TestTermin> _termini;
        private readonly List<TestStavka> _stavke;
        /// <summary>
        /// Partner names in first-seen order; position i holds partner id i+1, matching PartnerId
        /// and BuildPartneri.
        /// </summary>
        private readonly List<string> _partneri;
        private readonly List<QueryRoute> _routes;

        private DatabaseTestPlan(
            int companyId,
            DateTime datum,
            string jingleStart,
            string jingleKraj,
            List<TestTermin> termini,
            List<TestStavka> stavke,
            List<string> partneri)
        {
            _companyId = companyId;
            _datum = datum;

            DateTime now = TimeProvider.Now;
            // Drops the sub-second part, so 10:15:30.734 becomes 10:15:30; the new value has
            // DateTimeKind.Unspecified whatever the kind of Now.
            _posljednjaIzmjena = new DateTime(now.Ticks - now.Ticks % TimeSpan.TicksPerSecond);

            _jingleStart = jingleStart;
            _jingleKraj = jingleKraj;
            _termini = termini;
            _stavke = stavke;
            _partneri = partneri;

            // Order matters because ExecuteQuery takes the first key found anywhere in the SQL.
            // comm_CJENIK is a prefix of comm_CJENIK_RAZREDI, so the longer key must come first,
            // or class queries would get the price list table; a query naming several keys gets
            // the earliest listed one.
            _routes = new List<QueryRoute>
            {
                new QueryRoute("comm_GetTerminskiByDatumPlana", BuildTerminskiUgovori),
                new QueryRoute("comm_GetStavkeByDatumPlana", BuildStavkeTerminskog),
                new QueryRoute("comm_GetPodstavkeForPlan", BuildPodstavke),
                new QueryRoute("comm_GetStavkaByPlanEmitiranjaID", BuildStavkePlana),
                new QueryRoute("comm_EMITIRANO", BuildEmitirano),
                new QueryRoute("comm_PLAN_EMITIRANJA", BuildPlan),
                new QueryRoute("comm_CJENIK_RAZREDI", BuildCjenikRazredi),
                new QueryRoute("comm_CJENIK", BuildCjenik),
                new QueryRoute("comm_CIJENOVNI_RAZREDI", BuildCijenovniRazredi),
                new QueryRoute("comm_TERMINI", BuildTermini),
                new QueryRoute("comm_SPOTOVI", BuildSpotovi),
                new QueryRoute("comm_PARTNERI", BuildPartneri)
            };
        }

        internal int CompanyID
        {
            get { return _companyId; }
        }

        /// <summary>
        /// Učitava i provjerava testni plan.
        /// </summary>
        internal static DatabaseTestPlan Load(string path)
        {
            // Relative audio and jingle paths are resolved against the XML file's folder, not the
            // working directory.
            string absolutePath = Path.GetFullPath(path);
            string baseDir = Path.GetDirectoryName(absolutePath);

            XmlDocument doc = new XmlDocument();
            doc.Load(absolutePath);

            XmlElement root = doc.DocumentElement;
            // root is null only for a document without an element; any other root name is
            // rejected.
            if (root == null || root.Name != "testplan")
            {
                throw new FormatException("korijenski element mora biti <testplan>");
            }

            int companyId = ParseInt(RequiredAttribute(root, "company"), "company");
            // A single captured now serves both "danas" and every relative termin hour, so they
            // agree even if loading crosses an hour or midnight.
            DateTime now = TimeProvider.Now;
            DateTime datum = ParseDatum(RequiredAttribute(root, "datum"), now);
            string jingleStart = ResolvePath(OptionalAttribute(root, "jingleStart"), baseDir);
            string jingleKraj = ResolvePath(OptionalAttribute(root, "jingleKraj"), baseDir);

            List<TestTermin> termini = new List<TestTermin>();
            List<TestStavka> stavke = new List<TestStavka>();
            List<string> partneri = new List<string>();
            // Collects stavka ids across the whole file, since ids must be unique plan-wide, not
            // just per termin or block.
            HashSet<int> viđeniId = new HashSet<int>();

            int brojBlokova = 0;
            foreach (XmlElement elTermin in root.SelectNodes("termin").Cast<XmlElement>())
            {
                // Termin ids are sequential by position: the third <termin> gets id 3.
                TestTermin termin = ParseTermin(elTermin, termini.Count + 1, now);
                termini.Add(termin);

                // Block numbers restart at 1 in every termin; brojBlokova only counts them for the
                // log.
                byte blok = 0;
                foreach (XmlElement elBlok in elTermin.SelectNodes("blok").Cast<XmlElement>())
                {
                    blok++;
                    brojBlokova++;
                    TimeSpan offset = ParseBlokVrijeme(elBlok, termin);
                    // A block starts at the plan date plus its time-of-day offset, and each stavka
                    // in it starts where the previous one ended.
                    DateTime vrijemeBloka = datum + offset;

                    foreach (XmlElement elStavka in elBlok.SelectNodes("stavka").Cast<XmlElement>())
                    {
                        // A stavka without an id gets its 1-based position in the file, so
                        // explicit and default ids can collide: if the first stavka says id=2 and
                        // the second has none, the second also gets 2 and loading fails.
                        TestStavka stavka = ParseStavka(elStavka, stavke.Count + 1, baseDir, partneri);
                        if (viđeniId.Contains(stavka.Id))
                        {
                            throw new FormatException("id stavke " + stavka.Id + " se ponavlja");
                        }
                        viđeniId.Add(stavka.Id);

                        stavka.TerminId = termin.Id;
                        stavka.Blok = blok;
                        stavka.Vrijeme = vrijemeBloka;

                        // Example: a block at 10:15:00 holding stavke of 30000 and 20000 ms places
                        // them at 10:15:00 and 10:15:30.
                        vrijemeBloka = vrijemeBloka.AddMilliseconds(stavka.Trajanje);
                        stavke.Add(stavka);
                    }
                }
            }

            DatabaseTestPlan plan = new DatabaseTestPlan(
                companyId, datum, jingleStart, jingleKraj, termini, stavke, partneri);

            Log.Info("TestPlan: ucitano {0} termina={1} blokova={2} stavki={3}",
                absolutePath, termini.Count, brojBlokova, stavke.Count);
            Log.Info("TestPlan: company={0} datum={1:yyyy-MM-dd}", companyId, datum);

            foreach (TestTermin termin in termini)
            {
                Log.Info("TestPlan: termin id={0} od={1:hh\\:mm} do={2:hh\\:mm} naziv={3}",
                    termin.Id, termin.Od, termin.Do, termin.Naziv);
            }

            foreach (TestStavka stavka in stavke)
            {
                // A missing audio file shows only as postoji=False here; loading does not fail on
                // it.
                Log.Info("TestPlan: stavka id={0} termin={1} blok={2} vrijeme={3:HH:mm:ss} trajanje={4} audio={5} postoji={6}",
                    stavka.Id, stavka.TerminId, stavka.Blok, stavka.Vrijeme, stavka.Trajanje,
                    stavka.Audio, File.Exists(stavka.Audio));
            }

            return plan;
        }

        private static TestTermin ParseTermin(XmlElement el, int id, DateTime now)
        {
            TestTermin termin = new TestTermin();
            termin.Id = id;

            // Relativni raspored: sat je pomak od trenutka pokretanja, pa plan nikad ne istekne.
            string relativni = OptionalAttribute(el, "sat");
            if (relativni != null)
            {
                // Example: at 14:20, sat="-1" gives hour 13, so the termin runs 13:00-14:00, while
                // sat="+10" gives 24 and is rejected.
                int sat = now.Hour + ParseInt(relativni, "sat");
                if (sat < 0 || sat > 23)
                {
                    throw new FormatException("termin sat=" + relativni + " izlazi iz dana (sada je " + now.Hour + " h)");
                }

                termin.Od = TimeSpan.FromHours(sat);
                // Hour 23 ends at 23:59:59 instead of 24:00.
                termin.Do = sat == 23 ? KrajDana : TimeSpan.FromHours(sat + 1);
            }
            else
            {
                termin.Od = ParseTime(RequiredAttribute(el, "od"), "od");
                termin.Do = ParseTime(RequiredAttribute(el, "do"), "do");
            }

            // Catches od/do in the wrong order or equal; ParseTime alone accepts any pair.
            if (termin.Do <= termin.Od)
            {
                throw new FormatException("termin " + id + ": do mora biti iza od");
            }

            // The default name uses whole start and end hours, so 06:00-10:00 gives "06-10"; an
            // end of 23:59:59 truncates to 23.
            termin.Naziv = OptionalAttribute(el, "naziv") ?? (termin.Od.Hours.ToString("00", CultureInfo.InvariantCulture)
                + "-" + ((int)termin.Do.TotalHours).ToString("00", CultureInfo.InvariantCulture));

            return termin;
        }

        private static TimeSpan ParseBlokVrijeme(XmlElement el, TestTermin termin)
        {
            string minuta = OptionalAttribute(el, "minuta");
            if (minuta != null)
            {
                // minuta is an offset from the termin start: od 14:00 with minuta=15 gives 14:15.
                return termin.Od + TimeSpan.FromMinutes(ParseInt(minuta, "minuta"));
            }

            // Otherwise vrijeme is an absolute time of day, independent of the termin's od.
            return ParseTime(RequiredAttribute(el, "vrijeme"), "vrijeme");
        }

        private static TestStavka ParseStavka(XmlElement el, int redniBroj, string baseDir, List<string> partneri)
        {
            TestStavka stavka = new TestStavka();

            string id = OptionalAttribute(el, "id");
            stavka.Id = id != null ? ParseInt(id, "id") : redniBroj;

            stavka.Naslov = RequiredAttribute(el, "naslov");
            stavka.Audio = ResolvePath(RequiredAttribute(el, "audio"), baseDir);
            // Duration in milliseconds; Load uses it to compute the start of the next stavka in
            // the same block.
            stavka.Trajanje = ParseInt(RequiredAttribute(el, "trajanje"), "trajanje");

            string eom = OptionalAttribute(el, "eom");
            stavka.Eom = eom != null ? ParseInt(eom, "eom") : (int?)null;

            stavka.NaruciteljId = PartnerId(OptionalAttribute(el, "narucitelj"), partneri);
            stavka.AgencijaId = PartnerId(OptionalAttribute(el, "agencija"), partneri);

            return stavka;
        }

        /// <summary>
        /// Returns a 1-based partner id and appends unseen names to the shared list. Names match
        /// exactly and case-sensitively, so "A" and "a" become two partners.
        /// </summary>
        private static int? PartnerId(string naziv, List<string> partneri)
        {
            if (string.IsNullOrEmpty(naziv))
            {
                return null;
            }

            int indeks = partneri.IndexOf(naziv);
            if (indeks < 0)
            {
                partneri.Add(naziv);
                indeks = partneri.Count - 1;
            }

            return indeks + 1;
        }

        private static DateTime ParseDatum(string value, DateTime now)
        {
            // "danas" is matched case-insensitively and means today's date at midnight.
            if (String.Equals(value, "danas", StringComparison.OrdinalIgnoreCase))
            {
                return now.Date;
            }

            DateTime d;
            // Only the exact yyyy-MM-dd form is accepted, and the result has a midnight time, so
            // BuildPlan can compare it with a requested value's Date.
            if (!DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture,
                    DateTimeStyles.None, out d))
            {
                throw new FormatException("datum mora biti \"danas\" ili yyyy-MM-dd, a je \"" + value + "\"");
            }

            return d;
        }

        private static TimeSpan ParseTime(string value, string name)
        {
            // "24:00" does not fit the hh\:mm pattern, whose hours stop at 23, so it is mapped to
            // 23:59:59.
            if (value == "24:00")
            {
                return KrajDana;
            }

            TimeSpan t;
            // Values outside the pattern's ranges, such as "25:00", fail here with the attribute
            // name in the message.
            if (!TimeSpan.TryParseExact(value, @"hh\:mm", CultureInfo.InvariantCulture, out t))
            {
                throw new FormatException(name + " mora biti HH:mm, a je \"" + value + "\"");
            }

            return t;
        }

        private static int ParseInt(string value, string name)
        {
            int i;
            // NumberStyles.Integer accepts a leading sign and surrounding whitespace; an empty
            // attribute fails here.
            if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
            {
                throw new FormatException(name + " mora biti cijeli broj, a je \"" + value + "\"");
            }

            return i;
        }

        private static string ResolvePath(string value, string baseDir)
        {
            // Null (absent attribute) and empty values pass through unchanged, and rooted paths
            // are kept as written.
            if (string.IsNullOrEmpty(value) || Path.IsPathRooted(value))
            {
                return value;
            }

            return Path.GetFullPath(Path.Combine(baseDir, value));
        }

        private static string RequiredAttribute(XmlElement el, string name)
        {
            // An attribute that is present but empty counts as present and yields an empty string.
            string value = OptionalAttribute(el, name);
            if (value == null)
            {
                throw new FormatException("<" + el.Name + "> nema atribut " + name);
            }

            return value;
        }

        private static string OptionalAttribute(XmlElement el, string name)
        {
            // HasAttribute separates a missing attribute (null) from an empty one ("");
            // GetAttribute alone returns an empty string for both.
            return el.HasAttribute(name) ? el.GetAttribute(name) : null;
        }

        public DataTable ExecuteQuery(string sql, params object[] parameters)
        {
            // Matching is a case-insensitive substring search over the whole SQL text, and the
            // first route in list order wins.
            QueryRoute route = _routes.FirstOrDefault(r => sql.IndexOf(r.Key, StringComparison.OrdinalIgnoreCase) >= 0);
            if (route == null)
            {
                // An unknown query is logged and thrown rather than answered with an empty table.
                Log.Error("TestPlan: nepoznat upit: {0}", Shorten(sql));
                throw new FormatException("TestPlan: nepoznat upit: " + Shorten(sql));
            }

            // The raw parameter array is passed on; only BuildPlan reads it.
            return route.Build(parameters);
        }

        public int ExecuteNonQuery(string sql, params object[] parameters)
        {
            // Nothing is stored; 1 is returned as the affected-row count.
            Log.Info("TestPlan: upis preskocen: {0} parametri={1}", Shorten(sql), FormatParameters(parameters));
            return 1;
        }

        public object ExecuteScalar(string sql, params object[] parameters)
        {
            if (sql.IndexOf("master_COMPANY_PARAMETERS", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // The setting key is taken from the second element of parameters. With fewer than
                // two elements, or any other key, the result is null.
                string key = parameters.Length > 1 ? Convert.ToString(parameters[1], CultureInfo.InvariantCulture) : null;
                if (key == "master_jingleStartPath")
                {
                    return _jingleStart;
                }

                if (key == "master_jingleKrajPath")
                {
                    return _jingleKraj;
                }

                return null;
            }

            // Both words must appear, so other scalar queries on the plan table fall through to
            // the error.
            if (sql.IndexOf("comm_PLAN_EMITIRANJA", StringComparison.OrdinalIgnoreCase) >= 0
                && sql.IndexOf("PosljednjaIzmjena", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // Same truncated value as the one in BuildPlan's row.
                return _posljednjaIzmjena;
            }

            Log.Error("TestPlan: nepoznat upit: {0}", Shorten(sql));
            throw new FormatException("TestPlan: nepoznat upit: " + Shorten(sql));
        }

        public DataTable GetTableByToken(string token)
        {
            // Returns an empty table with no columns after a warning.
            Log.Warn("TestPlan: nepoznat upit: GetTableByToken({0})", token);
            return new DataTable();
        }

        public bool TestConnection()
        {
            // There is no connection to test, so this always reports success.
            return true;
        }

        /// <summary>
        /// Plan se vraća samo za učitani datum i tvrtku.
        /// </summary>
        private DataTable BuildPlan(object[] parameters)
        {
            DataTable t = NewTable(
                "PlanEmitiranjaID", typeof(int),
                "Datum", typeof(DateTime),
                "CompanyID", typeof(int),
                "VrstaPlana", typeof(int),
                "PosljednjaIzmjena", typeof(DateTime));

            // Parameters are read as name/value pairs. A missing or non-DateTime @Datum, a
            // different date or a different company yields an empty table, not an error.
            object datum = NamedParameter(parameters, "@Datum");
            object companyId = NamedParameter(parameters, "@CompanyID");
            // Only the date part of the request is compared, so a request at 14:30 on the plan
            // date still matches.
            if (datum is DateTime && ((DateTime)datum).Date == _datum && companyId != null
                && Convert.ToInt32(companyId, CultureInfo.InvariantCulture) == _companyId)
            {
                t.Rows.Add(PlanEmitiranjaId, _datum, _companyId, CijenovniRazredId, _posljednjaIzmjena);
            }

            return t;
        }

        private DataTable BuildCjenik(object[] parameters)
        {
            DataTable t = NewTable(
                "CjenikID", typeof(int),
                "CompanyID", typeof(int),
                "Aktivan", typeof(bool));

            // Always one active price list, whatever the parameters.
            t.Rows.Add(CjenikId, _companyId, true);
            return t;
        }

        private DataTable BuildCjenikRazredi(object[] parameters)
        {
            DataTable t = NewTable(
                "CjenikRazredID", typeof(int),
                "CjenikID", typeof(int),
                "CijenovniRazredID", typeof(int));

            t.Rows.Add(CjenikId, CjenikId, CijenovniRazredId);
            return t;
        }

        private DataTable BuildCijenovniRazredi(object[] parameters)
        {
            DataTable t = NewTable(
                "CijenovniRazredID", typeof(int),
                "Naziv", typeof(string));

            t.Rows.Add(CijenovniRazredId, "TestPlan");
            return t;
        }

        private DataTable BuildTermini(object[] parameters)
        {
            DataTable t = NewTable(
                "TerminID", typeof(int),
                "CijenovniRazredID", typeof(int),
                "Naziv", typeof(string),
                "VrijemeOd", typeof(DateTime),
                "VrijemeDo", typeof(DateTime));

            // Termin times are exported as DateTimes on a fixed base day where only the time part
            // carries meaning, e.g. 23:59:59 for a termin ending at 24:00.
            DateTime bazni = new DateTime(1900, 1, 1);
            foreach (TestTermin termin in _termini)
            {
                t.Rows.Add(termin.Id, CijenovniRazredId, termin.Naziv,
                    bazni + termin.Od, bazni + termin.Do);
            }

            return t;
        }

        private DataTable BuildTerminskiUgovori(object[] parameters)
        {
            DataTable t = NewTable(
                "TerminskiUgovorID", typeof(int),
                "CompanyID", typeof(int),
                "KlijentID", typeof(int),
                "AgencijaID", typeof(int));

            // One contract per stavka: the stavka id becomes the contract id, and its partner ids
            // become client and agency.
            foreach (TestStavka stavka in _stavke)
            {
                t.Rows.Add(stavka.Id, _companyId, DbValue(stavka.NaruciteljId), DbValue(stavka.AgencijaId));
            }

            return t;
        }

        private DataTable BuildStavkeTerminskog(object[] parameters)
        {
            DataTable t = NewTable(
                "StavkaTerminskogID", typeof(int),
                "TerminskiUgovorID", typeof(int),
                "RBR", typeof(int),
                "SpotID", typeof(int),
                "DatumOd", typeof(DateTime),
                "DatumDo", typeof(DateTime),
                "BrojEmitiranja", typeof(int),
                "Cijena", typeof(decimal),
                "CjenikRazredID", typeof(int),
                "ChargeCobranding", typeof(bool),
                "Produkcija", typeof(bool),
                "PopustProdukcije", typeof(decimal));

            foreach (TestStavka stavka in _stavke)
            {
                // Contract item, contract and spot ids all equal the stavka id. Each item airs
                // once on the plan date, and price fields are left as DBNull.
                t.Rows.Add(stavka.Id, stavka.Id, 1, stavka.Id, _datum, _datum, 1,
                    DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
            }

            return t;
        }

        private DataTable BuildPodstavke(object[] parameters)
        {
            DataTable t = NewTable(
                "PodStavkaID", typeof(int),
                "StavkaTerminskogID", typeof(int),
                "TerminID", typeof(int),
                "Datum", typeof(DateTime),
                "BrojEmitiranja", typeof(int),
                "Komentar", typeof(string),
                "PosebnoPozicioniranje", typeof(bool),
                "PozicioniranjeKomentar", typeof(string),
                "PozicioniranjeTip", typeof(byte),
                "OriginalTerminID", typeof(int),
                "Gratis", typeof(int),
                "Cijena", typeof(decimal));

            foreach (TestStavka stavka in _stavke)
            {
                // Each sub-item links to its contract item through the shared id and carries the
                // stavka's termin.
                t.Rows.Add(stavka.Id, stavka.Id, stavka.TerminId, _datum, 1,
                    DBNull.Value, false, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
            }

            return t;
        }

        private DataTable BuildStavkePlana(object[] parameters)
        {
            DataTable t = NewTable(
                "StavkaPlanaID", typeof(int),
                "PlanEmitiranjaID", typeof(int),
                "Vrijeme", typeof(DateTime),
                "PodStavkaID", typeof(int),
                "Blok", typeof(byte),
                "ObjektID", typeof(int));

            foreach (TestStavka stavka in _stavke)
            {
                // Plan items carry the absolute start time computed in Load and the block number
                // counted within the termin.
                t.Rows.Add(stavka.Id, PlanEmitiranjaId, stavka.Vrijeme, stavka.Id, stavka.Blok, DBNull.Value);
            }

            return t;
        }

        private DataTable BuildEmitirano(object[] parameters)
        {
            // Always empty, so no plan item is reported as aired.
            return NewTable(
                "StavkaPlanaID", typeof(int),
                "VrijemeEmitiranja", typeof(DateTime));
        }

        private DataTable BuildSpotovi(object[] parameters)
        {
            DataTable t = NewTable(
                "SpotID", typeof(int),
                "SpotTitle", typeof(string),
                "SpotDuration", typeof(int),
                "PathName", typeof(string),
                "EOM", typeof(int));

            foreach (TestStavka stavka in _stavke)
            {
                // Spot id equals the SpotID that BuildStavkeTerminskog gives the same stavka.
                t.Rows.Add(stavka.Id, stavka.Naslov, stavka.Trajanje, stavka.Audio, DbValue(stavka.Eom));
            }

            return t;
        }

        private DataTable BuildPartneri(object[] parameters)
        {
            DataTable t = NewTable(
                "PartnerID", typeof(int),
                "Naziv", typeof(string));

            for (int i = 0; i < _partneri.Count; i++)
            {
                // Row i gets id i+1, matching the ids PartnerId handed out.
                t.Rows.Add(i + 1, _partneri[i]);
            }

            return t;
        }

        /// <summary>
        /// Arguments alternate column name and Type, e.g. ("Id", typeof(int), "Naziv",
        /// typeof(string)); an odd count or a wrong element type throws.
        /// </summary>
        private static DataTable NewTable(params object[] nameTypePairs)
        {
            DataTable t = new DataTable();
            for (int i = 0; i < nameTypePairs.Length; i += 2)
            {
                t.Columns.Add((string)nameTypePairs[i], (Type)nameTypePairs[i + 1]);
            }

            return t;
        }

        private static object DbValue(int? value)
        {
            // Maps a missing value to DBNull, which nullable DataTable columns accept.
            return value.HasValue ? (object)value.Value : DBNull.Value;
        }

        private static object NamedParameter(object[] parameters, string name)
        {
            // parameters is a flat list of alternating names and values, e.g. {"@Datum", d,
            // "@CompanyID", 5}. Names compare case-insensitively, the first match wins, a trailing
            // unpaired element is ignored, and an absent name yields null.
            for (int i = 0; i + 1 < parameters.Length; i += 2)
            {
                if (String.Equals(Convert.ToString(parameters[i], CultureInfo.InvariantCulture), name,
                        StringComparison.OrdinalIgnoreCase))
                {
                    return parameters[i + 1];
                }
            }

            return null;
        }

        private static string Shorten(string sql)
        {
            if (sql == null)
            {
                return "<null>";
            }

            return sql.Length > MaxSqlInLog ? sql.Substring(0, MaxSqlInLog) : sql;
        }

        private static string FormatParameters(object[] parameters)
        {
            return "[" + string.Join(", ", parameters.Select(FormatValue)) + "]";
        }

        private static string FormatValue(object value)
        {
            // null and DBNull both print as null.
            if (value == null || value is DBNull)
            {
                return "null";
            }

            if (value is DateTime)
            {
                // Invariant format keeps logged dates independent of the machine's culture.
                return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }

            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
