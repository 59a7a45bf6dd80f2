using System;


namespace CommonHelpers.WASM {
  /// <summary>
  /// Provides a convinient transformation of MAYBE NULL expression to NON NULL expression via assertion constructions
  /// </summary>
  public static class HNN {

    /// <summary>
    /// Returns the instance when it is not null, otherwise throws ArgumentNullException named
    /// "instance".
    /// </summary>
    [HStrictResult]
    public static T _<T>(
      T instance
      )where T : class
    {
      if(instance == null)
        throw new ArgumentNullException(nameof(instance));
      return instance;
    }


    /// <summary>
    /// Unwraps a nullable struct and throws ArgumentNullException named "nullableValue" when it is
    /// empty.
    /// </summary>
    [HStrictResult]
    public static T V<T>(
      Nullable<T> nullableValue
      )where T : struct
    {
      if( ! nullableValue.HasValue)
        throw new ArgumentNullException(nameof(nullableValue));
      return nullableValue.Value;
    }
  }
}
