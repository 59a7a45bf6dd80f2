/*
 * Parses UInt16 text with given number styles or hexadecimal options, with an optional fallback,
 * and splits a 32-bit value into 16-bit halves. The hex overloads turn HHexParseOptions into
 * NumberStyles.HexNumber and the invariant culture and reach the same TryParse core as Parse.
 */
using System;
using System.Globalization;

namespace CommonHelpers.WASM
{
  // The shared overloads that the HUInt16 parse methods route to. hadDef tells whether def is a
  // real fallback: empty text then gives def; text that does not parse gives def in dst (TryParse)
  // or an HParseValueException (Parse without a fallback).
  public static partial class HUInt16
  {
    /// <summary>
    /// The cast keeps the low 16 bits, e.g. 0x12345678 gives 0x5678.
    /// </summary>
    [CLSCompliant(false)]
    public static ushort GetLowPart(uint value) { return unchecked((ushort)value); }

    /// <summary>
    /// Shifting first lets the upper 16 bits survive the cast: 0x12345678 gives 0x1234.
    /// </summary>
    [CLSCompliant(false)]
    public static ushort GetHighPart(uint value) { return unchecked((ushort)(value >> 16)); }

    private static ushort HexParse(string src, HHexParseOptions options, ushort def, bool hadDef)
    {
      return Parse(src, options.GetStdNumberStyles(), options.GetStdCulture(), def, hadDef);
    }

    private static bool TryHexParse(string src, HHexParseOptions options, ushort defaultValue, bool hadDef, out ushort dst)
    {
      HParseValueException e;
      return TryParse(src, options.GetStdNumberStyles(), options.GetStdCulture(), defaultValue, hadDef, out dst, out e);
    }

    private static bool TryHexParse(string src, HHexParseOptions options, ushort defaultValue, bool hadDef, out ushort dst, out HParseValueException e)
    {
      return TryParse(src, options.GetStdNumberStyles(), options.GetStdCulture(), defaultValue, hadDef, out dst, out e);
    }

    private static ushort Parse(string src, NumberStyles styles, IFormatProvider provider, ushort def, bool hadDef)
    {
      ushort dst;
      HParseValueException e;
      // With a fallback, a failed parse returns def instead of throwing.
      if (!TryParse(src, styles, provider, def, hadDef, out dst, out e) && !hadDef)
        throw e;
      return dst;
    }

    private static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, ushort def, bool hadDef, out ushort dst)
    {
      HParseValueException e;
      return TryParse(src, styles, provider, def, hadDef, out dst, out e);
    }

    private static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, ushort def, bool hadDef, out ushort dst, out HParseValueException e)
    {
      // Blank text is checked before ushort.TryParse, which would reject it; without a fallback,
      // blank text fails.
      if (hadDef && string.IsNullOrWhiteSpace(src))
      {
        dst = def;
        e = null;
        return true;
      }

      if (ushort.TryParse(src, styles, provider, out dst))
      {
        e = null;
        return true;
      }

      // Even on failure dst gets a value: def with a fallback, else 0.
      dst = hadDef ? def : default(ushort);
      e = new HParseValueException(string.Format("\"{0}\" is not a valid UInt16 value.", src));
      return false;
    }
  }
}
