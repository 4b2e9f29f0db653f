using System;
using System.ComponentModel;
using System.Data;

namespace BelveTro.ControlPanel
{
    /// <summary>
    /// Tipizirani DataSet ponuđenih vrijednosti za padajuće liste stranica: parovi Text/Value koje
    /// puni DataAccess.FillValues, kategorije i verzija iz baze pjesama, jezici i skinovi iz .fres
    /// datoteka, serijski portovi i ulazni audio uređaji.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [ToolboxItem(true)]
    public partial class dsValues : DataSet
    {
        private BufferSizeDataTable tableBufferSize;
        private ButtonCategoryDataTable tableButtonCategory;
        private ButtonPicDataTable tableButtonPic;
        private ButtonTypeDataTable tableButtonType;
        private ColorsDataTable tableColors;
        private CueDeviceDataTable tableCueDevice;
        private DatabaseVersionDataTable tableDatabaseVersion;
        private LanguageDataTable tableLanguage;
        private PlaylistFoldersDataTable tablePlaylistFolders;
        private PreloadFileBufferSizeDataTable tablePreloadFileBufferSize;
        private PreloadTotalBufferSizeDataTable tablePreloadTotalBufferSize;
        private ResampleOutFreqDataTable tableResampleOutFreq;
        private SkinDataTable tableSkin;
        private SerialPortsDataTable tableSerialPorts;
        private WaveInDevicesDataTable tableWaveInDevices;

