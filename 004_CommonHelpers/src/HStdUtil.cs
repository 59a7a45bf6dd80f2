using System;
using System.Globalization;

namespace CommonHelpers
{
  /// <summary>
  /// Shared steps of the number helpers: preparing hexadecimal text and calling a parse
  /// function with the rules of the library (empty text gives the default when one is passed;
  /// format and overflow errors become HParseValueException).
  /// </summary>
  internal static class HStdUtil
  {
    /// <summary>
    /// The trimmed text (Convert with base 16 accepts one "0x" prefix itself).
    /// </summary>
    public static string ToHexDigitalString(string src)
    {
      HArgChecking.VerifyNotNull(src);
      return src.Trim();
    }

    /// <summary>
    /// As above; empty text gives the digits of def.
    /// </summary>
    public static string ToHexDigitalString(string src, ulong def)
    {
      var s = ToHexDigitalString(src);
      return s != "" ? s : def.ToString("x", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The digits without the prefix, checked against the prefix options.
    /// </summary>
    public static string ToHexDigitalString(string src, HHexParseOptions options)
    {
      var s = ToHexDigitalString(src);

      if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
      {
        if ((options & (HHexParseOptions.AllowPrefix | HHexParseOptions.RequirePrefix)) == 0)
          throw new HParseValueException("Hexadecimal prefix is not allowed.");
        s = s.Substring(2);
      }
      else if ((options & HHexParseOptions.RequirePrefix) != 0)
        throw new HParseValueException("Hexadecimal prefix is required.");

      if (s.Trim() == "")
        throw new HParseValueException("Value string is empty.");

      return s;
    }

    public static string ToHexDigitalString(string src, HHexParseOptions options, ulong def)
    {
      return ToHexDigitalString(src).Length != 0
        ? ToHexDigitalString(src, options)
        : def.ToString("x", CultureInfo.InvariantCulture);
    }

    public static T Parse<T>(string src, Func<string, T> parse)
    {
      HArgChecking.VerifyNotNull(src);
      try
      {
        return parse(src);
      }
      catch (FormatException e) { throw new HParseValueException(e.Message, e); }
      catch (OverflowException e) { throw new HParseValueException(e.Message, e); }
    }

    public static T Parse<T>(string src, T def, Func<string, T> parse)
    {
      HArgChecking.VerifyNotNull(src);
      return src.Trim() == "" ? def : Parse(src, parse);
    }

    public static T ParseInvariant<T>(string src, Func<string, IFormatProvider, T> parse)
    {
      return Parse(src, (x) => parse(x, CultureInfo.InvariantCulture));
    }

    public static T ParseInvariant<T>(string src, T def, Func<string, IFormatProvider, T> parse)
    {
      return Parse(src, def, (x) => parse(x, CultureInfo.InvariantCulture));
    }
  }
}
