/*
 * Maps the application's settings object graph to and from a SQLite registry table of key and
 * value rows, and optionally a DataSet. A read scans every row and routes it by the second-to-last
 * backslash segment of its key to a top-level settings property, setting scalars through
 * reflection. Rows of the LibraryButtons and PlaylistFolders sections are buffered in an instance
 * dictionary until the scan ends, then grouped by index into lists. A write walks a section tree
 * reflectively and flattens list items into indexed keys that the read path regroups. Each
 * database call opens a short-lived connection, except that the reflective WriteSettings can reuse
 * one passed in, as its recursion does.
 */
using RenreTra;
using System;
using System.Collections.Generic;
using System.Data; // For DataSet
using System.Data.SQLite; // For SQLite functionality
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

using NLog;

namespace RenreTra.Settings
{
    public class SettingsDataAccess
    {
        /// <summary>
        /// Shared by all instances; only LogInvalidSettingValue writes to it, at warning level,
        /// when a stored value cannot be converted.
        /// </summary>
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        private readonly string connectionString; // Connection string for SQLite database
        /// <summary>
        /// Collects indexed entries across a read, keyed by section name. It is cleared at the
        /// start of each ReadSettings so earlier reads leave no entries behind.
        /// </summary>
        private Dictionary<string, List<KeyValuePair<string, string>>> dictIndexedEntries = new Dictionary<string, List<KeyValuePair<string, string>>>();

        /// <summary>
        /// Only the connection string is kept: the connection opened here is disposed at once, and
        /// each later method opens its own.
        /// </summary>
        public SettingsDataAccess(string connectionString)
        {
            this.connectionString = connectionString;

            // A new registry.db gets its table as SQLiteRegistry creates it.
            using (var connection = new SQLiteConnection(connectionString))
            {
                connection.Open();
                SQLiteRegistry.CreateTable(connection);
            }
        }

        /// <summary>
        /// Checks if the registry table is empty in the database. (return empty)
        /// </summary>
        /// <returns>True if the registry table is empty, false otherwise.</returns>
        public bool IsEmpty()
        {
            using (var connection = new SQLiteConnection(connectionString))
            {
                connection.Open();
                var command = new SQLiteCommand("SELECT COUNT(*) FROM registry", connection);
                // SQLite returns COUNT(*) as a 64-bit integer, so the scalar is unboxed as long;
                // unboxing it as int would throw InvalidCastException.
                long count = (long)command.ExecuteScalar();
                return count == 0;
            }
        }

