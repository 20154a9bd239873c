/*
 * Declares P/Invoke bindings to GDI functions for copying pixels between device contexts: creating
 * a compatible memory DC, selecting an object into it, blitting with BitBlt, and releasing the
 * object and DC afterwards.
 */
using System;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
namespace ZalbeNex.GIS.Panorama.Core
{
    class Win32
    {

        /// <summary>
        /// SetLastError lets callers read the Win32 error code through Marshal.GetLastWin32Error
        /// after a call fails.
        /// </summary>
        [DllImport("Gdi32.dll", SetLastError = true)]
        public static extern int BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, uint dwRop);
        /// <summary>
        /// GDI raster-operation code for a straight source copy, passed as dwRop to BitBlt.
        /// </summary>
        public const int SRCCOPY = 0xCC0020;

        [DllImport("Gdi32.dll", SetLastError = true)]
        public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

        [DllImport("Gdi32.dll", SetLastError = true)]
        public static extern int DeleteDC(IntPtr hdc);

        [DllImport("Gdi32.dll", SetLastError = true)]
        public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        [DllImport("Gdi32.dll", SetLastError = true)]
        public static extern IntPtr DeleteObject(IntPtr hObject);
    }
}
