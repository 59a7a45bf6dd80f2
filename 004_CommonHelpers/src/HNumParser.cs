/*
 * Parses numeric text into value type T using caller-chosen NumberStyles and a format provider,
 * with optional defaults and TryParse forms that report failure without throwing. Overloads
 * without a provider use NumberFormatInfo.CurrentInfo, which follows the calling thread's culture,
 * while the Invariant overloads pin NumberFormatInfo.InvariantInfo so results do not change with
 * that culture. Every path ends in HValueParser, to which styles and provider are handed together
 * as an object array in that order. HWithCulture can fix the current culture around calls to the
 * culture-dependent overloads.
 */
using System;
using System.Globalization;

namespace CommonHelpers
{
    #region Class HNumParser

    public static class HNumParser
    {
        static HNumParser()
        {
            CommonHelpers_Core.Access();
        }

        #region Parse

        public static T Parse<T>(string src, NumberStyles styles)
            where T : struct
        {
            // CurrentInfo is taken from the calling thread at call time, so the same text can give
            // different results on different threads; "1.5", for instance, can read differently
            // where the decimal separator is a comma.
            return Parse<T>(src, styles, NumberFormatInfo.CurrentInfo);
        }

        /// <summary>
        /// def is passed through unchanged; HValueParser decides which input makes it apply.
        /// </summary>
        public static T Parse<T>(string src, NumberStyles styles, T def)
            where T : struct
        {
            return Parse
            (
                src
                , styles
                , NumberFormatInfo.CurrentInfo
                , def
            );
        }

        public static T Parse<T>(string src, NumberStyles styles, IFormatProvider provider)
            where T : struct
        {
            // styles goes first and provider second in the array, and no argument is checked here
            // before the hand-off.
            return HValueParser.Parse<T>
            (
                src
                , new object[]
                {
                    styles
                    , provider
                }
            );
        }

        public static T Parse<T>(string src, NumberStyles styles, IFormatProvider provider, T def)
            where T : struct
        {
            return HValueParser.Parse
            (
                src
                , new object[]
                {
                    styles
                    , provider
                }
                , def
            );
        }

        public static T ParseInvariant<T>(string src)
            where T : struct
        {
            // Unlike the styles overloads, this passes only the invariant provider and no
            // NumberStyles value.
            return HValueParser.Parse<T>(src, NumberFormatInfo.InvariantInfo);
        }

        public static T ParseInvariant<T>(string src, T def)
            where T : struct
        {
            return HValueParser.Parse(src, NumberFormatInfo.InvariantInfo, def);
        }

        public static T ParseInvariant<T>(string src, NumberStyles styles)
            where T : struct
        {
            // Routes through the provider overload with invariant info, so it differs from
            // Parse(src, styles) only in the provider.
            return Parse<T>(src, styles, NumberFormatInfo.InvariantInfo);
        }

        public static T ParseInvariant<T>(string src, NumberStyles styles, T def)
            where T : struct
        {
            return Parse(src, styles, NumberFormatInfo.InvariantInfo, def);
        }

        public static T ParseEx<T>(string src, NumberStyles styles, [HOptional] IFormatProvider provider, T? def)
            where T : struct
        {
            // A null provider is left out of the array rather than stored as a null element, so
            // the array then holds styles alone; def is nullable so a caller can also pass no
            // default.
            return HValueParser.ParseWithParamsEx
            (
                src
                , provider != null
                    ? new object[]
                    {
                        styles
                        , provider
                    }
                    : new object[]
                    {
                        styles
                    }
                , def
            );
        }

        /// <summary>
        /// Like the other ParseInvariant overloads, this passes NumberFormatInfo.InvariantInfo
        /// as the provider.
        /// </summary>
        public static T ParseInvariant<T>(string src, NumberStyles styles, T? def)
            where T : struct
        {
            return HValueParser.ParseWithParamsEx
            (
                src
                , new object[]
                {
                    styles
                    , NumberFormatInfo.InvariantInfo
                }
                , def
            );
        }

        #endregion

        #region TryParse

        #region Without exceptions

        /// <summary>
        /// The overloads in this group report failure only through the bool result and dst, and the
        /// error itself is dropped.
        /// </summary>
        public static bool TryParse<T>(string src, NumberStyles styles, out T dst)
            where T : struct
        {
            return TryParse<T>(src, styles, NumberFormatInfo.CurrentInfo, out dst);
        }

        public static bool TryParse<T>(string src, NumberStyles styles, T def, out T dst)
            where T : struct
        {
            return TryParse<T>(src, styles, NumberFormatInfo.CurrentInfo, def, out dst);
        }

        /// <summary>
        /// As in the matching Parse overload, styles and provider travel as an array to
        /// HValueParser, which fills dst.
        /// </summary>
        public static bool TryParse<T>(string src, NumberStyles styles, IFormatProvider provider, out T dst)
            where T : struct
        {
            return HValueParser.TryParse
            (
                src
                , new object[]
                {
                    styles
                    , provider
                }
                , out dst
            );
        }

