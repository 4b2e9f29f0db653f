/*
 * Declares P/Invoke entry points into user32.dll for finding dialog controls, sending window
 * messages, bringing a window forward or restoring it from minimized, and managing the text caret.
 */
using System;
using System.Runtime.InteropServices;

namespace BelveTro.Common.Win32
{
    internal class User32
    {
        [DllImport("user32.dll")]
        internal static extern IntPtr GetDlgItem(IntPtr hDlg, int nControlID);

        /// <summary>
        /// SendMessage is overloaded by message enum type (WM, HDM, LVM, EM) and by lParam shape,
        /// so the marshaller passes either a plain int or a pointer to the given struct, as each
        /// message needs.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern int SendMessage(IntPtr hWnd, WM msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        internal static extern int SendMessage(IntPtr hWnd, HDM msg, int wParam, int lParam);

        /// <summary>
        /// Ref structs are passed by pointer, so the target control can read or fill them in place,
        /// as with header items, rectangles or list-view hit tests.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern int SendMessage(IntPtr hWnd, HDM msg, int wParam, ref HDITEM hditem);

        [DllImport("user32.dll")]
        internal static extern int SendMessage(IntPtr hWnd, LVM msg, int wParam, ref RECT rect);

        [DllImport("user32.dll")]
        internal static extern int SendMessage(IntPtr hWnd, LVM msg, int wParam, ref LVHITTESTINFO hitTestInfo);

        [DllImport("user32.dll")]
        internal static extern int SendMessage(IntPtr hWnd, HDM msg, int wParam, ref RECT rect);

        [DllImport("user32.dll")]
        internal static extern int SendMessage(IntPtr hWnd, EM msg, SCF wParam, ref CHARFORMAT2 fmt);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int SendMessage(
                        IntPtr hWnd,      // handle to destination window
                        WM msg,       // message
                        int wParam,       // handle to sending window
                        [In] ref COPYDATASTRUCT lParam);  // datastructure   

        [DllImport("user32.dll")]
        internal static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// ShowWindowAsync posts the show request without waiting for the target window's thread to
        /// handle it.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern bool ShowWindowAsync(IntPtr hWnd, SW cmdShow);

        [DllImport("user32.dll")]
        internal static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern bool OpenIcon(IntPtr hWnd);

        /// <summary>
        /// SetLastError lets callers read Marshal.GetLastWin32Error after one of the caret
        /// functions returns false.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool CreateCaret(IntPtr hWnd, IntPtr hBitmap, int nWidth, int nHeight);

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool ShowCaret(IntPtr hWnd);

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool DestroyCaret();

    }
}
