/*
 * Draws one button as a single bitmap picked by state: active first, then missing, then normal.
 * The owning grid supplies the bitmaps through SetBitmaps and links each button to its pack via
 * IndexInPack and ParentPack.
 */
namespace RenreTra;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using System;

public partial class OneJingleButton2020 : UserControl
{
    PlayItem2020 _playitem;
    #region Private Member Variables

    ResourceManager2020 RM;

    #region for Text rendering
    Font ButtonFont;
    Font ButtonFontBig;
    #endregion

    bool _activeButton=false;
    public int IndexInPack;
    /// <summary>
    /// The array holding this button and its siblings, used by the sheet click handler to clear the
    /// others.
    /// </summary>
    public OneJingleButton2020 [] ParentPack;
    bool Missing=false;

    // images
    Bitmap _normal;
    Bitmap _active;
    Bitmap _missing;
    string _title;

    #endregion

    #region Initialization

    public OneJingleButton2020()
    {
        InitializeComponent();
    }

    public bool ActiveButton { 
        get { return _activeButton; }
        set {
            // Refresh repaints at once, so a radio-style switch shows without waiting for the next
            // paint.
            _activeButton=value;
            this.Refresh();
        }
    }
    #endregion

    #region Paint

    private void OneJingleButton2020_Load(object sender, EventArgs e)
    {
    }

    private void OneJingleButton2020_Paint(object sender, PaintEventArgs e)
    {
        Rectangle r = ClientRectangle;
        Bitmap buttonImage=null;
        if(ActiveButton)
            buttonImage = _active;
        else if (Missing)
            buttonImage = _missing;
        else
            buttonImage = _normal;

        if (buttonImage != null)
            e.Graphics.DrawImage(buttonImage, r);
        r.Inflate(-6, -11);
    }

    internal void SetBitmaps(Bitmap normal, Bitmap active, Bitmap missing)
    {
        // These are references to bitmaps that the caller shares across buttons, so this control
        // should not dispose or alter them.
        _normal = normal;
        _active = active;
        _missing = missing;
    }

    #endregion
}
