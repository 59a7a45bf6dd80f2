/*
 * Exposes the Windows kernel32 Beep function, which takes a frequency in hertz and a duration in
 * milliseconds.
 */
using System.Runtime.InteropServices;

namespace CommonHelpers
{
    #region class Win32_Plus

    internal static class Win32_Plus
    {
        [DllImport("Kernel32.dll", EntryPoint = "Beep", ExactSpelling = true, SetLastError = true)]
        public static extern bool Beep(uint dwFreq, uint dwDuration);
    }

    #endregion
}
