/*
 * Formats and parses UIntPtr values sized to the running process. Formatting picks the UInt32 or
 * UInt64 helper from XHPlatform.Bitness and throws NotSupportedException for any other width,
 * while hex parsing forwards to XHHexParser with UIntPtr as the type argument.
 */
using System;
using System.Diagnostics.Contracts;

namespace LorvoZo
{
  [CLSCompliant(false)]
  public static class XHUIntPtr 
  {
    /// <summary>
    /// Holds every bit set at the process's pointer width: UInt32.MaxValue when IntPtr.Size is 4,
    /// and UInt64.MaxValue for any other size.
    /// </summary>
    public static readonly UIntPtr AllBitsValue = IntPtr.Size == 4 ? new UIntPtr(UInt32.MaxValue) : new UIntPtr(UInt64.MaxValue);

    static XHUIntPtr()
    {
      LorvoZo_Core.Access();
    }

    public static string ToNormalString(UIntPtr value)
    {
      // At 32 bits the cast to UInt32 drops nothing because UIntPtr is itself 32 bits wide there,
      // and the same holds for UInt64 at 64 bits. A 128-bit process would reach the default and
      // throw.
      switch (XHPlatform.Bitness)
      {
        case 32: return XHUInt32.ToNormalString((UInt32)value);
        case 64: return XHUInt64.ToNormalString((UInt64)value);

        default: throw XHPlatform.CreateNotSupportedOperationException();
      }
    }

    public static string ToHexString(UIntPtr value)
    {
      return ToHexString(value, false);
    }

    public static string ToHexString(UIntPtr value, bool withPrefix)
    {
      switch (XHPlatform.Bitness)
      {
        // The chosen helper fixes the digit count: 8 for a 32-bit process and 16 for a 64-bit one.
        case 32: return XHUInt32.ToHexString((UInt32)value, withPrefix);
        case 64: return XHUInt64.ToHexString((UInt64)value, withPrefix);

        default: throw XHPlatform.CreateNotSupportedOperationException();
      }
    }

    #region Parse

    public static UIntPtr HexParse(String src)
    {
      // The parse overloads pass src, def, options and the error out value straight to
      // XHHexParser, which decides how the text is read.
      return XHHexParser.Parse<UIntPtr>(src);
    }

    public static UIntPtr HexParse(String src, UIntPtr def)
    {
      return XHHexParser.Parse<UIntPtr>(src, def);
    }

    public static UIntPtr HexParse(String src, XHHexParseOptions options)
    {
      return XHHexParser.Parse<UIntPtr>(src, options);
    }

    public static UIntPtr HexParse(String src, XHHexParseOptions options, UIntPtr def)
    {
      return XHHexParser.Parse<UIntPtr>(src, options, def);
    }

    public static Boolean TryHexParse(String src, out UIntPtr dst)
    {
      return XHHexParser.TryParse<UIntPtr>(src, out dst);
    }

    public static Boolean TryHexParse(String src, UIntPtr def, out UIntPtr dst)
    {
      return XHHexParser.TryParse<UIntPtr>(src, def, out dst);
    }

    public static Boolean TryHexParse(String src, out UIntPtr dst, out XHParseValueException e)
    {
      return XHHexParser.TryParse<UIntPtr>(src, out dst, out e);
    }

    public static Boolean TryHexParse(String src, UIntPtr def, out UIntPtr dst, out XHParseValueException e)
    {
      return XHHexParser.TryParse<UIntPtr>(src, def, out dst, out e);
    }

    public static Boolean TryHexParse(String src, XHHexParseOptions options, out UIntPtr dst)
    {
      return XHHexParser.TryParse<UIntPtr>(src, options, out dst);
    }

    public static Boolean TryHexParse(String src, XHHexParseOptions options, UIntPtr def, out UIntPtr dst)
    {
      return XHHexParser.TryParse<UIntPtr>(src, options, def, out dst);
    }

    public static Boolean TryHexParse(String src, XHHexParseOptions options, out UIntPtr dst, out XHParseValueException e)
    {
      return XHHexParser.TryParse<UIntPtr>(src, options, out dst, out e);
    }

    public static Boolean TryHexParse(String src, XHHexParseOptions options, UIntPtr def, out UIntPtr dst, out XHParseValueException e)
    {
      return XHHexParser.TryParse<UIntPtr>(src, options, def, out dst, out e);
    }

    #endregion
  }
}