        #region Read
        /// <summary>
        ///     Reads settings from the database and populates the provided BelveTroSettings object and/or DataSet object.
        /// </summary>
        /// <param name="ds">Optional parameter of DataSet object that will be populated with settings data.</param>
        /// <returns>An instance of BelveTroSettings that represents the read settings.</returns>
        public BelveTroSettings ReadSettings(DataSet? ds = null)
        {
            // Starts from a freshly constructed BelveTroSettings, so any property that no row sets
            // keeps whatever that constructor gives it, and rows with a null value or an unknown
            // section leave it untouched.
            BelveTroSettings settings = new BelveTroSettings();
            var propertyInfoMap = GetSettingsProperties();
            dictIndexedEntries.Clear();

            using (var connection = new SQLiteConnection(connectionString))
            {
                connection.Open();
                // SELECT * relies on column order: column 0 is read as the key and column 1 as the
                // value below.
                SQLiteCommand command = new SQLiteCommand("SELECT * FROM registry", connection);

                // List used to filter unwanted enumerations
                var skipEnumNames = new List<string>() { "ButtonNo", "PlaylistNo" };

                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string fullKey = reader.GetString(0);
                        // For Root\Section\Name the section is Section, and for
                        // LibraryButtons\Foo3 it is LibraryButtons; a key with no backslash gives
                        // an empty section, which is neither indexed nor a property name, so the
                        // row has no effect.
                        string subclassKey = GetSubclassKey(fullKey);

                        // Optimized check if property is enumerated (LibraryButtonsX or PlaylistFoldersX [X: 0-99])
                        bool isIndexedEntry = (subclassKey == "LibraryButtons" || subclassKey == "PlaylistFolders") &&
                                              !skipEnumNames.Contains(fullKey.Replace(subclassKey + "\\", ""));

                        // Check if the value is not (NULL)
                        if (!reader.IsDBNull(1))
                        {
                            // The cast requires the stored value to be text; typed conversion is
                            // deferred to ConvertRegistryValue once the target property is known.
                            var value = (string)reader.GetValue(1);

                            // Indexed rows cannot be applied one at a time because each field of
                            // an item arrives as a separate row, so they are buffered and turned
                            // into lists after the reader finishes; rows whose remaining name is
                            // ButtonNo or PlaylistNo are kept out of the buffer and take the
                            // scalar path.
                            if (isIndexedEntry)
                            {
                                HandleIndexedEntries(subclassKey, fullKey, value);
                            }
                            else if (propertyInfoMap.ContainsKey(subclassKey))
                            {
                                var propertyInfo = propertyInfoMap[subclassKey];
                                object? propertyObject = propertyInfo.GetValue(settings);

                                // A section still null on the fresh settings object is created
                                // with its parameterless constructor and attached before its first
                                // field is set, so later rows of the same section reuse that
                                // instance.
                                if (propertyObject == null)
                                {
                                    // Instantiate the complex type if null
                                    propertyObject = Activator.CreateInstance(propertyInfo.PropertyType);
                                    propertyInfo.SetValue(settings, propertyObject);
                                }

                                // The field name is the last key segment, matched case-sensitively
                                // against the section's public properties; a name with no matching
                                // property is ignored without error.
                                string propertyName = GetPropertyName(fullKey);
                                PropertyInfo? subPropertyInfo = GetPropertyInfo(propertyObject, propertyName);

                                if (subPropertyInfo != null)
                                {
                                    // A blank or unconvertible value comes back as null here
                                    // instead of throwing, so one bad row does not abort the whole
                                    // read.
                                    var convertedValue = ConvertRegistryValue(fullKey, value, subPropertyInfo.PropertyType);
                                    subPropertyInfo.SetValue(propertyObject, convertedValue);
                                }
                            }
                        }
                        else
                        {
                            // CLEAR ALL THE (NULL) VALUES
                            if (isIndexedEntry)
                            {
                                // A null value in an indexed row still creates its group, so the
                                // item stays in the list with that field empty instead of
                                // vanishing and moving every later item up one place.
                                HandleIndexedEntries(subclassKey, fullKey, string.Empty);
                            }
                            else
                                continue;
                        }
                    }
                }
            }

            // Runs after the reader and connection are closed, because a list can only be built
            // once every row of its section has been buffered.
            ProcessIndexedEntries(settings, dictIndexedEntries);

            if (ds != null)
            {
                // The DataSet is filled from the finished settings object, not from raw rows, so
                // it shows the same conversions and defaults the caller receives.
                FillDataSet(settings, ds);
            }

