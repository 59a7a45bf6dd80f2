/*
 * Int32 helpers for conversion from uint and for add, subtract, multiply, divide and sign change.
 * HCheckedInt declares the same six members.
 */
namespace CommonHelpers.WASM
{
    using System;
    using HArrays;

    public static class HUncheckedInt
    {/*a*/
        /// <summary>
        /// Marked not CLS-compliant because the parameter is uint, which is outside the Common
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
