using System;

namespace LorvoZo
{
  // Exception types thrown by the library (constructors: those the callers use).

  // An operation could not be done.
  [Serializable]
  public class XHOperationFailedException : XHException
  {
    public XHOperationFailedException() {}
    public XHOperationFailedException( string message ) : base( message ) {}
  } // XHOperationFailedException class

  // An operation ended without success.
  [Serializable]
  public class XHUnsuccessException : XHException
  {
    public XHUnsuccessException( string message ) : base( message ) {}
  } // XHUnsuccessException class

  // A value is not acceptable.
  [Serializable]
  public class XHIncorrectValueException : XHException
  {
    public XHIncorrectValueException( string message ) : base( message ) {}
  } // XHIncorrectValueException class

  // A value is null where it must not be.
  [Serializable]
  public class XHNullValueException : XHIncorrectValueException
  {
    public XHNullValueException( string message ) : base( message ) {}
  } // XHNullValueException class

  // A value is empty where it must not be.
  [Serializable]
  public class XHEmptyValueException : XHIncorrectValueException
  {
    public XHEmptyValueException( string message ) : base( message ) {}
  } // XHEmptyValueException class

  // A sought element is not in the collection.
  [Serializable]
  public class XHElementNotFoundException : XHException
  {
    public XHElementNotFoundException() {}
    public XHElementNotFoundException( string message ) : base( message ) {}
  } // XHElementNotFoundException class

  // A sought object does not exist.
  [Serializable]
  public class XHObjectNotFoundException : XHException
  {
    public XHObjectNotFoundException( string message ) : base( message ) {}
  } // XHObjectNotFoundException class

  // A source code assertion failed (XHAssertion with exceptions in use).
  [Serializable]
  public class XHAssertionFailedException : XHException
  {
    public XHAssertionFailedException() {}
    public XHAssertionFailedException( string message ) : base( message ) {}
  } // XHAssertionFailedException class

  // Base of exceptions that leave the normal path of the code, carrying associated data.
  [Serializable]
  public abstract class XHEscapeException : XHException
  {
    protected XHEscapeException( object associatedData ) : base( associatedData ) {}
    protected XHEscapeException( string message, object associatedData ) : base( message, associatedData ) {}
    protected XHEscapeException( Exception innerException, object associatedData ) : base( innerException, associatedData ) {}
    protected XHEscapeException( string message, Exception innerException, object associatedData ) : base( message, innerException, associatedData ) {}
  } // XHEscapeException class

  // Return type of the assertion methods, so that a call can stand in a throw expression; never
  // created: the methods throw or return null.
  public sealed class XHFakeException : Exception
  {
    private XHFakeException() {}
  } // XHFakeException class
}
