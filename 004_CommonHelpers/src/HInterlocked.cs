/*
 * Atomic read, write and swap helpers for shared fields, built on Interlocked. The Read overloads
 * use a compare-exchange whose comparand equals its new value, so the field is never changed. The
 * Write overloads return the value written rather than the old one, and SubstituteXValue performs
 * a conditional swap.
 */
using System;
using System.Threading;

namespace CommonHelpers
{
    #region Class HInterlocked

    public static class HInterlocked
    {
        public static T NullExchange<T>([HInterlockedAccess] ref T operand)
            where T : class
        {
            // The previous reference is returned while null is left behind, so only one of several
            // racing callers receives a given non-null value.
            return Interlocked.Exchange(ref operand, null);
        }

        public static T DefaultExchange<T>([HInterlockedAccess] ref T operand)
            where T : class
        {
            // Behaves like NullExchange, since null is the default of any reference type T.
            return Interlocked.Exchange(ref operand, null);
        }

        public static T Read<T>([HInterlockedAccess] ref T location)
            where T : class
        {
            // Не самый удачный способ, но работает.

            return Interlocked.CompareExchange(ref location, null, null);
        }

        public static Int32 Read([HInterlockedAccess] ref Int32 location)
        {
            // Не самый удачный способ, но работает.

            return Interlocked.CompareExchange(ref location, 0, 0);
        }

        public static T SubstituteIfNull<T>([HInterlockedAccess] ref T operand, T subst)
            where T : class
        {
            return SubstituteXValue(ref operand, null, subst);
        }

        public static T SubstituteXValue<T>([HInterlockedAccess] ref T operand, T xValue, T subst)
            where T : class
        {
            // CompareExchange returns the prior value; if it equals xValue the swap took place and
            // subst is returned, otherwise the field kept that prior value and it is returned.
            // Example: with the field null, SubstituteIfNull(ref f, a) stores a and yields a; with
            // the field already b, it stays b and yields b.
            T result = Interlocked.CompareExchange(ref operand, subst, xValue);
            return result != xValue ? result : subst;
        }

        static HInterlocked()
        {
            CommonHelpers_Core.Access();
        }

        public static Int32 Write([HInterlockedAccess] ref Int32 location, Int32 value)
        {
            Interlocked.Exchange(ref location, value);
            return value;
        }

        public static Int64 Write([HInterlockedAccess] ref Int64 location, Int64 value)
        {
            Interlocked.Exchange(ref location, value);
            return value;
        }

        public static Double Write([HInterlockedAccess] ref Double location, Double value)
        {
            Interlocked.Exchange(ref location, value);
            return value;
        }

        public static Single Write([HInterlockedAccess] ref Single location, Single value)
        {
            Interlocked.Exchange(ref location, value);
            return value;
        }

        public static IntPtr Write([HInterlockedAccess] ref IntPtr location, IntPtr value)
        {
            Interlocked.Exchange(ref location, value);
            return value;
        }

        public static Object Write([HInterlockedAccess] ref Object location, Object value)
        {
            Interlocked.Exchange(ref location, value);
            return value;
        }
    }

    #endregion
}
