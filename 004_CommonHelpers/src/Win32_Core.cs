using System;
using System.Runtime.InteropServices;

namespace CommonHelpers
{
  /// <summary>
  /// kernel32 entry points used by the core classes.
  /// </summary>
  internal static class Win32_Core
  {
    private const string Kernel32 = "kernel32";

    public const ushort PROCESSOR_ARCHITECTURE_INTEL = 0;
    public const ushort PROCESSOR_ARCHITECTURE_IA64 = 6;
    public const ushort PROCESSOR_ARCHITECTURE_AMD64 = 9;

    /// <summary>
    /// Code pages of WideCharToMultiByte.
    /// </summary>
    public enum CP : uint
    {
      ACP = 0,
      OEMCP = 1,
    }

    [Flags]
    public enum WideCharToMultiByteFlags : uint
    {
      WC_NO_BEST_FIT_CHARS = 0x00000400,
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SYSTEM_INFO
    {
      public ushort wProcessorArchitecture;
      public ushort wReserved;
      public uint dwPageSize;
      public IntPtr lpMinimumApplicationAddress;
      public IntPtr lpMaximumApplicationAddress;
      public UIntPtr dwActiveProcessorMask;
      public uint dwNumberOfProcessors;
      public uint dwProcessorType;
      public uint dwAllocationGranularity;
      public ushort wProcessorLevel;
      public ushort wProcessorRevision;
    }

    [DllImport(Kernel32)]
    public static extern uint GetTickCount();

    [DllImport(Kernel32, CharSet = CharSet.Unicode, EntryPoint = "OutputDebugStringW")]
    public static extern void OutputDebugString(string lpOutputString);

    [DllImport(Kernel32, SetLastError = true)]
    public static extern int WideCharToMultiByte(uint codePage, uint dwFlags,
      [MarshalAs(UnmanagedType.LPWStr)] string lpWideCharStr, int cchWideChar,
      [Out] byte[] lpMultiByteStr, int cbMultiByte, IntPtr lpDefaultChar, out int lpUsedDefaultChar);

    [DllImport(Kernel32, CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "MoveFileW")]
    public static extern int MoveFile(string lpExistingFileName, string lpNewFileName);

    [DllImport(Kernel32)]
    public static extern void GetSystemInfo(out SYSTEM_INFO lpSystemInfo);

    [DllImport(Kernel32)]
    public static extern void GetNativeSystemInfo(out SYSTEM_INFO lpSystemInfo);

    /// <summary>
    /// The error code that the last call declared with SetLastError left (the runtime keeps it
    /// per thread; a direct call of kernel32 GetLastError would see the runtime's own calls).
    /// </summary>
    public static uint GetLastError()
    {
      return unchecked((uint)Marshal.GetLastWin32Error());
    }
  }
}
