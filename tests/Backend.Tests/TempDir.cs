/*
 * Gives each test a fresh, uniquely named folder under the system temp path, builds file paths
 * inside it, and deletes it recursively on dispose, ignoring IO errors.
 */
using System;
using System.IO;

namespace Backend.Tests
{
    /// <summary>A folder of its own for one test, removed afterwards.</summary>
    public sealed class TempDir : IDisposable
    {
        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "bt-" + Guid.NewGuid().ToString("N"));
        public TempDir() { Directory.CreateDirectory(Path); }
        public string File(string name) => System.IO.Path.Combine(Path, name);
        public void Dispose() { try { Directory.Delete(Path, true); } catch (IOException) { } }
    }
}
