/*
 * Argument guards that either throw or return the same value, so a call can wrap an argument
 * inline, as in field = VerifyNotNull(arg). They cover null, default-value, pointer, range and
 * type checks. The generic overloads box or cast to the object- or Type-based overload and then
 * return the original value. Type failures come from XHArgTypeExceptionCreator with the type
 * formatted into the message, while the other checks throw ArgumentException,
 * ArgumentNullException or ArgumentOutOfRangeException. The static constructor makes
 * LorvoZo_Core.Access run before any guard is first used.
 */
using System;
using System.Reflection;

namespace LorvoZo
{
    public static class XHArgChecking
    {
        /// <summary>
        /// Each of these properties builds a new exception on every read, so no thrown instance is
        /// shared between callers.
        /// </summary>
        public static ArgumentException ArgumentException_IncorrectArguments { get { return (new ArgumentException("Incorrect argument(s).")); } }

        public static ArgumentException ArgumentException_DefaultValue { get { return (new ArgumentException("Value must not be equal to default value of its type.")); } }

        public static ArgumentException ArgumentException_ZeroPointer { get { return (new ArgumentException("Pointer is zero.")); } }

        public static ArgumentException ArgumentException_InvalidPointer { get { return (new ArgumentException("Invalid pointer value.")); } }

        public static void VerifyNotNull(object value) { if (value == null) throw (new ArgumentNullException()); }

        /// <summary>
        /// Because of boxing, a non-nullable struct never fails here, while a Nullable&lt;T&gt;
        /// with no value boxes to null and throws.
        /// </summary>
        public static T VerifyNotNull<T>(T value) { VerifyNotNull((object)value); return (value); }

        /// <summary>
        /// Throws ArgumentNullException with no parameter name when XHOps.CheckNotNulls rejects the
        /// array; otherwise it returns that same array.
        /// </summary>
        public static object[]   VerifyNotNulls(params object[] values)   { if (!XHOps.CheckNotNulls(values)) throw (new ArgumentNullException()); return (values); }

        public static T VerifyNotDefalutValue<T>(T value) where T : struct, IComparable<T>
        {
            // Equality is judged by CompareTo, not Equals: for int, 0 throws and 5 is returned as
            // is.
            if (value.CompareTo(default(T)) == 0) throw (ArgumentException_DefaultValue);
            return (value); 
        }

        public static IntPtr VerifyNotZeroPointer(IntPtr pointer) { if (pointer == IntPtr.Zero) throw (ArgumentException_ZeroPointer); return (pointer); }
        [CLSCompliant(false)]
        public static UIntPtr VerifyNotZeroPointer(UIntPtr pointer) { if (pointer == UIntPtr.Zero) throw (ArgumentException_ZeroPointer); return (pointer); }

        /// <summary>
        /// The array itself is checked first, then each element in order, and the first zero
        /// pointer ends the loop with ArgumentException_ZeroPointer.
        /// </summary>
        public static IntPtr[] VerifyNotZeroPointers(params IntPtr[] pointers)   { if (!XHOps.CheckNotNulls(pointers)) throw (new ArgumentNullException()); foreach (var pointer in pointers) VerifyNotZeroPointer(pointer); return (pointers); }
        [CLSCompliant(false)]
        public static UIntPtr[] VerifyNotZeroPointers(params UIntPtr[] pointers) { if (!XHOps.CheckNotNulls(pointers)) throw (new ArgumentNullException()); foreach (var pointer in pointers) VerifyNotZeroPointer(pointer); return (pointers); }

        /// <summary>
        /// Only XHIntPtr.MinusOneValue is rejected here and zero is not tested, so a caller that
        /// needs both checks also calls VerifyNotZeroPointer.
        /// </summary>
        public static IntPtr VerifyNotInvalidPointer(IntPtr pointer) { if (pointer == XHIntPtr.MinusOneValue) throw (ArgumentException_InvalidPointer); return (pointer); }

        public static T VerifyBetween<T>(T value, T lowerBound, T upperBound) where T : IComparable<T>
        {
            // What counts as between is decided by XHOps.IsBetween, and the exception carries no
            // parameter name or bounds.
            if (!XHOps.IsBetween<T>(value, lowerBound, upperBound)) throw (new ArgumentOutOfRangeException()); 
            return (value);
        }
        
