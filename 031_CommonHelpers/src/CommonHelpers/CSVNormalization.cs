using System;
using CommonHelpers;

using System.Runtime.InteropServices;

namespace CommonHelpers {
    /// <summary>
    /// P/Invoke declarations for converting UTF-16 text to a multibyte code page.
    /// </summary>
    internal static class Win32 {
        
        /// <summary>
        /// CP_ACP selects the system's current ANSI code page.
        /// </summary>
        public const uint CP_ACP = 0;
        /// <summary>
        /// With this flag, characters without an exact match are replaced by the default character
        /// rather than a look-alike.
        /// </summary>
        public const uint WC_NO_BEST_FIT_CHARS = 0x00000400;
        
        /// Return Type: int
        ///CodePage: UINT->unsigned int
        ///dwFlags: DWORD->unsigned int
        ///lpWideCharStr: LPWSTR->WCHAR*
        ///cchWideChar: int
        ///lpMultiByteStr: LPSTR->CHAR*
        ///cbMultiByte: int
        ///lpDefaultChar: LPCSTR->CHAR*
        ///lpUsedDefaultChar: LPBOOL->BOOL*
        [DllImportAttribute("Kernel32.dll", SetLastError=true, CharSet=CharSet.Unicode, ExactSpelling=true, EntryPoint="WideCharToMultiByte")]
        public static extern int WideCharToMultiByte(uint codePage, uint dwFlags, [InAttribute()] [MarshalAsAttribute(UnmanagedType.LPWStr)] string wideCharStr, int cchWideChar, [OutAttribute()] byte[] multiByteStrBuff, int cbMultiByte, IntPtr ipDefaultChar, out int usedDefaultChar);
    }
}

// ReSharper disable once CheckNamespace


namespace SqlToCsvExport {
    // namespace: SqlToCsvExport
    
    [FlagsAttribute()]
    internal enum CSVNormalizationFlags : int {
        
        /// <summary>
        /// None is 0x0001 instead of 0, so testing with HasFlag(None) is true only when that bit is
        /// actually set.
        /// </summary>
        None = 0x0001,
        
        IsHeaderRow = 0x0002,
        
        IsStringFieldData = 0x0004,
    }
}
