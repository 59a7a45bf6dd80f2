/*
 * Performs volatile writes of primitive values and object references through Thread.VolatileWrite,
 * with one overload per type. Each overload returns the value it was given, so a write can sit
 * inside an expression: x = HVolatile.Write(ref f, 5) stores 5 into f and then assigns 5 to x.
 */
using System;
using System.Threading;

namespace CommonHelpers
{
    #region Class HVolatile

    public static class HVolatile
    {
        static HVolatile()
        {
            CommonHelpers_Core.Access();
        }

        public static Int32 Write([HVolatileAccess] ref Int32 location, Int32 value)
        {
            // Thread.VolatileWrite gives the store release ordering: memory operations written
            // before it cannot be moved after it.
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        /// <summary>
        /// Unsigned types, SByte and UIntPtr are not CLS-compliant, so their overloads carry
        /// CLSCompliant(false), while the signed and floating-point ones need no mark.
        /// </summary>
        [CLSCompliant(false)]
        public static UInt32 Write([HVolatileAccess] ref UInt32 location, UInt32 value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        public static Int16 Write([HVolatileAccess] ref Int16 location, Int16 value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        [CLSCompliant(false)]
        public static UInt16 Write([HVolatileAccess] ref UInt16 location, UInt16 value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        public static Int64 Write([HVolatileAccess] ref Int64 location, Int64 value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        [CLSCompliant(false)]
        public static UInt64 Write([HVolatileAccess] ref UInt64 location, UInt64 value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        public static Byte Write([HVolatileAccess] ref Byte location, Byte value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        [CLSCompliant(false)]
        public static SByte Write([HVolatileAccess] ref SByte location, SByte value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        public static Double Write([HVolatileAccess] ref Double location, Double value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        public static Single Write([HVolatileAccess] ref Single location, Single value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        public static IntPtr Write([HVolatileAccess] ref IntPtr location, IntPtr value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        [CLSCompliant(false)]
        public static UIntPtr Write([HVolatileAccess] ref UIntPtr location, UIntPtr value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        /// <summary>
        /// The reference is stored with the same ordering, so writes made to the object's fields
        /// before this call are not moved after it.
        /// </summary>
        public static Object Write([HVolatileAccess] ref Object location, Object value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }
    }

    #endregion
}
