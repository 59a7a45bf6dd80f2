/*
 * UInt64 helpers for conversion from long and for add, subtract and multiply. Unlike the long
 * class, there is no Divide or ChangeSign.
 */
namespace CommonHelpers.WASM
{
    using System;
    using HArrays;

    /// <summary>
    /// The whole class is marked not CLS-compliant because every member takes or returns ulong.
    /// </summary>
    [CLSCompliant(false)]
    public static class HCheckedULong
    {
        [CLSCompliant(false)]
        public static ulong CastFrom(long value) { /*sc*/
            throw null;
        } /*fc*/

        public static ulong Add(ulong m, ulong n) { /*sc*/
            throw null;
        } /*fc*/

        public static ulong Subtract(ulong m, ulong n) { /*sc*/
            throw null;
        } /*fc*/

        public static ulong Multiply(ulong m, ulong n) { /*sc*/
            throw null;
        } /*fc*/
    }
}
