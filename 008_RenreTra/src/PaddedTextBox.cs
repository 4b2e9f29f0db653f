/*
 * TextBox that draws a border rectangle inset by PaddingSize, with border colour and pen width
 * adjustable. Each setter invalidates so the change is repainted.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RenreTra;

public class PaddedTextBox : TextBox
{
    private int paddingSize;
    private Color borderColor = Color.Black;
    private int borderSize = 1;

    public int PaddingSize
    {
        get { return paddingSize; }
        set
        {
            paddingSize = value;
            Invalidate();
        }
    }

    public Color BorderColor
    {
        get { return borderColor; }
        set
        {
            borderColor = value;
            Invalidate();
        }
    }

    public int BorderSize
    {
        get { return borderSize; }
        set
        {
            borderSize = value;
            Invalidate();
        }
    }


    protected override void OnPaint(PaintEventArgs e)
    {
        // Example: a 100×20 client area with padding 2 gives a rectangle at (2,2) of size 96×16.
        Rectangle paddingRect = new Rectangle(ClientRectangle.X + PaddingSize, ClientRectangle.Y + PaddingSize,
            ClientRectangle.Width - 2 * PaddingSize, ClientRectangle.Height - 2 * PaddingSize);
        // The base paint runs first so the border is drawn on top of it.
        base.OnPaint(e);

        using (Pen borderPen = new Pen(BorderColor, BorderSize))
        {
            e.Graphics.DrawRectangle(borderPen, paddingRect);
        }
    }
}
