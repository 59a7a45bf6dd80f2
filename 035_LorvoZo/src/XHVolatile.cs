/*
 * Wraps Thread.VolatileWrite for the primitive numeric types, the pointer-sized integers and
 * Object, returning the written value so that a volatile store can sit inside an expression such
 * as a = XHVolatile.Write(ref flag, 1). Each overload writes to the caller's variable through its
 * ref parameter, and none reads that location back.
 */
using System;
using System.Threading;

namespace LorvoZo
{
    public static class XHVolatile
    {
        /// <summary>
        /// The return is the value argument, not a fresh read of location, so a later write by
        /// another thread is not reflected in it.
        /// </summary>
        public static int Write(
            [XHVolatileAccess]
            ref Int32 location, Int32 value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        /// <summary>
        /// The unsigned and SByte overloads are marked CLSCompliant(false) because those types are
        /// outside the Common Language Specification.
        /// </summary>
        [CLSCompliant(false)]
        public static UInt32 Write(
            [XHVolatileAccess]
            ref UInt32 location, UInt32 value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        public static Int16 Write(
            [XHVolatileAccess]
            ref Int16 location, Int16 value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        [CLSCompliant(false)]
        public static UInt16 Write(
            [XHVolatileAccess]
            ref UInt16 location, UInt16 value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        public static Int64 Write(
            [XHVolatileAccess]
            ref Int64 location, Int64 value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        [CLSCompliant(false)]
        public static UInt64 Write(
            [XHVolatileAccess]
            ref UInt64 location, UInt64 value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        public static Byte Write(
            [XHVolatileAccess]
            ref Byte location, Byte value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        [CLSCompliant(false)]
        public static SByte Write(
            [XHVolatileAccess]
            ref SByte location, SByte value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        /// <summary>
        /// Floating values are stored and returned exactly as given, including NaN and negative
        /// zero.
        /// </summary>
        public static Double Write(
            [XHVolatileAccess]
            ref Double location, Double value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        public static Single Write(
            [XHVolatileAccess]
            ref Single location, Single value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        /// <summary>
        /// IntPtr and UIntPtr stores are pointer-sized: four bytes in a 32-bit process and eight in
        /// a 64-bit one.
        /// </summary>
        public static IntPtr Write(
            [XHVolatileAccess]
            ref IntPtr location, IntPtr value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        [CLSCompliant(false)]
        public static UIntPtr Write(
            [XHVolatileAccess]
            ref UIntPtr location, UIntPtr value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        /// <summary>
        /// A ref argument must match the parameter type exactly, so only variables declared as
        /// Object fit here and a String field cannot be passed; the returned reference is the
        /// object passed in.
        /// </summary>
        public static Object Write(
            [XHVolatileAccess]
            ref Object location, Object value)
        {
            Thread.VolatileWrite(ref location, value);
            return value;
        }

        /// <summary>
        /// Every type in the library touches LorvoZo_Core on first use, so the shared setup runs
        /// before any member here.
        /// </summary>
        static XHVolatile()
        {
            LorvoZo_Core.Access();
        }
    }
}
