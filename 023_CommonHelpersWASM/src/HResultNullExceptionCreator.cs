using System;


namespace CommonHelpers.WASM {
  /// <summary>
  /// Factories that build HResultNullException. The caller throws the result.
  /// </summary>
  public static class HResultNullExceptionCreator {

    #region Fluent factory methods
    public static HResultNullException Create(
      String messageFmt, params Object[] parameters
      )
    {
      return new HResultNullException(messageFmt.Fmt(parameters));
    }


    public static HResultNullException Create(
      Exception error
      )
    {
      // A null error gives an exception with an empty message and no inner exception.
      return new HResultNullException(error == null? "" : error.Message, error);
    }
    #endregion
  }
}
