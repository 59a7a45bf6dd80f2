/*
 * Formats, splits, builds and parses ushort values using the invariant culture. ToFixedWidthStr
 * and ToDigitalStr both render through ToNormalString and then ToFixedWidthStrEx, differing only
 * in the pad character. ToHexString, HighByte, LowByte and Flag handle the value at the bit level.
 * Decimal parsing forwards to XHValueParser or XHNumParser, and hexadecimal parsing forwards to
 * XHHexParser with optional XHHexParseOptions. The static constructor runs before any member is
 * first used.
 */
using System;
using System.Globalization;
using JetBrains.Annotations;

namespace LorvoZo
{
    /// <summary>
    /// ushort is not a CLS-compliant type, and it appears in every public signature here, so the
    /// class opts out of CLS compliance.
    /// </summary>
    [System.CLSCompliant(false)]
    public static class XHUInt16
    {
        #region Const

        /// <summary>
        /// Five characters hold the longest ushort text, "65535", so default-width output never
        /// overflows.
        /// </summary>
        public const int StdMaxWidth = 5;

        #endregion

        #region Number Ops

        [NotNull]
        public static string ToNormalString(ushort value)
        {
            // "G" with invariant info yields 1 to 5 plain digits with no sign and no separators,
            // so string length equals digit count.
            return value.ToString("G", NumberFormatInfo.InvariantInfo);
        }

        [NotNull]
        public static string ToFixedWidthStr(ushort value, int width = StdMaxWidth,
            char? overflowChar = '*')
        {
            // Pads with spaces, so 42 at width 5 becomes "   42".
            return ToFixedWidthStrEx(value, width, overflowChar, ' ');
        }

        [NotNull]
        public static string ToDigitalStr(ushort value, int width = StdMaxWidth,
            char? overflowChar = '*')
        {
            // Unlike the sbyte version, no negative case exists, so every value is zero-padded: 42
            // becomes "00042". A narrower width such as 3 turns 65535 into "*35".
            return ToFixedWidthStrEx(value, width, overflowChar, '0');
        }

        [NotNull]
        public static string ToHexString(ushort value)
        {
            // Calls the two-argument form with withPrefix false.
            return ToHexString(value, false);
        }

        [NotNull]
        public static string ToHexString(ushort value, bool withPrefix)
        {
            // Delegates to Numeric.ToHexString, passing the value, 4 and the prefix flag
            // unchanged.
            return Numeric.ToHexString(value, 4, withPrefix);
        }

        public static byte HighByte(ushort value)
        {
            // The ushort is promoted to int before shifting, so the result is 0 to 255 and the
            // checked cast cannot throw. For example, 0x1234 gives 0x12.
            return checked((byte)(value >> 8));
        }

        public static byte LowByte(ushort value)
        {
            // Masking with 0xFF keeps only the low eight bits, so the checked cast cannot throw.
            // For example, 0x1234 gives 0x34.
            return checked((byte)(value & 0xFF));
        }

        public static ushort Flag(int bitNo)
        {
            // The range 0 to 15 passed here matches the sixteen bit positions of a ushort.
            if (!XHOps.IsBetween(bitNo, 0, 15)) throw new ArgumentOutOfRangeException();
            // The shift is done in int. The largest accepted bit, 15, gives 32768, which fits a
            // ushort, so the checked cast succeeds for every bit number that passes the range
            // test.
            return checked((ushort)(1 << bitNo));
        }

        /// <summary>
        /// Runs LorvoZo_Core.Access() once before first use of any member of this type.
        /// </summary>
        static XHUInt16()
        {
            LorvoZo_Core.Access();
        }

        #endregion

        [NotNull]
        public static string ToFixedWidthStrEx(ushort value, int width, char? overflowChar, char padChar)
        {
            // Rejects a width of zero or less, which keeps the Substring arithmetic below within
            // bounds.
            if (!(width > 0)) throw new ArgumentOutOfRangeException();
            string normalstr = ToNormalString(value);
            // An exact fit is returned unchanged. With a null overflowChar, an oversized string is
            // also returned whole, so 65535 at width 2 stays "65535".
            if (normalstr.Length == width || (normalstr.Length > width && overflowChar == null))
                return normalstr;
            // Short strings are left-padded. Long ones keep their last width-1 digits after the
            // mark: "12345" at width 3 gives 5-3+1=3, Substring(3) is "45", result "*45". At width
            // 1 only the mark remains.
            return normalstr.Length <= width
                ? normalstr.PadLeft(width, padChar)
                : overflowChar + (width > 1 ? normalstr.Substring(normalstr.Length - width + 1) : "");
        }

