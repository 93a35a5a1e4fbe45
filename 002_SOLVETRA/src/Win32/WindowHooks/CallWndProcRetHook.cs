using System;
using System.Runtime.InteropServices;

namespace SOLVETRA.Win32.WindowHooks
{
	public class CallWndProcRetHook : IDisposable
	{
		private struct MsgDefault
		{
			public IntPtr m_WParam;
			public IntPtr m_LParam;

			private MsgDefault(IntPtr m_WParam, IntPtr m_LParam)
			{
				this.m_WParam = m_WParam;
				this.m_LParam = m_LParam;
			}
		}

		public enum WindowsMessages
		{
			Moving = 0x0216,
			WindowPosChanging = 0x0046,
			WindowPosChanged = 0x0047,
			Close = 0x0010,
			Destroy = 0x0002,
		}

		private struct MsgMoving
		{
			public Int32 left;
			public Int32 top;
			public Int32 right;
			public Int32 bottom;

			private MsgMoving(int left, int top, int right, int bottom)
			{
				this.left = left;
				this.top = top;
				this.right = right;
				this.bottom = bottom;
			}
		}
		/// <summary>
		/// Fields are read in declaration order by PtrToStructure, so order and types must not
		/// change.
		/// </summary>
		private struct MsgWindowPosChanging
		{
			public IntPtr hWnd;
			public IntPtr hWndInsertAfter;
			public int x;
			public int y;
			public int cx;
			public int cy;
			public UInt32 flags;
			private MsgWindowPosChanging(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, UInt32 flags)
			{
				this.hWnd = hWnd;
				this.hWndInsertAfter = hWndInsertAfter;
				this.x = x;
				this.y = y;
				this.cx = cx;
				this.cy = cy;
				this.flags = flags;
			}
		}
		/// <summary>
		/// Same layout as MsgWindowPosChanging; keep both identical to the native structure.
		/// </summary>
		public struct MsgWindowPosChanged
		{
			public IntPtr hWnd;
			public IntPtr hWndInsertAfter;
			public int x;
			public int y;
			public int cx;
			public int cy;
			public UInt32 flags;
			private MsgWindowPosChanged(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, UInt32 flags)
			{
				this.hWnd = hWnd;
				this.hWndInsertAfter = hWndInsertAfter;
				this.x = x;
				this.y = y;
				this.cx = cx;
				this.cy = cy;
				this.flags = flags;
			}
		}

		public delegate void CloseEvent(object in_Sender, IntPtr in_Handle);
		public event CloseEvent OnClose;

		public delegate void DestroyEvent(object in_Sender, IntPtr in_Handle);
		public event DestroyEvent OnDestroy;

		public delegate void MovingEvent(object in_Sender, IntPtr in_Handle, System.Drawing.Rectangle newPos);
		public event MovingEvent OnMoving;

		public delegate void WindowPosChangingEvent(object in_Sender, IntPtr in_Handle, IntPtr in_hWnd, IntPtr in_hWndInsertAfter, System.Drawing.Rectangle newPos, UInt32 flags);
		public event WindowPosChangingEvent OnWindowPosChanging;
		public delegate void WindowPosChangedEvent(object in_Sender, IntPtr in_Handle, IntPtr in_hWnd, IntPtr in_hWndInsertAfter, System.Drawing.Rectangle newPos, UInt32 flags);
		public event WindowPosChangedEvent OnWindowPosChanged;

		private IntPtr m_WindowHandle = new IntPtr(0);
		/// <summary>
		/// -1 means no hook is installed; Dispose relies on this.
		/// </summary>
		private int m_HookHandle = -1;

		public CallWndProcRetHook(IntPtr windowHandle)
		{
			Initialize(windowHandle);
		}
		public CallWndProcRetHook(string in_WindowName)
		{
			// A null class name makes FindWindow match by title only.
			IntPtr hwnd = new IntPtr(DLLImports.FindWindow(null, in_WindowName));
			// A zero handle means no window has that title.
			if (hwnd == new IntPtr(0))
			{
				throw new Exception("Konnte Fenster nicht finden!");
			}
			else
			{
				Initialize(hwnd);
			}
		}

		private void Callback(int in_HookHandle, int in_Code, IntPtr in_Hwnd, IntPtr in_LParam)
		{
			// Any code not listed in WindowsMessages falls to the default branch and is ignored.
			WindowsMessages windowsMessage = (WindowsMessages)in_Code;

			switch (windowsMessage)
			{
				case WindowsMessages.Close:
					if (OnClose != null)
					{
						OnClose(this, in_Hwnd);
					}
					break;

				case WindowsMessages.Destroy:
					if (OnDestroy != null)
					{
						OnDestroy(this, in_Hwnd);
					}
					break;

				case WindowsMessages.Moving:
					if (OnMoving != null)
					{
						// lParam is read as a RECT only when a handler is attached, so nothing is
						// marshalled for unwatched messages.
						MsgMoving msg = (MsgMoving)Marshal.PtrToStructure(in_LParam, typeof(MsgMoving));
						// RECT gives edges, Rectangle wants a size: left 100, right 400 becomes
						// width 300, and top and bottom give the height the same way.
						OnMoving(this, in_Hwnd, new System.Drawing.Rectangle(msg.left, msg.top, msg.right - msg.left, msg.bottom - msg.top));
					}
					break;
				case WindowsMessages.WindowPosChanging:
					if (OnWindowPosChanging != null)
					{
						MsgWindowPosChanging msg = (MsgWindowPosChanging)Marshal.PtrToStructure(in_LParam, typeof(MsgWindowPosChanging));
						// cx and cy are already width and height, so they go straight into the
						// Rectangle.
						OnWindowPosChanging(this, in_Hwnd, msg.hWnd, msg.hWndInsertAfter, new System.Drawing.Rectangle(msg.x, msg.y, msg.cx, msg.cy), msg.flags);
					}
					break;
				case WindowsMessages.WindowPosChanged:
					if (OnWindowPosChanged != null)
					{
						MsgWindowPosChanged msg = (MsgWindowPosChanged)Marshal.PtrToStructure(in_LParam, typeof(MsgWindowPosChanged));
						OnWindowPosChanged(this, in_Hwnd, msg.hWnd, msg.hWndInsertAfter, new System.Drawing.Rectangle(msg.x, msg.y, msg.cx, msg.cy), msg.flags);
					}
					break;
				default:
					break;
			}
		}

		private void Initialize(IntPtr windowHandle)
		{
			// BaseHookInterface must be initialized before any watcher is constructed, otherwise
			// this throws.
			if (!BaseHookInterface.IsInitialized)
			{
				throw new Exception("WindowsHooks ist nicht initialisiert!");
			}
			m_WindowHandle = windowHandle;
			m_HookHandle = BaseHookInterface.InstallHookByWindowHandle(BaseHookInterface.HookType.CallWndProcRet, m_WindowHandle, new BaseHookInterface.HookProc(Callback));
			// A negative handle from InstallHookByWindowHandle means the hook was not set.
			if (m_HookHandle < 0)
			{
				throw new Exception("Konnte Hook nicht setzen!");
			}
		}
		public void Dispose()
		{
			// Resetting the handle to -1 makes a second Dispose do nothing.
			if (m_HookHandle >= 0)
			{
				BaseHookInterface.RemoveHook(m_HookHandle);
				m_HookHandle = -1;
				m_WindowHandle = new IntPtr(0);
			}
		}
	}
}
