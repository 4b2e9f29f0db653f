/*
 * Groups general application options as public properties on a BaseSettings subclass. Only Key is
 * assigned in the constructor, so every other property keeps its C# default until other code fills
 * it: zero for the ints and null for the strings.
 */
using Microsoft.Win32;

namespace RenreTra.Settings
{
    public class OptionsSettings : BaseSettings
    {
        public OptionsSettings()
        {
            // Key is inherited from BaseSettings and here holds a subkey path in Windows registry
            // form; each settings class shown sets its own distinct path the same way.
            Key = @"SOFTWARE\BelveTro\Options";
        }

        public string LastUser { get; set; }

        /// <summary>
        /// Switches such as this one are typed int rather than bool, so any integer can be stored,
        /// not only two states.
        /// </summary>
        public int PlayNextButton { get; set; }

        public int JingleChannel { get; set; }

        public int MixWaveMirror { get; set; }

        public int MainWindowX { get; set; }

        public int MainWindowY { get; set; }

        public int LastCounterPositionX { get; set; }

        public int LastCounterPositionY { get; set; }

        /// <summary>
        /// CurrentWaveRamp sits beside two delay and volume pairs numbered 1 and 2; nothing in this
        /// class ties a ramp value to either pair.
        /// </summary>
        public int CurrentWaveRamp { get; set; }

        public int WaveRampDelay1 { get; set; }

        public int WaveRampVolume1 { get; set; }

        public int WaveRampDelay2 { get; set; }

        public int WaveRampVolume2 { get; set; }

        public int LastCategoryID { get; set; }

        public int LastBlokID { get; set; }

        public int AutoScanMode { get; set; }

        public int PlayListAutomatic { get; set; }

        public int AutoStart { get; set; }

        public int PlayListZoom { get; set; }

        public int CalneRaMoveable { get; set; }

        public int ShowSaveButton { get; set; }

        public string TimeSyncServer { get; set; }

        public int FileScanLimit { get; set; }

        /// <summary>
        /// ChannelPlayOrder is kept as one string, and this class neither defines its format nor
        /// splits it.
        /// </summary>
        public string ChannelPlayOrder { get; set; }

        public int CtrlClickStop { get; set; }

        public int ChannelBlink { get; set; }

        public int JingleDurationFormat { get; set; }

        public int ShowJingleDuration { get; set; }

        public int ForceCaps { get; set; }

        public string SweeperCategories { get; set; }

        public int LogRestartHour { get; set; }

        public int PlaylistSaveFolderIndex { get; set; }

        public int PlaylistLimit { get; set; }

        public int AskPlaylistName { get; set; }

        public int DisableShutdown { get; set; }

        public int AllowMinimize { get; set; }

        public int EnableWaveDiagram { get; set; }

        public string Language { get; set; }

        public int DatabaseVersionOK { get; set; }

        public string Skin { get; set; }

        public string ControllerCOM { get; set; }

        public int JingleShowVocal { get; set; }

        public int DisableTagsInExplorer { get; set; }

        public string CalneRaArtistField { get; set; }

        public int CalneRaLockSortDirection { get; set; }

        public int CalneRaKeepSelectionAcrossCategories { get; set; }

        public string FireExplorerDateField { get; set; }

        public int AdvancedMixing { get; set; }
    }
}
