/*
 * Declares the Kernel32 WideCharToMultiByte import, which converts a UTF-16 string to multibyte
 * bytes, plus constants for the ANSI code page and the no-best-fit flag.
 */
using System;
using System.Runtime.InteropServices;

namespace CommonHelpers
{
    internal static class Win32
    {
        public const uint CP_ACP = 0;
        public const uint WC_NO_BEST_FIT_CHARS = 1024;

        [DllImport("Kernel32.dll", EntryPoint = "WideCharToMultiByte", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int WideCharToMultiByte(uint codePage, uint dwFlags, string wideCharStr, int cchWideChar, byte[] multiByteStrBuff, int cbMultiByte, IntPtr ipDefaultChar, out int usedDefaultChar);
    }
}
