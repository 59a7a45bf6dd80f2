/*
 * Checks a Type against a rule and returns it unchanged when it passes, otherwise throws
 * EGenericType from gtype_check_errors, so a check can wrap typeof(T) inline. Several checks build
 * on others. Enum first requires a value type, and FlagsEnum is Enum with the flags restriction
 * set to true. StdValueType falls back to IntegralNumber.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace bratalio {

public static class gtype_check 
{
  /// <summary>
  /// Exact identity: a derived type, or an interface the type implements, does not match
  /// TComparand.
  /// </summary>
  [returns_source]
  public static Type TypeOf<TComparand>(Type type)
      => type != typeof(TComparand)
         ? throw gtype_check_errors.GENTYPE_IS_NOT(typeof(TComparand)) 
         : type;

  [returns_source]
  public static Type TypeOf(Type type, Type comparandType)
      => type != comparandType
         ? throw gtype_check_errors.GENTYPE_IS_NOT(comparandType) 
         : type;

  /// <summary>
  /// Any type that is not a value type passes, classes included, as the error text speaks of
  /// reference types.
  /// </summary>
  [returns_source]
  public static Type ByRef(Type type)
      => !type.IsValueType 
         ? type 
         : throw gtype_check_errors.GENTYPE_IS_NOT_REFERENCE_TYPE(type);

  [returns_source]
  public static Type ValueType(Type type) 
      => type.IsValueType 
         ? type 
         : throw gtype_check_errors.GENTYPE_IS_NOT_VALUE_TYPE(type);

  [returns_source]
  public static Type Enum(Type type)
  {
    // Running ValueType first means a class fails with the value-type message rather than the
    // enumeration one.
    gtype_check.ValueType(type);
    return type.IsEnum ? type
           : throw gtype_check_errors.GENTYPE_IS_NOT_ENUMERATION(type);
  }

  /// <summary>
  /// A null flagsEnumerationRestriction accepts any enum, true demands [Flags] and false forbids
  /// it. Example: with false and a [Flags] enum the attribute is found, !IsTrueNV(false) is true,
  /// so GENTYPE_IS_NOT_NONFLAGS_ENUM is thrown.
  /// </summary>
  [returns_source]
  public static Type Enum(Type type, bool? flagsEnumerationRestriction)
  {
    gtype_check.Enum(type);
    if(flagsEnumerationRestriction != null) {
      if(type.GetCustomAttribute<FlagsAttribute>() == null) {
        if(ops.IsTrueNV(flagsEnumerationRestriction)) 
           throw gtype_check_errors.GENTYPE_IS_NOT_FLAGS_ENUMERATION(type);
      } else {
        if(!ops.IsTrueNV(flagsEnumerationRestriction)) 
           throw gtype_check_errors.GENTYPE_IS_NOT_NONFLAGS_ENUM(type);
      }
    }
    return type;
  }

  [returns_source]
  public static Type FlagsEnum(Type type)
      => gtype_check.Enum(type,true);

  [returns_source]
  public static Type StdValueType(Type type)
  {
    gtype_check.ValueType(type);
    // Enums, bool, char, float, double, decimal, Guid, the date and time types and the integral
    // types pass. The integral test runs through ops.Try, which returns null when IntegralNumber
    // throws.
    if(   type.IsEnum // incl. FlagsEnumeration
       || typeof(bool) == type
       || typeof(char) == type
       || typeof(string) == type
       || typeof(float) == type
       || typeof(double) == type
       || typeof(decimal) == type
       || typeof(Guid) == type
       || typeof(DateTime) == type
       || typeof(DateTimeOffset) == type
       || typeof(TimeSpan) == type
       || ops.Try(() => gtype_check.IntegralNumber(type)) != null) {
      return type;
    }
    throw gtype_check_errors.GENTYPE_IS_NOT_STD_VALUE_TYPE(type);
  }

  /// <summary>
  /// Accepts exactly the eight integral primitives; char and bool are not in the list.
  /// </summary>
  [returns_source]
  public static Type IntegralNumber(Type type)
      => type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte)
         || type == typeof(uint) || type == typeof(ulong) || type == typeof(ushort) || type == typeof(sbyte) ? type
         : throw gtype_check_errors.GENTYPE_IS_NOT_INTEGRAL_TYPE(type);

  /// <summary>
  /// The signed and unsigned sets hold four types each and together cover IntegralNumber's eight.
  /// </summary>
  [returns_source]
  public static Type IntegralSignedlNumber(Type type)
      => type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(sbyte) ? type
         : throw gtype_check_errors.GENTYPE_IS_NOT_INTEGRAL_SIGNED_NUMBER_TYPE(type);

  [returns_source]
  public static Type IntegralUnsignedNumber(Type type)
      => type == typeof(uint) || type == typeof(ulong) || type == typeof(ushort) || type == typeof(byte) ? type
         : throw gtype_check_errors.GENTYPE_IS_NOT_INTEGRAL_UNSIGNED_NUMBER_TYPE(type);

} // gtype_check
}
