/*
 * Defines an exception for bad file paths, with each constructor passing its arguments straight to
 * HException, plus a generic subclass that types the associated data as T. With the generic form,
 * callers read AssociatedData without a cast, and a catch for the non-generic type still catches
 * both.
 */
using System;

namespace CommonHelpers
{
  /// <summary>
  /// Is thrown when any method encounters an invalid path to file (not to be confused with an
  /// invalid name of file)!
  /// </summary>
  public class HIncorrectFilePathException : HException
  {
    public HIncorrectFilePathException()
    {
    }

    public HIncorrectFilePathException(String message)
      : base(message)
    {
    }

    public HIncorrectFilePathException(String message, Exception innerException)
      : base(message, innerException)
    {
    }

    public HIncorrectFilePathException(object associatedData)
      : base(associatedData)
    {
    }

    public HIncorrectFilePathException(String message, object associatedData)
      : base(message, associatedData)
    {
    }

    public HIncorrectFilePathException(Exception innerException, object associatedData)
      : base(innerException, associatedData)
    {
    }

    public HIncorrectFilePathException(String message, Exception innerException, object associatedData)
      : base(message, innerException, associatedData)
    {
    }
  }

  public class HIncorrectFilePathException<T>
    : HIncorrectFilePathException
  {
    public HIncorrectFilePathException()
    {
    }

    public HIncorrectFilePathException(String message)
      : base(message)
    {
    }

    public HIncorrectFilePathException(String message, Exception innerException)
      : base(message, innerException)
    {
    }

    /// <summary>
    /// Takes object rather than T, so the stored data is not checked against T here.
    /// </summary>
    public HIncorrectFilePathException(object associatedData)
      : base(associatedData)
    {
    }

    public HIncorrectFilePathException(String message, T associatedData)
      : base(message, associatedData)
    {
    }

    public HIncorrectFilePathException(Exception innerException, T associatedData)
      : base(innerException, associatedData)
    {
    }

    public HIncorrectFilePathException
      (
        String message, Exception innerException, T associatedData
      )
      : base(message, innerException, associatedData)
    {
    }

    /// <summary>
    /// Hides the base property with a typed one. The getter casts the stored value, so a value that
    /// is not a T throws InvalidCastException, and code holding a base-typed reference still sees
    /// the object-typed property.
    /// </summary>
    public new T AssociatedData
    {
      get { return (T) base.AssociatedData; }
      set { base.AssociatedData = value; }
    }
  }
}
