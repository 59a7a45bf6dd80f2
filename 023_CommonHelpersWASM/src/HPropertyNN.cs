using System;
using System.Runtime.CompilerServices;


namespace CommonHelpers.WASM {
  /// <summary>
  /// Provides static assistant-methods for being used inside property get-accessors instead of explicit null assertions
  /// </summary>
  public static class HPropertyNN {

    /// <summary>
    /// For use inside a getter: return HPropertyNN.Get(this, _field). The compiler fills in the
    /// property name. obj is only used in the message, and only when value is null.
    /// </summary>
    [HStrictResult]
    public static T Get<T>(
      Object obj,
      T value,
      [CallerMemberName] String getMethodName = null
      )where T : class
    {
      // Passing an explicit null or empty name throws an argument exception before the value is
      // checked.
      HStringArgChecking.VerifyNotNullOrEmpty(getMethodName);
      // obj is dereferenced here, so a null obj turns this assertion into a
      // NullReferenceException.
      if(value == null)
        throw new HAssertionFailedException($"{obj.GetType()} property \"{getMethodName}\" get-accessor cannot return unexpected NULL value");
      return value;
    }


    /// <summary>
    /// Nullable-struct form of Get. It has the same message and throws the same
    /// HAssertionFailedException when the value is empty.
    /// </summary>
    [HStrictResult]
    public static T Value<T>(
      Object obj,
      Nullable<T> nullableValue,
      [CallerMemberName] String getMethodName = null
      )where T : struct
    {
      HStringArgChecking.VerifyNotNullOrEmpty(getMethodName);
      if( ! nullableValue.HasValue)
        throw new HAssertionFailedException($"{obj.GetType()} property \"{getMethodName}\" get-accessor cannot return unexpected NULL value");
      return nullableValue.Value;
    }


    /// <summary>
    /// Provides auto name of calling property or indexer
    /// </summary>
    public static String NameAuto(
      [CallerMemberName] String propertyName = null
      )
    {
      return propertyName;
    }


    /// <summary>
    /// Provides auto name of calling property or indexer for named non-null property value checking
    /// </summary>
    public static String NameAutoN(
      [CallerMemberName] String propertyName = null
      )
    {
      return propertyName;
    }
  }
}
