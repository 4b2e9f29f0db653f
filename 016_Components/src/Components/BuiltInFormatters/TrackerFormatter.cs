/*
 * Formats a Tracker for the ControlPanel theme by copying the four bitmaps and the left and right
 * margins from the tracker on the shared Utils.DesignArea form, which is created on first use.
 * FormatType is never checked, while a wrong theme or control type throws NotImplementedException.
 */
using System;

namespace BelveTro.ControlPanel.Components.BuiltInFormatters
{
	using BelveTro.UI.TrackerControl;
	using FormatterInterfaces;

	[FormatterPlugin("ControlPanel", "Tracker", typeof(Tracker))]
	public class TrackerFormatter : IControlFormatter
	{
		public TrackerFormatter()
		{
		}

		#region IControlFormatter Members

		public void FormatControl(object ControlToFormat, string Theme, string FormatType)
		{
			if (Theme != "ControlPanel") throw new NotImplementedException("Ovaj formater ne podrzava tu temu");

			if (ControlToFormat is Tracker)
			{
				Tracker tr;
				tr = (Tracker)ControlToFormat;

				tr.LeftBitmap = Utils.DesignArea.tracker1.LeftBitmap;
				tr.RightBitmap = Utils.DesignArea.tracker1.RightBitmap;
				tr.CenterBitmap = Utils.DesignArea.tracker1.CenterBitmap;
				tr.TrackerBitmap = Utils.DesignArea.tracker1.TrackerBitmap;
				tr.LeftMargin = Utils.DesignArea.tracker1.LeftMargin;
				tr.RightMargin = Utils.DesignArea.tracker1.RightMargin;

			}
			else
				throw new NotImplementedException("Pogresan tip kontrole");
		}
		#endregion
	}
}
