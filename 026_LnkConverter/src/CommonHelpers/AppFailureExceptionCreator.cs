/*
 * Builds AppFailureException objects from a format string or from another exception, and runs
 * delegates so that any exception they throw comes out as an AppFailureException carrying that
 * exception's message.
 */
using System;

namespace CommonHelpers
{
  public static class AppFailureExceptionCreator
  {
    public static AppFailureException Create(string messageFmt, params object[] parameters)
    {
      HArgChecking.VerifyNotNulls(messageFmt, parameters);
      return (new AppFailureException(string.Format(messageFmt, parameters)));
    }

    public static AppFailureException Create(Exception error)
    {
      HArgChecking.VerifyNotNulls(error);
      return (new AppFailureException(HException.GetErrorMessage(error)));
    }

    public static void Do(Action action)
    {
      HArgChecking.VerifyNotNull(action);
      try
      {
        action();
      }
      catch (Exception ex)
      {
        // The new exception is constructed from the caught exception's message text, and the
        // generic Do<T> overload converts exceptions the same way.
        throw (Create(ex));
      }
    }

    public static T Do<T>(Func<T> function)
    {
      HArgChecking.VerifyNotNull(function);
      try
      {
        return function();
      }
      catch (Exception ex)
      {
        throw (Create(ex));
      }
    }
  }
}
