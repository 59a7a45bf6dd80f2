/*
 * Static factories that build an HArgumentTypeException from a formatted message or from an
 * existing error, optionally with a parameter name. They return the exception so the caller can
 * throw it.
 */
using System;


namespace CommonHelpers.WASM {
  public static class HArgTypeExceptionCreator {

    #region Fluent factory methods
    public static HArgumentTypeException Create(
      String messageFmt, params Object[] parameters
      )
    {
      return new HArgumentTypeException(messageFmt.Fmt(parameters));
    }

    public static HArgumentTypeException Create(
      Exception error
      )
    {
      // A null error gives an empty message and no inner exception; otherwise its message is
      // copied and the error is kept as the inner exception.
      return new HArgumentTypeException(error == null? "" : error.Message, error);
    }

    public static HArgumentTypeException Create(
      String paramName,
      String messageFmt, params Object[] parameters
      )
    {
      return new HArgumentTypeException(messageFmt.Fmt(parameters), paramName);
    }

    public static HArgumentTypeException Create(
      Exception error,
      String paramName
      )
    {
      return new HArgumentTypeException(error == null? "" : error.Message, paramName, error);
    }
    #endregion
  }
}
