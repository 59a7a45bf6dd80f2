/*
 * Parses numeric strings into value types with caller-chosen NumberStyles. Every overload packs
 * its styles and format provider into an argument array for XHValueParser, which trims the input,
 * substitutes a default only for empty text and calls T's static Parse with the input followed by
 * those arguments. Overloads without a provider use the current culture's NumberFormatInfo, the
 * Invariant ones use NumberFormatInfo.InvariantInfo, and the Ex ones take a nullable default.
 */
using System;
using System.Globalization;

namespace LorvoZo
{
    public static class XHNumParser
    {
        /// <summary>
        /// Results follow the thread's culture: under a culture whose decimal separator is a comma,
        /// Double with NumberStyles.Float reads "1,5" as 1.5, while the invariant overloads reject
        /// it.
        /// </summary>
        public static T Parse<T>(String src, NumberStyles styles)
            where T : struct
        {
            // CurrentInfo is read on each call, so a change to the thread's culture affects later
            // parses.
            return Parse<T>(src, styles, NumberFormatInfo.CurrentInfo);
        }

        /// <summary>
        /// def replaces only empty or whitespace-only input; text that T's Parse rejects still
        /// fails.
        /// </summary>
        public static T Parse<T>(String src, NumberStyles styles, T def)
            where T : struct
        {
            return Parse<T>(src, styles, NumberFormatInfo.CurrentInfo, def);
        }

        public static T Parse<T>(String src, NumberStyles styles, IFormatProvider provider)
            where T : struct
        {
            // The array becomes the arguments that follow src, so the call targets T's Parse
            // taking the string, the styles and the provider.
            return XHValueParser.Parse<T>(
                src, new Object[] { styles, provider });
        }

        public static T Parse<T>(String src, NumberStyles styles, IFormatProvider provider, T def)
            where T : struct
        {
            return XHValueParser.Parse<T>(
                src, new Object[] { styles, provider }, def);
        }

        /// <summary>
        /// With no styles the invariant provider alone goes to T's Parse(String, IFormatProvider),
        /// so T's own default styles apply; for Int32 that means NumberStyles.Integer, which has no
        /// thousands separators.
        /// </summary>
        public static T ParseInvariant<T>(String src)
            where T : struct
        {
            return XHValueParser.Parse<T>(src, NumberFormatInfo.InvariantInfo);
        }

        public static T ParseInvariant<T>(String src, T def)
            where T : struct
        {
            return XHValueParser.Parse<T>(src, NumberFormatInfo.InvariantInfo, def);
        }

        public static T ParseInvariant<T>(String src, NumberStyles styles)
            where T : struct
        {
            return Parse<T>(src, styles, NumberFormatInfo.InvariantInfo);
        }

        public static T ParseInvariant<T>(String src, NumberStyles styles, T def)
            where T : struct
        {
            return Parse<T>(src, styles, NumberFormatInfo.InvariantInfo, def);
        }

        /// <summary>
        /// A null provider is dropped from the array, so T's Parse(String, NumberStyles) runs and
        /// formats by the current culture.
        /// </summary>
        public static T ParseEx<T>(String src, NumberStyles styles,
            [XHOptional] IFormatProvider provider, T? def)
            where T : struct
        {
            return XHValueParser.ParseWithParamsEx<T>(
                src, provider != null ? new Object[] { styles, provider }
                    : new Object[] { styles }, def);
        }

        /// <summary>
        /// Passes the invariant provider explicitly, so the (String, NumberStyles, IFormatProvider)
        /// overload is chosen and the invariant culture is used.
        /// </summary>
        public static T ParseInvariant<T>(String src, NumberStyles styles, T? def)
            where T : struct
        {
            return XHValueParser.ParseWithParamsEx<T>(
                src, new Object[] { styles, NumberFormatInfo.InvariantInfo }, def);
        }

        /// <summary>
        /// TryParse overloads report failure through the return value and leave dst at default(T);
        /// a default is never substituted for bad text.
        /// </summary>
        public static Boolean TryParse<T>(String src, NumberStyles styles, out T dst)
            where T : struct
        {
            return TryParse(src, styles, NumberFormatInfo.CurrentInfo, out dst);
        }

        public static Boolean TryParse<T>(String src,
            NumberStyles styles, T def, out T dst)
            where T : struct
        {
            return TryParse(src, styles,
                NumberFormatInfo.CurrentInfo, def, out dst);
        }

        public static Boolean TryParse<T>(String src, NumberStyles styles,
            IFormatProvider provider, out T dst)
            where T : struct
        {
            return XHValueParser.TryParse(
                src, new Object[] { styles, provider }, out dst);
        }

