/*
 * Static helpers for UInt32 values: culture-invariant decimal text, fixed-width text padded with
 * spaces or zeros, hex text, splitting into 16-bit halves, single-bit masks, and parsing. Both
 * fixed-width formatters feed ToFixedWidthStrEx, which starts from ToNormalString and then pads or
 * cuts the text to the requested width. Parsing forwards to shared generic parsers with UInt32 as
 * the type argument: hex forms go to XHHexParser, plain and provider forms go to XHValueParser,
 * and forms taking NumberStyles or ending in Invariant go to XHNumParser.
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
  public static class XHUInt32 
  {
    /// <summary>
    /// Runs LorvoZo_Core.Access once, before the first use of any member of this type.
    /// </summary>
    static XHUInt32()
    {
      LorvoZo_Core.Access();
    }

    #region Width String

    /// <summary>
    /// UInt32.MaxValue, 4294967295, has 10 decimal digits, so the default width fits every value
    /// without the overflow mark.
    /// </summary>
    public const int StdMaxWidth = 10;

    public static string ToNormalString(UInt32 value)
    {
      // The "G" format with the invariant number format yields bare digits, the same under any
      // current culture.
      return value.ToString("G", NumberFormatInfo.InvariantInfo);
    }

    /// <summary>
    /// Pads on the left with spaces; for example, 42 at width 5 gives "   42".
    /// </summary>
    public static string ToFixedWidthStr(UInt32 value, Int32 width = StdMaxWidth, Char? overflowChar = '*')
    {
      return ToFixedWidthStrEx(value, width, overflowChar, ' ');
    }

    /// <summary>
    /// Pads on the left with zeros; 42 at width 5 gives "00042".
    /// </summary>
    public static string ToDigitalStr(UInt32 value, Int32 width = StdMaxWidth, Char? overflowChar = '*')
    {
      return ToFixedWidthStrEx(value, width, overflowChar, '0');
    }

    #endregion

    #region Hex String

    public static string ToHexString(UInt32 value)
    {
      return ToHexString(value, false);
    }

    public static string ToHexString(UInt32 value, bool withPrefix)
    {
      // Passes 8, the number of hex digits in 32 bits, as the width to the shared formatter.
      return Numeric.ToHexString(value, 8, withPrefix);
    }

    #endregion

    #region Split / Join

    public static UInt16 HighWord(UInt32 value)
    {
      // The contract restates the returned expression as a postcondition for contract tools.
      Contract.Ensures(Contract.Result<UInt16>() == checked((UInt16)(value >> 16)));

      // The shift leaves at most 16 significant bits, so the checked cast cannot overflow;
      // 0x12345678 gives 0x1234.
      return checked((UInt16)(value >> 16));
    }

    public static UInt16 LowWord(UInt32 value)
    {
      Contract.Ensures(Contract.Result<UInt16>() == checked((UInt16)(value & 0xFFFF)));

      // Masking keeps the low 16 bits; 0x12345678 gives 0x5678.
      return checked((UInt16)(value & 0xFFFF));
    }

    #endregion

    #region Flag

    [Pure]
    public static UInt32 Flag(Int32 bitNo)
    {
      // The range test matters because C# masks a uint shift count to its low 5 bits: without it,
      // bitNo 32 would quietly return 1 instead of failing.
      if (!XHOps.IsBetween(bitNo, 0, 31))
        throw new ArgumentOutOfRangeException();

      // Flag(0) is 1, Flag(3) is 8, and Flag(31) is 0x80000000.
      return 1U << bitNo;
    }

    #endregion

    #region Parse (General)

    public static string ToFixedWidthStrEx(UInt32 value, Int32 width, Char? overflowChar, Char padChar)
    {
      // A width of zero or less throws before any formatting.
      if (!(width > 0))
        throw new ArgumentOutOfRangeException();

      String s = XHUInt32.ToNormalString(value);

      // An exact fit is returned as is, and a longer string with no overflowChar is also returned
      // whole, so the result can be wider than width.
      if (s.Length == width || s.Length > width && overflowChar is null)
        return s;

      // Shorter text is padded on the left with padChar. Longer text becomes overflowChar followed
      // by its last width-1 digits: 123456 at width 4 with '*' gives "*456", and at width 1 just
      // "*".
      return s.Length < width ? s.PadLeft(width, padChar) : overflowChar + (width > 1 ? s.Substring(s.Length - (width - 1)) : "");
    }

    #endregion

    #region Parse (Hex)

    public static UInt32 HexParse(String src)
    {
      // The hex overloads forward to XHHexParser, and def, options and the error out value are
      // passed through unchanged, so their meaning is decided there.
      return XHHexParser.Parse<UInt32>(src);
    }

    public static UInt32 HexParse(String src, UInt32 def)
    {
      return XHHexParser.Parse<UInt32>(src, def);
    }

    public static UInt32 HexParse(String src, XHHexParseOptions options)
    {
      return XHHexParser.Parse<UInt32>(src, options);
    }

    public static UInt32 HexParse(String src, XHHexParseOptions options, UInt32 def)
    {
      return XHHexParser.Parse<UInt32>(src, options, def);
    }

    public static Boolean TryHexParse(String src, out UInt32 dst)
    {
      // Try forms return the parser's success flag together with its out value.
      return XHHexParser.TryParse<UInt32>(src, out dst);
    }

    public static Boolean TryHexParse(String src, UInt32 def, out UInt32 dst)
    {
      return XHHexParser.TryParse<UInt32>(src, def, out dst);
    }

    public static Boolean TryHexParse(String src, out UInt32 dst, out XHParseValueException e)
    {
      return XHHexParser.TryParse<UInt32>(src, out dst, out e);
    }

    public static Boolean TryHexParse(String src, UInt32 def, out UInt32 dst, out XHParseValueException e)
    {
      return XHHexParser.TryParse<UInt32>(src, def, out dst, out e);
    }

    public static Boolean TryHexParse(String src, XHHexParseOptions options, out UInt32 dst)
    {
      return XHHexParser.TryParse<UInt32>(src, options, out dst);
    }

    public static Boolean TryHexParse(String src, XHHexParseOptions options, UInt32 def, out UInt32 dst)
    {
      return XHHexParser.TryParse<UInt32>(src, options, def, out dst);
    }

    public static Boolean TryHexParse(String src, XHHexParseOptions options, out UInt32 dst, out XHParseValueException e)
    {
      return XHHexParser.TryParse<UInt32>(src, options, out dst, out e);
    }

    public static Boolean TryHexParse(String src, XHHexParseOptions options, UInt32 def, out UInt32 dst, out XHParseValueException e)
    {
      return XHHexParser.TryParse<UInt32>(src, options, def, out dst, out e);
    }

    #endregion

    #region Parse (Legacy)

    /// <summary>
    /// Overloads without NumberStyles go to XHValueParser, while those taking NumberStyles go to
    /// XHNumParser.
    /// </summary>
    public static UInt32 Parse(String src)
    {
      return XHValueParser.Parse<UInt32>(src);
    }

    public static UInt32 Parse(String src, UInt32 def)
    {
      return XHValueParser.Parse<UInt32>(src, def);
    }

    public static UInt32 Parse(String src, NumberStyles styles)
    {
      return XHNumParser.Parse<UInt32>(src, styles);
    }

    public static UInt32 Parse(String src, NumberStyles styles, UInt32 def)
    {
      return XHNumParser.Parse<UInt32>(src, styles, def);
    }

    public static UInt32 Parse(String src, IFormatProvider provider)
    {
      return XHValueParser.Parse<UInt32>(src, provider);
    }

    public static UInt32 Parse(String src, IFormatProvider provider, UInt32 def)
    {
      return XHValueParser.Parse<UInt32>(src, provider, def);
    }

    public static UInt32 Parse(String src, NumberStyles styles, IFormatProvider provider)
    {
      return XHNumParser.Parse<UInt32>(src, styles, provider);
    }

    public static UInt32 Parse(String src, NumberStyles styles, IFormatProvider provider, UInt32 def)
    {
      return XHNumParser.Parse<UInt32>(src, styles, provider, def);
    }

    /// <summary>
    /// Invariant forms call XHNumParser.ParseInvariant, with or without NumberStyles and a default.
    /// </summary>
    public static UInt32 ParseInvariant(String src)
    {
      return XHNumParser.ParseInvariant<UInt32>(src);
    }

    public static UInt32 ParseInvariant(String src, UInt32 def)
    {
      return XHNumParser.ParseInvariant<UInt32>(src, def);
    }

    public static UInt32 ParseInvariant(String src, NumberStyles styles)
    {
      return XHNumParser.ParseInvariant<UInt32>(src, styles);
    }

    public static UInt32 ParseInvariant(String src, NumberStyles styles, UInt32 def)
    {
      return XHNumParser.ParseInvariant<UInt32>(src, styles, def);
    }

    /// <summary>
    /// TryParse follows the same split as Parse: without NumberStyles it goes to XHValueParser, and
    /// with NumberStyles it goes to XHNumParser.
    /// </summary>
    public static Boolean TryParse(String src, out UInt32 dst)
    {
      return XHValueParser.TryParse<UInt32>(src, out dst);
    }

    public static Boolean TryParse(String src, UInt32 def, out UInt32 dst)
    {
      return XHValueParser.TryParse<UInt32>(src, def, out dst);
    }

    public static Boolean TryParse(String src, NumberStyles styles, out UInt32 dst)
    {
      return XHNumParser.TryParse<UInt32>(src, styles, out dst);
    }

    public static Boolean TryParse(String src, NumberStyles styles, UInt32 def, out UInt32 dst)
    {
      return XHNumParser.TryParse<UInt32>(src, styles, def, out dst);
    }

    public static Boolean TryParse(String src, IFormatProvider provider, out UInt32 dst)
    {
      return XHValueParser.TryParse<UInt32>(src, provider, out dst);
    }

    public static Boolean TryParse(String src, IFormatProvider provider, UInt32 def, out UInt32 dst)
    {
      return XHValueParser.TryParse<UInt32>(src, provider, def, out dst);
    }

    public static Boolean TryParse(String src, NumberStyles styles, IFormatProvider provider, out UInt32 dst)
    {
      return XHNumParser.TryParse<UInt32>(src, styles, provider, out dst);
    }

    public static Boolean TryParse(String src, NumberStyles styles, IFormatProvider provider, UInt32 def, out UInt32 dst)
    {
      return XHNumParser.TryParse<UInt32>(src, styles, provider, def, out dst);
    }

    /// <summary>
    /// TryParseInvariant forms go to XHNumParser.TryParseInvariant.
    /// </summary>
    public static Boolean TryParseInvariant(String src, out UInt32 dst)
    {
      return XHNumParser.TryParseInvariant<UInt32>(src, out dst);
    }

    public static Boolean TryParseInvariant(String src, UInt32 def, out UInt32 dst)
    {
      return XHNumParser.TryParseInvariant<UInt32>(src, def, out dst);
    }

    public static Boolean TryParseInvariant(String src, NumberStyles styles, out UInt32 dst)
    {
      return XHNumParser.TryParseInvariant<UInt32>(src, styles, out dst);
    }

    public static Boolean TryParseInvariant(String src, NumberStyles styles, UInt32 def, out UInt32 dst)
    {
      return XHNumParser.TryParseInvariant<UInt32>(src, styles, def, out dst);
    }

    /// <summary>
    /// From here the overloads repeat the TryParse and TryParseInvariant routing above, adding an
    /// out XHParseValueException that the parser assigns.
    /// </summary>
    public static Boolean TryParse(String src, out UInt32 dst, out XHParseValueException e)
    {
      return XHValueParser.TryParse<UInt32>(src, out dst, out e);
    }

    public static Boolean TryParse(String src, UInt32 def, out UInt32 dst, out XHParseValueException e)
    {
      return XHValueParser.TryParse<UInt32>(src, def, out dst, out e);
    }

    public static Boolean TryParse(String src, NumberStyles styles, out UInt32 dst, out XHParseValueException e)
    {
      return XHNumParser.TryParse<UInt32>(src, styles, out dst, out e);
    }

    public static Boolean TryParse(String src, NumberStyles styles, UInt32 def, out UInt32 dst, out XHParseValueException e)
    {
      return XHNumParser.TryParse<UInt32>(src, styles, def, out dst, out e);
    }

    public static Boolean TryParse(String src, IFormatProvider provider, out UInt32 dst, out XHParseValueException e)
    {
      return XHValueParser.TryParse<UInt32>(src, provider, out dst, out e);
    }

    public static Boolean TryParse(String src, IFormatProvider provider, UInt32 def, out UInt32 dst, out XHParseValueException e)
    {
      return XHValueParser.TryParse<UInt32>(src, provider, def, out dst, out e);
    }

    public static Boolean TryParse(String src, NumberStyles styles, IFormatProvider provider, out UInt32 dst, out XHParseValueException e)
    {
      return XHNumParser.TryParse<UInt32>(src, styles, provider, out dst, out e);
    }

    public static Boolean TryParse(String src, NumberStyles styles, IFormatProvider provider, UInt32 def, out UInt32 dst, out XHParseValueException e)
    {
      return XHNumParser.TryParse<UInt32>(src, styles, provider, def, out dst, out e);
    }

    public static Boolean TryParseInvariant(String src, out UInt32 dst, out XHParseValueException e)
    {
      return XHNumParser.TryParseInvariant<UInt32>(src, out dst, out e);
    }

    public static Boolean TryParseInvariant(String src, UInt32 def, out UInt32 dst, out XHParseValueException e)
    {
      return XHNumParser.TryParseInvariant<UInt32>(src, def, out dst, out e);
    }

    public static Boolean TryParseInvariant(String src, NumberStyles styles, out UInt32 dst, out XHParseValueException e)
    {
      return XHNumParser.TryParseInvariant<UInt32>(src, styles, out dst, out e);
    }

    public static Boolean TryParseInvariant(String src, NumberStyles styles, UInt32 def, out UInt32 dst, out XHParseValueException e)
    {
      return XHNumParser.TryParseInvariant<UInt32>(src, styles, def, out dst, out e);
    }

    #endregion
  }
}
