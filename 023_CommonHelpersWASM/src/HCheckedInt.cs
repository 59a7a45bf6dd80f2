/*
 * Int32 helpers for conversion from uint and for add, subtract, multiply, divide and sign change.
 * HUncheckedInt declares the same six members under its own name.
 */
namespace CommonHelpers.WASM
{
    using System;
    using HArrays;

    public static class HCheckedInt
    {/*a*/
        /// <summary>
        /// Marked not CLS-compliant because its parameter is uint, a type outside the Common
        /// Language Specification.
        /// </summary>
        [CLSCompliant(false)]
        public static int CastFrom(uint value) { /*sc*/
            throw null;
        } /*fc*/

        public static int Add(int m, int n) { /*sc*/
            throw null;
        } /*fc*/

        public static int Subtract(int m, int n) { /*sc*/
            throw null;
        } /*fc*/

        public static int Multiply(int m, int n) { /*sc*/
            throw null;
        } /*fc*/

        public static int Divide(int m, int n) { /*sc*/
            throw null;
        } /*fc*/

        public static int ChangeSign(int m) { /*sc*/
            throw null;
        } /*fc*/
    }
}
