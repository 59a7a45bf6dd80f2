using System;
using System.Threading;
using System.Globalization;


namespace CommonHelpers.WASM
{
    /// <summary>
    /// Helpers for IntPtr: atomic exchanges, swaps and sentinel substitution done under a shared
    /// lock, and invariant text.
    /// </summary>
    public static class HIntPtr
    {
        /// <summary>
        /// -1 is used as a sentinel value alongside zero.
        /// </summary>
        public static readonly IntPtr MinusOneValue = new IntPtr(-1);

        /// <summary>
        /// Interlocked.Exchange stores value and returns the previous content as one atomic step.
        /// </summary>
        public static IntPtr Exchange([HVolatileAccess] ref IntPtr operand, IntPtr value)
        {
            return Interlocked.Exchange(ref operand, value);
        }


        public static IntPtr ZeroValueExchange([HVolatileAccess] ref IntPtr operand)
        {
            return Interlocked.Exchange(ref operand, IntPtr.Zero);
        }


        public static IntPtr MinusOneValueExchange([HVolatileAccess] ref IntPtr operand)
        {
            return Interlocked.Exchange(ref operand, new IntPtr(-1));
        }


        /// <summary>
        /// Interlocked has no two-location swap, so a shared lock is used. It is atomic only with
        /// respect to other code taking the same lock; Interlocked calls on these fields do not
        /// take it.
        /// </summary>
        public static void Swap([HVolatileAccess] ref IntPtr operand_1, [HVolatileAccess] ref IntPtr operand_2)
        {
            IntPtr tmp;

            lock (HCommonGlobals.InterlockedPrimitiveAtomicAccess)
            {
                tmp       = operand_1;
                operand_1 = operand_2;
                operand_2 = tmp;
            }
        }


        /// <summary>
        /// Pure function: returns subst when value is zero, otherwise value unchanged.
        /// </summary>
        public static IntPtr ZeroValueSubstitution(IntPtr value, IntPtr subst)
        {
            if (value == (IntPtr)0)
                return subst;

            return value;
        }


        /// <summary>
        /// Under the shared lock, replaces operand with subst only if it is zero. Returns the value
        /// seen before the change, so the caller can tell whether a replacement happened.
        /// </summary>
        public static IntPtr SubstiteZeroValue([HVolatileAccess] ref IntPtr operand, IntPtr subst)
        {
            IntPtr tmp;

            lock (HCommonGlobals.InterlockedPrimitiveAtomicAccess)
            {
                tmp = operand;

                if (operand == (IntPtr)0)
                    operand = subst;
            }

            return tmp;
        }


        public static IntPtr MinusOneValueSubstitution(IntPtr value, IntPtr subst)
        {
            if (value == MinusOneValue)
                return subst;

            return value;
        }


        /// <summary>
        /// Same as SubstiteZeroValue, with -1 as the value to replace.
        /// </summary>
        public static IntPtr SubstituteMinusOneValue([HVolatileAccess] ref IntPtr operand, IntPtr subst)
        {
            IntPtr tmp;

            lock (HCommonGlobals.InterlockedPrimitiveAtomicAccess)
            {
                tmp = operand;

                if (operand == MinusOneValue)
                    operand = subst;
            }

            return tmp;
        }


        public static IntPtr XValueSubstitution(IntPtr value, IntPtr xValue, IntPtr subst)
        {
            if (value == xValue)
                return subst;

            return value;
        }


        /// <summary>
        /// The general form: operand becomes subst only if it equals xValue. The old value is
        /// returned in every case.
        /// </summary>
        public static IntPtr SubstituteXValue([HVolatileAccess] ref IntPtr operand, IntPtr xValue, IntPtr subst)
        {
            IntPtr tmp;

            lock (HCommonGlobals.InterlockedPrimitiveAtomicAccess)
            {
                tmp = operand;

                if (operand == xValue)
                    operand = subst;
            }

            return tmp;
        }


        public static string ToNormalString(IntPtr value)
        {
#if NETFRAMEWORK
            return value.ToInt64().ToString(CultureInfo.InvariantCulture);
#else
            return value.ToString(CultureInfo.InvariantCulture);
#endif
        }



        /// <summary>
        /// Same operation as ZeroValueExchange, for fields marked for Interlocked access.
        /// </summary>
        public static IntPtr InterlockedZeroValueExchange([HInterlockedAccess] ref IntPtr operand)
        {
            return Interlocked.Exchange(ref operand, IntPtr.Zero);
        }


        public static IntPtr InterlockedMinusOneValueExchange([HInterlockedAccess] ref IntPtr operand)
        {
            return Interlocked.Exchange(ref operand, new IntPtr(-1));
        }
    }
}
