/*
 * Formats and parses 16-bit signed integers as text that does not depend on culture, gives
 * fixed-width output, and builds single-bit masks. ToFixedWidthStr pads with spaces and
 * ToDigitalStr pads with zeros; both funnel into ToFixedWidthStrEx. That method starts from the
 * invariant "G" string of ToNormalString and then keeps, pads or truncates it to the requested
 * width. The Parse, ParseInvariant and TryParse overloads hold no logic of their own. Those taking
 * NumberStyles, and every invariant one, go to XHNumParser; the rest go to XHValueParser, each
 * with short as the type argument.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace LorvoZo
{
    public static class XHInt16
    {
        /// <summary>
        /// Six characters hold any short in "G" form, because the widest is short.MinValue,
        /// "-32768": five digits plus the sign. As the default width of ToFixedWidthStr, it means
        /// default output never overflows. Being a const, it is compiled into callers, so reading
        /// it does not run the static constructor.
        /// </summary>
        public const int  StdMaxWidth             =  6;
        /// <summary>
        /// Five characters hold any non-negative short, the largest being 32767. ToDigitalStr uses
        /// this as its default because it only renders non-negative values as digits.
        /// </summary>
        public const int  StdMaxWidthWithoutSign  =  5;

        /// <summary>
        /// The "G" format with NumberFormatInfo.InvariantInfo gives plain digits with a leading "-"
        /// and no group separators in any current culture. The length checks in ToFixedWidthStrEx
        /// therefore count exactly the sign plus the digits; -450 becomes "-450", four characters.
        /// </summary>
        public static string ToNormalString(short value) {
            return value.ToString("G", NumberFormatInfo.InvariantInfo);
        }
        /// <summary>
        /// Right-aligns with spaces: 42 at the default width 6 gives "    42". A null overflowChar
        /// lets a too-long result through at full length instead of truncating it.
        /// </summary>
        public static string ToFixedWidthStr(short value, int width = StdMaxWidth, char? overflowChar = '*') {
            return ToFixedWidthStrEx(value, width, overflowChar, ' ');
        }
        /// <summary>
        /// Zero-pads non-negative values, so 42 at width 5 gives "00042". Negatives are not padded,
        /// because the zeros would land left of the minus sign, as in "000-7". Instead the whole
        /// field is filled with overflowChar, so -7 at width 5 becomes "*****".
        /// </summary>
        public static string ToDigitalStr(short value, int width = StdMaxWidthWithoutSign, char? overflowChar = '*') {
            // The width check comes first so that a zero or negative width is rejected for
            // negative values as well; those return before reaching the same check in
            // ToFixedWidthStrEx.
            if (width <= 0) throw new ArgumentOutOfRangeException();
            // On the negative branch overflowChar.Value is read directly, so a null overflowChar
            // throws InvalidOperationException here. For non-negative values a null only means "no
            // overflow marker".
            return (value < 0) ? new string(overflowChar.Value, width) : ToFixedWidthStrEx(value, width, overflowChar, '0');
        }
        /// <summary>
        /// Returns a mask with only bit bitNo set; bit 0 gives 1 and bit 3 gives 8. Bit 15 is the
        /// sign bit of short: 1 &lt;&lt; 15 is 32768 as an int, and the cast, in the default
        /// unchecked context, wraps it to -32768 (short.MinValue).
        /// </summary>
        public static short Flag(int bitNo) {
            // bitNo is tested with XHOps.IsBetween against the bounds 0 and 15, and a rejected
            // value throws ArgumentOutOfRangeException. Without this, C# would mask the shift
            // count to five bits, and the cast would turn 1 << 16 into 0 instead of failing.
            if (!XHOps.IsBetween(bitNo, 0, 15)) throw new ArgumentOutOfRangeException();
            return (short)(1 << bitNo);
        }
        /// <summary>
        /// As a static constructor, it runs LorvoZo_Core.Access once, before the first call to any
        /// static method of this class.
        /// </summary>
        static XHInt16() {
            LorvoZo_Core.Access();
        }
        /// <summary>
        /// ToFixedWidthStr and ToDigitalStr differ only in the padChar they pass here. The result
        /// has exactly width characters, except when the text is longer and overflowChar is null;
        /// then the unchanged, longer text comes back.
        /// </summary>
        public static string ToFixedWidthStrEx(short value, int width, char? overflowChar, char padChar) {
            if (width <= 0) throw new ArgumentOutOfRangeException();
            string textualRepresentation = ToNormalString(value);
            // Text that already fits exactly is returned as is. Text that is too long with no
            // marker is also returned whole, so the caller can receive a string wider than width.
            if ((textualRepresentation.Length == width) || ((textualRepresentation.Length > width) && (overflowChar == null))) return textualRepresentation;
            // Shorter text is padded on the left. Longer text keeps its last width - 1 characters
            // behind overflowChar, so the low-order digits survive. For 12345 at width 3, the
            // length is 5, Substring(5 - 3 + 1 = 3) is "45", and the result is "*45". At width 1
            // only the marker remains.
            return (textualRepresentation.Length <= width) ? textualRepresentation.PadLeft(width, padChar) : (overflowChar + ((width > 1) ? textualRepresentation.Substring(textualRepresentation.Length - width + 1) : ""));
        }
        /// <summary>
        /// Each Parse overload passes its arguments unchanged to a generic parser with short as the
        /// type argument. Overloads without NumberStyles go to XHValueParser and those with
        /// NumberStyles to XHNumParser. Errors, and how def is used, come from the parser that is
        /// called.
        /// </summary>
        public static short Parse(string src)
        {
            return XHValueParser.Parse<short>(src);
        }
        public static short Parse(string src, short def)
        {
            return XHValueParser.Parse<short>(src, def);
        }
        public static short Parse(string src, NumberStyles styles)
        {
            return XHNumParser.Parse<short>(src, styles);
        }
        public static short Parse(string src, NumberStyles styles, short def)
        {
            return XHNumParser.Parse<short>(src, styles, def);
        }
        public static short Parse(string src, IFormatProvider provider)
        {
            return XHValueParser.Parse<short>(src, provider);
        }
        public static short Parse(string src, IFormatProvider provider, short def)
        {
            return XHValueParser.Parse<short>(src, provider, def);
        }
        public static short Parse(string src, NumberStyles styles, IFormatProvider provider)
        {
            return XHNumParser.Parse<short>(src, styles, provider);
        }
        public static short Parse(string src, NumberStyles styles, IFormatProvider provider, short def)
        {
            return XHNumParser.Parse<short>(src, styles, provider, def);
        }
        /// <summary>
        /// Every ParseInvariant and TryParseInvariant overload goes to the invariant members of
        /// XHNumParser, including those without NumberStyles. None of them takes an
        /// IFormatProvider.
        /// </summary>
        public static short ParseInvariant(string src)
        {
            return XHNumParser.ParseInvariant<short>(src);
        }
        public static short ParseInvariant(string src, short def)
        {
            return XHNumParser.ParseInvariant<short>(src, def);
        }
        public static short ParseInvariant(string src, NumberStyles styles)
        {
            return XHNumParser.ParseInvariant<short>(src, styles);
        }
        public static short ParseInvariant(string src, NumberStyles styles, short def)
        {
            return XHNumParser.ParseInvariant<short>(src, styles, def);
        }
        /// <summary>
        /// The TryParse forms return the called parser's bool and hand back its value in dst. What
        /// dst holds after a failure is decided by that parser.
        /// </summary>
        public static bool TryParse(string src, out short dst)
        {
            return XHValueParser.TryParse<short>(src, out dst);
        }
        public static bool TryParse(string src, short def, out short dst)
        {
            return XHValueParser.TryParse<short>(src, def, out dst);
        }
        public static bool TryParse(string src, NumberStyles styles, out short dst)
        {
            return XHNumParser.TryParse<short>(src, styles, out dst);
        }
        public static bool TryParse(string src, NumberStyles styles, short def, out short dst)
        {
            return XHNumParser.TryParse<short>(src, styles, def, out dst);
        }
        public static bool TryParse(string src, IFormatProvider provider, out short dst)
        {
            return XHValueParser.TryParse<short>(src, provider, out dst);
        }
        public static bool TryParse(string src, IFormatProvider provider, short def, out short dst)
        {
            return XHValueParser.TryParse<short>(src, provider, def, out dst);
        }
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, out short dst)
        {
            return XHNumParser.TryParse<short>(src, styles, provider, out dst);
        }
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, short def, out short dst)
        {
            return XHNumParser.TryParse<short>(src, styles, provider, def, out dst);
        }
        public static bool TryParseInvariant(string src, out short dst)
        {
            return XHNumParser.TryParseInvariant<short>(src, out dst);
        }
        public static bool TryParseInvariant(string src, short def, out short dst)
        {
            return XHNumParser.TryParseInvariant<short>(src, def, out dst);
        }
        public static bool TryParseInvariant(string src, NumberStyles styles, out short dst)
        {
            return XHNumParser.TryParseInvariant<short>(src, styles, out dst);
        }
        public static bool TryParseInvariant(string src, NumberStyles styles, short def, out short dst)
        {
            return XHNumParser.TryParseInvariant<short>(src, styles, def, out dst);
        }
        /// <summary>
        /// From here on, the overloads also pass back, through e, the XHParseValueException filled
        /// in by the called parser.
        /// </summary>
        public static bool TryParse(string src, out short dst, out XHParseValueException e)
        {
            return XHValueParser.TryParse<short>(src, out dst, out e);
        }
        public static bool TryParse(string src, short def, out short dst, out XHParseValueException e)
        {
            return XHValueParser.TryParse<short>(src, def, out dst, out e);
        }
        public static bool TryParse(string src, NumberStyles styles, out short dst, out XHParseValueException e)
        {
            return XHNumParser.TryParse<short>(src, styles, out dst, out e);
        }
        public static bool TryParse(string src, NumberStyles styles, short def, out short dst, out XHParseValueException e)
        {
            return XHNumParser.TryParse<short>(src, styles, def, out dst, out e);
        }
        public static bool TryParse(string src, IFormatProvider provider, out short dst, out XHParseValueException e)
        {
            return XHValueParser.TryParse<short>(src, provider, out dst, out e);
        }
        public static bool TryParse(string src, IFormatProvider provider, short def, out short dst, out XHParseValueException e)
        {
            return XHValueParser.TryParse<short>(src, provider, def, out dst, out e);
        }
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, out short dst, out XHParseValueException e)
        {
            return XHNumParser.TryParse<short>(src, styles, provider, out dst, out e);
        }
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, short def, out short dst, out XHParseValueException e)
        {
            return XHNumParser.TryParse<short>(src, styles, provider, def, out dst, out e);
        }
        public static bool TryParseInvariant(string src, out short dst, out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant<short>(src, out dst, out e);
        }
        public static bool TryParseInvariant(string src, short def, out short dst, out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant<short>(src, def, out dst, out e);
        }
        public static bool TryParseInvariant(string src, NumberStyles styles, out short dst, out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant<short>(src, styles, out dst, out e);
        }
        public static bool TryParseInvariant(string src, NumberStyles styles, short def, out short dst, out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant<short>(src, styles, def, out dst, out e);
        }
    }
}
