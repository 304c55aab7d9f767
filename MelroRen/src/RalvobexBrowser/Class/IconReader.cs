using System.Drawing;
using System.Runtime.InteropServices;

namespace MelroRen.RalvobexBrowser.Class
{
	/// <summary>
	/// Wraps SHGetFileInfo to get the shell's icon for a file or folder, cloned into a managed
	/// Icon.
	/// </summary>
	public class IconReader
	{
		// Options to specify the size of icons to return.
		public enum IconSize
		{
			Large,	 // Specify large icon - 32 pixels by 32 pixels.
			Small    // Specify small icon - 16 pixels by 16 pixels.
		}

		// Options to specify whether folders should be in the open or closed state.
		public enum FolderType
		{
			Open,    // Specify open folder.
			Closed   // Specify closed folder.
		}
		
		// Returns an icon for a given file - indicated by the name parameter.
		public static Icon GetFileIcon( string name, IconSize size, bool linkOverlay )
		{
			// Create the ShellFileInfo structure.
			Shell32.SHFILEINFO shellFileInfo = new Shell32.SHFILEINFO();  

			// Set the file attribute flags.
			uint flags = Shell32.SHGFI_ICON | Shell32.SHGFI_USEFILEATTRIBUTES;

			// Test and add the link overlay flag to the file attribute flags.
			if( linkOverlay )
				flags += Shell32.SHGFI_LINKOVERLAY;

			// Check the size specified for return.
			if( IconReader.IconSize.Small == size )
				flags += Shell32.SHGFI_SMALLICON; // Add the small icon flag to the file attribute flags.
			else
				flags += Shell32.SHGFI_LARGEICON; // Add the large icon flag to the file attribute flags.

			// Get the file information.
			Shell32.SHGetFileInfo( name, Shell32.FILE_ATTRIBUTE_NORMAL, 
				ref shellFileInfo, (uint)Marshal.SizeOf( shellFileInfo ), flags );
         
			// Copy (clone) the returned icon to a new object, thus allowing us
			// to call DestroyIcon immediately
			Icon icon = (Icon)Icon.FromHandle( shellFileInfo.hIcon ).Clone();
			// Icon.FromHandle does not own the handle, so the clone must be made before the native
			// icon is destroyed.
			User32.DestroyIcon( shellFileInfo.hIcon ); // Cleanup	
			
			return icon;
		}

		// Return an icon for a given folder state and size.
		public static Icon GetFolderIcon( IconSize size, FolderType folderType )
		{
			uint flags = Shell32.SHGFI_ICON | Shell32.SHGFI_USEFILEATTRIBUTES;

			if( FolderType.Open == folderType )
				flags += Shell32.SHGFI_OPENICON; // Add the open icon flag to the file attribute flags.

			if( IconReader.IconSize.Small == size )
				flags += Shell32.SHGFI_SMALLICON; // Add the small icon flag to the file attribute flags.
			else
				flags += Shell32.SHGFI_LARGEICON; // Add the large icon flag to the file attribute flags.

			// Get the folder icon
			Shell32.SHFILEINFO shellFileInfo = new Shell32.SHFILEINFO();
			// With USEFILEATTRIBUTES and the directory attribute, no path is needed and the
			// generic folder icon is returned.
			Shell32.SHGetFileInfo( null, Shell32.FILE_ATTRIBUTE_DIRECTORY, ref shellFileInfo, 
				(uint)Marshal.SizeOf( shellFileInfo ), flags );
		
			// This result is discarded; only the cloned icon on the next line is kept.
			Icon.FromHandle( shellFileInfo.hIcon ); // Get the icon from the handle
			// Now clone the icon, so that it can be successfully stored in an ImageList
			Icon icon = (Icon)Icon.FromHandle( shellFileInfo.hIcon ).Clone(); 

			User32.DestroyIcon( shellFileInfo.hIcon ); // Cleanup

			return icon;
		}
	}
}
