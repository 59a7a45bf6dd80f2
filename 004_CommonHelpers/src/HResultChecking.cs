/*
 * Checks values returned by other calls. It throws HResultNullException for a null result and
 * HResultException for a result equal to its type's default, a zero pointer or the invalid-pointer
 * value.
 */
using System;

namespace CommonHelpers
{
	using SPF = SourcePositionFormatter;

	public static class HResultChecking
	{
		static HResultChecking()
		{
			CommonHelpers_Core.Access();
		}

		/// <summary>
		/// Each property creates a new exception on every access, so thrown instances never share
		/// state.
		/// </summary>
		public static HResultException    ResultException_IncorrectArguments {get {return new HResultException("Incorrect argument(s).");}}
		public static HResultException          ResultException_DefaultValue {get {return new HResultException("Value must not be equal to default value of its type.");}}
		public static HResultException               ResultException_ZeroPointer {get {return new HResultException("Pointer is zero.");}}
		public static HResultException            ResultException_InvalidPointer {get {return new HResultException("Invalid pointer value.");}}

		public static void VerifyNotNull(Object resultValue)
		{
			if (resultValue == null)
                throw new HResultNullException();
		}

		public static void VerifyNotDefalutValue<T>(T value)
			where T: struct, IComparable<T>
		{
			// Compares with CompareTo, not Equals: e.g. an Int32 of 0 or a Boolean of false
			// throws.
			if (value.CompareTo(default(T)) == 0)
				throw ResultException_DefaultValue;
		}

		public static void VerifyNotZeroPointer(IntPtr pointer)
		{
			if (pointer == IntPtr.Zero)
				throw ResultException_ZeroPointer;
		}

		public static void VerifyNotInvalidPointer(IntPtr pointer)
		{
			if (pointer == HIntPtr.MinusOneValue)
				throw ResultException_InvalidPointer;
		}
	}
}
