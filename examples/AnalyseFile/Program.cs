using System;
using BrimeTra.Analysis.Pipeline;
using BrimeTra.Analysis.Storage;

namespace BrimeTra.Analysis.Examples
{
    /// <summary>
    /// Example: analyses the audio file named on the command line and writes the result beside it
    /// as &lt;file&gt;.analysis.json, the file the player (007) reads its beats from.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Usage: AnalyseFile.exe <audio file>");
                return 2;
            }

            var result = new AnalysisPipeline().Analyze(args[0]);
            string jsonPath = args[0] + ".analysis.json";
            new JsonResultStorage().Save(jsonPath, result);

            Console.WriteLine(result.Success
                ? string.Format("{0}: {1:0.0} BPM, key {2} ({3}) -> {4}", args[0], result.Bpm, result.MusicalKey, result.CamelotCode, jsonPath)
                : string.Format("{0}: {1} -> {2}", args[0], result.ErrorMessage, jsonPath));
            return result.Success ? 0 : 1;
        }
    }
}