            return settings;
        }

        // Process the entries (List of LibraryButton and PlayListSettingItem)

        private void HandleIndexedEntries(string subclassKey, string key, string value)
        {
            // Creates the section's list on its first entry. The stored key keeps only what
            // follows the section name and backslash, so LibraryButtons\Foo3 becomes Foo3, which
            // the list builders later split into index and field name.
            if (!dictIndexedEntries.TryGetValue(subclassKey, out var entries))
            {
                entries = new List<KeyValuePair<string, string>>();
                dictIndexedEntries[subclassKey] = entries;
            }

            string strippedKey = key.Replace(subclassKey + "\\", "");
            entries.Add(new KeyValuePair<string, string>(strippedKey, value));

        }

        /// <summary>
        /// Applies each buffered section by name. The section must exist as a BelveTroSettings
        /// property and be non-null at this point, or its entries are discarded. Only
        /// LibraryButtons and PlaylistFolders have builders, and HandleIndexedEntries is only ever
        /// called for those two.
        /// </summary>
        private void ProcessIndexedEntries(BelveTroSettings settings, Dictionary<string, List<KeyValuePair<string, string>>> dictIndexedEntries)
        {
            foreach (var entry in dictIndexedEntries)
            {
                var propertyInfo = typeof(BelveTroSettings).GetProperty(entry.Key);

                if (propertyInfo != null)
                {
                    var propertyObject = propertyInfo.GetValue(settings);

                    if (propertyObject != null)
                    {
                        if (entry.Key == "LibraryButtons")
                        {
                            HandleLibraryButtons(propertyObject, entry.Value);
                        }
                        else if (entry.Key == "PlaylistFolders")
                        {
                            HandlePlaylistFolders(propertyObject, entry.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the button list from stripped keys such as Foo0, Bar0, Foo1. The first digit run
        /// is the item index and removing all digits gives the field name, so that example yields
        /// two buttons, the first with Foo and Bar set. Groups keep the order in which their first
        /// key was read, not numeric order, and the result replaces the section's whole list.
        /// </summary>
        private void HandleLibraryButtons(object propertyObject, List<KeyValuePair<string, string>> entries)
        {
            // The target is found by type, as the first public property of type
            // List<LibraryButton>; a section without one leaves the buffered entries unused.
            var targetList = propertyObject.GetType().GetProperties().FirstOrDefault(p => p.PropertyType == typeof(List<LibraryButton>));

            if (targetList != null)
            {
                var libraryButtonsList = new List<LibraryButton>();

                // A key without digits matches nothing and gets an empty index, so all such keys
                // fill one shared button.
                var groupedEntries = entries.GroupBy(x => Regex.Match(x.Key, @"\d+").Value);
                foreach (var entryGroup in groupedEntries)
                {
                    var libraryButton = new LibraryButton();

                    foreach (var entry in entryGroup)
                    {
                        var property = Regex.Replace(entry.Key, @"\d+", string.Empty);

                        // FadeOut is matched by prefix and parsed like the other int fields, so a
                        // non-numeric or empty value falls back.
                        if (entry.Key.StartsWith("FadeOut"))
                        {
                            libraryButton.FadeOut = Utils.SafeParse<int>(entry.Value);
                            continue;
                        }

                        // The digit-free name must equal a LibraryButton property exactly; unknown
                        // names are skipped.
                        var propertyInfoButton = typeof(LibraryButton).GetProperty(property);

                        if (propertyInfoButton != null)
                        {
                            // Only int and string fields are filled, and properties of any other
                            // type keep the values a new LibraryButton has.
                            if (propertyInfoButton.PropertyType == typeof(int))
                            {
                                propertyInfoButton.SetValue(libraryButton, Utils.SafeParse<int>(entry.Value));
                            }
                            else if (propertyInfoButton.PropertyType == typeof(string))
                            {
                                propertyInfoButton.SetValue(libraryButton, entry.Value);
                            }
                        }
                    }

                    libraryButtonsList.Add(libraryButton);
                }

                targetList.SetValue(propertyObject, libraryButtonsList);
            }
        }


        /// <summary>
        /// Builds PlayListSettingItem objects from keys whose index follows Caption or Folder. For
        /// PlaylistRadioCaption4, Caption starts at 13, so the group is the substring from 20,
        /// which is 4. PlaylistFolder4 has no Caption, Folder starts at 8, and the substring from
        /// 14 is also 4, so both keys fill one item. These are the names WriteSettings produces by
        /// appending the item index.
        /// </summary>
        private void HandlePlaylistFolders(object propertyObject, List<KeyValuePair<string, string>> entries)
        {
            var targetList = propertyObject.GetType().GetProperties().FirstOrDefault(p => p.PropertyType == typeof(List<PlayListSettingItem>));

            if (targetList != null)
            {
                var playListSettingItemsList = new List<PlayListSettingItem>();
                var groupedEntries = entries.GroupBy(x => x.Key.Substring(x.Key.LastIndexOf("Caption") > 0 ? x.Key.LastIndexOf("Caption") + 7 : x.Key.LastIndexOf("Folder") + 6));

                foreach (var entryGroup in groupedEntries)
                {
                    var playListSettingItem = new PlayListSettingItem();

                    foreach (var entry in entryGroup)
                    {
                        // Any key containing Caption sets PlaylistRadioCaption and every other key
                        // sets PlaylistFolder, with the value stored as text without conversion.
                        var property = entry.Key.Contains("Caption") ? "PlaylistRadioCaption" : "PlaylistFolder";
                        var propertyInfo = typeof(PlayListSettingItem).GetProperty(property);

                        if (propertyInfo != null)
                        {
                            propertyInfo.SetValue(playListSettingItem, entry.Value);
                        }
                    }

                    playListSettingItemsList.Add(playListSettingItem);
                }

                targetList.SetValue(propertyObject, playListSettingItemsList);
            }
        }

        // Extracts the settings properties from BelveTroSettings into a dictionary object
        private Dictionary<string, PropertyInfo> GetSettingsProperties()
        {
            // Only public instance properties are mapped, keyed by exact, case-sensitive name;
            // this is how registry section names and DataSet table names are matched to settings
            // sections.
            var properties = typeof(BelveTroSettings).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            var dictionary = new Dictionary<string, PropertyInfo>();
            foreach (var prop in properties)
            {
                dictionary[prop.Name] = prop;
            }
            return dictionary;
        }

        // Universal methods that can be used to get specific subclassKey
        public string GetSubclassKey(string fullKey)
        {
            // Takes the second-to-last segment: A\B\C gives B, A\B gives A, and a key with no
            // backslash gives an empty string. Because it counts from the end, the section is
            // found whether or not the key carries leading path segments.
            var parts = fullKey.Split('\\');
            if (parts.Length >= 2)
            {
                return parts[parts.Length - 2];
            }
            return string.Empty;
        }

        private string GetPropertyName(string fullKey)
        {
            // With no backslash LastIndexOf returns -1 and Substring(0) returns the whole string,
            // so WriteSettings can pass a bare property name through here unchanged.
            var lastIndex = fullKey.LastIndexOf('\\');
            return fullKey.Substring(lastIndex + 1);
        }

        private PropertyInfo? GetPropertyInfo(object instance, string propertyName)
        {
            // Case-sensitive lookup on the runtime type of the section object, which can be a
            // subclass of the declared property type.
            return instance.GetType().GetProperty(propertyName);
        }

        private object? ConvertValue(byte[] value, Type targetType)
        {
            if (targetType == typeof(string))
                return Encoding.UTF8.GetString(value)?.Replace("'\0", "");

            if (targetType.IsEnum) // Check if the target type is any enumerated type
                return Enum.ToObject(targetType, BitConverter.ToInt32(value, 0));

            if (targetType == typeof(bool))
                return BitConverter.ToBoolean(value, 0);

            if (targetType == typeof(int))
                return BitConverter.ToInt32(value, 0);

            if (targetType == typeof(long))
                return BitConverter.ToInt64(value, 0);

            throw new NotSupportedException($"Data type {targetType} is not supported.");
        }
        #endregion

        #region Write
        /// <summary>
        /// An explicit settings object wins over the DataSet, which is converted only when no
        /// settings are passed. Excluded tables are skipped during that conversion, leaving their
        /// sections as a new BelveTroSettings has them. With both null nothing is written, because
        /// the overload below returns on null.
        /// </summary>
        public void WriteSettings(DataSet? ds = null, BelveTroSettings settings = null,
                          IEnumerable<string> excludedTables = null)
        {
            if (settings == null && ds != null)
            {
                settings = ConvertFromDs(ds, excludedTables);
            }

            // The single BelveTroSettings argument resolves to the reflective BaseSettings
            // overload below.
            WriteSettings(settings);
        }

        // This can be used to write all values of the subclass
        public void WriteSettings(BaseSettings? subclassInstance, SQLiteConnection conn = null)
        {
            // A null section writes nothing, and this includes a null nested section met during
            // recursion.
            if (subclassInstance == null) return;

            var properties = subclassInstance.GetType().GetProperties();

            // A connection passed in is reused and left open for its owner. Only a connection
            // created here is captured in ownedConnection and disposed when this call returns, so
            // recursive calls share one connection without closing it.
            SQLiteConnection connection = conn ?? new SQLiteConnection(connectionString);
            using var ownedConnection = conn == null ? connection : null;
            if (connection.State != ConnectionState.Open)
                connection.Open();

            // Loop through all the properties in the subclass & write them into db
            foreach (var property in properties)
            {
                // Key is the section's own registry path, used to build every key below, not a
                // value to store.
                if (property.Name == "Key") continue;

                // A property whose type derives from BaseSettings is written under its own Key,
                // not the parent's, through the same connection.
                if (property.PropertyType.IsSubclassOf(typeof(BaseSettings)))
                {
                    // It's a nested subclass, call WriteSettings recursively with the existing connection
                    WriteSettings(property.GetValue(subclassInstance) as BaseSettings, connection);
                }
                else if (property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof(List<>))
                {

                    // If the property is a collection (List), iterate over its items - not optimal, but better then +/-300 lines of code

                    var collection = property.GetValue(subclassInstance) as System.Collections.IEnumerable;
                    // i is the item's position in the list, starting at 0, and becomes the index
                    // in each of its keys; HandleLibraryButtons and HandlePlaylistFolders later
                    // group on that index.
                    int i = 0;
                    foreach (var item in collection)
                    {
                        foreach (var subProperty in item.GetType().GetProperties())
                        {
                            // Get the original name of the property
                            string originalName = subProperty.Name;

                            // Define the position to insert the index (After "Button" if present, else append at the end)
                            string insertAfter = "Button";
                            string indexedName;
                            // The index goes right after the first Button in the name, otherwise
                            // at the end. For item 2, FooButtonBar becomes FooButton2Bar and
                            // FadeOut becomes FadeOut2. Reading removes the digits again to
                            // recover the property name.
                            if (originalName.Contains(insertAfter))
                            {
                                int insertPosition = originalName.IndexOf(insertAfter) + insertAfter.Length;
                                indexedName = originalName.Insert(insertPosition, i.ToString());
                            }
                            else
                            {
                                indexedName = originalName + i.ToString();
                            }

                            // Create the modified registry key path
                            string modifiedFullKey = subclassInstance.Key + "\\" + indexedName;

                            // Get the value and write it to the database
                            var value = subProperty.GetValue(item);
                            // Each field of each item is its own row, and all fields of one item
                            // share the same index.
                            SQLiteRegistry.WriteDbRegistryValue(connection, modifiedFullKey, value);
                        }
                        i++;
                    }

                    continue;
                }
                else
                {
                    // For non-subclass properties, write the value directly
                    string fullKey = subclassInstance.Key + "\\" + GetPropertyName(property.Name);
                    // Scalars are written under section Key plus property name with the raw
                    // property value; turning it into a stored form is left to SQLiteRegistry.
                    var value = property.GetValue(subclassInstance);
                    SQLiteRegistry.WriteDbRegistryValue(connection, fullKey, value);
                }
            }
        }
        #endregion

        #region LiteSetting
        /// <summary>
        /// Writes one scalar property of a section through a fresh connection and returns
        /// SQLiteRegistry's result. The checks throw before any database work, in this order: null
        /// section, blank or Key name, missing or unreadable public property, a type other than
        /// int, string or byte[], and a section without a Key.
        /// </summary>
        public bool WriteSetting(BaseSettings? subclassInstance, string propertyName)
        {
            if (subclassInstance == null)
                throw new ArgumentNullException(nameof(subclassInstance));

            if (string.IsNullOrWhiteSpace(propertyName) || propertyName == "Key")
                throw new ArgumentException("Potrebno je navesti skalarnu postavku.", nameof(propertyName));

            var property = subclassInstance.GetType().GetProperty(
                propertyName,
                BindingFlags.Public | BindingFlags.Instance);

            if (property == null || !property.CanRead)
                throw new ArgumentException($"Postavka '{propertyName}' ne postoji u sekciji '{subclassInstance.GetType().Name}'.", nameof(propertyName));

            Type propertyType = property.PropertyType;

            if (propertyType != typeof(int) &&
                propertyType != typeof(string) &&
                propertyType != typeof(byte[]))
            {
                throw new NotSupportedException($"Postavka '{propertyName}' nije podrzani skalarni registry tip.");
            }

            if (string.IsNullOrWhiteSpace(subclassInstance.Key))
                throw new InvalidOperationException("Settings sekcija nema registry kljuc.");

            // The key is built exactly as the bulk write builds it: section Key plus property
            // name.
            string fullKey = subclassInstance.Key + "\\" + GetPropertyName(property.Name);
            object? value = property.GetValue(subclassInstance);

            using (var connection = new SQLiteConnection(connectionString))
            {
                connection.Open();
                return SQLiteRegistry.WriteDbRegistryValue(connection, fullKey, value);
            }
        }

        /// <summary>
        /// Loads one scalar property from the table into the section object, with the same checks
        /// as WriteSetting except that the property must be writable. It returns false and leaves
        /// the property untouched when no row has the key. Otherwise it sets the property and
        /// returns true, even when the stored value was null or could not be converted and null was
        /// assigned.
        /// </summary>
        public bool ReadSetting(BaseSettings? subclassInstance, string propertyName)
        {
            if (subclassInstance == null)
                throw new ArgumentNullException(nameof(subclassInstance));

            if (string.IsNullOrWhiteSpace(propertyName) || propertyName == "Key")
                throw new ArgumentException("Potrebno je navesti skalarnu postavku.", nameof(propertyName));

            var property = subclassInstance.GetType().GetProperty(
                propertyName,
                BindingFlags.Public | BindingFlags.Instance);

            if (property == null || !property.CanWrite)
                throw new ArgumentException($"Postavka '{propertyName}' ne postoji u sekciji '{subclassInstance.GetType().Name}'.", nameof(propertyName));

            Type propertyType = property.PropertyType;

            if (propertyType != typeof(int) &&
                propertyType != typeof(string) &&
                propertyType != typeof(byte[]))
            {
                throw new NotSupportedException($"Postavka '{propertyName}' nije podrzani skalarni registry tip.");
            }

            if (string.IsNullOrWhiteSpace(subclassInstance.Key))
                throw new InvalidOperationException("Settings sekcija nema registry kljuc.");

            // The stored key omits the leading SOFTWARE\\BelveTro\\ part of the section path, so
            // it is stripped before the lookup.
            string fullKey = (subclassInstance.Key + "\\" + GetPropertyName(property.Name)).Replace("SOFTWARE\\BelveTro\\", string.Empty);

            using (var connection = new SQLiteConnection(connectionString))
            {
                connection.Open();

                using var command = connection.CreateCommand();
                command.CommandText = "SELECT value FROM registry WHERE key = @key LIMIT 1";
                // The key is bound as a parameter, so quotes or backslashes in section or property
                // names need no escaping.
                command.Parameters.AddWithValue("@key", fullKey);

                using var reader = command.ExecuteReader();

                if (!reader.Read())
                {
                    return false;
                }

                object? value = reader.IsDBNull(0) ? null : reader.GetValue(0);
                // byte[] values are assigned as read; for int and string, ConvertRegistryValue
                // gives null instead of throwing, so a stored abc for an int property assigns
                // null.
                object? convertedValue = propertyType == typeof(byte[])
                    ? value
                    : ConvertRegistryValue(fullKey, value, propertyType);
                property.SetValue(subclassInstance, convertedValue);

                return true;
            }
        }

        // Converts a value into its byte representation
        private byte[]? ConvertToBytes(object? value)
        {
            if (value == null) return null;

            var valueType = value.GetType();

            if (valueType == typeof(int))
                return BitConverter.GetBytes((int)value);

            if (valueType == typeof(uint))
                return BitConverter.GetBytes((uint)value);

            if (valueType == typeof(long))
                return BitConverter.GetBytes((long)value);

            if (valueType == typeof(ulong))
                return BitConverter.GetBytes((ulong)value);

            if (valueType == typeof(short))
                return BitConverter.GetBytes((short)value);

            if (valueType == typeof(ushort))
                return BitConverter.GetBytes((ushort)value);

            if (valueType == typeof(byte))
                return new[] { (byte)value };

            if (valueType == typeof(sbyte))
                return new[] { (byte)(sbyte)value };

            if (valueType == typeof(float))
                return BitConverter.GetBytes((float)value);

            if (valueType == typeof(double))
                return BitConverter.GetBytes((double)value);

            if (valueType == typeof(bool))
                return BitConverter.GetBytes((bool)value);

            if (valueType == typeof(string))
                return Encoding.UTF8.GetBytes((string)value);

            return null;
        }
        #endregion

        #region DataSetRegion
        // Fills the provided DataSet with data from the specified settings object.
        private void FillDataSet(BelveTroSettings settings, DataSet ds)
        {
            if (ds == null)
            {
                throw new ArgumentNullException(nameof(ds));
            }

            // GetSettingsProperties() returns a dictionary mapping table names to their PropertyInfo
            var propertySettings = GetSettingsProperties();

            // Each non-null top-level section gets a table named after its property. Finally
            // AcceptChanges marks every row unchanged, so the filled set starts with no pending
            // edits.
            foreach (var propertyInfo in propertySettings)
            {
                if (propertyInfo.Key == "Key")
                {
                    // Skip default Key property
                    continue;
                }

                string tableName = propertyInfo.Key;
                // Ensure a value and proceed only if the value is not null
                object? settingsSubObject = propertyInfo.Value.GetValue(settings);

                if (settingsSubObject != null)
                {
                    // Check if the table already exists; create it if it doesn't
                    DataTable dataTable;
                    // An existing table of that name is reused: list sections append their rows
                    // after any already there, while other sections overwrite row 0.
                    if (ds.Tables.Contains(tableName))
                    {
                        dataTable = ds.Tables[tableName];
                    }
                    else
                    {
                        dataTable = new DataTable(tableName);
                        ds.Tables.Add(dataTable);
                    }

                        // List sections become one row per item, and other sections a single row
                        // with one column per property.
                        if (tableName == "LibraryButtons" || tableName == "PlaylistFolders")
                        {
                            // The first generic List property of the section supplies the items; a
                            // section without one adds no rows.
                            PropertyInfo? buttonProperty = settingsSubObject.GetType().GetProperties().FirstOrDefault(p => p.PropertyType.IsGenericType &&
                                                                                                    p.PropertyType.GetGenericTypeDefinition() == typeof(List<>));

                            if (buttonProperty != null)
                            {
                                var propertyValues = buttonProperty.GetValue(settingsSubObject) as System.Collections.IEnumerable;
                                int i = 0;

                                foreach (var item in propertyValues)
                                {
                                    DataRow row = dataTable.NewRow();

                                    foreach (PropertyInfo property in item.GetType().GetProperties())
                                    {
                                        // Fix column names for "LibraryButtonX" where X is a number! (non-standard naming)
                                        string columnName = null;

                                        // Button column names get X before the second capital
                                        // letter, so HotKey becomes HotXKey, because TakeWhile
                                        // keeps the leading capital and the lowercase letters up
                                        // to the next capital. FadeOut and every PlaylistFolders
                                        // property just get X appended, as in PlaylistFolderX.
                                        // ConvertFromDs removes every X to map columns back.
                                        if (tableName == "LibraryButtons" && property.Name != "FadeOut")
                                        {
                                            string initialPart = new string(property.Name.TakeWhile(c => !char.IsUpper(c) || property.Name.IndexOf(c) == 0).ToArray());
                                            string remainingPart = property.Name.Substring(initialPart.Length);
                                            columnName = initialPart + "X" + remainingPart;
                                        }
                                        else columnName = property.Name + "X";

                                        if (!dataTable.Columns.Contains(columnName))
                                        {
                                            // Columns are added on first use and typed with the
                                            // property's declared type.
                                            DataColumn column = new DataColumn(columnName, property.PropertyType);
                                            dataTable.Columns.Add(column);
                                        }
                                        row[columnName] = property.GetValue(item);
                                    }

                                    // The ButtonNo or PlaylistNo column is never created here, so
                                    // it must already exist in ds, or the row assignment throws
                                    // ArgumentException; it receives the item's 0-based list
                                    // position.
                                    var buttonNoColumn = tableName == "LibraryButtons" ? "ButtonNo" : "PlaylistNo";
                                    row[buttonNoColumn] = i;
                                    dataTable.Rows.Add(row);
                                    i++;
                                }
                            }
                        }
                        else
                        {
                            // Add columns for each property in the settings object
                            foreach (var property in settingsSubObject.GetType().GetProperties())
                            {
                                var propertyName = property.Name;
                                if (!dataTable.Columns.Contains(propertyName))
                                {
                                    var column = new DataColumn(propertyName, property.PropertyType);
                                    dataTable.Columns.Add(column);
                                }

                                // Ensure there's at least one row to set the data
                                if (dataTable.Rows.Count == 0)
                                {
                                    dataTable.Rows.Add(dataTable.NewRow());
                                }

                                // Only row 0 is ever written for these sections, so filling an
                                // existing table overwrites its first row.
                                dataTable.Rows[0][propertyName] = property.GetValue(settingsSubObject);
                            }
                        }
                }
            }

            // Accept changes in the DataSet
            ds.AcceptChanges();
        }

        /// <summary>
        /// Builds a new BelveTroSettings from tables whose names match its properties. Unmatched
        /// and excluded tables are ignored, and sections with no table keep what the constructor
        /// gives them. Each matched table replaces its section with a fresh instance, so a property
        /// with no column takes that instance's default. Unlike the registry read, Convert errors
        /// here are not caught and reach the caller.
        /// </summary>
        public BelveTroSettings ConvertFromDs(DataSet ds, IEnumerable<string> excludedTables = null)
        {
            if (ds == null)
            {
                throw new ArgumentNullException(nameof(ds));
            }

            BelveTroSettings settingsInstance = new BelveTroSettings();

            var settingsProperties = GetSettingsProperties(); // Dictionary<string, PropertyInfo>

            foreach (DataTable table in ds.Tables)
            {
                // Skip excluded tables
                if (excludedTables != null && excludedTables.Contains(table.TableName))
                    continue;

                string tableName = table.TableName;

                if (settingsProperties.TryGetValue(tableName, out var propertyInfo))
                {
                    Type propertyType = propertyInfo.PropertyType;
                    object propertyInstance = Activator.CreateInstance(propertyType);

                    // Special handling for specific tables
                    if (table.TableName == "LibraryButtons")
                    {
                        // Only the Buttons property is filled; if the section type has none, the
                        // null-conditional set drops the built list.
                        var buttonsProp = propertyType.GetProperty("Buttons");
                        var buttonsList = new List<LibraryButton>();

                        foreach (DataRow row in table.Rows)
                        {
                            var button = new LibraryButton();

                            foreach (DataColumn col in table.Columns)
                            {
                                // Removing every X reverses FillDataSet's naming, so HotXKey maps
                                // back to HotKey. A property whose own name contains X would not
                                // be found, and columns with no matching property are skipped.
                                string propName = col.ColumnName.Replace("X", ""); // LBHotKey1 -> LBHotKey
                                var prop = typeof(LibraryButton).GetProperty(propName);

                                if (prop != null)
                                {
                                    // Each cell is converted to the property's type. A DBNull cell
                                    // gives null, and so does a type outside ConvertValue's list,
                                    // such as byte[] or an enum.
                                    prop.SetValue(button, ConvertValue(row[col], prop.PropertyType));
                                }
                            }

                            buttonsList.Add(button);
                        }

                        buttonsProp?.SetValue(propertyInstance, buttonsList);
                    }
                    else if (table.TableName == "PlaylistFolders")
                    {
                        // Mirrors the button branch, with rows becoming PlayListSettingItem
                        // objects in the Items property.
                        var itemsProp = propertyType.GetProperty("Items");
                        var itemsList = new List<PlayListSettingItem>();

                        foreach (DataRow row in table.Rows)
                        {
                            var item = new PlayListSettingItem();

                            foreach (DataColumn col in table.Columns)
                            {
                                string propName = col.ColumnName.Replace("X", "");
                                var prop = typeof(PlayListSettingItem).GetProperty(propName);

                                if (prop != null)
                                {
                                    prop.SetValue(item, ConvertValue(row[col], prop.PropertyType));
                                }
                            }

                            itemsList.Add(item);
                        }

                        itemsProp?.SetValue(propertyInstance, itemsList);
                    }
                    else
                    {
                        // Generic case for single DataRow-based settings
                        foreach (DataColumn col in table.Columns)
                        {
                            var prop = propertyType.GetProperty(col.ColumnName);
                            // Only the first row is read, and a DBNull cell leaves the fresh
                            // instance's value in place instead of setting null.
                            if (prop != null && prop.CanWrite && table.Rows.Count > 0)
                            {
                                var raw = table.Rows[0][col];
                                if (raw != null && raw != DBNull.Value)
                                {
                                    var converted = ConvertValue(raw, prop.PropertyType);
                                    prop.SetValue(propertyInstance, converted);
                                }
                            }
                        }
                    }

                    // The new section object replaces whatever the settings instance held for that
                    // property.
                    propertyInfo.SetValue(settingsInstance, propertyInstance);
                }
            }

            return settingsInstance;
        }

        // Converts registry values to the target type if possible. If conversion fails, uses default value.
        private static object? ConvertRegistryValue(string key, object? value, Type targetType)
        {
            // Whitespace-only text for a non-string type is rejected and logged before any
            // conversion; for string targets it is kept as is.
            if (targetType != typeof(string) && value is string stringValue && string.IsNullOrWhiteSpace(stringValue))
            {
                LogInvalidSettingValue(key, stringValue, targetType);
                return null; // uses default in SettingsSection.AssignReadProperty
            }

            // For an int target, abc raises FormatException and 3000000000 raises
            // OverflowException; both are logged and become null. Exceptions of other types are
            // not caught.
            try
            {
                return ConvertValue(value, targetType);
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is InvalidCastException)
            {
                LogInvalidSettingValue(key, value, targetType);

                return null; // uses default in SettingsSection.AssignReadProperty
            }
        }

        /// <summary>
        /// Logs the key, the rejected value and the target type name at warning level.
        /// </summary>
        private static void LogInvalidSettingValue(string key, object? value, Type targetType)
        {
            Log.Warn("SettingValue: postavka {0} vrijednost '{1}' nije valjana za tip {2}, ostaje zadana vrijednost",
                key, value, targetType.Name);
        }

        /// <summary>
        /// Converts through System.Convert, so strings are parsed with the current culture and a
        /// double bound for an integer type is rounded to nearest, ties to even. A bool accepts
        /// only True or False text, in any case, or a number. Null and DBNull give null, and so
        /// does any type not listed, enums included.
        /// </summary>
        private static object? ConvertValue(object? value, Type targetType)
        {
            if (value == null || value == DBNull.Value)
            {
                return null;
            }

            if (targetType == typeof(int)) return Convert.ToInt32(value);
            if (targetType == typeof(uint)) return Convert.ToUInt32(value);
            if (targetType == typeof(long)) return Convert.ToInt64(value);
            if (targetType == typeof(ulong)) return Convert.ToUInt64(value);
            if (targetType == typeof(short)) return Convert.ToInt16(value);
            if (targetType == typeof(ushort)) return Convert.ToUInt16(value);
            if (targetType == typeof(byte)) return Convert.ToByte(value);
            if (targetType == typeof(sbyte)) return Convert.ToSByte(value);
            if (targetType == typeof(float)) return Convert.ToSingle(value);
            if (targetType == typeof(double)) return Convert.ToDouble(value);
            if (targetType == typeof(bool)) return Convert.ToBoolean(value);
            if (targetType == typeof(string)) return Convert.ToString(value);

            return null;
        }
        #endregion
    }
}
