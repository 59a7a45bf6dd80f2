/*
 * Formats and parses 64-bit unsigned integers with the same layering as the 32-bit helpers.
 * Decimal text is left-padded to a width or replaced by an overflow fill, and hex output is always
 * sixteen digits. HexParse feeds HStdUtil.ToHexDigitalString output to Convert.ToUInt64 with base
 * 16. Parse forwards to ParseInvariant or, with a provider, to HStdUtil.Parse, and each TryXxx
 * catches failures and sets dst to 0 or def. HUIntPtr reuses the hex parsers here.
 */
using System;
using System.Text;

namespace CommonHelpers
{
  // Helpers for UInt64

  [CLSCompliant(false)]
  public static class HUInt64
  {
    // UInt64.MaxValue = 18446744073709551615, string length = 20
    public const int StdMaxWidth = 20;

    // Выводит целое положительное число в формате .ToString(), то есть без ограничения ширины

    public static string ToNormalString(ulong value)
    {
      return value.ToString();
    }

    /// <param name="overflowChar"><para><c>null</c> means ignore overflow error</para></param>
    public static string ToFixedWidthStr(ulong value, int width = StdMaxWidth, char? overflowChar = '*')
    {
      // Example: value 7 with width 4 gives "   7". The default width of 20 fits UInt64.MaxValue
      // exactly, so norm is 0 and nothing is inserted.
      StringBuilder str = new StringBuilder(value.ToString());
      int norm = width - str.Length;

      if (norm >= 0)
        return str.Insert(0, " ", norm).ToString();

      // When too wide, 12345 at width 2 gives "**"; with a null overflowChar the full "12345"
      // comes back, longer than width.
      return overflowChar != null ? str.Clear().Append(overflowChar.Value, width).ToString() : str.ToString();
    }

    public static string ToDigitalStr(ulong value, int width = StdMaxWidth, char? overflowChar = '*')
    {
      StringBuilder str = new StringBuilder(value.ToString());
      // Zero-padding, e.g. 7 at width 3 gives "007".
      int norm = width - str.Length;

      if (norm >= 0)
        return str.Insert(0, "0", norm).ToString();

      // A negative width goes to the overflow branch, where Append rejects the negative repeat
      // count with ArgumentOutOfRangeException unless overflowChar is null.
      return overflowChar != null ? str.Clear().Append(overflowChar.Value, width).ToString() : str.ToString();
    }

    // value должен быть положительным

    public static string ToHexString(ulong value)
    {
      // Always sixteen lowercase digits: 4096 gives "0000000000001000".
      return value.ToString("x16");
    }

    public static string ToHexString(ulong value, bool withPrefix)
    {
      // The prefix adds "0x" in front, making eighteen characters in all.
      return withPrefix ? "0x" + ToHexString(value) : ToHexString(value);
    }

    public static uint HighPart(ulong value)
    {
      // The upper 32 bits: 0x1122334455667788 gives 0x11223344.
      return (uint)(value >> 32);
    }

    public static uint LowPart(ulong value)
    {
      // The cast keeps the lower 32 bits, so the same input gives 0x55667788.
      return (uint)value;
    }

    /// <summary>
    /// A ulong shift count is masked to six bits, so Flag(63) is 0x8000000000000000 and Flag(64) is
    /// 1.
    /// </summary>
    public static ulong Flag(int bitNo) => 1UL << bitNo;

    public static string ToFixedWidthStrEx(ulong value, int width, char? overflowChar, char padChar)
    {
      StringBuilder str = new StringBuilder(value.ToString());
      int norm = width - str.Length;

      // padChar fills the gap, e.g. '.' with 5 at width 3 gives "..5".
      if (norm >= 0)
        return str.Insert(0, padChar.ToString(), norm).ToString();

      return overflowChar != null ? str.Clear().Append(overflowChar.Value, width).ToString() : str.ToString();
    }

    public static ulong HexParse(string src)
    {
      // Convert.ToUInt64 with base 16 throws FormatException for non-hex text and
      // OverflowException above FFFFFFFFFFFFFFFF; the text it sees comes from
      // HStdUtil.ToHexDigitalString.
      return Convert.ToUInt64(HStdUtil.ToHexDigitalString(src), 16);
    }

    public static ulong HexParse(string src, ulong def)
    {
      // def goes only to ToHexDigitalString; Convert can still throw on the text that call
      // returns.
      return Convert.ToUInt64(HStdUtil.ToHexDigitalString(src, def), 16);
    }

    public static ulong HexParse(string src, HHexParseOptions options)
    {
      // The options change only the call to ToHexDigitalString; the conversion step is the same.
      return Convert.ToUInt64(HStdUtil.ToHexDigitalString(src, options), 16);
    }

