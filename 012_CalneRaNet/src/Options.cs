using CommandLine;

namespace CalneRaNet
{
    /// <summary>
    /// Command line arguments. Program and SingleInstanceManager read them after
    /// ParseArguments; a second instance sends them to the first, which parses them again.
    /// </summary>
    public class Options
    {
        /// <summary>
        /// DataPaths reads the profile straight from the arguments ("-profile NAME" or "--profile NAME").
        /// The short name 'p' is there so the parser also takes the single-dash form: it then reads
        /// "-profile" as -p with the rest of the word, and the profile name stays a free value.
        /// </summary>
        [Option('p', "profile", HelpText = "Profil podataka (čita ga DataPaths).")]
        public string Profile { get; set; }

        [Option("config", HelpText = "Putanja do registry.db s postavkama.")]
        public string Config { get; set; }

        [Option("fireexplorer", HelpText = "Pokreće FireExplorer (preglednik datoteka) umjesto CalneRa knjižnice.")]
        public bool FireExplorer { get; set; }

        [Option("startingdir", HelpText = "Početni direktorij FireExplorera.")]
        public string StartingDir { get; set; }

        [Option("limitdir", HelpText = "Direktorij iznad kojeg FireExplorer ne ide.")]
        public string LimitDir { get; set; }

        [Option("test-hook-clipboard", HelpText = "Headless test hook clipboarda.")]
        public bool TestHookClipboard { get; set; }

        [Option("test-soundx", HelpText = "Headless test .soundx AudioIndexa za zadanu datoteku ili direktorij.")]
        public string TestSoundx { get; set; }

        [Option("audio-latency-batch", HelpText = "Headless mjerenje latencije dekodiranja za video datoteke u direktoriju.")]
        public string AudioLatencyBatch { get; set; }

        [Option("alb-out", HelpText = "CSV izlaz za --audio-latency-batch.")]
        public string AlbOut { get; set; }

        [Option("alb-max-files", Default = 0, HelpText = "Najviše datoteka za --audio-latency-batch (0 = sve).")]
        public int AlbMaxFiles { get; set; }

        [Option("alb-sustain-sec", Default = 30, HelpText = "Sekunde kontinuiranog dekodiranja za --audio-latency-batch.")]
        public int AlbSustainSec { get; set; }

        [Option("audition-stall-test", HelpText = "Headless test zastoja preslušavanja za zadanu datoteku.")]
        public string AuditionStallTest { get; set; }

        [Option("ast-seconds", Default = 30, HelpText = "Trajanje preslušavanja za --audition-stall-test, u sekundama.")]
        public int AstSeconds { get; set; }
    }
}
