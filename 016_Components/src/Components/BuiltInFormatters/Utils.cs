/*
 * Lazily created static style resources shared by the formatters: a blue and a white Appearance, a
 * 10-point Myriad Web font, and the DesignArea form used as a bitmap source. Each getter builds
 * its object on first access and returns that same instance afterwards. Every control given one of
 * them therefore shares it, and a change made through one control shows on all of them.
 */
namespace BelveTro.ControlPanel.Components.BuiltInFormatters
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Infragistics.Win.Misc;
	using Components.BuiltInFormatters;
	using FormatterInterfaces;
	using Infragistics.Win; 
		
	public class Utils 
	{
		public static DesignArea DesignArea
		{
			get
			{
				// Constructing the form runs its InitializeComponent, which loads the tracker
				// bitmaps from resources. Nothing here shows the form.
				if(_designArea == null)
					_designArea = new DesignArea();
				return _designArea;
			}
		}

		public static Infragistics.Win.Appearance BlueAppearance 
		{
			get
			{
				
				// BlueAppearance is not used by any formatter in these files. The formatters shown
				// here use WhiteAppearance.
				if (_blueAppearance == null)
				{
					_blueAppearance = new Infragistics.Win.Appearance();
					_blueAppearance.BackColor = System.Drawing.Color.FromArgb(65, 88, 131);
					_blueAppearance.ForeColor = System.Drawing.Color.White;
					_blueAppearance.TextHAlign = HAlign.Left;
				}

				return _blueAppearance;
			}		
		}


		public static Infragistics.Win.Appearance WhiteAppearance
		{
			get
			{
				if (_whiteAppearance == null)
				{
					_whiteAppearance = new Infragistics.Win.Appearance();
					_whiteAppearance.BackColor =  System.Drawing.Color.White;
					_whiteAppearance.ForeColor = System.Drawing.Color.Black;
					_whiteAppearance.TextHAlign = HAlign.Left;
				}

				return _whiteAppearance;
			}
		}

		public static System.Drawing.Font Myriad10Font
		{
			get
			{	if (_myriad10Font == null)
					_myriad10Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
				return _myriad10Font;
			}
		}

		private static Infragistics.Win.Appearance _blueAppearance;
		private static Infragistics.Win.Appearance _whiteAppearance;
		private static System.Drawing.Font _myriad10Font;
		private static DesignArea _designArea;
	}

}
