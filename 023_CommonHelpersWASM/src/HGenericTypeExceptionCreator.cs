/*
 * Builds an HGenericTypeException from a formatted message, or from an existing error kept as the
 * inner exception.
 */
using System;


namespace CommonHelpers.WASM {
  public static class HGenericTypeExceptionCreator {

    #region Fluent factory methods
    public static HGenericTypeException Create(
      String messageFmt, params Object[] parameters
      )
    {
      return new HGenericTypeException(messageFmt.Fmt(parameters));
    }


    public static HGenericTypeException Create(
      Exception error
      )
    {
      // A null error gives an empty message and no inner exception.
      return new HGenericTypeException(error == null? "" : error.Message, error);
    }
    #endregion
  }
}