        #region Hex Parsing

        public static ushort HexParse(string src)
        {
            // Hex parsing goes entirely through XHHexParser with ushort as the type argument.
            // Digit rules and prefix handling are decided there.
            return XHHexParser.Parse<ushort>(src);
        }

        public static ushort HexParse(string src, ushort def)
        {
            return XHHexParser.Parse<ushort>(src, def);
        }

        public static ushort HexParse(string src, XHHexParseOptions options)
        {
            // The XHHexParseOptions value is passed to XHHexParser unchanged.
            return XHHexParser.Parse<ushort>(src, options);
        }

        public static ushort HexParse(string src, XHHexParseOptions options, ushort def)
        {
            return XHHexParser.Parse<ushort>(src, options, def);
        }

        public static bool TryHexParse(string src, out ushort dst)
        {
            return XHHexParser.TryParse(src, out dst);
        }

        public static bool TryHexParse(string src, ushort def, out ushort dst)
        {
            return XHHexParser.TryParse(src, def, out dst);
        }

        public static bool TryHexParse(string src, out ushort dst, out XHParseValueException e)
        {
            // Like the decimal TryParse forms, these also return an XHParseValueException through
            // e from XHHexParser.
            return XHHexParser.TryParse(src, out dst, out e);
        }

        public static bool TryHexParse(string src, ushort def, out ushort dst, out XHParseValueException e)
        {
            return XHHexParser.TryParse(src, def, out dst, out e);
        }

        public static bool TryHexParse(string src, XHHexParseOptions options, out ushort dst)
        {
            return XHHexParser.TryParse(src, options, out dst);
        }

        public static bool TryHexParse(string src, XHHexParseOptions options, ushort def, out ushort dst)
        {
            return XHHexParser.TryParse(src, options, def, out dst);
        }

        public static bool TryHexParse(string src, XHHexParseOptions options, out ushort dst, out XHParseValueException e)
        {
            return XHHexParser.TryParse(src, options, out dst, out e);
        }

        public static bool TryHexParse(string src, XHHexParseOptions options, ushort def, out ushort dst, out XHParseValueException e)
        {
            return XHHexParser.TryParse(src, options, def, out dst, out e);
        }
        #endregion

        #region Parsing

        public static ushort Parse(string src)
        {
            // Decimal overloads without NumberStyles go to XHValueParser, and those taking
            // NumberStyles go to XHNumParser. Every argument is passed through unchanged.
            return XHValueParser.Parse<ushort>(src);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "RedundantOverload.Local")]
        public static ushort Parse(string src, ushort def)
        {
            // No explicit type argument is given here. The generic type is inferred as ushort from
            // def, so this calls the same kind of method as its siblings.
            return XHValueParser.Parse(src, def);
        }

        public static ushort Parse(string src, NumberStyles styles)
        {
            return XHNumParser.Parse<ushort>(src, styles);
        }

        public static ushort Parse(string src, NumberStyles styles, ushort def)
        {
            return XHNumParser.Parse<ushort>(src, styles, def);
        }

