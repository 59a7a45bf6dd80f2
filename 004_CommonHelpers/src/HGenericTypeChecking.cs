/*
 * Guards for generic type parameters. Each method checks a Type against one category: a given
 * type, reference or value type, enum, flags enum, standard value, or integral number. It throws
 * HGenericTypeException when the type does not match, after rejecting null arguments through
 * HArgChecking. The category tests themselves live in HType and HEnum.
 */
using System;
using HReflection = System.Reflection;

namespace CommonHelpers
{
	using SPF = SourcePositionFormatter;

	public static class HGenericTypeChecking
	{
		static HGenericTypeChecking()
		{
			CommonHelpers_Core.Access();
		}

		/// <summary>
		/// The type argument only supplies the comparand, e.g. VerifyTypeOf&lt;IDisposable&gt;(t)
		/// checks t against IDisposable.
		/// </summary>
		public static void VerifyTypeOf<TComparand>(Type type)
		{
			VerifyTypeOf(type, typeof(TComparand));
		}
		
		public static void VerifyTypeOf(Type type, Type comparandType)
		{
			HArgChecking.VerifyNotNulls(type, comparandType);

			if (!HType.IsTypeOf(type, comparandType))
				throw HGenericTypeExceptionCreator.Create("Generic type is not \"{0}\" type.", comparandType);
		}
		
		public static void VerifyByRef(Type type)
		{
			HArgChecking.VerifyNotNull(type);

			// Every type whose IsValueType is false passes, interfaces and arrays included.
			if (type.IsValueType)
				throw new HGenericTypeException("Generic type is not reference type.");
		}

		public static void VerifyValueType(Type type)
		{
			HArgChecking.VerifyNotNull(type);

			if (!type.IsValueType)
				throw new HGenericTypeException("Generic type is not value type.");
		}

		public static void VerifyEnum(Type type)
		{
			VerifyEnum(type, default(Boolean?));
		}

		public static void VerifyEnum(Type type, Boolean? flagsEnumerationRestriction)
		{
			HArgChecking.VerifyNotNull(type);

			if (!type.IsEnum)
				throw new HGenericTypeException("Generic type is not enumeration.");

			// A null restriction accepts any enum; true demands a flags enum, false a non-flags
			// one. Example: a flags enum checked with false fails with the non-flags message.
			if (flagsEnumerationRestriction != null && flagsEnumerationRestriction != HEnum.IsFlagsEnumeration(type))
				throw
					new HGenericTypeException
					(
						flagsEnumerationRestriction.Value ? "Generic type is not flags enumeration." : "Generic type is not nonflags enumeration."
					);
		}

		public static void VerifyFlagsEnum(Type type)
		{
			VerifyEnum(type, true);
		}
		
		public static void VerifyStdValueType(Type type)
		{
			HArgChecking.VerifyNotNull(type);

			if (!HType.IsStdValue(type))
				throw new HGenericTypeException("Generic type is not standard value type.");
		}

		public static void VerifyIntegralNumber(Type type)
		{
			HArgChecking.VerifyNotNull(type);

			if (!HType.IsIntegralNumber(type))
				throw new HGenericTypeException("Generic type is not integral number type.");
		}

		public static void VerifyIntegralSignedlNumber(Type type)
		{
			HArgChecking.VerifyNotNull(type);

			if (!HType.IsIntegralSignedNumber(type))
				throw new HGenericTypeException("Generic type is not integral signed number type.");
		}

		public static void VerifyIntegralUnsignedNumber(Type type)
		{
			HArgChecking.VerifyNotNull(type);

			if (!HType.IsIntegralUnsignedNumber(type))
				throw new HGenericTypeException("Generic type is not integral unsigned number type.");
		}
	}
}
