/*
 * An extender provider that adds a FormatType property to controls and applies a registered
 * formatter when the property is set. Both constructors load the built-in formatters into the
 * shared FormatManager registry. CanExtend offers the property only to controls with at least one
 * format type. Setting a value checks it at design time, looks up a formatter for the theme held
 * in the static FormatSettings, and runs that formatter when the value changes. The chosen types
 * are kept per control in a hashtable.
 */
namespace BelveTro.ControlPanel.Components
{
	using System.ComponentModel;
	using System;
	using System.Collections;
	using Components.BuiltInFormatters;
	using System.Windows.Forms;
	using FormatterInterfaces;

	[ProvideProperty("FormatType", typeof(System.Windows.Forms.Control))]
	public class FormatPainter : Component, IExtenderProvider
	{
		Container components = null;
		private Hashtable _formatTypes = new Hashtable();
		/// <summary>
		/// Shared by all FormatPainter instances. FindFormatter matches only when ThemeName equals
		/// a registered theme such as ControlPanel, so ThemeName must be set before a runtime
		/// format type is applied.
		/// </summary>
		private static Settings _formatSettings;

		public FormatPainter(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();

			// LoadFixedModules replaces the registry's list, so each new FormatPainter reloads the
			// four built-in formatters into the one shared registry.
			FormatManager.Registry.LoadFixedModules();
		}

		public FormatPainter()
		{
			InitializeComponent();

			FormatManager.Registry.LoadFixedModules();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		} 

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		#region IExtenderProvider Members

		public bool CanExtend(object extendee)
		{
			// The format types are gathered across every theme, so a control can be offered the
			// property even when nothing supports it under the current theme.
			if (FormatManager.Registry.GetSupportedFormatTypes(extendee.GetType()).Count > 0)
				return true;

			return false;
		}

		#endregion

		#region FormatType property

		[Description("Tip kontrole za formatiranje.")]
		[System.ComponentModel.Category("Format painter")]
		public string GetFormatType(object ControlToFormat)
		{
			// Returns null for a control with no stored type, for example after
			// SetFormatType(control, null).
			if (_formatTypes.Contains(ControlToFormat))
				return _formatTypes[ControlToFormat].ToString();
			else
				return null;
		}

		public static Settings FormatSettings
		{
			get
			{
				if (_formatSettings == null)
				_formatSettings = new Settings();
				return _formatSettings;
			}
		}

		public void SetFormatType(object ControlToFormat, string FormatType)
		{
		
			// A null value only clears the stored entry. It does not undo formatting already
			// applied.
			if (FormatType == null)
			{
				_formatTypes.Remove(ControlToFormat);
				return;
			}
			
			if (DesignMode)
			{
				ArrayList supportedTypes;

				supportedTypes = FormatManager.Registry.GetSupportedFormatTypes(ControlToFormat.GetType());
				if (supportedTypes.Contains(FormatType))
				{
					// At design time a valid value is only stored and the method returns here, so
					// no formatter runs in the designer.
					_formatTypes[ControlToFormat] = FormatType;
					return;
				}
				else
				{
					string[] types;
					string errMessage;
					// For an UltraTextEditor with only the built-in formatters, supportedTypes
					// holds FilePicker and DirectoryPicker, and the message lists both, one per
					// line.
					if (supportedTypes.Count > 0)
					{
						errMessage = "Format nije jedan od mogucih za taj tip kontrole.\r\n\r\n";
						errMessage += "Podrzani tipovi su:\r\n";

						types = new string[supportedTypes.Count];
						supportedTypes.CopyTo(types);

						errMessage += string.Join("\r\n", types);
						errMessage += "\r\n";
					}
					else
					{
						errMessage = "Kontrola ne podrzava nijedan format pod trenutno odredjenom temom.";
					}

					throw new System.ArgumentOutOfRangeException("FormatType", errMessage);

				} // if FormatType is in the list of supported types for the control

			}

			IControlFormatter fmt;

			fmt = FormatManager.Registry.FindFormatter(ControlToFormat.GetType(), FormatType, FormatSettings.ThemeName);

			// The cast gives null when a control has no entry. Formatting runs only when the
			// stored type differs, so setting the same value again does nothing.
			if ((string)_formatTypes[ControlToFormat] != FormatType)
			{
				_formatTypes[ControlToFormat] = FormatType;
				fmt.FormatControl(ControlToFormat, FormatSettings.ThemeName, FormatType);
			}
		}

		#endregion
	}

}
