/*
 * Static helpers for UInt64 values: culture-invariant decimal text, fixed-width text padded with
 * spaces or zeros, hex text, splitting into 32-bit halves, single-bit masks, and parsing.
 * ToFixedWidthStr and ToDigitalStr differ only in the pad character they hand to
 * ToFixedWidthStrEx, which formats through ToNormalString and then pads or cuts. Parsing forwards
 * with UInt64 as the type argument: hex forms go to XHHexParser, plain and provider forms go to
 * XHValueParser, and NumberStyles or Invariant forms go to XHNumParser.
 */
using System;
using System.Diagnostics.Contracts;
using System.Globalization;

namespace LorvoZo
{
  /// <summary>
  ///   <note type="implement">Methods of this type must not hide basic methods.</note>
  /// </summary>
  [CLSCompliant(false)]
  public static class XHUInt64 
  {
    /// <summary>
    /// Runs LorvoZo_Core.Access once, before the first use of any member of this type.
    /// </summary>
    static XHUInt64()
    {
      LorvoZo_Core.Access();
    }

    #region Width String

    /// <summary>
    /// UInt64.MaxValue, 18446744073709551615, has 20 digits, so the default width never triggers
    /// the overflow mark.
    /// </summary>
    public const int StdMaxWidth = 20;

    public static string ToNormalString(UInt64 value)
    {
      // Invariant "G" formatting gives plain digits with no group separators, whatever the thread
      // culture.
      return value.ToString("G", NumberFormatInfo.InvariantInfo);
    }

    public static string ToFixedWidthStr(UInt64 value, Int32 width = StdMaxWidth, Char? overflowChar = '*')
    {
      // Space padding; 7 at width 3 gives "  7".
      return ToFixedWidthStrEx(value, width, overflowChar, ' ');
    }

    public static string ToDigitalStr(UInt64 value, Int32 width = StdMaxWidth, Char? overflowChar = '*')
    {
      // Zero padding; 7 at width 3 gives "007".
      return ToFixedWidthStrEx(value, width, overflowChar, '0');
    }

    #endregion

    #region Hex String

    public static string ToHexString(UInt64 value)
    {
      return ToHexString(value, false);
    }

    public static string ToHexString(UInt64 value, bool withPrefix)
    {
      // Passes 16, the number of hex digits in 64 bits, to the shared formatter.
      return Numeric.ToHexString(value, 16, withPrefix);
    }

    #endregion

    #region Split / Join

    public static UInt32 HighPart(UInt64 value)
    {
      Contract.Ensures(Contract.Result<UInt32>() == checked((UInt32)(value >> 32)));

      // After the shift only 32 bits remain, so the checked cast is always in range;
      // 0x1122334455667788 gives 0x11223344.
      return checked((UInt32)(value >> 32));
    }

    public static UInt32 LowPart(UInt64 value)
    {
      Contract.Ensures(Contract.Result<UInt32>() == checked((UInt32)(value & 0xFFFF_FFFF)));

      // The mask keeps the low 32 bits; 0x1122334455667788 gives 0x55667788.
      return checked((UInt32)(value & 0xFFFF_FFFF));
    }

    #endregion

    #region Flag

    [Pure]
    public static UInt64 Flag(Int32 bitNo)
    {
      // C# masks a ulong shift count to its low 6 bits, so without this check bitNo 64 would
      // return 1 rather than throw.
      if (!XHOps.IsBetween(bitNo, 0, 63))
        throw new ArgumentOutOfRangeException();

      // Flag(40) is 1099511627776, and Flag(63) is 0x8000000000000000.
      return 1UL << bitNo;
    }

    #endregion

    #region Parse (General)

    public static string ToFixedWidthStrEx(UInt64 value, Int32 width, Char? overflowChar, Char padChar)
    {
      // A non-positive width throws before the value is formatted.
      if (!(width > 0))
        throw new ArgumentOutOfRangeException();

      String s = XHUInt64.ToNormalString(value);

      // Text that fits exactly, or text that is too long when overflowChar is null, comes back
      // unchanged, even if that exceeds width.
      if (s.Length == width || s.Length > width && overflowChar is null)
        return s;

      // Shorter text is left-padded with padChar. Longer text keeps overflowChar plus its last
      // width-1 digits: 12345678901 at width 6 with '*' gives "*78901".
      return s.Length < width ? s.PadLeft(width, padChar) : overflowChar + (width > 1 ? s.Substring(s.Length - (width - 1)) : "");
    }

    #endregion

    #region Parse (Hex)

    public static UInt64 HexParse(String src)
    {
      // Hex overloads hand src, def and options straight to XHHexParser.
      return XHHexParser.Parse<UInt64>(src);
    }

    public static UInt64 HexParse(String src, UInt64 def)
    {
      return XHHexParser.Parse<UInt64>(src, def);
    }

