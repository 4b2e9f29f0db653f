/*
 * Static drawing helpers. They load embedded resource bitmaps as pixel-size copies in 24-bit RGB
 * or 32-bit ARGB format. They build a nine-part tiled background once and reuse it from a
 * caller-held cache. They also shorten text with an ellipsis string until it fits a given width.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Resources;

namespace BelveTro.UI
{
	public class GfxUtil
	{
		private static int min(int a, int b)
		{
			return  a < b ? a : b;
		}
		/// <summary>
		/// new Bitmap(type, name) reads a resource embedded in the assembly of type. The Alpha
		/// variant below differs only in keeping transparency by using 32-bit ARGB.
		/// </summary>
		public static Bitmap LoadWithOriginalSize(Type type, string name)
		{
			return CopyWithOriginalSize(new Bitmap(type, name), PixelFormat.Format24bppRgb);
		}
		public static Bitmap LoadWithOriginalSizeAlpha(Type type, string name)
		{
			return CopyWithOriginalSize(new Bitmap(type, name), PixelFormat.Format32bppArgb);
		}

		/// <summary>
		/// Matching the copy's DPI to the source makes DrawImage copy pixel for pixel. Note that
		/// Original's own resolution is changed in place.
		/// </summary>
		public static Bitmap CopyWithOriginalSize(Bitmap Original, PixelFormat Format)
		{
			Bitmap Fixed = new Bitmap(Original.Width, Original.Height, Format);
			Graphics G = Graphics.FromImage(Fixed);
			Original.SetResolution(G.DpiX, G.DpiY);
			G.DrawImage(Original, 0, 0);
			return Fixed;
		}

		/// <summary>
		/// Renders only when cachedBackground is null, into a Width×Height bitmap compatible with
		/// g. Every later call just draws that cache, so the caller must reset it to null, for
		/// example after a size change, to get a rebuild. The drawing order is centre, left and
		/// right edges, top and bottom edges, then corners last so they lie on top.
		/// </summary>
		public static void DrawTiledBackground(Graphics g, Bitmap tl, Bitmap t, Bitmap tr, Bitmap l, Bitmap back, Bitmap r, Bitmap bl, Bitmap b, Bitmap br, int Width, int Height, ref Bitmap cachedBackground)
		{
			if (cachedBackground == null)
			{
				cachedBackground = new Bitmap(Width, Height, g);
				Graphics gBkgnd = Graphics.FromImage(cachedBackground);
				int maxw = Width;
				int maxh = Height;
				int dx = l.Width;
				int dy;
				for (; dx < maxw; dx += back.Width)
				{
					for (dy = t.Height; dy < maxh; dy += back.Height)
					{
						int cut_x = min(back.Width, Width - dx - r.Width);
						int cut_y = min(back.Height, Height - dy - b.Height);
						gBkgnd.DrawImage(back, dx, dy, new Rectangle(0, 0, cut_x, cut_y), GraphicsUnit.Pixel);
					}
				}
				dx = 0;
				dy = tl.Height;
				maxh = Height - bl.Height;
				for (; dy < maxh; dy += l.Height)
				{
					int cut_x = l.Width;
					int cut_y = min(l.Height, maxh - dy);
					gBkgnd.DrawImage(l, dx, dy, new Rectangle(0, 0, cut_x, cut_y), GraphicsUnit.Pixel);
				}
				dx = Width - r.Width;
				dy = tr.Height;
				maxh = Height - br.Height;
				for (; dy < maxh; dy += r.Height)
				{
					int cut_x = r.Width;
					int cut_y = min(r.Height, maxh - dy);
					gBkgnd.DrawImage(r, dx, dy, new Rectangle(0, 0, cut_x, cut_y), GraphicsUnit.Pixel);
				}

				dx = tl.Width;
				dy = 0;
				maxw = Width;
				for (; dx < maxw; dx += t.Width)
				{
					int cut_x = min(t.Width, Width - dx - r.Width);
					int cut_y = t.Height;
					gBkgnd.DrawImage(t, dx, dy, new Rectangle(0, 0, cut_x, cut_y), GraphicsUnit.Pixel);
				}
				dx = tl.Width;
				dy = Height - b.Height;
				maxw = Width;
				for (; dx < maxw; dx += b.Width)
				{
					int cut_x = min(b.Width, Width - dx - r.Width);
					int cut_y = b.Height;
					gBkgnd.DrawImage(b, dx, dy, new Rectangle(0, 0, cut_x, cut_y), GraphicsUnit.Pixel);
				}
				gBkgnd.DrawImage(tl, 0, 0);
				gBkgnd.DrawImage(tr, Width - tr.Width, 0);
				gBkgnd.DrawImage(bl, 0, Height - bl.Height);
				gBkgnd.DrawImage(br, Width - br.Width, Height - br.Height);
			}
			g.DrawImage(cachedBackground, 0, 0);
		}

		public static string Elipsis(string text, Font font, Graphics g, int maxWidth, bool fromLeft, string elipsisText)
		{
			string newText = text;
			SizeF s = g.MeasureString(newText, font);
			int remove = 0;
			// Removes one more character per pass and measures again; the loop stops once the
			// width is below maxWidth. Example with "Hello", "..." and fromLeft false: it tries
			// "Hell...", then "Hel...", and so on. With fromLeft true it tries "...ello", then
			// "...llo".
			while((int) s.Width >= maxWidth && remove < text.Length)
			{
				remove++;
				if(fromLeft)
					newText = elipsisText + text.Substring(remove);
				else
					newText = text.Substring(0, text.Length - remove) + elipsisText;
				s = g.MeasureString(newText, font);
			}
			// When every character had to go, only the ellipsis string is returned. Empty input is
			// returned as it is.
			if(remove == text.Length && text != "")
				newText = elipsisText;


			return newText;
		}
	}

}
