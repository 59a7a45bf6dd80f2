/*
 * Builds HInvalidEnvironmentException instances, either from a String.Format pattern with its
 * arguments or from another exception's message text via HStdUtil.ExceptionToMessage.
 */
using System;

namespace CommonHelpers
{
  public static class HInvEnvironmentExceptionCreator
  {
    public static HInvalidEnvironmentException Create(string messageFmt, params object[] parameters) =>
      new HInvalidEnvironmentException(String.Format(messageFmt, parameters));

    public static HInvalidEnvironmentException Create(Exception error) =>
      new HInvalidEnvironmentException(HStdUtil.ExceptionToMessage(error));
  }
}
