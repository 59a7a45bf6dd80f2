using System;
using System.Runtime.InteropServices;


namespace CommonHelpers
{
  //===========================================================================
  /// <summary>
  /// Windows API entry points of the process heap, handles, modules and COM task memory that the
  /// library's memory, handle and COM helpers call.
  /// </summary>
  internal static class Win32_PAccess
  {
    // ************************** External Access ****************************
    public const UInt32 HEAP_ZERO_MEMORY = 0x00000008;

    [DllImport("kernel32", SetLastError = true)]
    public static extern IntPtr GetModuleHandle(IntPtr lpModuleName);

    [DllImport("kernel32", SetLastError = true)]
    public static extern IntPtr GetProcessHeap();

    [DllImport("kernel32", SetLastError = true)]
    public static extern IntPtr HeapAlloc(IntPtr hHeap, UInt32 dwFlags, UIntPtr dwBytes);

    [DllImport("kernel32", SetLastError = true)]
    public static extern IntPtr HeapReAlloc(IntPtr hHeap, UInt32 dwFlags, IntPtr lpMem, UIntPtr dwBytes);

    [DllImport("kernel32", SetLastError = true)]
    public static extern UIntPtr HeapSize(IntPtr hHeap, UInt32 dwFlags, IntPtr lpMem);

    [DllImport("kernel32", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern Boolean HeapFree(IntPtr hHeap, UInt32 dwFlags, IntPtr lpMem);

    [DllImport("kernel32", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern Boolean CloseHandle(IntPtr hObject);

    [DllImport("ole32")]
    public static extern void CoTaskMemFree(IntPtr pv);
  } // End of class Win32_PAccess
}
