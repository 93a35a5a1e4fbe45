using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SOLVETRA.Debug;

namespace SOLVETRA.Win32.WindowHooks
{
	/// <summary>
	/// Hooks the thread that owns a window and passes that window's messages to a HookProc.
	/// Hooks are set without a module handle, so Windows accepts only threads of this process; for
	/// a window of another process the install fails.
	/// </summary>
	public class BaseHookInterface
	{
		/// <summary>
		/// Values are the WH_* ids of SetWindowsHookEx.
		/// </summary>
		public enum HookType
		{
			CallWndProcRet = 12
		}

		/// <summary>
		/// code is the message, hwnd the hooked window and lParam the message's lParam.
		/// </summary>
		public delegate void HookProc(int hookHandle, int code, IntPtr hwnd, IntPtr lParam);

		/// <summary>
		/// CWPRETSTRUCT, which lParam points to in a WH_CALLWNDPROCRET hook.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct CWPRETSTRUCT
		{
			public IntPtr lResult;
			public IntPtr lParam;
			public IntPtr wParam;
			public uint message;
			public IntPtr hwnd;
		}

		private class InstalledHook
		{
			public IntPtr Hook;
			public IntPtr Window;
			public HookProc Proc;
			/// <summary>
			/// Held here while the hook is installed, so the garbage collector does not free the
			/// function pointer Windows calls.
			/// </summary>
			public DLLImports.HookProcedure NativeProc;
		}

		private static Dictionary<int, InstalledHook> hooks = new Dictionary<int, InstalledHook>();
		private static int nextHookHandle = 0;
		private static object hookLockObject = new object();
		private static bool isInitialized = Bind();

		/// <summary>
		/// True when the hook entries of user32 could be bound.
		/// </summary>
		public static bool IsInitialized
		{
			get { return isInitialized; }
		}

		private static bool Bind()
		{
			try
			{
				Marshal.Prelink(typeof(DLLImports).GetMethod("SetWindowsHookEx"));
				Marshal.Prelink(typeof(DLLImports).GetMethod("UnhookWindowsHookEx"));
				Marshal.Prelink(typeof(DLLImports).GetMethod("CallNextHookEx"));
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Returns the handle of the installed hook, or -1 when it could not be set.
		/// </summary>
		public static int InstallHookByWindowHandle(HookType hookType, IntPtr windowHandle, HookProc hookProc)
		{
			lock (hookLockObject)
			{
				try
				{
					IntPtr processId;
					uint threadId = DLLImports.GetWindowThreadProcessId(windowHandle, out processId);
					// Thread id 0 means the handle names no window.
					if (threadId == 0) return -1;

					int hookHandle = nextHookHandle++;
					InstalledHook hook = new InstalledHook();
					hook.Window = windowHandle;
					hook.Proc = hookProc;
					hook.NativeProc = delegate(int code, IntPtr wParam, IntPtr lParam) { return Dispatch(hookHandle, hook, code, wParam, lParam); };
					hook.Hook = DLLImports.SetWindowsHookEx((int)hookType, hook.NativeProc, IntPtr.Zero, threadId);
					if (hook.Hook == IntPtr.Zero) return -1;

					hooks.Add(hookHandle, hook);
					return hookHandle;
				}
				catch (Exception ex)
				{
					Log.Write(ex);
				}
			}
			return -1;
		}

		public static bool RemoveHook(int hookHandle)
		{
			lock (hookLockObject)
			{
				InstalledHook hook;
				if (!hooks.TryGetValue(hookHandle, out hook)) return false;
				hooks.Remove(hookHandle);
				return DLLImports.UnhookWindowsHookEx(hook.Hook);
			}
		}

		/// <summary>
		/// A negative code must go straight to the next hook; only messages of the hooked window
		/// reach the HookProc.
		/// </summary>
		private static IntPtr Dispatch(int hookHandle, InstalledHook hook, int code, IntPtr wParam, IntPtr lParam)
		{
			if (code >= 0)
			{
				CWPRETSTRUCT msg = (CWPRETSTRUCT)Marshal.PtrToStructure(lParam, typeof(CWPRETSTRUCT));
				if (msg.hwnd == hook.Window)
				{
					// An exception must not unwind into the native caller.
					try
					{
						hook.Proc(hookHandle, (int)msg.message, msg.hwnd, msg.lParam);
					}
					catch (Exception ex)
					{
						Log.Write(ex);
					}
				}
			}
			return DLLImports.CallNextHookEx(hook.Hook, code, wParam, lParam);
		}
	}
}
