// Replacement of Infragistics.Win.Misc (not served): label, button and group box on the standard
// WinForms Label, Button and GroupBox; their Appearance gives colours, image and alignment.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public enum GroupBoxBorderStyle { Default, None, Rectangle3D, RectangleInset, RectangleSolid, RectangleBorderSolid, RectangleRaised, Rounded2, Rounded4, Rounded7, Rounded2Square, Rounded4Square, Rounded7Square, RoundedSolid, HeaderDoubleSolid, HeaderSolid }
    public enum GroupBoxHeaderPosition { Default, TopInsideBorder, TopOnBorder, TopOutsideBorder, TopCenter, BottomInsideBorder, BottomOnBorder, BottomOutsideBorder, LeftInsideBorder, LeftOnBorder, LeftOutsideBorder, RightInsideBorder, RightOnBorder, RightOutsideBorder }
    public enum GroupBoxViewStyle { Default, Standard, XP, Office2003, VisualStudio2005, Office2007 }

    public class UltraLabel : Label, ISupportInitialize
    {
        Appearance _appearance = new Appearance();

        public UltraLabel() { AutoSize = false; }

        public Appearance Appearance
        {
            get { return _appearance; }
            set { _appearance = value ?? new Appearance(); ApplyAppearance(); }
        }

        ImageList _imageList;

        /// <summary>The pictures Appearance.Image may name by index or key (kept apart: setting Label/Button.Image clears the base ImageList).</summary>
        public new ImageList ImageList
        {
            get { return _imageList; }
            set { _imageList = value; ApplyAppearance(); }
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
        public bool WrapText { get; set; } = true;

        object _shownSource;
        ImageList _shownList;

        /// <summary>Shows the picture Appearance.Image names (again when it is changed later).</summary>
        void SyncImage()
        {
            if (Equals(_appearance.Image, _shownSource) && ReferenceEquals(_imageList, _shownList)) return;
            _shownSource = _appearance.Image;
            _shownList = _imageList;
            Image img = _appearance.GetImage(_imageList);
            if (img != null && !ImageSize.IsEmpty && img.Size != ImageSize) img = new Bitmap(img, ImageSize);
            Image = img;
        }

        /// <summary>Takes over colours, picture and alignment.</summary>
        public void ApplyAppearance()
        {
            _appearance.ApplyColors(this);
            _shownSource = null; _shownList = null;
            SyncImage();
            ImageAlign = Appearance.ToContentAlignment(_appearance.ImageHAlign, _appearance.ImageVAlign, ContentAlignment.MiddleCenter);
            TextAlign = Appearance.ToContentAlignment(_appearance.TextHAlign, _appearance.TextVAlign, ContentAlignment.TopLeft);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            SyncImage();
            if (!_appearance.ForeColor.IsEmpty && ForeColor != _appearance.ForeColor) ForeColor = _appearance.ForeColor;
            base.OnPaint(e);
        }

        public void BeginInit() { }
        public void EndInit() { ApplyAppearance(); }
    }

    public class UltraButton : Button, ISupportInitialize
    {
        Appearance _appearance = new Appearance();

        public Appearance Appearance
        {
            get { return _appearance; }
            set { _appearance = value ?? new Appearance(); ApplyAppearance(); }
        }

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
        public bool ShowOutline { get; set; } = true;
        public DefaultableBoolean UseFlatMode { get; set; }
        public bool UseAppStyling { get; set; }
        public Color BackColorInternal { get { return BackColor; } set { BackColor = value; } }

        ImageList _imageList;

        /// <summary>The pictures Appearance.Image may name by index or key (kept apart: setting Label/Button.Image clears the base ImageList).</summary>
        public new ImageList ImageList
        {
            get { return _imageList; }
            set { _imageList = value; ApplyAppearance(); }
        }

        object _shownSource;
        ImageList _shownList;

        void SyncImage()
        {
            if (Equals(_appearance.Image, _shownSource) && ReferenceEquals(_imageList, _shownList)) return;
            _shownSource = _appearance.Image;
            _shownList = _imageList;
            Image img = _appearance.GetImage(_imageList);
            if (img != null && !ImageSize.IsEmpty && img.Size != ImageSize) img = new Bitmap(img, ImageSize);
            Image = img;
        }

        public void ApplyAppearance()
        {
            _appearance.ApplyColors(this);
            _shownSource = null; _shownList = null;
            SyncImage();
            ImageAlign = Appearance.ToContentAlignment(_appearance.ImageHAlign, _appearance.ImageVAlign, ContentAlignment.MiddleCenter);
            if (Image != null && string.IsNullOrEmpty(Text) == false && _appearance.ImageHAlign == HAlign.Default)
                TextImageRelation = TextImageRelation.ImageBeforeText;
            TextAlign = Appearance.ToContentAlignment(_appearance.TextHAlign, _appearance.TextVAlign, ContentAlignment.MiddleCenter);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            SyncImage();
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
