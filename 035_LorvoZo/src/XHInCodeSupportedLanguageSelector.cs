/*
 * Picks which built-in message language (English or Russian) to use for a culture. The culture's
 * neutral name is matched first. Several neutral names are treated as Russian-speaking and folded
 * into "ru". If the name does not match, the NLS_BigLanguageName environment variable is
 * consulted, and Select falls back to DefaultLanguage when neither gives an answer. UILanguage
 * applies this to the current thread's UI culture.
 */
using System;
using System.Globalization;

namespace LorvoZo
{
    public static class XHInCodeSupportedLanguageSelector
    {
        private static volatile
            XHInCodeSupportedLanguage
        _DefaultLanguage_;


        static XHInCodeSupportedLanguageSelector()
        {
            _DefaultLanguage_ = XHInCodeSupportedLanguage.English;
            LorvoZo_Core.Access();
        }

        /// <summary>
        /// Maps each listed neutral name to "ru" and returns every other name unchanged, including
        /// null.
        /// </summary>
        private static
            string
        TakeAccountBigCultureUsage ([XHOptional] string cultureNeutralName)
        {
            switch (cultureNeutralName)
            {
                case   "hy":
                            // Armenian
                case   "az":
                            // Azerbaijani
                case   "be":
                            // Belarusian
                case   "kk":
                            // Kazakh
                case   "ky":
                            // Kyrgyz
                case   "mn":
                            // Mongolian
                case   "uz":
                            // Uzbek
                case   "ru":
                    return "ru";

                default:
                    return cultureNeutralName;
            }
        }
        public static
            XHInCodeSupportedLanguage
        DefaultLanguage
        {
            get { return _DefaultLanguage_; }
            set { _DefaultLanguage_ = value; }
        }
        public static
            XHInCodeSupportedLanguage
        UILanguage
        {
            // Evaluated on every read, so it follows changes to CultureInfo.CurrentUICulture.
            get { return Select (CultureInfo.CurrentUICulture); }
        }

        public static
            XHInCodeSupportedLanguage
        Select ([XHOptional] CultureInfo culture)
        {
            // Never returns null: an unresolved culture yields DefaultLanguage, which is English
            // unless changed.
            return
                DoSelect (culture)
                .GetValueOrDefault (DefaultLanguage)
                ;
        }
        /// <summary>
        /// Returns null when culture is null or when neither the culture nor the environment
        /// variable gives a supported language. For example, a culture whose neutral name is "kk"
        /// maps to "ru" and resolves to Russian without reading the environment.
        /// </summary>
        internal static
            XHInCodeSupportedLanguage?
        DoSelect ([XHOptional] CultureInfo culture)
        {
            if (culture == null) return null;

            var cultureNeutralName = XHCultureInfo.ToNeutral (culture).Name;
            XHInCodeSupportedLanguage? languare;

            // The culture name takes priority. The environment variable is read only when the name
            // maps to neither English nor Russian.
            if  ((languare = GetLanguageByCultureName (cultureNeutralName)) != null)
                return  languare;

            if (!GetBigLanguageFromEnvironment (out languare, out var unknownLanguageNameEncountered))
                return  null;

            return  languare;
        }
        private static
            XHInCodeSupportedLanguage?
        GetLanguageByCultureName ([XHOptional] string cultureNeutralName)
        {
            switch (TakeAccountBigCultureUsage (cultureNeutralName))
            {
                case   "en":    return XHInCodeSupportedLanguage.English;
                case   "ru":    return XHInCodeSupportedLanguage.Russian;

                default:
                    return null;
            }
        }
        private static
        bool
        GetBigLanguageFromEnvironment (out XHInCodeSupportedLanguage? languare, out bool unknownLanguageNameEncountered)
        {
            languare = default;
            unknownLanguageNameEncountered = false;

            // An unset variable gives no language. A set value has trailing whitespace trimmed and
            // is compared with "English" or "Russian" through XHString.Equals.
            var languageName = Environment.GetEnvironmentVariable ("NLS_BigLanguageName");
            if (languageName == null) return  false;
                languageName = languageName.TrimEnd();

            if      (XHString.Equals (languageName, "English", true))
                languare = XHInCodeSupportedLanguage.English;

            else if (XHString.Equals (languageName, "Russian", true))
                languare = XHInCodeSupportedLanguage.Russian;

            // Any value other than those two leaves the language null and sets the unknown flag.
            unknownLanguageNameEncountered = languare == null;
            return  languare != null;
        }
    }
}
