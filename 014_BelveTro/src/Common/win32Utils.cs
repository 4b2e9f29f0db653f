/*
 * Declares three user32 functions for reading a window's screen rectangle, changing its show state
 * and raising it to the top, with the RECT and CmdShow types they take.
 */
using System;
using System.Runtime.InteropServices;

namespace BelveTro.Common
{
    /// <summary>
    /// Windows hukanje
    /// </summary>
    public static class Win32Utils
    {
        /// <summary>
        /// SetLastError lets callers read the Win32 error code with Marshal.GetLastWin32Error after
        /// a false return.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool ShowWindow(IntPtr hWnd, CmdShow cmdShow);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool BringWindowToTop(IntPtr hWnd);
    }

    /// <summary>
    /// Fields follow the Win32 RECT order, which the default sequential struct layout keeps for
    /// marshalling.
    /// </summary>
    public struct RECT
    {
        internal int Left;
        internal int Top;
        internal int Right;
        internal int Bottom;
    }

    public enum CmdShow
    {
        SW_HIDE = 0,
        SW_NORMAL = 1,
        SW_SHOWMINIMIZED = 2,
        SW_SHOWMAXIMIZED = 3,
        SW_SHOWNOACTIVATE = 4,
        SW_SHOW = 5,
        SW_MINIMIZE = 6,
        SW_SHOWMINNOACTIVE = 7,
        SW_SHOWNA = 8,
        SW_RESTORE = 9,
        SW_SHOWDEFAULT = 10,
        SW_MAX = 11
    }
}
