/*
 * Holds the theme name that FormatPainter passes to formatter lookup and to FormatControl.
 */
namespace BelveTro.ControlPanel.Components
{
	public class Settings
	{
		public string ThemeName;
	}
}
