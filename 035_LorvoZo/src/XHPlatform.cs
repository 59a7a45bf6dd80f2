/*
 * Reports the pointer width of the running process and the processor architecture. Bitness is
 * IntPtr.Size times 8, and the Is32/Is64/Is128 properties compare against it. The architecture is
 * read from a Win32 system-info structure, queried either for the process or for the native
 * machine, and mapped to a ProcessorArchitecture value. XHUIntPtr throws the NotSupportedException
 * built here when no width branch fits.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Reflection;

namespace LorvoZo
{
  [SuppressMessage("Microsoft.Maintainability", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
  public static class XHPlatform 
  {
    static XHPlatform()
    {
      LorvoZo_Core.Access();
    }

    /// <summary>
    /// A 4-byte IntPtr gives 32, and an 8-byte one gives 64.
    /// </summary>
    public static Int32 Bitness { get { return IntPtr.Size * 8; } }

    [SuppressMessage("Microsoft.Design", "CA1065")]
    public static Boolean Is32BitPlatform 
    {
      get 
      {
        // Debug-only check that IntPtr.Size and Bitness agree; release builds skip it.
        Debug.Assert((IntPtr.Size == 4) == (Bitness == 32), "Inconsistency of 'IntPtr.Size' to 'Bitness'.");

        return Bitness == 32; 
      } 
    }

    [SuppressMessage("Microsoft.Design", "CA1065")]
    public static Boolean Is64BitPlatform 
    {
      get 
      {
        Debug.Assert((IntPtr.Size == 8) == (Bitness == 64), "Inconsistency of 'IntPtr.Size' to 'Bitness'.");

        return Bitness == 64; 
      } 
    }

    [SuppressMessage("Microsoft.Design", "CA1065")]
    public static Boolean Is128BitPlatform { get { return Bitness == 128; } }

    #region Factory Method of Primitive Exception

    /// <summary>
    ///   <note type="caution">Internal use only.</note>
    /// </summary>
    public static NotSupportedException CreateNotSupportedOperationException()
    {
      return new NotSupportedException("Operation is not supported on this platform.");
    }

    #endregion

    /// <summary>
    /// Uses the process view: under WOW64, GetSystemInfo reports x86 for a 32-bit process on a
    /// 64-bit machine, while the native query reports the machine itself.
    /// </summary>
    public static ProcessorArchitecture ProcessorArchitecture { get { return GetProcessorArchitecture(false); } }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static ProcessorArchitecture GetProcessorArchitecture(bool nativeEnvironment)
    {
      Win32.SYSTEM_INFO si;

      if (nativeEnvironment) Win32.GetNativeSystemInfo(out si); else Win32.GetSystemInfo(out si);

      switch (si.wProcessorArchitecture)
      {
        case Win32.PROCESSOR_ARCHITECTURE_AMD64: return ProcessorArchitecture.Amd64;
        case Win32.PROCESSOR_ARCHITECTURE_IA64: return ProcessorArchitecture.IA64;
        case Win32.PROCESSOR_ARCHITECTURE_INTEL: return ProcessorArchitecture.X86;

        // Codes other than the three mapped ones throw, and the message argument names the queried
        // environment rather than the raw code.
        default: throw XHOpFailedExceptionCreator.Create("Unknown processor architecture ({0}).", nativeEnvironment ? "native environment" : "process environment");
      }
    }
  }
}
