/*
 * Packs a numeric tag and a string for a WM_COPYDATA message, with the string marshalled as a
 * null-terminated ANSI pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace BelveTro.Common.Win32
{
    internal struct COPYDATASTRUCT
    {
        internal IntPtr dwData;
        internal int cbData;

        [MarshalAs(UnmanagedType.LPStr)]
        internal string lpData;

        internal COPYDATASTRUCT(int dwData, string data)
        {
            this.dwData = (IntPtr)dwData;
            // Length plus one counts the terminating null.
            this.cbData = data.Length + 1;
            this.lpData = data;
        }
    }
}
