/*
 * Declares lookups of named resources for drawing: fonts, bitmaps, rectangles, colors, integers,
 * positions and strings, with Init taking a resource file name. Most kinds come in two shapes. One
 * returns the value directly. The other returns success as a bool and fills an out or ref
 * argument. Several overloads also take an ObjectName alongside the resource name.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.Serialization.Formatters;
using System.Windows.Forms;

namespace RenreTra
{
    public interface IResourceManager2020
    {
        #region Methods

        bool Init(String ResFileName);
        bool CreateFont(out Font Font, string ResName);
        bool CreateFont(out Font Font, string ObjectName, string ResName);
        bool LoadBitmap(out Bitmap Bitmap, string ResName);
        bool LoadBitmap(out Bitmap Bitmap, string ObjectName, string ResName);
        Rectangle GetRect(string ResName);
        Color GetColor(string ResName);

        bool GetColor(ref Color color, string ResName);
        Color GetColor(string ObjectName, string ResName);
        int GetInteger(string ResName);
        Point GetPosition(string ResName);
        bool GetPosition(ref Point pos, string ResName);
        Point GetPosition(string ObjectName, string ResName);
        bool Invalidate();
        string GetString(string ResName);
        bool GetString(ref string str, string ResName);
        string GetStringC(string ObjectName, string ResName);
        int GetIntegerC(string ObjectName, string ResName);
        bool GetIntegerC(ref int retVal, string ObjectName, string ResName);
        bool GetInteger(ref int retVal, string ResName);
        #endregion Methods
    }
}
