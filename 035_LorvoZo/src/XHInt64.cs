/*
 * Formats and parses 64-bit signed integers and builds single-bit long masks. Culture-independent
 * "G" text from ToNormalString feeds ToFixedWidthStrEx, which ToFixedWidthStr calls with space
 * padding and ToDigitalStr calls with zero padding after it has handled negative values on its
 * own. The parse overloads only forward: those with NumberStyles, and every invariant one, go to
 * XHNumParser and the rest to XHValueParser, each with long as the type argument. A static
 * constructor calls LorvoZo_Core.Access once before the first static method runs.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace LorvoZo
{
    public static class XHInt64
    {
        /// <summary>
        /// Twenty characters fit any long: long.MinValue is "-9223372036854775808", nineteen digits
        /// plus the sign. This makes it the width at which ToFixedWidthStr never truncates.
        /// </summary>
        public const int  StdMaxWidth             = 20;
        /// <summary>
        /// Nineteen characters fit any non-negative long, up to long.MaxValue,
        /// "9223372036854775807". This is the matching default for ToDigitalStr, which prints no
        /// sign.
        /// </summary>
        public const int  StdMaxWidthWithoutSign  = 19;

        /// <summary>
        /// The invariant provider makes the result's length depend only on the value. For example,
        /// 5000000000 gives "5000000000", ten characters, with no group separators in any culture.
        /// </summary>
        public static string ToNormalString(long value) {
            return value.ToString("G", System.Globalization.NumberFormatInfo.InvariantInfo);
        }
        /// <summary>
        /// Space-pads to width; 9 at the default width 20 gives nineteen spaces followed by "9".
        /// </summary>
        public static string ToFixedWidthStr(long value, int width = StdMaxWidth, char? overflowChar = '*') {
            return ToFixedWidthStrEx(value, width, overflowChar, ' ');
        }
        /// <summary>
        /// Zero-pads non-negative values, so 7 at width 3 gives "007". A negative value is not
        /// padded, since zeros would precede the minus sign; it becomes width copies of
        /// overflowChar instead, so -3 at width 2 gives "**".
        /// </summary>
        public static string ToDigitalStr(long value, int width = StdMaxWidthWithoutSign, char? overflowChar = '*') {
            // Rejects a width of zero or less up front, because the negative branch never reaches
            // the same check in ToFixedWidthStrEx.
            if (width <= 0) throw new ArgumentOutOfRangeException();
            // When value is negative, overflowChar.Value is read directly, and a null overflowChar
            // throws InvalidOperationException.
            return (value < 0L) ? new string(overflowChar.Value, width) : ToFixedWidthStrEx(value, width, overflowChar, '0');
        }
        /// <summary>
        /// The 1L literal makes the shift 64-bit. With an int 1, the count would be masked to five
        /// bits, so Flag(40) would give 256 instead of 1099511627776. Flag(63) sets the sign bit
        /// and returns long.MinValue.
        /// </summary>
        public static long Flag(int bitNo) {
            // A long shift masks its count to six bits, so 1L << 64 would quietly give 1. This
            // check throws ArgumentOutOfRangeException for any bitNo that XHOps.IsBetween rejects
            // against the bounds 0 and 63.
            if (!XHOps.IsBetween(bitNo, 0, 63)) throw new ArgumentOutOfRangeException();
            return (1L << bitNo);
        }
        /// <summary>
        /// Static constructor semantics ensure LorvoZo_Core.Access runs once before the first call
        /// to any static method here. Reading StdMaxWidth or StdMaxWidthWithoutSign does not
        /// trigger it.
        /// </summary>
        static XHInt64() {
            LorvoZo_Core.Access();
        }
        /// <summary>
        /// Both ToFixedWidthStr and ToDigitalStr end here. The only difference is padChar: ' ' or
        /// '0'.
        /// </summary>
        public static string ToFixedWidthStrEx(long value, int width, char? overflowChar, char padChar) {
            if (width <= 0) throw new ArgumentOutOfRangeException();
            // This text is measured against width below. Its length ranges from 1 ("0") to 20
            // (long.MinValue).
            string textualRepresentation = ToNormalString(value);
            // Returns the text unchanged when it is exactly width long. It is also returned
            // unchanged when it is too long and overflowChar is null, so the result can exceed
            // width.
            if ((textualRepresentation.Length == width) || ((textualRepresentation.Length > width) && (overflowChar == null))) return textualRepresentation;
            // Pads shorter text on the left. Longer text keeps its last width - 1 characters after
            // overflowChar. For 12345678901 at width 6, the length is 11, Substring(11 - 6 + 1 =
            // 6) is "78901", and the result is "*78901". At width 1 the result is just the marker.
            return (textualRepresentation.Length <= width) ? textualRepresentation.PadLeft(width, padChar) : (overflowChar + ((width > 1) ? textualRepresentation.Substring(textualRepresentation.Length - width + 1) : ""));
        }
        /// <summary>
        /// The Parse overloads add no checks: each passes src and any def, styles and provider
        /// straight to XHValueParser or XHNumParser with long as the type argument.
        /// </summary>
        public static long Parse(string src)
        {
            return XHValueParser.Parse<long>(src);
        }
        public static long Parse(string src, long def)
        {
            return XHValueParser.Parse<long>(src, def);
        }
        public static long Parse(string src, System.Globalization.NumberStyles styles)
        {
            return XHNumParser.Parse<long>(src, styles);
        }
        public static long Parse(string src, System.Globalization.NumberStyles styles, long def)
        {
            return XHNumParser.Parse<long>(src, styles, def);
        }
        public static long Parse(string src, IFormatProvider provider)
        {
            return XHValueParser.Parse<long>(src, provider);
        }
        public static long Parse(string src, IFormatProvider provider, long def)
        {
            return XHValueParser.Parse<long>(src, provider, def);
        }
        public static long Parse(string src, System.Globalization.NumberStyles styles, IFormatProvider provider)
        {
            return XHNumParser.Parse<long>(src, styles, provider);
        }
        public static long Parse(string src, System.Globalization.NumberStyles styles, IFormatProvider provider, long def)
        {
            return XHNumParser.Parse<long>(src, styles, provider, def);
        }
        /// <summary>
        /// The ParseInvariant forms all use the invariant members of XHNumParser, with or without
        /// NumberStyles, and take no IFormatProvider.
        /// </summary>
        public static long ParseInvariant(string src)
        {
            return XHNumParser.ParseInvariant<long>(src);
        }
        public static long ParseInvariant(string src, long def)
        {
            return XHNumParser.ParseInvariant<long>(src, def);
        }
        public static long ParseInvariant(string src, System.Globalization.NumberStyles styles)
        {
            return XHNumParser.ParseInvariant<long>(src, styles);
        }
        public static long ParseInvariant(string src, System.Globalization.NumberStyles styles, long def)
        {
            return XHNumParser.ParseInvariant<long>(src, styles, def);
        }
        /// <summary>
        /// Each TryParse reports success through the called parser's bool, with the value in dst.
        /// The parser in use is XHNumParser when NumberStyles is given and XHValueParser otherwise.
        /// </summary>
        public static bool TryParse(string src, out long dst)
        {
            return XHValueParser.TryParse<long>(src, out dst);
        }
        public static bool TryParse(string src, long def, out long dst)
        {
            return XHValueParser.TryParse<long>(src, def, out dst);
        }
        public static bool TryParse(string src, System.Globalization.NumberStyles styles, out long dst)
        {
            return XHNumParser.TryParse<long>(src, styles, out dst);
        }
        public static bool TryParse(string src, System.Globalization.NumberStyles styles, long def, out long dst)
        {
            return XHNumParser.TryParse<long>(src, styles, def, out dst);
        }
        public static bool TryParse(string src, IFormatProvider provider, out long dst)
        {
            return XHValueParser.TryParse<long>(src, provider, out dst);
        }
        public static bool TryParse(string src, IFormatProvider provider, long def, out long dst)
        {
            return XHValueParser.TryParse<long>(src, provider, def, out dst);
        }
        public static bool TryParse(string src, System.Globalization.NumberStyles styles, IFormatProvider provider, out long dst)
        {
            return XHNumParser.TryParse<long>(src, styles, provider, out dst);
        }
        public static bool TryParse(string src, System.Globalization.NumberStyles styles, IFormatProvider provider, long def, out long dst)
        {
            return XHNumParser.TryParse<long>(src, styles, provider, def, out dst);
        }
        public static bool TryParseInvariant(string src, out long dst)
        {
            return XHNumParser.TryParseInvariant<long>(src, out dst);
        }
        public static bool TryParseInvariant(string src, long def, out long dst)
        {
            return XHNumParser.TryParseInvariant<long>(src, def, out dst);
        }
        public static bool TryParseInvariant(string src, System.Globalization.NumberStyles styles, out long dst)
        {
            return XHNumParser.TryParseInvariant<long>(src, styles, out dst);
        }
        public static bool TryParseInvariant(string src, System.Globalization.NumberStyles styles, long def, out long dst)
        {
            return XHNumParser.TryParseInvariant<long>(src, styles, def, out dst);
        }
        /// <summary>
        /// These variants additionally return, in e, the XHParseValueException that the called
        /// parser produces.
        /// </summary>
        public static bool TryParse(string src, out long dst, out XHParseValueException e)
        {
            return XHValueParser.TryParse<long>(src, out dst, out e);
        }
        public static bool TryParse(string src, long def, out long dst, out XHParseValueException e)
        {
            return XHValueParser.TryParse<long>(src, def, out dst, out e);
        }
        public static bool TryParse(string src, System.Globalization.NumberStyles styles, out long dst, out XHParseValueException e)
        {
            return XHNumParser.TryParse<long>(src, styles, out dst, out e);
        }
        public static bool TryParse(string src, System.Globalization.NumberStyles styles, long def, out long dst, out XHParseValueException e)
        {
            return XHNumParser.TryParse<long>(src, styles, def, out dst, out e);
        }
        public static bool TryParse(string src, IFormatProvider provider, out long dst, out XHParseValueException e)
        {
            return XHValueParser.TryParse<long>(src, provider, out dst, out e);
        }
        public static bool TryParse(string src, IFormatProvider provider, long def, out long dst, out XHParseValueException e)
        {
            return XHValueParser.TryParse<long>(src, provider, def, out dst, out e);
        }
        public static bool TryParse(string src, System.Globalization.NumberStyles styles, IFormatProvider provider, out long dst, out XHParseValueException e)
        {
            return XHNumParser.TryParse<long>(src, styles, provider, out dst, out e);
        }
        public static bool TryParse(string src, System.Globalization.NumberStyles styles, IFormatProvider provider, long def, out long dst, out XHParseValueException e)
        {
            return XHNumParser.TryParse<long>(src, styles, provider, def, out dst, out e);
        }
        public static bool TryParseInvariant(string src, out long dst, out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant<long>(src, out dst, out e);
        }
        public static bool TryParseInvariant(string src, long def, out long dst, out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant<long>(src, def, out dst, out e);
        }
        public static bool TryParseInvariant(string src, System.Globalization.NumberStyles styles, out long dst, out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant<long>(src, styles, out dst, out e);
        }
        public static bool TryParseInvariant(string src, System.Globalization.NumberStyles styles, long def, out long dst, out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant<long>(src, styles, def, out dst, out e);
        }
    }
}
