using System;
using System.Runtime.CompilerServices;


namespace CommonHelpers.WASM {
  /// <summary>
  /// Provides base class for an assist-classes for being used inside property get-accessors instead of explicit null assertions
  /// </summary>
  public abstract class HPropertyNNBase {

    /// <summary>
    /// Asserts that found reference is NOT null. Otherwise throws HAssertionFailedException
    /// </summary>
    [HStrictResult]
    protected T Get<T>(
      T value,
      [CallerMemberName] String propertyName = null
      )where T : class
    {
      // The caller name is checked first, so an explicit null or empty name throws an argument
      // exception even when the value is fine.
      HStringArgChecking.VerifyNotNullOrEmpty(propertyName);
      if(value == null)
        throw new HAssertionFailedException($"Property \"{propertyName}\" unexpectedly returns NULL");
      return value;
    }


    /// <summary>
    /// Asserts that found nullable struct <paramref name="nullableValue"/> has value. Otherwise throws HAssertionFailedException
    /// </summary>
    [HStrictResult]
    protected T Value<T>(
      Nullable<T> nullableValue,
      [CallerMemberName] String propertyName = null
      )where T : struct
    {
      // Same name check as Get. The message here omits the word "Property".
      HStringArgChecking.VerifyNotNullOrEmpty(propertyName);
      if( ! nullableValue.HasValue)
        throw new HAssertionFailedException($"\"{propertyName}\" unexpected NULL value");
      return nullableValue.Value;
    }


    #region Static methods
    /// <summary>
    /// Provides auto name of calling property or indexer for being used purpose of named property getter
    /// </summary>
    /// <returns>According to current .NET we have one possibility for the front: nameof(PropertyOrIndexer)</returns>
    public static String name_auto(
      [CallerMemberName] String propertyName = null
      )
    {
      return propertyName;
    }


    /// <summary>
    /// Provides auto name of calling property or indexer for being used purpose of named non-null property value checking
    /// </summary>
    /// <returns>According to current .NET we have one possibility for the front: nameof(PropertyOrIndexer)</returns>
    public static String name_auto_n(
      [CallerMemberName] String propertyName = null
      )
    {
      return propertyName;
    }
    #endregion
  }
}
