/*
 * Loads prefix rewrite rules from a text file once and then rewrites paths with them. LoadFromFile
 * parses the file into an ordered rule list and falls back to an empty replacer for a blank path,
 * a missing file or any read error, so callers always receive an instance. Apply tries the rules
 * in file order and rewrites the path with the first one whose left prefix matches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NLog;

namespace PlanBrowser
{
    /// <summary>
    /// Applies production->development path prefix replacement using a rules text file.
    /// Only handles simple prefix replacement.
    ///
    /// If the replacement file does not exist, all paths are returned unchanged.
    ///
    /// File format: each non-empty, non-#, non-// line must be: LeftPrefix;RightPrefix
    /// Example:
    /// \\server\share\Plans;Q:\
    /// </summary>
    internal sealed class PathReplacer
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// One parsed line; LineNumber is 1-based and appears in the log entries for loading and
        /// applying.
        /// </summary>
        internal sealed class Rule
        {
            public string LeftPrefix;
            public string RightPrefix;
            public int LineNumber;
            public string OriginalLine;
        }

        private readonly List<Rule> _rules;

        private PathReplacer(List<Rule> rules)
        {
            _rules = rules ?? new List<Rule>();
        }

        /// <summary>
        /// Builds a fresh rule-less instance on every access, so no shared list is handed out.
        /// </summary>
        public static PathReplacer Empty
        {
            get { return new PathReplacer(new List<Rule>()); }
        }

        public bool HasRules
        {
            get { return _rules != null && _rules.Count > 0; }
        }

        public IReadOnlyList<Rule> Rules
        {
            get { return _rules; }
        }

        /// <summary>
        /// Loads rules from a specific file path.
        /// </summary>
        /// <param name="filePath">Path to the replacements file</param>
        /// <returns>PathReplacer with loaded rules, or Empty if file doesn't exist</returns>
        public static PathReplacer LoadFromFile(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
            {
                Log.Info("PathReplacer: no file path provided - using empty rules");
                return Empty;
            }

            try
            {
                if (!File.Exists(filePath))
                {
                    Log.Warn("PathReplacer: rules file does not exist: {0}", filePath);
                    return Empty;
                }

                List<Rule> rules = new List<Rule>();
                string[] lines = File.ReadAllLines(filePath);
                for (int i = 0; i < lines.Length; i++)
                {
                    string raw = lines[i];
                    string line = raw == null ? "" : raw.Trim();
                    // Lines are trimmed first, so indented comments and blank lines containing
                    // only spaces are skipped too.
                    if (line.Length == 0 || line.StartsWith("#") || line.StartsWith("//"))
                    {
                        continue;
                    }

                    // Splits at the first semicolon only; any later semicolons remain part of the
                    // right prefix.
                    int semi = line.IndexOf(';');
                    if (semi < 0)
                    {
                        Log.Warn("PathReplacer: invalid rule (missing ';') at line {0}: {1}", i + 1, raw);
                        continue;
                    }

                    string left = line.Substring(0, semi).Trim();
                    string right = line.Substring(semi + 1).Trim();

                    if (left.Length == 0 || right.Length == 0)
                    {
                        Log.Warn("PathReplacer: invalid rule (empty left/right) at line {0}: {1}", i + 1, raw);
                        continue;
                    }

                    rules.Add(new Rule
                    {
                        LeftPrefix = left,
                        RightPrefix = right,
                        LineNumber = i + 1,
                        OriginalLine = raw
                    });
                }

                Log.Info("PathReplacer: loaded {0} rules from {1}", rules.Count, filePath);
                foreach (Rule r in rules)
                {
                    Log.Info("PathReplacer rule line {0}: '{1}' -> '{2}'", r.LineNumber, r.LeftPrefix, r.RightPrefix);
                }

                return new PathReplacer(rules);
            }
            catch (Exception ex)
            {
                // Any I/O or access failure while reading yields an empty replacer, so a bad rules
                // file turns replacement off instead of stopping the caller.
                Log.Error(ex, "PathReplacer: failed to load rules from file: {0}", filePath);
                Log.Error(ex.ToString());
                return Empty;
            }
        }

        /// <summary>
        /// The first matching prefix wins. Matching ignores case and works on plain text, not path
        /// segments: with rule P:\Old;Q:\New, p:\old\x.mp3 becomes Q:\New\x.mp3 and P:\Oldies\y
        /// becomes Q:\Newies\y.
        /// </summary>
        public string Apply(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }

            if (!HasRules)
            {
                return path;
            }

            for (int i = 0; i < _rules.Count; i++)
            {
                Rule r = _rules[i];
                if (r == null) continue;

                if (path.StartsWith(r.LeftPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    string rest = path.Substring(r.LeftPrefix.Length);
                    string result = r.RightPrefix + rest;

                    // A rule whose right side differs only in letter case still rewrites the path
                    // but writes no log entry.
                    if (!string.Equals(result, path, StringComparison.OrdinalIgnoreCase))
                    {
                        Log.Info("PathReplacer: applied rule line {0}: '{1}' -> '{2}'", r.LineNumber, path, result);
                    }

                    return result;
                }
            }

            // No change
            return path;
        }
    }
}
