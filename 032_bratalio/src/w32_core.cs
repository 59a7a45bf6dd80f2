/*
 * Declares the Win32 functions and constants the library calls through P/Invoke: standard handle
 * lookup, process termination, debug output, message boxes, tick count, beep, last-error access
 * and UTF-16 to code-page conversion. Every import uses the Unicode character set. MessageBox and
 * OutputDebugString leave ExactSpelling false so the runtime can bind to their W-suffixed exports.
 */
using System;

namespace bratalio
{
  /// <summary>
  /// Subset of Win32 API declarations.
  /// </summary>
  internal static class w32_core
  {
    #region dwStdHandle Constants

    /// <summary>
    /// This is -11 as a uint (0xFFFFFFF5); unchecked is needed because converting a negative
    /// constant to uint is otherwise a compile-time error.
    /// </summary>
    public const uint STD_OUTPUT_HANDLE              = unchecked((uint)-11);

    #endregion

    #region MessageBox Constants

    // uType: The contents and behavior of the dialog.
    public const uint MB_ICONERROR = 0x00000010;
    /// <summary>
    /// Style flags combine with bitwise OR, for example MB_ICONERROR | MB_YESNO | MB_SYSTEMMODAL;
    /// 4096 is 0x1000.
    /// </summary>
    public const uint MB_YESNO = 0x00000004;
    public const uint MB_SYSTEMMODAL = 4096u;

    // Rerutn Value: IDYES – YES button was selected. IDNO – NO button was selected.
    public const uint IDYES = 6;

    #endregion

    #region WideCharToMultiByte Constants

    /// <summary>
    /// CP_ACP selects the system's default ANSI code page. WC_NO_BEST_FIT_CHARS turns characters
    /// that cannot be mapped into the default character instead of a look-alike.
    /// </summary>
    public const uint CP_ACP = 0;

    public const uint WC_NO_BEST_FIT_CHARS = 0x00000400;

    #endregion

    #region Thread environment block

    /// <summary>
    /// For imports marked SetLastError = true, the runtime saves the error code, and
    /// Marshal.GetLastWin32Error reads that saved value.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
      "Kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode,
      EntryPoint = "GetLastError", ExactSpelling = true)]
    public static extern uint GetLastError();

    [System.Runtime.InteropServices.DllImport(
      "Kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode,
      EntryPoint = "SetLastError", ExactSpelling = true)]
    public static extern void SetLastError(uint dwErrCode);

    #endregion

    #region kernel32.dll

    /// <summary>
    /// Returns milliseconds since system start, wrapping to zero after about 49.7 days.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
      "Kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode,
      EntryPoint = "GetTickCount", ExactSpelling = true)]
    public static extern uint GetTickCount();

    [System.Runtime.InteropServices.DllImport(
      "Kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode,
      EntryPoint = "OutputDebugString", ExactSpelling = false)]
    public static extern void OutputDebugString(string strOutputString);

    /// <summary>
    /// Returns false on failure, and the error code is saved because SetLastError is true.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
      "Kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode,
      EntryPoint = "TerminateProcess", ExactSpelling = true, SetLastError = true)]
    public static extern bool TerminateProcess(IntPtr hProcess, uint uExitCode);

    public static readonly IntPtr INVALID_HANDLE_VALUE = (IntPtr)(-1);

    [System.Runtime.InteropServices.DllImport(
      "Kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode,
      EntryPoint = "GetStdHandle", ExactSpelling = true, SetLastError = true)]
    public static extern IntPtr GetStdHandle(uint uStdHandle);

    [System.Runtime.InteropServices.DllImport(
      "Kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode,
      EntryPoint = "Beep", ExactSpelling = true, SetLastError = true)]
    public static extern  bool Beep(uint dwFreq, uint dwDuration);

    #endregion

    #region Win32 Unicode conversion

    /// <summary>
    /// With a null buffer and cbMultiByte of 0, it returns the required byte count. A cchWideChar
    /// of -1 includes the terminating null, and lpUsedDefaultChar becomes nonzero when a default
    /// character was substituted.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
      "Kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode,
      EntryPoint = "WideCharToMultiByte", ExactSpelling = true,
      SetLastError = true)]
    public static extern  int WideCharToMultiByte(UInt32 codePage, UInt32 flags,
      string lpWideCharStr /*WCHAR*/, Int32 cchWideChar,
      [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPArray)] byte[] lpMultiByteStr/*LPSTR*/,
      Int32 cbMultiByte, IntPtr lpDefaultChar, out Int32 lpUsedDefaultChar);

    #endregion

    #region user32.dll

    /// <summary>
    /// Returns the ID of the pressed button, such as IDYES, or 0 on failure.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
      "User32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode,
      EntryPoint = "MessageBox", ExactSpelling = false, SetLastError = true)]
    public static extern int MessageBox(IntPtr hWnd, string strText,
      string strCaption, uint uType);

    #endregion
  } // class w32_core
}
