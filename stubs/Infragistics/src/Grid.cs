// Replacement of Infragistics.Win.UltraWinGrid (not served): UltraGrid on a DataGridView and
// UltraCombo on a ComboBox, both showing and editing the rows of their DataSource with the
// bands, columns, captions and cell values the callers read and write.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// GridData turns DataSource and DataMember into the rows of band 0 and matches that band's
    /// columns to the item properties. Both controls implement IGridOwner, so GridData can tell
    /// them when the layout, the rows or a cell change. Cell reads and writes go through
    /// UltraGridCell to GridData. A grid column edited by an UltraCombo takes its value/text pairs
    /// from that combo. Between BeginInit and EndInit neither control binds, and EndInit binds
    /// once. Many layout and override settings here are only stored.
    /// </summary>
    public enum AutoFitStyle { None, ResizeAllColumns }
    public enum AllowAddNew { Default, No, Yes }
    public enum CellClickAction { Default, Edit, RowSelect }
    public enum ColumnAutoSizeMode { Default, None, AllRowsInBand }
    public enum HeaderClickAction { Default, Select, SortMulti }
    public enum RowSizing { Default, Fixed, Free }
    public enum SelectType { Default, None, Single, Extended }
    public enum ScrollStyle { Default, Deferred, Immediate }
    public enum ScrollBounds { ScrollToLastItem, ScrollToFill }
    public enum TabNavigation { NextCell, NextControl }
    /// <summary>
    /// Only SingleBand exists in this stub, and the grid shows band 0 alone, whereas Infragistics
    /// also offers multi-band views that show child bands nested under their parent rows.
    /// </summary>
    public enum ViewStyle { SingleBand }
    public enum UltraComboStyle { DropDown, DropDownList }
    public enum InvalidValueBehavior { Default, RevertValue }
    public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }
    public enum UpdateMode { OnRowChange, OnUpdate, OnCellChangeOrLostFocus }
    public enum ColumnStyle { Default, Edit, CheckBox, DropDown, DropDownList, DropDownValidate, Button, Date, Integer, Double, Image, URL, FormattedText, Color }

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; }
    }
    public delegate void CellEventHandler(object sender, CellEventArgs e);

    public class AfterSelectChangeEventArgs : EventArgs
    {
        public AfterSelectChangeEventArgs(Type type) { Type = type; }
        public Type Type { get; }
    }
    public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);

    public class ColumnHeader
    {
        string _caption;
        internal UltraGridColumn Column;
        public string Caption { get { return _caption ?? Column?.Key; } set { _caption = value; Column?.Changed(); } }
        public int VisiblePosition { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public bool Enabled { get; set; } = true;
    }

    public class CardSettings
    {
        public bool AutoFit { get; set; }
    }

    /// <summary>
    /// Of these settings the grid reads only AllowUpdate; the others are stored and ignored in this
    /// stub, unlike Infragistics, which applies them to adding and deleting rows, row selectors,
    /// header clicks, selection types, appearances and borders.
    /// </summary>
    public class UltraGridOverride
    {
        public AllowAddNew AllowAddNew { get; set; }
        public DefaultableBoolean AllowDelete { get; set; }
        public DefaultableBoolean AllowUpdate { get; set; }
        public DefaultableBoolean RowSelectors { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public RowSizing RowSizing { get; set; }
        public SelectType SelectTypeCell { get; set; }
        public SelectType SelectTypeCol { get; set; }
        public SelectType SelectTypeRow { get; set; }
        public Appearance CellAppearance { get; set; } = new Appearance();
        public Appearance RowAppearance { get; set; } = new Appearance();
        public Appearance HeaderAppearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
    }

    /// <summary>One column of a band: bound to a property of the list items or holding its own values.</summary>
    public class UltraGridColumn
    {
        bool _hidden;
        int _width;

        public UltraGridColumn(string key) : this(key, -1, false) { }
        public UltraGridColumn(string key, int unboundIndex) : this(key, unboundIndex, false) { }
        public UltraGridColumn(string key, int unboundIndex, bool isChaptered)
        {
            Key = key;
            Header = new ColumnHeader { Column = this };
            Unbound = unboundIndex >= 0;
        }

        public string Key { get; set; }
        public ColumnHeader Header { get; }
        public UltraGridBand Band { get; internal set; }
        public int Index { get { return Band == null ? -1 : Band.Columns.IndexOf(this); } }
        internal PropertyDescriptor Property;
        internal bool Unbound;
        public bool Hidden { get { return _hidden; } set { _hidden = value; Changed(); } }
        public int Width { get { return _width; } set { _width = value; Changed(); } }
        /// <summary>
        /// Only CheckBox, or Default on a bool column, changes the cell in this stub; every other
        /// style shows a plain text cell, whereas Infragistics shows buttons, date pickers and
        /// other editors for those styles.
        /// </summary>
        public ColumnStyle Style { get; set; }
        public Activation CellActivation { get; set; }
        /// <summary>Control that edits the cells: an UltraCombo gives the values to pick from.</summary>
        public Control EditorControl { get; set; }
        public InvalidValueBehavior InvalidValueBehavior { get; set; }

        /// <summary>The list whose texts the cells show: the rows of an UltraCombo editor.</summary>
        internal ValueList EffectiveValueList
        {
            get
            {
                if (EditorControl is UltraCombo combo) return combo.ToValueList();
                return null;
            }
        }
        public Type DataType { get { return Property?.PropertyType ?? _dataType ?? typeof(object); } set { _dataType = value; } }
        Type _dataType;
        public object DefaultCellValue { get; set; }
        public Appearance CellAppearance { get; set; } = new Appearance();
        public object Tag { get; set; }

        internal void Changed() { Band?.Layout?.Owner?.LayoutChanged(); }

        internal bool IsCheckBox
        {
            get { return Style == ColumnStyle.CheckBox || (Style == ColumnStyle.Default && DataType == typeof(bool)); }
        }
    }

    public class ColumnsCollection : IEnumerable<UltraGridColumn>, IEnumerable
    {
        readonly List<UltraGridColumn> _cols = new List<UltraGridColumn>();
        readonly UltraGridBand _band;
        internal ColumnsCollection(UltraGridBand band) { _band = band; }

        public int Count { get { return _cols.Count; } }
        public UltraGridColumn this[int index] { get { return _cols[index]; } }
        public UltraGridColumn this[string key]
        {
            get
            {
                var c = _cols.Find(x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase));
                if (c == null) throw new ArgumentException("Key not found: " + key, "key");
                return c;
            }
        }
        public bool Exists(string key) { return _cols.Exists(x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase)); }
        public int IndexOf(UltraGridColumn c) { return _cols.IndexOf(c); }
        public int IndexOf(string key) { return _cols.FindIndex(x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase)); }

        internal void Add(UltraGridColumn c)
        {
            c.Band = _band;
            if (c.Header.VisiblePosition == 0 && _cols.Count > 0 && _cols.All(x => x.Header.VisiblePosition != 0 || x == _cols[0]))
                c.Header.VisiblePosition = _cols.Count;
            _cols.Add(c);
            c.Changed();
        }
        public void AddRange(object[] columns) { foreach (UltraGridColumn c in columns) { c.Band = _band; _cols.Add(c); } _band.Layout?.Owner?.LayoutChanged(); }
        public IEnumerator<UltraGridColumn> GetEnumerator() { return _cols.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _cols.GetEnumerator(); }
    }

    public class UltraGridBand
    {
        /// <summary>
        /// parentIndex, and parentColumn in the other constructor, are ignored in this stub, so a
        /// band is never linked to a parent band as it is in Infragistics.
        /// </summary>
        public UltraGridBand(string key, int parentIndex) { Key = key; Columns = new ColumnsCollection(this); }
        public UltraGridBand(string key, int parentIndex, string parentColumn) : this(key, parentIndex) { }

        public string Key { get; set; }
        public ColumnsCollection Columns { get; }
        public UltraGridOverride Override { get; } = new UltraGridOverride();
        public CardSettings CardSettings { get; } = new CardSettings();
        public UltraGridLayout Layout { get; internal set; }
        public int Index { get { return Layout == null ? 0 : Layout.Bands.IndexOf(this); } }
        public string AddButtonCaption { get; set; }
        public bool ColHeadersVisible { get { return _colHeadersVisible; } set { _colHeadersVisible = value; Layout?.Owner?.LayoutChanged(); } }
        bool _colHeadersVisible = true;
        public bool UseRowLayout { get; set; }

        /// <summary>Columns in the order they show (Header.VisiblePosition), hidden ones left out.</summary>
        internal List<UltraGridColumn> VisibleColumns()
        {
            return Columns.Where(c => !c.Hidden).OrderBy(c => c.Header.VisiblePosition).ThenBy(c => Columns.IndexOf(c)).ToList();
        }
    }

    public class BandsCollection : IEnumerable<UltraGridBand>, IEnumerable
    {
        readonly List<UltraGridBand> _bands = new List<UltraGridBand>();
        readonly UltraGridLayout _layout;
        internal BandsCollection(UltraGridLayout layout) { _layout = layout; }
        public int Count { get { return _bands.Count; } }
        public UltraGridBand this[int index] { get { return _bands[index]; } }
        public UltraGridBand this[string key] { get { return _bands.Find(b => b.Key == key); } }
        public int IndexOf(UltraGridBand b) { return _bands.IndexOf(b); }
        internal void Add(UltraGridBand b) { b.Layout = _layout; _bands.Add(b); }
        internal void Clear() { _bands.Clear(); }
        public IEnumerator<UltraGridBand> GetEnumerator() { return _bands.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _bands.GetEnumerator(); }
    }

    /// <summary>Takes the bands the designer code describes.</summary>
    public class BandsSerializer
    {
        readonly UltraGridLayout _layout;
        internal BandsSerializer(UltraGridLayout layout) { _layout = layout; }
        public void Add(UltraGridBand band) { _layout.Bands.Add(band); _layout.Owner?.LayoutChanged(); }
    }

    public class UltraGridLayout
    {
        internal IGridOwner Owner;
        public UltraGridLayout() { Bands = new BandsCollection(this); BandsSerializer = new BandsSerializer(this); }

        public BandsCollection Bands { get; }
        public BandsSerializer BandsSerializer { get; }
        public UltraGridOverride Override { get; } = new UltraGridOverride();
        public AppearancesCollection Appearances { get; } = new AppearancesCollection();
        public Appearance Appearance { get; set; } = new Appearance();
        public AutoFitStyle AutoFitStyle { get { return _fit; } set { _fit = value; Owner?.LayoutChanged(); } }
        AutoFitStyle _fit;
        public bool AutoFitColumns { get { return AutoFitStyle == AutoFitStyle.ResizeAllColumns; } set { AutoFitStyle = value ? AutoFitStyle.ResizeAllColumns : AutoFitStyle.None; } }
        public UIElementBorderStyle BorderStyle { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public TabNavigation TabNavigation { get; set; }
        public ViewStyle ViewStyle { get; set; }
    }

    /// <summary>What UltraGrid and UltraCombo share with their data core.</summary>
    internal interface IGridOwner
    {
        void LayoutChanged();
        void RowsChanged();
        void CellChanged(UltraGridCell cell);
        void SelectRow(UltraGridRow row, bool selected);
        bool IsRowSelected(UltraGridRow row);
    }

    public class UltraGridCell
    {
        internal UltraGridCell(UltraGridRow row, UltraGridColumn column) { Row = row; Column = column; }
        public UltraGridRow Row { get; }
        public UltraGridColumn Column { get; }

        public object Value
        {
            get { return Row.Data.GetValue(Row, Column); }
            set { Row.Data.SetValue(Row, Column, value); }
        }

        public string Text
        {
            get
            {
                object v = Value;
                ValueList vl = Column.EffectiveValueList;
                if (vl != null) return vl.GetText(v);
                return v == null || v is DBNull ? "" : v.ToString();
            }
        }
    }

    public class CellsCollection : IEnumerable<UltraGridCell>
    {
        readonly UltraGridRow _row;
        readonly Dictionary<UltraGridColumn, UltraGridCell> _cells = new Dictionary<UltraGridColumn, UltraGridCell>();
        internal CellsCollection(UltraGridRow row) { _row = row; }

        public UltraGridCell this[UltraGridColumn column]
        {
            get
            {
                if (!_cells.TryGetValue(column, out UltraGridCell c)) { c = new UltraGridCell(_row, column); _cells[column] = c; }
                return c;
            }
        }
        public UltraGridCell this[string key] { get { return this[_row.Band.Columns[key]]; } }
        public UltraGridCell this[int index] { get { return this[_row.Band.Columns[index]]; } }
        public int Count { get { return _row.Band.Columns.Count; } }
        public IEnumerator<UltraGridCell> GetEnumerator() { foreach (var c in _row.Band.Columns) yield return this[c]; }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraGridRow
    {
        internal readonly GridData Data;
        internal readonly Dictionary<string, object> UnboundValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal UltraGridRow(GridData data, object listObject, int index)
        {
            Data = data;
            ListObject = listObject;
            Index = index;
            Cells = new CellsCollection(this);
        }

        public object ListObject { get; internal set; }
        public int Index { get; internal set; }
        public UltraGridBand Band { get { return Data.Band; } }
        public CellsCollection Cells { get; }
        public Appearance Appearance { get; set; } = new Appearance();

        public bool Selected
        {
            get { return Data.Owner != null && Data.Owner.IsRowSelected(this); }
            set { Data.Owner?.SelectRow(this, value); }
        }

        /// <summary>Removes the row's item from the data source.</summary>
        public bool Delete()
        {
            if (ListObject is DataRowView drv) drv.Row.Delete();
            else Data.List?.Remove(ListObject);
            return true;
        }

        public bool Update()
        {
            (ListObject as IEditableObject)?.EndEdit();
            return true;
        }

        public void Refresh() { Data.Owner?.RowsChanged(); }
    }

    public class RowsCollection : IEnumerable<UltraGridRow>, IEnumerable
    {
        internal readonly List<UltraGridRow> Items = new List<UltraGridRow>();
        public int Count { get { return Items.Count; } }
        public UltraGridRow this[int index] { get { return Items[index]; } }
        public IEnumerator<UltraGridRow> GetEnumerator() { return Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class SelectedRowsCollection : List<UltraGridRow> { }

    public class Selected
    {
        public SelectedRowsCollection Rows { get; } = new SelectedRowsCollection();
    }

    /// <summary>
    /// The data core of a grid or combo: resolves DataSource/DataMember to a list, matches the band's
    /// columns to the item properties (the rest stay unbound, with values kept per row) and keeps
    /// the rows in step with the list's changes.
    /// </summary>
    internal class GridData
    {
        internal readonly UltraGridLayout Layout;
        internal IGridOwner Owner;
        internal IList List;
        readonly RowsCollection _rows = new RowsCollection();
        readonly Dictionary<object, Dictionary<string, object>> _unbound = new Dictionary<object, Dictionary<string, object>>();
        IBindingList _hooked;

        internal GridData(UltraGridLayout layout, IGridOwner owner) { Layout = layout; Owner = owner; layout.Owner = owner; }

        internal object DataSource;
        internal string DataMember;

        internal RowsCollection Rows { get { return _rows; } }

        internal UltraGridBand Band
        {
            get
            {
                if (Layout.Bands.Count == 0) Layout.Bands.Add(new UltraGridBand(DataMember ?? "Band 0", -1));
                return Layout.Bands[0];
            }
        }

        internal void Bind(object dataSource, string dataMember)
        {
            DataSource = dataSource;
            DataMember = dataMember ?? "";
            if (_hooked != null) _hooked.ListChanged -= OnListChanged;
            _hooked = null;
            List = null;
            if (dataSource != null)
            {
                List = ResolveList(dataSource, DataMember);
                PropertyDescriptorCollection props = ItemProperties(List);
                UltraGridBand band = Band;
                foreach (PropertyDescriptor p in props)
                {
                    if (typeof(IList).IsAssignableFrom(p.PropertyType) && p.PropertyType != typeof(byte[])) continue;
                    int i = band.Columns.IndexOf(p.Name);
                    UltraGridColumn col;
                    if (i >= 0) col = band.Columns[i];
                    else
                    {
                        col = new UltraGridColumn(p.Name);
                        col.Header.VisiblePosition = band.Columns.Count;
                        col.Band = band;
                        band.Columns.Add(col);
                    }
                    col.Property = p;
                }
                _hooked = List as IBindingList;
                if (_hooked != null) _hooked.ListChanged += OnListChanged;
            }
            RebuildRows();
        }

        /// <summary>The list DataSource and DataMember name: a table of a DataSet, a DataTable's view, or the list itself.</summary>
        static IList ResolveList(object source, string member)
        {
            string[] path = string.IsNullOrEmpty(member) ? new string[0] : member.Split('.');
            int i = 0;
            if (source is DataSet set && path.Length > 0) { source = set.Tables[path[0]]; i = 1; }
            for (; i < path.Length && source != null; i++)
            {
                PropertyDescriptor p = TypeDescriptor.GetProperties(source)[path[i]];
                source = p?.GetValue(source);
            }
            if (source is DataTable table) return table.DefaultView;
            if (source is IListSource ls) return ls.GetList();
            return source as IList;
        }

        static PropertyDescriptorCollection ItemProperties(IList list)
        {
            if (list is ITypedList typed) return typed.GetItemProperties(null);
            if (list == null) return new PropertyDescriptorCollection(null);
            if (list.Count > 0 && list[0] != null) return TypeDescriptor.GetProperties(list[0]);
            var indexer = list.GetType().GetProperty("Item", new[] { typeof(int) });
            return indexer != null && indexer.PropertyType != typeof(object) ? TypeDescriptor.GetProperties(indexer.PropertyType) : new PropertyDescriptorCollection(null);
        }

        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            RebuildRows();
        }

        static object RowKey(object item) { return item is DataRowView drv ? drv.Row : item; }

        internal void RebuildRows()
        {
            var old = _rows.Items.ToDictionary(r => RowKey(r.ListObject) ?? new object(), r => r);
            _rows.Items.Clear();
            if (List != null)
            {
                for (int i = 0; i < List.Count; i++)
                {
                    object item = List[i];
                    if (item is DataRowView drv && drv.Row.RowState == DataRowState.Detached && !drv.IsNew) continue;
                    object key = RowKey(item);
                    if (key != null && old.TryGetValue(key, out UltraGridRow row)) { row.ListObject = item; row.Index = _rows.Items.Count; }
                    else row = new UltraGridRow(this, item, _rows.Items.Count);
                    _rows.Items.Add(row);
                }
            }
            Owner?.RowsChanged();
        }

        internal object GetValue(UltraGridRow row, UltraGridColumn col)
        {
            if (col.Property != null && row.ListObject != null)
            {
                if (row.ListObject is DataRowView drv && drv.Row.RowState == DataRowState.Deleted) return null;
                return col.Property.GetValue(row.ListObject);
            }
            object v;
            if (row.UnboundValues.TryGetValue(col.Key, out v)) return v;
            return col.DefaultCellValue;
        }

        internal void SetValue(UltraGridRow row, UltraGridColumn col, object value)
        {
            if (col.Property != null && row.ListObject != null)
            {
                Type t = Nullable.GetUnderlyingType(col.Property.PropertyType) ?? col.Property.PropertyType;
                object v = value;
                if (v == null || (v is string s && s.Length == 0 && t != typeof(string)))
                    v = row.ListObject is DataRowView ? (object)DBNull.Value : null;
                else if (!(v is DBNull) && !t.IsInstanceOfType(v))
                {
                    if (v is IConvertible && typeof(IConvertible).IsAssignableFrom(t)) v = Convert.ChangeType(v, t);
                    else v = TypeDescriptor.GetConverter(t).ConvertFrom(v);
                }
                var unhook = _hooked;
                if (unhook != null) unhook.ListChanged -= OnListChanged;
                try
                {
                    col.Property.SetValue(row.ListObject, v);
                    (row.ListObject as IEditableObject)?.EndEdit();
                }
                finally { if (unhook != null) unhook.ListChanged += OnListChanged; }
            }
            else row.UnboundValues[col.Key] = value;
            Owner?.CellChanged(row.Cells[col]);
        }
    }

    /// <summary>Grid of rows and columns on a DataGridView (virtual mode) over GridData.</summary>
    public class UltraGrid : Control, ISupportInitialize, IGridOwner
    {
        readonly GridData _data;
        readonly DataGridView _view = new DataGridView();
        List<UltraGridColumn> _shown = new List<UltraGridColumn>();
        UltraGridRow _activeRow;
        bool _syncing;
        bool _initializing;

        public UltraGrid()
        {
            DisplayLayout = new UltraGridLayout();
            _data = new GridData(DisplayLayout, this);
            _view.Dock = DockStyle.Fill;
            _view.VirtualMode = true;
            _view.AllowUserToAddRows = false;
            _view.AllowUserToDeleteRows = false;
            _view.RowHeadersVisible = false;
            // Selection is fixed to one full row at a time whatever SelectTypeRow says, unlike
            // Infragistics, where SelectTypeRow set to Extended lets several rows be selected.
            _view.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _view.MultiSelect = false;
            _view.AutoGenerateColumns = false;
            _view.CellValueNeeded += View_CellValueNeeded;
            _view.CellValuePushed += View_CellValuePushed;
            _view.CellBeginEdit += View_CellBeginEdit;
            _view.SelectionChanged += View_SelectionChanged;
            _view.CurrentCellDirtyStateChanged += delegate { if (_view.IsCurrentCellDirty && _view.CurrentCell is DataGridViewCheckBoxCell) _view.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            _view.CellFormatting += View_CellFormatting;
            _view.DataError += (s, e) => { e.ThrowException = false; };
            _view.KeyDown += (s, e) => OnKeyDown(e);
            _view.MouseDown += (s, e) => OnMouseDown(e);
            _view.DoubleClick += (s, e) => OnDoubleClick(e);
            _view.Click += (s, e) => OnClick(e);
            Controls.Add(_view);
        }

        public UltraGridLayout DisplayLayout { get; }
        public RowsCollection Rows { get { return _data.Rows; } }
        public Selected Selected { get; } = new Selected();
        public bool UseAppStyling { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        /// <summary>
        /// UpdateMode is only stored in this stub: each pushed cell value is written to the item
        /// and committed with EndEdit at once, whereas Infragistics with OnRowChange commits a
        /// row's edits when the user leaves that row.
        /// </summary>
        public UpdateMode UpdateMode { get; set; }

        public event CellEventHandler CellChange;
        public event CellEventHandler AfterCellUpdate;
        public event AfterSelectChangeEventHandler AfterSelectChange;

        object _dataSource;
        string _dataMember = "";
        public object DataSource { get { return _dataSource; } set { _dataSource = value; Rebind(); } }
        public string DataMember { get { return _dataMember; } set { _dataMember = value ?? ""; Rebind(); } }

        void Rebind()
        {
            if (_initializing) return;
            _data.Bind(_dataSource, _dataMember);
            LayoutChanged();
        }

        public UltraGridRow ActiveRow
        {
            get { return _activeRow; }
            set
            {
                if (_activeRow == value) return;
                _activeRow = value;
                if (value != null && value.Index < _view.RowCount && _shown.Count > 0)
                {
                    _syncing = true;
                    try { _view.CurrentCell = _view.Rows[value.Index].Cells[0]; }
                    catch (InvalidOperationException) { }
                    finally { _syncing = false; }
                }
            }
        }

        public UltraGridCell ActiveCell
        {
            get
            {
                var cc = _view.CurrentCell;
                if (cc == null || cc.RowIndex < 0 || cc.RowIndex >= Rows.Count || cc.ColumnIndex >= _shown.Count) return null;
                return Rows[cc.RowIndex].Cells[_shown[cc.ColumnIndex]];
            }
            set
            {
                if (value == null) return;
                int ci = _shown.IndexOf(value.Column);
                if (ci >= 0 && value.Row.Index < _view.RowCount) _view.CurrentCell = _view.Rows[value.Row.Index].Cells[ci];
            }
        }

        /// <summary>Commits a pending cell edit into the data source.</summary>
        public void UpdateData()
        {
            if (_view.IsCurrentCellInEditMode) _view.EndEdit();
        }

        void IGridOwner.LayoutChanged() { LayoutChanged(); }
        internal void LayoutChanged()
        {
            if (_initializing) return;
            UltraGridBand band = DisplayLayout.Bands.Count > 0 ? DisplayLayout.Bands[0] : null;
            _syncing = true;
            try
            {
                _view.Columns.Clear();
                _shown = band == null ? new List<UltraGridColumn>() : band.VisibleColumns();
                bool readOnly = (band?.Override.AllowUpdate ?? DefaultableBoolean.Default) == DefaultableBoolean.False
                                || DisplayLayout.Override.AllowUpdate == DefaultableBoolean.False;
                foreach (var c in _shown)
                {
                    ValueList vl = c.IsCheckBox ? null : c.EffectiveValueList;
                    DataGridViewColumn vc;
                    if (c.IsCheckBox) vc = new DataGridViewCheckBoxColumn();
                    else if (vl != null)
                    {
                        // the list is filled when a cell's edit begins (View_CellBeginEdit)
                        vc = new DataGridViewComboBoxColumn { DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing };
                    }
                    else vc = new DataGridViewTextBoxColumn();
                    vc.HeaderText = c.Header.Caption;
                    vc.Name = c.Key;
                    vc.ReadOnly = readOnly || c.CellActivation == Activation.NoEdit || c.CellActivation == Activation.Disabled || c.CellActivation == Activation.ActivateOnly;
                    // Header clicks never sort in this stub, whereas Infragistics sorts the rows
                    // on a header click when HeaderClickAction is SortMulti.
                    vc.SortMode = DataGridViewColumnSortMode.NotSortable;
                    if (c.Width > 0) vc.Width = c.Width;
                    _view.Columns.Add(vc);
                }
                _view.ColumnHeadersVisible = band == null || band.ColHeadersVisible;
                _view.AutoSizeColumnsMode = DisplayLayout.AutoFitStyle == AutoFitStyle.ResizeAllColumns ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
                _view.RowCount = _shown.Count > 0 ? Rows.Count : 0;
            }
            finally { _syncing = false; }
            _view.Invalidate();
        }

        void IGridOwner.RowsChanged()
        {
            if (_initializing) return;
            _syncing = true;
            try
            {
                if (_view.ColumnCount != _shown.Count || _shown.Count == 0) { _syncing = false; LayoutChanged(); return; }
                _view.RowCount = Rows.Count;
            }
            finally { _syncing = false; }
            if (_activeRow != null && !Rows.Items.Contains(_activeRow)) _activeRow = null;
            Selected.Rows.RemoveAll(r => !Rows.Items.Contains(r));
            _view.Invalidate();
        }

        void IGridOwner.CellChanged(UltraGridCell cell)
        {
            int ci = _shown.IndexOf(cell.Column);
            if (ci >= 0 && cell.Row.Index < _view.RowCount) _view.InvalidateCell(ci, cell.Row.Index);
            AfterCellUpdate?.Invoke(this, new CellEventArgs(cell));
        }

        void IGridOwner.SelectRow(UltraGridRow row, bool selected)
        {
            bool had = Selected.Rows.Contains(row);
            if (selected == had) return;
            if (selected)
            {
                if (!_view.MultiSelect) Selected.Rows.Clear();
                Selected.Rows.Add(row);
            }
            else Selected.Rows.Remove(row);
            _syncing = true;
            try
            {
                if (row.Index < _view.RowCount)
                {
                    if (selected && !_view.MultiSelect) _view.ClearSelection();
                    _view.Rows[row.Index].Selected = selected;
                }
            }
            finally { _syncing = false; }
            AfterSelectChange?.Invoke(this, new AfterSelectChangeEventArgs(typeof(UltraGridRow)));
        }

        bool IGridOwner.IsRowSelected(UltraGridRow row) { return Selected.Rows.Contains(row); }

        void View_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex >= Rows.Count || e.ColumnIndex >= _shown.Count) return;
            var col = _shown[e.ColumnIndex];
            object v = Rows[e.RowIndex].Cells[col].Value;
            if (col.IsCheckBox) e.Value = v is bool b ? b : (v != null && !(v is DBNull) && Convert.ToBoolean(v));
            else
            {
                ValueList vl = col.EffectiveValueList;
                e.Value = vl != null ? vl.GetText(v) : v;
            }
        }

        void View_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= Rows.Count || e.ColumnIndex >= _shown.Count) return;
            var row = Rows[e.RowIndex];
            // Only the row's own back and fore colors reach the cells here; column, override and
            // layout appearances are ignored, while Infragistics applies them.
            if (!row.Appearance.BackColor.IsEmpty) e.CellStyle.BackColor = row.Appearance.BackColor;
            if (!row.Appearance.ForeColor.IsEmpty) e.CellStyle.ForeColor = row.Appearance.ForeColor;
        }

        /// <summary>A combo cell lists the editor's rows as they are now: the caller may bind them after the layout.</summary>
        void View_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!(_view.CurrentCell is DataGridViewComboBoxCell cell) || e.ColumnIndex >= _shown.Count) return;
            cell.Items.Clear();
            foreach (ValueListItem item in _shown[e.ColumnIndex].EffectiveValueList.ValueListItems)
                if (!cell.Items.Contains(item.DisplayText)) cell.Items.Add(item.DisplayText);
        }

        void View_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex >= Rows.Count || e.ColumnIndex >= _shown.Count) return;
            var col = _shown[e.ColumnIndex];
            var cell = Rows[e.RowIndex].Cells[col];
            object v = e.Value;
            ValueList list = col.EffectiveValueList;
            if (list != null && v is string text)
            {
                foreach (ValueListItem item in list.ValueListItems)
                    if (item.DisplayText == text) { v = item.DataValue; break; }
            }
            // a handler that commits (UpdateData) pushes the same value again: that is no change
            object old = cell.Value;
            cell.Value = v;
            if (!Equals(old, cell.Value)) CellChange?.Invoke(this, new CellEventArgs(cell));
        }

        void View_SelectionChanged(object sender, EventArgs e)
        {
            if (_syncing) return;
            Selected.Rows.Clear();
            foreach (DataGridViewRow r in _view.SelectedRows)
                if (r.Index < Rows.Count) Selected.Rows.Add(Rows[r.Index]);
            var cc = _view.CurrentCell;
            if (cc != null && cc.RowIndex >= 0 && cc.RowIndex < Rows.Count && _activeRow != Rows[cc.RowIndex])
            {
                _activeRow = Rows[cc.RowIndex];
            }
            AfterSelectChange?.Invoke(this, new AfterSelectChangeEventArgs(typeof(UltraGridRow)));
        }

        public void BeginInit() { _initializing = true; }
        public void EndInit() { _initializing = false; Rebind(); }
    }

    /// <summary>Drop-down list of the DataSource's rows (DisplayMember shown, ValueMember as Value), with the row pictures.</summary>
    public class UltraCombo : Control, ISupportInitialize, IGridOwner
    {
        readonly GridData _data;
        readonly ComboBox _combo = new ComboBox();
        bool _filling;
        bool _initializing;
        Appearance _appearance = new Appearance();

        public UltraCombo()
        {
            DisplayLayout = new UltraGridLayout();
            _data = new GridData(DisplayLayout, this);
            _combo.Dock = DockStyle.Fill;
            _combo.DropDownStyle = ComboBoxStyle.DropDownList;
            _combo.DrawMode = DrawMode.OwnerDrawFixed;
            _combo.DrawItem += Combo_DrawItem;
            _combo.SelectedIndexChanged += delegate
            {
                if (_filling) return;
                OnValueChanged(EventArgs.Empty);
            };
            _combo.KeyDown += (s, e) => OnKeyDown(e);
            _combo.Validating += (s, e) => OnValidating(e);
            _combo.Validated += (s, e) => OnValidated(e);
            Controls.Add(_combo);
            Height = _combo.PreferredHeight;
        }

        public UltraGridLayout DisplayLayout { get; }
        public RowsCollection Rows { get { return _data.Rows; } }
        public event EventHandler ValueChanged;

        public Appearance Appearance
        {
            get { return _appearance; }
            set { _appearance = value ?? new Appearance(); _appearance.ApplyColors(this); _combo.BackColor = BackColor; _combo.ForeColor = ForeColor; }
        }

        public bool UseAppStyling { get; set; }
        public CharacterCasing CharacterCasing { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public int DropDownWidth { get { return _combo.DropDownWidth; } set { if (value > 0) _combo.DropDownWidth = value; } }
        public bool AutoSize { get; set; }

        public UltraComboStyle DropDownStyle
        {
            get { return _combo.DropDownStyle == ComboBoxStyle.DropDownList ? UltraComboStyle.DropDownList : UltraComboStyle.DropDown; }
            // The value is ignored and the combo stays DropDownList in this stub, unlike
            // Infragistics, where DropDown lets the user type text into the edit portion.
            set { _combo.DropDownStyle = ComboBoxStyle.DropDownList; }
        }

        object _dataSource;
        string _dataMember = "";
        string _displayMember = "";
        string _valueMember = "";
        public object DataSource { get { return _dataSource; } set { _dataSource = value; Rebind(); } }
        public string DataMember { get { return _dataMember; } set { _dataMember = value ?? ""; Rebind(); } }
        public string DisplayMember { get { return _displayMember; } set { _displayMember = value ?? ""; Refill(); } }
        public string ValueMember { get { return _valueMember; } set { _valueMember = value ?? ""; } }


        void Rebind()
        {
            if (_initializing) return;
            _data.Bind(_dataSource, _dataMember);
        }

        UltraGridColumn ColumnOf(string member)
        {
            if (_data.Layout.Bands.Count == 0) return null;
            var cols = _data.Band.Columns;
            if (!string.IsNullOrEmpty(member) && cols.Exists(member)) return cols[member];
            return cols.Count > 0 ? cols[0] : null;
        }

        string DisplayTextOf(UltraGridRow row)
        {
            var col = ColumnOf(_displayMember);
            if (col == null) return "";
            return row.Cells[col].Text;
        }

        void Refill()
        {
            if (_initializing) return;
            _filling = true;
            try
            {
                object keep = SelectedRow?.ListObject;
                _combo.Items.Clear();
                foreach (var r in Rows) _combo.Items.Add(r);
                int i = keep == null ? -1 : Rows.Items.FindIndex(r => Equals(r.ListObject, keep));
                if (i < 0 && _pendingValue != null) i = IndexOfValue(_pendingValue);
                _combo.SelectedIndex = i;
            }
            finally { _filling = false; }
        }

        object _pendingValue;

        int IndexOfValue(object value)
        {
            var col = ColumnOf(_valueMember);
            if (col == null) return -1;
            for (int i = 0; i < Rows.Count; i++)
            {
                object v = Rows[i].Cells[col].Value;
                if (Equals(v, value) || (v != null && value != null && v.ToString() == value.ToString())) return i;
            }
            return -1;
        }

        public UltraGridRow SelectedRow
        {
            get { return _combo.SelectedItem as UltraGridRow; }
            set { _combo.SelectedItem = value; }
        }

        public UltraGridRow ActiveRow { get { return SelectedRow; } set { SelectedRow = value; } }

        /// <summary>The rows as value/text pairs (ValueMember / DisplayMember), for a grid column that edits through this combo.</summary>
        internal ValueList ToValueList()
        {
            var list = new ValueList();
            var valueCol = ColumnOf(_valueMember);
            if (valueCol == null) return list;
            foreach (var r in Rows) list.ValueListItems.Add(r.Cells[valueCol].Value, DisplayTextOf(r));
            return list;
        }

        /// <summary>ValueMember cell of the selected row; setting it picks the row holding that value.</summary>
        [Bindable(true)]
        public object Value
        {
            get
            {
                var row = SelectedRow;
                var col = ColumnOf(_valueMember);
                if (row == null || col == null) return _pendingValue;
                return row.Cells[col].Value;
            }
            set
            {
                object before = Value;
                _pendingValue = value is DBNull ? null : value;
                int i = IndexOfValue(value);
                _filling = true;
                try { _combo.SelectedIndex = i; }
                finally { _filling = false; }
                if (!Equals(before, Value)) OnValueChanged(EventArgs.Empty);
            }
        }

        public override string Text
        {
            get { return SelectedRow == null ? "" : DisplayTextOf(SelectedRow); }
            set
            {
                for (int i = 0; i < Rows.Count; i++)
                    if (DisplayTextOf(Rows[i]) == value) { _combo.SelectedIndex = i; return; }
            }
        }

        protected virtual void OnValueChanged(EventArgs e) { ValueChanged?.Invoke(this, e); }

        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); _combo.Enabled = Enabled; }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); _combo.Font = Font; _combo.ItemHeight = Math.Max(Font.Height, _combo.ItemHeight); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); _combo.Focus(); }

        /// <summary>
        /// The list shows one line per row with its picture and DisplayMember text, while the
        /// Infragistics UltraCombo drops down a grid showing the band's columns.
        /// </summary>
        void Combo_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < _combo.Items.Count && _combo.Items[e.Index] is UltraGridRow row)
            {
                int x = e.Bounds.X + 2;
                Image img = row.Appearance.GetImage(null);
                if (img != null)
                {
                    int h = e.Bounds.Height - 2;
                    int w = img.Height > 0 ? Math.Min(img.Width * h / img.Height, e.Bounds.Width / 2) : h;
                    e.Graphics.DrawImage(img, new Rectangle(x, e.Bounds.Y + 1, w, h));
                    x += w + 4;
                }
                TextRenderer.DrawText(e.Graphics, DisplayTextOf(row), e.Font ?? Font, new Point(x, e.Bounds.Y + 1), e.ForeColor);
            }
            e.DrawFocusRectangle();
        }

        void IGridOwner.LayoutChanged() { }
        void IGridOwner.RowsChanged() { Refill(); }
        void IGridOwner.CellChanged(UltraGridCell cell) { _combo.Invalidate(); }
        void IGridOwner.SelectRow(UltraGridRow row, bool selected) { if (selected) SelectedRow = row; }
        bool IGridOwner.IsRowSelected(UltraGridRow row) { return SelectedRow == row; }

        public void BeginInit() { _initializing = true; }
        public void EndInit() { _initializing = false; Rebind(); }
    }
}
