/*
 * Factories for the EGenericType exceptions that gtype_check throws, one per failed rule, each
 * formatting the offending type into its message through e_generic_type.New.
 */
using System;

namespace bratalio {

public static class gtype_check_errors 
{
  /// <summary>
  /// Only the expected type appears in this message, not the type that was tested.
  /// </summary>
  public static EGenericType GENTYPE_IS_NOT(Type comparandType)
      => e_generic_type.New("Generic parameter is equal neither to type '{0}'",comparandType);

  /// <summary>
  /// Used by gtype_check.ByRef for a type that is not a reference type.
  /// </summary>
  public static EGenericType GENTYPE_IS_NOT_REFERENCE_TYPE(Type type)
      => e_generic_type.New("Generic parameter type '{0}' is not type by reference",type);

  public static EGenericType GENTYPE_IS_NOT_VALUE_TYPE(Type type)
      => e_generic_type.New("Generic parameter type '{0}' is not value type",type);

  public static EGenericType GENTYPE_IS_NOT_ENUMERATION(Type type)
      => e_generic_type.New("Generic parameter type '{0}' is not enumeration types",type);

  public static EGenericType GENTYPE_IS_NOT_FLAGS_ENUMERATION(Type type)
      => e_generic_type.New("Generic parameter type '{0}' is not bit flags enumeration type",type);

  /// <summary>
  /// Thrown when an enum carries [Flags] but a false restriction asked for a non-flags enum.
  /// </summary>
  public static EGenericType GENTYPE_IS_NOT_NONFLAGS_ENUM(Type type)
      => e_generic_type.New("Generic parameter type '{0}' is bit flags but normal enumeration type is to be passed",type);

  /// <summary>
  /// StdValueType throws this after every accepted category has been tried without a match.
  /// </summary>
  public static EGenericType GENTYPE_IS_NOT_STD_VALUE_TYPE(Type type)
      => e_generic_type.New("Generic parameter type '{0}' is not a standard value type (or not supported)",type);

  public static EGenericType GENTYPE_IS_NOT_INTEGRAL_TYPE(Type type)
      => e_generic_type.New("Generic parameter type '{0}' is not of integral number type",type);

  public static EGenericType GENTYPE_IS_NOT_INTEGRAL_SIGNED_NUMBER_TYPE(Type type)
      => e_generic_type.New("Generic parameter type '{0}' is not of integral signed number type",type);

  public static EGenericType GENTYPE_IS_NOT_INTEGRAL_UNSIGNED_NUMBER_TYPE(Type type)
      => e_generic_type.New("Generic parameter type '{0}' is not of integral unsigned number type",type);

} // gtype_check_errors
}
