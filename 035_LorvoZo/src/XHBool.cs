/*
 * Converts bool values to and from int, formats them as "1"/"0" flags or as localized yes/no text,
 * and parses them from strings. The nullable formatters turn null into an empty string or the
 * unknown marker. All parsing is delegated to XHValueParser<bool>.
 */
using System;
using System.Reflection;

namespace LorvoZo
{
    public static class XHBool
    {
        /// <summary>
        /// Yes/No text comes from resources keyed by the getter method. When no resource exists,
        /// the built-in English or Russian text is chosen by UI language, and any other language
        /// ends in DEAD_BRANCH.
        /// </summary>
        private static class Verbose
        {
            public static
                string
            Yes
            {
                get
                {
                    return
                        LorvoZoResources.TryGetString (MethodBase.GetCurrentMethod())
                        ??
                        XHInCodeSupportedLanguageSelector.UILanguage switch
                        {
                            XHInCodeSupportedLanguage.English   =>  "Yes",
                            XHInCodeSupportedLanguage.Russian   =>  "\u0414а",
                                                               _=>  throw XHAssertionFailure.DEAD_BRANCH()
                        }
                        ;
                }
            }
            public static
                string
            No
            {
                get
                {
                    return
                        LorvoZoResources.TryGetString (MethodBase.GetCurrentMethod())
                        ??
                        XHInCodeSupportedLanguageSelector.UILanguage switch
                        {
                            XHInCodeSupportedLanguage.English   =>  "No",
                            XHInCodeSupportedLanguage.Russian   =>  "\u041dет",
                                                               _=>  throw XHAssertionFailure.DEAD_BRANCH()
                        }
                        ;
                }
            }
        }

        static XHBool()
        {
            LorvoZo_Core.Access();
        }

        /// <summary>
        /// Text shown for a null value by FormatAsYesNoOrUnknown. It uses the same
        /// resource-then-language lookup as the Verbose strings.
        /// </summary>
        public static
            string
        YesNoUnknownText
        {
            get
            {
                return
                    LorvoZoResources.TryGetString (MethodBase.GetCurrentMethod())
                    ??
                    XHInCodeSupportedLanguageSelector.UILanguage switch
                    {
                        XHInCodeSupportedLanguage.English   =>  "?",
                        XHInCodeSupportedLanguage.Russian   =>  "\u003f",
                                                           _=>  throw XHAssertionFailure.DEAD_BRANCH()
                    }
                    ;
            }
        }

        public static
            int
        ToInt (bool value)
        {
            // Inverse of FromInt: true gives 1 and false gives 0.
            return value ? 1 : 0;
        }
        public static
            bool
        FromInt (int value)
        {
            // Only 0 and 1 are accepted. Any other value, such as 2 or -1, throws
            // ArgumentOutOfRangeException rather than being treated as true.
            switch (value)
            {
                case 0: return false;
                case 1: return true;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static
            string
        FormatAsFlag (bool value)
        {
            // Produces the same digits as ToInt, but as a string.
            return value ? "1" : "0";
        }
        public static
            string
        FormatAsFlagOrEmpty (bool? value)
        {
            // Null becomes an empty string, so the result is empty, "0" or "1".
            return value == null ? "" : FormatAsFlag (value.Value);
        }
        public static
            string
        FormatAsYesOrNo(bool value)
        {
            // The words follow the current UI language or resource overrides, so the output is not
            // stable across cultures.
            return value ? XHBool.Verbose.Yes : XHBool.Verbose.No;
        }
        public static
            string
        FormatAsYesNoOrEmpty (bool? value)
        {
            return value == null ? "" : FormatAsYesOrNo (value.Value);
        }
        public static
            string
        FormatAsYesNoOrUnknown (bool? value)
        {
            // Unlike FormatAsYesNoOrEmpty, null here yields YesNoUnknownText instead of an empty
            // string.
            return value == null ? YesNoUnknownText : FormatAsYesOrNo (value.Value);
        }

        public static
            bool
        Parse (string? src)
        {
            // How strings such as "1" or "yes" are read, and what happens on failure, is decided
            // by XHValueParser, not here.
            return XHValueParser.Parse<bool> (src);
        }
        public static
            bool
        Parse (string? src, bool def)
        {
            // def is the value XHValueParser falls back to. When that fallback applies is decided
            // there.
            return XHValueParser.Parse<bool> (src, def);
        }
        public static
            bool
        TryParse (string? src, out bool dst)
        {
            return XHValueParser.TryParse<bool> (src, out dst);
        }
        public static
            bool
        TryParse (string? src, bool def, out bool dst)
        {
            return XHValueParser.TryParse<bool> (src, def, out dst);
        }
        /// <summary>
        /// These overloads additionally return the XHParseValueException that XHValueParser
        /// produced, if any.
        /// </summary>
        public static
            bool
        TryParse (string? src, out bool dst,     out XHParseValueException? e)
        {
            return XHValueParser.TryParse<bool> (src, out dst, out  e);
        }
        public static
            bool
        TryParse (string? src, bool def, out bool dst,     out XHParseValueException? e)
        {
            return XHValueParser.TryParse<bool> (src, def, out dst, out  e);
        }
    }
}