    public static ulong HexParse(string src, HHexParseOptions options, ulong def)
    {
      return Convert.ToUInt64(HStdUtil.ToHexDigitalString(src, options, def), 16);
    }

    public static bool TryHexParse(string src, out ulong dst)
    {
      // dst is reset first, so it is 0 whenever the bare catch returns false.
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

    public static bool TryHexParse(string src, ulong def, out ulong dst)
    {
      dst = 0;

      try
      {
        dst = HexParse(src, def);
        return true;
      }
      catch
      {
        // dst falls back to def for every kind of exception.
        dst = def;
        return false;
      }
    }

    public static bool TryHexParse(string src, out ulong dst, out HParseValueException? e)
    {
      // e starts as null and only an HParseValueException fills it; other exception types pass
      // through uncaught.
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

    public static bool TryHexParse(string src, ulong def, out ulong dst, out HParseValueException? e)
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
        // dst is def only when the captured exception type was thrown.
        dst = def;
        return false;
      }
    }

    public static bool TryHexParse(string src, HHexParseOptions options, out ulong dst)
    {
      dst = 0;

      try
      {
        // The options are passed on; any failure gives false with dst at 0.
        dst = HexParse(src, options);
        return true;
      }
      catch
      {
        return false;
      }
    }

    public static bool TryHexParse(string src, HHexParseOptions options, ulong def, out ulong dst)
    {
      dst = 0;

      try
      {
        // With options and def, any exception gives false and dst = def.
        dst = HexParse(src, options, def);
        return true;
      }
      catch
      {
        dst = def;
        return false;
      }
    }

