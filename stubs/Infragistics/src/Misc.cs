// Replacement of Infragistics.Win.Misc (not served): label, button and group box on the standard
// WinForms Label, Button and GroupBox; their Appearance gives colours, image and alignment.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public enum GroupBoxBorderStyle { Default, None, RectangleBorderSolid, Rounded2, Rounded4, Rounded7, Rounded7Square, RoundedSolid }
    public enum GroupBoxHeaderPosition { Default, TopOutsideBorder, TopCenter }
    public enum GroupBoxViewStyle { Default, Standard, XP, Office2003, Office2007 }

    /// <summary>
    /// The picture Appearance.Image names, from the ImageList kept here, as UltraLabel and UltraButton show it
    /// (again when Appearance.Image or the list is changed later).
    /// </summary>
    internal class AppearanceImage
    {
        object _shownSource;
        ImageList _shownList;

        public ImageList ImageList { get; set; }

        public void Sync(Appearance appearance, Size imageSize, Action<Image> show)
        {
            if (Equals(appearance.Image, _shownSource) && ReferenceEquals(ImageList, _shownList)) return;
            _shownSource = appearance.Image;
            _shownList = ImageList;
            Image img = appearance.GetImage(ImageList);
            if (img != null && !imageSize.IsEmpty && img.Size != imageSize) img = new Bitmap(img, imageSize);
            show(img);
        }

        /// <summary>Takes over colours and shows the picture afresh.</summary>
        public void Apply(Control control, Appearance appearance, Size imageSize, Action<Image> show)
        {
            appearance.ApplyColors(control);
            _shownSource = null; _shownList = null;
            Sync(appearance, imageSize, show);
        }
    }

    public class UltraLabel : Label, ISupportInitialize
    {
        Appearance _appearance = new Appearance();

        public UltraLabel() { AutoSize = false; }

        public Appearance Appearance
        {
            get { return _appearance; }
            set { _appearance = value ?? new Appearance(); ApplyAppearance(); }
        }

        readonly AppearanceImage _image = new AppearanceImage();

        /// <summary>The pictures Appearance.Image may name by index or key (kept apart: setting Label/Button.Image clears the base ImageList).</summary>
        public new ImageList ImageList
        {
            get { return _image.ImageList; }
            set { _image.ImageList = value; ApplyAppearance(); }
        }

        public Size ImageSize { get; set; } = Size.Empty;

        /// <summary>Space around the text: Width left and right, Height above and below.</summary>
        public new Size Padding
        {
            get { return new Size(base.Padding.Left, base.Padding.Top); }
            set { base.Padding = new System.Windows.Forms.Padding(value.Width, value.Height, value.Width, value.Height); }
        }

        public UIElementBorderStyle BorderStyleOuter { get; set; }
        public UIElementBorderStyle BorderStyleInner { get; set; }
        public Color BackColorInternal { get { return BackColor; } set { BackColor = value; } }
        public bool UseAppStyling { get; set; }

        void SyncImage() { _image.Sync(_appearance, ImageSize, img => Image = img); }

        /// <summary>Takes over colours, picture and alignment.</summary>
        public void ApplyAppearance()
        {
            _image.Apply(this, _appearance, ImageSize, img => Image = img);
            ImageAlign = Appearance.ToContentAlignment(_appearance.ImageHAlign, _appearance.ImageVAlign, ContentAlignment.MiddleCenter);
            TextAlign = Appearance.ToContentAlignment(_appearance.TextHAlign, _appearance.TextVAlign, ContentAlignment.TopLeft);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            SyncImage();
            if (!_appearance.ForeColor.IsEmpty && ForeColor != _appearance.ForeColor) ForeColor = _appearance.ForeColor;
            // Drawn here, not by Label: Mono's Label leaves out a line taller than the label (LineLimit), as
            // DejaVu Sans, the fallback for a missing "Myriad Web", is (17 px at 10 pt in 16 px labels);
            // Infragistics' label draws it cut at its edge.
            if (Image != null) DrawImage(e.Graphics, Image, ClientRectangle, ImageAlign);
            int a = (int)TextAlign;
            TextFormatFlags flags = TextFormatFlags.WordBreak | (UseMnemonic ? 0 : TextFormatFlags.NoPrefix)
                | ((a & 0x222) != 0 ? TextFormatFlags.HorizontalCenter : (a & 0x444) != 0 ? TextFormatFlags.Right : 0)
                | ((a & 0x070) != 0 ? TextFormatFlags.VerticalCenter : (a & 0x700) != 0 ? TextFormatFlags.Bottom : 0);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(base.Padding.Left, base.Padding.Top, ClientSize.Width - base.Padding.Horizontal,
                ClientSize.Height - base.Padding.Vertical), Enabled ? ForeColor : SystemColors.GrayText, flags);
        }

        public void BeginInit() { }
        public void EndInit() { ApplyAppearance(); }
    }

    public class UltraButton : Button, ISupportInitialize
    {
        Appearance _appearance;

        public UltraButton() { Appearance = new Appearance(); }

        public Appearance Appearance
        {
            get { return _appearance; }
            set
            {
                if (_appearance != null) _appearance.BackColorChanged -= OnAppearanceBackColorChanged;
                _appearance = value ?? new Appearance();
                _appearance.BackColorChanged += OnAppearanceBackColorChanged;
                ApplyAppearance();
            }
        }

        void OnAppearanceBackColorChanged(object sender, EventArgs e) { Invalidate(); }

        public Appearance HotTrackAppearance { get; set; } = new Appearance();
        public Appearance PressedAppearance { get; set; } = new Appearance();
        public UIElementButtonStyle ButtonStyle { get; set; }
        public Size ImageSize { get; set; } = Size.Empty;
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool SupportThemes { get; set; } = true;
        public DefaultableBoolean UseHotTracking { get; set; }
        public bool HotTracking { get; set; }
        public bool AcceptsFocus { get; set; } = true;
        public bool ShowFocusRect { get; set; } = true;
        public DefaultableBoolean UseFlatMode { get; set; }
        public bool UseAppStyling { get; set; }
        public Color BackColorInternal { get { return BackColor; } set { BackColor = value; } }

        readonly AppearanceImage _image = new AppearanceImage();

        /// <summary>The pictures Appearance.Image may name by index or key (kept apart: setting Label/Button.Image clears the base ImageList).</summary>
        public new ImageList ImageList
        {
            get { return _image.ImageList; }
            set { _image.ImageList = value; ApplyAppearance(); }
        }

        void SyncImage() { _image.Sync(_appearance, ImageSize, img => Image = img); }

        public void ApplyAppearance()
        {
            _image.Apply(this, _appearance, ImageSize, img => Image = img);
            ImageAlign = Appearance.ToContentAlignment(_appearance.ImageHAlign, _appearance.ImageVAlign, ContentAlignment.MiddleCenter);
            if (Image != null && string.IsNullOrEmpty(Text) == false && _appearance.ImageHAlign == HAlign.Default)
                TextImageRelation = TextImageRelation.ImageBeforeText;
            TextAlign = Appearance.ToContentAlignment(_appearance.TextHAlign, _appearance.TextVAlign, ContentAlignment.MiddleCenter);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            SyncImage();
            if (!_appearance.BackColor.IsEmpty && BackColor != _appearance.BackColor) BackColor = _appearance.BackColor;
            // Without a picture the text has the whole height, as on Infragistics' button: Mono's Button leaves out a
            // line taller than the room inside its 4 px edges (LineLimit), as DejaVu Sans for "Myriad Web" 10 pt is.
            var room = Image == null ? new System.Windows.Forms.Padding(0, -4, 0, -4) : System.Windows.Forms.Padding.Empty;
            if (base.Padding != room) base.Padding = room;
            base.OnPaint(pevent);
        }

        public void BeginInit() { }
        public void EndInit() { ApplyAppearance(); }
    }

    public class UltraGroupBox : GroupBox, ISupportInitialize
    {
        Appearance _appearance = new Appearance();
        Appearance _content = new Appearance();

        public Appearance Appearance
        {
            get { return _appearance; }
            set { _appearance = value ?? new Appearance(); _appearance.ApplyColors(this); }
        }

        public Appearance ContentAreaAppearance
        {
            get { return _content; }
            set { _content = value ?? new Appearance(); _content.ApplyColors(this); }
        }

        public Appearance HeaderAppearance { get; set; } = new Appearance();
        public GroupBoxBorderStyle BorderStyle { get; set; }
        public GroupBoxHeaderPosition HeaderPosition { get; set; }
        public GroupBoxViewStyle ViewStyle { get; set; }
        public bool UseAppStyling { get; set; }
        public Color BackColorInternal { get { return BackColor; } set { BackColor = value; } }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (BorderStyle == GroupBoxBorderStyle.None)
            {
                // no frame: only the caption, if any
                if (!string.IsNullOrEmpty(Text))
                    TextRenderer.DrawText(e.Graphics, Text, Font, new Point(0, 0), ForeColor);
                return;
            }
            base.OnPaint(e);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
