/*
 * Provides volatile stores for bool, every primitive numeric type, nint, nuint and reference
 * types. Each Write stores through Volatile.Write and returns the stored value, so a store can sit
 * inside an expression. Each Reset writes zero, false or null through the matching Write and
 * returns that value, and SetTrue writes true.
 */
using System;
using System.Threading;

namespace bratalio
{
    public static class volat
    {
        /// <summary>
        /// Volatile.Write has release semantics: reads and writes before it cannot move after the
        /// store. Example: if (volat.Write(ref done, x &gt; 0)) tests the value just stored.
        /// </summary>
        [returns_target]
        public static bool Write([volatile_access] ref bool location, bool value)
        {
            Volatile.Write(ref location, value);
            return value;
        }

        /// <summary>
        /// Always returns true.
        /// </summary>
        [returns_true]
        public static bool SetTrue([volatile_access] ref bool location) => Write(ref location, true);

        /// <summary>
        /// Always returns false.
        /// </summary>
        [returns_false]
        public static bool Reset([volatile_access][reset] ref bool location) => Write(ref location, false);

        // for value types

        [returns_target]
        public static int Write([volatile_access] ref int location, int value)
        {
            // The same pattern repeats for each value type below: store with release ordering,
            // then return the stored value.
            Volatile.Write(ref location, value);
            return value;
        }

        /// <summary>
        /// Always returns 0 typed as int; the other Reset overloads likewise return their type's
        /// zero.
        /// </summary>
        [returns_zero]
        public static int Reset([volatile_access][reset] ref int location) => Write(ref location, 0);

        [returns_target]
        public static uint Write([volatile_access] ref uint location, uint value)
        {
            Volatile.Write(ref location, value);
            return value;
        }

        [returns_zero]
        public static uint Reset([volatile_access][reset] ref uint location) => Write(ref location, 0U);

        [returns_target]
        public static short Write([volatile_access] ref short location, short value)
        {
            Volatile.Write(ref location, value);
            return value;
        }

        [returns_zero]
        public static short Reset([volatile_access][reset] ref short location) => Write(ref location, (short)0);

        [returns_target]
        public static ushort Write([volatile_access] ref ushort location, ushort value)
        {
            Volatile.Write(ref location, value);
            return value;
        }

        [returns_zero]
        public static ushort Reset([volatile_access][reset] ref ushort location) => Write(ref location, (ushort)0);

        [returns_target]
        public static long Write([volatile_access] ref long location, long value)
        {
            Volatile.Write(ref location, value);
            return value;
        }

        [returns_zero]
        public static long Reset([volatile_access][reset] ref long location) => Write(ref location, 0L);

        [returns_target]
        public static ulong Write([volatile_access] ref ulong location, ulong value)
        {
            Volatile.Write(ref location, value);
            return value;
        }

        [returns_zero]
        public static ulong Reset([volatile_access][reset] ref ulong location) => Write(ref location, 0UL);

        [returns_target]
        public static byte Write([volatile_access] ref byte location, byte value)
        {
            Volatile.Write(ref location, value);
            return value;
        }

        [returns_zero]
        public static byte Reset([volatile_access][reset] ref byte location) => Write(ref location, (byte)0);

        [returns_target]
        public static sbyte Write([volatile_access] ref sbyte location, sbyte value)
        {
            Volatile.Write(ref location, value);
            return value;
        }

        [returns_zero]
        public static sbyte Reset([volatile_access][reset] ref sbyte location) => Write(ref location, (sbyte)0);

        [returns_target]
        public static double Write([volatile_access] ref double location, double value)
        {
            Volatile.Write(ref location, value);
            return value;
        }

        [returns_zero]
        public static double Reset([volatile_access][reset] ref double location) => Write(ref location, 0D);

        [returns_target]
        public static float Write([volatile_access] ref float location, float value)
        {
            Volatile.Write(ref location, value);
            return value;
        }

        [returns_zero]
        public static float Reset([volatile_access][reset] ref float location) => Write(ref location, 0F);

        [returns_target]
        public static nint Write([volatile_access] ref nint location, nint value)
        {
            Volatile.Write(ref location, value);
            return value;
        }

        [returns_zero]
        public static nint Reset([volatile_access][reset] ref nint location) => Write(ref location, (nint)0);

        [returns_target]
        public static nuint Write([volatile_access] ref nuint location, nuint value)
        {
            Volatile.Write(ref location, value);
            return value;
        }

        [returns_zero]
        public static nuint Reset([volatile_access][reset] ref nuint location) => Write(ref location, (nuint)0U);

        // for reference types

        [returns_target]
        public static T Write<T>([volatile_access] ref T location, T value) where T : class  // unspecified nullability
         {
            // The class constraint matches the one Volatile.Write<T> itself requires.
            Volatile.Write(ref location, value);
            return value;
        }

        /// <summary>
        /// Same body as Write&lt;T&gt;; Reset&lt;T&gt; uses this form to store null.
        /// </summary>
        [returns_target]
        public static T WriteN<T>([volatile_access] ref T location, T value) where T : class
        {
            Volatile.Write(ref location, value);
            return value;
        }

        /// <summary>
        /// Always returns null.
        /// </summary>
        [returns_null]
        public static T Reset<T>([volatile_access][reset] ref T location) where T : class => WriteN(ref location, null);
    }
}