    public static UInt64 HexParse(String src, XHHexParseOptions options)
    {
      return XHHexParser.Parse<UInt64>(src, options);
    }

    public static UInt64 HexParse(String src, XHHexParseOptions options, UInt64 def)
    {
      return XHHexParser.Parse<UInt64>(src, options, def);
    }

    public static Boolean TryHexParse(String src, out UInt64 dst)
    {
      // Try forms report success through the return value and the parsed result through dst.
      return XHHexParser.TryParse<UInt64>(src, out dst);
    }

    public static Boolean TryHexParse(String src, UInt64 def, out UInt64 dst)
    {
      return XHHexParser.TryParse<UInt64>(src, def, out dst);
    }

    public static Boolean TryHexParse(String src, out UInt64 dst, out XHParseValueException e)
    {
      return XHHexParser.TryParse<UInt64>(src, out dst, out e);
    }

    public static Boolean TryHexParse(String src, UInt64 def, out UInt64 dst, out XHParseValueException e)
    {
      return XHHexParser.TryParse<UInt64>(src, def, out dst, out e);
    }

    public static Boolean TryHexParse(String src, XHHexParseOptions options, out UInt64 dst)
    {
      return XHHexParser.TryParse<UInt64>(src, options, out dst);
    }

    public static Boolean TryHexParse(String src, XHHexParseOptions options, UInt64 def, out UInt64 dst)
    {
      return XHHexParser.TryParse<UInt64>(src, options, def, out dst);
    }

    public static Boolean TryHexParse(String src, XHHexParseOptions options, out UInt64 dst, out XHParseValueException e)
    {
      return XHHexParser.TryParse<UInt64>(src, options, out dst, out e);
    }

    public static Boolean TryHexParse(String src, XHHexParseOptions options, UInt64 def, out UInt64 dst, out XHParseValueException e)
    {
      return XHHexParser.TryParse<UInt64>(src, options, def, out dst, out e);
    }

    #endregion

    #region Parse (Legacy)

    /// <summary>
    /// Without NumberStyles the call goes to XHValueParser; with NumberStyles it goes to
    /// XHNumParser.
    /// </summary>
    public static UInt64 Parse(String src)
    {
      return XHValueParser.Parse<UInt64>(src);
    }

    public static UInt64 Parse(String src, UInt64 def)
    {
      return XHValueParser.Parse<UInt64>(src, def);
    }

    public static UInt64 Parse(String src, NumberStyles styles)
    {
      return XHNumParser.Parse<UInt64>(src, styles);
    }

    public static UInt64 Parse(String src, NumberStyles styles, UInt64 def)
    {
      return XHNumParser.Parse<UInt64>(src, styles, def);
    }

    public static UInt64 Parse(String src, IFormatProvider provider)
    {
      return XHValueParser.Parse<UInt64>(src, provider);
    }

    public static UInt64 Parse(String src, IFormatProvider provider, UInt64 def)
    {
      return XHValueParser.Parse<UInt64>(src, provider, def);
    }

    public static UInt64 Parse(String src, NumberStyles styles, IFormatProvider provider)
    {
      return XHNumParser.Parse<UInt64>(src, styles, provider);
    }

    public static UInt64 Parse(String src, NumberStyles styles, IFormatProvider provider, UInt64 def)
    {
      return XHNumParser.Parse<UInt64>(src, styles, provider, def);
    }

    /// <summary>
    /// ParseInvariant forms use XHNumParser.ParseInvariant.
    /// </summary>
    public static UInt64 ParseInvariant(String src)
    {
      return XHNumParser.ParseInvariant<UInt64>(src);
    }

    public static UInt64 ParseInvariant(String src, UInt64 def)
    {
      return XHNumParser.ParseInvariant<UInt64>(src, def);
    }

    public static UInt64 ParseInvariant(String src, NumberStyles styles)
    {
      return XHNumParser.ParseInvariant<UInt64>(src, styles);
    }

    public static UInt64 ParseInvariant(String src, NumberStyles styles, UInt64 def)
    {
      return XHNumParser.ParseInvariant<UInt64>(src, styles, def);
    }

    /// <summary>
    /// TryParse uses the same routing as Parse, keyed on whether NumberStyles is given.
    /// </summary>
    public static Boolean TryParse(String src, out UInt64 dst)
    {
      return XHValueParser.TryParse<UInt64>(src, out dst);
    }

    public static Boolean TryParse(String src, UInt64 def, out UInt64 dst)
    {
      return XHValueParser.TryParse<UInt64>(src, def, out dst);
    }

    public static Boolean TryParse(String src, NumberStyles styles, out UInt64 dst)
    {
      return XHNumParser.TryParse<UInt64>(src, styles, out dst);
    }

