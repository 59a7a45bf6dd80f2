using System;

namespace TELRENEX.Exceptions
{
  /// <summary>
  /// A method of an instance was called while the instance is in a state that does not allow it
  /// (SOV: state of validity).
  /// </summary>
  public class UInstanceExceptionSOV : InvalidOperationException
  {
    public UInstanceExceptionSOV(string message) : base(message) { }
  }

  /// <summary>
  /// A method was invoked in a way its contract does not allow (for example a second pending
  /// request).
  /// </summary>
  public class UMethodInvocationException : InvalidOperationException
  {
    public UMethodInvocationException(string message) : base(message) { }
  }
}
