/*
 * Borderless form that paints its client area from nine bitmaps: a tiled centre, four edges tiled
 * along the sides, and four corners. Each bitmap assigned through a property is first redrawn into
 * a 24-bit copy at screen resolution, so its pixel size rather than its stored DPI decides how big
 * it draws. OnPaintBackground draws the centre tiles, then the corners, then the edges, cropping
 * the last tile of each run. OnResize invalidates the form so the layout is redone at the new
 * size.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelveTro.UI
{
	public class FormTiled : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;

		public FormTiled()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FormTiled";
			this.Text = "Form1";
		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new FormTiled());
		}

		private int min(int a, int b)
		{
			return  a < b ? a : b;
		}

		/// <summary>
		/// Each field holds the converted copy made by OriginalSizeBitmap, not the object given to
		/// the setter, so later changes to the caller's bitmap are not seen here.
		/// </summary>
		private Bitmap _Left;
		private Bitmap _Right;
		private Bitmap _Top;

		private Bitmap _TopLeft;
		private Bitmap _TopRight;

		private Bitmap _Bottom;
		private Bitmap _BottomLeft;
		private Bitmap _BottomRight;

		private Bitmap _Background;


		/// <summary>
		/// The Category attribute groups these nine properties under "Tiler" in the designer's
		/// property grid.
		/// </summary>
		[Category("Tiler")]
		public Bitmap LeftBitmap
		{
			get
			{
				return _Left;
			}
			set
			{
				_Left = OriginalSizeBitmap(value);
			}
		}

		[Category("Tiler")]
		public Bitmap RightBitmap
		{
			get
			{
				return _Right;
			}
			set
			{
				_Right = OriginalSizeBitmap(value);
			}
		}

		[Category("Tiler")]
		public Bitmap TopBitmap
		{
			get
			{
				return _Top;
			}
			set
			{
				_Top = OriginalSizeBitmap(value);
			}
		}

		[Category("Tiler")]
		public Bitmap TopLeftBitmap
		{
			get
			{
				return _TopLeft;
			}
			set
			{
				_TopLeft = OriginalSizeBitmap(value);
			}
		}

		[Category("Tiler")]
		public Bitmap TopRightBitmap
		{
			get
			{
				return _TopRight;
			}
			set
			{
				_TopRight = OriginalSizeBitmap(value);
			}
		}

		[Category("Tiler")]
		public Bitmap BottomBitmap
		{
			get
			{
				return _Bottom;
			}
			set
			{
				_Bottom = OriginalSizeBitmap(value);
			}
		}

		[Category("Tiler")]
		public Bitmap BottomLeftBitmap
		{
			get
			{
				return _BottomLeft;
			}
			set
			{
				_BottomLeft = OriginalSizeBitmap(value);
			}
		}

		[Category("Tiler")]
		public Bitmap BottomRightBitmap
		{
			get
			{
				return _BottomRight;
			}
			set
			{
				_BottomRight = OriginalSizeBitmap(value);
			}
		}

		[Category("Tiler")]
		public Bitmap BackgroundBitmap
		{
			get
			{
				return _Background;
			}
			set
			{
				_Background = OriginalSizeBitmap(value);
			}
		}

		#region Aufrufe ohne Design-Unterstützung

		/// <summary>
		/// Returns null for null input. Otherwise it creates a 24-bit RGB bitmap of the same pixel
		/// size and sets the source's resolution to that of the new bitmap's Graphics, so DrawImage
		/// copies pixel for pixel without rescaling. Any alpha channel is flattened in the copy,
		/// and the source's resolution is changed in place.
		/// </summary>
		private Bitmap OriginalSizeBitmap(Bitmap SizedBitmap)
		{
			if (SizedBitmap == null)
				return null;
			Bitmap Fixed = new Bitmap(SizedBitmap.Width, SizedBitmap.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			Graphics G = Graphics.FromImage(Fixed);
			SizedBitmap.SetResolution(G.DpiX, G.DpiY);
			G.DrawImage(SizedBitmap, 0, 0);
			return Fixed;
		}
		/// <summary>
		/// Does the same conversion as OriginalSizeBitmap but first loads the image from a file
		/// path. There is no null check here, so a bad path makes the Bitmap constructor throw.
		/// </summary>
		public Bitmap LoadWithOriginalSize2(string name)
		{
			Bitmap Sized = new Bitmap(name);
			Bitmap Fixed = new Bitmap(Sized.Width, Sized.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			Graphics G = Graphics.FromImage(Fixed);
			Sized.SetResolution(G.DpiX, G.DpiY);
			G.DrawImage(Sized, 0, 0);
			return Fixed;
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// With no background bitmap the form paints normally. Once a background is set, the
			// other eight bitmaps are read without checks, so all nine must be assigned before the
			// form paints.
			if (_Background == null)
			{
				base.OnPaintBackground(e);
				return ;
			}
			// Centre tiles start just inside the left and top edges. Example: a 292-wide client
			// with Left 10, Right 10 and Background 50 gives columns at 10, 60, …, 260. At 260 the
			// tile is cropped to min(50, 292-260-10) = 22 pixels.
			int MaxWidth = this.ClientSize.Width - _Right.Width;
			int MaxHeight = this.ClientSize.Height - _Top.Height;

			for (int dx = _Left.Width; dx < MaxWidth; dx += _Background.Width)
			{
				for (int dy = _Top.Height; dy < MaxHeight; dy += _Background.Height)
				{
					int cut_x = min(_Background.Width, this.ClientSize.Width - dx - _Right.Width);
					int cut_y = min(_Background.Height, this.ClientSize.Height - dy - _Bottom.Height);
					e.Graphics.DrawImage(_Background, dx, dy, new Rectangle(0, 0, cut_x, cut_y), GraphicsUnit.Pixel);
				}
			}
			// Corners are drawn at their own size, anchored to the four client corners.
			e.Graphics.DrawImage(_TopLeft, 0, 0);
			e.Graphics.DrawImage(_TopRight, this.ClientSize.Width - _TopRight.Width, 0);
			e.Graphics.DrawImage(_BottomLeft, 0, this.ClientSize.Height - _BottomLeft.Height);
			e.Graphics.DrawImage(_BottomRight, this.ClientSize.Width - _BottomRight.Width, this.ClientSize.Height - _BottomRight.Height);

			// The top edge runs from the right side of TopLeft to the left side of TopRight. The
			// last tile is cropped to the space that is left, MaxWidth - dx2.
			int dx2 = _TopLeft.Width;
			int dy2 = 0;
			MaxWidth = ClientSize.Width - _TopRight.Width;
			for (; dx2 < MaxWidth; dx2 += _Top.Width)
			{
				int cut_x = min(_Top.Width, MaxWidth - dx2);
				int cut_y = _Top.Height;
				e.Graphics.DrawImage(_Top, dx2, dy2, new Rectangle(0, 0, cut_x, cut_y), GraphicsUnit.Pixel);
			}

			// The left edge fills the column between TopLeft and BottomLeft, cropping the last
			// tile vertically.
			dx2 = 0;
			dy2 = _TopLeft.Height;
			MaxHeight = ClientSize.Height - _BottomLeft.Height;
			for (; dy2 < MaxHeight; dy2 += _Left.Height)
			{
				int cut_x = _Left.Width;
				int cut_y = min(_Left.Height, MaxHeight - dy2);
				e.Graphics.DrawImage(_Left, dx2, dy2, new Rectangle(0, 0, cut_x, cut_y), GraphicsUnit.Pixel);
			}
			// The right edge sits flush with the client's right side, between TopRight and
			// BottomRight.
			dx2 = ClientSize.Width - _Right.Width;
			dy2 = _TopRight.Height;
			MaxHeight = ClientSize.Height - _BottomRight.Height;
			for (; dy2 < MaxHeight; dy2 += _Right.Height)
			{
				int cut_x = _Right.Width;
				int cut_y = min(_Right.Height, MaxHeight - dy2);
				e.Graphics.DrawImage(_Right, dx2, dy2, new Rectangle(0, 0, cut_x, cut_y), GraphicsUnit.Pixel);
			}

			// The bottom edge starts after TopLeft's width. Each tile is cropped so that it ends
			// at ClientSize.Width - Right.Width.
			dx2 = _TopLeft.Width;
			dy2 = ClientSize.Height - _Bottom.Height;
			MaxWidth = ClientSize.Width;
			for (; dx2 < MaxWidth; dx2 += _Bottom.Width)
			{
				int cut_x = min(_Bottom.Width, ClientSize.Width - dx2 - _Right.Width);
				int cut_y = _Bottom.Height;
				e.Graphics.DrawImage(_Bottom, dx2, dy2, new Rectangle(0, 0, cut_x, cut_y), GraphicsUnit.Pixel);
			}
		}

		/// <summary>
		/// Every tile position depends on ClientSize, so the whole form is repainted after each
		/// resize.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			Invalidate();
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
		}

		#endregion
	}
}
