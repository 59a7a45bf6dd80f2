/*
 * Holds two marker pointer values, zero and all bits set, plus helpers that test an IntPtr against
 * them, exchange it, swap it or replace it. Most methods forward to HIntPtr with NullValue or
 * AllBitsValue filled in. Only the Interlocked variants do their own work: they use
 * Interlocked.Exchange, so the old value is read and the new one stored as one atomic step.
 * HMemory.Free(ref) relies on InterlockedNullValueExchange to take a pointer exactly once.
 */
using System;
using System.Threading;

namespace CommonHelpers {
    public static class HPointer {
        /// <summary>
        /// The static constructor sets these to 0 and -1; HUnsafePtr copies both as void*, so the
        /// two classes compare against the same markers.
        /// </summary>
        public static readonly IntPtr NullValue, AllBitsValue;

        public static bool IsNull(IntPtr value) {
            return value == NullValue;
        }

        public static bool IsAllBitsValue(IntPtr value) {
            return value == AllBitsValue;
        }

        public static IntPtr Exchange([HVolatileAccess] ref IntPtr operand, IntPtr value) {
            return HIntPtr.Exchange(ref operand, value);
        }

        public static IntPtr NullValueExchange([HVolatileAccess] ref IntPtr operand) {
            return Exchange(ref operand, NullValue);
        }

        public static IntPtr AllBitsValueExchange([HVolatileAccess] ref IntPtr operand) {
            return Exchange(ref operand, AllBitsValue);
        }

        public static void Swap([HVolatileAccess] ref IntPtr operand_1, [HVolatileAccess] ref IntPtr operand_2) {
            HIntPtr.Swap(ref operand_1, ref operand_2);
        }

        public static IntPtr IsNullSubstitution(IntPtr value, IntPtr subst) {
            return XValueSubstitution(value, NullValue, subst);
        }

        public static IntPtr SubstiteNullValue([HVolatileAccess] ref IntPtr operand, IntPtr subst) {
            return SubstituteXValue(ref operand, NullValue, subst);
        }

        public static IntPtr AllBitsValueSubstitution(IntPtr value, IntPtr subst) {
            return XValueSubstitution(value, AllBitsValue, subst);
        }

        public static IntPtr SubstiteAllBitsValue([HVolatileAccess] ref IntPtr operand, IntPtr subst) {
            return SubstituteXValue(ref operand, AllBitsValue, subst);
        }

        /// <summary>
        /// Every named substitution helper above ends up here or in SubstituteXValue, with one of
        /// the two markers as xValue.
        /// </summary>
        public static IntPtr XValueSubstitution(IntPtr value, IntPtr xValue, IntPtr subst) {
            return HIntPtr.XValueSubstitution(value, xValue, subst);
        }

        public static IntPtr SubstituteXValue([HVolatileAccess] ref IntPtr operand, IntPtr xValue, IntPtr subst) {
            return HIntPtr.SubstituteXValue(ref operand, xValue, subst);
        }

        static HPointer() {
            NullValue = new IntPtr(0);
            AllBitsValue = new IntPtr(-1);
            CommonHelpers_PAccess.Access();
        }

        public static IntPtr InterlockedNullValueExchange([HInterlockedAccess] ref IntPtr operand) {
            // Returns the previous value and leaves zero in the variable.
            return Interlocked.Exchange(ref operand, NullValue);
        }

        public static IntPtr InterlockedAllBitsValueExchange([HInterlockedAccess] ref IntPtr operand) {
            return Interlocked.Exchange(ref operand, AllBitsValue);
        }
    }
}
