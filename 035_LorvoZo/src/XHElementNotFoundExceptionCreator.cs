/*
 * Builds XHElementNotFoundException instances, either from a composite format string with its
 * arguments or from another exception's message, after null-checking the inputs.
 */
using System;

namespace LorvoZo
{
  public static class XHElementNotFoundExceptionCreator
  {

    public static XHElementNotFoundException Create(
      String messageFmt, params Object?[]? parameters
      )
    {
      XHArgChecking.VerifyNotNulls(messageFmt, parameters);

      return new XHElementNotFoundException(
        String.Format(messageFmt, parameters));
    }

    public static XHElementNotFoundException Create(Exception error)
    {
      XHArgChecking.VerifyNotNulls(error);

      // Only the message text of error is carried over.
      return new XHElementNotFoundException(XHException.GetErrorMessage(error));
    }

    static XHElementNotFoundExceptionCreator()
    {
      LorvoZo_Core.Access();
    }

  }

}
