using System;
using System.Runtime.InteropServices;

namespace bratalio
{
  /// <summary>The platform the process runs on.</summary>
  public static class platform
  {
    /// <summary>True on Windows, where the kernel32/user32 entries of w32_core exist.</summary>
    public static bool IsWin32 => OperatingSystem.IsWindows();
  }

  /// <summary>Argument lists for reflection calls.</summary>
  public static class args
  {
    public static readonly object[] Empty = Array.Empty<object>();
  }

  public static class int8
  {
    /// <summary>Bit 7 gives sbyte.MinValue, -128.</summary>
    [CLSCompliant(false)]
    public static sbyte Flag(int bitNo) => unchecked((sbyte)(1 << arg_check.InRange(bitNo, 0, 7, nameof(bitNo))));
  }

  public static class uint8
  {
    public static byte Flag(int bitNo) => (byte)(1 << arg_check.InRange(bitNo, 0, 7, nameof(bitNo)));
  }

  public static class uint16
  {
    [CLSCompliant(false)]
    public static ushort Flag(int bitNo) => (ushort)(1 << arg_check.InRange(bitNo, 0, 15, nameof(bitNo)));
  }

  public static class int32
  {
    /// <summary>Bit 31 gives int.MinValue.</summary>
    public static int Flag(int bitNo) => 1 << arg_check.InRange(bitNo, 0, 31, nameof(bitNo));
  }

  public static class uint32
  {
    [CLSCompliant(false)]
    public static uint Flag(int bitNo) => 1u << arg_check.InRange(bitNo, 0, 31, nameof(bitNo));
  }

  public static class int64
  {
    /// <summary>Bit 63 gives long.MinValue.</summary>
    public static long Flag(int bitNo) => 1L << arg_check.InRange(bitNo, 0, 63, nameof(bitNo));
  }

  public static class uint64
  {
    [CLSCompliant(false)]
    public static ulong Flag(int bitNo) => 1UL << arg_check.InRange(bitNo, 0, 63, nameof(bitNo));
  }

  /// <summary>The Win32 enumerations of w32 (w32.cs holds the rest).</summary>
  public static partial class w32
  {
    /// <summary>Code pages of WideCharToMultiByte.</summary>
    [CLSCompliant(false)]
    public enum COD_PAGE : uint
    {
      CP_ACP = w32_core.CP_ACP,
    }

    /// <summary>Flags of WideCharToMultiByte.</summary>
    [CLSCompliant(false)]
    public enum WIDECHARTOMULTIBYTE_FLAGS : uint
    {
      WC_NO_BEST_FIT_CHARS = w32_core.WC_NO_BEST_FIT_CHARS,
    }
  }
}

namespace bratalio
{
  /// <summary>The pointer guard of not_null (not_null.cs holds the rest); extensions.NZ calls it.</summary>
  public static partial class not_null
  {
    [strict_result, returns_source]
    public static IntPtr _(IntPtr pointer)
    {
      if(pointer == IntPtr.Zero)
        throw new EZeroValue();

      return pointer;
    }
  }
}
