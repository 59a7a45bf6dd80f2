#nullable disable
#pragma warning disable 414
#pragma warning disable 8500

using System.Runtime.InteropServices;

namespace bratalio
{
    internal
    static class w32_core
    {
        /// <summary>
        /// -11 as an unsigned 32-bit value. GetStdHandle takes a DWORD, so the negative identifier
        /// is stored already wrapped.
        /// </summary>
        public const uint   STD_OUTPUT_HANDLE                      = 0xfffffff5; // -11 as just 'const int' needs "(uint)" cast
        public const uint   MB_ICONERROR                           = 0x00000010; // u_int
        public const uint   MB_YESNO                               = 0x00000004; // u_int
        public const uint   MB_SYSTEMMODAL                         = 0x00001000; // u_int
        public const uint   IDYES                                  = 6;
        /// <summary>
        /// Code page 0 selects the system ANSI code page for WideCharToMultiByte.
        /// </summary>
        public const uint   CP_ACP                                 = 0;
        /// <summary>
        /// Stops best-fit substitution, so characters that cannot be mapped become the default
        /// character instead of look-alikes.
        /// </summary>
        public const uint   WC_NO_BEST_FIT_CHARS                   = 0x00000400;
        /// <summary>
        /// Matches the Win32 INVALID_HANDLE_VALUE, all bits set, which GetStdHandle returns on
        /// failure.
        /// </summary>
        public static readonly nint INVALID_HANDLE_VALUE = -1;
    #pragma warning restore 8500

        // Retrieves the calling thread's last-error code value.
        //
        // SEE:         https://docs.microsoft.com/windows/win32/api/errhandlingapi/nf-errhandlingapi-getlasterror
        [DllImport("Kernel32.dll", ExactSpelling = true)]
        public static extern
        uint GetLastError();

        // Sets the last-error code for the calling thread.
        //
        // SEE:         https://docs.microsoft.com/windows/desktop/api/errhandlingapi/nf-errhandlingapi-setlasterror
        [DllImport("Kernel32.dll", ExactSpelling = true)]
        public static extern
        void SetLastError(uint dwErrCode);
        
        // Retrieves the number of milliseconds that have elapsed since the system was started,
        // up to 49.7 days.
        //
        // SEE:     https://docs.microsoft.com/windows/win32/api/sysinfoapi/nf-sysinfoapi-gettickcount
        [DllImport("Kernel32.dll", ExactSpelling = true)]
        public static extern
        uint GetTickCount();
        
        // Sends a string to the debugger for display.
        //
        // SEE:         https://docs.microsoft.com/windows/win32/api/debugapi/nf-debugapi-outputdebugstringw
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern
        void OutputDebugString(string strOutputString);

        // Terminates the specified process and all of its threads.
        //
        // SEE:         https://docs.microsoft.com/en-us/windows/win32/api/processthreadsapi/nf-processthreadsapi-terminateprocess
        [DllImport("Kernel32.dll", ExactSpelling = true, SetLastError = true)]
        public static extern
        bool TerminateProcess(nint hProcess, uint uExitCode);
        
        // Retrieves a handle to the specified standard device (standard input, standard output,
        // or standard error).
        //
        // SEE:     https://docs.microsoft.com/en-us/windows/console/getstdhandle
        [DllImport("Kernel32.dll", ExactSpelling = true, SetLastError = true)]
        public static extern
        nint GetStdHandle(uint uStdHandle); // u_long (uint)
        
        // Beep
        //
        // https://docs.microsoft.com/en-us/windows/win32/api/utilapiset/nf-utilapiset-beep?redirectedfrom=MSDN
        [DllImport("Kernel32.dll", ExactSpelling = true, SetLastError = true)]
        public static extern
        bool Beep(uint dwFreq, uint dwDuration);

        // Maps a UTF-16 (wide character) string to a new character string. The new character string
        // is not necessarily from a multibyte character set.
        //
        // SEE:     https://docs.microsoft.com/en-us/windows/win32/api/stringapiset/nf-stringapiset-widechartomultibyte
        [DllImport("Kernel32.dll", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern
        int WideCharToMultiByte(
            uint codePage, uint dwFlags, string wideCharStr, int cchWideChar, byte[]? multiByteStrBuff,
            int cbMultiByte, nint ipDefaultChar, out int usedDefaultChar
        );

        /// <summary>
        /// This import has no ExactSpelling, so with CharSet.Unicode the runtime binds it to
        /// MessageBoxW. The return value is the button ID, such as IDYES, or 0 on failure.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern
        int MessageBox(nint hWnd, string strText, string strCaption, uint uType);
    }
}
