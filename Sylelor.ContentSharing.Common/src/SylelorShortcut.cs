using System;
using System.IO;
using IWshRuntimeLibrary;
namespace Sylelor.ContentSharing.Common
{
	/// <summary>
	/// Summary description for SylelorShortcut.
	/// </summary>
	public class SylelorShortcut
	{
		/// <summary>
		/// Builds a .lnk through the Windows Script Host shell object. The file name comes from
		/// Library.SylelorShortcut, not from the name parameter.
		/// </summary>
		public static void CreateShortcut(
            string folder, // Target folder.
            string name, // Shortcut's name.
			string target, // Target.
			string description, // Shortcut description.
			string icon,int windowsStyle ,string targetFolder,
            string resourceFolder)
        {
			
					//Windows Script Host Shell Object
				    string filename = System.IO.Path.Combine (folder, Library.SylelorShortcut);
				
			// Any failure, from COM creation to Save, is swallowed, so the caller gets no sign
			// that no shortcut was written.
			try
			{		
				
                IWshRuntimeLibrary.WshShellClass wshShell =
                    new IWshRuntimeLibrary.WshShellClass();
                IWshRuntimeLibrary.IWshShortcut shortcut =
                    (IWshRuntimeLibrary.IWshShortcut)wshShell.CreateShortcut(filename);
				shortcut.TargetPath=target;
                shortcut.WorkingDirectory=targetFolder;
				shortcut.Description= description;
				// The icon is looked up as a file under resourceFolder.
				shortcut.IconLocation=System.IO.Path.Combine(resourceFolder,icon);
				shortcut.WindowStyle= windowsStyle;
				shortcut.Save();
				
			}
			catch( Exception ex) { }			
					
		}

		/// <summary>
		/// Returns the target of an existing shortcut.
		/// </summary>
		public static string GetShortcutTarget (string shortcutPath)
		{
			try
			{
				IWshRuntimeLibrary.WshShellClass wshShell =
					new IWshRuntimeLibrary.WshShellClass();
				IWshRuntimeLibrary.IWshShortcut shortcut =
					(IWshRuntimeLibrary.IWshShortcut)wshShell.CreateShortcut(shortcutPath);
				return shortcut.TargetPath;
			}
			catch
			{
				// On any failure the input path itself is returned, so the caller gets a non-null
				// string either way.
				return shortcutPath;
			}
		}
		public static void DeleteShortcut(string folder,string name)
		{
			try
			{
				// The name is given without extension, so ".lnk" is appended here. A missing file
				// or any delete failure is silently ignored.
				string filename = System.IO.Path.Combine(folder, name + ".lnk");
				FileInfo fileInfo =new FileInfo(filename);
				if(fileInfo.Exists)
				{
					fileInfo.Delete();
				}
			}
			catch{}
		}
	}

}
