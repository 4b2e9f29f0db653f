/*
 * Builds a grid of rows×cols numbered jingle buttons and, below it, a row of one lettered sheet
 * button per column. Sizes, gaps and fonts come from the resource manager, so SetRM must be called
 * before the control loads. The sheet buttons form a radio group: a click activates one button and
 * clears the rest of its pack. OverlayText stamps labels onto copies of the shared bitmaps, and
 * MeasureText measures text through raw GDI calls.
 */
namespace RenreTra;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using System;

/// <summary>
/// P/Invoke declarations that MeasureText uses to select a font into a device context and measure a
/// string.
/// </summary>
public class Win32
{
    public struct SIZE { public int cx; public int cy; }
    [DllImport("Gdi32.dll", EntryPoint = "GetTextExtentPoint32")]
    public static extern bool GetTextExtentPoint32(IntPtr hdc, string lpString, int cbString, out SIZE lpSize);
    [DllImport("Gdi32.dll", EntryPoint = "SelectObject")]
    public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);
}


public partial class JingleButtons2020 : UserControl
{
    private static readonly NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

    [DllImport("Gdi32.dll", EntryPoint = "DeleteObject")]
    private static extern bool DeleteObject(IntPtr hObject);

    IResourceManager2020 _rm;

    #region Member variables necessary for painting
    Font ButtonFont;
    Font ButtonFontBig;
    Font SheetFont;
    Font OverlayButtonFont;
    Font OverlaySheetFont;

    Bitmap _normal;
    Bitmap _active;
    Bitmap _missing;
    Bitmap _normalSheet;
    Bitmap _activeSheet;

    #endregion

    OneJingleButton2020 [] _jingleButtons;
    OneJingleButton2020 [] _sheetButtons;

    // offsets of the text
    public enum TextVAlign {Top,Center,Bottom};
    public enum TextHAlign {Left,Center,Right};

    public JingleButtons2020()
    {
        InitializeComponent();
    }

    public void SetRM(IResourceManager2020 RM)
    {
        _rm = RM;
    }

    private void JingleButtons2020_Load(object sender, EventArgs e)
    {
        // In the designer, Load returns before touching _rm, which only SetRM assigns.
        if (DesignMode) return;

        _rm.CreateFont(out ButtonFont, "jinglebutton.font");
        _rm.CreateFont(out ButtonFontBig, "jinglebutton.bigfont");
        _rm.CreateFont(out SheetFont, "jinglesheet.font");
        _rm.CreateFont(out OverlayButtonFont, "jinglebuttonoverlay.font");
        _rm.CreateFont(out OverlaySheetFont, "jinglesheetoverlay.font");
        _rm.LoadBitmap(out _normal, "jingle.normal");
        _rm.LoadBitmap(out _active, "jingle.active");
        _rm.LoadBitmap(out _missing, "jingle.missing");
        _rm.LoadBitmap(out _normalSheet, "sheet.normal");
        _rm.LoadBitmap(out _activeSheet, "sheet.active");

        // Each button takes its size from its normal bitmap, so every jingle button has the same
        // size, and so does every sheet button.
        int bw = _normal.Width;
        int bh = _normal.Height;
        int shw = _normalSheet.Width;
        int shh = _normalSheet.Height;

        int rows = _rm.GetInteger("jingleRows");
        int cols = _rm.GetInteger("jingleCols");
        int horizontalDistance = _rm.GetInteger("jingleHdist");
        int verticalDistance = _rm.GetInteger("jingleVdist");
        int sheetHorzDistance = _rm.GetInteger("sheetHdist");
        // The gap above the sheet row and the sheet row's left offset are read from the keys
        // jingleButtonDistance and jingleButtonHDistance.
        int sheetVertDistance = _rm.GetInteger("jingleButtonDistance");
        int leftMargin = _rm.GetInteger("jingleButtonHDistance");

        // Each button later gets its own array as ParentPack, so a click can reach its siblings.
        _jingleButtons = new OneJingleButton2020 [rows * cols];
        _sheetButtons = new OneJingleButton2020 [cols];

        // place buttons on screen
        int _num=1;
		for (int i = 0; i < rows; i++)
		{
			for (int j = 0; j < cols; j++)
			{
				// Buttons are laid out row by row, and _num counts up in the same order, so each
				// label is index+1. For example, with cols=4 the button at i=1, j=2 gets index 6,
				// label "7" and x = 2*(bw+horizontalDistance).
				int index = i * cols + j;
				_jingleButtons[index] = new OneJingleButton2020();
				_jingleButtons[index].Location = new System.Drawing.Point( j * (bw + horizontalDistance), i * (bh + verticalDistance));
				_jingleButtons[index].Size = new System.Drawing.Size(bw, bh);
				// Only the normal image gets the number, drawn bottom-right with 3 px/2 px padding
				// in white at alpha 51. The active and missing bitmaps are shared by every button
				// unlabelled.
				_jingleButtons[index].SetBitmaps(OverlayText(_normal, _num++.ToString(), 3, 2, TextHAlign.Right, TextVAlign.Bottom, Color.FromArgb(51, Color.White), OverlayButtonFont),_active,_missing);
				_jingleButtons[index].IndexInPack = index;
				_jingleButtons[index].ParentPack = _jingleButtons;
				this.Controls.Add(_jingleButtons[index]);
			}
		}

        // create buttons for sheets
        _num = 0;
        for (int i = 0; i < cols; i++)
        {
            _sheetButtons[i] = new OneJingleButton2020();
            // The sheet row's y is rows*bh plus sheetVertDistance and does not include the
            // vertical gaps between grid rows.
            _sheetButtons[i].Location = new Point(i * (shw + sheetHorzDistance) + leftMargin, rows * bh + sheetVertDistance);
            _sheetButtons[i].Size = new Size(shw, shh);
            // Letters run A, B, C… by column. Because the array includes '\0', new string(c) has
            // two characters: the letter and a NUL.
            char[] c = {(char)('A' + _num++), '\0'};
            // Both the normal and active sheet images get the letter. The missing slot takes the
            // plain normal sheet bitmap.
            _sheetButtons[i].SetBitmaps(OverlayText(_normalSheet, new string(c), 3, 2, TextHAlign.Right, TextVAlign.Bottom, Color.FromArgb(51, Color.White), OverlaySheetFont), 
                                       OverlayText(_activeSheet, new string(c), 3, 2, TextHAlign.Right, TextVAlign.Bottom, Color.FromArgb(51, Color.White), OverlaySheetFont),
                                       _normalSheet);
            _sheetButtons[i].IndexInPack = i;
            _sheetButtons[i].ParentPack = _sheetButtons;
            // Only sheet buttons get a click handler here.
            _sheetButtons[i].Click += new EventHandler(SheetButtonClick);
            this.Controls.Add(_sheetButtons[i]);
        }
    }

