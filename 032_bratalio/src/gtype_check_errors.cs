/*
 * Builds the EGenericType exceptions for gtype_check. Each message is a format string whose {0} is
 * filled with a Type through e_generic_type.New, which receives the format and the type
 * separately.
 */
using System;

namespace bratalio
{

public static class gtype_check_errors
{
	/// <summary>
	/// Here {0} is the comparand type that was required, not the type that was tested, so this
	/// message does not show the rejected type.
	/// </summary>
	public static EGenericType GENTYPE_IS_NOT(Type comparandType) => e_generic_type.New("Generic type is not “{0}” type.", comparandType);

	public static EGenericType GENTYPE_IS_NOT_REFERENCE_TYPE(Type type) => e_generic_type.New("“{0}” generic type is not reference type.", type);

	public static EGenericType GENTYPE_IS_NOT_VALUE_TYPE(Type type) => e_generic_type.New("“{0}” generic type is not value type.", type);

	public static EGenericType GENTYPE_IS_NOT_ENUMERATION(Type type) => e_generic_type.New("“{0}” generic type is not enumeration.", type);

	public static EGenericType GENTYPE_IS_NOT_FLAGS_ENUMERATION(Type type) => e_generic_type.New("“{0}” generic type is not flags enumeration.", type);

	public static EGenericType GENTYPE_IS_NOT_NONFLAGS_ENUM(Type type) => e_generic_type.New("“{0}” generic type is not nonflags enumeration.", type);

	public static EGenericType GENTYPE_IS_NOT_STD_VALUE_TYPE(Type type) => e_generic_type.New("“{0}” generic type is not standard value type.", type);

	public static EGenericType GENTYPE_IS_NOT_INTEGRAL_TYPE(Type type) => e_generic_type.New("“{0}” generic type is not integral number type.", type);

	public static EGenericType GENTYPE_IS_NOT_INTEGRAL_SIGNED_NUMBER_TYPE(Type type) => e_generic_type.New("“{0}” generic type is not integral signed number type.", type);

	public static EGenericType GENTYPE_IS_NOT_INTEGRAL_UNSIGNED_NUMBER_TYPE(Type type) => e_generic_type.New("“{0}” generic type is not integral unsigned number type.", type);
}

}
