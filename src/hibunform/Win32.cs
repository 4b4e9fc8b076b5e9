/*
 * Declares native shell calls: SHGetFileInfo fills an SHFILEINFO with a path's icon handle, icon
 * index, attributes and names, and DestroyIcon frees an icon handle obtained that way.
 */
using System;
using System.Runtime.InteropServices;

namespace hibunform
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	struct SHFILEINFO
	{
		public IntPtr hIcon;
		public int iIcon;
		public uint dwAttributes;
		/// <summary>
		/// Inline fixed-length buffers keep the struct's marshaled size constant, which
		/// SHGetFileInfo is told through cbSizeFileInfo.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
		public string szDisplayName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
		public string szTypeName;
	}

	class Win32
	{
		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);

		[DllImport("user32.dll")]
		public static extern bool DestroyIcon(IntPtr hIcon);
	}
}
