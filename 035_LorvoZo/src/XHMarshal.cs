/*
 * Returns the unmanaged size of a value type through Marshal.SizeOf, after checking that the
 * argument is a value type.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LorvoZo
{

  public static class XHMarshal
  {

    //[Безопасно] (чтение из поля)
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Int32 SizeOf(
      Type structure
      )
    {
      XHArgChecking.VerifyTypeIsValueType(structure);

      // Char is special-cased as 2 bytes, its managed size, because Marshal.SizeOf reports the
      // marshaled size, which is 1 for char by default.
      return
        structure == typeof(Char) ?
        2 :
        Marshal.SizeOf(structure);
    }

    //[Безопасно] (чтение из поля)
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Int32 SizeOf(
      Object structure
      )
    {
      XHArgChecking.VerifyNotNull(structure);

      return SizeOf(structure.GetType());
    }

    static XHMarshal()
    {
      LorvoZo_Core.Access();
    }

  }

}
