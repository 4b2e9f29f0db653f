using System;
using System.ComponentModel;
using System.Data;

namespace BelveTro.ControlPanel
{
    /// <summary>
    /// Tipizirani DataSet postavki. Tablice prate sekcije RenreTra BelveTroSettings (stupci su
    /// svojstva sekcije, istog tipa), jer ih SettingsDataAccess puni i sprema po imenu tablice i
    /// stupca. LibraryButtons i PlaylistFolders imaju po jedan redak za svaku tipku ili mapu, sa
    /// "X" na mjestu indeksa u imenu stupca. ReplaceDirPairs, HistorySongList i HistorySpotList
    /// idu u .cfg datoteke (FileLoaderSaver), a ColorsSweepers je samo radna tablica stranice
    /// boja. Tekstualni stupci bez vrijednosti čitaju se kao prazan string (NullValue "(Empty)").
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [ToolboxItem(true)]
    public partial class dsSettings : DataSet
    {
        private AudioDataTable tableAudio;
        private CompatibilityDataTable tableCompatibility;
        private ComponentsDataTable tableComponents;
        private CompressionDataTable tableCompression;
        private FileLocationsDataTable tableFileLocations;
        private CyraNiaDataTable tableCyraNia;
        private FireSaveDataTable tableFireSave;
        private FireStatUploadDataTable tableFireStatUpload;
        private LibraryButtonsDataTable tableLibraryButtons;
        private LicensingDataTable tableLicensing;
        private NewsDataTable tableNews;
        private OptionsDataTable tableOptions;
        private PlayItemColorsDataTable tablePlayItemColors;
        private PlaylistFoldersDataTable tablePlaylistFolders;
        private PoolDataTable tablePool;
        private RotationDataTable tableRotation;
        private SongHistoryDataTable tableSongHistory;
        private WaveInputDataTable tableWaveInput;
        private ReplaceDirPairsDataTable tableReplaceDirPairs;
        private HistorySongListDataTable tableHistorySongList;
        private HistorySpotListDataTable tableHistorySpotList;
        private ColorsSweepersDataTable tableColorsSweepers;

