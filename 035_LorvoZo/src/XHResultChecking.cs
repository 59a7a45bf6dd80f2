/*
 * Checks on values returned by other calls, mirroring XHArgChecking but throwing XHResultException
 * or XHResultNullException so that a bad result can be told apart from a bad argument. Unlike the
 * argument guards these return nothing, so they are used as statements after the result is
 * obtained.
 */
using System;

namespace LorvoZo
{
    public static class XHResultChecking
    {
        public static XHResultException ResultException_IncorrectArguments { get { return (new XHResultException("Incorrect argument(s).")); } }

        public static XHResultException ResultException_DefaultValue { get { return (new XHResultException("Value must not be equal to default value of its type.")); } }

        public static XHResultException ResultException_ZeroPointer { get { return (new XHResultException("Pointer is zero.")); } }

        public static XHResultException ResultException_InvalidPointer { get { return (new XHResultException("Invalid pointer value.")); } }

        public static void VerifyNotNull(object resultValue) { if (resultValue == null) throw (new XHResultNullException()); }
        
        public static void VerifyNotDefalutValue<T>(T value) where T : struct, IComparable<T>
        {
            // The value is compared with default(T) through CompareTo, so for int a result of 0
            // throws.
            if (value.CompareTo(default(T)) == 0) throw (ResultException_DefaultValue);
        }
        
        public static void VerifyNotZeroPointer(IntPtr pointer) { if (pointer == IntPtr.Zero) throw (ResultException_ZeroPointer); }
        
        /// <summary>
        /// Only XHIntPtr.MinusOneValue is rejected here; a zero pointer needs VerifyNotZeroPointer.
        /// </summary>
        public static void VerifyNotInvalidPointer(IntPtr pointer) { if (pointer == XHIntPtr.MinusOneValue) throw (ResultException_InvalidPointer); }

        static XHResultChecking()
        {
            LorvoZo_Core.Access();
        }
    }
}
