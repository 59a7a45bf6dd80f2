using System;


namespace CommonHelpers.WASM {
  /// <summary>
  /// Provides contract checking extensions and methods for simple variables.
  /// All of them throw ArgumentException, ArgumentNullException or ArgumentOutOfRangeException of global context of .net
  /// </summary>
  public static class HArgChecking {

    #region Properties / Indexers
    /// <summary>
    /// Instance storing ArgumentException for situation of incorrect arguments passed
    /// </summary>
    public static ArgumentException ArgumentException_IncorrectArguments {
      // Each read creates a new exception, so throwing it gives a fresh stack trace and no shared
      // state between throws.
      get {
        return new ArgumentException("An exception is generated when the argument is wrong");
      }
    }


    /// <summary>
    /// Instance storing ArgumentException for situation of passed value is default for the type
    /// </summary>
    public static ArgumentException ArgumentException_DefaultValue {
      get {
        return new ArgumentException("Value for \"value\" cannot be default");
      }
    }


    /// <summary>
    /// Instance storing ArgumentException for situation when zero pointer is passed as argument
    /// </summary>
    public static ArgumentException ArgumentException_ZeroPointer {
      get {
        return new ArgumentException("Pointer argument cannot be NULTPTR (zero pointer)");
      }
    }


    /// <summary>
    /// Instance storing ArgumentException for situation when invalid pointer is passed as argument
    /// </summary>
    public static ArgumentException ArgumentException_InvalidPointer {
      get {
        return new ArgumentException("Pointer argument is invalid");
      }
    }
    #endregion


    #region Null verification
    /// <summary>
    /// Asserts that reference is not null. Otherwise throws ArgumentNullException
    /// </summary>
    public static T NN<T>(
      T value
      )where T : class
    {
      // The reported parameter name is always "value", whatever the caller's argument is called.
      if(value == null)
        throw new ArgumentNullException(nameof(value));
      return value;
    }


    /// <summary>
    /// Asserts that pased value is not null. Otherwise throws ArgumentNullException
    /// </summary>
    public static void VerifyNotNull(
      Object value
      )
    {
      // Boxed value types are never null, so this passes for any struct.
      if(value == null)
        throw new ArgumentNullException(nameof(value));
    }


    /// <summary>
    /// Asserts that pased value is not null. Otherwise throws ArgumentNullException
    /// </summary>
    public static T VerifyNotNull<T>(
      T value
      )
    {
      // For an unconstrained T this compares against null: structs always pass, and an empty
      // nullable fails.
      if(value == null)
        throw new ArgumentNullException(nameof(value));
      return value;
    }


    /// <summary>
    /// Asserts that values are not null. Otherwise throws ArgumentNullException
    /// </summary>
    public static Object[] VerifyNotNulls(
      params Object[] values
      )
    {
      // A null or empty list throws ArgumentException first. For example, VerifyNotNulls() with no
      // arguments throws even though nothing is null.
      HArrayArgChecking.VerifyNotEmpty(values);
      foreach (var value in values)
        if(value == null)
          throw new ArgumentNullException(nameof(values));

      return values;
    }
    #endregion


    #region Default verification
    /// <summary>
    /// Asserts that value is not equal to default-value for the type of the value. Otherwise throws ArgumentException
    /// </summary>
    public static T VerifyNotDefalutValue<T>(
      T value
      )where T : struct, IComparable<T>
    {
      // Compares using CompareTo with default(T). For example, 0 and 0.0 fail, and 1 passes.
      if(value.CompareTo(default) == 0)
        throw ArgumentException_DefaultValue;
      return value;
    }
    #endregion


    #region ZeroPointer / InvalidPointer verification
    /// <summary>
    /// Asserts that pointer is not a zero pointer (nullptr in C++). Otherwise throws ArgumentException
    /// </summary>
    public static nint VerifyNotZeroPointer(
      nint pointer
      )
    {
      // nint compares directly with IntPtr.Zero, because nint and IntPtr are the same type.
      if(pointer == IntPtr.Zero)
        throw ArgumentException_ZeroPointer;
      return pointer;
    }


    /// <summary>
    /// Asserts that pointer is not a zero pointer (nullptr in C++). Otherwise throws ArgumentException
    /// </summary>
    [CLSCompliant(false)]
    public static nuint VerifyNotZeroPointer(
      nuint pointer
      )
    {
      if(pointer == UIntPtr.Zero)
        throw ArgumentException_ZeroPointer;
      return pointer;
    }