        public static ushort Parse(string src, IFormatProvider provider)
        {
            return XHValueParser.Parse<ushort>(src, provider);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "RedundantOverload.Local")]
        public static ushort Parse(string src, IFormatProvider provider, ushort def)
        {
            return XHValueParser.Parse<ushort>(src, provider, def);
        }

        public static ushort Parse(string src, NumberStyles styles, IFormatProvider provider)
        {
            return XHNumParser.Parse<ushort>(src, styles, provider);
        }

        public static ushort Parse(string src, NumberStyles styles, IFormatProvider provider, ushort def)
        {
            return XHNumParser.Parse<ushort>(src, styles, provider, def);
        }

        public static ushort ParseInvariant(string src)
        {
            // The invariant overloads take no provider and call XHNumParser's invariant entry
            // points.
            return XHNumParser.ParseInvariant<ushort>(src);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "RedundantOverload.Local")]
        public static ushort ParseInvariant(string src, ushort def)
        {
            return XHNumParser.ParseInvariant<ushort>(src, def);
        }

        public static ushort ParseInvariant(string src, NumberStyles styles)
        {
            return XHNumParser.ParseInvariant<ushort>(src, styles);
        }

        public static ushort ParseInvariant(string src, NumberStyles styles, ushort def)
        {
            return XHNumParser.ParseInvariant<ushort>(src, styles, def);
        }

        public static bool TryParse(string src, out ushort dst)
        {
            return XHValueParser.TryParse(src, out dst);
        }

        public static bool TryParse(string src, ushort def, out ushort dst)
        {
            return XHValueParser.TryParse(src, def, out dst);
        }

        public static bool TryParse(string src, NumberStyles styles, out ushort dst)
        {
            return XHNumParser.TryParse(src, styles, out dst);
        }

        public static bool TryParse(string src, NumberStyles styles, ushort def, out ushort dst)
        {
            return XHNumParser.TryParse(src, styles, def, out dst);
        }

        public static bool TryParse(string src, IFormatProvider provider, out ushort dst)
        {
            return XHValueParser.TryParse(src, provider, out dst);
        }

        public static bool TryParse(string src, IFormatProvider provider, ushort def, out ushort dst)
        {
            return XHValueParser.TryParse(src, provider, def, out dst);
        }

        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, out ushort dst)
        {
            return XHNumParser.TryParse(src, styles, provider, out dst);
        }

        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, ushort def, out ushort dst)
        {
            return XHNumParser.TryParse(src, styles, provider, def, out dst);
        }

        public static bool TryParseInvariant(string src, out ushort dst)
        {
            return XHNumParser.TryParseInvariant(src, out dst);
        }

        public static bool TryParseInvariant(string src, ushort def, out ushort dst)
        {
            return XHNumParser.TryParseInvariant(src, def, out dst);
        }

        public static bool TryParseInvariant(string src, NumberStyles styles, out ushort dst)
        {
            return XHNumParser.TryParseInvariant(src, styles, out dst);
        }

        public static bool TryParseInvariant(string src, NumberStyles styles, ushort def, out ushort dst)
        {
            return XHNumParser.TryParseInvariant(src, styles, def, out dst);
        }

        public static bool TryParse(string src, out ushort dst, out XHParseValueException e)
        {
            // These overloads also return an XHParseValueException through e, from the same parser
            // the matching overload without e uses.
            return XHValueParser.TryParse(src, out dst, out e);
        }

        public static bool TryParse(string src, ushort def, out ushort dst, out XHParseValueException e)
        {
            return XHValueParser.TryParse(src, def, out dst, out e);
        }

        public static bool TryParse(string src, NumberStyles styles, out ushort dst, out XHParseValueException e)
        {
            return XHNumParser.TryParse(src, styles, out dst, out e);
        }

        public static bool TryParse(string src, NumberStyles styles, ushort def, out ushort dst,
            out XHParseValueException e)
        {
            return XHNumParser.TryParse(src, styles, def, out dst, out e);
        }

        public static bool TryParse(string src, IFormatProvider provider, out ushort dst, out XHParseValueException e)
        {
            return XHValueParser.TryParse(src, provider, out dst, out e);
        }

        public static bool TryParse(string src, IFormatProvider provider, ushort def, out ushort dst,
            out XHParseValueException e)
        {
            return XHValueParser.TryParse(src, provider, def, out dst, out e);
        }

        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, out ushort dst,
            out XHParseValueException e)
        {
            return XHNumParser.TryParse(src, styles, provider, out dst, out e);
        }

        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, ushort def, out ushort dst,
            out XHParseValueException e)
        {
            return XHNumParser.TryParse(src, styles, provider, def, out dst, out e);
        }

        public static bool TryParseInvariant(string src, out ushort dst, out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant(src, out dst, out e);
        }

        public static bool TryParseInvariant(string src, ushort def, out ushort dst, out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant(src, def, out dst, out e);
        }

        public static bool TryParseInvariant(string src, NumberStyles styles, out ushort dst, out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant(src, styles, out dst, out e);
        }

        public static bool TryParseInvariant(string src, NumberStyles styles, ushort def, out ushort dst,
            out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant(src, styles, def, out dst, out e);
        }

        #endregion
    }
}
