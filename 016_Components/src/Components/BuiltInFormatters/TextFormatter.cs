/*
 * Formats UltraTextEditor controls in the ControlPanel theme as directory or file pickers.
 * FormatControl first checks the theme and the control type, then applies the shared white
 * appearance, the shared font and a fixed height. It then adds a "..." button on the right whose
 * click opens a folder or file dialog and writes the chosen path into the editor's text. Any other
 * theme, control type or format type throws NotImplementedException.
 */
namespace BelveTro.ControlPanel.Components.BuiltInFormatters
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using FormatterInterfaces;
	using Infragistics.Win;
	using Infragistics.Win.UltraWinEditors;


	// Text box class
	[FormatterPlugin("ControlPanel", "FilePicker", typeof(UltraTextEditor))]
	[FormatterPlugin("ControlPanel", "DirectoryPicker", typeof(UltraTextEditor))]
	public class TextFormatter : IControlFormatter
	{
		public TextFormatter()
		{
		}

		#region IControlFormatter Members



		public void FormatControl(object ControlToFormat, string Theme, string FormatType)
		{
			if (Theme != "ControlPanel") throw new NotImplementedException("Ovaj formater ne podrzava tu temu");

			if (ControlToFormat is UltraTextEditor)
			{
				UltraTextEditor te;
				te = (UltraTextEditor)ControlToFormat;
				// The base styling runs before the switch, so an unsupported FormatType still
				// leaves the editor restyled when the exception is thrown.
				FormatTextEditor(te);

				switch (FormatType)
				{
					case "DirectoryPicker":
						FormatDirectoryPicker(te);
						break;
					case "FilePicker":
						FormatFilePicker(te);
						break;                        
					default:
						throw new NotImplementedException("Taj format nije podrzan za tu kontrolu.");
				}

			}
			else
				throw new NotImplementedException("Pogresan tip kontrole");
		}


		private void FormatDirectoryPicker(UltraTextEditor ControlToFormat)
		{
			EditorButton button = new EditorButton();
			button.Text = "...";
			ControlToFormat.ButtonsRight.Add(button);

			// The handler is attached on every call and is not detached here, so each call adds
			// one more button and one more click handler to the same editor.
			ControlToFormat.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(DirectoryPicker_EditorButtonClick);
		}

		/// <summary>
		/// The editor is taken from sender, so one handler serves any number of editors. Its
		/// current text seeds the folder dialog, and the text changes only when the user confirms
		/// with OK.
		/// </summary>
		private void DirectoryPicker_EditorButtonClick(object sender, EditorButtonEventArgs e)
		{
			UltraTextEditor editor;
			FolderBrowserDialog dlg;

			editor = (UltraTextEditor)sender;
			dlg = new FolderBrowserDialog();
			dlg.SelectedPath = editor.Text;
			if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				editor.Text = dlg.SelectedPath;
		}

		private void FormatFilePicker(UltraTextEditor ControlToFormat)
		{
			EditorButton button = new EditorButton();
			button.Text = "...";
			ControlToFormat.ButtonsRight.Add(button);

			ControlToFormat.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(FilePicker_EditorButtonClick);
		}

		private void FilePicker_EditorButtonClick(object sender, EditorButtonEventArgs e)
		{
			UltraTextEditor editor;
			OpenFileDialog dlg;

			editor = (UltraTextEditor)sender;
			dlg = new OpenFileDialog();
			// Unlike the folder picker, this dialog does not start from the editor's current text.
			// Only OK replaces the text with the full file name.
			if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				editor.Text = dlg.FileName;
		}

		private void FormatTextEditor(UltraTextEditor EditorToFormat)
		{
			EditorToFormat.Appearance = Utils.WhiteAppearance;
			EditorToFormat.Font = Utils.Myriad10Font;
			EditorToFormat.Height = 24;
		}


		#endregion
	}
}
