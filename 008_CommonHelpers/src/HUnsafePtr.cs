/*
 * Provides the void* counterparts of HPointer's markers and helpers. Unlike HPointer, the plain
 * exchange, swap and substitution methods are written here as ordinary reads and writes with no
 * atomicity. The Interlocked methods go through the native helper in PAccessHlp.Impl and take a
 * pointer to the slot instead of a ref.
 */
namespace CommonHelpers {
    public static unsafe class HUnsafePtr {
        /// <summary>
        /// Copied from HPointer in the static constructor, so both classes compare against the same
        /// zero and all-bits values.
        /// </summary>
        public static readonly void* NullValue, AllBitsValue;

        public static bool IsNull(void* value) {
            return value == NullValue;
        }

        public static bool IsAllBitsValue(void* value) {
            return value == AllBitsValue;
        }

        /// <summary>
        /// Returns the old value; the read and the write are not atomic.
        /// </summary>
        public static void* Exchange(ref void* operand, void* value) {
            var rc = operand;
            operand = value;
            return rc;
        }

        public static void* NullValueExchange(ref void* operand) {
            return Exchange(ref operand, NullValue);
        }

        public static void* AllBitsValueExchange(ref void* operand) {
            return Exchange(ref operand, AllBitsValue);
        }

        public static void Swap(ref void* operand_1, ref void* operand_2) {
            void* tmp;
            tmp = operand_1;
            operand_1 = operand_2;
            operand_2 = tmp;
        }

        public static void* IsNullSubstitution(void* value, void* subst) {
            return XValueSubstitution(value, NullValue, subst);
        }

        public static void* SubstiteNullValue(ref void* operand, void* subst) {
            return SubstituteXValue(ref operand, NullValue, subst);
        }

        public static void* AllBitsValueSubstitution(void* value, void* subst) {
            return XValueSubstitution(value, AllBitsValue, subst);
        }

        public static void* SubstiteAllBitsValue(ref void* operand, void* subst) {
            return SubstituteXValue(ref operand, AllBitsValue, subst);
        }

        public static void* XValueSubstitution(void* value, void* xValue, void* subst) {
            // Returns subst when value equals xValue, and value otherwise. With xValue null and
            // subst p, null gives p, and any other pointer comes back unchanged.
            return value == xValue ? subst : value;
        }

        public static void *SubstituteXValue(ref void* operand, void* xValue, void* subst) {
            // Writes subst into operand only when it equals xValue, and either way returns the
            // operand's value afterward.
            return (operand == xValue) ? operand = subst : operand;
        }

        static HUnsafePtr() {
            NullValue = HPointer.NullValue.ToPointer();
            AllBitsValue = HPointer.AllBitsValue.ToPointer();
            CommonHelpers_PAccess.Access();
        }

        [HFullFunctionalModeRequired]
        public static void* InterlockedExchange([HIn] [HOut] [HInterlockedAccess] void** pPointerOperand, void* substutionPointerValue) {
            // Only the slot pointer is checked for null; the value stored in it may be anything.
            HUnsafePtrArgChecking.VerifyNotNull(pPointerOperand);
            return PAccessHlp.Impl.InterlockedExchangePtr(pPointerOperand, substutionPointerValue);
        }

        [HFullFunctionalModeRequired]
        public static void* _InterlockedExchange([HIn] [HOut] [HInterlockedAccess] void** pPointerOperand, void* substutionPointerValue) {
            // Same as InterlockedExchange under a second name.
            return InterlockedExchange(pPointerOperand, substutionPointerValue);
        }

        [HFullFunctionalModeRequired]
        public static void* InterlockedNullValueExchange([HIn] [HOut] [HInterlockedAccess] void** pPointerOperand ) {
            return InterlockedExchange(pPointerOperand, NullValue);
        }

        [HFullFunctionalModeRequired]
        public static void* InterlockedAllBitsValueExchange([HIn] [HOut] [HInterlockedAccess] void** pPointerOperand) {
            return InterlockedExchange(pPointerOperand, AllBitsValue);
        }
    }
}
