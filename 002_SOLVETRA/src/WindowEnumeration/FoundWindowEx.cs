using System;

namespace SOLVETRA.WindowEnumeration
{
	/// <summary>
	/// A window met by a title search: its handle and its title as found, in original case.
	/// </summary>
	public class FoundWindowEx
	{
		private IntPtr handle;
		private string windowName;

		public FoundWindowEx(IntPtr handle, string title)
		{
			this.handle = handle;
			this.windowName = title;
		}

		public IntPtr Handle
		{
			get { return this.handle; }
		}

		public string WindowName
		{
			get { return this.windowName; }
		}
	}
}
