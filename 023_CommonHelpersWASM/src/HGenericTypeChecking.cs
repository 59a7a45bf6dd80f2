using System;
using System.Reflection;


namespace CommonHelpers.WASM {
  /// <summary>
  /// Provides contract checking extensions and methods for types.
  /// All of them throw HGenericTypeException of global context of .net
  /// </summary>
  public static class HGenericTypeChecking {

    #region Custom checks
    /// <summary>
    /// Check whether outcomed type ISN'T SUITABLE FOR CONSTRUCT associated generic type
    /// </summary>
    public static void VerifyTypeOf<TComparand>(Type type) {
      HArgChecking.VerifyNotNull(type);

      // Passes when type equals TComparand or is assignable to it. Otherwise throws
      // HGenericTypeException.
      if( ! typeof(TComparand).IsAssignableFrom(type))
        throw new HGenericTypeException(type);
    }


    /// <summary>
    /// Check whether outcomed type ISN'T SUITABLE FOR CONSTRUCT associated generic type
    /// </summary>
    public static void VerifyTypeOf(Type type, Type comparandType) {
      HArgChecking.VerifyNotNull(type);
      HArgChecking.VerifyNotNull(comparandType);

      if( ! comparandType.IsAssignableFrom(type))
        throw new HGenericTypeException(type);
    }


    /// <summary>
    /// Check whether outcomed type ISN'T SUITABLE FOR CONSTRUCT associated generic type
    /// </summary>
    public static void VerifyByRef(Type type) {
      // Any type that is not a value type passes, classes included; a failure throws
      // HArgumentTypeException, not HGenericTypeException.
      HArgChecking.VerifyNotNull(type);
      if(type.IsValueType)
        throw new HArgumentTypeException(type, nameof(type));
    }


    /// <summary>
    /// Check whether outcomed value type ISN'T SUITABLE FOR CONSTRUCT associated generic type
    /// </summary>
    public static void VerifyValueType(Type type) {
      HArgChecking.VerifyTypeIsValueType(type);
    }


    /// <summary>
    /// Check whether outcomed value type ISN'T SUITABLE FOR CONSTRUCT associated generic type
    /// </summary>
    public static void VerifyEnum(Type type) {
      HArgChecking.VerifyTypeIsEnum(type);
    }


    /// <summary>
    /// Check whether outcomed value type ISN'T SUITABLE FOR CONSTRUCT associated generic type
    /// </summary>
    public static void VerifyEnum(Type type, Boolean? flagsEnumerationRestriction) {
      VerifyEnum(type);
      // true requires a [Flags] enum, false forbids one, and null accepts either. The enum check
      // always runs first.
      if(flagsEnumerationRestriction == true)
        VerifyFlagsEnum(type);
      else if(flagsEnumerationRestriction == false)
        VerifyNotFlagsEnum(type);
    }


    /// <summary>
    /// Check whether outcomed value type ISN'T SUITABLE FOR CONSTRUCT associated generic type
    /// </summary>
    public static void VerifyFlagsEnum(Type type) {
      HArgChecking.VerifyNotNull(type);

      // Only the [Flags] attribute is checked. For example, Verify calls on a non-enum type with
      // [Flags] still pass this check.
      if(type.GetCustomAttribute<FlagsAttribute>() == null)
        throw new HGenericTypeException(type);
    }


    /// <summary>
    /// Check whether outcomed value type ISN'T SUITABLE FOR CONSTRUCT associated generic type
    /// </summary>
    private static void VerifyNotFlagsEnum(Type type) {
      HArgChecking.VerifyNotNull(type);

      if(type.GetCustomAttribute<FlagsAttribute>() != null)
        throw new HGenericTypeException(type);
    }


    /// <summary>
    /// Check whether outcomed value type ISN'T SUITABLE FOR CONSTRUCT associated generic type
    /// </summary>
    public static void VerifyStdValueType(Type type) {
      HArgChecking.VerifyTypeIsStdValue(type);
    }


    /// <summary>
    /// Check whether outcomed value type ISN'T SUITABLE FOR CONSTRUCT associated generic type
    /// </summary>
    public static void VerifyIntegralNumber(Type type) {
      // Delegates to HArgChecking, so only the integer primitives and decimal pass.
      HArgChecking.VerifyTypeIsIntegral(type);
    }


    /// <summary>
    /// Check whether outcomed value type ISN'T SUITABLE FOR CONSTRUCT associated generic type
    /// </summary>
    public static void VerifyIntegralSignedlNumber(Type type) {
      HArgChecking.VerifyTypeIsIntegralSignedlNumber(type);
    }


    /// <summary>
    /// Check whether outcomed value type ISN'T SUITABLE FOR CONSTRUCT associated generic type
    /// </summary>
    public static void VerifyIntegralUnsignedNumber(Type type) {
      HArgChecking.VerifyTypeIsIntegralUnsignedNumber(type);
    }
    #endregion
  }
}
