namespace BelveTro.ControlPanel.Components
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Reflection;
	using FormatterInterfaces;

	//
	// Class that represents our type manager
	//
	public class FormatManager
	{
		private System.Collections.ArrayList _formatters;

		private static FormatManager _registry;

		public FormatManager()
		{
			
		}

		/// <summary>
		/// Single shared instance created on first use; its list stays null until LoadFixedModules
		/// or LoadModules runs.
		/// </summary>
		public static FormatManager Registry
		{
			get
			{
				if (_registry == null)
					_registry = new FormatManager();
				return _registry;
			}
		}


		//
		// This method loads built-in formatter modules
		//
		public void LoadFixedModules()
		{
			// load all built in providers
			_formatters = new ArrayList();
			// Add the fixed formatters
			AddFormatter(typeof(Components.BuiltInFormatters.TextFormatter));
			AddFormatter(typeof(Components.BuiltInFormatters.ComboFormatter));
			AddFormatter(typeof(Components.BuiltInFormatters.ButtonFormatter));
			AddFormatter(typeof(Components.BuiltInFormatters.TrackerFormatter));
		}

		//
		// This method actually loads all formatter modules from .dll files located
		// in the current directory
		//
		public void LoadModules()
		{
			_formatters = new ArrayList();

			// Resolved against the process's current directory; the list was replaced, so only
			// formatters found in this scan remain.
			DirectoryInfo appDir = new DirectoryInfo("." + 
				Path.DirectorySeparatorChar);

			// iterate all .dll files in the local directory
			foreach (FileInfo dll in appDir.GetFiles("*.dll"))
			{
				// and load all IControlFormatter implementations
				foreach (Type formatterType in GetTypesFromAssembly(dll.FullName, typeof(IControlFormatter)))
					AddFormatter(formatterType);
			}
		}

		//
		// This method adds a formatter instance for each formatter plugin
		// attribute declared on the FormatterType
		//
		private void AddFormatter(Type FormatterType)
		{
			// Any failure, such as no public parameterless constructor, skips the rest of this
			// type; entries already added stay.
			try
			{
			
				// load all attributes that are FormatterPlugin
				Object[] attributes = FormatterType.GetCustomAttributes
					(typeof(FormatterPluginAttribute),
					false);
			
				foreach (FormatterPluginAttribute attribute in attributes)
				{
				
					IControlFormatter formatterInstance;
					// One instance per attribute, so TextFormatter with two attributes gets two
					// separate instances.
					formatterInstance = FormatterType.GetConstructor(new Type[] {}).
						Invoke(new object[] { }) as IControlFormatter;

					LoadedFormatter lfmt = new LoadedFormatter();
					lfmt.Formatter = formatterInstance;
					lfmt.Theme = attribute.SupportedTheme;
					lfmt.FormatType = attribute.FormatType;
					lfmt.SupportedControl = attribute.SupportedControl;

					_formatters.Add(lfmt);
				
				} // end attribute enumeration

			}
			catch
			{}
		}

		private Type[] GetTypesFromAssembly(string AssemblyFile, Type TypeToGet)
		{
			ArrayList typeList = new ArrayList();

			// Files that fail to load or resolve their types yield no formatters.
			Type[] exportedTypes;
			try
			{
				exportedTypes = Assembly.LoadFile(AssemblyFile).GetTypes();
			}
			catch
			{
				return new Type[0];
			}

			foreach (Type type in exportedTypes)
				if ((type.GetConstructor(new Type[] {}) != null) && (type.GetInterface(TypeToGet.FullName) != null))
					typeList.Add(type);

			Type[] retval = new Type[typeList.Count];
			typeList.CopyTo(retval);

			return retval;
		}

		//
		// This method retrieves a control formatter pointer
		//
		public IControlFormatter GetFormatterForControl(Type ControlToFormat, string Theme, string FormatType)
		{
			// this goes through the loaded formatters
			foreach (LoadedFormatter lfmt in _formatters)
			{
			
				// control supported ?
				if (CanFormatControl(ControlToFormat, lfmt.SupportedControl) &&
					Theme == lfmt.Theme &&
					FormatType == lfmt.FormatType)
				{
					return lfmt.Formatter;
				}

			}

			return null;
		}

		//
		// This method returns theme names of loaded formatters
		//
		public ArrayList SupportedThemes
		{
			get
			{
				ArrayList themeList = new ArrayList();
				foreach(LoadedFormatter lfmt in _formatters)
				{
					if (!themeList.Contains(lfmt.Theme))
						themeList.Add(lfmt.Theme);
				}
				return themeList;
			}
		}

		//
		// This method gets a formatter instance for a control
		//
		public IControlFormatter FindFormatter(Type ControlToFormat, string FormatType, string Theme)
		{

			foreach (LoadedFormatter lfmt in _formatters)
			{
				// First match in registration order wins; the control may be SupportedControl or
				// derive from it. Null when nothing matches.
				if (lfmt.FormatType == FormatType &&
					lfmt.Theme == Theme &&
					CanFormatControl(ControlToFormat, lfmt.SupportedControl))
				{
					return lfmt.Formatter;
				}
			}

			return null;
		}

		//
		// What format types are supported for this control ?
		//
		public ArrayList GetSupportedFormatTypes(Type ControlToFormat)
		{
			ArrayList types = new ArrayList();

			// Theme is ignored, so a format type registered under several themes appears once per
			// theme. UltraTextEditor yields FilePicker and DirectoryPicker.
			foreach (LoadedFormatter lfmt in _formatters)
			{
				if (CanFormatControl(ControlToFormat, lfmt.SupportedControl))
				{
					types.Add(lfmt.FormatType);
				}
			}

			return types;
		}

		private static bool CanFormatControl(Type ControlToFormat, Type supportedControl)
		{
			return ControlToFormat.IsSubclassOf(supportedControl) ||
				ControlToFormat == supportedControl;
		}

		//
		// A structure that represents our formatter
		//
		private class LoadedFormatter
		{
			public IControlFormatter Formatter;
			public string Theme;
			public string FormatType;
			public Type SupportedControl;
		}
		}
}
