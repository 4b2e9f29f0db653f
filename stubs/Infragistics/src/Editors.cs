// Replacement of Infragistics.Win.UltraWinEditors (not served): text, numeric, check, combo and
// option editors built on TextBox, NumericUpDown, CheckBox, ComboBox and RadioButtons.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinMaskedEdit
{
    public enum MaskMode { Raw }
}

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>A button at the edge of an editor; clicking it raises the editor's EditorButtonClick.</summary>
    public class EditorButton
    {
        internal Button Control;
        bool _enabled = true;
        string _text = "...";

        public EditorButton() { }
        public EditorButton(string key) { Key = key; }

        public string Key { get; set; }
        public object Tag { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public string Text { get { return _text; } set { _text = value; if (Control != null) Control.Text = value; } }
        public bool Enabled { get { return _enabled; } set { _enabled = value; if (Control != null) Control.Enabled = value; } }
        public int Width { get; set; } = 0;
    }

    public class EditorButtonEventArgs : EventArgs
    {
        public EditorButtonEventArgs(EditorButton button, object context) { Button = button; Context = context; }
        public EditorButton Button { get; }
        public object Context { get; }
    }

    public delegate void EditorButtonEventHandler(object sender, EditorButtonEventArgs e);

    /// <summary>Buttons of one side of an editor; each added one is shown in the owner.</summary>
    public class EditorButtonsCollection : List<EditorButton>
    {
        readonly Control _owner;
        readonly Action<EditorButton> _click;

        internal EditorButtonsCollection(Control owner, Action<EditorButton> click) { _owner = owner; _click = click; }

        public new void Add(EditorButton b)
        {
            base.Add(b);
            var c = new Button { Text = b.Text, Enabled = b.Enabled, Dock = DockStyle.Right, Cursor = Cursors.Default, TabStop = false,
                Padding = new Padding(0, -4, 0, -4) }; // room for a line taller than the button, as on UltraButton
            c.Width = b.Width > 0 ? b.Width : Math.Max(20, _owner.Height);
            Image img = b.Appearance.GetImage(null);
            if (img != null) { c.Image = img; c.Text = ""; }
            c.Click += delegate { _click(b); };
            b.Control = c;
            _owner.Controls.Add(c);
        }

        public EditorButton this[string key] { get { return Find(b => b.Key == key); } }
    }

    public class UltraTextEditor : TextBox, ISupportInitialize
    {
        Appearance _appearance = new Appearance();

        public UltraTextEditor()
        {
            ButtonsRight = new EditorButtonsCollection(this, b => OnEditorButtonClick(new EditorButtonEventArgs(b, null)));
        }

        public EditorButtonsCollection ButtonsRight { get; }
        public event EditorButtonEventHandler EditorButtonClick;
        public event EventHandler ValueChanged;

        public Appearance Appearance
        {
            get { return _appearance; }
            set { _appearance = value ?? new Appearance(); _appearance.ApplyColors(this); }
        }

        public bool UseAppStyling { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public UIElementBorderStyle BorderStyleInner { get; set; }
        public ShowInkButton ShowInkButton { get; set; }

        /// <summary>The editor's value: its text.</summary>
        public object Value { get { return Text; } set { Text = value == null ? "" : value.ToString(); } }

        protected virtual void OnEditorButtonClick(EditorButtonEventArgs e) { EditorButtonClick?.Invoke(this, e); }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            ValueChanged?.Invoke(this, e);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UltraCheckEditor : CheckBox, ISupportInitialize
    {
        Appearance _appearance = new Appearance();

        public new Appearance Appearance
        {
            get { return _appearance; }
            set { _appearance = value ?? new Appearance(); _appearance.ApplyColors(this); }
        }

        public bool UseAppStyling { get; set; }
        public Color BackColorInternal { get { return BackColor; } set { BackColor = value; } }

        /// <summary>Raised before a click changes the check state; cancelling keeps it.</summary>
        public event ToggleEditorBase.BeforeCheckStateChangedHandler BeforeCheckStateChanged;

        protected override void OnClick(EventArgs e)
        {
            if (BeforeCheckStateChanged != null && AutoCheck)
            {
                var args = new BeforeCheckStateChangedEventArgs();
                BeforeCheckStateChanged(this, args);
                if (args.Cancel)
                {
                    // the click still counts as a click, but the state stays
                    AutoCheck = false;
                    try { base.OnClick(e); } finally { AutoCheck = true; }
                    return;
                }
            }
            base.OnClick(e);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Common frame of the editors that host a standard control: forwards its keys, focus and validation.</summary>
    public abstract class HostedEditorBase : Control, ISupportInitialize
    {
        protected Appearance _appearance = new Appearance();

        public Appearance Appearance
        {
            get { return _appearance; }
            set { _appearance = value ?? new Appearance(); _appearance.ApplyColors(this); Inner.BackColor = BackColor; Inner.ForeColor = ForeColor; }
        }

        public bool UseAppStyling { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public event EventHandler ValueChanged;

        protected abstract Control Inner { get; }

        protected void Hook()
        {
            Inner.Dock = DockStyle.Fill;
            Controls.Add(Inner);
            Inner.KeyDown += (s, e) => OnKeyDown(e);
            Inner.KeyUp += (s, e) => OnKeyUp(e);
            Inner.KeyPress += (s, e) => OnKeyPress(e);
            Inner.Validating += (s, e) => OnValidating(e);
            Inner.Validated += (s, e) => OnValidated(e);
            Inner.Click += (s, e) => OnClick(e);
            Inner.MouseDown += (s, e) => OnMouseDown(e);
            Inner.TextChanged += (s, e) => OnTextChanged(e);
        }

        protected virtual void OnValueChanged(EventArgs e) { ValueChanged?.Invoke(this, e); }

        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); Inner.Enabled = Enabled; }
        protected override void OnBackColorChanged(EventArgs e) { base.OnBackColorChanged(e); Inner.BackColor = BackColor; }
        protected override void OnForeColorChanged(EventArgs e) { base.OnForeColorChanged(e); Inner.ForeColor = ForeColor; }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Inner.Focus(); }

        public void BeginInit() { }
        public virtual void EndInit() { }
    }

    public class UltraNumericEditor : HostedEditorBase
    {
        readonly NumericUpDown _num = new NumericUpDown { Minimum = int.MinValue, Maximum = int.MaxValue };
        bool _settingValue;

        public UltraNumericEditor()
        {
            Hook();
            _num.ValueChanged += (s, e) => { if (!_settingValue) OnValueChanged(e); };
            Height = _num.PreferredHeight;
        }

        protected override Control Inner { get { return _num; } }

        /// <summary>The number: an int for an integer editor, else a double.</summary>
        [Bindable(true)]
        public object Value
        {
            get
            {
                // the typed text first: Mono's NumericUpDown may take it only on Enter
                if (decimal.TryParse(_num.Text, out decimal typed) && typed != _num.Value) Value = typed;
                if (_num.DecimalPlaces == 0) return (int)_num.Value;
                return (double)_num.Value;
            }
            set
            {
                decimal d = value == null || value is DBNull ? _num.Minimum : Convert.ToDecimal(value);
                if (d < _num.Minimum) d = _num.Minimum;
                if (d > _num.Maximum) d = _num.Maximum;
                if (_num.Value == d) return;
                _num.Value = d;
                OnValueChanged(EventArgs.Empty);
            }
        }

        public object MinValue { get { return (int)_num.Minimum; } set { _num.Minimum = Convert.ToDecimal(value); } }
        public object MaxValue { get { return (int)_num.Maximum; } set { _num.Maximum = Convert.ToDecimal(value); } }
        public override string Text { get { return _num.Text; } set { if (value != null && decimal.TryParse(value, out decimal d)) Value = d; } }
        public string MaskInput { get; set; }
        public string FormatString { get; set; }
        public char PromptChar { get; set; }
        public ButtonDisplayStyle SpinButtonDisplayStyle { get; set; }
        public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskDisplayMode { get; set; }
        public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskClipMode { get; set; }
    }

    public class UltraComboEditor : HostedEditorBase
    {
        readonly ComboBox _combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown };
        readonly ValueListItemsCollection _items = new ValueListItemsCollection();
        bool _filling;

        public UltraComboEditor()
        {
            Hook();
            Height = _combo.PreferredHeight;
            _items.Changed += delegate { Refill(); };
            _combo.SelectedIndexChanged += delegate { if (!_filling) { OnSelectionChanged(EventArgs.Empty); OnValueChanged(EventArgs.Empty); } };
            _combo.TextUpdate += delegate { if (!_filling) OnValueChanged(EventArgs.Empty); };
            ButtonsRight = new EditorButtonsCollection(this, b => EditorButtonClick?.Invoke(this, new EditorButtonEventArgs(b, null)));
        }

        protected override Control Inner { get { return _combo; } }

        public ValueListItemsCollection Items { get { return _items; } }
        public EditorButtonsCollection ButtonsRight { get; }
        public event EditorButtonEventHandler EditorButtonClick;
        public event EventHandler SelectionChanged;
        public bool LimitToList { get; set; }

        void Refill()
        {
            _filling = true;
            try
            {
                object keep = _combo.SelectedItem;
                _combo.Items.Clear();
                foreach (ValueListItem i in _items) _combo.Items.Add(i);
                if (keep != null && _combo.Items.Contains(keep)) _combo.SelectedItem = keep;
            }
            finally { _filling = false; }
        }

        protected virtual void OnSelectionChanged(EventArgs e) { SelectionChanged?.Invoke(this, e); }

        public DropDownStyle DropDownStyle
        {
            get { return _combo.DropDownStyle == ComboBoxStyle.DropDownList ? DropDownStyle.DropDownList : DropDownStyle.DropDown; }
            set { _combo.DropDownStyle = value == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        public int SelectedIndex { get { return _combo.SelectedIndex; } set { _combo.SelectedIndex = value; } }
        public ValueListItem SelectedItem
        {
            get { return _combo.SelectedItem as ValueListItem; }
            set { _combo.SelectedItem = value; }
        }

        /// <summary>DataValue of the picked item; a typed text when nothing in the list matches.</summary>
        [Bindable(true)]
        public object Value
        {
            get
            {
                if (SelectedItem != null) return SelectedItem.DataValue;
                return string.IsNullOrEmpty(_combo.Text) ? null : _combo.Text;
            }
            set
            {
                int i = _items.IndexOfValue(value);
                if (i >= 0) { _combo.SelectedIndex = i; return; }
                _combo.SelectedIndex = -1;
                if (_combo.DropDownStyle != ComboBoxStyle.DropDownList) _combo.Text = value == null ? "" : value.ToString();
                OnValueChanged(EventArgs.Empty);
            }
        }

        public override string Text { get { return _combo.Text; } set { _combo.Text = value; } }
    }

    /// <summary>A set of option buttons, one per item; Value is the DataValue of the checked one.</summary>
    public class UltraOptionSet : HostedEditorBase
    {
        readonly FlowLayoutPanel _panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = false };
        readonly ValueListItemsCollection _items = new ValueListItemsCollection();
        int _checkedIndex = -1;
        bool _filling;

        public UltraOptionSet()
        {
            Hook();
            _items.Changed += delegate { Refill(); };
        }

        protected override Control Inner { get { return _panel; } }
        public ValueListItemsCollection Items { get { return _items; } }

        void Refill()
        {
            _filling = true;
            try
            {
                _panel.Controls.Clear();
                for (int i = 0; i < _items.Count; i++)
                {
                    int index = i;
                    var rb = new RadioButton { Text = _items[i].DisplayText, AutoSize = true, Checked = i == _checkedIndex };
                    rb.CheckedChanged += delegate { if (rb.Checked && !_filling) CheckedIndex = index; };
                    _panel.Controls.Add(rb);
                }
            }
            finally { _filling = false; }
        }

        public int CheckedIndex
        {
            get { return _checkedIndex; }
            set
            {
                if (value == _checkedIndex) return;
                _checkedIndex = value;
                _filling = true;
                try
                {
                    for (int i = 0; i < _panel.Controls.Count; i++) ((RadioButton)_panel.Controls[i]).Checked = i == value;
                }
                finally { _filling = false; }
                OnValueChanged(EventArgs.Empty);
            }
        }

        public ValueListItem CheckedItem
        {
            get { return _checkedIndex >= 0 && _checkedIndex < _items.Count ? _items[_checkedIndex] : null; }
            set { CheckedIndex = value == null ? -1 : _items.IndexOf(value); }
        }

        [Bindable(true)]
        public object Value
        {
            get { return CheckedItem?.DataValue; }
            set { CheckedIndex = _items.IndexOfValue(value); }
        }
    }
}