    private void SheetButtonClick(object sender, EventArgs e)
    {
        if (!(sender is OneJingleButton2020))
        {
            Log.Fatal("this is nasty - event was triggered by wrong class type");
            throw new DeveloperIdiotException();
        }

        OneJingleButton2020 clickedButton = sender as OneJingleButton2020;

        // Clicking the button that is already active does nothing. Otherwise the others are
        // cleared first and this one is set last, and each setter call repaints its button.
        if (clickedButton.ActiveButton == true) return;
        foreach (OneJingleButton2020 b in clickedButton.ParentPack)
        {
            if (b.ActiveButton == true && b != clickedButton)
            {
                b.ActiveButton = false;
            }
        }
        clickedButton.ActiveButton = true;
    }


    private Bitmap OverlayText(Bitmap normal, string OverlayText, int PadWidth, int PadHeight, TextHAlign HAlign, TextVAlign VAlign, Color TextColor, Font OverlayFont)
    {
        // The label is drawn on a clone, so the shared source bitmap stays clean for the next
        // button.
        Bitmap result = (Bitmap)normal.Clone();
        Graphics g = Graphics.FromImage(result);
        g.DrawImageUnscaled(normal, 0, 0);
        SolidBrush blackText = new SolidBrush(TextColor);
        StringFormat stringFormat = new StringFormat();
        CharacterRange[] stringRanges = { new CharacterRange(0, OverlayText.Length) };
        stringFormat.SetMeasurableCharacterRanges(stringRanges);
        // The text is measured inside the bitmap's bounds, and the first region's bounds give the
        // size used for alignment.
        Region[] stringRegions = g.MeasureCharacterRanges(OverlayText, OverlayFont, new RectangleF(0.0F, 0.0F, normal.Width, normal.Height), stringFormat);
        RectangleF numRectangle = stringRegions[0].GetBounds(g);
        SizeF textSize = numRectangle.Size;
        int startX=0;
        int startY=0;

        switch (HAlign)
        {
            case TextHAlign.Left:
            startX = PadWidth;
            break;
            case TextHAlign.Center:
            startX = (int)((normal.Width - textSize.Width) / 2);
            break;
            // Example: with a width of 80, PadWidth 3 and a text width of 10, startX = 80-3-10 =
            // 67.
            case TextHAlign.Right:
            startX = (int)(normal.Width - PadWidth - textSize.Width);
            break;
        }
        switch (VAlign)
        {
            case TextVAlign.Top:
            startY = PadHeight;
            break;
            case TextVAlign.Center:
            startY = (int)((normal.Height - textSize.Height) / 2);
            break;
            case TextVAlign.Bottom:
            startY = (int)(normal.Height - PadHeight - textSize.Height);
            break;
        }

        // The text is drawn with GenericTypographic, while it was measured with a default
        // StringFormat.
        g.DrawString(OverlayText, OverlayFont, blackText, startX, startY, StringFormat.GenericTypographic);

        return result;
    }

    public Size MeasureText(Font FontToMeasure, String Text)
    {
        // The 200×200 bitmap only supplies a device context for GDI measuring.
        using(Bitmap bitmap = new Bitmap(200, 200, PixelFormat.Format24bppRgb)) {
            using(Graphics graphics = Graphics.FromImage(bitmap)) {
                IntPtr graphicsHdc = graphics.GetHdc(); 
                IntPtr hFont = FontToMeasure.ToHfont();
                IntPtr prevFont = Win32.SelectObject(graphicsHdc, hFont);
                Win32.SIZE size;
                Win32.GetTextExtentPoint32(graphicsHdc, Text, Text.Length, out size);
                // The previous font is selected back before DeleteObject frees the HFONT, and the
                // HDC is released before the Graphics is disposed.
                Win32.SelectObject(graphicsHdc, prevFont); //deselect font
                DeleteObject(hFont);
                graphics.ReleaseHdc();
                return new Size(size.cx, size.cy);
            } 
        } 
    }
}
