/*
 * Builds an ArgumentOutOfRangeException from a plain or formatted message, with or without a
 * parameter name, and returns it unthrown. None of the overloads records the offending value.
 */
using System;


namespace CommonHelpers.WASM {
  public static class HArgumentOutOfRangeExceptionCreator {

    #region Fluent factory methods
    public static ArgumentOutOfRangeException Create(
      String message
      )
    {
      // Passing null as the parameter name selects the (paramName, message) constructor and leaves
      // ParamName empty.
      return new ArgumentOutOfRangeException(null, message);
    }

    public static ArgumentOutOfRangeException Create(
      String messageFmt, params Object[] parameters
      )
    {
      return new ArgumentOutOfRangeException(null, messageFmt.Fmt(parameters));
    }

    public static ArgumentOutOfRangeException Create(
      String paramName,
      String message
      )
    {
      // Setting actualValue to null adds no actual-value line to the message.
      return new ArgumentOutOfRangeException(paramName,
                                             actualValue:  null,
                                             message:      message
                                            );
    }

    public static ArgumentOutOfRangeException Create(
      String paramName,
      String messageFmt, params Object[] parameters
      )
    {
      return new ArgumentOutOfRangeException(paramName,
                                             actualValue:  null,
                                             message:      messageFmt.Fmt(parameters)
                                            );
    }
    #endregion
  }
}
