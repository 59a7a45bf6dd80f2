/*
 * Exceptions thrown by the fatal-termination path, plus factories that build
 * EFatalTerminationError from a format string or from another exception.
 */
using System;

namespace bratalio
{
  #region Fatal termination errors

  /// <summary>
  /// Thrown by 'fatal.RaiseError' when process termination is not allowed.
  /// </summary>
  public class EFatalError: Exception
  {
    /// <summary>
    /// Internal, so only this assembly can throw it; the text passes through fatal_impl.TXT first.
    /// </summary>
    internal EFatalError(string messageText): base(fatal_impl.TXT(messageText))
    {
    }
  }

  public class EFatalTerminationError: Exception
  {
    public EFatalTerminationError(string message): base(fatal_impl.TXT(message))
    {
    }

  } // exception EFatalTerminationError

  public class EFatalTerminationReentrance: Exception
  {
    public EFatalTerminationReentrance():
      base("Fatal termination procedure was repeatedly invoked.") {}
  }

  public static class e_fatal_termination_error
  {
    public static EFatalTerminationError New(string messageFmt, params object[] args) =>
      new EFatalTerminationError(fatal_impl.FMT(messageFmt, args));

    /// <summary>
    /// Keeps only error.Message; the original type, stack trace and inner exceptions are dropped.
    /// </summary>
    public static EFatalTerminationError New(Exception error) =>
      new EFatalTerminationError(error.Message);
  }
  #endregion
}
