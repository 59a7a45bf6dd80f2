/*
 * Builds an ArgumentException from a format string and its arguments through Fmt, optionally with
 * a parameter name, and returns it without throwing.
 */
using System;


namespace CommonHelpers.WASM {
  public static class HArgumentExceptionCreator {

    #region Fluent factory methods
    public static ArgumentException Create(
      String messageFmt, params Object[] parameters
      )
    {
      return new ArgumentException(messageFmt.Fmt(parameters));
    }

    public static ArgumentException Create(
      String paramName,
      String messageFmt, params Object[] parameters
      )
    {
      // ArgumentException takes the message first and the parameter name second.
      return new ArgumentException(messageFmt.Fmt(parameters), paramName);
    }
    #endregion
  }
}
