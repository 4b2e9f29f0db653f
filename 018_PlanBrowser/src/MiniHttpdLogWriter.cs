/*
 * Forwards text that MiniHttpd writes to the application's NLog log at Info level, prefixed
 * "MiniHttpd:". Each call to WriteLine, Write(string) or Write(char) becomes its own log entry.
 */
using MiniHttpd;
using NLog;
using System.IO;
using System.Text;

namespace PlanBrowser
{
    /// <summary>
    /// Prenosi MiniHttpd poruke u dnevnik aplikacije
    /// </summary>
    class MiniHttpdLogWriter : TextWriter
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        public override Encoding Encoding
        {
            get { return Encoding.UTF8; }
        }

        public override void WriteLine(string value)
        {
            Log.Info("MiniHttpd: {0}", value);
        }

        public override void Write(string value)
        {
            Log.Info("MiniHttpd: {0}", value);
        }

        public override void Write(char value)
        {
            Log.Info("MiniHttpd: {0}", value);
        }
    }
}