    public static Boolean TryParse(String src, NumberStyles styles, UInt64 def, out UInt64 dst)
    {
      return XHNumParser.TryParse<UInt64>(src, styles, def, out dst);
    }

    public static Boolean TryParse(String src, IFormatProvider provider, out UInt64 dst)
    {
      return XHValueParser.TryParse<UInt64>(src, provider, out dst);
    }

    public static Boolean TryParse(String src, IFormatProvider provider, UInt64 def, out UInt64 dst)
    {
      return XHValueParser.TryParse<UInt64>(src, provider, def, out dst);
    }

    public static Boolean TryParse(String src, NumberStyles styles, IFormatProvider provider, out UInt64 dst)
    {
      return XHNumParser.TryParse<UInt64>(src, styles, provider, out dst);
    }

    public static Boolean TryParse(String src, NumberStyles styles, IFormatProvider provider, UInt64 def, out UInt64 dst)
    {
      return XHNumParser.TryParse<UInt64>(src, styles, provider, def, out dst);
    }

    /// <summary>
    /// TryParseInvariant forms go to XHNumParser.TryParseInvariant.
    /// </summary>
    public static Boolean TryParseInvariant(String src, out UInt64 dst)
    {
      return XHNumParser.TryParseInvariant<UInt64>(src, out dst);
    }

    public static Boolean TryParseInvariant(String src, UInt64 def, out UInt64 dst)
    {
      return XHNumParser.TryParseInvariant<UInt64>(src, def, out dst);
    }

    public static Boolean TryParseInvariant(String src, NumberStyles styles, out UInt64 dst)
    {
      return XHNumParser.TryParseInvariant<UInt64>(src, styles, out dst);
    }

    public static Boolean TryParseInvariant(String src, NumberStyles styles, UInt64 def, out UInt64 dst)
    {
      return XHNumParser.TryParseInvariant<UInt64>(src, styles, def, out dst);
    }

    /// <summary>
    /// The remaining overloads mirror the TryParse and TryParseInvariant routing above and also
    /// return the parser's XHParseValueException.
    /// </summary>
    public static Boolean TryParse(String src, out UInt64 dst, out XHParseValueException e)
    {
      return XHValueParser.TryParse<UInt64>(src, out dst, out e);
    }

    public static Boolean TryParse(String src, UInt64 def, out UInt64 dst, out XHParseValueException e)
    {
      return XHValueParser.TryParse<UInt64>(src, def, out dst, out e);
    }

    public static Boolean TryParse(String src, NumberStyles styles, out UInt64 dst, out XHParseValueException e)
    {
      return XHNumParser.TryParse<UInt64>(src, styles, out dst, out e);
    }

    public static Boolean TryParse(String src, NumberStyles styles, UInt64 def, out UInt64 dst, out XHParseValueException e)
    {
      return XHNumParser.TryParse<UInt64>(src, styles, def, out dst, out e);
    }

    public static Boolean TryParse(String src, IFormatProvider provider, out UInt64 dst, out XHParseValueException e)
    {
      return XHValueParser.TryParse<UInt64>(src, provider, out dst, out e);
    }

    public static Boolean TryParse(String src, IFormatProvider provider, UInt64 def, out UInt64 dst, out XHParseValueException e)
    {
      return XHValueParser.TryParse<UInt64>(src, provider, def, out dst, out e);
    }

    public static Boolean TryParse(String src, NumberStyles styles, IFormatProvider provider, out UInt64 dst, out XHParseValueException e)
    {
      return XHNumParser.TryParse<UInt64>(src, styles, provider, out dst, out e);
    }

    public static Boolean TryParse(String src, NumberStyles styles, IFormatProvider provider, UInt64 def, out UInt64 dst, out XHParseValueException e)
    {
      return XHNumParser.TryParse<UInt64>(src, styles, provider, def, out dst, out e);
    }

    public static Boolean TryParseInvariant(String src, out UInt64 dst, out XHParseValueException e)
    {
      return XHNumParser.TryParseInvariant<UInt64>(src, out dst, out e);
    }

    public static Boolean TryParseInvariant(String src, UInt64 def, out UInt64 dst, out XHParseValueException e)
    {
      return XHNumParser.TryParseInvariant<UInt64>(src, def, out dst, out e);
    }

    public static Boolean TryParseInvariant(String src, NumberStyles styles, out UInt64 dst, out XHParseValueException e)
    {
      return XHNumParser.TryParseInvariant<UInt64>(src, styles, out dst, out e);
    }

    public static Boolean TryParseInvariant(String src, NumberStyles styles, UInt64 def, out UInt64 dst, out XHParseValueException e)
    {
      return XHNumParser.TryParseInvariant<UInt64>(src, styles, def, out dst, out e);
    }

    #endregion
  }
}
