/*
 * The contract each formatter implements to style a given control for a theme and a format type.
 */
namespace FormatterInterfaces
{
	public interface IControlFormatter
	{
		void FormatControl(object ControlToFormat, string Theme, string FormatType);
	}
}
