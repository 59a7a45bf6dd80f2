/*
 * Answers whether an optional CultureInfo is in-code supported. An overload adds the
 * ignoreBigCultureUsage switch that HInCodeSupportedLanguageSelector.Select also takes.
 */
namespace CommonHelpers.WASM
{
    using System.Globalization;

    public static class HLanguage
    {
        public static bool IsInCodeSupported => throw null;

        public static bool IsInCodeSupportedCulture([HOptional] CultureInfo culture) { /*sc*/
            throw null;
        } /*fc*/

        public static bool IsInCodeSupportedCulture([HOptional] CultureInfo culture, bool ignoreBigCultureUsage) { /*sc*/
            throw null;
        } /*fc*/
    }
}
