/*
 * Gets a bitmap of the shell icon for a file name through Win32 calls. For ".exe" it uses a fixed
 * Shell32.dll icon. Otherwise it follows the extension's key in HKEY_CLASSES_ROOT to its file-type
 * key and that key's DefaultIcon entry, falling back to another Shell32.dll icon when any step
 * finds nothing. BitmapFromIcon copies each icon into a managed bitmap and frees the native
 * handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using Microsoft.Win32;



namespace BelveTro.Common
{
	/// <summary>
	/// Summary description for ExtractIconClass.
	/// </summary>
	public class ExtractIconClass
	{

		[DllImport("Kernel32.dll")] 
		public static extern int GetModuleHandle(string lpModuleName);
		[DllImport("Shell32.dll")] 
		public static extern IntPtr ExtractIcon(Int32 hInst, string FileName, Int32 nIconIndex);	
		[DllImport("User32.dll")] 
		public static extern Int32 DestroyIcon(IntPtr hIcon);
	 
	 
		/// <summary>
		/// Returns Bitmap of Icon image.
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns type="Bitmap"></returns>
		public static Bitmap GetIconImage(string fileName)
		{
			int index = fileName.LastIndexOf(".");
			// The extension starts at the last '.' and includes the dot: "a.tar.gz" gives ".gz",
			// and a name with no dot gives an empty string. The comparison with ".exe" is
			// case-sensitive, so ".EXE" goes through the registry path.
			string fnExt = index >= 0 ? fileName.Remove(0, index) : String.Empty;
			Icon myIcon;

			if(fnExt == ".exe")
			{
				myIcon = GetSysIcon(2);
				return BitmapFromIcon(ref myIcon);
			}
			else
			{
				RegistryKey myReg = Registry.ClassesRoot.OpenSubKey(fnExt);
			
				//key of the default icon, e.g: <HKEY_CLASSES_ROOT\Word.Document.8\DefaultIcon>
				if (myReg != null && myReg.GetValue("") != null)
				{
					string regKeyValue = myReg.GetValue("").ToString();
					myReg = Registry.ClassesRoot.OpenSubKey(regKeyValue);
				
					if (myReg!=null)
					{
						myReg = myReg.OpenSubKey("DefaultIcon");
						if (myReg!=null && myReg.GetValue("") != null)
						{
							// The value is split at commas into a file path and an optional icon
							// index; with no comma the index is 0.
							string[] regVal = myReg.GetValue("").ToString().Split(',');
							myIcon = Icon.FromHandle(ExtractIcon(GetModuleHandle(String.Empty), regVal[0], regVal.Length > 1 ? Convert.ToInt32(regVal[1]) : 0));
							return BitmapFromIcon(ref myIcon);	
						}
							
					}
						
				}
			}
			
			myIcon = GetSysIcon(0);						//Default icon if no icon for filename was not found
			return BitmapFromIcon(ref myIcon);	

		}
	 
		public static Icon GetSysIcon(int icNo)
		{
			return Icon.FromHandle(ExtractIcon(GetModuleHandle(String.Empty), "Shell32.dll", icNo));
		}

		/// <summary>
		/// The bitmap is made before the icon is disposed and its handle destroyed, because an Icon
		/// created by Icon.FromHandle does not free the handle on Dispose.
		/// </summary>
		private static Bitmap BitmapFromIcon(ref Icon icon)
		{
			Bitmap bmp = icon.ToBitmap();
			IntPtr hIcon = icon.Handle;
			icon.Dispose();
			DestroyIcon(hIcon);
			return bmp;
		}
	}
}
