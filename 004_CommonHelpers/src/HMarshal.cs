using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace CommonHelpers
{
  /// <summary>
  /// Predefines handy features for using unmanaged code.
  /// </summary>
  /// <seealso href="https://learn.microsoft.com/en-us/dotnet/api/system.runtime.interopservices"/>
  public static class HMarshal
  {
    /// <summary>
    /// Extends by null-check and value type check <see cref="Marshal.SizeOf(System.Type)"/>.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int SizeOf(Type structure)
    {
      // This check rejects both null and reference types before either size path below is used.
      HArgChecking.VerifyTypeIsValueType(structure);
      // char is reported as 2 bytes, its managed UTF-16 size; Marshal.SizeOf uses the marshalled
      // size instead, which can be 1 byte.
      return
        structure == typeof(char)
        ? 2
        : Marshal.SizeOf(structure)
        ;
    }

    /// <summary>
    /// Boxed values are measured by their runtime type, so a boxed char also gives 2.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int SizeOf(object structure)
    {
      HArgChecking.VerifyNotNull(structure);

      return SizeOf(structure.GetType());
    }

    static HMarshal()
    {
      CommonHelpers_Core.Access();
    }
  }
}