        public static Boolean TryParse<T>(String src, NumberStyles styles,
            IFormatProvider provider, T def, out T dst)
            where T : struct
        {
            return XHValueParser.TryParse(
                src, new Object[] { styles, provider }, def, out dst);
        }

        /// <summary>
        /// Example: for Int32, " 42 " gets past the empty check after trimming and parses to 42,
        /// while "4.2" is rejected by Int32.Parse with a FormatException, which is reported as a
        /// false result.
        /// </summary>
        public static Boolean TryParseInvariant<T>(String src, out T dst)
            where T : struct
        {
            return XHValueParser.TryParse(src, NumberFormatInfo.InvariantInfo, out dst);
        }

        public static Boolean TryParseInvariant<T>(String src, T def, out T dst)
            where T : struct
        {
            return XHValueParser.TryParse(src, NumberFormatInfo.InvariantInfo, def, out dst);
        }

        public static Boolean TryParseInvariant<T>(String src,
            NumberStyles styles, out T dst)
            where T : struct
        {
            return TryParse(src, styles, NumberFormatInfo.InvariantInfo, out dst);
        }

        public static Boolean TryParseInvariant<T>(String src,
            NumberStyles styles, T def, out T dst)
            where T : struct
        {
            return TryParse(src, styles, NumberFormatInfo.InvariantInfo, def, out dst);
        }

        /// <summary>
        /// The out e overloads expose the XHParseValueException that the plain overloads discard; e
        /// is null on success.
        /// </summary>
        public static Boolean TryParse<T>(String src, NumberStyles styles, out T dst,
            out XHParseValueException e)
            where T : struct
        {
            return TryParse(src, styles, NumberFormatInfo.CurrentInfo, out dst, out e);
        }

        public static Boolean TryParse<T>(String src, NumberStyles styles, T def, out T dst,
            out XHParseValueException e)
            where T : struct
        {
            return TryParse(src, styles, NumberFormatInfo.CurrentInfo, def, out dst, out e);
        }

        public static Boolean TryParse<T>(String src, NumberStyles styles,
            IFormatProvider provider, out T dst, out XHParseValueException e)
            where T : struct
        {
            return XHValueParser.TryParse(
                src, new Object[] { styles, provider }, out dst, out e);
        }

        public static Boolean TryParse<T>(String src, NumberStyles styles,
            IFormatProvider provider, T def, out T dst, out XHParseValueException e)
            where T : struct
        {
            return XHValueParser.TryParse(
                src, new Object[] { styles, provider }, def, out dst, out e);
        }

        public static Boolean TryParseInvariant<T>(String src, out T dst, out XHParseValueException e)
            where T : struct
        {
            return XHValueParser.TryParse(src, NumberFormatInfo.InvariantInfo, out dst, out e);
        }

        public static Boolean TryParseInvariant<T>(String src, T def, out T dst,
            out XHParseValueException e)
            where T : struct
        {
            return XHValueParser.TryParse(src, NumberFormatInfo.InvariantInfo, def, out dst, out e);
        }

        public static Boolean TryParseInvariant<T>(String src,
            NumberStyles styles, out T dst, out XHParseValueException e)
            where T : struct
        {
            return TryParse(src, styles, NumberFormatInfo.InvariantInfo, out dst, out e);
        }

        public static Boolean TryParseInvariant<T>(String src,
            NumberStyles styles, T def, out T dst, out XHParseValueException e)
            where T : struct
        {
            return TryParse(src, styles, NumberFormatInfo.InvariantInfo, def, out dst, out e);
        }

        /// <summary>
        /// A null provider again falls back to the styles-only Parse under the current culture, and
        /// a null def makes empty input a failure instead of a value.
        /// </summary>
        public static Boolean TryParseEx<T>(String src, NumberStyles styles,
            [XHOptional] IFormatProvider provider, T? def, out T dst, out XHParseValueException e)
            where T : struct
        {
            return XHValueParser.TryParseWithParamsEx(src, provider != null
                    ? new Object[] { styles, provider } : new Object[] { styles },
                def, out dst, out e);
        }

        /// <summary>
        /// Same as TryParseEx with the invariant provider fixed, so results do not depend on the
        /// thread's culture.
        /// </summary>
        public static Boolean TryParseInvariantEx<T>(String src, NumberStyles styles,
            T? def, out T dst, out XHParseValueException e)
            where T : struct
        {
            return XHValueParser.TryParseWithParamsEx(
                src, new Object[] { styles, NumberFormatInfo.InvariantInfo }, def, out dst, out e);
        }

        static XHNumParser()
        {
            LorvoZo_Core.Access();
        }
    }
}
