/*
 * Draws one block as a custom-painted control: a time range, the total duration, a done/total spot
 * count, a right-to-left row of small squares coloured by spot state, and below the background
 * image one red warning row per spot without a file. Every property setter stores its value and
 * calls Invalidate, so OnPaint redraws everything from the fields. The time text is rebuilt from
 * both ends whenever either end changes. Assigning SpotoviBezDatoteke also grows the control's
 * height so the warning rows fit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PlanBrowser.Properties;
using BelveTro.Common;

using BelveTro.UI;
using System.Drawing.Imaging;

namespace PlanBrowser
{
	/// <summary>
	/// User control koji prikazuje informacije vezane uz blok na web stranici.
	/// </summary>
	public class BlokControl : UserControl
	{
		/// <summary>
		/// Images and brushes are static, so all instances share one copy created when the type is
		/// initialised; each image is requested in 32-bit ARGB format.
		/// </summary>
		private static Bitmap _background = GfxUtil.CopyWithOriginalSize(Resources.blok_background, PixelFormat.Format32bppArgb);
		private static Bitmap _spotNotPlayed = GfxUtil.CopyWithOriginalSize(Resources.blok_spot_notplayed, PixelFormat.Format32bppArgb);
		private static Bitmap _spotPlayed = GfxUtil.CopyWithOriginalSize(Resources.blok_spot_played, PixelFormat.Format32bppArgb);
		private static Bitmap _spotNaPlaylisti = GfxUtil.CopyWithOriginalSize(Resources.blok_spot_on_playlist, PixelFormat.Format32bppArgb);
		private static Bitmap _spotNemaFile = GfxUtil.CopyWithOriginalSize(Resources.blok_spot_nofile, PixelFormat.Format32bppArgb);
		private static Brush _blue = new SolidBrush(Color.FromArgb(139, 177, 213)); 
		private static Brush _white = new SolidBrush(Color.White); 

		/// <summary>
		/// Font sizes are in pixels (GraphicsUnit.Pixel), matching the fixed pixel offsets used in
		/// OnPaint.
		/// </summary>
		private Font _fontSmall = new Font("uni 05_53", 8, FontStyle.Regular, GraphicsUnit.Pixel);
		private static Font _normalFont = new Font("Myriad Web", 12, FontStyle.Regular, GraphicsUnit.Pixel);
		private Font _warningFont = new Font("Myriad Web", 14, FontStyle.Bold, GraphicsUnit.Pixel);

		private DateTime _vrijemeOd;
		private DateTime _vrijemeDo;
		private int _trajanjeMsec;
		private int _ukupnoSpotova;
		private int _spotovaNaPlaylisti;
		private int _odradjenihSpotova;
		private string _vrijemeText;
		/// <summary>
		/// Starts as an empty array so OnPaint can loop over it before the property is ever set.
		/// </summary>
		private string[] _spotoviBezDatoteke = new string[] { };
		private byte _blok;
		private System.ComponentModel.IContainer components;

		private Bitmap _extraBackGround = GfxUtil.CopyWithOriginalSize(Resources.background, PixelFormat.Format32bppArgb);

		public BlokControl ()
		{
			InitializeComponent();
			// UserPaint with AllPaintingInWmPaint makes OnPaint do all drawing with no separate
			// background erase, and DoubleBuffer draws off-screen first, which avoids flicker on
			// the frequent Invalidate calls.
			this.SetStyle(ControlStyles.UserPaint 
						  | ControlStyles.AllPaintingInWmPaint
						  | ControlStyles.DoubleBuffer, true);
		}

		public DateTime VrijemeOd
		{
			get { return _vrijemeOd; }
			set {
				_vrijemeOd = value;
				// Both ends are formatted every time, so the two setters can be called in either
				// order; until the other end is set, it formats the default DateTime, whose
				// TimeOfDay is zero.
				_vrijemeText = Formatter.FormatDurationHHMM(_vrijemeOd.TimeOfDay) + " - " + Formatter.FormatDurationHHMM(_vrijemeDo.TimeOfDay);
				Invalidate();
			}
		}

		public DateTime VrijemeDo
		{
			get { return _vrijemeDo; }
			set {
				_vrijemeDo = value;
				_vrijemeText = Formatter.FormatDurationHHMM(_vrijemeOd.TimeOfDay) + " - " + Formatter.FormatDurationHHMM(_vrijemeDo.TimeOfDay);
				Invalidate();
			}
		}

		public int TrajanjeMsec
		{
			get { return _trajanjeMsec; }
			set {
				_trajanjeMsec = value;
				Invalidate();
			}
		}

		public int UkupnoSpotova
		{
			get { return _ukupnoSpotova; }
			set {
				_ukupnoSpotova = value;
				Invalidate();
			}
		}

		public int OdradjenihSpotova
		{
			get { return _odradjenihSpotova; }
			set {
				_odradjenihSpotova = value;
				Invalidate();
			}
		}

		public int SpotovaNaPlaylisti
		{
			get { return _spotovaNaPlaylisti; }
			set {
				_spotovaNaPlaylisti = value;
				Invalidate();
			}
		}

		public byte Blok
		{
			get { return _blok; }
			set {
				_blok = value;
				Invalidate();
			}
		}

		public string[] SpotoviBezDatoteke
		{
			get { return _spotoviBezDatoteke; }
			set {
				_spotoviBezDatoteke = value;
				// On each assignment the height grows by the icon height plus 7 for every entry,
				// added to the current height rather than reset; value must not be null because
				// its Length is read.
				Height = Height + ((_spotNemaFile.Size.Height + 7) * value.Length);
				CreateGraphics().SetClip(new Rectangle(Location, Size));
				Invalidate();
			}
		}

		protected override void OnPaint (PaintEventArgs e)
		{
			Point pt = new Point(0, 0);
			Size sz = _background.Size;
			e.Graphics.FillRectangle(new SolidBrush(Color.Black), new Rectangle(e.ClipRectangle.Location, _background.Size));

			//Prvo iscrtavanje pozadine 
			e.Graphics.DrawImage(_background, pt);

			//Iscrtavanje osnovnih informacija o bloku
			e.Graphics.DrawString(_vrijemeText, _normalFont, _blue, pt.X + 11, pt.Y + 23);
			// TrajanjeMsec is divided by 1000 with integer division, so sub-second remainders are
			// dropped: 95400 ms is formatted from 95 seconds.
			e.Graphics.DrawString(string.Format("TRAJANJE: {0}", Formatter.FormatDurationMMSS(_trajanjeMsec / 1000)), _fontSmall, _white, pt.X + 101, pt.Y + 22);
			e.Graphics.DrawString(string.Format("SPOTOVA: {0}/{1}", OdradjenihSpotova.ToString(), _ukupnoSpotova.ToString()), _fontSmall, _white, pt.X + 101, pt.Y + 34);

			/*
			 * Iscrtavanje quadrica
			 * 180 0x - od kuda pocinje iscrtavanje spota
			 * 50 y - prazno iza ispisa trajanja
			 */
			int x = 180;
			// Squares are drawn from x = 180 leftwards, 18 pixels apart by default.
			int step = 18;
			if (_ukupnoSpotova > 10)   // Za blokove s vise od 10 spotova u promociji, korak se mora mijenjati, kako bi donji red quadrica ostao vidljiv
			{
				// Integer division: with Width 170 and 17 spots the step becomes 10 pixels, so all
				// squares fit within the width.
				step = (Width / _ukupnoSpotova);
			}

			// Missing-file squares take the rightmost positions; x keeps moving left for the
			// remaining spots.
			for (int i = 0; i < _spotoviBezDatoteke.Length; i++)
			{
				e.Graphics.DrawImage(_spotNemaFile, x, 50);
				x -= step;
			}

			// The remaining squares are coloured by index: the first SpotovaNaPlaylisti as on
			// playlist, the next OdradjenihSpotova as played, and the rest as not played. Example:
			// 8 total, 1 missing, 2 on playlist and 3 played gives 7 squares here: 2 playlist, 3
			// played, 2 not played.
			for (int i = 0; i < _ukupnoSpotova - _spotoviBezDatoteke.Length; i++)
			{
				if (i < _spotovaNaPlaylisti)
				{
					e.Graphics.DrawImage(_spotNaPlaylisti, x, 50);
				}
				else if (i < _spotovaNaPlaylisti + _odradjenihSpotova)
				{
					e.Graphics.DrawImage(_spotPlayed, x, 50);
				}
				else
				{
					e.Graphics.DrawImage(_spotNotPlayed, x, 50);
				}

				x -= step;
			}


			/*
			 * Iscrtavanje poruka
			 */
			int y = _background.Height;

			// Warning rows start right below the background image, one per missing spot: the icon
			// sits at the left, the name is right-aligned 2 pixels from the edge, and a black
			// frame surrounds the row. After each row, y moves down by the icon height plus 6.
			foreach (string missingSpot in _spotoviBezDatoteke)
			{
				e.Graphics.DrawImage(_spotNemaFile, 4, y + 3);
				SizeF textsz = e.Graphics.MeasureString(missingSpot, _warningFont);
				e.Graphics.DrawString(missingSpot, _warningFont, Brushes.Red, new PointF(Width - 2 - (int) textsz.Width, y + 4));
				e.Graphics.DrawRectangle(new Pen(Color.Black, 1), 1, y + 1, Width - 3, _spotNemaFile.Height + 2);
				y += _spotNemaFile.Height + 6;
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ()
		{
			this.SuspendLayout();
			// 
			// BlokControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "BlokControl";
			this.Size = new System.Drawing.Size(170, 90);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