        public dsSettings()
        {
            BeginInit();
            InitClass();
            EndInit();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AudioDataTable Audio { get { return tableAudio; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CompatibilityDataTable Compatibility { get { return tableCompatibility; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ComponentsDataTable Components { get { return tableComponents; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CompressionDataTable Compression { get { return tableCompression; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FileLocationsDataTable FileLocations { get { return tableFileLocations; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CyraNiaDataTable CyraNia { get { return tableCyraNia; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FireSaveDataTable FireSave { get { return tableFireSave; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FireStatUploadDataTable FireStatUpload { get { return tableFireStatUpload; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public LibraryButtonsDataTable LibraryButtons { get { return tableLibraryButtons; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public LicensingDataTable Licensing { get { return tableLicensing; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NewsDataTable News { get { return tableNews; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OptionsDataTable Options { get { return tableOptions; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PlayItemColorsDataTable PlayItemColors { get { return tablePlayItemColors; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PlaylistFoldersDataTable PlaylistFolders { get { return tablePlaylistFolders; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PoolDataTable Pool { get { return tablePool; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RotationDataTable Rotation { get { return tableRotation; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SongHistoryDataTable SongHistory { get { return tableSongHistory; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public WaveInputDataTable WaveInput { get { return tableWaveInput; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ReplaceDirPairsDataTable ReplaceDirPairs { get { return tableReplaceDirPairs; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public HistorySongListDataTable HistorySongList { get { return tableHistorySongList; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public HistorySpotListDataTable HistorySpotList { get { return tableHistorySpotList; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ColorsSweepersDataTable ColorsSweepers { get { return tableColorsSweepers; } }

        public override DataSet Clone()
        {
            dsSettings cln = (dsSettings)base.Clone();
            cln.InitVars();
            return cln;
        }

        internal void InitVars()
        {
            tableAudio = (AudioDataTable)Tables["Audio"];
            if (tableAudio != null) tableAudio.InitVars();
            tableCompatibility = (CompatibilityDataTable)Tables["Compatibility"];
            if (tableCompatibility != null) tableCompatibility.InitVars();
            tableComponents = (ComponentsDataTable)Tables["Components"];
            if (tableComponents != null) tableComponents.InitVars();
            tableCompression = (CompressionDataTable)Tables["Compression"];
            if (tableCompression != null) tableCompression.InitVars();
            tableFileLocations = (FileLocationsDataTable)Tables["FileLocations"];
            if (tableFileLocations != null) tableFileLocations.InitVars();
            tableCyraNia = (CyraNiaDataTable)Tables["CyraNia"];
            if (tableCyraNia != null) tableCyraNia.InitVars();
            tableFireSave = (FireSaveDataTable)Tables["FireSave"];
            if (tableFireSave != null) tableFireSave.InitVars();
            tableFireStatUpload = (FireStatUploadDataTable)Tables["FireStatUpload"];
            if (tableFireStatUpload != null) tableFireStatUpload.InitVars();
            tableLibraryButtons = (LibraryButtonsDataTable)Tables["LibraryButtons"];
            if (tableLibraryButtons != null) tableLibraryButtons.InitVars();
            tableLicensing = (LicensingDataTable)Tables["Licensing"];
            if (tableLicensing != null) tableLicensing.InitVars();
            tableNews = (NewsDataTable)Tables["News"];
            if (tableNews != null) tableNews.InitVars();
            tableOptions = (OptionsDataTable)Tables["Options"];
            if (tableOptions != null) tableOptions.InitVars();
            tablePlayItemColors = (PlayItemColorsDataTable)Tables["PlayItemColors"];
            if (tablePlayItemColors != null) tablePlayItemColors.InitVars();
            tablePlaylistFolders = (PlaylistFoldersDataTable)Tables["PlaylistFolders"];
            if (tablePlaylistFolders != null) tablePlaylistFolders.InitVars();
            tablePool = (PoolDataTable)Tables["Pool"];
            if (tablePool != null) tablePool.InitVars();
            tableRotation = (RotationDataTable)Tables["Rotation"];
            if (tableRotation != null) tableRotation.InitVars();
            tableSongHistory = (SongHistoryDataTable)Tables["SongHistory"];
            if (tableSongHistory != null) tableSongHistory.InitVars();
            tableWaveInput = (WaveInputDataTable)Tables["WaveInput"];
            if (tableWaveInput != null) tableWaveInput.InitVars();
            tableReplaceDirPairs = (ReplaceDirPairsDataTable)Tables["ReplaceDirPairs"];
            if (tableReplaceDirPairs != null) tableReplaceDirPairs.InitVars();
            tableHistorySongList = (HistorySongListDataTable)Tables["HistorySongList"];
            if (tableHistorySongList != null) tableHistorySongList.InitVars();
            tableHistorySpotList = (HistorySpotListDataTable)Tables["HistorySpotList"];
            if (tableHistorySpotList != null) tableHistorySpotList.InitVars();
            tableColorsSweepers = (ColorsSweepersDataTable)Tables["ColorsSweepers"];
            if (tableColorsSweepers != null) tableColorsSweepers.InitVars();
        }

        private void InitClass()
        {
            DataSetName = "dsSettings";
            Locale = new System.Globalization.CultureInfo("en-US");
            tableAudio = new AudioDataTable();
            Tables.Add(tableAudio);
            tableCompatibility = new CompatibilityDataTable();
            Tables.Add(tableCompatibility);
            tableComponents = new ComponentsDataTable();
            Tables.Add(tableComponents);
            tableCompression = new CompressionDataTable();
            Tables.Add(tableCompression);
            tableFileLocations = new FileLocationsDataTable();
            Tables.Add(tableFileLocations);
            tableCyraNia = new CyraNiaDataTable();
            Tables.Add(tableCyraNia);
            tableFireSave = new FireSaveDataTable();
            Tables.Add(tableFireSave);
            tableFireStatUpload = new FireStatUploadDataTable();
            Tables.Add(tableFireStatUpload);
            tableLibraryButtons = new LibraryButtonsDataTable();
            Tables.Add(tableLibraryButtons);
            tableLicensing = new LicensingDataTable();
            Tables.Add(tableLicensing);
            tableNews = new NewsDataTable();
            Tables.Add(tableNews);
            tableOptions = new OptionsDataTable();
            Tables.Add(tableOptions);
            tablePlayItemColors = new PlayItemColorsDataTable();
            Tables.Add(tablePlayItemColors);
            tablePlaylistFolders = new PlaylistFoldersDataTable();
            Tables.Add(tablePlaylistFolders);
            tablePool = new PoolDataTable();
            Tables.Add(tablePool);
            tableRotation = new RotationDataTable();
            Tables.Add(tableRotation);
            tableSongHistory = new SongHistoryDataTable();
            Tables.Add(tableSongHistory);
            tableWaveInput = new WaveInputDataTable();
            Tables.Add(tableWaveInput);
            tableReplaceDirPairs = new ReplaceDirPairsDataTable();
            Tables.Add(tableReplaceDirPairs);
            tableHistorySongList = new HistorySongListDataTable();
            Tables.Add(tableHistorySongList);
            tableHistorySpotList = new HistorySpotListDataTable();
            Tables.Add(tableHistorySpotList);
            tableColorsSweepers = new ColorsSweepersDataTable();
            Tables.Add(tableColorsSweepers);
        }

        [Serializable]
        public partial class AudioDataTable : TypedTableBase<AudioRow>
        {
            private DataColumn columnDevicesCount;
            private DataColumn columnBufferCount;
            private DataColumn columnOutputBufferSize;
            private DataColumn columnDevice0Active;
            private DataColumn columnDevice1Active;
            private DataColumn columnDevice2Active;
            private DataColumn columnDevice3Active;
            private DataColumn columnDevice4Active;
            private DataColumn columnDevice5Active;
            private DataColumn columnDevice6Active;
            private DataColumn columnDevice7Active;
            private DataColumn columnDevice8Active;
            private DataColumn columnDevice9Active;
            private DataColumn columnDevice10Active;
            private DataColumn columnDevice11Active;
            private DataColumn columnDevice12Active;
            private DataColumn columnDevice13Active;
            private DataColumn columnDevice14Active;
            private DataColumn columnDevice15Active;
            private DataColumn columnCuerDevice;
            private DataColumn columnRecOutputDevice;
            private DataColumn columnRecInputDevice;
            private DataColumn columnResample;
            private DataColumn columnCutListSupport;
            private DataColumn columnResampleOutFreq;
            private DataColumn columnResampleFIRLength;
            private DataColumn columnDefaultFadeOut;
            private DataColumn columnPreloadTotalBufferSize;
            private DataColumn columnPreloadFileBufferSize;
            private DataColumn columnPreloadConcurrentCount;
            private DataColumn columnPreloadPlaylistCount;
            private DataColumn columnSweeperLevel;
            private DataColumn columnSweeperRampLength;
            private DataColumn columnChannelDeviceName0;
            private DataColumn columnChannelDeviceName1;
            private DataColumn columnChannelDeviceName2;
            private DataColumn columnChannelDeviceName3;
            private DataColumn columnCuerDeviceName;

            public AudioDataTable()
            {
                TableName = "Audio";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected AudioDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn DevicesCountColumn { get { return columnDevicesCount; } }
            public DataColumn BufferCountColumn { get { return columnBufferCount; } }
            public DataColumn OutputBufferSizeColumn { get { return columnOutputBufferSize; } }
            public DataColumn Device0ActiveColumn { get { return columnDevice0Active; } }
            public DataColumn Device1ActiveColumn { get { return columnDevice1Active; } }
            public DataColumn Device2ActiveColumn { get { return columnDevice2Active; } }
            public DataColumn Device3ActiveColumn { get { return columnDevice3Active; } }
            public DataColumn Device4ActiveColumn { get { return columnDevice4Active; } }
            public DataColumn Device5ActiveColumn { get { return columnDevice5Active; } }
            public DataColumn Device6ActiveColumn { get { return columnDevice6Active; } }
            public DataColumn Device7ActiveColumn { get { return columnDevice7Active; } }
            public DataColumn Device8ActiveColumn { get { return columnDevice8Active; } }
            public DataColumn Device9ActiveColumn { get { return columnDevice9Active; } }
            public DataColumn Device10ActiveColumn { get { return columnDevice10Active; } }
            public DataColumn Device11ActiveColumn { get { return columnDevice11Active; } }
            public DataColumn Device12ActiveColumn { get { return columnDevice12Active; } }
            public DataColumn Device13ActiveColumn { get { return columnDevice13Active; } }
            public DataColumn Device14ActiveColumn { get { return columnDevice14Active; } }
            public DataColumn Device15ActiveColumn { get { return columnDevice15Active; } }
            public DataColumn CuerDeviceColumn { get { return columnCuerDevice; } }
            public DataColumn RecOutputDeviceColumn { get { return columnRecOutputDevice; } }
            public DataColumn RecInputDeviceColumn { get { return columnRecInputDevice; } }
            public DataColumn ResampleColumn { get { return columnResample; } }
            public DataColumn CutListSupportColumn { get { return columnCutListSupport; } }
            public DataColumn ResampleOutFreqColumn { get { return columnResampleOutFreq; } }
            public DataColumn ResampleFIRLengthColumn { get { return columnResampleFIRLength; } }
            public DataColumn DefaultFadeOutColumn { get { return columnDefaultFadeOut; } }
            public DataColumn PreloadTotalBufferSizeColumn { get { return columnPreloadTotalBufferSize; } }
            public DataColumn PreloadFileBufferSizeColumn { get { return columnPreloadFileBufferSize; } }
            public DataColumn PreloadConcurrentCountColumn { get { return columnPreloadConcurrentCount; } }
            public DataColumn PreloadPlaylistCountColumn { get { return columnPreloadPlaylistCount; } }
            public DataColumn SweeperLevelColumn { get { return columnSweeperLevel; } }
            public DataColumn SweeperRampLengthColumn { get { return columnSweeperRampLength; } }
            public DataColumn ChannelDeviceName0Column { get { return columnChannelDeviceName0; } }
            public DataColumn ChannelDeviceName1Column { get { return columnChannelDeviceName1; } }
            public DataColumn ChannelDeviceName2Column { get { return columnChannelDeviceName2; } }
            public DataColumn ChannelDeviceName3Column { get { return columnChannelDeviceName3; } }
            public DataColumn CuerDeviceNameColumn { get { return columnCuerDeviceName; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public AudioRow this[int index] { get { return (AudioRow)Rows[index]; } }

            public void AddAudioRow(AudioRow row)
            {
                Rows.Add(row);
            }

            public AudioRow NewAudioRow()
            {
                return (AudioRow)NewRow();
            }

            public override DataTable Clone()
            {
                AudioDataTable cln = (AudioDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new AudioDataTable();
            }

            internal void InitVars()
            {
                columnDevicesCount = Columns["DevicesCount"];
                columnBufferCount = Columns["BufferCount"];
                columnOutputBufferSize = Columns["OutputBufferSize"];
                columnDevice0Active = Columns["Device0Active"];
                columnDevice1Active = Columns["Device1Active"];
                columnDevice2Active = Columns["Device2Active"];
                columnDevice3Active = Columns["Device3Active"];
                columnDevice4Active = Columns["Device4Active"];
                columnDevice5Active = Columns["Device5Active"];
                columnDevice6Active = Columns["Device6Active"];
                columnDevice7Active = Columns["Device7Active"];
                columnDevice8Active = Columns["Device8Active"];
                columnDevice9Active = Columns["Device9Active"];
                columnDevice10Active = Columns["Device10Active"];
                columnDevice11Active = Columns["Device11Active"];
                columnDevice12Active = Columns["Device12Active"];
                columnDevice13Active = Columns["Device13Active"];
                columnDevice14Active = Columns["Device14Active"];
                columnDevice15Active = Columns["Device15Active"];
                columnCuerDevice = Columns["CuerDevice"];
                columnRecOutputDevice = Columns["RecOutputDevice"];
                columnRecInputDevice = Columns["RecInputDevice"];
                columnResample = Columns["Resample"];
                columnCutListSupport = Columns["CutListSupport"];
                columnResampleOutFreq = Columns["ResampleOutFreq"];
                columnResampleFIRLength = Columns["ResampleFIRLength"];
                columnDefaultFadeOut = Columns["DefaultFadeOut"];
                columnPreloadTotalBufferSize = Columns["PreloadTotalBufferSize"];
                columnPreloadFileBufferSize = Columns["PreloadFileBufferSize"];
                columnPreloadConcurrentCount = Columns["PreloadConcurrentCount"];
                columnPreloadPlaylistCount = Columns["PreloadPlaylistCount"];
                columnSweeperLevel = Columns["SweeperLevel"];
                columnSweeperRampLength = Columns["SweeperRampLength"];
                columnChannelDeviceName0 = Columns["ChannelDeviceName0"];
                columnChannelDeviceName1 = Columns["ChannelDeviceName1"];
                columnChannelDeviceName2 = Columns["ChannelDeviceName2"];
                columnChannelDeviceName3 = Columns["ChannelDeviceName3"];
                columnCuerDeviceName = Columns["CuerDeviceName"];
            }

            private void InitClass()
            {
                columnDevicesCount = new DataColumn("DevicesCount", typeof(int), null, MappingType.Element);
                Columns.Add(columnDevicesCount);
                columnBufferCount = new DataColumn("BufferCount", typeof(int), null, MappingType.Element);
                Columns.Add(columnBufferCount);
                columnOutputBufferSize = new DataColumn("OutputBufferSize", typeof(int), null, MappingType.Element);
                Columns.Add(columnOutputBufferSize);
                columnDevice0Active = new DataColumn("Device0Active", typeof(int), null, MappingType.Element);
                Columns.Add(columnDevice0Active);
                columnDevice1Active = new DataColumn("Device1Active", typeof(int), null, MappingType.Element);
                Columns.Add(columnDevice1Active);
                columnDevice2Active = new DataColumn("Device2Active", typeof(int), null, MappingType.Element);
                Columns.Add(columnDevice2Active);
                columnDevice3Active = new DataColumn("Device3Active", typeof(int), null, MappingType.Element);
                Columns.Add(columnDevice3Active);
                columnDevice4Active = new DataColumn("Device4Active", typeof(int), null, MappingType.Element);
                Columns.Add(columnDevice4Active);
                columnDevice5Active = new DataColumn("Device5Active", typeof(int), null, MappingType.Element);
                Columns.Add(columnDevice5Active);
                columnDevice6Active = new DataColumn("Device6Active", typeof(int), null, MappingType.Element);
                Columns.Add(columnDevice6Active);
                columnDevice7Active = new DataColumn("Device7Active", typeof(int), null, MappingType.Element);
                Columns.Add(columnDevice7Active);
                columnDevice8Active = new DataColumn("Device8Active", typeof(int), null, MappingType.Element);
                Columns.Add(columnDevice8Active);
                columnDevice9Active = new DataColumn("Device9Active", typeof(int), null, MappingType.Element);
                Columns.Add(columnDevice9Active);
                columnDevice10Active = new DataColumn("Device10Active", typeof(int), null, MappingType.Element);
                Columns.Add(columnDevice10Active);
                columnDevice11Active = new DataColumn("Device11Active", typeof(int), null, MappingType.Element);
                Columns.Add(columnDevice11Active);
                columnDevice12Active = new DataColumn("Device12Active", typeof(int), null, MappingType.Element);
                Columns.Add(columnDevice12Active);
                columnDevice13Active = new DataColumn("Device13Active", typeof(int), null, MappingType.Element);
                Columns.Add(columnDevice13Active);
                columnDevice14Active = new DataColumn("Device14Active", typeof(int), null, MappingType.Element);
                Columns.Add(columnDevice14Active);
                columnDevice15Active = new DataColumn("Device15Active", typeof(int), null, MappingType.Element);
                Columns.Add(columnDevice15Active);
                columnCuerDevice = new DataColumn("CuerDevice", typeof(int), null, MappingType.Element);
                Columns.Add(columnCuerDevice);
                columnRecOutputDevice = new DataColumn("RecOutputDevice", typeof(int), null, MappingType.Element);
                Columns.Add(columnRecOutputDevice);
                columnRecInputDevice = new DataColumn("RecInputDevice", typeof(int), null, MappingType.Element);
                Columns.Add(columnRecInputDevice);
                columnResample = new DataColumn("Resample", typeof(int), null, MappingType.Element);
                Columns.Add(columnResample);
                columnCutListSupport = new DataColumn("CutListSupport", typeof(int), null, MappingType.Element);
                Columns.Add(columnCutListSupport);
                columnResampleOutFreq = new DataColumn("ResampleOutFreq", typeof(int), null, MappingType.Element);
                Columns.Add(columnResampleOutFreq);
                columnResampleFIRLength = new DataColumn("ResampleFIRLength", typeof(int), null, MappingType.Element);
                Columns.Add(columnResampleFIRLength);
                columnDefaultFadeOut = new DataColumn("DefaultFadeOut", typeof(int), null, MappingType.Element);
                Columns.Add(columnDefaultFadeOut);
                columnPreloadTotalBufferSize = new DataColumn("PreloadTotalBufferSize", typeof(int), null, MappingType.Element);
                Columns.Add(columnPreloadTotalBufferSize);
                columnPreloadFileBufferSize = new DataColumn("PreloadFileBufferSize", typeof(int), null, MappingType.Element);
                Columns.Add(columnPreloadFileBufferSize);
                columnPreloadConcurrentCount = new DataColumn("PreloadConcurrentCount", typeof(int), null, MappingType.Element);
                Columns.Add(columnPreloadConcurrentCount);
                columnPreloadPlaylistCount = new DataColumn("PreloadPlaylistCount", typeof(int), null, MappingType.Element);
                Columns.Add(columnPreloadPlaylistCount);
                columnSweeperLevel = new DataColumn("SweeperLevel", typeof(int), null, MappingType.Element);
                Columns.Add(columnSweeperLevel);
                columnSweeperRampLength = new DataColumn("SweeperRampLength", typeof(int), null, MappingType.Element);
                Columns.Add(columnSweeperRampLength);
                columnChannelDeviceName0 = new DataColumn("ChannelDeviceName0", typeof(string), null, MappingType.Element);
                Columns.Add(columnChannelDeviceName0);
                columnChannelDeviceName1 = new DataColumn("ChannelDeviceName1", typeof(string), null, MappingType.Element);
                Columns.Add(columnChannelDeviceName1);
                columnChannelDeviceName2 = new DataColumn("ChannelDeviceName2", typeof(string), null, MappingType.Element);
                Columns.Add(columnChannelDeviceName2);
                columnChannelDeviceName3 = new DataColumn("ChannelDeviceName3", typeof(string), null, MappingType.Element);
                Columns.Add(columnChannelDeviceName3);
                columnCuerDeviceName = new DataColumn("CuerDeviceName", typeof(string), null, MappingType.Element);
                Columns.Add(columnCuerDeviceName);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new AudioRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(AudioRow);
            }

        }

        public partial class AudioRow : DataRow
        {
            private AudioDataTable tableAudio;

            internal AudioRow(DataRowBuilder rb) : base(rb)
            {
                tableAudio = (AudioDataTable)Table;
            }

            public int DevicesCount
            {
                get
                {
                    try { return (int)this[tableAudio.DevicesCountColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'DevicesCount' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.DevicesCountColumn] = value; }
            }

            public int BufferCount
            {
                get
                {
                    try { return (int)this[tableAudio.BufferCountColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'BufferCount' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.BufferCountColumn] = value; }
            }

            public int OutputBufferSize
            {
                get
                {
                    try { return (int)this[tableAudio.OutputBufferSizeColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'OutputBufferSize' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.OutputBufferSizeColumn] = value; }
            }

            public int Device0Active
            {
                get
                {
                    try { return (int)this[tableAudio.Device0ActiveColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Device0Active' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.Device0ActiveColumn] = value; }
            }

            public int Device1Active
            {
                get
                {
                    try { return (int)this[tableAudio.Device1ActiveColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Device1Active' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.Device1ActiveColumn] = value; }
            }

            public int Device2Active
            {
                get
                {
                    try { return (int)this[tableAudio.Device2ActiveColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Device2Active' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.Device2ActiveColumn] = value; }
            }

            public int Device3Active
            {
                get
                {
                    try { return (int)this[tableAudio.Device3ActiveColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Device3Active' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.Device3ActiveColumn] = value; }
            }

            public int Device4Active
            {
                get
                {
                    try { return (int)this[tableAudio.Device4ActiveColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Device4Active' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.Device4ActiveColumn] = value; }
            }

            public int Device5Active
            {
                get
                {
                    try { return (int)this[tableAudio.Device5ActiveColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Device5Active' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.Device5ActiveColumn] = value; }
            }

            public int Device6Active
            {
                get
                {
                    try { return (int)this[tableAudio.Device6ActiveColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Device6Active' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.Device6ActiveColumn] = value; }
            }

            public int Device7Active
            {
                get
                {
                    try { return (int)this[tableAudio.Device7ActiveColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Device7Active' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.Device7ActiveColumn] = value; }
            }

            public int Device8Active
            {
                get
                {
                    try { return (int)this[tableAudio.Device8ActiveColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Device8Active' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.Device8ActiveColumn] = value; }
            }

            public int Device9Active
            {
                get
                {
                    try { return (int)this[tableAudio.Device9ActiveColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Device9Active' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.Device9ActiveColumn] = value; }
            }

            public int Device10Active
            {
                get
                {
                    try { return (int)this[tableAudio.Device10ActiveColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Device10Active' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.Device10ActiveColumn] = value; }
            }

            public int Device11Active
            {
                get
                {
                    try { return (int)this[tableAudio.Device11ActiveColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Device11Active' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.Device11ActiveColumn] = value; }
            }

            public int Device12Active
            {
                get
                {
                    try { return (int)this[tableAudio.Device12ActiveColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Device12Active' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.Device12ActiveColumn] = value; }
            }

            public int Device13Active
            {
                get
                {
                    try { return (int)this[tableAudio.Device13ActiveColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Device13Active' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.Device13ActiveColumn] = value; }
            }

            public int Device14Active
            {
                get
                {
                    try { return (int)this[tableAudio.Device14ActiveColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Device14Active' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.Device14ActiveColumn] = value; }
            }

            public int Device15Active
            {
                get
                {
                    try { return (int)this[tableAudio.Device15ActiveColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Device15Active' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.Device15ActiveColumn] = value; }
            }

            public int CuerDevice
            {
                get
                {
                    try { return (int)this[tableAudio.CuerDeviceColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'CuerDevice' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.CuerDeviceColumn] = value; }
            }

            public int RecOutputDevice
            {
                get
                {
                    try { return (int)this[tableAudio.RecOutputDeviceColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'RecOutputDevice' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.RecOutputDeviceColumn] = value; }
            }

            public int RecInputDevice
            {
                get
                {
                    try { return (int)this[tableAudio.RecInputDeviceColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'RecInputDevice' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.RecInputDeviceColumn] = value; }
            }

            public int Resample
            {
                get
                {
                    try { return (int)this[tableAudio.ResampleColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Resample' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.ResampleColumn] = value; }
            }

            public int CutListSupport
            {
                get
                {
                    try { return (int)this[tableAudio.CutListSupportColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'CutListSupport' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.CutListSupportColumn] = value; }
            }

            public int ResampleOutFreq
            {
                get
                {
                    try { return (int)this[tableAudio.ResampleOutFreqColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'ResampleOutFreq' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.ResampleOutFreqColumn] = value; }
            }

            public int ResampleFIRLength
            {
                get
                {
                    try { return (int)this[tableAudio.ResampleFIRLengthColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'ResampleFIRLength' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.ResampleFIRLengthColumn] = value; }
            }

            public int DefaultFadeOut
            {
                get
                {
                    try { return (int)this[tableAudio.DefaultFadeOutColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'DefaultFadeOut' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.DefaultFadeOutColumn] = value; }
            }

            public int PreloadTotalBufferSize
            {
                get
                {
                    try { return (int)this[tableAudio.PreloadTotalBufferSizeColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'PreloadTotalBufferSize' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.PreloadTotalBufferSizeColumn] = value; }
            }

            public int PreloadFileBufferSize
            {
                get
                {
                    try { return (int)this[tableAudio.PreloadFileBufferSizeColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'PreloadFileBufferSize' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.PreloadFileBufferSizeColumn] = value; }
            }

            public int PreloadConcurrentCount
            {
                get
                {
                    try { return (int)this[tableAudio.PreloadConcurrentCountColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'PreloadConcurrentCount' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.PreloadConcurrentCountColumn] = value; }
            }

            public int PreloadPlaylistCount
            {
                get
                {
                    try { return (int)this[tableAudio.PreloadPlaylistCountColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'PreloadPlaylistCount' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.PreloadPlaylistCountColumn] = value; }
            }

            public int SweeperLevel
            {
                get
                {
                    try { return (int)this[tableAudio.SweeperLevelColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'SweeperLevel' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.SweeperLevelColumn] = value; }
            }

            public int SweeperRampLength
            {
                get
                {
                    try { return (int)this[tableAudio.SweeperRampLengthColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'SweeperRampLength' u tablici 'Audio' je DBNull.", e); }
                }
                set { this[tableAudio.SweeperRampLengthColumn] = value; }
            }

            public string ChannelDeviceName0
            {
                get { return IsNull(tableAudio.ChannelDeviceName0Column) ? string.Empty : (string)this[tableAudio.ChannelDeviceName0Column]; }
                set { this[tableAudio.ChannelDeviceName0Column] = value; }
            }

            public string ChannelDeviceName1
            {
                get { return IsNull(tableAudio.ChannelDeviceName1Column) ? string.Empty : (string)this[tableAudio.ChannelDeviceName1Column]; }
                set { this[tableAudio.ChannelDeviceName1Column] = value; }
            }

            public string ChannelDeviceName2
            {
                get { return IsNull(tableAudio.ChannelDeviceName2Column) ? string.Empty : (string)this[tableAudio.ChannelDeviceName2Column]; }
                set { this[tableAudio.ChannelDeviceName2Column] = value; }
            }

            public string ChannelDeviceName3
            {
                get { return IsNull(tableAudio.ChannelDeviceName3Column) ? string.Empty : (string)this[tableAudio.ChannelDeviceName3Column]; }
                set { this[tableAudio.ChannelDeviceName3Column] = value; }
            }

            public string CuerDeviceName
            {
                get { return IsNull(tableAudio.CuerDeviceNameColumn) ? string.Empty : (string)this[tableAudio.CuerDeviceNameColumn]; }
                set { this[tableAudio.CuerDeviceNameColumn] = value; }
            }

        }

        [Serializable]
        public partial class CompatibilityDataTable : TypedTableBase<CompatibilityRow>
        {
            private DataColumn columnPreloadEnabled;
            private DataColumn columnFindMusicFile;
            private DataColumn columnPrazneKucice;
            private DataColumn columnJingleDurationEOM;
            private DataColumn columnAutoDeleteJingles;
            private DataColumn columnShowEmptyCategories;
            private DataColumn columnDailyLog;
            private DataColumn columnEnableRotation;
            private DataColumn columnChannelBlink;

            public CompatibilityDataTable()
            {
                TableName = "Compatibility";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected CompatibilityDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn PreloadEnabledColumn { get { return columnPreloadEnabled; } }
            public DataColumn FindMusicFileColumn { get { return columnFindMusicFile; } }
            public DataColumn PrazneKuciceColumn { get { return columnPrazneKucice; } }
            public DataColumn JingleDurationEOMColumn { get { return columnJingleDurationEOM; } }
            public DataColumn AutoDeleteJinglesColumn { get { return columnAutoDeleteJingles; } }
            public DataColumn ShowEmptyCategoriesColumn { get { return columnShowEmptyCategories; } }
            public DataColumn DailyLogColumn { get { return columnDailyLog; } }
            public DataColumn EnableRotationColumn { get { return columnEnableRotation; } }
            public DataColumn ChannelBlinkColumn { get { return columnChannelBlink; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public CompatibilityRow this[int index] { get { return (CompatibilityRow)Rows[index]; } }

            public void AddCompatibilityRow(CompatibilityRow row)
            {
                Rows.Add(row);
            }

            public CompatibilityRow NewCompatibilityRow()
            {
                return (CompatibilityRow)NewRow();
            }

            public override DataTable Clone()
            {
                CompatibilityDataTable cln = (CompatibilityDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new CompatibilityDataTable();
            }

            internal void InitVars()
            {
                columnPreloadEnabled = Columns["PreloadEnabled"];
                columnFindMusicFile = Columns["FindMusicFile"];
                columnPrazneKucice = Columns["PrazneKucice"];
                columnJingleDurationEOM = Columns["JingleDurationEOM"];
                columnAutoDeleteJingles = Columns["AutoDeleteJingles"];
                columnShowEmptyCategories = Columns["ShowEmptyCategories"];
                columnDailyLog = Columns["DailyLog"];
                columnEnableRotation = Columns["EnableRotation"];
                columnChannelBlink = Columns["ChannelBlink"];
            }

            private void InitClass()
            {
                columnPreloadEnabled = new DataColumn("PreloadEnabled", typeof(int), null, MappingType.Element);
                Columns.Add(columnPreloadEnabled);
                columnFindMusicFile = new DataColumn("FindMusicFile", typeof(int), null, MappingType.Element);
                Columns.Add(columnFindMusicFile);
                columnPrazneKucice = new DataColumn("PrazneKucice", typeof(int), null, MappingType.Element);
                Columns.Add(columnPrazneKucice);
                columnJingleDurationEOM = new DataColumn("JingleDurationEOM", typeof(int), null, MappingType.Element);
                Columns.Add(columnJingleDurationEOM);
                columnAutoDeleteJingles = new DataColumn("AutoDeleteJingles", typeof(int), null, MappingType.Element);
                Columns.Add(columnAutoDeleteJingles);
                columnShowEmptyCategories = new DataColumn("ShowEmptyCategories", typeof(int), null, MappingType.Element);
                Columns.Add(columnShowEmptyCategories);
                columnDailyLog = new DataColumn("DailyLog", typeof(int), null, MappingType.Element);
                Columns.Add(columnDailyLog);
                columnEnableRotation = new DataColumn("EnableRotation", typeof(int), null, MappingType.Element);
                Columns.Add(columnEnableRotation);
                columnChannelBlink = new DataColumn("ChannelBlink", typeof(int), null, MappingType.Element);
                Columns.Add(columnChannelBlink);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new CompatibilityRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(CompatibilityRow);
            }

        }

        public partial class CompatibilityRow : DataRow
        {
            private CompatibilityDataTable tableCompatibility;

            internal CompatibilityRow(DataRowBuilder rb) : base(rb)
            {
                tableCompatibility = (CompatibilityDataTable)Table;
            }

            public int PreloadEnabled
            {
                get
                {
                    try { return (int)this[tableCompatibility.PreloadEnabledColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'PreloadEnabled' u tablici 'Compatibility' je DBNull.", e); }
                }
                set { this[tableCompatibility.PreloadEnabledColumn] = value; }
            }

            public int FindMusicFile
            {
                get
                {
                    try { return (int)this[tableCompatibility.FindMusicFileColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'FindMusicFile' u tablici 'Compatibility' je DBNull.", e); }
                }
                set { this[tableCompatibility.FindMusicFileColumn] = value; }
            }

            public int PrazneKucice
            {
                get
                {
                    try { return (int)this[tableCompatibility.PrazneKuciceColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'PrazneKucice' u tablici 'Compatibility' je DBNull.", e); }
                }
                set { this[tableCompatibility.PrazneKuciceColumn] = value; }
            }

            public int JingleDurationEOM
            {
                get
                {
                    try { return (int)this[tableCompatibility.JingleDurationEOMColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'JingleDurationEOM' u tablici 'Compatibility' je DBNull.", e); }
                }
                set { this[tableCompatibility.JingleDurationEOMColumn] = value; }
            }

            public int AutoDeleteJingles
            {
                get
                {
                    try { return (int)this[tableCompatibility.AutoDeleteJinglesColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'AutoDeleteJingles' u tablici 'Compatibility' je DBNull.", e); }
                }
                set { this[tableCompatibility.AutoDeleteJinglesColumn] = value; }
            }

            public int ShowEmptyCategories
            {
                get
                {
                    try { return (int)this[tableCompatibility.ShowEmptyCategoriesColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'ShowEmptyCategories' u tablici 'Compatibility' je DBNull.", e); }
                }
                set { this[tableCompatibility.ShowEmptyCategoriesColumn] = value; }
            }

            public int DailyLog
            {
                get
                {
                    try { return (int)this[tableCompatibility.DailyLogColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'DailyLog' u tablici 'Compatibility' je DBNull.", e); }
                }
                set { this[tableCompatibility.DailyLogColumn] = value; }
            }

            public int EnableRotation
            {
                get
                {
                    try { return (int)this[tableCompatibility.EnableRotationColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'EnableRotation' u tablici 'Compatibility' je DBNull.", e); }
                }
                set { this[tableCompatibility.EnableRotationColumn] = value; }
            }

            public int ChannelBlink
            {
                get
                {
                    try { return (int)this[tableCompatibility.ChannelBlinkColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'ChannelBlink' u tablici 'Compatibility' je DBNull.", e); }
                }
                set { this[tableCompatibility.ChannelBlinkColumn] = value; }
            }

        }

        [Serializable]
        public partial class ComponentsDataTable : TypedTableBase<ComponentsRow>
        {
            private DataColumn columnMain;

            public ComponentsDataTable()
            {
                TableName = "Components";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected ComponentsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn MainColumn { get { return columnMain; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public ComponentsRow this[int index] { get { return (ComponentsRow)Rows[index]; } }

            public void AddComponentsRow(ComponentsRow row)
            {
                Rows.Add(row);
            }

            public ComponentsRow NewComponentsRow()
            {
                return (ComponentsRow)NewRow();
            }

            public override DataTable Clone()
            {
                ComponentsDataTable cln = (ComponentsDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new ComponentsDataTable();
            }

            internal void InitVars()
            {
                columnMain = Columns["Main"];
            }

            private void InitClass()
            {
                columnMain = new DataColumn("Main", typeof(string), null, MappingType.Element);
                Columns.Add(columnMain);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ComponentsRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(ComponentsRow);
            }

        }

        public partial class ComponentsRow : DataRow
        {
            private ComponentsDataTable tableComponents;

            internal ComponentsRow(DataRowBuilder rb) : base(rb)
            {
                tableComponents = (ComponentsDataTable)Table;
            }

            public string Main
            {
                get { return IsNull(tableComponents.MainColumn) ? string.Empty : (string)this[tableComponents.MainColumn]; }
                set { this[tableComponents.MainColumn] = value; }
            }

        }

        [Serializable]
        public partial class CompressionDataTable : TypedTableBase<CompressionRow>
        {
            private DataColumn columnMode;
            private DataColumn columnBitrate;
            private DataColumn columnFrequency;
            private DataColumn columnJointStereo;

            public CompressionDataTable()
            {
                TableName = "Compression";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected CompressionDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn ModeColumn { get { return columnMode; } }
            public DataColumn BitrateColumn { get { return columnBitrate; } }
            public DataColumn FrequencyColumn { get { return columnFrequency; } }
            public DataColumn JointStereoColumn { get { return columnJointStereo; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public CompressionRow this[int index] { get { return (CompressionRow)Rows[index]; } }

            public void AddCompressionRow(CompressionRow row)
            {
                Rows.Add(row);
            }

            public CompressionRow NewCompressionRow()
            {
                return (CompressionRow)NewRow();
            }

            public override DataTable Clone()
            {
                CompressionDataTable cln = (CompressionDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new CompressionDataTable();
            }

            internal void InitVars()
            {
                columnMode = Columns["Mode"];
                columnBitrate = Columns["Bitrate"];
                columnFrequency = Columns["Frequency"];
                columnJointStereo = Columns["JointStereo"];
            }

            private void InitClass()
            {
                columnMode = new DataColumn("Mode", typeof(int), null, MappingType.Element);
                Columns.Add(columnMode);
                columnBitrate = new DataColumn("Bitrate", typeof(int), null, MappingType.Element);
                Columns.Add(columnBitrate);
                columnFrequency = new DataColumn("Frequency", typeof(int), null, MappingType.Element);
                Columns.Add(columnFrequency);
                columnJointStereo = new DataColumn("JointStereo", typeof(int), null, MappingType.Element);
                Columns.Add(columnJointStereo);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new CompressionRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(CompressionRow);
            }

        }

        public partial class CompressionRow : DataRow
        {
            private CompressionDataTable tableCompression;

            internal CompressionRow(DataRowBuilder rb) : base(rb)
            {
                tableCompression = (CompressionDataTable)Table;
            }

            public int Mode
            {
                get
                {
                    try { return (int)this[tableCompression.ModeColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Mode' u tablici 'Compression' je DBNull.", e); }
                }
                set { this[tableCompression.ModeColumn] = value; }
            }

            public int Bitrate
            {
                get
                {
                    try { return (int)this[tableCompression.BitrateColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Bitrate' u tablici 'Compression' je DBNull.", e); }
                }
                set { this[tableCompression.BitrateColumn] = value; }
            }

            public int Frequency
            {
                get
                {
                    try { return (int)this[tableCompression.FrequencyColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Frequency' u tablici 'Compression' je DBNull.", e); }
                }
                set { this[tableCompression.FrequencyColumn] = value; }
            }

            public int JointStereo
            {
                get
                {
                    try { return (int)this[tableCompression.JointStereoColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'JointStereo' u tablici 'Compression' je DBNull.", e); }
                }
                set { this[tableCompression.JointStereoColumn] = value; }
            }

        }

        [Serializable]
        public partial class FileLocationsDataTable : TypedTableBase<FileLocationsRow>
        {
            private DataColumn columnLastBrowseDirectory;
            private DataColumn columnBelveTroDb;
            private DataColumn columnFireOpsDb;
            private DataColumn columnCalneRaExe;
            private DataColumn columnFireExplorerExe;
            private DataColumn columnFireHistoryExe;
            private DataColumn columnPlayListDir;
            private DataColumn columnRecDir;
            private DataColumn columnFireExplorerDirectory;
            private DataColumn columnLogDir;
            private DataColumn columnJingleDir;
            private DataColumn columnFireExplorerCacheDb;

            public FileLocationsDataTable()
            {
                TableName = "FileLocations";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected FileLocationsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn LastBrowseDirectoryColumn { get { return columnLastBrowseDirectory; } }
            public DataColumn BelveTroDbColumn { get { return columnBelveTroDb; } }
            public DataColumn FireOpsDbColumn { get { return columnFireOpsDb; } }
            public DataColumn CalneRaExeColumn { get { return columnCalneRaExe; } }
            public DataColumn FireExplorerExeColumn { get { return columnFireExplorerExe; } }
            public DataColumn FireHistoryExeColumn { get { return columnFireHistoryExe; } }
            public DataColumn PlayListDirColumn { get { return columnPlayListDir; } }
            public DataColumn RecDirColumn { get { return columnRecDir; } }
            public DataColumn FireExplorerDirectoryColumn { get { return columnFireExplorerDirectory; } }
            public DataColumn LogDirColumn { get { return columnLogDir; } }
            public DataColumn JingleDirColumn { get { return columnJingleDir; } }
            public DataColumn FireExplorerCacheDbColumn { get { return columnFireExplorerCacheDb; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public FileLocationsRow this[int index] { get { return (FileLocationsRow)Rows[index]; } }

            public void AddFileLocationsRow(FileLocationsRow row)
            {
                Rows.Add(row);
            }

            public FileLocationsRow NewFileLocationsRow()
            {
                return (FileLocationsRow)NewRow();
            }

            public override DataTable Clone()
            {
                FileLocationsDataTable cln = (FileLocationsDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new FileLocationsDataTable();
            }

            internal void InitVars()
            {
                columnLastBrowseDirectory = Columns["LastBrowseDirectory"];
                columnBelveTroDb = Columns["BelveTroDb"];
                columnFireOpsDb = Columns["FireOpsDb"];
                columnCalneRaExe = Columns["CalneRaExe"];
                columnFireExplorerExe = Columns["FireExplorerExe"];
                columnFireHistoryExe = Columns["FireHistoryExe"];
                columnPlayListDir = Columns["PlayListDir"];
                columnRecDir = Columns["RecDir"];
                columnFireExplorerDirectory = Columns["FireExplorerDirectory"];
                columnLogDir = Columns["LogDir"];
                columnJingleDir = Columns["JingleDir"];
                columnFireExplorerCacheDb = Columns["FireExplorerCacheDb"];
            }

            private void InitClass()
            {
                columnLastBrowseDirectory = new DataColumn("LastBrowseDirectory", typeof(string), null, MappingType.Element);
                Columns.Add(columnLastBrowseDirectory);
                columnBelveTroDb = new DataColumn("BelveTroDb", typeof(string), null, MappingType.Element);
                Columns.Add(columnBelveTroDb);
                columnFireOpsDb = new DataColumn("FireOpsDb", typeof(string), null, MappingType.Element);
                Columns.Add(columnFireOpsDb);
                columnCalneRaExe = new DataColumn("CalneRaExe", typeof(string), null, MappingType.Element);
                Columns.Add(columnCalneRaExe);
                columnFireExplorerExe = new DataColumn("FireExplorerExe", typeof(string), null, MappingType.Element);
                Columns.Add(columnFireExplorerExe);
                columnFireHistoryExe = new DataColumn("FireHistoryExe", typeof(string), null, MappingType.Element);
                Columns.Add(columnFireHistoryExe);
                columnPlayListDir = new DataColumn("PlayListDir", typeof(string), null, MappingType.Element);
                Columns.Add(columnPlayListDir);
                columnRecDir = new DataColumn("RecDir", typeof(string), null, MappingType.Element);
                Columns.Add(columnRecDir);
                columnFireExplorerDirectory = new DataColumn("FireExplorerDirectory", typeof(string), null, MappingType.Element);
                Columns.Add(columnFireExplorerDirectory);
                columnLogDir = new DataColumn("LogDir", typeof(string), null, MappingType.Element);
                Columns.Add(columnLogDir);
                columnJingleDir = new DataColumn("JingleDir", typeof(string), null, MappingType.Element);
                Columns.Add(columnJingleDir);
                columnFireExplorerCacheDb = new DataColumn("FireExplorerCacheDb", typeof(string), null, MappingType.Element);
                Columns.Add(columnFireExplorerCacheDb);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new FileLocationsRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(FileLocationsRow);
            }

        }

        public partial class FileLocationsRow : DataRow
        {
            private FileLocationsDataTable tableFileLocations;

            internal FileLocationsRow(DataRowBuilder rb) : base(rb)
            {
                tableFileLocations = (FileLocationsDataTable)Table;
            }

            public string LastBrowseDirectory
            {
                get { return IsNull(tableFileLocations.LastBrowseDirectoryColumn) ? string.Empty : (string)this[tableFileLocations.LastBrowseDirectoryColumn]; }
                set { this[tableFileLocations.LastBrowseDirectoryColumn] = value; }
            }

            public string BelveTroDb
            {
                get { return IsNull(tableFileLocations.BelveTroDbColumn) ? string.Empty : (string)this[tableFileLocations.BelveTroDbColumn]; }
                set { this[tableFileLocations.BelveTroDbColumn] = value; }
            }

            public string FireOpsDb
            {
                get { return IsNull(tableFileLocations.FireOpsDbColumn) ? string.Empty : (string)this[tableFileLocations.FireOpsDbColumn]; }
                set { this[tableFileLocations.FireOpsDbColumn] = value; }
            }

            public string CalneRaExe
            {
                get { return IsNull(tableFileLocations.CalneRaExeColumn) ? string.Empty : (string)this[tableFileLocations.CalneRaExeColumn]; }
                set { this[tableFileLocations.CalneRaExeColumn] = value; }
            }

            public string FireExplorerExe
            {
                get { return IsNull(tableFileLocations.FireExplorerExeColumn) ? string.Empty : (string)this[tableFileLocations.FireExplorerExeColumn]; }
                set { this[tableFileLocations.FireExplorerExeColumn] = value; }
            }

            public string FireHistoryExe
            {
                get { return IsNull(tableFileLocations.FireHistoryExeColumn) ? string.Empty : (string)this[tableFileLocations.FireHistoryExeColumn]; }
                set { this[tableFileLocations.FireHistoryExeColumn] = value; }
            }

            public string PlayListDir
            {
                get { return IsNull(tableFileLocations.PlayListDirColumn) ? string.Empty : (string)this[tableFileLocations.PlayListDirColumn]; }
                set { this[tableFileLocations.PlayListDirColumn] = value; }
            }

            public string RecDir
            {
                get { return IsNull(tableFileLocations.RecDirColumn) ? string.Empty : (string)this[tableFileLocations.RecDirColumn]; }
                set { this[tableFileLocations.RecDirColumn] = value; }
            }

            public string FireExplorerDirectory
            {
                get { return IsNull(tableFileLocations.FireExplorerDirectoryColumn) ? string.Empty : (string)this[tableFileLocations.FireExplorerDirectoryColumn]; }
                set { this[tableFileLocations.FireExplorerDirectoryColumn] = value; }
            }

            public string LogDir
            {
                get { return IsNull(tableFileLocations.LogDirColumn) ? string.Empty : (string)this[tableFileLocations.LogDirColumn]; }
                set { this[tableFileLocations.LogDirColumn] = value; }
            }

            public string JingleDir
            {
                get { return IsNull(tableFileLocations.JingleDirColumn) ? string.Empty : (string)this[tableFileLocations.JingleDirColumn]; }
                set { this[tableFileLocations.JingleDirColumn] = value; }
            }

            public string FireExplorerCacheDb
            {
                get { return IsNull(tableFileLocations.FireExplorerCacheDbColumn) ? string.Empty : (string)this[tableFileLocations.FireExplorerCacheDbColumn]; }
                set { this[tableFileLocations.FireExplorerCacheDbColumn] = value; }
            }

        }

        [Serializable]
        public partial class CyraNiaDataTable : TypedTableBase<CyraNiaRow>
        {
            private DataColumn columnServerName;
            private DataColumn columnDatabase;
            private DataColumn columnUserID;
            private DataColumn columnPassword;
            private DataColumn columnRealtimeUpdate;
            private DataColumn columnLogin;
            private DataColumn columnPwd;
            private DataColumn columnLogDir;
            private DataColumn columnCompanyID;
            private DataColumn columnCompanyName;

            public CyraNiaDataTable()
            {
                TableName = "CyraNia";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected CyraNiaDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn ServerNameColumn { get { return columnServerName; } }
            public DataColumn DatabaseColumn { get { return columnDatabase; } }
            public DataColumn UserIDColumn { get { return columnUserID; } }
            public DataColumn PasswordColumn { get { return columnPassword; } }
            public DataColumn RealtimeUpdateColumn { get { return columnRealtimeUpdate; } }
            public DataColumn LoginColumn { get { return columnLogin; } }
            public DataColumn PwdColumn { get { return columnPwd; } }
            public DataColumn LogDirColumn { get { return columnLogDir; } }
            public DataColumn CompanyIDColumn { get { return columnCompanyID; } }
            public DataColumn CompanyNameColumn { get { return columnCompanyName; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public CyraNiaRow this[int index] { get { return (CyraNiaRow)Rows[index]; } }

            public void AddCyraNiaRow(CyraNiaRow row)
            {
                Rows.Add(row);
            }

            public CyraNiaRow NewCyraNiaRow()
            {
                return (CyraNiaRow)NewRow();
            }

            public override DataTable Clone()
            {
                CyraNiaDataTable cln = (CyraNiaDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new CyraNiaDataTable();
            }

            internal void InitVars()
            {
                columnServerName = Columns["ServerName"];
                columnDatabase = Columns["Database"];
                columnUserID = Columns["UserID"];
                columnPassword = Columns["Password"];
                columnRealtimeUpdate = Columns["RealtimeUpdate"];
                columnLogin = Columns["Login"];
                columnPwd = Columns["Pwd"];
                columnLogDir = Columns["LogDir"];
                columnCompanyID = Columns["CompanyID"];
                columnCompanyName = Columns["CompanyName"];
            }

            private void InitClass()
            {
                columnServerName = new DataColumn("ServerName", typeof(string), null, MappingType.Element);
                Columns.Add(columnServerName);
                columnDatabase = new DataColumn("Database", typeof(string), null, MappingType.Element);
                Columns.Add(columnDatabase);
                columnUserID = new DataColumn("UserID", typeof(string), null, MappingType.Element);
                Columns.Add(columnUserID);
                columnPassword = new DataColumn("Password", typeof(string), null, MappingType.Element);
                Columns.Add(columnPassword);
                columnRealtimeUpdate = new DataColumn("RealtimeUpdate", typeof(int), null, MappingType.Element);
                Columns.Add(columnRealtimeUpdate);
                columnLogin = new DataColumn("Login", typeof(string), null, MappingType.Element);
                Columns.Add(columnLogin);
                columnPwd = new DataColumn("Pwd", typeof(string), null, MappingType.Element);
                Columns.Add(columnPwd);
                columnLogDir = new DataColumn("LogDir", typeof(string), null, MappingType.Element);
                Columns.Add(columnLogDir);
                columnCompanyID = new DataColumn("CompanyID", typeof(int), null, MappingType.Element);
                Columns.Add(columnCompanyID);
                columnCompanyName = new DataColumn("CompanyName", typeof(string), null, MappingType.Element);
                Columns.Add(columnCompanyName);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new CyraNiaRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(CyraNiaRow);
            }

        }

        public partial class CyraNiaRow : DataRow
        {
            private CyraNiaDataTable tableCyraNia;

            internal CyraNiaRow(DataRowBuilder rb) : base(rb)
            {
                tableCyraNia = (CyraNiaDataTable)Table;
            }

            public string ServerName
            {
                get { return IsNull(tableCyraNia.ServerNameColumn) ? string.Empty : (string)this[tableCyraNia.ServerNameColumn]; }
                set { this[tableCyraNia.ServerNameColumn] = value; }
            }

            public string Database
            {
                get { return IsNull(tableCyraNia.DatabaseColumn) ? string.Empty : (string)this[tableCyraNia.DatabaseColumn]; }
                set { this[tableCyraNia.DatabaseColumn] = value; }
            }

            public string UserID
            {
                get { return IsNull(tableCyraNia.UserIDColumn) ? string.Empty : (string)this[tableCyraNia.UserIDColumn]; }
                set { this[tableCyraNia.UserIDColumn] = value; }
            }

            public string Password
            {
                get { return IsNull(tableCyraNia.PasswordColumn) ? string.Empty : (string)this[tableCyraNia.PasswordColumn]; }
                set { this[tableCyraNia.PasswordColumn] = value; }
            }

            public int RealtimeUpdate
            {
                get
                {
                    try { return (int)this[tableCyraNia.RealtimeUpdateColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'RealtimeUpdate' u tablici 'CyraNia' je DBNull.", e); }
                }
                set { this[tableCyraNia.RealtimeUpdateColumn] = value; }
            }

            public string Login
            {
                get { return IsNull(tableCyraNia.LoginColumn) ? string.Empty : (string)this[tableCyraNia.LoginColumn]; }
                set { this[tableCyraNia.LoginColumn] = value; }
            }

            public string Pwd
            {
                get { return IsNull(tableCyraNia.PwdColumn) ? string.Empty : (string)this[tableCyraNia.PwdColumn]; }
                set { this[tableCyraNia.PwdColumn] = value; }
            }

            public string LogDir
            {
                get { return IsNull(tableCyraNia.LogDirColumn) ? string.Empty : (string)this[tableCyraNia.LogDirColumn]; }
                set { this[tableCyraNia.LogDirColumn] = value; }
            }

            public int CompanyID
            {
                get
                {
                    try { return (int)this[tableCyraNia.CompanyIDColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'CompanyID' u tablici 'CyraNia' je DBNull.", e); }
                }
                set { this[tableCyraNia.CompanyIDColumn] = value; }
            }

            public string CompanyName
            {
                get { return IsNull(tableCyraNia.CompanyNameColumn) ? string.Empty : (string)this[tableCyraNia.CompanyNameColumn]; }
                set { this[tableCyraNia.CompanyNameColumn] = value; }
            }

        }

        [Serializable]
        public partial class FireSaveDataTable : TypedTableBase<FireSaveRow>
        {
            private DataColumn columnActive;
            private DataColumn columnServerName;
            private DataColumn columnPort;
            private DataColumn columnDeviceName;
            private DataColumn columnRecordingFormat;
            private DataColumn columnRecordingChannels;
            private DataColumn columnFileDirectory;

            public FireSaveDataTable()
            {
                TableName = "FireSave";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected FireSaveDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn ActiveColumn { get { return columnActive; } }
            public DataColumn ServerNameColumn { get { return columnServerName; } }
            public DataColumn PortColumn { get { return columnPort; } }
            public DataColumn DeviceNameColumn { get { return columnDeviceName; } }
            public DataColumn RecordingFormatColumn { get { return columnRecordingFormat; } }
            public DataColumn RecordingChannelsColumn { get { return columnRecordingChannels; } }
            public DataColumn FileDirectoryColumn { get { return columnFileDirectory; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public FireSaveRow this[int index] { get { return (FireSaveRow)Rows[index]; } }

            public void AddFireSaveRow(FireSaveRow row)
            {
                Rows.Add(row);
            }

            public FireSaveRow NewFireSaveRow()
            {
                return (FireSaveRow)NewRow();
            }

            public override DataTable Clone()
            {
                FireSaveDataTable cln = (FireSaveDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new FireSaveDataTable();
            }

            internal void InitVars()
            {
                columnActive = Columns["Active"];
                columnServerName = Columns["ServerName"];
                columnPort = Columns["Port"];
                columnDeviceName = Columns["DeviceName"];
                columnRecordingFormat = Columns["RecordingFormat"];
                columnRecordingChannels = Columns["RecordingChannels"];
                columnFileDirectory = Columns["FileDirectory"];
            }

            private void InitClass()
            {
                columnActive = new DataColumn("Active", typeof(int), null, MappingType.Element);
                Columns.Add(columnActive);
                columnServerName = new DataColumn("ServerName", typeof(string), null, MappingType.Element);
                Columns.Add(columnServerName);
                columnPort = new DataColumn("Port", typeof(int), null, MappingType.Element);
                Columns.Add(columnPort);
                columnDeviceName = new DataColumn("DeviceName", typeof(string), null, MappingType.Element);
                Columns.Add(columnDeviceName);
                columnRecordingFormat = new DataColumn("RecordingFormat", typeof(int), null, MappingType.Element);
                Columns.Add(columnRecordingFormat);
                columnRecordingChannels = new DataColumn("RecordingChannels", typeof(int), null, MappingType.Element);
                Columns.Add(columnRecordingChannels);
                columnFileDirectory = new DataColumn("FileDirectory", typeof(string), null, MappingType.Element);
                Columns.Add(columnFileDirectory);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new FireSaveRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(FireSaveRow);
            }

        }

        public partial class FireSaveRow : DataRow
        {
            private FireSaveDataTable tableFireSave;

            internal FireSaveRow(DataRowBuilder rb) : base(rb)
            {
                tableFireSave = (FireSaveDataTable)Table;
            }

            public int Active
            {
                get
                {
                    try { return (int)this[tableFireSave.ActiveColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Active' u tablici 'FireSave' je DBNull.", e); }
                }
                set { this[tableFireSave.ActiveColumn] = value; }
            }

            public string ServerName
            {
                get { return IsNull(tableFireSave.ServerNameColumn) ? string.Empty : (string)this[tableFireSave.ServerNameColumn]; }
                set { this[tableFireSave.ServerNameColumn] = value; }
            }

            public int Port
            {
                get
                {
                    try { return (int)this[tableFireSave.PortColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Port' u tablici 'FireSave' je DBNull.", e); }
                }
                set { this[tableFireSave.PortColumn] = value; }
            }

            public string DeviceName
            {
                get { return IsNull(tableFireSave.DeviceNameColumn) ? string.Empty : (string)this[tableFireSave.DeviceNameColumn]; }
                set { this[tableFireSave.DeviceNameColumn] = value; }
            }

            public int RecordingFormat
            {
                get
                {
                    try { return (int)this[tableFireSave.RecordingFormatColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'RecordingFormat' u tablici 'FireSave' je DBNull.", e); }
                }
                set { this[tableFireSave.RecordingFormatColumn] = value; }
            }

            public int RecordingChannels
            {
                get
                {
                    try { return (int)this[tableFireSave.RecordingChannelsColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'RecordingChannels' u tablici 'FireSave' je DBNull.", e); }
                }
                set { this[tableFireSave.RecordingChannelsColumn] = value; }
            }

            public string FileDirectory
            {
                get { return IsNull(tableFireSave.FileDirectoryColumn) ? string.Empty : (string)this[tableFireSave.FileDirectoryColumn]; }
                set { this[tableFireSave.FileDirectoryColumn] = value; }
            }

        }

        [Serializable]
        public partial class FireStatUploadDataTable : TypedTableBase<FireStatUploadRow>
        {
            private DataColumn columnEnabled;
            private DataColumn columnUrl;
            private DataColumn columnApiKey;
            private DataColumn columnIntervalSec;

            public FireStatUploadDataTable()
            {
                TableName = "FireStatUpload";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected FireStatUploadDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn EnabledColumn { get { return columnEnabled; } }
            public DataColumn UrlColumn { get { return columnUrl; } }
            public DataColumn ApiKeyColumn { get { return columnApiKey; } }
            public DataColumn IntervalSecColumn { get { return columnIntervalSec; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public FireStatUploadRow this[int index] { get { return (FireStatUploadRow)Rows[index]; } }

            public void AddFireStatUploadRow(FireStatUploadRow row)
            {
                Rows.Add(row);
            }

            public FireStatUploadRow NewFireStatUploadRow()
            {
                return (FireStatUploadRow)NewRow();
            }

            public override DataTable Clone()
            {
                FireStatUploadDataTable cln = (FireStatUploadDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new FireStatUploadDataTable();
            }

            internal void InitVars()
            {
                columnEnabled = Columns["Enabled"];
                columnUrl = Columns["Url"];
                columnApiKey = Columns["ApiKey"];
                columnIntervalSec = Columns["IntervalSec"];
            }

            private void InitClass()
            {
                columnEnabled = new DataColumn("Enabled", typeof(int), null, MappingType.Element);
                Columns.Add(columnEnabled);
                columnUrl = new DataColumn("Url", typeof(string), null, MappingType.Element);
                Columns.Add(columnUrl);
                columnApiKey = new DataColumn("ApiKey", typeof(string), null, MappingType.Element);
                Columns.Add(columnApiKey);
                columnIntervalSec = new DataColumn("IntervalSec", typeof(int), null, MappingType.Element);
                Columns.Add(columnIntervalSec);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new FireStatUploadRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(FireStatUploadRow);
            }

        }

        public partial class FireStatUploadRow : DataRow
        {
            private FireStatUploadDataTable tableFireStatUpload;

            internal FireStatUploadRow(DataRowBuilder rb) : base(rb)
            {
                tableFireStatUpload = (FireStatUploadDataTable)Table;
            }

            public int Enabled
            {
                get
                {
                    try { return (int)this[tableFireStatUpload.EnabledColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Enabled' u tablici 'FireStatUpload' je DBNull.", e); }
                }
                set { this[tableFireStatUpload.EnabledColumn] = value; }
            }

            public string Url
            {
                get { return IsNull(tableFireStatUpload.UrlColumn) ? string.Empty : (string)this[tableFireStatUpload.UrlColumn]; }
                set { this[tableFireStatUpload.UrlColumn] = value; }
            }

            public string ApiKey
            {
                get { return IsNull(tableFireStatUpload.ApiKeyColumn) ? string.Empty : (string)this[tableFireStatUpload.ApiKeyColumn]; }
                set { this[tableFireStatUpload.ApiKeyColumn] = value; }
            }

            public int IntervalSec
            {
                get
                {
                    try { return (int)this[tableFireStatUpload.IntervalSecColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'IntervalSec' u tablici 'FireStatUpload' je DBNull.", e); }
                }
                set { this[tableFireStatUpload.IntervalSecColumn] = value; }
            }

        }

        [Serializable]
        public partial class LibraryButtonsDataTable : TypedTableBase<LibraryButtonsRow>
        {
            private DataColumn columnButtonNo;
            private DataColumn columnButtonXIndex;
            private DataColumn columnButtonXText;
            private DataColumn columnButtonXCommandType;
            private DataColumn columnButtonXCategoryID;
            private DataColumn columnButtonXLimitDirectory;
            private DataColumn columnButtonXStartDirectory;
            private DataColumn columnButtonXDirectory;
            private DataColumn columnButtonXTabColor;
            private DataColumn columnButtonXIcon;
            private DataColumn columnFadeOutX;

            public LibraryButtonsDataTable()
            {
                TableName = "LibraryButtons";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected LibraryButtonsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn ButtonNoColumn { get { return columnButtonNo; } }
            public DataColumn ButtonXIndexColumn { get { return columnButtonXIndex; } }
            public DataColumn ButtonXTextColumn { get { return columnButtonXText; } }
            public DataColumn ButtonXCommandTypeColumn { get { return columnButtonXCommandType; } }
            public DataColumn ButtonXCategoryIDColumn { get { return columnButtonXCategoryID; } }
            public DataColumn ButtonXLimitDirectoryColumn { get { return columnButtonXLimitDirectory; } }
            public DataColumn ButtonXStartDirectoryColumn { get { return columnButtonXStartDirectory; } }
            public DataColumn ButtonXDirectoryColumn { get { return columnButtonXDirectory; } }
            public DataColumn ButtonXTabColorColumn { get { return columnButtonXTabColor; } }
            public DataColumn ButtonXIconColumn { get { return columnButtonXIcon; } }
            public DataColumn FadeOutXColumn { get { return columnFadeOutX; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public LibraryButtonsRow this[int index] { get { return (LibraryButtonsRow)Rows[index]; } }

            public void AddLibraryButtonsRow(LibraryButtonsRow row)
            {
                Rows.Add(row);
            }

            public LibraryButtonsRow NewLibraryButtonsRow()
            {
                return (LibraryButtonsRow)NewRow();
            }

            public override DataTable Clone()
            {
                LibraryButtonsDataTable cln = (LibraryButtonsDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new LibraryButtonsDataTable();
            }

            internal void InitVars()
            {
                columnButtonNo = Columns["ButtonNo"];
                columnButtonXIndex = Columns["ButtonXIndex"];
                columnButtonXText = Columns["ButtonXText"];
                columnButtonXCommandType = Columns["ButtonXCommandType"];
                columnButtonXCategoryID = Columns["ButtonXCategoryID"];
                columnButtonXLimitDirectory = Columns["ButtonXLimitDirectory"];
                columnButtonXStartDirectory = Columns["ButtonXStartDirectory"];
                columnButtonXDirectory = Columns["ButtonXDirectory"];
                columnButtonXTabColor = Columns["ButtonXTabColor"];
                columnButtonXIcon = Columns["ButtonXIcon"];
                columnFadeOutX = Columns["FadeOutX"];
            }

            private void InitClass()
            {
                columnButtonNo = new DataColumn("ButtonNo", typeof(int), null, MappingType.Element);
                Columns.Add(columnButtonNo);
                columnButtonXIndex = new DataColumn("ButtonXIndex", typeof(int), null, MappingType.Element);
                Columns.Add(columnButtonXIndex);
                columnButtonXText = new DataColumn("ButtonXText", typeof(string), null, MappingType.Element);
                Columns.Add(columnButtonXText);
                columnButtonXCommandType = new DataColumn("ButtonXCommandType", typeof(int), null, MappingType.Element);
                Columns.Add(columnButtonXCommandType);
                columnButtonXCategoryID = new DataColumn("ButtonXCategoryID", typeof(int), null, MappingType.Element);
                Columns.Add(columnButtonXCategoryID);
                columnButtonXLimitDirectory = new DataColumn("ButtonXLimitDirectory", typeof(string), null, MappingType.Element);
                Columns.Add(columnButtonXLimitDirectory);
                columnButtonXStartDirectory = new DataColumn("ButtonXStartDirectory", typeof(string), null, MappingType.Element);
                Columns.Add(columnButtonXStartDirectory);
                columnButtonXDirectory = new DataColumn("ButtonXDirectory", typeof(string), null, MappingType.Element);
                Columns.Add(columnButtonXDirectory);
                columnButtonXTabColor = new DataColumn("ButtonXTabColor", typeof(string), null, MappingType.Element);
                Columns.Add(columnButtonXTabColor);
                columnButtonXIcon = new DataColumn("ButtonXIcon", typeof(string), null, MappingType.Element);
                Columns.Add(columnButtonXIcon);
                columnFadeOutX = new DataColumn("FadeOutX", typeof(int), null, MappingType.Element);
                Columns.Add(columnFadeOutX);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new LibraryButtonsRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(LibraryButtonsRow);
            }

        }

        public partial class LibraryButtonsRow : DataRow
        {
            private LibraryButtonsDataTable tableLibraryButtons;

            internal LibraryButtonsRow(DataRowBuilder rb) : base(rb)
            {
                tableLibraryButtons = (LibraryButtonsDataTable)Table;
            }

            public int ButtonNo
            {
                get
                {
                    try { return (int)this[tableLibraryButtons.ButtonNoColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'ButtonNo' u tablici 'LibraryButtons' je DBNull.", e); }
                }
                set { this[tableLibraryButtons.ButtonNoColumn] = value; }
            }

            public int ButtonXIndex
            {
                get
                {
                    try { return (int)this[tableLibraryButtons.ButtonXIndexColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'ButtonXIndex' u tablici 'LibraryButtons' je DBNull.", e); }
                }
                set { this[tableLibraryButtons.ButtonXIndexColumn] = value; }
            }

            public string ButtonXText
            {
                get { return IsNull(tableLibraryButtons.ButtonXTextColumn) ? string.Empty : (string)this[tableLibraryButtons.ButtonXTextColumn]; }
                set { this[tableLibraryButtons.ButtonXTextColumn] = value; }
            }

            public int ButtonXCommandType
            {
                get
                {
                    try { return (int)this[tableLibraryButtons.ButtonXCommandTypeColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'ButtonXCommandType' u tablici 'LibraryButtons' je DBNull.", e); }
                }
                set { this[tableLibraryButtons.ButtonXCommandTypeColumn] = value; }
            }

            public int ButtonXCategoryID
            {
                get
                {
                    try { return (int)this[tableLibraryButtons.ButtonXCategoryIDColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'ButtonXCategoryID' u tablici 'LibraryButtons' je DBNull.", e); }
                }
                set { this[tableLibraryButtons.ButtonXCategoryIDColumn] = value; }
            }

            public string ButtonXLimitDirectory
            {
                get { return IsNull(tableLibraryButtons.ButtonXLimitDirectoryColumn) ? string.Empty : (string)this[tableLibraryButtons.ButtonXLimitDirectoryColumn]; }
                set { this[tableLibraryButtons.ButtonXLimitDirectoryColumn] = value; }
            }

            public string ButtonXStartDirectory
            {
                get { return IsNull(tableLibraryButtons.ButtonXStartDirectoryColumn) ? string.Empty : (string)this[tableLibraryButtons.ButtonXStartDirectoryColumn]; }
                set { this[tableLibraryButtons.ButtonXStartDirectoryColumn] = value; }
            }

            public string ButtonXDirectory
            {
                get { return IsNull(tableLibraryButtons.ButtonXDirectoryColumn) ? string.Empty : (string)this[tableLibraryButtons.ButtonXDirectoryColumn]; }
                set { this[tableLibraryButtons.ButtonXDirectoryColumn] = value; }
            }

            public string ButtonXTabColor
            {
                get { return IsNull(tableLibraryButtons.ButtonXTabColorColumn) ? string.Empty : (string)this[tableLibraryButtons.ButtonXTabColorColumn]; }
                set { this[tableLibraryButtons.ButtonXTabColorColumn] = value; }
            }

            public string ButtonXIcon
            {
                get { return IsNull(tableLibraryButtons.ButtonXIconColumn) ? string.Empty : (string)this[tableLibraryButtons.ButtonXIconColumn]; }
                set { this[tableLibraryButtons.ButtonXIconColumn] = value; }
            }

            public int FadeOutX
            {
                get
                {
                    try { return (int)this[tableLibraryButtons.FadeOutXColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'FadeOutX' u tablici 'LibraryButtons' je DBNull.", e); }
                }
                set { this[tableLibraryButtons.FadeOutXColumn] = value; }
            }

        }

        [Serializable]
        public partial class LicensingDataTable : TypedTableBase<LicensingRow>
        {
            private DataColumn columnCustomer;
            private DataColumn columnOther;
            private DataColumn columnTimeCode;
            private DataColumn columnFPCode1;
            private DataColumn columnFPCode2;
            private DataColumn columnFPCode3;

            public LicensingDataTable()
            {
                TableName = "Licensing";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected LicensingDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn CustomerColumn { get { return columnCustomer; } }
            public DataColumn OtherColumn { get { return columnOther; } }
            public DataColumn TimeCodeColumn { get { return columnTimeCode; } }
            public DataColumn FPCode1Column { get { return columnFPCode1; } }
            public DataColumn FPCode2Column { get { return columnFPCode2; } }
            public DataColumn FPCode3Column { get { return columnFPCode3; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public LicensingRow this[int index] { get { return (LicensingRow)Rows[index]; } }

            public void AddLicensingRow(LicensingRow row)
            {
                Rows.Add(row);
            }

            public LicensingRow NewLicensingRow()
            {
                return (LicensingRow)NewRow();
            }

            public override DataTable Clone()
            {
                LicensingDataTable cln = (LicensingDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new LicensingDataTable();
            }

            internal void InitVars()
            {
                columnCustomer = Columns["Customer"];
                columnOther = Columns["Other"];
                columnTimeCode = Columns["TimeCode"];
                columnFPCode1 = Columns["FPCode1"];
                columnFPCode2 = Columns["FPCode2"];
                columnFPCode3 = Columns["FPCode3"];
            }

            private void InitClass()
            {
                columnCustomer = new DataColumn("Customer", typeof(string), null, MappingType.Element);
                Columns.Add(columnCustomer);
                columnOther = new DataColumn("Other", typeof(string), null, MappingType.Element);
                Columns.Add(columnOther);
                columnTimeCode = new DataColumn("TimeCode", typeof(string), null, MappingType.Element);
                Columns.Add(columnTimeCode);
                columnFPCode1 = new DataColumn("FPCode1", typeof(string), null, MappingType.Element);
                Columns.Add(columnFPCode1);
                columnFPCode2 = new DataColumn("FPCode2", typeof(string), null, MappingType.Element);
                Columns.Add(columnFPCode2);
                columnFPCode3 = new DataColumn("FPCode3", typeof(string), null, MappingType.Element);
                Columns.Add(columnFPCode3);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new LicensingRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(LicensingRow);
            }

        }

        public partial class LicensingRow : DataRow
        {
            private LicensingDataTable tableLicensing;

            internal LicensingRow(DataRowBuilder rb) : base(rb)
            {
                tableLicensing = (LicensingDataTable)Table;
            }

            public string Customer
            {
                get { return IsNull(tableLicensing.CustomerColumn) ? string.Empty : (string)this[tableLicensing.CustomerColumn]; }
                set { this[tableLicensing.CustomerColumn] = value; }
            }

            public string Other
            {
                get { return IsNull(tableLicensing.OtherColumn) ? string.Empty : (string)this[tableLicensing.OtherColumn]; }
                set { this[tableLicensing.OtherColumn] = value; }
            }

            public string TimeCode
            {
                get { return IsNull(tableLicensing.TimeCodeColumn) ? string.Empty : (string)this[tableLicensing.TimeCodeColumn]; }
                set { this[tableLicensing.TimeCodeColumn] = value; }
            }

            public string FPCode1
            {
                get { return IsNull(tableLicensing.FPCode1Column) ? string.Empty : (string)this[tableLicensing.FPCode1Column]; }
                set { this[tableLicensing.FPCode1Column] = value; }
            }

            public string FPCode2
            {
                get { return IsNull(tableLicensing.FPCode2Column) ? string.Empty : (string)this[tableLicensing.FPCode2Column]; }
                set { this[tableLicensing.FPCode2Column] = value; }
            }

            public string FPCode3
            {
                get { return IsNull(tableLicensing.FPCode3Column) ? string.Empty : (string)this[tableLicensing.FPCode3Column]; }
                set { this[tableLicensing.FPCode3Column] = value; }
            }

        }

        [Serializable]
        public partial class NewsDataTable : TypedTableBase<NewsRow>
        {
            private DataColumn columnEnabled;
            private DataColumn columnTitle;
            private DataColumn columnStreamUrl;
            private DataColumn columnPrepareLead;
            private DataColumn columnMaxWait;
            private DataColumn columnFadeAfter;
            private DataColumn columnMissingTone;
            private DataColumn columnInterruptedTone;
            private DataColumn columnShortReservation;
            private DataColumn columnShortMaximum;
            private DataColumn columnExtendedReservation;
            private DataColumn columnExtendedMaximum;
            private DataColumn columnPlusReservation;
            private DataColumn columnPlusMaximum;

            public NewsDataTable()
            {
                TableName = "News";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected NewsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn EnabledColumn { get { return columnEnabled; } }
            public DataColumn TitleColumn { get { return columnTitle; } }
            public DataColumn StreamUrlColumn { get { return columnStreamUrl; } }
            public DataColumn PrepareLeadColumn { get { return columnPrepareLead; } }
            public DataColumn MaxWaitColumn { get { return columnMaxWait; } }
            public DataColumn FadeAfterColumn { get { return columnFadeAfter; } }
            public DataColumn MissingToneColumn { get { return columnMissingTone; } }
            public DataColumn InterruptedToneColumn { get { return columnInterruptedTone; } }
            public DataColumn ShortReservationColumn { get { return columnShortReservation; } }
            public DataColumn ShortMaximumColumn { get { return columnShortMaximum; } }
            public DataColumn ExtendedReservationColumn { get { return columnExtendedReservation; } }
            public DataColumn ExtendedMaximumColumn { get { return columnExtendedMaximum; } }
            public DataColumn PlusReservationColumn { get { return columnPlusReservation; } }
            public DataColumn PlusMaximumColumn { get { return columnPlusMaximum; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public NewsRow this[int index] { get { return (NewsRow)Rows[index]; } }

            public void AddNewsRow(NewsRow row)
            {
                Rows.Add(row);
            }

            public NewsRow NewNewsRow()
            {
                return (NewsRow)NewRow();
            }

            public override DataTable Clone()
            {
                NewsDataTable cln = (NewsDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new NewsDataTable();
            }

            internal void InitVars()
            {
                columnEnabled = Columns["Enabled"];
                columnTitle = Columns["Title"];
                columnStreamUrl = Columns["StreamUrl"];
                columnPrepareLead = Columns["PrepareLead"];
                columnMaxWait = Columns["MaxWait"];
                columnFadeAfter = Columns["FadeAfter"];
                columnMissingTone = Columns["MissingTone"];
                columnInterruptedTone = Columns["InterruptedTone"];
                columnShortReservation = Columns["ShortReservation"];
                columnShortMaximum = Columns["ShortMaximum"];
                columnExtendedReservation = Columns["ExtendedReservation"];
                columnExtendedMaximum = Columns["ExtendedMaximum"];
                columnPlusReservation = Columns["PlusReservation"];
                columnPlusMaximum = Columns["PlusMaximum"];
            }

            private void InitClass()
            {
                columnEnabled = new DataColumn("Enabled", typeof(int), null, MappingType.Element);
                Columns.Add(columnEnabled);
                columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                Columns.Add(columnTitle);
                columnStreamUrl = new DataColumn("StreamUrl", typeof(string), null, MappingType.Element);
                Columns.Add(columnStreamUrl);
                columnPrepareLead = new DataColumn("PrepareLead", typeof(int), null, MappingType.Element);
                Columns.Add(columnPrepareLead);
                columnMaxWait = new DataColumn("MaxWait", typeof(int), null, MappingType.Element);
                Columns.Add(columnMaxWait);
                columnFadeAfter = new DataColumn("FadeAfter", typeof(int), null, MappingType.Element);
                Columns.Add(columnFadeAfter);
                columnMissingTone = new DataColumn("MissingTone", typeof(string), null, MappingType.Element);
                Columns.Add(columnMissingTone);
                columnInterruptedTone = new DataColumn("InterruptedTone", typeof(string), null, MappingType.Element);
                Columns.Add(columnInterruptedTone);
                columnShortReservation = new DataColumn("ShortReservation", typeof(int), null, MappingType.Element);
                Columns.Add(columnShortReservation);
                columnShortMaximum = new DataColumn("ShortMaximum", typeof(int), null, MappingType.Element);
                Columns.Add(columnShortMaximum);
                columnExtendedReservation = new DataColumn("ExtendedReservation", typeof(int), null, MappingType.Element);
                Columns.Add(columnExtendedReservation);
                columnExtendedMaximum = new DataColumn("ExtendedMaximum", typeof(int), null, MappingType.Element);
                Columns.Add(columnExtendedMaximum);
                columnPlusReservation = new DataColumn("PlusReservation", typeof(int), null, MappingType.Element);
                Columns.Add(columnPlusReservation);
                columnPlusMaximum = new DataColumn("PlusMaximum", typeof(int), null, MappingType.Element);
                Columns.Add(columnPlusMaximum);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new NewsRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(NewsRow);
            }

        }

        public partial class NewsRow : DataRow
        {
            private NewsDataTable tableNews;

            internal NewsRow(DataRowBuilder rb) : base(rb)
            {
                tableNews = (NewsDataTable)Table;
            }

            public int Enabled
            {
                get
                {
                    try { return (int)this[tableNews.EnabledColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Enabled' u tablici 'News' je DBNull.", e); }
                }
                set { this[tableNews.EnabledColumn] = value; }
            }

            public string Title
            {
                get { return IsNull(tableNews.TitleColumn) ? string.Empty : (string)this[tableNews.TitleColumn]; }
                set { this[tableNews.TitleColumn] = value; }
            }

            public string StreamUrl
            {
                get { return IsNull(tableNews.StreamUrlColumn) ? string.Empty : (string)this[tableNews.StreamUrlColumn]; }
                set { this[tableNews.StreamUrlColumn] = value; }
            }

            public int PrepareLead
            {
                get
                {
                    try { return (int)this[tableNews.PrepareLeadColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'PrepareLead' u tablici 'News' je DBNull.", e); }
                }
                set { this[tableNews.PrepareLeadColumn] = value; }
            }

            public int MaxWait
            {
                get
                {
                    try { return (int)this[tableNews.MaxWaitColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'MaxWait' u tablici 'News' je DBNull.", e); }
                }
                set { this[tableNews.MaxWaitColumn] = value; }
            }

            public int FadeAfter
            {
                get
                {
                    try { return (int)this[tableNews.FadeAfterColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'FadeAfter' u tablici 'News' je DBNull.", e); }
                }
                set { this[tableNews.FadeAfterColumn] = value; }
            }

            public string MissingTone
            {
                get { return IsNull(tableNews.MissingToneColumn) ? string.Empty : (string)this[tableNews.MissingToneColumn]; }
                set { this[tableNews.MissingToneColumn] = value; }
            }

            public string InterruptedTone
            {
                get { return IsNull(tableNews.InterruptedToneColumn) ? string.Empty : (string)this[tableNews.InterruptedToneColumn]; }
                set { this[tableNews.InterruptedToneColumn] = value; }
            }

            public int ShortReservation
            {
                get
                {
                    try { return (int)this[tableNews.ShortReservationColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'ShortReservation' u tablici 'News' je DBNull.", e); }
                }
                set { this[tableNews.ShortReservationColumn] = value; }
            }

            public int ShortMaximum
            {
                get
                {
                    try { return (int)this[tableNews.ShortMaximumColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'ShortMaximum' u tablici 'News' je DBNull.", e); }
                }
                set { this[tableNews.ShortMaximumColumn] = value; }
            }

            public int ExtendedReservation
            {
                get
                {
                    try { return (int)this[tableNews.ExtendedReservationColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'ExtendedReservation' u tablici 'News' je DBNull.", e); }
                }
                set { this[tableNews.ExtendedReservationColumn] = value; }
            }

            public int ExtendedMaximum
            {
                get
                {
                    try { return (int)this[tableNews.ExtendedMaximumColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'ExtendedMaximum' u tablici 'News' je DBNull.", e); }
                }
                set { this[tableNews.ExtendedMaximumColumn] = value; }
            }

            public int PlusReservation
            {
                get
                {
                    try { return (int)this[tableNews.PlusReservationColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'PlusReservation' u tablici 'News' je DBNull.", e); }
                }
                set { this[tableNews.PlusReservationColumn] = value; }
            }

            public int PlusMaximum
            {
                get
                {
                    try { return (int)this[tableNews.PlusMaximumColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'PlusMaximum' u tablici 'News' je DBNull.", e); }
                }
                set { this[tableNews.PlusMaximumColumn] = value; }
            }

        }

        [Serializable]
        public partial class OptionsDataTable : TypedTableBase<OptionsRow>
        {
            private DataColumn columnLastUser;
            private DataColumn columnPlayNextButton;
            private DataColumn columnJingleChannel;
            private DataColumn columnMixWaveMirror;
            private DataColumn columnMainWindowX;
            private DataColumn columnMainWindowY;
            private DataColumn columnLastCounterPositionX;
            private DataColumn columnLastCounterPositionY;
            private DataColumn columnCurrentWaveRamp;
            private DataColumn columnWaveRampDelay1;
            private DataColumn columnWaveRampVolume1;
            private DataColumn columnWaveRampDelay2;
            private DataColumn columnWaveRampVolume2;
            private DataColumn columnLastCategoryID;
            private DataColumn columnLastBlokID;
            private DataColumn columnAutoScanMode;
            private DataColumn columnPlayListAutomatic;
            private DataColumn columnAutoStart;
            private DataColumn columnPlayListZoom;
            private DataColumn columnCalneRaMoveable;
            private DataColumn columnShowSaveButton;
            private DataColumn columnTimeSyncServer;
            private DataColumn columnFileScanLimit;
            private DataColumn columnChannelPlayOrder;
            private DataColumn columnCtrlClickStop;
            private DataColumn columnChannelBlink;
            private DataColumn columnJingleDurationFormat;
            private DataColumn columnShowJingleDuration;
            private DataColumn columnForceCaps;
            private DataColumn columnSweeperCategories;
            private DataColumn columnLogRestartHour;
            private DataColumn columnPlaylistSaveFolderIndex;
            private DataColumn columnPlaylistLimit;
            private DataColumn columnAskPlaylistName;
            private DataColumn columnDisableShutdown;
            private DataColumn columnAllowMinimize;
            private DataColumn columnEnableWaveDiagram;
            private DataColumn columnLanguage;
            private DataColumn columnDatabaseVersionOK;
            private DataColumn columnSkin;
            private DataColumn columnControllerCOM;
            private DataColumn columnJingleShowVocal;
            private DataColumn columnDisableTagsInExplorer;
            private DataColumn columnCalneRaArtistField;
            private DataColumn columnCalneRaLockSortDirection;
            private DataColumn columnCalneRaKeepSelectionAcrossCategories;
            private DataColumn columnFireExplorerDateField;
            private DataColumn columnAdvancedMixing;

            public OptionsDataTable()
            {
                TableName = "Options";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected OptionsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn LastUserColumn { get { return columnLastUser; } }
            public DataColumn PlayNextButtonColumn { get { return columnPlayNextButton; } }
            public DataColumn JingleChannelColumn { get { return columnJingleChannel; } }
            public DataColumn MixWaveMirrorColumn { get { return columnMixWaveMirror; } }
            public DataColumn MainWindowXColumn { get { return columnMainWindowX; } }
            public DataColumn MainWindowYColumn { get { return columnMainWindowY; } }
            public DataColumn LastCounterPositionXColumn { get { return columnLastCounterPositionX; } }
            public DataColumn LastCounterPositionYColumn { get { return columnLastCounterPositionY; } }
            public DataColumn CurrentWaveRampColumn { get { return columnCurrentWaveRamp; } }
            public DataColumn WaveRampDelay1Column { get { return columnWaveRampDelay1; } }
            public DataColumn WaveRampVolume1Column { get { return columnWaveRampVolume1; } }
            public DataColumn WaveRampDelay2Column { get { return columnWaveRampDelay2; } }
            public DataColumn WaveRampVolume2Column { get { return columnWaveRampVolume2; } }
            public DataColumn LastCategoryIDColumn { get { return columnLastCategoryID; } }
            public DataColumn LastBlokIDColumn { get { return columnLastBlokID; } }
            public DataColumn AutoScanModeColumn { get { return columnAutoScanMode; } }
            public DataColumn PlayListAutomaticColumn { get { return columnPlayListAutomatic; } }
            public DataColumn AutoStartColumn { get { return columnAutoStart; } }
            public DataColumn PlayListZoomColumn { get { return columnPlayListZoom; } }
            public DataColumn CalneRaMoveableColumn { get { return columnCalneRaMoveable; } }
            public DataColumn ShowSaveButtonColumn { get { return columnShowSaveButton; } }
            public DataColumn TimeSyncServerColumn { get { return columnTimeSyncServer; } }
            public DataColumn FileScanLimitColumn { get { return columnFileScanLimit; } }
            public DataColumn ChannelPlayOrderColumn { get { return columnChannelPlayOrder; } }
            public DataColumn CtrlClickStopColumn { get { return columnCtrlClickStop; } }
            public DataColumn ChannelBlinkColumn { get { return columnChannelBlink; } }
            public DataColumn JingleDurationFormatColumn { get { return columnJingleDurationFormat; } }
            public DataColumn ShowJingleDurationColumn { get { return columnShowJingleDuration; } }
            public DataColumn ForceCapsColumn { get { return columnForceCaps; } }
            public DataColumn SweeperCategoriesColumn { get { return columnSweeperCategories; } }
            public DataColumn LogRestartHourColumn { get { return columnLogRestartHour; } }
            public DataColumn PlaylistSaveFolderIndexColumn { get { return columnPlaylistSaveFolderIndex; } }
            public DataColumn PlaylistLimitColumn { get { return columnPlaylistLimit; } }
            public DataColumn AskPlaylistNameColumn { get { return columnAskPlaylistName; } }
            public DataColumn DisableShutdownColumn { get { return columnDisableShutdown; } }
            public DataColumn AllowMinimizeColumn { get { return columnAllowMinimize; } }
            public DataColumn EnableWaveDiagramColumn { get { return columnEnableWaveDiagram; } }
            public DataColumn LanguageColumn { get { return columnLanguage; } }
            public DataColumn DatabaseVersionOKColumn { get { return columnDatabaseVersionOK; } }
            public DataColumn SkinColumn { get { return columnSkin; } }
            public DataColumn ControllerCOMColumn { get { return columnControllerCOM; } }
            public DataColumn JingleShowVocalColumn { get { return columnJingleShowVocal; } }
            public DataColumn DisableTagsInExplorerColumn { get { return columnDisableTagsInExplorer; } }
            public DataColumn CalneRaArtistFieldColumn { get { return columnCalneRaArtistField; } }
            public DataColumn CalneRaLockSortDirectionColumn { get { return columnCalneRaLockSortDirection; } }
            public DataColumn CalneRaKeepSelectionAcrossCategoriesColumn { get { return columnCalneRaKeepSelectionAcrossCategories; } }
            public DataColumn FireExplorerDateFieldColumn { get { return columnFireExplorerDateField; } }
            public DataColumn AdvancedMixingColumn { get { return columnAdvancedMixing; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public OptionsRow this[int index] { get { return (OptionsRow)Rows[index]; } }

            public void AddOptionsRow(OptionsRow row)
            {
                Rows.Add(row);
            }

            public OptionsRow NewOptionsRow()
            {
                return (OptionsRow)NewRow();
            }

            public override DataTable Clone()
            {
                OptionsDataTable cln = (OptionsDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new OptionsDataTable();
            }

            internal void InitVars()
            {
                columnLastUser = Columns["LastUser"];
                columnPlayNextButton = Columns["PlayNextButton"];
                columnJingleChannel = Columns["JingleChannel"];
                columnMixWaveMirror = Columns["MixWaveMirror"];
                columnMainWindowX = Columns["MainWindowX"];
                columnMainWindowY = Columns["MainWindowY"];
                columnLastCounterPositionX = Columns["LastCounterPositionX"];
                columnLastCounterPositionY = Columns["LastCounterPositionY"];
                columnCurrentWaveRamp = Columns["CurrentWaveRamp"];
                columnWaveRampDelay1 = Columns["WaveRampDelay1"];
                columnWaveRampVolume1 = Columns["WaveRampVolume1"];
                columnWaveRampDelay2 = Columns["WaveRampDelay2"];
                columnWaveRampVolume2 = Columns["WaveRampVolume2"];
                columnLastCategoryID = Columns["LastCategoryID"];
                columnLastBlokID = Columns["LastBlokID"];
                columnAutoScanMode = Columns["AutoScanMode"];
                columnPlayListAutomatic = Columns["PlayListAutomatic"];
                columnAutoStart = Columns["AutoStart"];
                columnPlayListZoom = Columns["PlayListZoom"];
                columnCalneRaMoveable = Columns["CalneRaMoveable"];
                columnShowSaveButton = Columns["ShowSaveButton"];
                columnTimeSyncServer = Columns["TimeSyncServer"];
                columnFileScanLimit = Columns["FileScanLimit"];
                columnChannelPlayOrder = Columns["ChannelPlayOrder"];
                columnCtrlClickStop = Columns["CtrlClickStop"];
                columnChannelBlink = Columns["ChannelBlink"];
                columnJingleDurationFormat = Columns["JingleDurationFormat"];
                columnShowJingleDuration = Columns["ShowJingleDuration"];
                columnForceCaps = Columns["ForceCaps"];
                columnSweeperCategories = Columns["SweeperCategories"];
                columnLogRestartHour = Columns["LogRestartHour"];
                columnPlaylistSaveFolderIndex = Columns["PlaylistSaveFolderIndex"];
                columnPlaylistLimit = Columns["PlaylistLimit"];
                columnAskPlaylistName = Columns["AskPlaylistName"];
                columnDisableShutdown = Columns["DisableShutdown"];
                columnAllowMinimize = Columns["AllowMinimize"];
                columnEnableWaveDiagram = Columns["EnableWaveDiagram"];
                columnLanguage = Columns["Language"];
                columnDatabaseVersionOK = Columns["DatabaseVersionOK"];
                columnSkin = Columns["Skin"];
                columnControllerCOM = Columns["ControllerCOM"];
                columnJingleShowVocal = Columns["JingleShowVocal"];
                columnDisableTagsInExplorer = Columns["DisableTagsInExplorer"];
                columnCalneRaArtistField = Columns["CalneRaArtistField"];
                columnCalneRaLockSortDirection = Columns["CalneRaLockSortDirection"];
                columnCalneRaKeepSelectionAcrossCategories = Columns["CalneRaKeepSelectionAcrossCategories"];
                columnFireExplorerDateField = Columns["FireExplorerDateField"];
                columnAdvancedMixing = Columns["AdvancedMixing"];
            }

            private void InitClass()
            {
                columnLastUser = new DataColumn("LastUser", typeof(string), null, MappingType.Element);
                Columns.Add(columnLastUser);
                columnPlayNextButton = new DataColumn("PlayNextButton", typeof(int), null, MappingType.Element);
                Columns.Add(columnPlayNextButton);
                columnJingleChannel = new DataColumn("JingleChannel", typeof(int), null, MappingType.Element);
                Columns.Add(columnJingleChannel);
                columnMixWaveMirror = new DataColumn("MixWaveMirror", typeof(int), null, MappingType.Element);
                Columns.Add(columnMixWaveMirror);
                columnMainWindowX = new DataColumn("MainWindowX", typeof(int), null, MappingType.Element);
                Columns.Add(columnMainWindowX);
                columnMainWindowY = new DataColumn("MainWindowY", typeof(int), null, MappingType.Element);
                Columns.Add(columnMainWindowY);
                columnLastCounterPositionX = new DataColumn("LastCounterPositionX", typeof(int), null, MappingType.Element);
                Columns.Add(columnLastCounterPositionX);
                columnLastCounterPositionY = new DataColumn("LastCounterPositionY", typeof(int), null, MappingType.Element);
                Columns.Add(columnLastCounterPositionY);
                columnCurrentWaveRamp = new DataColumn("CurrentWaveRamp", typeof(int), null, MappingType.Element);
                Columns.Add(columnCurrentWaveRamp);
                columnWaveRampDelay1 = new DataColumn("WaveRampDelay1", typeof(int), null, MappingType.Element);
                Columns.Add(columnWaveRampDelay1);
                columnWaveRampVolume1 = new DataColumn("WaveRampVolume1", typeof(int), null, MappingType.Element);
                Columns.Add(columnWaveRampVolume1);
                columnWaveRampDelay2 = new DataColumn("WaveRampDelay2", typeof(int), null, MappingType.Element);
                Columns.Add(columnWaveRampDelay2);
                columnWaveRampVolume2 = new DataColumn("WaveRampVolume2", typeof(int), null, MappingType.Element);
                Columns.Add(columnWaveRampVolume2);
                columnLastCategoryID = new DataColumn("LastCategoryID", typeof(int), null, MappingType.Element);
                Columns.Add(columnLastCategoryID);
                columnLastBlokID = new DataColumn("LastBlokID", typeof(int), null, MappingType.Element);
                Columns.Add(columnLastBlokID);
                columnAutoScanMode = new DataColumn("AutoScanMode", typeof(int), null, MappingType.Element);
                Columns.Add(columnAutoScanMode);
                columnPlayListAutomatic = new DataColumn("PlayListAutomatic", typeof(int), null, MappingType.Element);
                Columns.Add(columnPlayListAutomatic);
                columnAutoStart = new DataColumn("AutoStart", typeof(int), null, MappingType.Element);
                Columns.Add(columnAutoStart);
                columnPlayListZoom = new DataColumn("PlayListZoom", typeof(int), null, MappingType.Element);
                Columns.Add(columnPlayListZoom);
                columnCalneRaMoveable = new DataColumn("CalneRaMoveable", typeof(int), null, MappingType.Element);
                Columns.Add(columnCalneRaMoveable);
                columnShowSaveButton = new DataColumn("ShowSaveButton", typeof(int), null, MappingType.Element);
                Columns.Add(columnShowSaveButton);
                columnTimeSyncServer = new DataColumn("TimeSyncServer", typeof(string), null, MappingType.Element);
                Columns.Add(columnTimeSyncServer);
                columnFileScanLimit = new DataColumn("FileScanLimit", typeof(int), null, MappingType.Element);
                Columns.Add(columnFileScanLimit);
                columnChannelPlayOrder = new DataColumn("ChannelPlayOrder", typeof(string), null, MappingType.Element);
                Columns.Add(columnChannelPlayOrder);
                columnCtrlClickStop = new DataColumn("CtrlClickStop", typeof(int), null, MappingType.Element);
                Columns.Add(columnCtrlClickStop);
                columnChannelBlink = new DataColumn("ChannelBlink", typeof(int), null, MappingType.Element);
                Columns.Add(columnChannelBlink);
                columnJingleDurationFormat = new DataColumn("JingleDurationFormat", typeof(int), null, MappingType.Element);
                Columns.Add(columnJingleDurationFormat);
                columnShowJingleDuration = new DataColumn("ShowJingleDuration", typeof(int), null, MappingType.Element);
                Columns.Add(columnShowJingleDuration);
                columnForceCaps = new DataColumn("ForceCaps", typeof(int), null, MappingType.Element);
                Columns.Add(columnForceCaps);
                columnSweeperCategories = new DataColumn("SweeperCategories", typeof(string), null, MappingType.Element);
                Columns.Add(columnSweeperCategories);
                columnLogRestartHour = new DataColumn("LogRestartHour", typeof(int), null, MappingType.Element);
                Columns.Add(columnLogRestartHour);
                columnPlaylistSaveFolderIndex = new DataColumn("PlaylistSaveFolderIndex", typeof(int), null, MappingType.Element);
                Columns.Add(columnPlaylistSaveFolderIndex);
                columnPlaylistLimit = new DataColumn("PlaylistLimit", typeof(int), null, MappingType.Element);
                Columns.Add(columnPlaylistLimit);
                columnAskPlaylistName = new DataColumn("AskPlaylistName", typeof(int), null, MappingType.Element);
                Columns.Add(columnAskPlaylistName);
                columnDisableShutdown = new DataColumn("DisableShutdown", typeof(int), null, MappingType.Element);
                Columns.Add(columnDisableShutdown);
                columnAllowMinimize = new DataColumn("AllowMinimize", typeof(int), null, MappingType.Element);
                Columns.Add(columnAllowMinimize);
                columnEnableWaveDiagram = new DataColumn("EnableWaveDiagram", typeof(int), null, MappingType.Element);
                Columns.Add(columnEnableWaveDiagram);
                columnLanguage = new DataColumn("Language", typeof(string), null, MappingType.Element);
                Columns.Add(columnLanguage);
                columnDatabaseVersionOK = new DataColumn("DatabaseVersionOK", typeof(int), null, MappingType.Element);
                Columns.Add(columnDatabaseVersionOK);
                columnSkin = new DataColumn("Skin", typeof(string), null, MappingType.Element);
                Columns.Add(columnSkin);
                columnControllerCOM = new DataColumn("ControllerCOM", typeof(string), null, MappingType.Element);
                Columns.Add(columnControllerCOM);
                columnJingleShowVocal = new DataColumn("JingleShowVocal", typeof(int), null, MappingType.Element);
                Columns.Add(columnJingleShowVocal);
                columnDisableTagsInExplorer = new DataColumn("DisableTagsInExplorer", typeof(int), null, MappingType.Element);
                Columns.Add(columnDisableTagsInExplorer);
                columnCalneRaArtistField = new DataColumn("CalneRaArtistField", typeof(string), null, MappingType.Element);
                Columns.Add(columnCalneRaArtistField);
                columnCalneRaLockSortDirection = new DataColumn("CalneRaLockSortDirection", typeof(int), null, MappingType.Element);
                Columns.Add(columnCalneRaLockSortDirection);
                columnCalneRaKeepSelectionAcrossCategories = new DataColumn("CalneRaKeepSelectionAcrossCategories", typeof(int), null, MappingType.Element);
                Columns.Add(columnCalneRaKeepSelectionAcrossCategories);
                columnFireExplorerDateField = new DataColumn("FireExplorerDateField", typeof(string), null, MappingType.Element);
                Columns.Add(columnFireExplorerDateField);
                columnAdvancedMixing = new DataColumn("AdvancedMixing", typeof(int), null, MappingType.Element);
                Columns.Add(columnAdvancedMixing);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new OptionsRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(OptionsRow);
            }

        }

        public partial class OptionsRow : DataRow
        {
            private OptionsDataTable tableOptions;

            internal OptionsRow(DataRowBuilder rb) : base(rb)
            {
                tableOptions = (OptionsDataTable)Table;
            }

            public string LastUser
            {
                get { return IsNull(tableOptions.LastUserColumn) ? string.Empty : (string)this[tableOptions.LastUserColumn]; }
                set { this[tableOptions.LastUserColumn] = value; }
            }

            public int PlayNextButton
            {
                get
                {
                    try { return (int)this[tableOptions.PlayNextButtonColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'PlayNextButton' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.PlayNextButtonColumn] = value; }
            }

            public int JingleChannel
            {
                get
                {
                    try { return (int)this[tableOptions.JingleChannelColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'JingleChannel' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.JingleChannelColumn] = value; }
            }

            public int MixWaveMirror
            {
                get
                {
                    try { return (int)this[tableOptions.MixWaveMirrorColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'MixWaveMirror' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.MixWaveMirrorColumn] = value; }
            }

            public int MainWindowX
            {
                get
                {
                    try { return (int)this[tableOptions.MainWindowXColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'MainWindowX' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.MainWindowXColumn] = value; }
            }

            public int MainWindowY
            {
                get
                {
                    try { return (int)this[tableOptions.MainWindowYColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'MainWindowY' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.MainWindowYColumn] = value; }
            }

            public int LastCounterPositionX
            {
                get
                {
                    try { return (int)this[tableOptions.LastCounterPositionXColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'LastCounterPositionX' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.LastCounterPositionXColumn] = value; }
            }

            public int LastCounterPositionY
            {
                get
                {
                    try { return (int)this[tableOptions.LastCounterPositionYColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'LastCounterPositionY' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.LastCounterPositionYColumn] = value; }
            }

            public int CurrentWaveRamp
            {
                get
                {
                    try { return (int)this[tableOptions.CurrentWaveRampColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'CurrentWaveRamp' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.CurrentWaveRampColumn] = value; }
            }

            public int WaveRampDelay1
            {
                get
                {
                    try { return (int)this[tableOptions.WaveRampDelay1Column]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'WaveRampDelay1' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.WaveRampDelay1Column] = value; }
            }

            public int WaveRampVolume1
            {
                get
                {
                    try { return (int)this[tableOptions.WaveRampVolume1Column]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'WaveRampVolume1' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.WaveRampVolume1Column] = value; }
            }

            public int WaveRampDelay2
            {
                get
                {
                    try { return (int)this[tableOptions.WaveRampDelay2Column]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'WaveRampDelay2' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.WaveRampDelay2Column] = value; }
            }

            public int WaveRampVolume2
            {
                get
                {
                    try { return (int)this[tableOptions.WaveRampVolume2Column]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'WaveRampVolume2' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.WaveRampVolume2Column] = value; }
            }

            public int LastCategoryID
            {
                get
                {
                    try { return (int)this[tableOptions.LastCategoryIDColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'LastCategoryID' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.LastCategoryIDColumn] = value; }
            }

            public int LastBlokID
            {
                get
                {
                    try { return (int)this[tableOptions.LastBlokIDColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'LastBlokID' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.LastBlokIDColumn] = value; }
            }

            public int AutoScanMode
            {
                get
                {
                    try { return (int)this[tableOptions.AutoScanModeColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'AutoScanMode' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.AutoScanModeColumn] = value; }
            }

            public int PlayListAutomatic
            {
                get
                {
                    try { return (int)this[tableOptions.PlayListAutomaticColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'PlayListAutomatic' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.PlayListAutomaticColumn] = value; }
            }

            public int AutoStart
            {
                get
                {
                    try { return (int)this[tableOptions.AutoStartColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'AutoStart' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.AutoStartColumn] = value; }
            }

            public int PlayListZoom
            {
                get
                {
                    try { return (int)this[tableOptions.PlayListZoomColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'PlayListZoom' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.PlayListZoomColumn] = value; }
            }

            public int CalneRaMoveable
            {
                get
                {
                    try { return (int)this[tableOptions.CalneRaMoveableColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'CalneRaMoveable' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.CalneRaMoveableColumn] = value; }
            }

            public int ShowSaveButton
            {
                get
                {
                    try { return (int)this[tableOptions.ShowSaveButtonColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'ShowSaveButton' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.ShowSaveButtonColumn] = value; }
            }

            public string TimeSyncServer
            {
                get { return IsNull(tableOptions.TimeSyncServerColumn) ? string.Empty : (string)this[tableOptions.TimeSyncServerColumn]; }
                set { this[tableOptions.TimeSyncServerColumn] = value; }
            }

            public int FileScanLimit
            {
                get
                {
                    try { return (int)this[tableOptions.FileScanLimitColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'FileScanLimit' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.FileScanLimitColumn] = value; }
            }

            public string ChannelPlayOrder
            {
                get { return IsNull(tableOptions.ChannelPlayOrderColumn) ? string.Empty : (string)this[tableOptions.ChannelPlayOrderColumn]; }
                set { this[tableOptions.ChannelPlayOrderColumn] = value; }
            }

            public int CtrlClickStop
            {
                get
                {
                    try { return (int)this[tableOptions.CtrlClickStopColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'CtrlClickStop' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.CtrlClickStopColumn] = value; }
            }

            public int ChannelBlink
            {
                get
                {
                    try { return (int)this[tableOptions.ChannelBlinkColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'ChannelBlink' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.ChannelBlinkColumn] = value; }
            }

            public int JingleDurationFormat
            {
                get
                {
                    try { return (int)this[tableOptions.JingleDurationFormatColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'JingleDurationFormat' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.JingleDurationFormatColumn] = value; }
            }

            public int ShowJingleDuration
            {
                get
                {
                    try { return (int)this[tableOptions.ShowJingleDurationColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'ShowJingleDuration' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.ShowJingleDurationColumn] = value; }
            }

            public int ForceCaps
            {
                get
                {
                    try { return (int)this[tableOptions.ForceCapsColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'ForceCaps' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.ForceCapsColumn] = value; }
            }

            public string SweeperCategories
            {
                get { return IsNull(tableOptions.SweeperCategoriesColumn) ? string.Empty : (string)this[tableOptions.SweeperCategoriesColumn]; }
                set { this[tableOptions.SweeperCategoriesColumn] = value; }
            }

            public int LogRestartHour
            {
                get
                {
                    try { return (int)this[tableOptions.LogRestartHourColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'LogRestartHour' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.LogRestartHourColumn] = value; }
            }

            public int PlaylistSaveFolderIndex
            {
                get
                {
                    try { return (int)this[tableOptions.PlaylistSaveFolderIndexColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'PlaylistSaveFolderIndex' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.PlaylistSaveFolderIndexColumn] = value; }
            }

            public int PlaylistLimit
            {
                get
                {
                    try { return (int)this[tableOptions.PlaylistLimitColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'PlaylistLimit' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.PlaylistLimitColumn] = value; }
            }

            public int AskPlaylistName
            {
                get
                {
                    try { return (int)this[tableOptions.AskPlaylistNameColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'AskPlaylistName' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.AskPlaylistNameColumn] = value; }
            }

            public int DisableShutdown
            {
                get
                {
                    try { return (int)this[tableOptions.DisableShutdownColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'DisableShutdown' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.DisableShutdownColumn] = value; }
            }

            public int AllowMinimize
            {
                get
                {
                    try { return (int)this[tableOptions.AllowMinimizeColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'AllowMinimize' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.AllowMinimizeColumn] = value; }
            }

            public int EnableWaveDiagram
            {
                get
                {
                    try { return (int)this[tableOptions.EnableWaveDiagramColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'EnableWaveDiagram' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.EnableWaveDiagramColumn] = value; }
            }

            public string Language
            {
                get { return IsNull(tableOptions.LanguageColumn) ? string.Empty : (string)this[tableOptions.LanguageColumn]; }
                set { this[tableOptions.LanguageColumn] = value; }
            }

            public int DatabaseVersionOK
            {
                get
                {
                    try { return (int)this[tableOptions.DatabaseVersionOKColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'DatabaseVersionOK' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.DatabaseVersionOKColumn] = value; }
            }

            public string Skin
            {
                get { return IsNull(tableOptions.SkinColumn) ? string.Empty : (string)this[tableOptions.SkinColumn]; }
                set { this[tableOptions.SkinColumn] = value; }
            }

            public string ControllerCOM
            {
                get { return IsNull(tableOptions.ControllerCOMColumn) ? string.Empty : (string)this[tableOptions.ControllerCOMColumn]; }
                set { this[tableOptions.ControllerCOMColumn] = value; }
            }

            public int JingleShowVocal
            {
                get
                {
                    try { return (int)this[tableOptions.JingleShowVocalColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'JingleShowVocal' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.JingleShowVocalColumn] = value; }
            }

            public int DisableTagsInExplorer
            {
                get
                {
                    try { return (int)this[tableOptions.DisableTagsInExplorerColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'DisableTagsInExplorer' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.DisableTagsInExplorerColumn] = value; }
            }

            public string CalneRaArtistField
            {
                get { return IsNull(tableOptions.CalneRaArtistFieldColumn) ? string.Empty : (string)this[tableOptions.CalneRaArtistFieldColumn]; }
                set { this[tableOptions.CalneRaArtistFieldColumn] = value; }
            }

            public int CalneRaLockSortDirection
            {
                get
                {
                    try { return (int)this[tableOptions.CalneRaLockSortDirectionColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'CalneRaLockSortDirection' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.CalneRaLockSortDirectionColumn] = value; }
            }

            public int CalneRaKeepSelectionAcrossCategories
            {
                get
                {
                    try { return (int)this[tableOptions.CalneRaKeepSelectionAcrossCategoriesColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'CalneRaKeepSelectionAcrossCategories' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.CalneRaKeepSelectionAcrossCategoriesColumn] = value; }
            }

            public string FireExplorerDateField
            {
                get { return IsNull(tableOptions.FireExplorerDateFieldColumn) ? string.Empty : (string)this[tableOptions.FireExplorerDateFieldColumn]; }
                set { this[tableOptions.FireExplorerDateFieldColumn] = value; }
            }

            public int AdvancedMixing
            {
                get
                {
                    try { return (int)this[tableOptions.AdvancedMixingColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'AdvancedMixing' u tablici 'Options' je DBNull.", e); }
                }
                set { this[tableOptions.AdvancedMixingColumn] = value; }
            }

        }

        [Serializable]
        public partial class PlayItemColorsDataTable : TypedTableBase<PlayItemColorsRow>
        {
            private DataColumn columnColor0Index;
            private DataColumn columnColor1Index;
            private DataColumn columnColor2Index;
            private DataColumn columnColor3Index;
            private DataColumn columnColor4Index;
            private DataColumn columnColor5Index;
            private DataColumn columnColor6Index;
            private DataColumn columnDefaultColor;

            public PlayItemColorsDataTable()
            {
                TableName = "PlayItemColors";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected PlayItemColorsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn Color0IndexColumn { get { return columnColor0Index; } }
            public DataColumn Color1IndexColumn { get { return columnColor1Index; } }
            public DataColumn Color2IndexColumn { get { return columnColor2Index; } }
            public DataColumn Color3IndexColumn { get { return columnColor3Index; } }
            public DataColumn Color4IndexColumn { get { return columnColor4Index; } }
            public DataColumn Color5IndexColumn { get { return columnColor5Index; } }
            public DataColumn Color6IndexColumn { get { return columnColor6Index; } }
            public DataColumn DefaultColorColumn { get { return columnDefaultColor; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public PlayItemColorsRow this[int index] { get { return (PlayItemColorsRow)Rows[index]; } }

            public void AddPlayItemColorsRow(PlayItemColorsRow row)
            {
                Rows.Add(row);
            }

            public PlayItemColorsRow NewPlayItemColorsRow()
            {
                return (PlayItemColorsRow)NewRow();
            }

            public override DataTable Clone()
            {
                PlayItemColorsDataTable cln = (PlayItemColorsDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new PlayItemColorsDataTable();
            }

            internal void InitVars()
            {
                columnColor0Index = Columns["Color0Index"];
                columnColor1Index = Columns["Color1Index"];
                columnColor2Index = Columns["Color2Index"];
                columnColor3Index = Columns["Color3Index"];
                columnColor4Index = Columns["Color4Index"];
                columnColor5Index = Columns["Color5Index"];
                columnColor6Index = Columns["Color6Index"];
                columnDefaultColor = Columns["DefaultColor"];
            }

            private void InitClass()
            {
                columnColor0Index = new DataColumn("Color0Index", typeof(string), null, MappingType.Element);
                Columns.Add(columnColor0Index);
                columnColor1Index = new DataColumn("Color1Index", typeof(string), null, MappingType.Element);
                Columns.Add(columnColor1Index);
                columnColor2Index = new DataColumn("Color2Index", typeof(string), null, MappingType.Element);
                Columns.Add(columnColor2Index);
                columnColor3Index = new DataColumn("Color3Index", typeof(string), null, MappingType.Element);
                Columns.Add(columnColor3Index);
                columnColor4Index = new DataColumn("Color4Index", typeof(string), null, MappingType.Element);
                Columns.Add(columnColor4Index);
                columnColor5Index = new DataColumn("Color5Index", typeof(string), null, MappingType.Element);
                Columns.Add(columnColor5Index);
                columnColor6Index = new DataColumn("Color6Index", typeof(string), null, MappingType.Element);
                Columns.Add(columnColor6Index);
                columnDefaultColor = new DataColumn("DefaultColor", typeof(int), null, MappingType.Element);
                Columns.Add(columnDefaultColor);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PlayItemColorsRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(PlayItemColorsRow);
            }

        }

        public partial class PlayItemColorsRow : DataRow
        {
            private PlayItemColorsDataTable tablePlayItemColors;

            internal PlayItemColorsRow(DataRowBuilder rb) : base(rb)
            {
                tablePlayItemColors = (PlayItemColorsDataTable)Table;
            }

            public string Color0Index
            {
                get { return IsNull(tablePlayItemColors.Color0IndexColumn) ? string.Empty : (string)this[tablePlayItemColors.Color0IndexColumn]; }
                set { this[tablePlayItemColors.Color0IndexColumn] = value; }
            }

            public string Color1Index
            {
                get { return IsNull(tablePlayItemColors.Color1IndexColumn) ? string.Empty : (string)this[tablePlayItemColors.Color1IndexColumn]; }
                set { this[tablePlayItemColors.Color1IndexColumn] = value; }
            }

            public string Color2Index
            {
                get { return IsNull(tablePlayItemColors.Color2IndexColumn) ? string.Empty : (string)this[tablePlayItemColors.Color2IndexColumn]; }
                set { this[tablePlayItemColors.Color2IndexColumn] = value; }
            }

            public string Color3Index
            {
                get { return IsNull(tablePlayItemColors.Color3IndexColumn) ? string.Empty : (string)this[tablePlayItemColors.Color3IndexColumn]; }
                set { this[tablePlayItemColors.Color3IndexColumn] = value; }
            }

            public string Color4Index
            {
                get { return IsNull(tablePlayItemColors.Color4IndexColumn) ? string.Empty : (string)this[tablePlayItemColors.Color4IndexColumn]; }
                set { this[tablePlayItemColors.Color4IndexColumn] = value; }
            }

            public string Color5Index
            {
                get { return IsNull(tablePlayItemColors.Color5IndexColumn) ? string.Empty : (string)this[tablePlayItemColors.Color5IndexColumn]; }
                set { this[tablePlayItemColors.Color5IndexColumn] = value; }
            }

            public string Color6Index
            {
                get { return IsNull(tablePlayItemColors.Color6IndexColumn) ? string.Empty : (string)this[tablePlayItemColors.Color6IndexColumn]; }
                set { this[tablePlayItemColors.Color6IndexColumn] = value; }
            }

            public int DefaultColor
            {
                get
                {
                    try { return (int)this[tablePlayItemColors.DefaultColorColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'DefaultColor' u tablici 'PlayItemColors' je DBNull.", e); }
                }
                set { this[tablePlayItemColors.DefaultColorColumn] = value; }
            }

        }

        [Serializable]
        public partial class PlaylistFoldersDataTable : TypedTableBase<PlaylistFoldersRow>
        {
            private DataColumn columnPlaylistNo;
            private DataColumn columnPlaylistFolderX;
            private DataColumn columnPlaylistRadioCaptionX;

            public PlaylistFoldersDataTable()
            {
                TableName = "PlaylistFolders";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected PlaylistFoldersDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn PlaylistNoColumn { get { return columnPlaylistNo; } }
            public DataColumn PlaylistFolderXColumn { get { return columnPlaylistFolderX; } }
            public DataColumn PlaylistRadioCaptionXColumn { get { return columnPlaylistRadioCaptionX; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public PlaylistFoldersRow this[int index] { get { return (PlaylistFoldersRow)Rows[index]; } }

            public void AddPlaylistFoldersRow(PlaylistFoldersRow row)
            {
                Rows.Add(row);
            }

            public PlaylistFoldersRow NewPlaylistFoldersRow()
            {
                return (PlaylistFoldersRow)NewRow();
            }

            public override DataTable Clone()
            {
                PlaylistFoldersDataTable cln = (PlaylistFoldersDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new PlaylistFoldersDataTable();
            }

            internal void InitVars()
            {
                columnPlaylistNo = Columns["PlaylistNo"];
                columnPlaylistFolderX = Columns["PlaylistFolderX"];
                columnPlaylistRadioCaptionX = Columns["PlaylistRadioCaptionX"];
            }

            private void InitClass()
            {
                columnPlaylistNo = new DataColumn("PlaylistNo", typeof(int), null, MappingType.Element);
                Columns.Add(columnPlaylistNo);
                columnPlaylistFolderX = new DataColumn("PlaylistFolderX", typeof(string), null, MappingType.Element);
                Columns.Add(columnPlaylistFolderX);
                columnPlaylistRadioCaptionX = new DataColumn("PlaylistRadioCaptionX", typeof(string), null, MappingType.Element);
                Columns.Add(columnPlaylistRadioCaptionX);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PlaylistFoldersRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(PlaylistFoldersRow);
            }

        }

        public partial class PlaylistFoldersRow : DataRow
        {
            private PlaylistFoldersDataTable tablePlaylistFolders;

            internal PlaylistFoldersRow(DataRowBuilder rb) : base(rb)
            {
                tablePlaylistFolders = (PlaylistFoldersDataTable)Table;
            }

            public int PlaylistNo
            {
                get
                {
                    try { return (int)this[tablePlaylistFolders.PlaylistNoColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'PlaylistNo' u tablici 'PlaylistFolders' je DBNull.", e); }
                }
                set { this[tablePlaylistFolders.PlaylistNoColumn] = value; }
            }

            public string PlaylistFolderX
            {
                get { return IsNull(tablePlaylistFolders.PlaylistFolderXColumn) ? string.Empty : (string)this[tablePlaylistFolders.PlaylistFolderXColumn]; }
                set { this[tablePlaylistFolders.PlaylistFolderXColumn] = value; }
            }

            public string PlaylistRadioCaptionX
            {
                get { return IsNull(tablePlaylistFolders.PlaylistRadioCaptionXColumn) ? string.Empty : (string)this[tablePlaylistFolders.PlaylistRadioCaptionXColumn]; }
                set { this[tablePlaylistFolders.PlaylistRadioCaptionXColumn] = value; }
            }

        }

        [Serializable]
        public partial class PoolDataTable : TypedTableBase<PoolRow>
        {
            private DataColumn columnEnabled;
            private DataColumn columnMaxMB;
            private DataColumn columnMaxRamPercent;
            private DataColumn columnListItems;

            public PoolDataTable()
            {
                TableName = "Pool";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected PoolDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn EnabledColumn { get { return columnEnabled; } }
            public DataColumn MaxMBColumn { get { return columnMaxMB; } }
            public DataColumn MaxRamPercentColumn { get { return columnMaxRamPercent; } }
            public DataColumn ListItemsColumn { get { return columnListItems; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public PoolRow this[int index] { get { return (PoolRow)Rows[index]; } }

            public void AddPoolRow(PoolRow row)
            {
                Rows.Add(row);
            }

            public PoolRow NewPoolRow()
            {
                return (PoolRow)NewRow();
            }

            public override DataTable Clone()
            {
                PoolDataTable cln = (PoolDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new PoolDataTable();
            }

            internal void InitVars()
            {
                columnEnabled = Columns["Enabled"];
                columnMaxMB = Columns["MaxMB"];
                columnMaxRamPercent = Columns["MaxRamPercent"];
                columnListItems = Columns["ListItems"];
            }

            private void InitClass()
            {
                columnEnabled = new DataColumn("Enabled", typeof(int), null, MappingType.Element);
                Columns.Add(columnEnabled);
                columnMaxMB = new DataColumn("MaxMB", typeof(int), null, MappingType.Element);
                Columns.Add(columnMaxMB);
                columnMaxRamPercent = new DataColumn("MaxRamPercent", typeof(int), null, MappingType.Element);
                Columns.Add(columnMaxRamPercent);
                columnListItems = new DataColumn("ListItems", typeof(int), null, MappingType.Element);
                Columns.Add(columnListItems);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PoolRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(PoolRow);
            }

        }

        public partial class PoolRow : DataRow
        {
            private PoolDataTable tablePool;

            internal PoolRow(DataRowBuilder rb) : base(rb)
            {
                tablePool = (PoolDataTable)Table;
            }

            public int Enabled
            {
                get
                {
                    try { return (int)this[tablePool.EnabledColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Enabled' u tablici 'Pool' je DBNull.", e); }
                }
                set { this[tablePool.EnabledColumn] = value; }
            }

            public int MaxMB
            {
                get
                {
                    try { return (int)this[tablePool.MaxMBColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'MaxMB' u tablici 'Pool' je DBNull.", e); }
                }
                set { this[tablePool.MaxMBColumn] = value; }
            }

            public int MaxRamPercent
            {
                get
                {
                    try { return (int)this[tablePool.MaxRamPercentColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'MaxRamPercent' u tablici 'Pool' je DBNull.", e); }
                }
                set { this[tablePool.MaxRamPercentColumn] = value; }
            }

            public int ListItems
            {
                get
                {
                    try { return (int)this[tablePool.ListItemsColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'ListItems' u tablici 'Pool' je DBNull.", e); }
                }
                set { this[tablePool.ListItemsColumn] = value; }
            }

        }

        [Serializable]
        public partial class RotationDataTable : TypedTableBase<RotationRow>
        {
            private DataColumn columnMinPlayitems;
            private DataColumn columnAppendPlayitems;
            private DataColumn columnActive;
            private DataColumn columnRotationServer;

            public RotationDataTable()
            {
                TableName = "Rotation";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected RotationDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn MinPlayitemsColumn { get { return columnMinPlayitems; } }
            public DataColumn AppendPlayitemsColumn { get { return columnAppendPlayitems; } }
            public DataColumn ActiveColumn { get { return columnActive; } }
            public DataColumn RotationServerColumn { get { return columnRotationServer; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public RotationRow this[int index] { get { return (RotationRow)Rows[index]; } }

            public void AddRotationRow(RotationRow row)
            {
                Rows.Add(row);
            }

            public RotationRow NewRotationRow()
            {
                return (RotationRow)NewRow();
            }

            public override DataTable Clone()
            {
                RotationDataTable cln = (RotationDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new RotationDataTable();
            }

            internal void InitVars()
            {
                columnMinPlayitems = Columns["MinPlayitems"];
                columnAppendPlayitems = Columns["AppendPlayitems"];
                columnActive = Columns["Active"];
                columnRotationServer = Columns["RotationServer"];
            }

            private void InitClass()
            {
                columnMinPlayitems = new DataColumn("MinPlayitems", typeof(int), null, MappingType.Element);
                Columns.Add(columnMinPlayitems);
                columnAppendPlayitems = new DataColumn("AppendPlayitems", typeof(int), null, MappingType.Element);
                Columns.Add(columnAppendPlayitems);
                columnActive = new DataColumn("Active", typeof(int), null, MappingType.Element);
                Columns.Add(columnActive);
                columnRotationServer = new DataColumn("RotationServer", typeof(string), null, MappingType.Element);
                Columns.Add(columnRotationServer);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new RotationRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(RotationRow);
            }

        }

        public partial class RotationRow : DataRow
        {
            private RotationDataTable tableRotation;

            internal RotationRow(DataRowBuilder rb) : base(rb)
            {
                tableRotation = (RotationDataTable)Table;
            }

            public int MinPlayitems
            {
                get
                {
                    try { return (int)this[tableRotation.MinPlayitemsColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'MinPlayitems' u tablici 'Rotation' je DBNull.", e); }
                }
                set { this[tableRotation.MinPlayitemsColumn] = value; }
            }

            public int AppendPlayitems
            {
                get
                {
                    try { return (int)this[tableRotation.AppendPlayitemsColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'AppendPlayitems' u tablici 'Rotation' je DBNull.", e); }
                }
                set { this[tableRotation.AppendPlayitemsColumn] = value; }
            }

            public int Active
            {
                get
                {
                    try { return (int)this[tableRotation.ActiveColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Active' u tablici 'Rotation' je DBNull.", e); }
                }
                set { this[tableRotation.ActiveColumn] = value; }
            }

            public string RotationServer
            {
                get { return IsNull(tableRotation.RotationServerColumn) ? string.Empty : (string)this[tableRotation.RotationServerColumn]; }
                set { this[tableRotation.RotationServerColumn] = value; }
            }

        }

        [Serializable]
        public partial class SongHistoryDataTable : TypedTableBase<SongHistoryRow>
        {
            private DataColumn columnSongHistoryPath;
            private DataColumn columnSongHistoryLogPath;
            private DataColumn columnSharedMemoryName;
            private DataColumn columnSharedMemorySize;
            private DataColumn columnSongHistoryInterval0;
            private DataColumn columnSongHistoryInterval1;
            private DataColumn columnSongHistoryInterval2;

            public SongHistoryDataTable()
            {
                TableName = "SongHistory";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected SongHistoryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn SongHistoryPathColumn { get { return columnSongHistoryPath; } }
            public DataColumn SongHistoryLogPathColumn { get { return columnSongHistoryLogPath; } }
            public DataColumn SharedMemoryNameColumn { get { return columnSharedMemoryName; } }
            public DataColumn SharedMemorySizeColumn { get { return columnSharedMemorySize; } }
            public DataColumn SongHistoryInterval0Column { get { return columnSongHistoryInterval0; } }
            public DataColumn SongHistoryInterval1Column { get { return columnSongHistoryInterval1; } }
            public DataColumn SongHistoryInterval2Column { get { return columnSongHistoryInterval2; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public SongHistoryRow this[int index] { get { return (SongHistoryRow)Rows[index]; } }

            public void AddSongHistoryRow(SongHistoryRow row)
            {
                Rows.Add(row);
            }

            public SongHistoryRow NewSongHistoryRow()
            {
                return (SongHistoryRow)NewRow();
            }

            public override DataTable Clone()
            {
                SongHistoryDataTable cln = (SongHistoryDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new SongHistoryDataTable();
            }

            internal void InitVars()
            {
                columnSongHistoryPath = Columns["SongHistoryPath"];
                columnSongHistoryLogPath = Columns["SongHistoryLogPath"];
                columnSharedMemoryName = Columns["SharedMemoryName"];
                columnSharedMemorySize = Columns["SharedMemorySize"];
                columnSongHistoryInterval0 = Columns["SongHistoryInterval0"];
                columnSongHistoryInterval1 = Columns["SongHistoryInterval1"];
                columnSongHistoryInterval2 = Columns["SongHistoryInterval2"];
            }

            private void InitClass()
            {
                columnSongHistoryPath = new DataColumn("SongHistoryPath", typeof(string), null, MappingType.Element);
                Columns.Add(columnSongHistoryPath);
                columnSongHistoryLogPath = new DataColumn("SongHistoryLogPath", typeof(string), null, MappingType.Element);
                Columns.Add(columnSongHistoryLogPath);
                columnSharedMemoryName = new DataColumn("SharedMemoryName", typeof(string), null, MappingType.Element);
                Columns.Add(columnSharedMemoryName);
                columnSharedMemorySize = new DataColumn("SharedMemorySize", typeof(int), null, MappingType.Element);
                Columns.Add(columnSharedMemorySize);
                columnSongHistoryInterval0 = new DataColumn("SongHistoryInterval0", typeof(int), null, MappingType.Element);
                Columns.Add(columnSongHistoryInterval0);
                columnSongHistoryInterval1 = new DataColumn("SongHistoryInterval1", typeof(int), null, MappingType.Element);
                Columns.Add(columnSongHistoryInterval1);
                columnSongHistoryInterval2 = new DataColumn("SongHistoryInterval2", typeof(int), null, MappingType.Element);
                Columns.Add(columnSongHistoryInterval2);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SongHistoryRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(SongHistoryRow);
            }

        }

        public partial class SongHistoryRow : DataRow
        {
            private SongHistoryDataTable tableSongHistory;

            internal SongHistoryRow(DataRowBuilder rb) : base(rb)
            {
                tableSongHistory = (SongHistoryDataTable)Table;
            }

            public string SongHistoryPath
            {
                get { return IsNull(tableSongHistory.SongHistoryPathColumn) ? string.Empty : (string)this[tableSongHistory.SongHistoryPathColumn]; }
                set { this[tableSongHistory.SongHistoryPathColumn] = value; }
            }

            public string SongHistoryLogPath
            {
                get { return IsNull(tableSongHistory.SongHistoryLogPathColumn) ? string.Empty : (string)this[tableSongHistory.SongHistoryLogPathColumn]; }
                set { this[tableSongHistory.SongHistoryLogPathColumn] = value; }
            }

            public string SharedMemoryName
            {
                get { return IsNull(tableSongHistory.SharedMemoryNameColumn) ? string.Empty : (string)this[tableSongHistory.SharedMemoryNameColumn]; }
                set { this[tableSongHistory.SharedMemoryNameColumn] = value; }
            }

            public int SharedMemorySize
            {
                get
                {
                    try { return (int)this[tableSongHistory.SharedMemorySizeColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'SharedMemorySize' u tablici 'SongHistory' je DBNull.", e); }
                }
                set { this[tableSongHistory.SharedMemorySizeColumn] = value; }
            }

            public int SongHistoryInterval0
            {
                get
                {
                    try { return (int)this[tableSongHistory.SongHistoryInterval0Column]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'SongHistoryInterval0' u tablici 'SongHistory' je DBNull.", e); }
                }
                set { this[tableSongHistory.SongHistoryInterval0Column] = value; }
            }

            public int SongHistoryInterval1
            {
                get
                {
                    try { return (int)this[tableSongHistory.SongHistoryInterval1Column]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'SongHistoryInterval1' u tablici 'SongHistory' je DBNull.", e); }
                }
                set { this[tableSongHistory.SongHistoryInterval1Column] = value; }
            }

            public int SongHistoryInterval2
            {
                get
                {
                    try { return (int)this[tableSongHistory.SongHistoryInterval2Column]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'SongHistoryInterval2' u tablici 'SongHistory' je DBNull.", e); }
                }
                set { this[tableSongHistory.SongHistoryInterval2Column] = value; }
            }

        }

        [Serializable]
        public partial class WaveInputDataTable : TypedTableBase<WaveInputRow>
        {
            private DataColumn columnChannel0Name;
            private DataColumn columnChannel1Name;
            private DataColumn columnChannel2Name;
            private DataColumn columnChannel3Name;
            private DataColumn columnChannel0Mix;
            private DataColumn columnChannel1Mix;
            private DataColumn columnChannel2Mix;
            private DataColumn columnChannel3Mix;
            private DataColumn columnDurationHH;
            private DataColumn columnDurationMM;
            private DataColumn columnDurationSS;
            private DataColumn columnChannel;
            private DataColumn columnStartHH;
            private DataColumn columnStartMM;
            private DataColumn columnStartSS;
            private DataColumn columnEndHH;
            private DataColumn columnEndMM;
            private DataColumn columnEndSS;
            private DataColumn columnMixDuration;
            private DataColumn columnSoftIntro;
            private DataColumn columnSoftOutro;
            private DataColumn columnPlayitemName;

            public WaveInputDataTable()
            {
                TableName = "WaveInput";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected WaveInputDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn Channel0NameColumn { get { return columnChannel0Name; } }
            public DataColumn Channel1NameColumn { get { return columnChannel1Name; } }
            public DataColumn Channel2NameColumn { get { return columnChannel2Name; } }
            public DataColumn Channel3NameColumn { get { return columnChannel3Name; } }
            public DataColumn Channel0MixColumn { get { return columnChannel0Mix; } }
            public DataColumn Channel1MixColumn { get { return columnChannel1Mix; } }
            public DataColumn Channel2MixColumn { get { return columnChannel2Mix; } }
            public DataColumn Channel3MixColumn { get { return columnChannel3Mix; } }
            public DataColumn DurationHHColumn { get { return columnDurationHH; } }
            public DataColumn DurationMMColumn { get { return columnDurationMM; } }
            public DataColumn DurationSSColumn { get { return columnDurationSS; } }
            public DataColumn ChannelColumn { get { return columnChannel; } }
            public DataColumn StartHHColumn { get { return columnStartHH; } }
            public DataColumn StartMMColumn { get { return columnStartMM; } }
            public DataColumn StartSSColumn { get { return columnStartSS; } }
            public DataColumn EndHHColumn { get { return columnEndHH; } }
            public DataColumn EndMMColumn { get { return columnEndMM; } }
            public DataColumn EndSSColumn { get { return columnEndSS; } }
            public DataColumn MixDurationColumn { get { return columnMixDuration; } }
            public DataColumn SoftIntroColumn { get { return columnSoftIntro; } }
            public DataColumn SoftOutroColumn { get { return columnSoftOutro; } }
            public DataColumn PlayitemNameColumn { get { return columnPlayitemName; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public WaveInputRow this[int index] { get { return (WaveInputRow)Rows[index]; } }

            public void AddWaveInputRow(WaveInputRow row)
            {
                Rows.Add(row);
            }

            public WaveInputRow NewWaveInputRow()
            {
                return (WaveInputRow)NewRow();
            }

            public override DataTable Clone()
            {
                WaveInputDataTable cln = (WaveInputDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new WaveInputDataTable();
            }

            internal void InitVars()
            {
                columnChannel0Name = Columns["Channel0Name"];
                columnChannel1Name = Columns["Channel1Name"];
                columnChannel2Name = Columns["Channel2Name"];
                columnChannel3Name = Columns["Channel3Name"];
                columnChannel0Mix = Columns["Channel0Mix"];
                columnChannel1Mix = Columns["Channel1Mix"];
                columnChannel2Mix = Columns["Channel2Mix"];
                columnChannel3Mix = Columns["Channel3Mix"];
                columnDurationHH = Columns["DurationHH"];
                columnDurationMM = Columns["DurationMM"];
                columnDurationSS = Columns["DurationSS"];
                columnChannel = Columns["Channel"];
                columnStartHH = Columns["StartHH"];
                columnStartMM = Columns["StartMM"];
                columnStartSS = Columns["StartSS"];
                columnEndHH = Columns["EndHH"];
                columnEndMM = Columns["EndMM"];
                columnEndSS = Columns["EndSS"];
                columnMixDuration = Columns["MixDuration"];
                columnSoftIntro = Columns["SoftIntro"];
                columnSoftOutro = Columns["SoftOutro"];
                columnPlayitemName = Columns["PlayitemName"];
            }

            private void InitClass()
            {
                columnChannel0Name = new DataColumn("Channel0Name", typeof(string), null, MappingType.Element);
                Columns.Add(columnChannel0Name);
                columnChannel1Name = new DataColumn("Channel1Name", typeof(string), null, MappingType.Element);
                Columns.Add(columnChannel1Name);
                columnChannel2Name = new DataColumn("Channel2Name", typeof(string), null, MappingType.Element);
                Columns.Add(columnChannel2Name);
                columnChannel3Name = new DataColumn("Channel3Name", typeof(string), null, MappingType.Element);
                Columns.Add(columnChannel3Name);
                columnChannel0Mix = new DataColumn("Channel0Mix", typeof(int), null, MappingType.Element);
                Columns.Add(columnChannel0Mix);
                columnChannel1Mix = new DataColumn("Channel1Mix", typeof(int), null, MappingType.Element);
                Columns.Add(columnChannel1Mix);
                columnChannel2Mix = new DataColumn("Channel2Mix", typeof(int), null, MappingType.Element);
                Columns.Add(columnChannel2Mix);
                columnChannel3Mix = new DataColumn("Channel3Mix", typeof(int), null, MappingType.Element);
                Columns.Add(columnChannel3Mix);
                columnDurationHH = new DataColumn("DurationHH", typeof(int), null, MappingType.Element);
                Columns.Add(columnDurationHH);
                columnDurationMM = new DataColumn("DurationMM", typeof(int), null, MappingType.Element);
                Columns.Add(columnDurationMM);
                columnDurationSS = new DataColumn("DurationSS", typeof(int), null, MappingType.Element);
                Columns.Add(columnDurationSS);
                columnChannel = new DataColumn("Channel", typeof(int), null, MappingType.Element);
                Columns.Add(columnChannel);
                columnStartHH = new DataColumn("StartHH", typeof(int), null, MappingType.Element);
                Columns.Add(columnStartHH);
                columnStartMM = new DataColumn("StartMM", typeof(int), null, MappingType.Element);
                Columns.Add(columnStartMM);
                columnStartSS = new DataColumn("StartSS", typeof(int), null, MappingType.Element);
                Columns.Add(columnStartSS);
                columnEndHH = new DataColumn("EndHH", typeof(int), null, MappingType.Element);
                Columns.Add(columnEndHH);
                columnEndMM = new DataColumn("EndMM", typeof(int), null, MappingType.Element);
                Columns.Add(columnEndMM);
                columnEndSS = new DataColumn("EndSS", typeof(int), null, MappingType.Element);
                Columns.Add(columnEndSS);
                columnMixDuration = new DataColumn("MixDuration", typeof(int), null, MappingType.Element);
                Columns.Add(columnMixDuration);
                columnSoftIntro = new DataColumn("SoftIntro", typeof(int), null, MappingType.Element);
                Columns.Add(columnSoftIntro);
                columnSoftOutro = new DataColumn("SoftOutro", typeof(int), null, MappingType.Element);
                Columns.Add(columnSoftOutro);
                columnPlayitemName = new DataColumn("PlayitemName", typeof(string), null, MappingType.Element);
                Columns.Add(columnPlayitemName);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new WaveInputRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(WaveInputRow);
            }

        }

        public partial class WaveInputRow : DataRow
        {
            private WaveInputDataTable tableWaveInput;

            internal WaveInputRow(DataRowBuilder rb) : base(rb)
            {
                tableWaveInput = (WaveInputDataTable)Table;
            }

            public string Channel0Name
            {
                get { return IsNull(tableWaveInput.Channel0NameColumn) ? string.Empty : (string)this[tableWaveInput.Channel0NameColumn]; }
                set { this[tableWaveInput.Channel0NameColumn] = value; }
            }

            public string Channel1Name
            {
                get { return IsNull(tableWaveInput.Channel1NameColumn) ? string.Empty : (string)this[tableWaveInput.Channel1NameColumn]; }
                set { this[tableWaveInput.Channel1NameColumn] = value; }
            }

            public string Channel2Name
            {
                get { return IsNull(tableWaveInput.Channel2NameColumn) ? string.Empty : (string)this[tableWaveInput.Channel2NameColumn]; }
                set { this[tableWaveInput.Channel2NameColumn] = value; }
            }

            public string Channel3Name
            {
                get { return IsNull(tableWaveInput.Channel3NameColumn) ? string.Empty : (string)this[tableWaveInput.Channel3NameColumn]; }
                set { this[tableWaveInput.Channel3NameColumn] = value; }
            }

            public int Channel0Mix
            {
                get
                {
                    try { return (int)this[tableWaveInput.Channel0MixColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Channel0Mix' u tablici 'WaveInput' je DBNull.", e); }
                }
                set { this[tableWaveInput.Channel0MixColumn] = value; }
            }

            public int Channel1Mix
            {
                get
                {
                    try { return (int)this[tableWaveInput.Channel1MixColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Channel1Mix' u tablici 'WaveInput' je DBNull.", e); }
                }
                set { this[tableWaveInput.Channel1MixColumn] = value; }
            }

            public int Channel2Mix
            {
                get
                {
                    try { return (int)this[tableWaveInput.Channel2MixColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Channel2Mix' u tablici 'WaveInput' je DBNull.", e); }
                }
                set { this[tableWaveInput.Channel2MixColumn] = value; }
            }

            public int Channel3Mix
            {
                get
                {
                    try { return (int)this[tableWaveInput.Channel3MixColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Channel3Mix' u tablici 'WaveInput' je DBNull.", e); }
                }
                set { this[tableWaveInput.Channel3MixColumn] = value; }
            }

            public int DurationHH
            {
                get
                {
                    try { return (int)this[tableWaveInput.DurationHHColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'DurationHH' u tablici 'WaveInput' je DBNull.", e); }
                }
                set { this[tableWaveInput.DurationHHColumn] = value; }
            }

            public int DurationMM
            {
                get
                {
                    try { return (int)this[tableWaveInput.DurationMMColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'DurationMM' u tablici 'WaveInput' je DBNull.", e); }
                }
                set { this[tableWaveInput.DurationMMColumn] = value; }
            }

            public int DurationSS
            {
                get
                {
                    try { return (int)this[tableWaveInput.DurationSSColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'DurationSS' u tablici 'WaveInput' je DBNull.", e); }
                }
                set { this[tableWaveInput.DurationSSColumn] = value; }
            }

            public int Channel
            {
                get
                {
                    try { return (int)this[tableWaveInput.ChannelColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Channel' u tablici 'WaveInput' je DBNull.", e); }
                }
                set { this[tableWaveInput.ChannelColumn] = value; }
            }

            public int StartHH
            {
                get
                {
                    try { return (int)this[tableWaveInput.StartHHColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'StartHH' u tablici 'WaveInput' je DBNull.", e); }
                }
                set { this[tableWaveInput.StartHHColumn] = value; }
            }

            public int StartMM
            {
                get
                {
                    try { return (int)this[tableWaveInput.StartMMColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'StartMM' u tablici 'WaveInput' je DBNull.", e); }
                }
                set { this[tableWaveInput.StartMMColumn] = value; }
            }

            public int StartSS
            {
                get
                {
                    try { return (int)this[tableWaveInput.StartSSColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'StartSS' u tablici 'WaveInput' je DBNull.", e); }
                }
                set { this[tableWaveInput.StartSSColumn] = value; }
            }

            public int EndHH
            {
                get
                {
                    try { return (int)this[tableWaveInput.EndHHColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'EndHH' u tablici 'WaveInput' je DBNull.", e); }
                }
                set { this[tableWaveInput.EndHHColumn] = value; }
            }

            public int EndMM
            {
                get
                {
                    try { return (int)this[tableWaveInput.EndMMColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'EndMM' u tablici 'WaveInput' je DBNull.", e); }
                }
                set { this[tableWaveInput.EndMMColumn] = value; }
            }

            public int EndSS
            {
                get
                {
                    try { return (int)this[tableWaveInput.EndSSColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'EndSS' u tablici 'WaveInput' je DBNull.", e); }
                }
                set { this[tableWaveInput.EndSSColumn] = value; }
            }

            public int MixDuration
            {
                get
                {
                    try { return (int)this[tableWaveInput.MixDurationColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'MixDuration' u tablici 'WaveInput' je DBNull.", e); }
                }
                set { this[tableWaveInput.MixDurationColumn] = value; }
            }

            public int SoftIntro
            {
                get
                {
                    try { return (int)this[tableWaveInput.SoftIntroColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'SoftIntro' u tablici 'WaveInput' je DBNull.", e); }
                }
                set { this[tableWaveInput.SoftIntroColumn] = value; }
            }

            public int SoftOutro
            {
                get
                {
                    try { return (int)this[tableWaveInput.SoftOutroColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'SoftOutro' u tablici 'WaveInput' je DBNull.", e); }
                }
                set { this[tableWaveInput.SoftOutroColumn] = value; }
            }

            public string PlayitemName
            {
                get { return IsNull(tableWaveInput.PlayitemNameColumn) ? string.Empty : (string)this[tableWaveInput.PlayitemNameColumn]; }
                set { this[tableWaveInput.PlayitemNameColumn] = value; }
            }

        }

        [Serializable]
        public partial class ReplaceDirPairsDataTable : TypedTableBase<ReplaceDirPairsRow>
        {
            private DataColumn columnOriginalDir;
            private DataColumn columnReplacementDir;

            public ReplaceDirPairsDataTable()
            {
                TableName = "ReplaceDirPairs";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected ReplaceDirPairsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn OriginalDirColumn { get { return columnOriginalDir; } }
            public DataColumn ReplacementDirColumn { get { return columnReplacementDir; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public ReplaceDirPairsRow this[int index] { get { return (ReplaceDirPairsRow)Rows[index]; } }

            public void AddReplaceDirPairsRow(ReplaceDirPairsRow row)
            {
                Rows.Add(row);
            }

            public ReplaceDirPairsRow NewReplaceDirPairsRow()
            {
                return (ReplaceDirPairsRow)NewRow();
            }

            public override DataTable Clone()
            {
                ReplaceDirPairsDataTable cln = (ReplaceDirPairsDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new ReplaceDirPairsDataTable();
            }

            internal void InitVars()
            {
                columnOriginalDir = Columns["OriginalDir"];
                columnReplacementDir = Columns["ReplacementDir"];
            }

            private void InitClass()
            {
                columnOriginalDir = new DataColumn("OriginalDir", typeof(string), null, MappingType.Element);
                Columns.Add(columnOriginalDir);
                columnReplacementDir = new DataColumn("ReplacementDir", typeof(string), null, MappingType.Element);
                Columns.Add(columnReplacementDir);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ReplaceDirPairsRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(ReplaceDirPairsRow);
            }

        }

        public partial class ReplaceDirPairsRow : DataRow
        {
            private ReplaceDirPairsDataTable tableReplaceDirPairs;

            internal ReplaceDirPairsRow(DataRowBuilder rb) : base(rb)
            {
                tableReplaceDirPairs = (ReplaceDirPairsDataTable)Table;
            }

            public string OriginalDir
            {
                get { return IsNull(tableReplaceDirPairs.OriginalDirColumn) ? string.Empty : (string)this[tableReplaceDirPairs.OriginalDirColumn]; }
                set { this[tableReplaceDirPairs.OriginalDirColumn] = value; }
            }

            public string ReplacementDir
            {
                get { return IsNull(tableReplaceDirPairs.ReplacementDirColumn) ? string.Empty : (string)this[tableReplaceDirPairs.ReplacementDirColumn]; }
                set { this[tableReplaceDirPairs.ReplacementDirColumn] = value; }
            }

        }

        [Serializable]
        public partial class HistorySongListDataTable : TypedTableBase<HistorySongListRow>
        {
            private DataColumn columnPath;

            public HistorySongListDataTable()
            {
                TableName = "HistorySongList";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected HistorySongListDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn PathColumn { get { return columnPath; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public HistorySongListRow this[int index] { get { return (HistorySongListRow)Rows[index]; } }

            public void AddHistorySongListRow(HistorySongListRow row)
            {
                Rows.Add(row);
            }

            public HistorySongListRow NewHistorySongListRow()
            {
                return (HistorySongListRow)NewRow();
            }

            public override DataTable Clone()
            {
                HistorySongListDataTable cln = (HistorySongListDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new HistorySongListDataTable();
            }

            internal void InitVars()
            {
                columnPath = Columns["Path"];
            }

            private void InitClass()
            {
                columnPath = new DataColumn("Path", typeof(string), null, MappingType.Element);
                Columns.Add(columnPath);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new HistorySongListRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(HistorySongListRow);
            }

        }

        public partial class HistorySongListRow : DataRow
        {
            private HistorySongListDataTable tableHistorySongList;

            internal HistorySongListRow(DataRowBuilder rb) : base(rb)
            {
                tableHistorySongList = (HistorySongListDataTable)Table;
            }

            public string Path
            {
                get { return IsNull(tableHistorySongList.PathColumn) ? string.Empty : (string)this[tableHistorySongList.PathColumn]; }
                set { this[tableHistorySongList.PathColumn] = value; }
            }

        }

        [Serializable]
        public partial class HistorySpotListDataTable : TypedTableBase<HistorySpotListRow>
        {
            private DataColumn columnPath;

            public HistorySpotListDataTable()
            {
                TableName = "HistorySpotList";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected HistorySpotListDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn PathColumn { get { return columnPath; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public HistorySpotListRow this[int index] { get { return (HistorySpotListRow)Rows[index]; } }

            public void AddHistorySpotListRow(HistorySpotListRow row)
            {
                Rows.Add(row);
            }

            public HistorySpotListRow NewHistorySpotListRow()
            {
                return (HistorySpotListRow)NewRow();
            }

            public override DataTable Clone()
            {
                HistorySpotListDataTable cln = (HistorySpotListDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new HistorySpotListDataTable();
            }

            internal void InitVars()
            {
                columnPath = Columns["Path"];
            }

            private void InitClass()
            {
                columnPath = new DataColumn("Path", typeof(string), null, MappingType.Element);
                Columns.Add(columnPath);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new HistorySpotListRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(HistorySpotListRow);
            }

        }

        public partial class HistorySpotListRow : DataRow
        {
            private HistorySpotListDataTable tableHistorySpotList;

            internal HistorySpotListRow(DataRowBuilder rb) : base(rb)
            {
                tableHistorySpotList = (HistorySpotListDataTable)Table;
            }

            public string Path
            {
                get { return IsNull(tableHistorySpotList.PathColumn) ? string.Empty : (string)this[tableHistorySpotList.PathColumn]; }
                set { this[tableHistorySpotList.PathColumn] = value; }
            }

        }

        [Serializable]
        public partial class ColorsSweepersDataTable : TypedTableBase<ColorsSweepersRow>
        {
            private DataColumn columnCategoryID;
            private DataColumn columnColorIndex;
            private DataColumn columnSweeper;

            public ColorsSweepersDataTable()
            {
                TableName = "ColorsSweepers";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected ColorsSweepersDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn CategoryIDColumn { get { return columnCategoryID; } }
            public DataColumn ColorIndexColumn { get { return columnColorIndex; } }
            public DataColumn SweeperColumn { get { return columnSweeper; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public ColorsSweepersRow this[int index] { get { return (ColorsSweepersRow)Rows[index]; } }

            public void AddColorsSweepersRow(ColorsSweepersRow row)
            {
                Rows.Add(row);
            }

            public ColorsSweepersRow NewColorsSweepersRow()
            {
                return (ColorsSweepersRow)NewRow();
            }

            public override DataTable Clone()
            {
                ColorsSweepersDataTable cln = (ColorsSweepersDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new ColorsSweepersDataTable();
            }

            internal void InitVars()
            {
                columnCategoryID = Columns["CategoryID"];
                columnColorIndex = Columns["ColorIndex"];
                columnSweeper = Columns["Sweeper"];
            }

            private void InitClass()
            {
                columnCategoryID = new DataColumn("CategoryID", typeof(int), null, MappingType.Element);
                Columns.Add(columnCategoryID);
                columnColorIndex = new DataColumn("ColorIndex", typeof(int), null, MappingType.Element);
                Columns.Add(columnColorIndex);
                columnSweeper = new DataColumn("Sweeper", typeof(bool), null, MappingType.Element);
                Columns.Add(columnSweeper);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ColorsSweepersRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(ColorsSweepersRow);
            }

        }

        public partial class ColorsSweepersRow : DataRow
        {
            private ColorsSweepersDataTable tableColorsSweepers;

            internal ColorsSweepersRow(DataRowBuilder rb) : base(rb)
            {
                tableColorsSweepers = (ColorsSweepersDataTable)Table;
            }

            public int CategoryID
            {
                get
                {
                    try { return (int)this[tableColorsSweepers.CategoryIDColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'CategoryID' u tablici 'ColorsSweepers' je DBNull.", e); }
                }
                set { this[tableColorsSweepers.CategoryIDColumn] = value; }
            }

            public int ColorIndex
            {
                get
                {
                    try { return (int)this[tableColorsSweepers.ColorIndexColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'ColorIndex' u tablici 'ColorsSweepers' je DBNull.", e); }
                }
                set { this[tableColorsSweepers.ColorIndexColumn] = value; }
            }

            public bool Sweeper
            {
                get
                {
                    try { return (bool)this[tableColorsSweepers.SweeperColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Sweeper' u tablici 'ColorsSweepers' je DBNull.", e); }
                }
                set { this[tableColorsSweepers.SweeperColumn] = value; }
            }

        }

    }
}
