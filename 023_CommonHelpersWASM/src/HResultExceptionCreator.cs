using System;


namespace CommonHelpers.WASM {
  /// <summary>
  /// Factories that build HResultException. The caller throws the result.
  /// </summary>
  public static class HResultExceptionCreator {

    #region Fluent factory methods
    public static HResultException Create(
      String messageFmt, params Object[] parameters
      )
    {
      return new HResultException(messageFmt.Fmt(parameters));
    }


    public static HResultException Create(
      Exception error
      )
    {
      // A null error gives an exception with an empty message and no inner exception.
      return new HResultException(error == null? "" : error.Message, error);
    }
    #endregion
  }
}