    public static bool TryHexParse(string src, HHexParseOptions options, out ulong dst, out HParseValueException? e)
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
        // Any exception other than HParseValueException leaves this method uncaught.
        e = ex;
        return false;
      }
    }

    public static bool TryHexParse(string src, HHexParseOptions options, ulong def, out ulong dst,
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

    public static ulong Parse(string src)
    {
      // The Parse overloads without a provider forward to ParseInvariant, so both names give the
      // same result.
      return HUInt64.ParseInvariant(src);
    }

    public static ulong Parse(string src, ulong def)
    {
      return HUInt64.ParseInvariant(src, def);
    }

    public static ulong Parse(string src, System.Globalization.NumberStyles styles)
    {
      return HUInt64.ParseInvariant(src, styles);
    }

    public static ulong Parse(string src, System.Globalization.NumberStyles styles, ulong def)
    {
      return HUInt64.ParseInvariant(src, styles, def);
    }

    public static ulong Parse(string src, IFormatProvider? provider)
    {
      // The lambda wraps UInt64.Parse for the one-argument delegate that HStdUtil.Parse takes; a
      // null provider means the current culture.
      return HStdUtil.Parse(src, (x) => UInt64.Parse(x, provider));
    }

    public static ulong Parse(string src, IFormatProvider? provider, ulong def)
    {
      return HStdUtil.Parse(src, def, (x) => UInt64.Parse(x, provider));
    }

    public static ulong Parse(string src, System.Globalization.NumberStyles styles, IFormatProvider? provider)
    {
      // styles and provider are both captured in the lambda and applied by UInt64.Parse.
      return HStdUtil.Parse(src, (x) => UInt64.Parse(x, styles, provider));
    }

    public static ulong Parse(string src, System.Globalization.NumberStyles styles, IFormatProvider? provider,
      ulong def)
    {
      return HStdUtil.Parse(src, def, (x) => UInt64.Parse(x, styles, provider));
    }

    public static ulong ParseInvariant(string src)
    {
      return HStdUtil.ParseInvariant(src, UInt64.Parse);
    }

    public static ulong ParseInvariant(string src, ulong def)
    {
      return HStdUtil.ParseInvariant(src, def, UInt64.Parse);
    }

    public static ulong ParseInvariant(string src, System.Globalization.NumberStyles styles)
    {
      // The lambda's second parameter f is the provider that HStdUtil.ParseInvariant passes in,
      // used together with the captured styles.
      return HStdUtil.ParseInvariant(src, (x, f) => UInt64.Parse(x, styles, f));
    }

    public static ulong ParseInvariant(string src, System.Globalization.NumberStyles styles, ulong def)
    {
      return HStdUtil.ParseInvariant(src, def, (x, f) => UInt64.Parse(x, styles, f));
    }

    public static bool TryParse(string src, out ulong dst)
    {
      // Any exception makes this false, with dst left at 0.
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

    public static bool TryParse(string src, ulong def, out ulong dst)
    {
      dst = 0;

      try
      {
        dst = Parse(src, def);
        return true;
      }
      catch
      {
        // Parse(src, def) threw, so dst becomes def.
        dst = def;
        return false;
      }
    }

    public static bool TryParse(string src, System.Globalization.NumberStyles styles, out ulong dst)
    {
      dst = 0;

      try
      {
        dst = Parse(src, styles);
        return true;
      }
      catch
      {
        return false;
      }
    }

    public static bool TryParse(string src, System.Globalization.NumberStyles styles, ulong def, out ulong dst)
    {
      dst = 0;

      try
      {
        // With styles plus def, dst is def when any exception occurs.
        dst = Parse(src, styles, def);
        return true;
      }
      catch
      {
        dst = def;
        return false;
      }
    }

    public static bool TryParse(string src, IFormatProvider? provider, out ulong dst)
    {
      dst = 0;

      try
      {
        // A null provider reaches UInt64.Parse and selects the current culture.
        dst = Parse(src, provider);
        return true;
      }
      catch
      {
        return false;
      }
    }

    public static bool TryParse(string src, IFormatProvider? provider, ulong def, out ulong dst)
    {
      dst = 0;

      try
      {
        dst = Parse(src, provider, def);
        return true;
      }
      catch
      {
        // dst receives def for every exception type.
        dst = def;
        return false;
      }
    }

    public static bool TryParse(string src, System.Globalization.NumberStyles styles, IFormatProvider? provider,
      out ulong dst)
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
      ulong def, out ulong dst)
    {
      dst = 0;

      try
      {
        // styles, provider and def all apply; on failure only def remains in dst.
        dst = Parse(src, styles, provider, def);
        return true;
      }
      catch
      {
        dst = def;
        return false;
      }
    }

    public static bool TryParseInvariant(string src, out ulong dst)
    {
      dst = 0;

      try
      {
        // Equivalent to TryParse(src, out dst), because Parse(src) forwards to
        // ParseInvariant(src).
        dst = ParseInvariant(src);
        return true;
      }
      catch
      {
        return false;
      }
    }

    public static bool TryParseInvariant(string src, ulong def, out ulong dst)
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

    public static bool TryParseInvariant(string src, System.Globalization.NumberStyles styles, out ulong dst)
    {
      dst = 0;

      try
      {
        // Gives the same result as the styles overload of TryParse, through the same forwarding.
        dst = ParseInvariant(src, styles);
        return true;
      }
      catch
      {
        return false;
      }
    }

    public static bool TryParseInvariant(string src, System.Globalization.NumberStyles styles, ulong def, out ulong dst)
    {
      dst = 0;

      try
      {
        // def covers failures of every type here.
        dst = ParseInvariant(src, styles, def);
        return true;
      }
      catch
      {
        dst = def;
        return false;
      }
    }

    public static bool TryParse(string src, out ulong dst, out HParseValueException? e)
    {
      // Only HParseValueException is turned into false with e set; other exceptions propagate to
      // the caller.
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

    public static bool TryParse(string src, ulong def, out ulong dst, out HParseValueException? e)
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
        // dst falls back to def at the same time as e is set.
        dst = def;
        return false;
      }
    }

    public static bool TryParse(string src, System.Globalization.NumberStyles styles, out ulong dst,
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

    public static bool TryParse(string src, System.Globalization.NumberStyles styles, ulong def, out ulong dst,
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

    public static bool TryParse(string src, IFormatProvider? provider, out ulong dst, out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        // Provider variant: e holds the HParseValueException when parsing fails.
        dst = Parse(src, provider);
        return true;
      }
      catch (HParseValueException ex)
      {
        e = ex;
        return false;
      }
    }

    public static bool TryParse(string src, IFormatProvider? provider, ulong def, out ulong dst,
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
      out ulong dst, out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        // An exception that is not of type HParseValueException is not caught here.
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
      ulong def, out ulong dst, out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        // Both styles and provider apply; on success e stays null and dst holds the value.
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

    public static bool TryParseInvariant(string src, out ulong dst, out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        // Invariant parse with a typed error: it returns false and sets e only for
        // HParseValueException.
        dst = ParseInvariant(src);
        return true;
      }
      catch (HParseValueException ex)
      {
        e = ex;
        return false;
      }
    }

    public static bool TryParseInvariant(string src, ulong def, out ulong dst, out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        // dst is def and e is set when ParseInvariant(src, def) throws HParseValueException.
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

    public static bool TryParseInvariant(string src, System.Globalization.NumberStyles styles, out ulong dst,
      out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        // styles flow into ParseInvariant; e captures only the typed parse error.
        dst = ParseInvariant(src, styles);
        return true;
      }
      catch (HParseValueException ex)
      {
        e = ex;
        return false;
      }
    }

    public static bool TryParseInvariant(string src, System.Globalization.NumberStyles styles, ulong def, out ulong dst,
      out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        // On HParseValueException, dst is def and e describes the failure.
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
