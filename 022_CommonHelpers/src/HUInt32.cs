/*
 * Formats and parses 32-bit unsigned integers. The formatting methods pad the decimal text on the
 * left to a width with spaces, zeros or a chosen character, or fill the whole width with an
 * overflow character when the number is too wide; hex output is always eight digits. The parse
 * families are layered: HexParse converts the text from HStdUtil.ToHexDigitalString with base 16,
 * and Parse forwards to ParseInvariant or, with a provider, to HStdUtil.Parse. Every TryXxx wraps
 * the matching call in try/catch and sets dst to 0 or def on failure.
 */
using System;
using System.Text;

namespace CommonHelpers
{
  // Helpers for UInt32

  [CLSCompliant(false)]
  public static class HUInt32
  {
    // UInt32.MaxValue = 4294967295, string length = 10
    public const int StdMaxWidth = 10;

    // Выводит целое положительное число в формате .ToString(), то есть без ограничения ширины

    public static string ToNormalString(uint value)
    {
      return value.ToString();
    }

    /// <param name="overflowChar"><para><c>null</c> means ignore overflow error</para></param>
    public static string ToFixedWidthStr(uint value, int width = StdMaxWidth, char? overflowChar = '*')
    {
      // Example: value 42 with width 5 gives "   42"; value 123456 with width 3 gives "***", or
      // "123456" when overflowChar is null.
      StringBuilder str = new StringBuilder(value.ToString());
      // norm is the number of pad characters needed; a negative value means the digits are wider
      // than width.
      int norm = width - str.Length;

      if (norm >= 0)
        return str.Insert(0, " ", norm).ToString();

      // The overflow fill has exactly width characters, so width 0 gives an empty string even for
      // value 0. When overflowChar is set, a negative width makes Append throw
      // ArgumentOutOfRangeException.
      return overflowChar != null ? str.Clear().Append(overflowChar.Value, width).ToString() : str.ToString();
    }

    public static string ToDigitalStr(uint value, int width = StdMaxWidth, char? overflowChar = '*')
    {
      StringBuilder str = new StringBuilder(value.ToString());
      int norm = width - str.Length;

      // Zero-padding, e.g. 42 with width 5 gives "00042"; overflow follows the same rule as in
      // ToFixedWidthStr.
      if (norm >= 0)
        return str.Insert(0, "0", norm).ToString();

      return overflowChar != null ? str.Clear().Append(overflowChar.Value, width).ToString() : str.ToString();
    }

    // value должен быть положительным

    public static string ToHexString(uint value)
    {
      // Always eight lowercase digits, e.g. 255 gives "000000ff".
      return value.ToString("x8");
    }

    public static string ToHexString(uint value, bool withPrefix)
    {
      // withPrefix only prepends "0x", giving e.g. "0x000000ff"; the digit count stays at eight.
      return withPrefix ? "0x" + ToHexString(value) : ToHexString(value);
    }

    /// <summary>
    /// Example: 0x12345678 gives 0x1234 here and 0x5678 from LowWord.
    /// </summary>
    public static ushort HighWord(uint value) => (ushort)((value >> 16) & 0xFFFF);

    public static ushort LowWord(uint value) => (ushort)(value & 0xFFFF);

    /// <summary>
    /// C# masks a uint shift count to its low five bits, so Flag(3) is 8 and Flag(32) is 1, not 0.
    /// </summary>
    public static uint Flag(int bitNo) => 1U << bitNo;

    public static string ToFixedWidthStrEx(uint value, int width, char? overflowChar, char padChar)
    {
      StringBuilder str = new StringBuilder(value.ToString());
      int norm = width - str.Length;

      // Same as ToFixedWidthStr but with a pad character of the caller's choice, e.g. padChar '#'
      // turns 42 at width 4 into "##42".
      if (norm >= 0)
        return str.Insert(0, padChar.ToString(), norm).ToString();

      return overflowChar != null ? str.Clear().Append(overflowChar.Value, width).ToString() : str.ToString();
    }

    public static uint HexParse(string src)
    {
      // Convert.ToUInt32 with base 16 throws FormatException on non-hex characters and
      // OverflowException above FFFFFFFF; HStdUtil.ToHexDigitalString decides what text reaches
      // it.
      return Convert.ToUInt32(HStdUtil.ToHexDigitalString(src), 16);
    }

