/*
 * Loads one language's strings from language.dat into a static table and serves them by key.
 * LoadLanguage must run first: until a load creates the table, Text returns "" for every key and
 * Loaded is false.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;

namespace BelveTro.Common.LanguageManager
{
    public class LM
    {
        public LM()
        {
        }

        public static void LoadLanguage(string Language)
        {
            // An empty language, or "hr" while IgnoreCroatian is set (its default), returns at
            // once and leaves the current table untouched.
            if ((IgnoreCroatian && Language == "hr") || Language == "")
                return;

            StreamReader file = null;

            try
            {

                file = new StreamReader("language.dat", Encoding.Default);

                _stringMap = new Hashtable();

                string line;

                while ((line = file.ReadLine()) != null)
                {
                    if (line.Length == 0 || line.StartsWith("#") || !line.StartsWith(Language + "/"))
                        continue;

                    string key;

                    // For example, language "en" and the line "en/Save=Save file" give key "Save"
                    // and text "Save file". A key ends at the first '=', so the text may contain
                    // more of them. A matching line with no '=' throws, and loading stops but
                    // keeps the entries read so far.
                    string remaining = line.Substring(Language.Length + 1);
                    key = remaining.Substring(0, remaining.IndexOf('='));
                    string text = remaining.Substring(key.Length + 1);

                    // The first line for a key wins, and later duplicates are ignored.
                    if (!_stringMap.ContainsKey(key))
                        _stringMap.Add(key, text);
                }
            }
            catch { }
            finally
            {
                if (file != null)
                {
                    file.Close();
                }
            }
        }

        public static string Text(string Key)
        {
            if (_stringMap != null && _stringMap.ContainsKey(Key))
                return ((string) _stringMap[Key]).Replace('|', '\n');
            else
                return "";
        }

        static Hashtable _stringMap = null;

        public static bool Loaded
        {
            get
            {
                return _stringMap != null;
            }
        }

        static bool ignoreCroatian = true;
        public static bool IgnoreCroatian
        {
            get
            {
                return ignoreCroatian;
            }
            set
            {
                ignoreCroatian = value;
            }
        }

    }
}
