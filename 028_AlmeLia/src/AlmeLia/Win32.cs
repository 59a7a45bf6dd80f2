/*
 * Holds Win32 constants and P/Invoke declarations: GetDeviceCaps indices for resolution, printable
 * area and physical offset, MessageBox style flags, a mouse message id, and imports for
 * TerminateProcess, GetDeviceCaps and MessageBox.
 */
using System;
using System.Runtime.InteropServices;

namespace AlmeLia {
    internal static class Win32 {
        public const int LOGPIXELSX = 88;
        public const int LOGPIXELSY = 90;
        public const int HORZRES = 8;
        public const int VERTRES = 10;
        public const int PHYSICALOFFSETX = 112;
        public const int PHYSICALOFFSETY = 113;

        // UINT values for MessageBox().
        public const UInt32 MB_SYSTEMMODAL = 0x0000_1000u;
        public const UInt32 MB_OK = 0x0000_0000u;
        public const UInt32 MB_ICONERROR = 0x0000_0010u;

        // Window messages.
        public const UInt32 WM_LBUTTONDOWN = 0x0201u;

        /// <summary>
        /// SetLastError lets the caller read Marshal.GetLastWin32Error after a false return;
        /// Boolean marshals as the four-byte Win32 BOOL.
        /// </summary>
        [DllImport("kernel32.dll", ExactSpelling = true, SetLastError = true)]
        public static extern Boolean TerminateProcess(
            IntPtr hProcess, UInt32 uExitCode);

        [DllImport("gdi32.dll", ExactSpelling = true)]
        public static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        /// <summary>
        /// Without ExactSpelling, CharSet.Unicode lets the marshaler bind the wide MessageBoxW
        /// entry point.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern int MessageBox(
            IntPtr hWnd, String strText, String strCaption, UInt32 uType);
    }
}