    public static uint HexParse(string src, uint def)
    {
      // def goes only to ToHexDigitalString; the conversion here can still throw on the text that
      // call returns.
      return Convert.ToUInt32(HStdUtil.ToHexDigitalString(src, def), 16);
    }

    public static uint HexParse(string src, HHexParseOptions options)
    {
      // The options are handled by ToHexDigitalString; the base-16 conversion is the same as in
      // the other overloads.
      return Convert.ToUInt32(HStdUtil.ToHexDigitalString(src, options), 16);
    }

    public static uint HexParse(string src, HHexParseOptions options, uint def)
    {
      return Convert.ToUInt32(HStdUtil.ToHexDigitalString(src, options, def), 16);
    }

    public static bool TryHexParse(string src, out uint dst)
    {
      // dst is 0 on any failure; the bare catch turns every exception, including FormatException
      // and OverflowException from Convert, into false.
      dst = 0;

      try
      {
        dst = HexParse(src);
        return true;
      }
      catch
      {
        return false;
      }
    }

    public static bool TryHexParse(string src, uint def, out uint dst)
    {
      dst = 0;

      try
      {
        dst = HexParse(src, def);
        return true;
      }
      catch
      {
        // On failure, dst falls back to def instead of 0.
        dst = def;
        return false;
      }
    }

    public static bool TryHexParse(string src, out uint dst, out HParseValueException? e)
    {
      // Only HParseValueException is caught and returned through e; exceptions of any other type
      // are not caught and reach the caller.
      dst = 0;
      e = null;

      try
      {
        dst = HexParse(src);
        return true;
      }
      catch (HParseValueException ex)
      {
        e = ex;
        return false;
      }
    }

    public static bool TryHexParse(string src, uint def, out uint dst, out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        dst = HexParse(src, def);
        return true;
      }
      catch (HParseValueException ex)
      {
        e = ex;
        // def replaces the result only when an HParseValueException was caught.
        dst = def;
        return false;
      }
    }

    public static bool TryHexParse(string src, HHexParseOptions options, out uint dst)
    {
      dst = 0;

      try
      {
        // Same pattern, with HHexParseOptions passed through HexParse to ToHexDigitalString.
        dst = HexParse(src, options);
        return true;
      }
      catch
      {
        return false;
      }
    }

    public static bool TryHexParse(string src, HHexParseOptions options, uint def, out uint dst)
    {
      dst = 0;

      try
      {
        // On failure dst is def; on success it is whatever HexParse(src, options, def) returned.
        dst = HexParse(src, options, def);
        return true;
      }
      catch
      {
        dst = def;
        return false;
      }
    }

