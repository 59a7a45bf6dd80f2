/*
 * Picks one of two ready-made texts, English or Russian, for the current UI language. TEXT first
 * tries the neutral UI culture name. It then tries the NLS_BigLanguageName environment variable,
 * then a fixed map of some neutral cultures to Russian, and otherwise falls back to English.
 */
using System;
using System.Globalization;
namespace CommonHelpers
{
    public static class HLocal
    {
        public static string TEXT(string englishText, string russianText)
        {
            HArgChecking.VerifyNotNulls(englishText, russianText);
            string cultureName = HCultureInfo.ToNeutral(CultureInfo.CurrentUICulture).Name;
            string customDefaultLNSname;
            // Only the exact neutral names "en" and "ru" are decided here; any other culture goes
            // on to the environment variable.
            switch (cultureName)
            {
                case "en": return englishText;
                case "ru": return russianText;
                default:
                    customDefaultLNSname = Environment.GetEnvironmentVariable("NLS_BigLanguageName");
                    // When the variable is set, it decides alone and the culture map below is
                    // never consulted; a value other than English or Russian (case ignored) gives
                    // English.
                    if (customDefaultLNSname != null)
                    {
                        if (HString.Equals(customDefaultLNSname, "English", true))
                            return englishText;
                        else if (HString.Equals(customDefaultLNSname, "Russian", true))
                            return russianText;
                        else
                        {
                            return englishText;
                        }
                    }
                    // Example: neutral name "kk" with the variable unset maps to "ru" and gives
                    // russianText, while "de" stays "de", matches neither case and falls through
                    // to English.
                    switch (TakeAccountBigCultureUsage(cultureName))
                    {
                        case "en": return englishText;
                        case "ru": return russianText;
                    }
                    break;
            }
            return englishText;
        }
        static string TakeAccountBigCultureUsage([HOptional] string cultureNeutralName)
        {
            switch (cultureNeutralName)
            {
                case "hy": return "ru";
                case "az": return "ru";
                case "be": return "ru";
                case "kk": return "ru";
                case "ky": return "ru";
                case "mn": return "ru";
                case "uz": return "ru";
            }
            return cultureNeutralName;
        }
    }
}
