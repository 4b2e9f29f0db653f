using System;
using System.IO;

namespace BelveTro.Common
{
    /// <summary>
    /// Loader/Saver of config files
    /// of form key=val, ' is used as comment character
    /// </summary>
    public class FileConfig : ConfigBase
    {
        private string _fileName;


        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="FileName">Name of the config file</param>
        public FileConfig(string FileName)
        {
            this._fileName = FileName;
        }

        /// <summary>
        /// Reads values from config file
        /// </summary>
        /// <param name="Key">Name of the value key</param>
        /// <returns>Readed value</returns>
        protected override string ReadValue(string Key)
        {
            // The key is the exact, case-sensitive text before the first '=', with no trimming, so
            // "a = 1" has key "a ". The value keeps any later '='. The first match wins, and a
            // missing file throws.
            StreamReader reader = new StreamReader(this._fileName);
            string buffer;
            string ret = null;

            while ((buffer = reader.ReadLine()) != null)
            {
                if (buffer.Length > 0 && buffer[0] != '\'')
                {
                    if (buffer.IndexOf('=') != -1)
                    {
                        string key = buffer.Substring(0, buffer.IndexOf('='));
                        string value = buffer.Substring(buffer.IndexOf('=') + 1);

                        if (Key == key)
                        {
                            ret = value;
                            break; // value found, break from loop and return
                        }
                    }
                }
            }

            reader.Close();
            return ret;
        }

        /// <summary>
        /// Write values to config file
        /// </summary>
        /// <param name="Key">Name of the value key</param>
        /// <param name="Value">Value to write</param>
        protected override void WriteValue(string Key, string Value)
        {
            // Rewrites the file through FileName.tmp. Every line with the key is replaced, and an
            // absent key is appended at the end. All other lines, comments included, are copied
            // unchanged.
            StreamReader reader = new StreamReader(this._fileName);
            StreamWriter writer = new StreamWriter(this._fileName + ".tmp", false);
            string buffer;
            bool found = false;

            while ((buffer = reader.ReadLine()) != null)
            {
                if (buffer.Length == 0 || buffer[0] == '\'')
                {
                    writer.WriteLine(buffer);
                    continue;
                }

                if (buffer.IndexOf('=') == -1)
                {
                    writer.WriteLine(buffer);
                    continue;
                }

                string key = buffer.Substring(0, buffer.IndexOf('='));

                if (Key == key)
                {
                    writer.WriteLine(Key + "=" + Value);
                    found = true;
                }
                else
                {
                    writer.WriteLine(buffer);
                }
            }
            reader.Close();

            if (found == false)
            {
                writer.WriteLine(Key + "=" + Value);
            }

            writer.Close();
            // File.Move fails if the target exists, hence the delete first. Between the two calls,
            // only the .tmp file holds the settings.
            File.Delete(this._fileName);
            File.Move(this._fileName + ".tmp", this._fileName);
        }
    }
}
