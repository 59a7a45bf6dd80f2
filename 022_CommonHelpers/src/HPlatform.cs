/*
 * Derives platform facts from the pointer size in HSysConst.IntPtrSize: the bit count, the
 * 32/64/128-bit flags and a processor architecture. It also builds a not-supported exception that
 * names the OS platform and bit count, e.g. "[Win32NT/64 bits]".
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace CommonHelpers
{
  public static class HPlatform
  {

    /// <summary>
    /// Bytes times eight via a left shift by 3, e.g. 8 bytes gives 64.
    /// </summary>
    public static int Bitness => HSysConst.IntPtrSize << 3;

    public static bool Is32BitPlatform => HSysConst.IntPtrSize == 4;

    public static bool Is64BitPlatform => HSysConst.IntPtrSize == 8;

    public static bool Is128BitPlatform => HSysConst.IntPtrSize == 16;

    public static ProcessorArchitecture ProcessorArchitecture => HPlatform.GetProcessorArchitecture(true);

    public static NotSupportedException CreateNotSupportedOperationException()
    {
      return new NotSupportedException("Specified operation is not supported on this platform [" + Environment.OSVersion.Platform.ToString() + "/" + HPlatform.Bitness.ToString() + " bits]");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static ProcessorArchitecture GetProcessorArchitecture(bool nativeEnvironment)
    {
      // The 16-byte test comes first because the next check maps every size other than 8 bytes to
      // X86; only 8-byte pointers defer to HAssemblyName.
      if (HPlatform.Is128BitPlatform)
        return ProcessorArchitecture.IA64;

      if (!HPlatform.Is64BitPlatform)
        return ProcessorArchitecture.X86;

      return HAssemblyName.ProcessorArchitecture;
    }
  }
}
