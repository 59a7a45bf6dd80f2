/*
 * Guards on Type values that describe generic arguments. Each check returns the type unchanged
 * when it passes and otherwise throws the EGenericType built in gtype_check_errors. The kind tests
 * are delegated to the bratalio.type and enum_val predicates. Both Enum overloads share one body,
 * and FlagsEnum is that body with the flags restriction set to true.
 */
using System;

namespace bratalio
{

public static class gtype_check
{
	[returns_source]
	public static Type TypeOf<TComparand>(Type type) => TypeOf(type, typeof(TComparand));

	[returns_source]
	public static Type TypeOf(Type type, Type comparandType)
	{
		if(!bratalio.type.IsTypeOf(type, comparandType))
			throw gtype_check_errors.GENTYPE_IS_NOT(comparandType);

		return type;
	}

	[returns_source]
	public static Type ByRef(Type type)
	{
		// Any type that is not a value type passes, classes included, as the error text
		// speaks of reference types.
		if(type.IsValueType)
			throw gtype_check_errors.GENTYPE_IS_NOT_REFERENCE_TYPE(type);

		return type;
	}

	[returns_source]
	public static Type ValueType(Type type)
	{
		if(!type.IsValueType)
			throw gtype_check_errors.GENTYPE_IS_NOT_VALUE_TYPE(type);

		return type;
	}

	[returns_source]
	public static Type Enum(Type type) => Enum(type, null);

	[returns_source]
	public static Type Enum(Type type, bool? flagsEnumerationRestriction)
	{
		if(!type.IsEnum)
			throw gtype_check_errors.GENTYPE_IS_NOT_ENUMERATION(type);
			
		// The enum test above runs first, so IsFlagsEnumeration is only asked about enum types.
		if(flagsEnumerationRestriction != null && flagsEnumerationRestriction != enum_val.IsFlagsEnumeration(type))
			throw flagsEnumerationRestriction == true
			? gtype_check_errors.GENTYPE_IS_NOT_FLAGS_ENUMERATION(type)
			: gtype_check_errors.GENTYPE_IS_NOT_NONFLAGS_ENUM(type);

		return type;
	}

	[returns_source]
	public static Type FlagsEnum(Type type) => Enum(type, true);

	[returns_source]
	public static Type StdValueType(Type type)
	{
		if(!bratalio.type.IsStdValue(type))
			throw gtype_check_errors.GENTYPE_IS_NOT_STD_VALUE_TYPE(type);

		return type;
	}

	[returns_source]
	public static Type IntegralNumber(Type type)
	{
		if(!bratalio.type.IsIntegralNumber(type))
			throw gtype_check_errors.GENTYPE_IS_NOT_INTEGRAL_TYPE(type);

		return type;
	}

	[returns_source]
	public static Type IntegralSignedlNumber(Type type)
	{
		if(!bratalio.type.IsIntegralSignedNumber(type))
			throw gtype_check_errors.GENTYPE_IS_NOT_INTEGRAL_SIGNED_NUMBER_TYPE(type);

		return type;
	}

	[returns_source]
	public static Type IntegralUnsignedNumber(Type type)
	{
		if(!bratalio.type.IsIntegralUnsignedNumber(type))
			throw gtype_check_errors.GENTYPE_IS_NOT_INTEGRAL_UNSIGNED_NUMBER_TYPE(type);

		return type;
	}
}

}
