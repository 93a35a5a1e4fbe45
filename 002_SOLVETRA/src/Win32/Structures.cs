/*
 * Mirrors native Win32 structures as nested value types for platform-invoke calls. Field order and
 * types follow the native layout, so the structures can be passed to unmanaged code. RECT converts
 * to and from System.Drawing.Rectangle, and several structures nest others: TOOLINFO and
 * WINDOWPLACEMENT hold RECT and POINTAPI fields, and INPUT holds MOUSEINPUT.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace SOLVETRA.Win32
{
    // This enforces the structures to be grouped
    // in a named section but they don't have to be
    // defined with the containing name, e.g. it would still
    // be Structure.RECT rather than Structure.STRUCTURES.RECT
    public class Structures
    {
        #region Structs
        /// <summary>
        /// Structures without a StructLayout attribute still marshal in declared field order,
        /// because C# structs default to sequential layout.
        /// </summary>
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;

            /// <summary>
            /// Native RECT stores edges, while Rectangle stores a size. Left 10, top 20, right 50
            /// and bottom 80 become a Rectangle at (10, 20) that is 40 by 60.
            /// </summary>
            public static implicit operator System.Drawing.Rectangle(RECT rect)
            {
                return new System.Drawing.Rectangle(rect.left, rect.top,
                        rect.right - rect.left, rect.bottom - rect.top);
            }

            /// <summary>
            /// Right and Bottom of a Rectangle are Left plus Width and Top plus Height, so
            /// converting back through the implicit operator returns the same rectangle.
            /// </summary>
            public RECT(System.Drawing.Rectangle in_oRectangle)
            {
                left = in_oRectangle.Left;
                right = in_oRectangle.Right;
                top = in_oRectangle.Top;
                bottom = in_oRectangle.Bottom;
            }
        }

        /// <summary>
        /// Used in tooltips.
        /// </summary>
        public struct NMHDR
        {
            public IntPtr hwndFrom;
            public int idFrom;
            public int code;
            public NMHDR(IntPtr handle, int id, int code)
            {
                hwndFrom = handle;
                idFrom = id;
                this.code = code;
            }
        }

        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;

            /// <summary>
            /// cbData is not derived from lpData here, so the caller sets the byte count. lpData is
            /// marshalled as a pointer to an ANSI string.
            /// </summary>
            public int cbData;

            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct ICONINFO
        {
            public bool fIcon;
            public Int32 xHotspot;
            public Int32 yHotspot;
            public IntPtr hbmMask;
            public IntPtr hbmColor;
        }

        /// <summary>
        /// This INPUT carries only the mouse form, so type plus the 24 bytes of MOUSEINPUT give a
        /// 28-byte structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct INPUT
        {
            public Int32 type;
            public MOUSEINPUT mi;
        }

        public struct LV_ITEM
        {
            public UInt32 mask;
            public Int32 iItem;
            public Int32 iSubItem;
            public UInt32 state;
            public UInt32 stateMask;

            public IntPtr pszText;
            public int cchTextMax;
            public Int32 iImage;
            public IntPtr lParam;
        }

        /// <summary>
        /// Explicit offsets place each four-byte field one after another from 0 to 20, which
        /// matches plain sequential order.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct MOUSEINPUT
        {
            [FieldOffset(0)]
            public Int32 dx;
            [FieldOffset(4)]
            public Int32 dy;
            [FieldOffset(8)]
            public Int32 mouseData;
            [FieldOffset(12)]
            public Int32 dwFlags;
            [FieldOffset(16)]
            public Int32 time;
            [FieldOffset(20)]
            public Int32 dwExtraInfo;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct PAINTSTRUCT
        {
            public IntPtr hdc;
            public uint erase;
            public int px, py, pw, ph;
            public uint restore, update;
            public uint reserved0, reserved1, reserved2, reserved3, reserved4, reserved5, reserved6, reserved7;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct POINTAPI
        {
            public int x, y;
        }

        /// <summary>
        /// As with TOOLINFO and WINDOWPLACEMENT, the leading size field must hold the structure's
        /// byte size, for example from Marshal.SizeOf, before the structure is passed.
        /// </summary>
        public struct SCROLLINFO
        {
            public uint cbSize;
            public uint fMask;
            public int nMin;
            public int nMax;
            public uint nPage;
            public int nPos;
            public int nTrackPos;
        }

        /// <summary>
        /// used in Tooltips.
        /// </summary>
        public struct TOOLINFO
        {
            public int cbSize;
            public int flags;
            public IntPtr hwnd;
            public IntPtr uId;
            public RECT rect;
            public IntPtr hinst;
            /// <summary>
            /// text is marshalled as a pointer to a string in the platform's default character set.
            /// </summary>
            [MarshalAs(UnmanagedType.LPTStr)]
            public string text;
            public IntPtr lparam;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct WINDOWPLACEMENT
        {
            public int length;
            public int flags;
            public int showCmd;
            public POINTAPI ptMinPosition;
            public POINTAPI ptMaxPosition;
            public RECT rcNormalPosition;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct WNDCLASS
        {
            public UInt32 style;
            /// <summary>
            /// The delegate is marshalled as a native function pointer. The managed delegate must
            /// stay referenced as long as the window class uses it, because the garbage collector
            /// does not track the native copy.
            /// </summary>
            [MarshalAs(UnmanagedType.FunctionPtr)]
            public WindowProc windowProc;
            public int clsExtra;
            public int wndExtra;
            public IntPtr instance;
            public IntPtr icon;
            public IntPtr cursor;
            public IntPtr background;
            [MarshalAs(UnmanagedType.LPStr)]
            public string menuName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string className;

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            public delegate UInt32 WindowProc(IntPtr windowHandle, UInt32 message, IntPtr wParam, IntPtr lParam);
        }
        #endregion
    }
}
