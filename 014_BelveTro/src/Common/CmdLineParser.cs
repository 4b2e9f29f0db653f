/*
 * Matches each argument against the keys already in the caller's hashtable and overwrites those
 * entries with parsed values, so the table both names the accepted switches and carries their
 * defaults. The type of each default decides how a switch is read: a string or int default needs a
 * value after the value character, and a bool default must appear without one and becomes true.
 * Arguments matching no key are ignored, and the returned count covers only matched arguments.
 */
using System;
using System.Collections;

namespace BelveTro.Common
{
    /// <summary>
    /// Favorires command line style of command line arguments: 
    /// [/SwitchChar][switch][=][value]
    /// Order is unimportant, switches not present in input criteria will not be found.
    /// </summary>
    public class CmdLineParser
    {
        /// <summary>
        /// Prefix and separator are public fields, so a caller can change them before Parse; the
        /// value offset below is derived from their lengths.
        /// </summary>
        public string SwitchChar = "/";
        public string ValueChar = "=";

        /// <summary>
        /// Sets values in hashtable accordingly.
        /// </summary>
        /// <returns>Number of parsed switches</returns>
        public int Parse(string[] arguments, Hashtable parsed)
        {
            int parsedCount = 0;
            for (int i = 0; i < arguments.Length; i++)
            {
                foreach (string switchName in parsed.Keys)
                {
                    // Prefix match: with keys "v" and "verbose", the argument "/verbose" goes to
                    // whichever key the hashtable enumerates first.
                    if (arguments[i].StartsWith(SwitchChar + switchName))
                    {
                        if (arguments[i].StartsWith(SwitchChar + switchName + ValueChar))
                        {
                            if (parsed[switchName].GetType() == typeof(string))
                            {
                                // Example: "/out=log.txt" with key "out" skips 1 + 3 + 1 = 5
                                // characters and stores "log.txt".
                                parsed[switchName] = arguments[i].Substring(switchName.Length + SwitchChar.Length + ValueChar.Length);
                            }
                            else if (parsed[switchName].GetType() == typeof(int))
                            {
                                // int.Parse throws FormatException when the value text is not a
                                // number.
                                parsed[switchName] = int.Parse(arguments[i].Substring(switchName.Length + SwitchChar.Length + ValueChar.Length));
                            }
                        }
                        else
                        {
                            if (parsed[switchName].GetType() == typeof(bool))
                            {
                                parsed[switchName] = true;
                            }
                            else
                            {
                                throw new Exception("Invalid type for simple unvalued switch, must be bool!");
                            }
                        }
                        // The break stops at the first matching key, and it also keeps the loop
                        // from going on enumerating Keys after an entry was overwritten, which
                        // Hashtable rejects.
                        parsedCount++;
                        break;
                    }
                }
            }
            return parsedCount;
        }
    }
}
