/*
 * Plain settings classes whose hierarchy mirrors registry keys. BelveTroSettings is the root under
 * SOFTWARE\BelveTro, and each section class sets its own subkey in its constructor. Properties are
 * int or string values, plus one list of buttons; nothing in these classes reads or writes the
 * registry. The section properties on the root have no initializers, so they stay null until
 * assigned. LibraryButton does not derive from BaseSettings and has no Key of its own; its objects
 * live in the Buttons list of LibraryButtonsSettings.
 */
using System.Collections.Generic;

namespace RenreTra.Settings
{
    /// <summary>
    /// Key is a registry path without a hive. Each section sets it in its constructor under
    /// SOFTWARE\BelveTro. The setter is public, so the value can be changed afterwards.
    /// </summary>
    public class BaseSettings
    {
        public string Key { get; set; }
    }

    /// <summary>
    /// The root section; each of its properties holds the object for one subkey.
    /// </summary>
    public class BelveTroSettings : BaseSettings
    {
        public BelveTroSettings()
        {
            this.Key = @"SOFTWARE\BelveTro";
        }
        public AudioSettings Audio { get; set; }
        public CompatibilitySettings Compatibility { get; set; }
        public ComponentsSettings Components { get; set; }
        public CompressionSettings Compression { get; set; }
        public FileLocationsSettings FileLocations { get; set; }
        public CyraNiaSettings CyraNia { get; set; }
        public FireSaveSettings FireSave { get; set; }
        public FireStatUploadSettings FireStatUpload { get; set; }
        public LibraryButtonsSettings LibraryButtons { get; set; }
        public LicensingSettings Licensing { get; set; }
        public NewsSettings News { get; set; }
        public OptionsSettings Options { get; set; }
        public PlayItemColors PlayItemColors { get; set; }
        public PlaylistFoldersSettings PlaylistFolders { get; set; }
        public PoolSettings Pool { get; set; }
        public RotationSettings Rotation { get; set; }
        public SongHistorySettings SongHistory { get; set; }
        public WaveInputSettings WaveInput { get; set; }
    }

    public class AudioSettings : BaseSettings
    {
        /// <summary>
        /// Each section constructor only sets Key. All other properties keep their type defaults, 0
        /// for int and null for string.
        /// </summary>
        public AudioSettings()
        {
            this.Key = @"SOFTWARE\BelveTro\Audio";
        }
        /// <summary>
        /// DevicesCount is a separate int, and no code ties it to the sixteen DeviceNActive
        /// properties below.
        /// </summary>
        public int DevicesCount { get; set; }
        public int BufferCount { get; set; }
        public int OutputBufferSize { get; set; }
        /// <summary>
        /// These are sixteen fixed slots, Device0Active to Device15Active, with no array or
        /// indexer, so code that works by device index must map the index to a property name.
        /// </summary>
        public int Device0Active { get; set; }
        public int Device1Active { get; set; }
        public int Device2Active { get; set; }
        public int Device3Active { get; set; }
        public int Device4Active { get; set; }
        public int Device5Active { get; set; }
        public int Device6Active { get; set; }
        public int Device7Active { get; set; }
        public int Device8Active { get; set; }
        public int Device9Active { get; set; }
        public int Device10Active { get; set; }
        public int Device11Active { get; set; }
        public int Device12Active { get; set; }
        public int Device13Active { get; set; }
        public int Device14Active { get; set; }
        public int Device15Active { get; set; }
        public int CuerDevice { get; set; }
        public int RecOutputDevice { get; set; }
        public int RecInputDevice { get; set; }
        public int Resample { get; set; }
        public int CutListSupport { get; set; }
        public int ResampleOutFreq { get; set; }
        public int ResampleFIRLength { get; set; }
        public int DefaultFadeOut { get; set; }
        public int PreloadTotalBufferSize { get; set; }
        public int PreloadFileBufferSize { get; set; }
        public int PreloadConcurrentCount { get; set; }
        public int PreloadPlaylistCount { get; set; }
        public int SweeperLevel { get; set; }
        public int SweeperRampLength { get; set; }
        /// <summary>
        /// There are four channel device names, 0 to 3, a different count from the sixteen activity
        /// slots above.
        /// </summary>
        public string ChannelDeviceName0 { get; set; }
        public string ChannelDeviceName1 { get; set; }
        public string ChannelDeviceName2 { get; set; }
        public string ChannelDeviceName3 { get; set; }
        public string CuerDeviceName { get; set; }
    }

    public class CompatibilitySettings : BaseSettings
    {
        public CompatibilitySettings()
        {
            this.Key = @"SOFTWARE\BelveTro\Compatibility";
        }
        public int PreloadEnabled { get; set; }
        public int FindMusicFile { get; set; }
        public int PrazneKucice { get; set; }
        public int JingleDurationEOM { get; set; }
        public int AutoDeleteJingles { get; set; }
        public int ShowEmptyCategories { get; set; }
        public int DailyLog { get; set; }
        public int EnableRotation { get; set; }
        public int ChannelBlink { get; set; }
    }
    public class ComponentsSettings : BaseSettings
    {
        public ComponentsSettings()
        {
            this.Key = @"SOFTWARE\BelveTro\Components";
        }
        /// <summary>
        /// The only property of this section.
        /// </summary>
        public string Main { get; set; }
    }

