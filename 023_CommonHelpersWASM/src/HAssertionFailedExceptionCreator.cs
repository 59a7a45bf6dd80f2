/*
 * Builds an HAssertionFailedException from a formatted message, or from an existing error that it
 * keeps as the inner exception.
 */
using System;


namespace CommonHelpers.WASM {
  public static class HAssertionFailedExceptionCreator {

    #region Fluent factory methods
    public static HAssertionFailedException Create(
      String messageFmt, params Object[] parameters
      )
    {
      return new HAssertionFailedException(messageFmt.Fmt(parameters));
    }


    public static HAssertionFailedException Create(
      Exception error
      )
    {
      // A null error gives an empty message and a null inner exception.
      return new HAssertionFailedException(error == null? "" : error.Message, error);
    }
    #endregion
  }
}