    /// <summary>
    /// Asserts that pointers is not a zero pointers (nullptr in C++). Otherwise throws ArgumentException
    /// </summary>
    public static nint[] VerifyNotZeroPointers(
      params nint[] pointers
      )
    {
      // A null array throws NullReferenceException here, not ArgumentNullException. An empty array
      // passes.
      foreach (var pointer in pointers)
        if(pointer == IntPtr.Zero)
          throw ArgumentException_ZeroPointer;
      return pointers;
    }


    /// <summary>
    /// Asserts that pointers is not a zero pointers (nullptr in C++). Otherwise throws ArgumentException
    /// </summary>
    [CLSCompliant(false)]
    public static nuint[] VerifyNotZeroPointers(
      params nuint[] pointers
      )
    {
      foreach (var pointer in pointers)
        if(pointer == UIntPtr.Zero)
          throw ArgumentException_ZeroPointer;
      return pointers;
    }


    /// <summary>
    /// Asserts that pointer is not an invalid pointer (value of -1 for IntPtr). Otherwise throws ArgumentException
    /// </summary>
    public static nint VerifyNotInvalidPointer(
      nint pointer
      )
    {
      // -1 is the value this check treats as an invalid handle. Other negative values pass.
      if(pointer == -1)
        throw ArgumentException_InvalidPointer;
      return pointer;
    }
    #endregion


    #region Bounding verification

    /// <summary>
    /// Verify that value is bounded within the range specified, inclusively
    /// </summary>
    public static T VerifyBetween<T>(
      T value,
      T lowerBound,
      T upperBound
      )where T : IComparable<T>
    {
      // Inclusive range. For example, VerifyBetween(5, 1, 5) passes and 6 throws. If lowerBound is
      // greater than upperBound, every value throws.
      if( ! (value.CompareTo(lowerBound) >= 0  &&  value.CompareTo(upperBound) <= 0))
        throw new ArgumentOutOfRangeException(nameof(value));
      return value;
    }


    /// <summary>
    /// Verify that value is bounded within the range specified, exclusively
    /// </summary>
    public static T VerifyExBetween<T>(
      T value,
      T lowerBound,
      T upperBound
      )where T : IComparable<T>
    {
      // Exclusive range. For example, VerifyExBetween(5, 1, 5) throws and 4 passes.
      if( ! (value.CompareTo(lowerBound) > 0  &&  value.CompareTo(upperBound) < 0))
        throw new ArgumentOutOfRangeException(nameof(value));
      return value;
    }
    #endregion


    #region Custom checks
    /// <summary>
    /// Check whether outcomed type ISN'T  EXACT/ASSIGNABLE AS COMPAREAND TYPE
    /// </summary>
    public static Type VerifyTypeOf<TComparand>(Type type) {
      HArgChecking.VerifyNotNull(type);

      // Passes when type equals TComparand or is assignable to it, such as a derived class or an
      // implementing type.
      if( ! typeof(TComparand).IsAssignableFrom(type))
        throw new HArgumentTypeException(type, nameof(type));
      return type;
    }


    /// <summary>
    /// Check whether outcomed type ISN'T EXACT/ASSIGNABLE AS COMPAREAND TYPE
    /// </summary>
    public static Type VerifyTypeOf(Type type, Type comparandType) {
      HArgChecking.VerifyNotNull(type);
      HArgChecking.VerifyNotNull(comparandType);

      if( ! comparandType.IsAssignableFrom(type))
        throw new HArgumentTypeException(type, nameof(type));
      return type;
    }


    /// <summary>
    /// Check whether outcomed value ISN'T EXACT/ASSIGNABLE AS COMPAREAND TYPE
    /// </summary>
    public static void VerifyValueOf<TComparand>(
      Object value
      )
    {
      // A null value throws NullReferenceException from GetType, not ArgumentNullException.
      HArgChecking.VerifyTypeOf<TComparand>(value.GetType());
    }


    /// <summary>
    /// Check whether outcomed value ISN'T EXACT/ASSIGNABLE AS COMPAREAND TYPE
    /// </summary>
    public static T VerifyValueOf<T, TComparand>(
      T value
      )
    {
      // Checks the runtime type, not T. For an unconstrained T, a null value throws
      // NullReferenceException.
      HArgChecking.VerifyTypeOf<TComparand>(value.GetType());
      return value;
    }


