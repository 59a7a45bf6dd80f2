/*
 * Int64 helpers for conversion from ulong and for add, subtract, multiply, divide and sign change.
 * HUncheckedLong declares the same six members under its own name.
 */
namespace CommonHelpers.WASM
{
    using System;
    using HArrays;

    public static class HCheckedLong
    {/*a*/
        /// <summary>
        /// Marked not CLS-compliant because its parameter is ulong, a type outside the Common
        /// Language Specification.
        /// </summary>
        [CLSCompliant(false)]
        public static long CastFrom(ulong value) { /*sc*/
            throw null;
        } /*fc*/

        public static long Add(long m, long n) { /*sc*/
            throw null;
        } /*fc*/

        public static long Subtract(long m, long n) { /*sc*/
            throw null;
        } /*fc*/

        public static long Multiply(long m, long n) { /*sc*/
            throw null;
        } /*fc*/

        public static long Divide(long m, long n) { /*sc*/
            throw null;
        } /*fc*/

        public static long ChangeSign(long m) { /*sc*/
            throw null;
        } /*fc*/
    }
}