    public class CompressionSettings : BaseSettings
    {
        public CompressionSettings()
        {
            this.Key = @"SOFTWARE\BelveTro\Compression";
        }
        /// <summary>
        /// All four are plain ints, and no range or allowed value is enforced by these setters.
        /// </summary>
        public int Mode { get; set; }
        public int Bitrate { get; set; }
        public int Frequency { get; set; }
        public int JointStereo { get; set; }
    }

    public class FileLocationsSettings : BaseSettings
    {
        public FileLocationsSettings()
        {
            this.Key=@"SOFTWARE\BelveTro\FileLocations";
        }
        /// <summary>
        /// Every property here is a string with no default, so a value that is never set stays null
        /// rather than empty.
        /// </summary>
        public string LastBrowseDirectory { get; set; }
        public string BelveTroDb { get; set; }
        public string FireOpsDb { get; set; }
        public string CalneRaExe { get; set; }
        public string FireExplorerExe { get; set; }
        public string FireHistoryExe { get; set; }
        public string PlayListDir { get; set; }
        public string RecDir { get; set; }
        public string FireExplorerDirectory { get; set; }
        public string LogDir { get; set; }
        public string JingleDir { get; set; }
        public string FireExplorerCacheDb { get; set; }
    }
    public class CyraNiaSettings : BaseSettings
    {
        public CyraNiaSettings()
        {
            this.Key = @"SOFTWARE\BelveTro\CyraNia";
        }
        /// <summary>
        /// ServerName, Database, UserID and Password sit beside a separate Login and Pwd pair. Both
        /// groups are independent properties, and nothing here keeps them in step.
        /// </summary>
        public string ServerName { get; set; }
        public string Database { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
        public int RealtimeUpdate { get; set; }
        public string Login { get; set; }
        public string Pwd { get; set; }
        public string LogDir { get; set; }
        public int CompanyID { get; set; }
        public string CompanyName { get; set; }
    }

    public class FireSaveSettings : BaseSettings
    {
        public FireSaveSettings()
        {
            this.Key = @"SOFTWARE\BelveTro\FireSave";
        }
        /// <summary>
        /// Active and the recording values are ints; Port is an int with no range check, so any
        /// value passes through unchanged.
        /// </summary>
        public int Active { get; set; }
        public string ServerName { get; set; }
        public int Port { get; set; }
        public string DeviceName { get; set; }
        public int RecordingFormat { get; set; }
        public int RecordingChannels { get; set; }
        public string FileDirectory { get; set; }
    }

    public class LibraryButtonsSettings : BaseSettings
    {
        public LibraryButtonsSettings()
        {
            this.Key = @"SOFTWARE\BelveTro\LibraryButtons";
        }
        /// <summary>
        /// ButtonNo is a separate count, and nothing here checks it against the number of items in
        /// Buttons.
        /// </summary>
        public int ButtonNo { get; set; }
        /// <summary>
        /// Null until assigned, because the property has no initializer.
        /// </summary>
        public List<LibraryButton> Buttons { get; set; }
    }

    /// <summary>
    /// Each entry of LibraryButtonsSettings.Buttons stores its own ButtonIndex, so list order and
    /// index are not tied together.
    /// </summary>
    public class LibraryButton
    {
        public int ButtonIndex { get; set; }
        /// <summary>
        /// ButtonText, ButtonTabColor and ButtonIcon start as empty strings, while the three
        /// directory properties start as null on a newly created object.
        /// </summary>
        public string ButtonText { get; set; } = "";
        public int ButtonCommandType { get; set; }
        public int ButtonCategoryID { get; set; }
        public string ButtonLimitDirectory { get; set; }
        public string ButtonStartDirectory { get; set; }
        public string ButtonDirectory { get; set; }
        public string ButtonTabColor { get; set; } = "";
        public string ButtonIcon { get; set; } = "";
        public int FadeOut { get; set; }
    }
    public class LicensingSettings : BaseSettings
    {
        public LicensingSettings()
        {
            this.Key = @"SOFTWARE\BelveTro\Licensing";
        }
        /// <summary>
        /// All six are strings, including TimeCode and the three FPCode values, and no format is
        /// checked here.
        /// </summary>
        public string Customer { get; set; }
        public string Other { get; set; }
        public string TimeCode { get; set; }
        public string FPCode1 { get; set; }
        public string FPCode2 { get; set; }
        public string FPCode3 { get; set; }
    }
    public class NewsSettings : BaseSettings
    {
        public NewsSettings()
        {
            this.Key = @"SOFTWARE\BelveTro\News";
        }
        /// <summary>
        /// Enabled and the timing and limit values are ints with no units stated in code. The
        /// Short, Extended and Plus groups each pair a Reservation with a Maximum.
        /// </summary>
        public int Enabled { get; set; }
        public string Title { get; set; }
        public string StreamUrl { get; set; }
        public int PrepareLead { get; set; }
        public int MaxWait { get; set; }
        public int FadeAfter { get; set; }
        public string MissingTone { get; set; }
        public string InterruptedTone { get; set; }
        public int ShortReservation { get; set; }
        public int ShortMaximum { get; set; }
        public int ExtendedReservation { get; set; }
        public int ExtendedMaximum { get; set; }
        public int PlusReservation { get; set; }
        public int PlusMaximum { get; set; }
    }
}