        public static bool TryParse<T>(string src, NumberStyles styles, IFormatProvider provider, T def, out T dst)
            where T : struct
        {
            return HValueParser.TryParse
            (
                src
                , new object[]
                {
                    styles
                    , provider
                }
                , def
                , out dst
            );
        }

        /// <summary>
        /// Passes only the invariant provider, mirroring ParseInvariant(src).
        /// </summary>
        public static bool TryParseInvariant<T>(string src, out T dst)
            where T : struct
        {
            return HValueParser.TryParse<T>(src, NumberFormatInfo.InvariantInfo, out dst);
        }

        public static bool TryParseInvariant<T>(string src, T def, out T dst)
            where T : struct
        {
            return HValueParser.TryParse(src, NumberFormatInfo.InvariantInfo, def, out dst);
        }

        public static bool TryParseInvariant<T>(string src, NumberStyles styles, out T dst)
            where T : struct
        {
            return TryParse<T>(src, styles, NumberFormatInfo.InvariantInfo, out dst);
        }

        public static bool TryParseInvariant<T>(string src, NumberStyles styles, T def, out T dst)
            where T : struct
        {
            return TryParse(src, styles, NumberFormatInfo.InvariantInfo, def, out dst);
        }

        #endregion

        #region With exception

        /// <summary>
        /// The overloads in this group also hand back the HParseValueException from a failure, so
        /// callers can report why the text was rejected.
        /// </summary>
        public static bool TryParse<T>
        (
            string src
            , NumberStyles styles
            , out T dst
            , out HParseValueException e
        )
            where T : struct
        {
            // Uses the calling thread's CurrentInfo, as the Parse overloads without a provider do.
            return TryParse<T>(src, styles, NumberFormatInfo.CurrentInfo, out dst, out e);
        }

        public static bool TryParse<T>
        (
            string src
            , NumberStyles styles
            , T def
            , out T dst
            , out HParseValueException e
        )
            where T : struct
        {
            return TryParse(src, styles, NumberFormatInfo.CurrentInfo, def, out dst, out e);
        }

        public static bool TryParse<T>
        (
            string src
            , NumberStyles styles
            , IFormatProvider provider
            , out T dst
            , out HParseValueException e
        )
            where T : struct
        {
            return HValueParser.TryParse
            (
                src
                , new object[]
                {
                    styles
                    , provider
                }
                , out dst
                , out e
            );
        }

        public static bool TryParse<T>
        (
            string src
            , NumberStyles styles
            , IFormatProvider provider
            , T def
            , out T dst
            , out HParseValueException e
        )
            where T : struct
        {
            return HValueParser.TryParse
            (
                src
                , new object[]
                {
                    styles
                    , provider
                }
                , def
                , out dst
                , out e
            );
        }

        /// <summary>
        /// Passes the invariant provider without NumberStyles, like TryParseInvariant(src, out
        /// dst).
        /// </summary>
        public static bool TryParseInvariant<T>
        (
            string src
            , out T dst
            , out HParseValueException e
        )
            where T : struct
        {
            return HValueParser.TryParse
            (
                src
                , NumberFormatInfo.InvariantInfo
                , out dst
                , out e
            );
        }

        public static bool TryParseInvariant<T>
        (
            string src
            , T def
            , out T dst
            , out HParseValueException e
        )
            where T : struct
        {
            return HValueParser.TryParse
            (
                src
                , NumberFormatInfo.InvariantInfo
                , def
                , out dst
                , out e
            );
        }

        public static bool TryParseInvariant<T>
        (
            string src
            , NumberStyles styles
            , out T dst
            , out HParseValueException e
        )
            where T : struct
        {
            return TryParse<T>(src, styles, NumberFormatInfo.InvariantInfo, out dst, out e);
        }

        public static bool TryParseInvariant<T>
        (
            string src
            , NumberStyles styles
            , T def
            , out T dst
            , out HParseValueException e
        )
            where T : struct
        {
            return TryParse(src, styles, NumberFormatInfo.InvariantInfo, def, out dst, out e);
        }

        /// <summary>
        /// Same array rule as ParseEx: a null provider is omitted, leaving styles as the only
        /// element, and def may be null to mean no default.
        /// </summary>
        public static bool TryParseEx<T>
        (
            string src
            , NumberStyles styles
            , [HOptional] IFormatProvider provider
            , T? def
            , out T dst
            , out HParseValueException e
        )
            where T : struct
        {
            return HValueParser.TryParseWithParamsEx
            (
                src
                , provider != null
                    ? new object[]
                    {
                        styles
                        , provider
                    }
                    : new object[]
                    {
                        styles
                    }
                , def
                , out dst
                , out e
            );
        }

        public static bool TryParseInvariantEx<T>
        (
            string src
            , NumberStyles styles
            , T? def
            , out T dst
            , out HParseValueException e
        )
            where T : struct
        {
            // Passes NumberFormatInfo.InvariantInfo as the provider, the same as ParseInvariant
            // with a nullable default.
            return HValueParser.TryParseWithParamsEx
            (
                src
                , new object[]
                {
                    styles
                    , NumberFormatInfo.InvariantInfo
                }
                , def
                , out dst
                , out e
            );
        }

        #endregion

        #endregion
    }

    #endregion
}
