/*
 * Declares user32 calls that read a window's screen rectangle and change its show state;
 * SetLastError lets callers read the Win32 error after a false return.
 */
using System;
using System.Runtime.InteropServices;

namespace PlanBrowser
{
    internal static class Win32Utils
    {
        [DllImport("user32.dll", EntryPoint = "GetWindowRect", SetLastError = true)]
        internal static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);

        [DllImport("user32.dll", EntryPoint = "ShowWindow", SetLastError = true)]
        internal static extern bool ShowWindow(IntPtr hWnd, CmdShow cmdShow);
    }
}
