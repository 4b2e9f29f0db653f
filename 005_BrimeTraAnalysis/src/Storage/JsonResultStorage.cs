/*
 * Saves one analysis result as indented JSON, leaving null properties out, and loads it back. Load
 * uses default serializer settings, so properties left out on save keep their default values.
 */
using System;
using System.IO;
using System.Text;
using BrimeTra.Analysis.Results;
using Newtonsoft.Json;

namespace BrimeTra.Analysis.Storage
{
    public sealed class JsonResultStorage
    {
        /// <summary>
        /// Shared by every Save on this instance; null values such as missing chroma arrays are
        /// skipped.
        /// </summary>
        private readonly JsonSerializerSettings _settings = new JsonSerializerSettings
        {
            Formatting = Newtonsoft.Json.Formatting.Indented,
            NullValueHandling = NullValueHandling.Ignore
        };

        public void Save(string path, AudioAnalysisResult result)
        {
            if (path == null) throw new ArgumentNullException("path");
            if (result == null) throw new ArgumentNullException("result");

            string directory = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            string json = JsonConvert.SerializeObject(result, _settings);
            // Overwrites any existing file at the path.
            File.WriteAllText(path, json, Encoding.UTF8);
        }

        public AudioAnalysisResult Load(string path)
        {
            if (path == null) throw new ArgumentNullException("path");
            // A missing file and JSON that deserializes to null both throw instead of returning
            // null; for example, a file containing only null does this.
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Analysis JSON not found.", path);
            }

            string json = File.ReadAllText(path, Encoding.UTF8);
            var result = JsonConvert.DeserializeObject<AudioAnalysisResult>(json);
            if (result == null)
            {
                throw new InvalidOperationException("Failed to deserialize AudioAnalysisResult from JSON.");
            }

            return result;
        }
    }
}
