/*
 * Conversions between plain and nullable values. Generic struct overloads sit beside fixed
 * overloads for int, long, short, sbyte, uint, ulong, ushort and byte. ZeroAsNull and NullAsZero
 * cover all eight integer types. NegativeAsNull, NullAsMinusOne and NonPositiveAsNull exist only
 * for the signed types. IsNullSubstitution and SubstituteIfNull take a substitute value, either
 * non-nullable or nullable.
 */
namespace CommonHelpers.WASM
{
    using System;
    using CommonHelpers.WASM;
    using HArrays;
    using HStacking;

    public static class HNullable
    {
        [HOptionalResult]
        public static object ToObject<T>(T? value) where T:struct { /*sc*/
            throw null;
        } /*fc*/



        public static T? DefaultValueAsNull<T>(T value) where T :struct { /*sc*/
            throw null;
        } /*fc*/

        public static T NullAsDefaultValue<T>(T? value) where T :struct { /*sc*/
            throw null;
        } /*fc*/


        /// <summary>
        /// Needs the non-generic IComparable besides struct. For an int, long, short or sbyte
        /// argument, the specific NonPositiveAsNull overloads further down are chosen instead: both
        /// candidates then have identical parameter types, and C# breaks that tie in favour of the
        /// non-generic method.
        /// </summary>
        public static T? NonPositiveAsNull<T>(T value) where T : struct, System.IComparable { /*sc*/
            throw null;
        } /*fc*/

        public static int? ZeroAsNull(int value) { /*sc*/
            throw null;
        } /*fc*/
        public static long? ZeroAsNull(long value) { /*sc*/
            throw null;
        } /*fc*/
        public static short? ZeroAsNull(short value) { /*sc*/
            throw null;
        } /*fc*/
        /// <summary>
        /// sbyte, uint, ulong and ushort fall outside the Common Language Specification, hence the
        /// attribute on each of their overloads in this class.
        /// </summary>
        [CLSCompliant(false)]
        public static sbyte? ZeroAsNull(sbyte value) { /*sc*/
            throw null;
        } /*fc*/
        [CLSCompliant(false)]
        public static uint? ZeroAsNull(uint value) { /*sc*/
            throw null;
        } /*fc*/
        [CLSCompliant(false)]
        public static ulong? ZeroAsNull(ulong value) { /*sc*/
            throw null;
        } /*fc*/
        [CLSCompliant(false)]
        public static ushort? ZeroAsNull(ushort value) { /*sc*/
            throw null;
        } /*fc*/
        public static byte? ZeroAsNull(byte value) { /*sc*/
            throw null;
        } /*fc*/

        public static int NullAsZero(int? value) { /*sc*/
            throw null;
        } /*fc*/
        public static long NullAsZero(long? value) { /*sc*/
            throw null;
        } /*fc*/
        public static short NullAsZero(short? value) { /*sc*/
            throw null;
        } /*fc*/
        [CLSCompliant(false)]
        public static sbyte NullAsZero(sbyte? value) { /*sc*/
            throw null;
        } /*fc*/
        [CLSCompliant(false)]
        public static uint NullAsZero(uint? value) { /*sc*/
            throw null;
        } /*fc*/
        [CLSCompliant(false)]
        public static ulong NullAsZero(ulong? value) { /*sc*/
            throw null;
        } /*fc*/
        [CLSCompliant(false)]
        public static ushort NullAsZero(ushort? value) { /*sc*/
            throw null;
        } /*fc*/
        public static byte NullAsZero(byte? value) { /*sc*/
            throw null;
        } /*fc*/


        /// <summary>
        /// Declared only for the four signed types; unsigned values have no negative range to map.
        /// </summary>
        public static int? NegativeAsNull(int value) { /*sc*/
            throw null;
        } /*fc*/
        public static long? NegativeAsNull(long value) { /*sc*/
            throw null;
        } /*fc*/
        public static short? NegativeAsNull(short value) { /*sc*/
            throw null;
        } /*fc*/
        [CLSCompliant(false)]
        public static sbyte? NegativeAsNull(sbyte value) { /*sc*/
            throw null;
        } /*fc*/

        /// <summary>
        /// NullAsMinusOne mirrors NegativeAsNull in its type list: int, long, short and sbyte only.
        /// </summary>
        public static int NullAsMinusOne(int? value) { /*sc*/
            throw null;
        }/*fc*/
        public static long NullAsMinusOne(long? value) { /*sc*/
            throw null;
        }/*fc*/
        public static short NullAsMinusOne(short? value) { /*sc*/
            throw null;
        }/*fc*/
        [CLSCompliant(false)]
        public static sbyte NullAsMinusOne(sbyte? value) { /*sc*/
            throw null;
        }/*fc*/

        public static int? NonPositiveAsNull(int value) { /*sc*/
            throw null;
        } /*fc*/
        public static long? NonPositiveAsNull(long value) { /*sc*/
            throw null;
        } /*fc*/
        public static short? NonPositiveAsNull(short value) { /*sc*/
            throw null;
        } /*fc*/
        [CLSCompliant(false)]
        public static sbyte? NonPositiveAsNull(sbyte value) { /*sc*/
            throw null;
        } /*fc*/


        /// <summary>
        /// For int? x, the call IsNullSubstitution(x, 5) picks this overload, since 5 converts to
        /// int by identity but needs a nullable conversion for the T? overload. Passing null as
        /// subst fits only the T? overload.
        /// </summary>
        public static T IsNullSubstitution<T>(T? value, T subst) where T : struct { /*sc*/
            throw null;
        } /*fc*/

        /// <summary>
        /// operand is passed by ref, so the method may assign to the caller's variable, which must
        /// be definitely assigned before the call.
        /// </summary>
        public static T SubstituteIfNull<T>(ref T? operand, T subst) where T : struct { /*sc*/
            throw null;
        } /*fc*/

        /// <summary>
        /// Returns T?, so a null substitute can carry through to the result type.
        /// </summary>
        public static T? IsNullSubstitution<T>(T? value, T? subst) where T : struct { /*sc*/
            throw null;
        } /*fc*/

        public static T? SubstituteIfNull<T>(ref T? operand, T? subst) where T : struct { /*sc*/
            throw null;
        } /*fc*/
    }
}
