/*
 * Defines the application's failure exception and two factories for it: one formats a message with
 * arguments, and the other takes the message from an existing exception through
 * XHException.GetErrorMessage.
 */
using System;
using LorvoZo;

namespace MeasurementControl
{
 #region Operation Failed Exception

 internal class OperationFailedException: XHException
 {
  #region Construction

  public OperationFailedException() {}

  public OperationFailedException(string message) : base(message) {}

  #endregion
 }

 #endregion

 #region Exception Creator

 internal static class OpFailedExceptionCreator
 {
  public static OperationFailedException Create(string messageFmt,params object[] parameters)
  {
   // Both the format string and the argument array must be non-null.
   XHArgChecking.VerifyNotNulls(messageFmt,parameters);
   return new OperationFailedException(string.Format(messageFmt,parameters));
  }

  public static OperationFailedException Create(Exception error)
  {
   XHArgChecking.VerifyNotNulls(error);
   return new OperationFailedException(XHException.GetErrorMessage(error));
  }
 }

 #endregion
}
