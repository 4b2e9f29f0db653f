/*
 * Rewrites paths with match;replace rules loaded from a text file, for building destination paths.
 * Rules pile up in one static sorted dictionary across loads until Clear. Substitute searches a
 * lowercased copy of the path, applies only the first rule that matches, and then collapses
 * doubled backslashes.
 */
namespace RenreTra;

using System;
using System.Collections.Generic;
using System.IO;

public static class DirSubstitution
{ /// StringComparer.OrdinalIgnoreCase can be used as well to have a case-insensitive sorting.
    /// <summary>
    /// Ordinal sorting sets the order in which Substitute tries the rules, so when several keys
    /// match, the ordinally smallest key wins, not the longest.
    /// </summary>
    private static readonly SortedDictionary<string, string> rules =
        new SortedDictionary<string, string>(StringComparer.Ordinal);

    // loads config file where lines with the format: [match];[replace]
    // example lines:  E:\NTFS\;F:\MEDIJI\
    // Matching is done case-insensitively. This is for generating destination path
    public static bool LoadConfigFromFile(string fileName)
    {
        try
        {
            if (!File.Exists(fileName)) return false;
            string[] lines = File.ReadAllLines(fileName);
            foreach (string line in lines)
            {
                int separator = line.IndexOf(';');
                if (separator == -1) continue;
                // Keys are lowercased here because Substitute searches a lowercased path. A
                // repeated key later in the file overwrites the earlier replacement.
                string match = line.Substring(0, separator).ToLowerInvariant();
                string replacement = line.Substring(separator + 1);
                rules[match] = replacement;
            }

            return true;
        }
        catch (IOException)
        {
            return false;
        }
    }

    public static string Substitute(string pathName)
    {
        if (string.IsNullOrEmpty(pathName)) return pathName;

        string pathNameToLower = pathName.ToLowerInvariant();

        foreach (var rule in rules)
        {
            int index = pathNameToLower.IndexOf(rule.Key, StringComparison.Ordinal);
            if (index == -1) continue;

            // Only the matched span is swapped and the rest keeps its case: with rule e:\ntfs\ ->
            // F:\MEDIJI\, the path E:\NTFS\Jingle.mp3 becomes F:\MEDIJI\Jingle.mp3.
            string result = pathName.Substring(0, index) + rule.Value + pathName.Substring(index + rule.Key.Length);

            // The search starts at index 1, so a UNC prefix of two backslashes at index 0 survives
            // while any later pair is reduced to one backslash.
            int dupIndex = result.IndexOf(@"\\", 1, StringComparison.Ordinal);
            while (dupIndex != -1)
            {
                result = result.Remove(dupIndex, 1);
                dupIndex = result.IndexOf(@"\\", 1, StringComparison.Ordinal);
            }

            return result;
        }

        return pathName;
    }

    public static void Clear() => rules.Clear();
}
