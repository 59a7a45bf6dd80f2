/*
 * Gives native-sized integers text that follows the platform word size, plus exchange and
 * substitution routines on IntPtr locations. Exchange, Swap and SubstituteXValue are made of
 * separate volatile reads and writes, while the Interlocked variants swap in a single atomic step.
 * The zero and minus-one members are fixed-value shortcuts over these and over XValueSubstitution.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace LorvoZo
{
    public static class XHIntPtr
    {
        /// <summary>
        /// Casting -1 gives a value with all bits set at both 32 and 64 bits.
        /// </summary>
        public static readonly IntPtr MinusOneValue = (IntPtr)(-1);

        static XHIntPtr() {
            LorvoZo_Core.Access();
        }
        public static string ToNormalString(IntPtr value) {
            // Bitness 32 formats through int and 64 through long. Any other value throws the
            // exception built by XHPlatform.CreateNotSupportedOperationException.
            switch (XHPlatform.Bitness) {
            case 32: return XHInt32.ToNormalString((int)value);
            case 64: return XHInt64.ToNormalString((long)value);
            default: throw XHPlatform.CreateNotSupportedOperationException();
            }
        }
        /// <summary>
        /// The read and the write are two separate volatile steps, not one atomic exchange. A value
        /// stored by another thread between them is overwritten without being returned; the
        /// Interlocked variants avoid this.
        /// </summary>
        public static IntPtr Exchange([XHVolatileAccess] ref IntPtr operand, IntPtr value) {
            IntPtr result = Thread.VolatileRead(ref operand);
            Thread.VolatileWrite(ref operand, value);
            return result;
        }
        public static IntPtr InterlockedZeroValueExchange([XHVolatileAccess] ref IntPtr operand) {
            return Interlocked.Exchange(ref operand, IntPtr.Zero);
        }
        public static IntPtr ZeroValueExchange([XHVolatileAccess] ref IntPtr operand) {
            return Exchange(ref operand, IntPtr.Zero);
        }
        public static IntPtr InterlockedMinusOneValueExchange([XHVolatileAccess] ref IntPtr operand) {
            return Interlocked.Exchange(ref operand, MinusOneValue);
        }
        public static IntPtr MinusOneValueExchange([XHVolatileAccess] ref IntPtr operand) {
            return Exchange(ref operand, MinusOneValue);
        }
        /// <summary>
        /// Three separate volatile operations. Between the two writes, other threads can see both
        /// operands holding operand_2's old value.
        /// </summary>
        public static void Swap([XHVolatileAccess] ref IntPtr operand_1, [XHVolatileAccess] ref IntPtr operand_2) {
            IntPtr temp = Thread.VolatileRead(ref operand_1);
            Thread.VolatileWrite(ref operand_1, Thread.VolatileRead(ref operand_2));
            Thread.VolatileWrite(ref operand_2, temp);
        }
        public static IntPtr ZeroValueSubstitution(IntPtr value, IntPtr subst) {
            return XValueSubstitution(value, IntPtr.Zero, subst);
        }
        public static IntPtr SubstiteZeroValue([XHVolatileAccess] ref IntPtr operand, IntPtr subst) {
            return SubstituteXValue(ref operand, IntPtr.Zero, subst);
        }
        public static IntPtr MinusOneValueSubstitution(IntPtr value, IntPtr subst) {
            return XValueSubstitution(value, MinusOneValue, subst);
        }
        public static IntPtr SubstituteMinusOneValue([XHVolatileAccess] ref IntPtr operand, IntPtr subst) {
            return SubstituteXValue(ref operand, MinusOneValue, subst);
        }
        public static IntPtr XValueSubstitution(IntPtr value, IntPtr xValue, IntPtr subst) {
            return XHOps.XValueSubstitution<IntPtr>(value, xValue, subst);
        }
        /// <summary>
        /// If operand differs from xValue, its value is returned and nothing is written. Otherwise
        /// subst is written through XHVolatile.Write, and that call's result is returned. The
        /// comparison and the write are not one atomic step.
        /// </summary>
        public static IntPtr SubstituteXValue([XHVolatileAccess] ref IntPtr operand, IntPtr xValue, IntPtr subst) {
            IntPtr prevValue = Thread.VolatileRead(ref operand);
            return ((prevValue != xValue) ? prevValue : XHVolatile.Write(ref operand, subst));
        }
    }
}
