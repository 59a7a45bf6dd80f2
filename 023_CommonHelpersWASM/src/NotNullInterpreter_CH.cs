/*
 * Extension methods that turn a possibly null reference or an empty Nullable into its value, or
 * else throw ArgumentNullException.
 */
using System;


namespace CommonHelpers.WASM {
  #region Extension class for checking null reference
  static class NotNullInterpreter_CH {

    /// <summary>
    /// Written as an extension, so a chain such as x.NN().Member fails with ArgumentNullException
    /// at this call instead of a NullReferenceException later on.
    /// </summary>
    [HStrictResult]
    public static T NN<T>(
      this T sourceInstance
      )where T : class
    {
      if(sourceInstance == null)
        throw new ArgumentNullException(nameof(sourceInstance));
      return sourceInstance;
    }


    [HStrictResult]
    public static T V<T>(
      this Nullable<T> sourceNullableValue
      )where T : struct
    {
      // The V extension unwraps the Nullable only after checking HasValue.
      if( ! sourceNullableValue.HasValue)
        throw new ArgumentNullException(nameof(sourceNullableValue));
      return sourceNullableValue.Value;
    }
  }
  #endregion

}
