/*
 * Imports DestroyIcon from User32.dll for releasing shell icon handles.
 */
using System;
using System.Runtime.InteropServices;

namespace MelroRen.RalvobexBrowser.Class
{
	public class User32
	{
		[DllImport("User32.dll")]
		public static extern int DestroyIcon(IntPtr hIcon);	
	}
}
