/*
 * Mirrors HPointer for UIntPtr. It has the same two markers, zero and all bits set, and the same
 * exchange, swap and substitution helpers, which forward to HUIntPtr with a marker filled in. It
 * has no Interlocked variants.
 */
using System;

namespace CommonHelpers {
    public static class HUPointer {
        /// <summary>
        /// Assigned once in the static constructor; AllBitsValue depends on UIntPtr.Size so that it
        /// matches the pointer width.
        /// </summary>
        public static readonly UIntPtr NullValue, AllBitsValue;

        public static bool IsNull(UIntPtr value) {
            return value == NullValue;
        }

        public static bool IsAllBitsValue(UIntPtr value) {
            return value == AllBitsValue;
        }

        /// <summary>
        /// Exchange and Swap forward to HUIntPtr; nothing here adds a check or a lock.
        /// </summary>
        public static UIntPtr Exchange([HVolatileAccess] ref UIntPtr operand, UIntPtr value) {
            return HUIntPtr.Exchange(ref operand, value);
        }

        public static UIntPtr NullValueExchange([HVolatileAccess] ref UIntPtr operand) {
            return Exchange(ref operand, NullValue);
        }

        public static UIntPtr AllBitsValueExchange([HVolatileAccess] ref UIntPtr operand) {
            return Exchange(ref operand, AllBitsValue);
        }

        public static void Swap([HVolatileAccess] ref UIntPtr operand_1, [HVolatileAccess] ref UIntPtr operand_2) {
            HUIntPtr.Swap(ref operand_1, ref operand_2);
        }

        public static UIntPtr IsNullSubstitution(UIntPtr value, UIntPtr subst) {
            return XValueSubstitution(value, NullValue, subst);
        }

        public static UIntPtr SubstiteNullValue([HVolatileAccess] ref UIntPtr operand, UIntPtr subst) {
            return SubstituteXValue(ref operand, NullValue, subst);
        }

        public static UIntPtr AllBitsValueSubstitution(UIntPtr value, UIntPtr subst) {
            return XValueSubstitution(value, AllBitsValue, subst);
        }

        public static UIntPtr SubstiteAllBitsValue([HVolatileAccess] ref UIntPtr operand, UIntPtr subst) {
            return SubstituteXValue(ref operand, AllBitsValue, subst);
        }

        /// <summary>
        /// Every substitution overload above ends up here or in SubstituteXValue, with NullValue or
        /// AllBitsValue as xValue.
        /// </summary>
        public static UIntPtr XValueSubstitution(UIntPtr value, UIntPtr xValue, UIntPtr subst) {
            return HUIntPtr.XValueSubstitution(value, xValue, subst);
        }

        public static UIntPtr SubstituteXValue([HVolatileAccess] ref UIntPtr operand, UIntPtr xValue, UIntPtr subst) {
            return HUIntPtr.SubstituteXValue(ref operand, xValue, subst);
        }

        static HUPointer() {
            const int minusOne = -1;
            NullValue = new UIntPtr(0);
            // Going through ulong from -1 gives all ones on 64-bit; on 32-bit the UIntPtr
            // constructor would reject that value, so uint is used there instead.
            AllBitsValue = UIntPtr.Size == 8 ? new UIntPtr(unchecked((ulong) minusOne)) : new UIntPtr(unchecked((uint) minusOne));
            CommonHelpers_PAccess.Access();
        }
    }
}