        public static T VerifyExBetween<T>(T value, T lowerBound, T upperBound) where T : IComparable<T>
        {
            if (!XHOps.IsExBetween<T>(value, lowerBound, upperBound)) throw (new ArgumentOutOfRangeException()); 
            return (value);
        }       

        static XHArgChecking()
        {
            LorvoZo_Core.Access();
        }

        public static Type VerifyTypeOf<TComparand>(Type type) { return (VerifyTypeOf(type, typeof(TComparand))); }

        public static Type VerifyTypeOf(Type type, Type comparandType) 
        { 
            VerifyNotNulls(type, comparandType);
            // Both types are null-checked first. On failure the comparand goes through
            // String.Format, so typeof(int) gives the message Type is not "System.Int32" type.
            if (!XHType.IsTypeOf(type, comparandType)) throw (XHArgTypeExceptionCreator.Create("Type is not \"{0}\" type.", comparandType));
            return (type);
        }

        public static void VerifyValueOf<TComparand>(object value) { VerifyValueOf(value, typeof(TComparand)); }

        public static T VerifyValueOf<T, TComparand>(T value) { VerifyValueOf<TComparand>((object)value); return (value); }
        
        public static void VerifyValueOf(object value, Type comparandType) 
        { 
            // Only the value is null-checked here, so a null value fails before XHType.IsValueOf
            // is reached.
            VerifyNotNull(value); 
            if (!XHType.IsValueOf(value, comparandType)) throw (XHArgTypeExceptionCreator.Create("Value is not of \"{0}\" type.", comparandType)); 
        }

        public static T VerifyValueOf<T>(T value, Type comparandType) { VerifyValueOf((object)value, comparandType); return (value); }

        public static Type VerifyTypeIsByRef(Type type)
        {
            VerifyNotNull(type);
            // Type.IsByRef is true for by-reference types such as typeof(int).MakeByRefType(), so
            // an ordinary class like typeof(string) throws.
            if (!type.IsByRef) throw (XHArgTypeExceptionCreator.Create("Type \"{0}\" is not reference type.", type));
            return (type);
        }

        public static Type VerifyTypeIsValueType(Type type)
        {
            VerifyNotNull(type);
            // Structs and enums pass, for example typeof(int), while typeof(string) throws.
            if (!type.IsValueType) throw (XHArgTypeExceptionCreator.Create("Type \"{0}\" is not value type.", type));
            return (type);
        }
        
        public static Type VerifyTypeIsEnum(Type type)
        {
            VerifyNotNull(type);
            if (!type.IsEnum) throw (XHArgTypeExceptionCreator.Create("Type \"{0}\" is not enumeration.", type));
            return (type);
        }
        
        public static Type VerifyTypeIsStdValue(Type type)
        {
            VerifyNotNull(type);
            if (!XHType.IsStdValue(type)) throw (XHArgTypeExceptionCreator.Create("Type \"{0}\" is not standard value type.", type));
            return (type);
        }

        public static Type VerifyTypeIsIntegral(Type type) 
        { 
            VerifyNotNull(type); 
            // This check and the two below leave the classification to XHType, and only their
            // message text differs.
            if (!XHType.IsIntegralNumber(type)) throw (XHArgTypeExceptionCreator.Create("Type \"{0}\" is not integral type.", type));
            return (type);
        }

        public static Type VerifyTypeIsIntegralSignedlNumber(Type type) 
        { 
            VerifyNotNull(type); 
            if (!XHType.IsIntegralSignedNumber(type)) throw (XHArgTypeExceptionCreator.Create("Type \"{0}\" is not integral signed number type.", type)); 
            return (type);
        }

        public static Type VerifyTypeIsIntegralUnsignedNumber(Type type) 
        { 
            VerifyNotNull(type); 
            if (!XHType.IsIntegralUnsignedNumber(type)) throw (XHArgTypeExceptionCreator.Create("Type \"{0}\" is not integral unsigned number type.", type)); 
            return (type);
        }       
    }
}
