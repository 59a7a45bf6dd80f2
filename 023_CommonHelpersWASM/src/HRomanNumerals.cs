/*
 * Declares a supported number range of 1 through 100, a settable HNumeralFormatDelegate used as
 * the default formatting callback, a range test, and a Format method for an int.
 */
namespace CommonHelpers.WASM
{
    using HArrays;
    using HStacking;

    public static class HRomanNumerals
    {
        /// <summary>
        /// Together with MaxSupportedNumber, these constants are compiled into any caller that
        /// reads them. Changing either bound requires recompiling those callers as well.
        /// </summary>
        public const int MinSupportedNumber = 1;
        public const int MaxSupportedNumber = 100;

        public static HNumeralFormatDelegate DefaultFormattingCallback { get => throw null; set => throw null; }


        public static bool IsSupportedNumber(int number) { /*sc*/
            throw null;
        } /*fc*/

        /// <summary>
        /// The default value true is baked into each call site at compile time. Callers that omit
        /// the argument keep the old default until they are recompiled.
        /// </summary>
        public static string Format(int number, bool useDefaultFormattingForUnsupported = true) { /*sc*/
            throw null;
        } /*fc*/
    }
}
