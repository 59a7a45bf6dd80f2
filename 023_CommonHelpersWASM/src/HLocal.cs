/*
 * Both TEXT and _TXT take an English and a Russian text and return a single string.
 */
namespace CommonHelpers.WASM
{
    using System.Runtime.CompilerServices;
    using HArrays;
    using HEscapingExceptions;

    public static class HLocal
    {
        public static string TEXT(string englishText, string russianText) { /*sc*/
            throw null;
        } /*fc*/

        public static string _TXT(string englishText, string russianText) { /*sc*/
            throw null;
        } /*fc*/
    }
}
