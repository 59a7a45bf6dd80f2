/*
 * UInt32 helpers for conversion from int and for add, subtract and multiply. Unlike the int class,
 * there is no Divide or ChangeSign.
 */
namespace CommonHelpers.WASM
{
    using System;
    using HArrays;

    /// <summary>
    /// The whole class is marked not CLS-compliant because every member takes or returns uint.
    /// </summary>
    [CLSCompliant(false)]
    public static class HCheckedUInt
    {
        [CLSCompliant(false)]
        public static uint CastFrom(int value) { /*sc*/
            throw null;
        } /*fc*/

        public static uint Add(uint m, uint n) { /*sc*/
            throw null;
        } /*fc*/

        public static uint Subtract(uint m, uint n) { /*sc*/
            throw null;
        } /*fc*/

        public static uint Multiply(uint m, uint n) { /*sc*/
            throw null;
        } /*fc*/
    }
}