    /// <summary>
    /// Check whether outcomed type ISN'T EXACT OR ASSIGNABLE AS COMPAREAND TYPE
    /// </summary>
    public static void VerifyValueOf(
      Object value,
      Type comparandType
      )
    {
      HArgChecking.VerifyTypeOf(value.GetType(), comparandType);
    }


    /// <summary>
    /// Check whether outcomed type ISN'T EXACT OR ASSIGNABLE AS COMPAREAND TYPE
    /// </summary>
    public static T VerifyValueOf<T>(
      T value,
      Type comparandType
      )
    {
      // The returned value is the same one that was passed in, which lets the check be used
      // inline.
      HArgChecking.VerifyTypeOf(value.GetType(), comparandType);
      return value;
    }


    /// <summary>
    /// Check whether outcomed type IS "BYREF"
    /// </summary>
    public static Type VerifyTypeIsByRef(Type type) {
      HArgChecking.VerifyNotNull(type);

      if( ! type.IsByRef)
        throw new HArgumentTypeException(type, nameof(type));
      return type;
    }


    /// <summary>
    /// Check whether outcomed type ISN'T SUBJECT OF the VALUE type
    /// </summary>
    public static Type VerifyTypeIsValueType(Type type) {
      HArgChecking.VerifyNotNull(type);

      if( ! type.IsValueType)
        throw new HArgumentTypeException(type, nameof(type));
      return type;
    }


    /// <summary>
    /// Check whether outcomed type ISN'T SUBJECT OF the ENUM type
    /// </summary>
    public static Type VerifyTypeIsEnum(Type type) {
      HArgChecking.VerifyNotNull(type);

      if( ! type.IsEnum)
        throw new HArgumentTypeException(type, nameof(type));
      return type;
    }


    /// <summary>
    /// Check whether outcomed type ISN'T SUBJECT OF the VALUE ENUM primitive type
    /// </summary>
    public static Type VerifyTypeIsStdValue(Type type) {
      HArgChecking.VerifyNotNull(type);

      // Any primitive passes, including bool, char, IntPtr and floating-point types. Decimal is
      // accepted separately below.
      if(type.IsPrimitive) return type;
      if( ! typeof(Decimal).IsAssignableFrom(type))
        throw new HArgumentTypeException(type, nameof(type));
      return type;
    }


    /// <summary>
    /// Check whether outcomed type ISN'T SUBJECT OF the INTEGRAL type
    /// </summary>
    public static Type VerifyTypeIsIntegral(Type type) {
      HArgChecking.VerifyNotNull(type);

      // Only the signed and unsigned integer primitives (sbyte to ulong) pass, as in the two checks
      // below; bool, char, float, double and the native-size types do not. Decimal is added on top.
      if( ! ( (type.IsPrimitive && Type.GetTypeCode(type) >= TypeCode.SByte && Type.GetTypeCode(type) <= TypeCode.UInt64)
              || typeof(Decimal).IsAssignableFrom(type)
            ))
        throw new HArgumentTypeException(type, nameof(type));
      return type;
    }


    /// <summary>
    /// Check whether outcomed type ISN'T SUBJECT OF the INTEGRAL SIGNED NUMBER type
    /// </summary>
    public static Type VerifyTypeIsIntegralSignedlNumber(Type type) {
      HArgChecking.VerifyNotNull(type);

      // Only sbyte, short, int, long and decimal are accepted, by exact match with the Type_const
      // entries.
      if( ! (type == Type_const.Int8Type  ||
             type == Type_const.Int16Type ||
             type == Type_const.Int32Type ||
             type == Type_const.Int64Type ||
             typeof(Decimal).IsAssignableFrom(type)
            ))
        throw new HArgumentTypeException(type, nameof(type));
      return type;
    }


    /// <summary>
    /// Check whether outcomed type ISN'T SUBJECT OF the INTEGRAL UNSIGNED NUMBER type
    /// </summary>
    public static Type VerifyTypeIsIntegralUnsignedNumber(Type type) {
      HArgChecking.VerifyNotNull(type);

      // Only byte, ushort, uint, ulong and decimal are accepted. Decimal is accepted here as well
      // as in the signed check.
      if( ! (type == Type_const.UInt8Type  ||
             type == Type_const.UInt16Type ||
             type == Type_const.UInt32Type ||
             type == Type_const.UInt64Type ||
             typeof(Decimal).IsAssignableFrom(type)
            ))
        throw new HArgumentTypeException(type, nameof(type));
      return type;
    }
    #endregion
  }
}
