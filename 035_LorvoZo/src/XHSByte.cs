/*
 * Formats and parses sbyte values using the invariant culture. ToFixedWidthStr and ToDigitalStr
 * both render through ToNormalString and then ToFixedWidthStrEx; they differ in the pad character
 * and in how negatives are treated. Flag builds single-bit masks. Every Parse and TryParse
 * overload forwards to a shared generic parser: XHValueParser when neither NumberStyles nor an
 * invariant variant is involved, XHNumParser otherwise. The static constructor runs before any
 * member is first used.
 */
using System;
using System.Globalization;
using JetBrains.Annotations;

namespace LorvoZo
{
    /// <summary>
    /// sbyte is not a CLS-compliant type, and it appears in every public signature here, so the
    /// class opts out of CLS compliance.
    /// </summary>
    [System.CLSCompliant(false)]
    public static class XHSByte
    {
        #region Const

        /// <summary>
        /// Four characters are enough for the longest sbyte text, "-128".
        /// </summary>
        public const int StdMaxWidth = 4;
        /// <summary>
        /// Three characters are enough for the longest non-negative sbyte text, "127".
        /// </summary>
        public const int StdMaxWidthWithoutSign = 3;

        #endregion

        #region Number Ops

        [NotNull]
        public static string ToNormalString(sbyte value)
        {
            // The "G" format with invariant info yields plain digits, with a leading "-" only for
            // negatives and no group separators. The length is therefore 1 to 4, which is the
            // width arithmetic in ToFixedWidthStrEx relies on.
            return value.ToString("G", NumberFormatInfo.InvariantInfo);
        }

        [NotNull]
        public static string ToFixedWidthStr(sbyte value, int width = StdMaxWidth,
            char? overflowChar = '*')
        {
            // Pads with spaces, so 5 at the default width 4 becomes "   5".
            return ToFixedWidthStrEx(value, width, overflowChar, ' ');
        }

        [NotNull]
        public static string ToDigitalStr(sbyte value, int width = StdMaxWidthWithoutSign,
            char? overflowChar = '*')
        {
            // A width of zero or less is rejected before any formatting.
            if (!(width > 0)) throw new ArgumentOutOfRangeException();
            // Negative values never show digits: -5 at width 3 becomes "***". Non-negative values
            // are zero-padded, so 7 becomes "007".
            return value >= 0 ? ToFixedWidthStrEx(value, width, overflowChar, '0') : new string(overflowChar.Value, width);
        }

        public static sbyte Flag(int bitNo)
        {
            if (!XHOps.IsBetween(bitNo, 0, 7)) throw new ArgumentOutOfRangeException();
            // Shifts 1 left by the bit number. Bit 7 is the sign bit of an sbyte, so in the
            // default unchecked context Flag(7) is -128, not 128.
            return (sbyte)(1 << bitNo);
        }

        /// <summary>
        /// Runs LorvoZo_Core.Access() once before first use of any member of this type.
        /// </summary>
        static XHSByte()
        {
            LorvoZo_Core.Access();
        }

        #endregion

        [NotNull]
        public static string ToFixedWidthStrEx(sbyte value, int width, char? overflowChar, char padChar)
        {
            // Rejects a width of zero or less, so the Substring arithmetic below always has a
            // positive width.
            if (!(width > 0)) throw new ArgumentOutOfRangeException();
            string normalstr = ToNormalString(value);
            // An exact fit is returned as is. An oversized string with a null overflowChar is also
            // returned whole, so "-128" at width 2 stays "-128" and the result may be longer than
            // width.
            if (normalstr.Length == width || (normalstr.Length > width && overflowChar == null))
                return normalstr;
            // Short strings are left-padded to width. Long strings keep their last width-1
            // characters behind the overflow mark: "-128" at width 3 gives 4-3+1=2, Substring(2)
            // is "28", result "*28". At width 1 the result is the mark alone.
            return normalstr.Length <= width
                ? normalstr.PadLeft(width, padChar)
                : overflowChar + (width > 1 ? normalstr.Substring(normalstr.Length - width + 1) : "");
        }

        #region Parsing

        public static sbyte Parse(string src)
        {
            // Overloads without NumberStyles go to XHValueParser, and those taking NumberStyles go
            // to XHNumParser. Every argument, including def, is passed through unchanged.
            return XHValueParser.Parse<sbyte>(src);
        }

        public static sbyte Parse(string src, sbyte def)
        {
            return XHValueParser.Parse<sbyte>(src, def);
        }

        public static sbyte Parse(string src, NumberStyles styles)
        {
            return XHNumParser.Parse<sbyte>(src, styles);
        }

        public static sbyte Parse(string src, NumberStyles styles, sbyte def)
        {
            return XHNumParser.Parse<sbyte>(src, styles, def);
        }

        public static sbyte Parse(string src, IFormatProvider provider)
        {
            return XHValueParser.Parse<sbyte>(src, provider);
        }

        public static sbyte Parse(string src, IFormatProvider provider, sbyte def)
        {
            return XHValueParser.Parse<sbyte>(src, provider, def);
        }