        public dsValues()
        {
            BeginInit();
            InitClass();
            EndInit();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BufferSizeDataTable BufferSize { get { return tableBufferSize; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ButtonCategoryDataTable ButtonCategory { get { return tableButtonCategory; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ButtonPicDataTable ButtonPic { get { return tableButtonPic; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ButtonTypeDataTable ButtonType { get { return tableButtonType; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ColorsDataTable Colors { get { return tableColors; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CueDeviceDataTable CueDevice { get { return tableCueDevice; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DatabaseVersionDataTable DatabaseVersion { get { return tableDatabaseVersion; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public LanguageDataTable Language { get { return tableLanguage; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PlaylistFoldersDataTable PlaylistFolders { get { return tablePlaylistFolders; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PreloadFileBufferSizeDataTable PreloadFileBufferSize { get { return tablePreloadFileBufferSize; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PreloadTotalBufferSizeDataTable PreloadTotalBufferSize { get { return tablePreloadTotalBufferSize; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ResampleOutFreqDataTable ResampleOutFreq { get { return tableResampleOutFreq; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SkinDataTable Skin { get { return tableSkin; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SerialPortsDataTable SerialPorts { get { return tableSerialPorts; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public WaveInDevicesDataTable WaveInDevices { get { return tableWaveInDevices; } }

        public override DataSet Clone()
        {
            dsValues cln = (dsValues)base.Clone();
            cln.InitVars();
            return cln;
        }

        internal void InitVars()
        {
            tableBufferSize = (BufferSizeDataTable)Tables["BufferSize"];
            if (tableBufferSize != null) tableBufferSize.InitVars();
            tableButtonCategory = (ButtonCategoryDataTable)Tables["ButtonCategory"];
            if (tableButtonCategory != null) tableButtonCategory.InitVars();
            tableButtonPic = (ButtonPicDataTable)Tables["ButtonPic"];
            if (tableButtonPic != null) tableButtonPic.InitVars();
            tableButtonType = (ButtonTypeDataTable)Tables["ButtonType"];
            if (tableButtonType != null) tableButtonType.InitVars();
            tableColors = (ColorsDataTable)Tables["Colors"];
            if (tableColors != null) tableColors.InitVars();
            tableCueDevice = (CueDeviceDataTable)Tables["CueDevice"];
            if (tableCueDevice != null) tableCueDevice.InitVars();
            tableDatabaseVersion = (DatabaseVersionDataTable)Tables["DatabaseVersion"];
            if (tableDatabaseVersion != null) tableDatabaseVersion.InitVars();
            tableLanguage = (LanguageDataTable)Tables["Language"];
            if (tableLanguage != null) tableLanguage.InitVars();
            tablePlaylistFolders = (PlaylistFoldersDataTable)Tables["PlaylistFolders"];
            if (tablePlaylistFolders != null) tablePlaylistFolders.InitVars();
            tablePreloadFileBufferSize = (PreloadFileBufferSizeDataTable)Tables["PreloadFileBufferSize"];
            if (tablePreloadFileBufferSize != null) tablePreloadFileBufferSize.InitVars();
            tablePreloadTotalBufferSize = (PreloadTotalBufferSizeDataTable)Tables["PreloadTotalBufferSize"];
            if (tablePreloadTotalBufferSize != null) tablePreloadTotalBufferSize.InitVars();
            tableResampleOutFreq = (ResampleOutFreqDataTable)Tables["ResampleOutFreq"];
            if (tableResampleOutFreq != null) tableResampleOutFreq.InitVars();
            tableSkin = (SkinDataTable)Tables["Skin"];
            if (tableSkin != null) tableSkin.InitVars();
            tableSerialPorts = (SerialPortsDataTable)Tables["SerialPorts"];
            if (tableSerialPorts != null) tableSerialPorts.InitVars();
            tableWaveInDevices = (WaveInDevicesDataTable)Tables["WaveInDevices"];
            if (tableWaveInDevices != null) tableWaveInDevices.InitVars();
        }

        private void InitClass()
        {
            DataSetName = "dsValues";
            Locale = new System.Globalization.CultureInfo("en-US");
            tableBufferSize = new BufferSizeDataTable();
            Tables.Add(tableBufferSize);
            tableButtonCategory = new ButtonCategoryDataTable();
            Tables.Add(tableButtonCategory);
            tableButtonPic = new ButtonPicDataTable();
            Tables.Add(tableButtonPic);
            tableButtonType = new ButtonTypeDataTable();
            Tables.Add(tableButtonType);
            tableColors = new ColorsDataTable();
            Tables.Add(tableColors);
            tableCueDevice = new CueDeviceDataTable();
            Tables.Add(tableCueDevice);
            tableDatabaseVersion = new DatabaseVersionDataTable();
            Tables.Add(tableDatabaseVersion);
            tableLanguage = new LanguageDataTable();
            Tables.Add(tableLanguage);
            tablePlaylistFolders = new PlaylistFoldersDataTable();
            Tables.Add(tablePlaylistFolders);
            tablePreloadFileBufferSize = new PreloadFileBufferSizeDataTable();
            Tables.Add(tablePreloadFileBufferSize);
            tablePreloadTotalBufferSize = new PreloadTotalBufferSizeDataTable();
            Tables.Add(tablePreloadTotalBufferSize);
            tableResampleOutFreq = new ResampleOutFreqDataTable();
            Tables.Add(tableResampleOutFreq);
            tableSkin = new SkinDataTable();
            Tables.Add(tableSkin);
            tableSerialPorts = new SerialPortsDataTable();
            Tables.Add(tableSerialPorts);
            tableWaveInDevices = new WaveInDevicesDataTable();
            Tables.Add(tableWaveInDevices);
        }

        [Serializable]
        public partial class BufferSizeDataTable : TypedTableBase<BufferSizeRow>
        {
            private DataColumn columnText;
            private DataColumn columnValue;

            public BufferSizeDataTable()
            {
                TableName = "BufferSize";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected BufferSizeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn TextColumn { get { return columnText; } }
            public DataColumn ValueColumn { get { return columnValue; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public BufferSizeRow this[int index] { get { return (BufferSizeRow)Rows[index]; } }

            public void AddBufferSizeRow(BufferSizeRow row)
            {
                Rows.Add(row);
            }

            public BufferSizeRow AddBufferSizeRow(string Text, int Value)
            {
                BufferSizeRow row = (BufferSizeRow)NewRow();
                row.ItemArray = new object[] { Text, Value };
                Rows.Add(row);
                return row;
            }

            public BufferSizeRow NewBufferSizeRow()
            {
                return (BufferSizeRow)NewRow();
            }

            public override DataTable Clone()
            {
                BufferSizeDataTable cln = (BufferSizeDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new BufferSizeDataTable();
            }

            internal void InitVars()
            {
                columnText = Columns["Text"];
                columnValue = Columns["Value"];
            }

            private void InitClass()
            {
                columnText = new DataColumn("Text", typeof(string), null, MappingType.Element);
                Columns.Add(columnText);
                columnValue = new DataColumn("Value", typeof(int), null, MappingType.Element);
                Columns.Add(columnValue);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new BufferSizeRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(BufferSizeRow);
            }

        }

        public partial class BufferSizeRow : DataRow
        {
            private BufferSizeDataTable tableBufferSize;

            internal BufferSizeRow(DataRowBuilder rb) : base(rb)
            {
                tableBufferSize = (BufferSizeDataTable)Table;
            }

            public string Text
            {
                get { return IsNull(tableBufferSize.TextColumn) ? string.Empty : (string)this[tableBufferSize.TextColumn]; }
                set { this[tableBufferSize.TextColumn] = value; }
            }

            public int Value
            {
                get
                {
                    try { return (int)this[tableBufferSize.ValueColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Value' u tablici 'BufferSize' je DBNull.", e); }
                }
                set { this[tableBufferSize.ValueColumn] = value; }
            }

        }

        [Serializable]
        public partial class ButtonCategoryDataTable : TypedTableBase<ButtonCategoryRow>
        {
            private DataColumn columnText;
            private DataColumn columnValue;

            public ButtonCategoryDataTable()
            {
                TableName = "ButtonCategory";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected ButtonCategoryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn TextColumn { get { return columnText; } }
            public DataColumn ValueColumn { get { return columnValue; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public ButtonCategoryRow this[int index] { get { return (ButtonCategoryRow)Rows[index]; } }

            public void AddButtonCategoryRow(ButtonCategoryRow row)
            {
                Rows.Add(row);
            }

            public ButtonCategoryRow AddButtonCategoryRow(string Text, int Value)
            {
                ButtonCategoryRow row = (ButtonCategoryRow)NewRow();
                row.ItemArray = new object[] { Text, Value };
                Rows.Add(row);
                return row;
            }

            public ButtonCategoryRow NewButtonCategoryRow()
            {
                return (ButtonCategoryRow)NewRow();
            }

            public override DataTable Clone()
            {
                ButtonCategoryDataTable cln = (ButtonCategoryDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new ButtonCategoryDataTable();
            }

            internal void InitVars()
            {
                columnText = Columns["Text"];
                columnValue = Columns["Value"];
            }

            private void InitClass()
            {
                columnText = new DataColumn("Text", typeof(string), null, MappingType.Element);
                Columns.Add(columnText);
                columnValue = new DataColumn("Value", typeof(int), null, MappingType.Element);
                Columns.Add(columnValue);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ButtonCategoryRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(ButtonCategoryRow);
            }

        }

        public partial class ButtonCategoryRow : DataRow
        {
            private ButtonCategoryDataTable tableButtonCategory;

            internal ButtonCategoryRow(DataRowBuilder rb) : base(rb)
            {
                tableButtonCategory = (ButtonCategoryDataTable)Table;
            }

            public string Text
            {
                get { return IsNull(tableButtonCategory.TextColumn) ? string.Empty : (string)this[tableButtonCategory.TextColumn]; }
                set { this[tableButtonCategory.TextColumn] = value; }
            }

            public int Value
            {
                get
                {
                    try { return (int)this[tableButtonCategory.ValueColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Value' u tablici 'ButtonCategory' je DBNull.", e); }
                }
                set { this[tableButtonCategory.ValueColumn] = value; }
            }

        }

        [Serializable]
        public partial class ButtonPicDataTable : TypedTableBase<ButtonPicRow>
        {
            private DataColumn columnText;
            private DataColumn columnValue;

            public ButtonPicDataTable()
            {
                TableName = "ButtonPic";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected ButtonPicDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn TextColumn { get { return columnText; } }
            public DataColumn ValueColumn { get { return columnValue; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public ButtonPicRow this[int index] { get { return (ButtonPicRow)Rows[index]; } }

            public void AddButtonPicRow(ButtonPicRow row)
            {
                Rows.Add(row);
            }

            public ButtonPicRow AddButtonPicRow(string Text, int Value)
            {
                ButtonPicRow row = (ButtonPicRow)NewRow();
                row.ItemArray = new object[] { Text, Value };
                Rows.Add(row);
                return row;
            }

            public ButtonPicRow NewButtonPicRow()
            {
                return (ButtonPicRow)NewRow();
            }

            public override DataTable Clone()
            {
                ButtonPicDataTable cln = (ButtonPicDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new ButtonPicDataTable();
            }

            internal void InitVars()
            {
                columnText = Columns["Text"];
                columnValue = Columns["Value"];
            }

            private void InitClass()
            {
                columnText = new DataColumn("Text", typeof(string), null, MappingType.Element);
                Columns.Add(columnText);
                columnValue = new DataColumn("Value", typeof(int), null, MappingType.Element);
                Columns.Add(columnValue);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ButtonPicRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(ButtonPicRow);
            }

        }

        public partial class ButtonPicRow : DataRow
        {
            private ButtonPicDataTable tableButtonPic;

            internal ButtonPicRow(DataRowBuilder rb) : base(rb)
            {
                tableButtonPic = (ButtonPicDataTable)Table;
            }

            public string Text
            {
                get { return IsNull(tableButtonPic.TextColumn) ? string.Empty : (string)this[tableButtonPic.TextColumn]; }
                set { this[tableButtonPic.TextColumn] = value; }
            }

            public int Value
            {
                get
                {
                    try { return (int)this[tableButtonPic.ValueColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Value' u tablici 'ButtonPic' je DBNull.", e); }
                }
                set { this[tableButtonPic.ValueColumn] = value; }
            }

        }

        [Serializable]
        public partial class ButtonTypeDataTable : TypedTableBase<ButtonTypeRow>
        {
            private DataColumn columnText;
            private DataColumn columnValue;

            public ButtonTypeDataTable()
            {
                TableName = "ButtonType";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected ButtonTypeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn TextColumn { get { return columnText; } }
            public DataColumn ValueColumn { get { return columnValue; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public ButtonTypeRow this[int index] { get { return (ButtonTypeRow)Rows[index]; } }

            public void AddButtonTypeRow(ButtonTypeRow row)
            {
                Rows.Add(row);
            }

            public ButtonTypeRow AddButtonTypeRow(string Text, int Value)
            {
                ButtonTypeRow row = (ButtonTypeRow)NewRow();
                row.ItemArray = new object[] { Text, Value };
                Rows.Add(row);
                return row;
            }

            public ButtonTypeRow NewButtonTypeRow()
            {
                return (ButtonTypeRow)NewRow();
            }

            public override DataTable Clone()
            {
                ButtonTypeDataTable cln = (ButtonTypeDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new ButtonTypeDataTable();
            }

            internal void InitVars()
            {
                columnText = Columns["Text"];
                columnValue = Columns["Value"];
            }

            private void InitClass()
            {
                columnText = new DataColumn("Text", typeof(string), null, MappingType.Element);
                Columns.Add(columnText);
                columnValue = new DataColumn("Value", typeof(int), null, MappingType.Element);
                Columns.Add(columnValue);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ButtonTypeRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(ButtonTypeRow);
            }

        }

        public partial class ButtonTypeRow : DataRow
        {
            private ButtonTypeDataTable tableButtonType;

            internal ButtonTypeRow(DataRowBuilder rb) : base(rb)
            {
                tableButtonType = (ButtonTypeDataTable)Table;
            }

            public string Text
            {
                get { return IsNull(tableButtonType.TextColumn) ? string.Empty : (string)this[tableButtonType.TextColumn]; }
                set { this[tableButtonType.TextColumn] = value; }
            }

            public int Value
            {
                get
                {
                    try { return (int)this[tableButtonType.ValueColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Value' u tablici 'ButtonType' je DBNull.", e); }
                }
                set { this[tableButtonType.ValueColumn] = value; }
            }

        }

        [Serializable]
        public partial class ColorsDataTable : TypedTableBase<ColorsRow>
        {
            private DataColumn columnText;
            private DataColumn columnValue;

            public ColorsDataTable()
            {
                TableName = "Colors";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected ColorsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn TextColumn { get { return columnText; } }
            public DataColumn ValueColumn { get { return columnValue; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public ColorsRow this[int index] { get { return (ColorsRow)Rows[index]; } }

            public void AddColorsRow(ColorsRow row)
            {
                Rows.Add(row);
            }

            public ColorsRow AddColorsRow(string Text, int Value)
            {
                ColorsRow row = (ColorsRow)NewRow();
                row.ItemArray = new object[] { Text, Value };
                Rows.Add(row);
                return row;
            }

            public ColorsRow NewColorsRow()
            {
                return (ColorsRow)NewRow();
            }

            public override DataTable Clone()
            {
                ColorsDataTable cln = (ColorsDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new ColorsDataTable();
            }

            internal void InitVars()
            {
                columnText = Columns["Text"];
                columnValue = Columns["Value"];
            }

            private void InitClass()
            {
                columnText = new DataColumn("Text", typeof(string), null, MappingType.Element);
                Columns.Add(columnText);
                columnValue = new DataColumn("Value", typeof(int), null, MappingType.Element);
                Columns.Add(columnValue);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ColorsRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(ColorsRow);
            }

        }

        public partial class ColorsRow : DataRow
        {
            private ColorsDataTable tableColors;

            internal ColorsRow(DataRowBuilder rb) : base(rb)
            {
                tableColors = (ColorsDataTable)Table;
            }

            public string Text
            {
                get { return IsNull(tableColors.TextColumn) ? string.Empty : (string)this[tableColors.TextColumn]; }
                set { this[tableColors.TextColumn] = value; }
            }

            public int Value
            {
                get
                {
                    try { return (int)this[tableColors.ValueColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Value' u tablici 'Colors' je DBNull.", e); }
                }
                set { this[tableColors.ValueColumn] = value; }
            }

        }

        [Serializable]
        public partial class CueDeviceDataTable : TypedTableBase<CueDeviceRow>
        {
            private DataColumn columnText;
            private DataColumn columnValue;

            public CueDeviceDataTable()
            {
                TableName = "CueDevice";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected CueDeviceDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn TextColumn { get { return columnText; } }
            public DataColumn ValueColumn { get { return columnValue; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public CueDeviceRow this[int index] { get { return (CueDeviceRow)Rows[index]; } }

            public void AddCueDeviceRow(CueDeviceRow row)
            {
                Rows.Add(row);
            }

            public CueDeviceRow AddCueDeviceRow(string Text, int Value)
            {
                CueDeviceRow row = (CueDeviceRow)NewRow();
                row.ItemArray = new object[] { Text, Value };
                Rows.Add(row);
                return row;
            }

            public CueDeviceRow NewCueDeviceRow()
            {
                return (CueDeviceRow)NewRow();
            }

            public override DataTable Clone()
            {
                CueDeviceDataTable cln = (CueDeviceDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new CueDeviceDataTable();
            }

            internal void InitVars()
            {
                columnText = Columns["Text"];
                columnValue = Columns["Value"];
            }

            private void InitClass()
            {
                columnText = new DataColumn("Text", typeof(string), null, MappingType.Element);
                Columns.Add(columnText);
                columnValue = new DataColumn("Value", typeof(int), null, MappingType.Element);
                Columns.Add(columnValue);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new CueDeviceRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(CueDeviceRow);
            }

        }

        public partial class CueDeviceRow : DataRow
        {
            private CueDeviceDataTable tableCueDevice;

            internal CueDeviceRow(DataRowBuilder rb) : base(rb)
            {
                tableCueDevice = (CueDeviceDataTable)Table;
            }

            public string Text
            {
                get { return IsNull(tableCueDevice.TextColumn) ? string.Empty : (string)this[tableCueDevice.TextColumn]; }
                set { this[tableCueDevice.TextColumn] = value; }
            }

            public int Value
            {
                get
                {
                    try { return (int)this[tableCueDevice.ValueColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Value' u tablici 'CueDevice' je DBNull.", e); }
                }
                set { this[tableCueDevice.ValueColumn] = value; }
            }

        }

        [Serializable]
        public partial class DatabaseVersionDataTable : TypedTableBase<DatabaseVersionRow>
        {
            private DataColumn columnVersion;

            public DatabaseVersionDataTable()
            {
                TableName = "DatabaseVersion";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected DatabaseVersionDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn VersionColumn { get { return columnVersion; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public DatabaseVersionRow this[int index] { get { return (DatabaseVersionRow)Rows[index]; } }

            public void AddDatabaseVersionRow(DatabaseVersionRow row)
            {
                Rows.Add(row);
            }

            public DatabaseVersionRow AddDatabaseVersionRow(int Version)
            {
                DatabaseVersionRow row = (DatabaseVersionRow)NewRow();
                row.ItemArray = new object[] { Version };
                Rows.Add(row);
                return row;
            }

            public DatabaseVersionRow NewDatabaseVersionRow()
            {
                return (DatabaseVersionRow)NewRow();
            }

            public override DataTable Clone()
            {
                DatabaseVersionDataTable cln = (DatabaseVersionDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new DatabaseVersionDataTable();
            }

            internal void InitVars()
            {
                columnVersion = Columns["Version"];
            }

            private void InitClass()
            {
                columnVersion = new DataColumn("Version", typeof(int), null, MappingType.Element);
                Columns.Add(columnVersion);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DatabaseVersionRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(DatabaseVersionRow);
            }

        }

        public partial class DatabaseVersionRow : DataRow
        {
            private DatabaseVersionDataTable tableDatabaseVersion;

            internal DatabaseVersionRow(DataRowBuilder rb) : base(rb)
            {
                tableDatabaseVersion = (DatabaseVersionDataTable)Table;
            }

            public int Version
            {
                get
                {
                    try { return (int)this[tableDatabaseVersion.VersionColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Version' u tablici 'DatabaseVersion' je DBNull.", e); }
                }
                set { this[tableDatabaseVersion.VersionColumn] = value; }
            }

        }

        [Serializable]
        public partial class LanguageDataTable : TypedTableBase<LanguageRow>
        {
            private DataColumn columnTextLanguage;
            private DataColumn columnLangAbbrev;

            public LanguageDataTable()
            {
                TableName = "Language";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected LanguageDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn TextLanguageColumn { get { return columnTextLanguage; } }
            public DataColumn LangAbbrevColumn { get { return columnLangAbbrev; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public LanguageRow this[int index] { get { return (LanguageRow)Rows[index]; } }

            public void AddLanguageRow(LanguageRow row)
            {
                Rows.Add(row);
            }

            public LanguageRow AddLanguageRow(string TextLanguage, string LangAbbrev)
            {
                LanguageRow row = (LanguageRow)NewRow();
                row.ItemArray = new object[] { TextLanguage, LangAbbrev };
                Rows.Add(row);
                return row;
            }

            public LanguageRow NewLanguageRow()
            {
                return (LanguageRow)NewRow();
            }

            public override DataTable Clone()
            {
                LanguageDataTable cln = (LanguageDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new LanguageDataTable();
            }

            internal void InitVars()
            {
                columnTextLanguage = Columns["TextLanguage"];
                columnLangAbbrev = Columns["LangAbbrev"];
            }

            private void InitClass()
            {
                columnTextLanguage = new DataColumn("TextLanguage", typeof(string), null, MappingType.Element);
                Columns.Add(columnTextLanguage);
                columnLangAbbrev = new DataColumn("LangAbbrev", typeof(string), null, MappingType.Element);
                Columns.Add(columnLangAbbrev);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new LanguageRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(LanguageRow);
            }

        }

        public partial class LanguageRow : DataRow
        {
            private LanguageDataTable tableLanguage;

            internal LanguageRow(DataRowBuilder rb) : base(rb)
            {
                tableLanguage = (LanguageDataTable)Table;
            }

            public string TextLanguage
            {
                get { return IsNull(tableLanguage.TextLanguageColumn) ? string.Empty : (string)this[tableLanguage.TextLanguageColumn]; }
                set { this[tableLanguage.TextLanguageColumn] = value; }
            }

            public string LangAbbrev
            {
                get { return IsNull(tableLanguage.LangAbbrevColumn) ? string.Empty : (string)this[tableLanguage.LangAbbrevColumn]; }
                set { this[tableLanguage.LangAbbrevColumn] = value; }
            }

        }

        [Serializable]
        public partial class PlaylistFoldersDataTable : TypedTableBase<PlaylistFoldersRow>
        {
            private DataColumn columnText;
            private DataColumn columnValue;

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

            public DataColumn TextColumn { get { return columnText; } }
            public DataColumn ValueColumn { get { return columnValue; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public PlaylistFoldersRow this[int index] { get { return (PlaylistFoldersRow)Rows[index]; } }

            public void AddPlaylistFoldersRow(PlaylistFoldersRow row)
            {
                Rows.Add(row);
            }

            public PlaylistFoldersRow AddPlaylistFoldersRow(string Text, int Value)
            {
                PlaylistFoldersRow row = (PlaylistFoldersRow)NewRow();
                row.ItemArray = new object[] { Text, Value };
                Rows.Add(row);
                return row;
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
                columnText = Columns["Text"];
                columnValue = Columns["Value"];
            }

            private void InitClass()
            {
                columnText = new DataColumn("Text", typeof(string), null, MappingType.Element);
                Columns.Add(columnText);
                columnValue = new DataColumn("Value", typeof(int), null, MappingType.Element);
                Columns.Add(columnValue);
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

            public string Text
            {
                get { return IsNull(tablePlaylistFolders.TextColumn) ? string.Empty : (string)this[tablePlaylistFolders.TextColumn]; }
                set { this[tablePlaylistFolders.TextColumn] = value; }
            }

            public int Value
            {
                get
                {
                    try { return (int)this[tablePlaylistFolders.ValueColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Value' u tablici 'PlaylistFolders' je DBNull.", e); }
                }
                set { this[tablePlaylistFolders.ValueColumn] = value; }
            }

        }

        [Serializable]
        public partial class PreloadFileBufferSizeDataTable : TypedTableBase<PreloadFileBufferSizeRow>
        {
            private DataColumn columnText;
            private DataColumn columnValue;

            public PreloadFileBufferSizeDataTable()
            {
                TableName = "PreloadFileBufferSize";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected PreloadFileBufferSizeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn TextColumn { get { return columnText; } }
            public DataColumn ValueColumn { get { return columnValue; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public PreloadFileBufferSizeRow this[int index] { get { return (PreloadFileBufferSizeRow)Rows[index]; } }

            public void AddPreloadFileBufferSizeRow(PreloadFileBufferSizeRow row)
            {
                Rows.Add(row);
            }

            public PreloadFileBufferSizeRow AddPreloadFileBufferSizeRow(string Text, int Value)
            {
                PreloadFileBufferSizeRow row = (PreloadFileBufferSizeRow)NewRow();
                row.ItemArray = new object[] { Text, Value };
                Rows.Add(row);
                return row;
            }

            public PreloadFileBufferSizeRow NewPreloadFileBufferSizeRow()
            {
                return (PreloadFileBufferSizeRow)NewRow();
            }

            public override DataTable Clone()
            {
                PreloadFileBufferSizeDataTable cln = (PreloadFileBufferSizeDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new PreloadFileBufferSizeDataTable();
            }

            internal void InitVars()
            {
                columnText = Columns["Text"];
                columnValue = Columns["Value"];
            }

            private void InitClass()
            {
                columnText = new DataColumn("Text", typeof(string), null, MappingType.Element);
                Columns.Add(columnText);
                columnValue = new DataColumn("Value", typeof(int), null, MappingType.Element);
                Columns.Add(columnValue);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PreloadFileBufferSizeRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(PreloadFileBufferSizeRow);
            }

        }

        public partial class PreloadFileBufferSizeRow : DataRow
        {
            private PreloadFileBufferSizeDataTable tablePreloadFileBufferSize;

            internal PreloadFileBufferSizeRow(DataRowBuilder rb) : base(rb)
            {
                tablePreloadFileBufferSize = (PreloadFileBufferSizeDataTable)Table;
            }

            public string Text
            {
                get { return IsNull(tablePreloadFileBufferSize.TextColumn) ? string.Empty : (string)this[tablePreloadFileBufferSize.TextColumn]; }
                set { this[tablePreloadFileBufferSize.TextColumn] = value; }
            }

            public int Value
            {
                get
                {
                    try { return (int)this[tablePreloadFileBufferSize.ValueColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Value' u tablici 'PreloadFileBufferSize' je DBNull.", e); }
                }
                set { this[tablePreloadFileBufferSize.ValueColumn] = value; }
            }

        }

        [Serializable]
        public partial class PreloadTotalBufferSizeDataTable : TypedTableBase<PreloadTotalBufferSizeRow>
        {
            private DataColumn columnText;
            private DataColumn columnValue;

            public PreloadTotalBufferSizeDataTable()
            {
                TableName = "PreloadTotalBufferSize";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected PreloadTotalBufferSizeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn TextColumn { get { return columnText; } }
            public DataColumn ValueColumn { get { return columnValue; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public PreloadTotalBufferSizeRow this[int index] { get { return (PreloadTotalBufferSizeRow)Rows[index]; } }

            public void AddPreloadTotalBufferSizeRow(PreloadTotalBufferSizeRow row)
            {
                Rows.Add(row);
            }

            public PreloadTotalBufferSizeRow AddPreloadTotalBufferSizeRow(string Text, int Value)
            {
                PreloadTotalBufferSizeRow row = (PreloadTotalBufferSizeRow)NewRow();
                row.ItemArray = new object[] { Text, Value };
                Rows.Add(row);
                return row;
            }

            public PreloadTotalBufferSizeRow NewPreloadTotalBufferSizeRow()
            {
                return (PreloadTotalBufferSizeRow)NewRow();
            }

            public override DataTable Clone()
            {
                PreloadTotalBufferSizeDataTable cln = (PreloadTotalBufferSizeDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new PreloadTotalBufferSizeDataTable();
            }

            internal void InitVars()
            {
                columnText = Columns["Text"];
                columnValue = Columns["Value"];
            }

            private void InitClass()
            {
                columnText = new DataColumn("Text", typeof(string), null, MappingType.Element);
                Columns.Add(columnText);
                columnValue = new DataColumn("Value", typeof(int), null, MappingType.Element);
                Columns.Add(columnValue);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PreloadTotalBufferSizeRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(PreloadTotalBufferSizeRow);
            }

        }

        public partial class PreloadTotalBufferSizeRow : DataRow
        {
            private PreloadTotalBufferSizeDataTable tablePreloadTotalBufferSize;

            internal PreloadTotalBufferSizeRow(DataRowBuilder rb) : base(rb)
            {
                tablePreloadTotalBufferSize = (PreloadTotalBufferSizeDataTable)Table;
            }

            public string Text
            {
                get { return IsNull(tablePreloadTotalBufferSize.TextColumn) ? string.Empty : (string)this[tablePreloadTotalBufferSize.TextColumn]; }
                set { this[tablePreloadTotalBufferSize.TextColumn] = value; }
            }

            public int Value
            {
                get
                {
                    try { return (int)this[tablePreloadTotalBufferSize.ValueColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Value' u tablici 'PreloadTotalBufferSize' je DBNull.", e); }
                }
                set { this[tablePreloadTotalBufferSize.ValueColumn] = value; }
            }

        }

        [Serializable]
        public partial class ResampleOutFreqDataTable : TypedTableBase<ResampleOutFreqRow>
        {
            private DataColumn columnText;
            private DataColumn columnValue;

            public ResampleOutFreqDataTable()
            {
                TableName = "ResampleOutFreq";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected ResampleOutFreqDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn TextColumn { get { return columnText; } }
            public DataColumn ValueColumn { get { return columnValue; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public ResampleOutFreqRow this[int index] { get { return (ResampleOutFreqRow)Rows[index]; } }

            public void AddResampleOutFreqRow(ResampleOutFreqRow row)
            {
                Rows.Add(row);
            }

            public ResampleOutFreqRow AddResampleOutFreqRow(string Text, int Value)
            {
                ResampleOutFreqRow row = (ResampleOutFreqRow)NewRow();
                row.ItemArray = new object[] { Text, Value };
                Rows.Add(row);
                return row;
            }

            public ResampleOutFreqRow NewResampleOutFreqRow()
            {
                return (ResampleOutFreqRow)NewRow();
            }

            public override DataTable Clone()
            {
                ResampleOutFreqDataTable cln = (ResampleOutFreqDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new ResampleOutFreqDataTable();
            }

            internal void InitVars()
            {
                columnText = Columns["Text"];
                columnValue = Columns["Value"];
            }

            private void InitClass()
            {
                columnText = new DataColumn("Text", typeof(string), null, MappingType.Element);
                Columns.Add(columnText);
                columnValue = new DataColumn("Value", typeof(int), null, MappingType.Element);
                Columns.Add(columnValue);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ResampleOutFreqRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(ResampleOutFreqRow);
            }

        }

        public partial class ResampleOutFreqRow : DataRow
        {
            private ResampleOutFreqDataTable tableResampleOutFreq;

            internal ResampleOutFreqRow(DataRowBuilder rb) : base(rb)
            {
                tableResampleOutFreq = (ResampleOutFreqDataTable)Table;
            }

            public string Text
            {
                get { return IsNull(tableResampleOutFreq.TextColumn) ? string.Empty : (string)this[tableResampleOutFreq.TextColumn]; }
                set { this[tableResampleOutFreq.TextColumn] = value; }
            }

            public int Value
            {
                get
                {
                    try { return (int)this[tableResampleOutFreq.ValueColumn]; }
                    catch (InvalidCastException e) { throw new StrongTypingException("Vrijednost stupca 'Value' u tablici 'ResampleOutFreq' je DBNull.", e); }
                }
                set { this[tableResampleOutFreq.ValueColumn] = value; }
            }

        }

        [Serializable]
        public partial class SkinDataTable : TypedTableBase<SkinRow>
        {
            private DataColumn columnTextSkin;
            private DataColumn columnPathSkin;
            private DataColumn columnLangValue;

            public SkinDataTable()
            {
                TableName = "Skin";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected SkinDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn TextSkinColumn { get { return columnTextSkin; } }
            public DataColumn PathSkinColumn { get { return columnPathSkin; } }
            public DataColumn LangValueColumn { get { return columnLangValue; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public SkinRow this[int index] { get { return (SkinRow)Rows[index]; } }

            public void AddSkinRow(SkinRow row)
            {
                Rows.Add(row);
            }

            public SkinRow AddSkinRow(string TextSkin, string PathSkin, string LangValue)
            {
                SkinRow row = (SkinRow)NewRow();
                row.ItemArray = new object[] { TextSkin, PathSkin, LangValue };
                Rows.Add(row);
                return row;
            }

            public SkinRow NewSkinRow()
            {
                return (SkinRow)NewRow();
            }

            public override DataTable Clone()
            {
                SkinDataTable cln = (SkinDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new SkinDataTable();
            }

            internal void InitVars()
            {
                columnTextSkin = Columns["TextSkin"];
                columnPathSkin = Columns["PathSkin"];
                columnLangValue = Columns["LangValue"];
            }

            private void InitClass()
            {
                columnTextSkin = new DataColumn("TextSkin", typeof(string), null, MappingType.Element);
                Columns.Add(columnTextSkin);
                columnPathSkin = new DataColumn("PathSkin", typeof(string), null, MappingType.Element);
                Columns.Add(columnPathSkin);
                columnLangValue = new DataColumn("LangValue", typeof(string), null, MappingType.Element);
                Columns.Add(columnLangValue);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SkinRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(SkinRow);
            }

        }

        public partial class SkinRow : DataRow
        {
            private SkinDataTable tableSkin;

            internal SkinRow(DataRowBuilder rb) : base(rb)
            {
                tableSkin = (SkinDataTable)Table;
            }

            public string TextSkin
            {
                get { return IsNull(tableSkin.TextSkinColumn) ? string.Empty : (string)this[tableSkin.TextSkinColumn]; }
                set { this[tableSkin.TextSkinColumn] = value; }
            }

            public string PathSkin
            {
                get { return IsNull(tableSkin.PathSkinColumn) ? string.Empty : (string)this[tableSkin.PathSkinColumn]; }
                set { this[tableSkin.PathSkinColumn] = value; }
            }

            public string LangValue
            {
                get { return IsNull(tableSkin.LangValueColumn) ? string.Empty : (string)this[tableSkin.LangValueColumn]; }
                set { this[tableSkin.LangValueColumn] = value; }
            }

        }

        [Serializable]
        public partial class SerialPortsDataTable : TypedTableBase<SerialPortsRow>
        {
            private DataColumn columnPortName;

            public SerialPortsDataTable()
            {
                TableName = "SerialPorts";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected SerialPortsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn PortNameColumn { get { return columnPortName; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public SerialPortsRow this[int index] { get { return (SerialPortsRow)Rows[index]; } }

            public void AddSerialPortsRow(SerialPortsRow row)
            {
                Rows.Add(row);
            }

            public SerialPortsRow AddSerialPortsRow(string PortName)
            {
                SerialPortsRow row = (SerialPortsRow)NewRow();
                row.ItemArray = new object[] { PortName };
                Rows.Add(row);
                return row;
            }

            public SerialPortsRow NewSerialPortsRow()
            {
                return (SerialPortsRow)NewRow();
            }

            public override DataTable Clone()
            {
                SerialPortsDataTable cln = (SerialPortsDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new SerialPortsDataTable();
            }

            internal void InitVars()
            {
                columnPortName = Columns["PortName"];
            }

            private void InitClass()
            {
                columnPortName = new DataColumn("PortName", typeof(string), null, MappingType.Element);
                Columns.Add(columnPortName);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SerialPortsRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(SerialPortsRow);
            }

        }

        public partial class SerialPortsRow : DataRow
        {
            private SerialPortsDataTable tableSerialPorts;

            internal SerialPortsRow(DataRowBuilder rb) : base(rb)
            {
                tableSerialPorts = (SerialPortsDataTable)Table;
            }

            public string PortName
            {
                get { return IsNull(tableSerialPorts.PortNameColumn) ? string.Empty : (string)this[tableSerialPorts.PortNameColumn]; }
                set { this[tableSerialPorts.PortNameColumn] = value; }
            }

        }

        [Serializable]
        public partial class WaveInDevicesDataTable : TypedTableBase<WaveInDevicesRow>
        {
            private DataColumn columnDeviceName;

            public WaveInDevicesDataTable()
            {
                TableName = "WaveInDevices";
                BeginInit();
                InitClass();
                EndInit();
            }

            protected WaveInDevicesDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                InitVars();
            }

            public DataColumn DeviceNameColumn { get { return columnDeviceName; } }

            [Browsable(false)]
            public int Count { get { return Rows.Count; } }

            public WaveInDevicesRow this[int index] { get { return (WaveInDevicesRow)Rows[index]; } }

            public void AddWaveInDevicesRow(WaveInDevicesRow row)
            {
                Rows.Add(row);
            }

            public WaveInDevicesRow AddWaveInDevicesRow(string DeviceName)
            {
                WaveInDevicesRow row = (WaveInDevicesRow)NewRow();
                row.ItemArray = new object[] { DeviceName };
                Rows.Add(row);
                return row;
            }

            public WaveInDevicesRow NewWaveInDevicesRow()
            {
                return (WaveInDevicesRow)NewRow();
            }

            public override DataTable Clone()
            {
                WaveInDevicesDataTable cln = (WaveInDevicesDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new WaveInDevicesDataTable();
            }

            internal void InitVars()
            {
                columnDeviceName = Columns["DeviceName"];
            }

            private void InitClass()
            {
                columnDeviceName = new DataColumn("DeviceName", typeof(string), null, MappingType.Element);
                Columns.Add(columnDeviceName);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new WaveInDevicesRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(WaveInDevicesRow);
            }

        }

        public partial class WaveInDevicesRow : DataRow
        {
            private WaveInDevicesDataTable tableWaveInDevices;

            internal WaveInDevicesRow(DataRowBuilder rb) : base(rb)
            {
                tableWaveInDevices = (WaveInDevicesDataTable)Table;
            }

            public string DeviceName
            {
                get { return IsNull(tableWaveInDevices.DeviceNameColumn) ? string.Empty : (string)this[tableWaveInDevices.DeviceNameColumn]; }
                set { this[tableWaveInDevices.DeviceNameColumn] = value; }
            }

        }

    }
}
