using System;


namespace CommonHelpers.WASM {
  /// <summary>
  /// Provides checking for returned valid characteristic of values 
  /// </summary>
  public static class HResultChecking {

    #region Properties / Indexers
    /// <summary>
    /// Instance storing ResultException for situation of incorrect arguments passed
    /// </summary>
    public static HResultException ResultException_IncorrectArguments {
      get {
        return new HResultException("Wrong argument value caused the result-value throwed the exception");
      }
    }


    /// <summary>
    /// Instance storing ResultException for situation of result-value has default for the type
    /// </summary>
    public static HResultException ResultException_DefaultValue {
      get {
        return new HResultException("Specified value cannot be default for resulted");
      }
    }


    /// <summary>
    /// Instance storing ResultException for situation when zero pointer is passed as argument
    /// </summary>
    public static HResultException ResultException_ZeroPointer {
      get {
        return new HResultException("Pointer cannot be NULTPTR (zero pointer) in resulted value ");
      }
    }


    /// <summary>
    /// Instance storing ResultException for situation when invalid pointer is passed as argument
    /// </summary>
    public static HResultException ResultException_InvalidPointer {
      get {
        return new HResultException("Pointer in resulted value is invalid");
      }
    }
    #endregion
    #region Null verification
    /// <summary>
    /// Asserts that value is not null. Otherwise throws HResultNullException
    /// </summary>
    public static void VerifyNotNull(
      Object resultValue
      )
    {
      // Boxed structs are never null, so this check fails only for null references and empty
      // nullables.
      if(resultValue == null)
        throw HResultNullExceptionCreator.Create("NULL value cannot be returned as result");
    }
    #endregion
    #region Default checking
    /// <summary>
    /// Asserts that value is not equal to default-value for the type of the result. Otherwise throws HResultException
    /// </summary>
    public static void VerifyNotDefalutValue<T>(
      T value
      )where T : struct, IComparable<T>
    {
      // Example: 0 fails and any non-zero value passes. Equality is decided by CompareTo, not
      // Equals.
      if(value.CompareTo(default) == 0)
        throw HResultExceptionCreator.Create("Specified value for \"value\" cannot be default for resulted");
    }
    #endregion
    #region ZeroPointer / InvalidPointer checking
    /// <summary>
    /// Asserts that pointer is not a zero pointer (nullptr in C++). Otherwise throws HResultException
    /// </summary>
    public static void VerifyNotZeroPointer(
      nint pointer
      )
    {
      if(pointer == IntPtr.Zero)
        throw HResultExceptionCreator.Create("Pointer cannot be NULTPTR (zero pointer) in resulted value");
    }


    /// <summary>
    /// Asserts that pointer is not an invalid pointer (value of -1 for IntPtr). Otherwise throws HResultException
    /// </summary>
    public static void VerifyNotInvalidPointer(
      nint pointer
      )
    {
      // Only -1 fails. Other negative values pass.
      if(pointer == -1)
        throw HResultExceptionCreator.Create("Pointer in resulted value is invalid");
    }
    #endregion
  }
}