    public static bool TryHexParse(string src, HHexParseOptions options, out uint dst,
      out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        dst = HexParse(src, options);
        return true;
      }
      catch (HParseValueException ex)
      {
        // Exceptions other than HParseValueException are not caught by this method.
        e = ex;
        return false;
      }
    }

    public static bool TryHexParse(string src, HHexParseOptions options, uint def, out uint dst,
      out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        dst = HexParse(src, options, def);
        return true;
      }
      catch (HParseValueException ex)
      {
        e = ex;
        dst = def;
        return false;
      }
    }

    public static uint Parse(string src)
    {
      // The Parse overloads without a provider all route to ParseInvariant, so Parse(src) and
      // ParseInvariant(src) return the same results.
      return HUInt32.ParseInvariant(src);
    }

    public static uint Parse(string src, uint def)
    {
      return HUInt32.ParseInvariant(src, def);
    }

    public static uint Parse(string src, System.Globalization.NumberStyles styles)
    {
      return HUInt32.ParseInvariant(src, styles);
    }

    public static uint Parse(string src, System.Globalization.NumberStyles styles, uint def)
    {
      return HUInt32.ParseInvariant(src, styles, def);
    }

    public static uint Parse(string src, IFormatProvider? provider)
    {
      // The lambda adapts UInt32.Parse to the one-argument delegate that HStdUtil.Parse takes; a
      // null provider makes UInt32.Parse use the current culture.
      return HStdUtil.Parse(src, (x) => UInt32.Parse(x, provider));
    }

    public static uint Parse(string src, IFormatProvider? provider, uint def)
    {
      return HStdUtil.Parse(src, def, (x) => UInt32.Parse(x, provider));
    }

    public static uint Parse(string src, System.Globalization.NumberStyles styles, IFormatProvider? provider)
    {
      return HStdUtil.Parse(src, (x) => UInt32.Parse(x, styles, provider));
    }

    public static uint Parse(string src, System.Globalization.NumberStyles styles, IFormatProvider? provider, uint def)
    {
      return HStdUtil.Parse(src, def, (x) => UInt32.Parse(x, styles, provider));
    }

    public static uint ParseInvariant(string src)
    {
      return HStdUtil.ParseInvariant(src, UInt32.Parse);
    }

    public static uint ParseInvariant(string src, uint def)
    {
      return HStdUtil.ParseInvariant(src, def, UInt32.Parse);
    }

    public static uint ParseInvariant(string src, System.Globalization.NumberStyles styles)
    {
      // The lambda captures styles and receives the provider f from HStdUtil.ParseInvariant, which
      // calls it with the text.
      return HStdUtil.ParseInvariant(src, (x, f) => UInt32.Parse(x, styles, f));
    }

    public static uint ParseInvariant(string src, System.Globalization.NumberStyles styles, uint def)
    {
      return HStdUtil.ParseInvariant(src, def, (x, f) => UInt32.Parse(x, styles, f));
    }

    public static bool TryParse(string src, out uint dst)
    {
      // Parse(src) goes through ParseInvariant; any exception gives false with dst at 0.
      dst = 0;

      try
      {
        dst = Parse(src);
        return true;
      }
      catch
      {
        return false;
      }
    }

    public static bool TryParse(string src, uint def, out uint dst)
    {
      dst = 0;

      try
      {
        dst = Parse(src, def);
        return true;
      }
      catch
      {
        // dst becomes def when Parse(src, def) throws.
        dst = def;
        return false;
      }
    }

    public static bool TryParse(string src, System.Globalization.NumberStyles styles, out uint dst)
    {
      dst = 0;

      try
      {
        // styles reaches UInt32.Parse through the lambda in ParseInvariant; any failure gives
        // false.
        dst = Parse(src, styles);
        return true;
      }
      catch
      {
        return false;
      }
    }

    public static bool TryParse(string src, System.Globalization.NumberStyles styles, uint def, out uint dst)
    {
      dst = 0;

      try
      {
        dst = Parse(src, styles, def);
        return true;
      }
      catch
      {
        dst = def;
        return false;
      }
    }

    public static bool TryParse(string src, IFormatProvider? provider, out uint dst)
    {
      dst = 0;

      try
      {
        // A null provider reaches UInt32.Parse, which then uses the current culture.
        dst = Parse(src, provider);
        return true;
      }
      catch
      {
        return false;
      }
    }

    public static bool TryParse(string src, IFormatProvider? provider, uint def, out uint dst)
    {
      dst = 0;

      try
      {
        // On an exception of any type, dst becomes def.
        dst = Parse(src, provider, def);
        return true;
      }
      catch
      {
        dst = def;
        return false;
      }
    }

    public static bool TryParse(string src, System.Globalization.NumberStyles styles, IFormatProvider? provider,
      out uint dst)
    {
      dst = 0;

      try
      {
        dst = Parse(src, styles, provider);
        return true;
      }
      catch
      {
        return false;
      }
    }

    public static bool TryParse(string src, System.Globalization.NumberStyles styles, IFormatProvider? provider,
      uint def, out uint dst)
    {
      dst = 0;

      try
      {
        dst = Parse(src, styles, provider, def);
        return true;
      }
      catch
      {
        dst = def;
        return false;
      }
    }

    /// <summary>
    /// The invariant counterpart, with the same result as TryParse(src, out dst), since Parse
    /// forwards here.
    /// </summary>
    public static bool TryParseInvariant(string src, out uint dst)
    {
      dst = 0;

      try
      {
        dst = ParseInvariant(src);
        return true;
      }
      catch
      {
        return false;
      }
    }

    public static bool TryParseInvariant(string src, uint def, out uint dst)
    {
      dst = 0;

      try
      {
        dst = ParseInvariant(src, def);
        return true;
      }
      catch
      {
        dst = def;
        return false;
      }
    }

    public static bool TryParseInvariant(string src, System.Globalization.NumberStyles styles, out uint dst)
    {
      dst = 0;

      try
      {
        // Same as the styles overload of TryParse, because Parse(src, styles) forwards to
        // ParseInvariant(src, styles).
        dst = ParseInvariant(src, styles);
        return true;
      }
      catch
      {
        return false;
      }
    }

    public static bool TryParseInvariant(string src, System.Globalization.NumberStyles styles, uint def, out uint dst)
    {
      dst = 0;

      try
      {
        dst = ParseInvariant(src, styles, def);
        return true;
      }
      catch
      {
        dst = def;
        return false;
      }
    }

    public static bool TryParse(string src, out uint dst, out HParseValueException? e)
    {
      // Typed-error variant: only HParseValueException is captured into e; other exception types
      // propagate instead of producing false.
      dst = 0;
      e = null;

      try
      {
        dst = Parse(src);
        return true;
      }
      catch (HParseValueException ex)
      {
        e = ex;
        return false;
      }
    }

    public static bool TryParse(string src, uint def, out uint dst, out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        dst = Parse(src, def);
        return true;
      }
      catch (HParseValueException ex)
      {
        e = ex;
        // dst takes def only for the captured exception type.
        dst = def;
        return false;
      }
    }

    public static bool TryParse(string src, System.Globalization.NumberStyles styles, out uint dst,
      out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        dst = Parse(src, styles);
        return true;
      }
      catch (HParseValueException ex)
      {
        e = ex;
        return false;
      }
    }

    public static bool TryParse(string src, System.Globalization.NumberStyles styles, uint def, out uint dst,
      out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        dst = Parse(src, styles, def);
        return true;
      }
      catch (HParseValueException ex)
      {
        e = ex;
        dst = def;
        return false;
      }
    }

    public static bool TryParse(string src, IFormatProvider? provider, out uint dst,
      out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        dst = Parse(src, provider);
        return true;
      }
      catch (HParseValueException ex)
      {
        e = ex;
        return false;
      }
    }

    public static bool TryParse(string src, IFormatProvider? provider, uint def, out uint dst,
      out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        dst = Parse(src, provider, def);
        return true;
      }
      catch (HParseValueException ex)
      {
        e = ex;
        dst = def;
        return false;
      }
    }

    public static bool TryParse(string src, System.Globalization.NumberStyles styles, IFormatProvider? provider,
      out uint dst, out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        // Provider and styles both go to UInt32.Parse through HStdUtil.Parse; e stays null on
        // success.
        dst = Parse(src, styles, provider);
        return true;
      }
      catch (HParseValueException ex)
      {
        e = ex;
        return false;
      }
    }

    public static bool TryParse(string src, System.Globalization.NumberStyles styles, IFormatProvider? provider,
      uint def, out uint dst, out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        // e carries the caught exception, so the caller can report why the text was rejected.
        dst = Parse(src, styles, provider, def);
        return true;
      }
      catch (HParseValueException ex)
      {
        e = ex;
        dst = def;
        return false;
      }
    }

    public static bool TryParseInvariant(string src, out uint dst, out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        // e stays null on success, and dst keeps the parsed value.
        dst = ParseInvariant(src);
        return true;
      }
      catch (HParseValueException ex)
      {
        e = ex;
        return false;
      }
    }

    public static bool TryParseInvariant(string src, uint def, out uint dst,
      out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        // Returns false with e set and dst = def when HParseValueException is thrown.
        dst = ParseInvariant(src, def);
        return true;
      }
      catch (HParseValueException ex)
      {
        e = ex;
        dst = def;
        return false;
      }
    }

    public static bool TryParseInvariant(string src, System.Globalization.NumberStyles styles, out uint dst,
      out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        dst = ParseInvariant(src, styles);
        return true;
      }
      catch (HParseValueException ex)
      {
        e = ex;
        return false;
      }
    }

    public static bool TryParseInvariant(string src, System.Globalization.NumberStyles styles, uint def, out uint dst,
      out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        dst = ParseInvariant(src, styles, def);
        return true;
      }
      catch (HParseValueException ex)
      {
        e = ex;
        dst = def;
        return false;
      }
    }
  }
}
