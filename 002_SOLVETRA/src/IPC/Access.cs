using System;
using System.Drawing;
using System.Text;
using SOLVETRA.Win32;

namespace SOLVETRA.IPC
{
	/// <summary>
	/// Reads and drives windows of any process through user32 messages.
	/// </summary>
	public class Access
	{
		private const int WM_GETTEXT = 0x000D;
		private const int WM_GETTEXTLENGTH = 0x000E;
		private const int WM_SYSCOMMAND = 0x0112;
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_LBUTTONUP = 0x0202;
		private const int MK_LBUTTON = 0x0001;
		private const int SC_CLOSE = 0xF060;
		private const uint GA_ROOT = 2;

		public static bool Visible(IntPtr hwnd)
		{
			return DLLImports.IsWindowVisible(hwnd);
		}

		/// <summary>
		/// Posts the command a click on the window's close button sends, so the window closes as
		/// if the user had clicked it.
		/// </summary>
		public static void CloseByClick(IntPtr hwnd)
		{
			DLLImports.PostMessage(hwnd, WM_SYSCOMMAND, (IntPtr)SC_CLOSE, IntPtr.Zero);
		}

		/// <summary>
		/// Reads the text with WM_GETTEXT, which also works for controls of other processes.
		/// </summary>
		public static string GetWindowTextAsString(IntPtr hwnd)
		{
			int length = DLLImports.SendMessage(hwnd, WM_GETTEXTLENGTH, IntPtr.Zero, IntPtr.Zero).ToInt32();
			StringBuilder text = new StringBuilder(length + 1);
			DLLImports.SendMessage(hwnd, WM_GETTEXT, (IntPtr)text.Capacity, text);
			return text.ToString();
		}

		/// <summary>
		/// Posts a left click to the centre of the control, optionally bringing its top-level
		/// window to the foreground first, then waits sleepAfterClick ms for the click to be
		/// handled.
		/// </summary>
		public static void ClickControl(IntPtr hwnd, bool setForeground, int sleepAfterClick)
		{
			if (setForeground)
			{
				DLLImports.SetForegroundWindow(DLLImports.GetAncestor(hwnd, GA_ROOT));
			}
			Rectangle client;
			DLLImports.GetClientRect(hwnd, out client);
			// Mouse messages carry the client position as y in the high word and x in the low word.
			IntPtr position = (IntPtr)(((client.Height / 2) << 16) | ((client.Width / 2) & 0xFFFF));
			DLLImports.PostMessage(hwnd, WM_LBUTTONDOWN, (IntPtr)MK_LBUTTON, position);
			DLLImports.PostMessage(hwnd, WM_LBUTTONUP, IntPtr.Zero, position);
			if (sleepAfterClick > 0)
			{
				System.Threading.Thread.Sleep(sleepAfterClick);
			}
		}
	}
}
