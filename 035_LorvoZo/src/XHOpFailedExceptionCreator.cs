/*
 * Builds XHOperationFailedException instances, either from a format string and arguments through
 * String.Format or from another exception's message, after null checks on the inputs.
 */
using System;

namespace LorvoZo
{

  public static class XHOpFailedExceptionCreator
  {

    public static XHOperationFailedException Create(
      String messageFmt, params Object?[]? parameters
      )
    {
      XHArgChecking.VerifyNotNulls(messageFmt, parameters);

      return new XHOperationFailedException(
        String.Format(messageFmt, parameters));
    }

    /// <summary>
    /// Only the message text of error is kept.
    /// </summary>
    public static XHOperationFailedException Create(Exception error)
    {
      XHArgChecking.VerifyNotNulls(error);

      return new XHOperationFailedException(XHException.GetErrorMessage(error));
    }

    static XHOpFailedExceptionCreator()
    {
      LorvoZo_Core.Access();
    }

  }

}
