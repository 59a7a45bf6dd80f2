/*
 * Builds an ArgumentNullException from a format string and its arguments through Fmt, optionally
 * with a parameter name, and returns it unthrown.
 */
using System;


namespace CommonHelpers.WASM {
  public static class HArgumentNullExceptionCreator {

    #region Fluent factory methods
    public static ArgumentNullException Create(
      String messageFmt, params Object[] parameters
      )
    {
      return new ArgumentNullException(messageFmt.Fmt(parameters));
    }

    public static ArgumentNullException Create(
      String paramName,
      String messageFmt, params Object[] parameters
      )
    {
      // ArgumentNullException takes the parameter name first and the message second, the reverse
      // order of ArgumentException.
      return new ArgumentNullException(paramName, messageFmt.Fmt(parameters));
    }
    #endregion
  }
}
