/*
 * Tags a formatter class with a theme, a format type and a supported control type. AllowMultiple
 * lets one class register several format types, and FormatManager creates a separate formatter
 * instance for each attribute.
 */
using System;
namespace FormatterInterfaces
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=true)]
	public class FormatterPluginAttribute : Attribute
	{
		#region Private data members

		private readonly string _supportedTheme;
		private readonly string _formatType;
		private readonly Type _supportedControl;

		#endregion

		#region Readonly properties

		public string SupportedTheme
		{
			get { return _supportedTheme; }
		}

		public string FormatType
		{
			get { return _formatType; }
		}

		public Type SupportedControl
		{
			get { return _supportedControl; }
		}

		#endregion

		public FormatterPluginAttribute(string SupportedTheme, string FormatType, Type SupportedControl)
		{
			_supportedTheme = SupportedTheme;
			_formatType = FormatType;
			_supportedControl = SupportedControl;
		}
	}
}