        public static sbyte Parse(string src, NumberStyles styles, IFormatProvider provider)
        {
            return XHNumParser.Parse<sbyte>(src, styles, provider);
        }

        public static sbyte Parse(string src, NumberStyles styles, IFormatProvider provider, sbyte def)
        {
            return XHNumParser.Parse<sbyte>(src, styles, provider, def);
        }

        public static sbyte ParseInvariant(string src)
        {
            // All ParseInvariant and TryParseInvariant overloads use XHNumParser's invariant entry
            // points rather than a provider argument.
            return XHNumParser.ParseInvariant<sbyte>(src);
        }

        public static sbyte ParseInvariant(string src, sbyte def)
        {
            return XHNumParser.ParseInvariant<sbyte>(src, def);
        }

        public static sbyte ParseInvariant(string src, NumberStyles styles)
        {
            return XHNumParser.ParseInvariant<sbyte>(src, styles);
        }

        public static sbyte ParseInvariant(string src, NumberStyles styles, sbyte def)
        {
            return XHNumParser.ParseInvariant<sbyte>(src, styles, def);
        }

        public static bool TryParse(string src, out sbyte dst)
        {
            return XHValueParser.TryParse(src, out dst);
        }

        public static bool TryParse(string src, sbyte def, out sbyte dst)
        {
            return XHValueParser.TryParse(src, def, out dst);
        }

        public static bool TryParse(string src, NumberStyles styles, out sbyte dst)
        {
            return XHNumParser.TryParse(src, styles, out dst);
        }

        public static bool TryParse(string src, NumberStyles styles, sbyte def, out sbyte dst)
        {
            return XHNumParser.TryParse(src, styles, def, out dst);
        }
        
        public static bool TryParse(string src, IFormatProvider provider, out sbyte dst)
        {
            return XHValueParser.TryParse(src, provider, out dst);
        }

        public static bool TryParse(string src, IFormatProvider provider, sbyte def, out sbyte dst)
        {
            return XHValueParser.TryParse(src, provider, def, out dst);
        }

        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, out sbyte dst)
        {
            return XHNumParser.TryParse(src, styles, provider, out dst);
        }

        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, sbyte def, out sbyte dst)
        {
            return XHNumParser.TryParse(src, styles, provider, def, out dst);
        }

        public static bool TryParseInvariant(string src, out sbyte dst)
        {
            return XHNumParser.TryParseInvariant(src, out dst);
        }

        public static bool TryParseInvariant(string src, sbyte def, out sbyte dst)
        {
            return XHNumParser.TryParseInvariant(src, def, out dst);
        }

        public static bool TryParseInvariant(string src, NumberStyles styles, out sbyte dst)
        {
            return XHNumParser.TryParseInvariant(src, styles, out dst);
        }

        public static bool TryParseInvariant(string src, NumberStyles styles, sbyte def, out sbyte dst)
        {
            return XHNumParser.TryParseInvariant(src, styles, def, out dst);
        }

        public static bool TryParse(string src, out sbyte dst, out XHParseValueException e)
        {
            // These overloads also return an XHParseValueException through e, as produced by the
            // same parser the plain TryParse variant uses.
            return XHValueParser.TryParse(src, out dst, out e);
        }

        public static bool TryParse(string src, sbyte def, out sbyte dst, out XHParseValueException e)
        {
            return XHValueParser.TryParse(src, def, out dst, out e);
        }

        public static bool TryParse(string src, NumberStyles styles, out sbyte dst, out XHParseValueException e)
        {
            return XHNumParser.TryParse(src, styles, out dst, out e);
        }

        public static bool TryParse(string src, NumberStyles styles, sbyte def, out sbyte dst,
            out XHParseValueException e)
        {
            return XHNumParser.TryParse(src, styles, def, out dst, out e);
        }

        public static bool TryParse(string src, IFormatProvider provider, out sbyte dst, out XHParseValueException e)
        {
            return XHValueParser.TryParse(src, provider, out dst, out e);
        }

        public static bool TryParse(string src, IFormatProvider provider, sbyte def, out sbyte dst,
            out XHParseValueException e)
        {
            return XHValueParser.TryParse(src, provider, def, out dst, out e);
        }

        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, out sbyte dst,
            out XHParseValueException e)
        {
            return XHNumParser.TryParse(src, styles, provider, out dst, out e);
        }

        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, sbyte def, out sbyte dst,
            out XHParseValueException e)
        {
            return XHNumParser.TryParse(src, styles, provider, def, out dst, out e);
        }

        public static bool TryParseInvariant(string src, out sbyte dst, out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant(src, out dst, out e);
        }

        public static bool TryParseInvariant(string src, sbyte def, out sbyte dst, out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant(src, def, out dst, out e);
        }

        public static bool TryParseInvariant(string src, NumberStyles styles, out sbyte dst, out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant(src, styles, out dst, out e);
        }

        public static bool TryParseInvariant(string src, NumberStyles styles, sbyte def, out sbyte dst,
            out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant(src, styles, def, out dst, out e);
        }
        #endregion

    }
}
