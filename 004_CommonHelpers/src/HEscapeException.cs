/*
 * Abstract exception base derived from HException; each constructor passes its arguments on to an
 * HException constructor.
 */
using System;

namespace CommonHelpers
{

  ///<summary>The exception that is thrown to initiate the code escape.</summary>
  public abstract class HEscapeException : HException
  {
    public HEscapeException()
    {
    }

    public HEscapeException(string message)
      : base(message)
    {
    }

    /// <summary>
    /// The cast to object makes overload resolution pick the base constructor that takes object,
    /// the same one the associatedData constructor uses, so the exception is passed in as that
    /// argument.
    /// </summary>
    public HEscapeException(Exception innerException)
      : base((object)innerException)
    {
    }

    public HEscapeException(string message, Exception innerException)
      : base(message, innerException)
    {
    }

    public HEscapeException(object associatedData)
      : base(associatedData)
    {
    }

    public HEscapeException(string message, object associatedData)
      : base(message, associatedData)
    {
    }

    public HEscapeException(Exception innerException, object associatedData)
      : base(innerException, associatedData)
    {
    }

    public HEscapeException(string message, Exception innerException, object associatedData)
      : base(message, innerException, associatedData)
    {
    }

  }
}
