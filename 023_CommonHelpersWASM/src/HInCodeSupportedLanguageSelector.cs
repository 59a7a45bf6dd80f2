/*
 * Maps an optional CultureInfo to an HInCodeSupportedLanguage. A settable DefaultLanguage and a
 * read-only UILanguage are exposed alongside it. A shared UseOfBigCulture dictionary is also
 * exposed, and its ConcurrentDictionary type allows concurrent readers and writers.
 */
namespace CommonHelpers.WASM
{
    using System.Collections.Concurrent;
    using System.Globalization;
    using CommonHelpers.WASM;
    using HArrays;
    using HEscapingExceptions;
    using HStacking;

    public static class HInCodeSupportedLanguageSelector
    {
        public static HInCodeSupportedLanguage DefaultLanguage { get => throw null; set => throw null; }
        public static HInCodeSupportedLanguage UILanguage => throw null;

        public static ConcurrentDictionary<string, string> UseOfBigCulture => throw null;


        public static HInCodeSupportedLanguage Select([HOptional] CultureInfo culture) { /*sc*/
            throw null;
        } /*fc*/

        /// <summary>
        /// Adds the ignoreBigCultureUsage switch, which HLanguage.IsInCodeSupportedCulture also
        /// accepts.
        /// </summary>
        public static HInCodeSupportedLanguage Select([HOptional] CultureInfo culture, bool ignoreBigCultureUsage) { /*sc*/
            throw null;
        } /*fc*/

        /// <summary>
        /// Returns HInCodeSupportedLanguage?, so unlike the public Select overloads it can yield
        /// null to code inside this assembly.
        /// </summary>
        static internal HInCodeSupportedLanguage? DoSelect([HOptional] CultureInfo culture, bool ignoreBigCultureUsage) { /*sc*/
            throw null;
        } /*fc*/
    }
}
