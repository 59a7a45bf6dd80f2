/*
 * Declares P/Invoke signatures and constants for Kernel32 and User32 calls: tick count, process
 * handle and termination, system information, the standard output handle, file move, ANSI
 * encoding, message boxes and the wait cursor. Entries marked SetLastError=true let callers read
 * the failure code with Marshal.GetLastWin32Error after a false or zero result.
 */
using System;
using System.Runtime.InteropServices;


namespace LorvoZo
{
  using LorvoZo.Private;


  /* -------------------------------------------------------------------------------------------------------------------- */


  // Обёртка Win32 API.
  static class Win32
  {
    // GetTickCount.
    [DllImport("Kernel32.dll", ExactSpelling=true)]
    public static extern uint GetTickCount();


    // GetCurrentProcess.
    [DllImport("Kernel32.dll", ExactSpelling=true)]
    public static extern IntPtr GetCurrentProcess();

    /// <summary>
    /// GetStdHandle returns this value on failure, but GetCurrentProcess returns a pseudo-handle
    /// with the same numeric value, so its result must not be tested against this constant.
    /// </summary>
    public static readonly IntPtr INVALID_HANDLE_VALUE = (IntPtr)(-1);



    // TerminateProcess.
    [DllImport("Kernel32.dll", ExactSpelling=true, SetLastError=true)]
    public static extern bool TerminateProcess(IntPtr hProcess, uint uExitCode);


    // GetSystemInfo и её типы и атрибуты этих типов.
    [StructLayout(LayoutKind.Sequential)]
    public struct SYSTEM_INFO
    {
      /// <summary>
      /// Fields follow the native structure in order; the IntPtr and UIntPtr members make the
      /// structure size follow the process bitness.
      /// </summary>
      public UInt16 wProcessorArchitecture;
      /// <summary>
      /// Private, yet it must stay so that the following fields land at their native offsets.
      /// </summary>
      UInt16 wReserved;  // reserved
      public UInt32 dwPageSize;
      public IntPtr lpMinimumApplicationAddress;
      public IntPtr lpMaximumApplicationAddress;
      public UIntPtr dwActiveProcessorMask;
      public UInt32 dwNumberOfProcessors;
      public UInt32 dwProcessorType;
      public UInt32 dwAllocationGranularity;
      public UInt16 wProcessorLevel;
      public UInt16 wProcessorRevision;
    };

    [DllImport("Kernel32.dll", ExactSpelling=true)]
    public static extern void GetSystemInfo(out SYSTEM_INFO systemInfo);

    /// <summary>
    /// Unlike GetSystemInfo, this reports the real processor architecture for a 32-bit process
    /// running under WOW64 on a 64-bit system.
    /// </summary>
    [DllImport("Kernel32.dll", ExactSpelling=true)]
    public static extern void GetNativeSystemInfo(out SYSTEM_INFO systemInfo);


    // Константы для параметра wProcessorArchitecture из структуры SYSTEM_INFO.
    public const UInt16 PROCESSOR_ARCHITECTURE_AMD64   = 9;  // x64 (AMD or Intel)
    public const UInt16 PROCESSOR_ARCHITECTURE_ARM     = 5;  // ARM
    public const UInt16 PROCESSOR_ARCHITECTURE_IA64    = 6;  // Intel Itanium-based
    public const UInt16 PROCESSOR_ARCHITECTURE_INTEL   = 0;  // x86
    public const UInt16 PROCESSOR_ARCHITECTURE_UNKNOWN = 65535;  // unknown

    
    // GetStdHandle.
    [DllImport("Kernel32.dll", ExactSpelling=true, SetLastError=true)]
    public static extern IntPtr GetStdHandle(uint uStdHandle);

    /// <summary>
    /// The standard Win32 value -11, reinterpreted as an unsigned number through unchecked.
    /// </summary>
    public const uint STD_OUTPUT_HANDLE = unchecked((uint) -11);


    // MoveFile.
    [DllImport("Kernel32.dll", CharSet=CharSet.Unicode, SetLastError=true)]
    public static extern int MoveFile(string strExistingFileName, string strNewFileName);



    // WideCharToMultiByte.
    [DllImport("Kernel32.dll", CharSet=CharSet.Unicode, ExactSpelling=true, SetLastError=true)]
    public static extern int WideCharToMultiByte(uint codePage, uint dwFlags,
                                  string wideCharStr, int cchWideChar,
                                  [Out] byte[] multiByteStrBuff, int cbMultiByte, IntPtr ipDefaultChar, out int usedDefaultChar);

    /// <summary>
    /// As dwFlags, this makes characters without an exact mapping in the target code page become
    /// the default character instead of a look-alike, and usedDefaultChar then tells whether that
    /// happened; CP_ACP selects the system ANSI code page.
    /// </summary>
    public const uint WC_NO_BEST_FIT_CHARS = 0x00000400;
    public const uint          CP_ACP = 0;



    // MessageBox и её типы и атрибуты этих типов.
    [DllImport("User32.dll", CharSet=CharSet.Unicode, SetLastError=true)]
    public static extern int MessageBox(IntPtr hWnd, string strText, string strCaption, uint uType);

    /// <summary>
    /// Combined with bitwise OR into uType; with MB_YESNO, MessageBox returns IDYES when the Yes
    /// button is chosen.
    /// </summary>
    public const uint MB_YESNO         = 0x00000004,
                      MB_ICONERROR     = 0x00000010,
                      MB_SYSTEMMODAL   = 0x00001000;

    public const uint IDYES = 6;

    public const int SW_SHOWMAXIMIZED = 3;


    // LoadCursor.
    [DllImport("User32.dll", CharSet=CharSet.Unicode, SetLastError=true)]
    public static extern IntPtr LoadCursor(IntPtr hInstance, IntPtr ipCursorName);
    /// <summary>
    /// A predefined cursor identifier, passed in place of a name with a zero hInstance, to load the
    /// system wait cursor.
    /// </summary>
    public static readonly IntPtr IDC_WAIT = (IntPtr) 32514;

    public const uint MB_OK = 0;


    // SetCursor.
    [DllImport("User32.dll", ExactSpelling=true, SetLastError=true)]
    public static extern IntPtr SetCursor(IntPtr hCursor);



  } // static class Win32
} // namespace LorvoZo
