/*
 * Converts 32-bit signed integers to and from text and builds one-bit masks. ToNormalString
 * renders the invariant "G" form. ToFixedWidthStr (space padding) and ToDigitalStr (zero padding,
 * with negatives replaced by a run of filler) both end in ToFixedWidthStrEx. That method pads
 * short text on the left and cuts long text down to its trailing digits behind a marker. The
 * parsing overloads forward to XHNumParser when NumberStyles is given or parsing is invariant,
 * otherwise to XHValueParser, with int as the type argument.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace LorvoZo
{
    public static class XHInt32
    {
        /// <summary>
        /// Eleven characters fit every int in "G" form: int.MinValue is "-2147483648", ten digits
        /// plus the sign. Being a const, it is copied into callers, so reading it does not run the
        /// static constructor.
        /// </summary>
        public const int  StdMaxWidth             = 11;
        /// <summary>
        /// Ten characters fit every non-negative int, up to int.MaxValue, "2147483647".
        /// ToDigitalStr uses this as its default because it never prints a sign.
        /// </summary>
        public const int  StdMaxWidthWithoutSign  = 10;

        /// <summary>
        /// Invariant formatting keeps out culture-specific group separators and negative signs, so
        /// Length is exactly the digits plus an optional "-". For example, 1000000 gives "1000000",
        /// seven characters, in every culture.
        /// </summary>
        public static string ToNormalString(int value) {
            return value.ToString("G", NumberFormatInfo.InvariantInfo);
        }
        /// <summary>
        /// Pads with spaces on the left: -5 at the default width 11 gives nine spaces followed by
        /// "-5".
        /// </summary>
        public static string ToFixedWidthStr(int value, int width = StdMaxWidth, char? overflowChar = '*') {
            return ToFixedWidthStrEx(value, width, overflowChar, ' ');
        }
        /// <summary>
        /// Zero-pads non-negative values, so 2024 at width 6 becomes "002024". A negative value
        /// becomes width copies of overflowChar, so -1 at width 4 gives "****", because '0' padding
        /// would put the zeros before the minus sign.
        /// </summary>
        public static string ToDigitalStr(int value, int width = StdMaxWidthWithoutSign, char? overflowChar = '*') {
            // Checked here because negative values return before reaching ToFixedWidthStrEx.
            // Without this check, width 0 would quietly yield an empty string for them.
            if (width <= 0) throw new ArgumentOutOfRangeException();
            // overflowChar.Value is read only on the negative branch, and a null there throws
            // InvalidOperationException.
            return (value < 0) ? new string(overflowChar.Value, width) : ToFixedWidthStrEx(value, width, overflowChar, '0');
        }
        /// <summary>
        /// Bit 31 is the sign bit of int, so Flag(31) returns int.MinValue, -2147483648. Flag(0)
        /// returns 1 and Flag(10) returns 1024.
        /// </summary>
        public static int Flag(int bitNo) {
            // The range check is needed because C# masks an int shift count to its low five bits.
            // Without it, bitNo 32 would not fail, and 1 << 32 would return 1.
            if (!XHOps.IsBetween(bitNo, 0, 31)) throw new ArgumentOutOfRangeException();
            return (1 << bitNo);
        }
        /// <summary>
        /// The runtime runs this once, before the first static method of the class is called, so
        /// LorvoZo_Core.Access has been called before any formatting or parsing here.
        /// </summary>
        static XHInt32() {
            LorvoZo_Core.Access();
        }
        /// <summary>
        /// Returns exactly width characters, unless the text is longer than width and overflowChar
        /// is null.
        /// </summary>
        public static string ToFixedWidthStrEx(int value, int width, char? overflowChar, char padChar) {
            // A width of zero or less throws ArgumentOutOfRangeException before any formatting is
            // done.
            if (width <= 0) throw new ArgumentOutOfRangeException();
            string textualRepresentation = ToNormalString(value);
            // Two cases return the text unchanged. Either it already has width characters, or it
            // is longer and no marker was given; in the second case "123456" comes back for width
            // 4.
            if ((textualRepresentation.Length == width) || ((textualRepresentation.Length > width) && (overflowChar == null))) return textualRepresentation;
            // To truncate 1234567 to width 5, the length is 7, Substring(7 - 5 + 1 = 3) is "4567",
            // and the result is "*4567", still five characters. The sign of a negative number sits
            // among the dropped leading characters, so -98765 at width 4 gives "*765". At width 1
            // only the marker remains.
            return (textualRepresentation.Length <= width) ? textualRepresentation.PadLeft(width, padChar) : (overflowChar + ((width > 1) ? textualRepresentation.Substring(textualRepresentation.Length - width + 1) : ""));
        }
        /// <summary>
        /// Each Parse overload returns whatever XHValueParser or XHNumParser yields for int.
        /// Exceptions and the role of def are decided inside those parsers.
        /// </summary>
        public static int Parse(string src)
        {
            return XHValueParser.Parse<int>(src);
        }
        public static int Parse(string src, int def)
        {
            return XHValueParser.Parse<int>(src, def);
        }
        public static int Parse(string src, NumberStyles styles)
        {
            return XHNumParser.Parse<int>(src, styles);
        }
        public static int Parse(string src, NumberStyles styles, int def)
        {
            return XHNumParser.Parse<int>(src, styles, def);
        }
        public static int Parse(string src, IFormatProvider provider)
        {
            return XHValueParser.Parse<int>(src, provider);
        }
        public static int Parse(string src, IFormatProvider provider, int def)
        {
            return XHValueParser.Parse<int>(src, provider, def);
        }
        public static int Parse(string src, NumberStyles styles, IFormatProvider provider)
        {
            return XHNumParser.Parse<int>(src, styles, provider);
        }
        public static int Parse(string src, NumberStyles styles, IFormatProvider provider, int def)
        {
            return XHNumParser.Parse<int>(src, styles, provider, def);
        }
        /// <summary>
        /// All invariant variants go to the invariant members of XHNumParser, even those without
        /// NumberStyles, and none accepts an IFormatProvider.
        /// </summary>
        public static int ParseInvariant(string src)
        {
            return XHNumParser.ParseInvariant<int>(src);
        }
        public static int ParseInvariant(string src, int def)
        {
            return XHNumParser.ParseInvariant<int>(src, def);
        }
        public static int ParseInvariant(string src, NumberStyles styles)
        {
            return XHNumParser.ParseInvariant<int>(src, styles);
        }
        public static int ParseInvariant(string src, NumberStyles styles, int def)
        {
            return XHNumParser.ParseInvariant<int>(src, styles, def);
        }
        /// <summary>
        /// Each TryParse returns the called parser's bool and its dst. XHNumParser is chosen
        /// whenever NumberStyles appears in the signature.
        /// </summary>
        public static bool TryParse(string src, out int dst)
        {
            return XHValueParser.TryParse<int>(src, out dst);
        }
        public static bool TryParse(string src, int def, out int dst)
        {
            return XHValueParser.TryParse<int>(src, def, out dst);
        }
        public static bool TryParse(string src, NumberStyles styles, out int dst)
        {
            return XHNumParser.TryParse<int>(src, styles, out dst);
        }
        public static bool TryParse(string src, NumberStyles styles, int def, out int dst)
        {
            return XHNumParser.TryParse<int>(src, styles, def, out dst);
        }
        public static bool TryParse(string src, IFormatProvider provider, out int dst)
        {
            return XHValueParser.TryParse<int>(src, provider, out dst);
        }
        public static bool TryParse(string src, IFormatProvider provider, int def, out int dst)
        {
            return XHValueParser.TryParse<int>(src, provider, def, out dst);
        }
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, out int dst)
        {
            return XHNumParser.TryParse<int>(src, styles, provider, out dst);
        }
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, int def, out int dst)
        {
            return XHNumParser.TryParse<int>(src, styles, provider, def, out dst);
        }
        public static bool TryParseInvariant(string src, out int dst)
        {
            return XHNumParser.TryParseInvariant<int>(src, out dst);
        }
        public static bool TryParseInvariant(string src, int def, out int dst)
        {
            return XHNumParser.TryParseInvariant<int>(src, def, out dst);
        }
        public static bool TryParseInvariant(string src, NumberStyles styles, out int dst)
        {
            return XHNumParser.TryParseInvariant<int>(src, styles, out dst);
        }
        public static bool TryParseInvariant(string src, NumberStyles styles, int def, out int dst)
        {
            return XHNumParser.TryParseInvariant<int>(src, styles, def, out dst);
        }
        /// <summary>
        /// These overloads add e, which carries back the XHParseValueException produced by the
        /// called parser alongside the bool result.
        /// </summary>
        public static bool TryParse(string src, out int dst, out XHParseValueException e)
        {
            return XHValueParser.TryParse<int>(src, out dst, out e);
        }
        public static bool TryParse(string src, int def, out int dst, out XHParseValueException e)
        {
            return XHValueParser.TryParse<int>(src, def, out dst, out e);
        }
        public static bool TryParse(string src, NumberStyles styles, out int dst, out XHParseValueException e)
        {
            return XHNumParser.TryParse<int>(src, styles, out dst, out e);
        }
        public static bool TryParse(string src, NumberStyles styles, int def, out int dst, out XHParseValueException e)
        {
            return XHNumParser.TryParse<int>(src, styles, def, out dst, out e);
        }
        public static bool TryParse(string src, IFormatProvider provider, out int dst, out XHParseValueException e)
        {
            return XHValueParser.TryParse<int>(src, provider, out dst, out e);
        }
        public static bool TryParse(string src, IFormatProvider provider, int def, out int dst, out XHParseValueException e)
        {
            return XHValueParser.TryParse<int>(src, provider, def, out dst, out e);
        }
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, out int dst, out XHParseValueException e)
        {
            return XHNumParser.TryParse<int>(src, styles, provider, out dst, out e);
        }
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, int def, out int dst, out XHParseValueException e)
        {
            return XHNumParser.TryParse<int>(src, styles, provider, def, out dst, out e);
        }
        public static bool TryParseInvariant(string src, out int dst, out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant<int>(src, out dst, out e);
        }
        public static bool TryParseInvariant(string src, int def, out int dst, out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant<int>(src, def, out dst, out e);
        }
        public static bool TryParseInvariant(string src, NumberStyles styles, out int dst, out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant<int>(src, styles, out dst, out e);
        }
        public static bool TryParseInvariant(string src, NumberStyles styles, int def, out int dst, out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant<int>(src, styles, def, out dst, out e);
        }
    }
}
