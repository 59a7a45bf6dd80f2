/*
 * Defines the exception raised for failed assertions and a creator that builds it from a format
 * string or from another exception. Every constructor passes its arguments straight to HException,
 * including the forms with associated data. The creator null-checks its inputs and formats with
 * string.Format. For an existing error it keeps only the text returned by
 * HException.GetErrorMessage, not the error as the inner exception.
 */
using System;

namespace CommonHelpers
{
//=============================================================================================

public class HAssertionFailedException : HException, HIThroughExceptionMarker
{
 public HAssertionFailedException()
 {}

 public HAssertionFailedException(string message)
  : base( message )
 {}

 public HAssertionFailedException(string message, Exception innerException)
  : base( message, innerException )
 {}

 public HAssertionFailedException( object associatedData )
  : base( associatedData )
 {}

 public HAssertionFailedException(string message, object associatedData)
  : base( message, associatedData )
 {}

 public HAssertionFailedException(Exception innerException, object associatedData)
  : base( innerException, associatedData )
 {}

 public HAssertionFailedException(string message, Exception innerException, object associatedData)
  : base( message, innerException, associatedData )
 {}

 /// <summary>
 /// Deserialization constructor; all restoring is done by HException.
 /// </summary>
 protected HAssertionFailedException( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
  : base( info, context )
 {}

}; // end of class HAssertionFailedException

//=============================================================================================

public static class HAssertionFailedExceptionCreator
{
 static HAssertionFailedExceptionCreator()
 { CommonHelpers_Core.Access(); }

 /// <summary>
 /// A format with placeholders but too few parameters makes string.Format throw FormatException
 /// instead of returning the assertion exception.
 /// </summary>
 public static HAssertionFailedException Create( string messageFmt, params object[] parameters )
 {
  HArgChecking.VerifyNotNulls( messageFmt, parameters );

  return new HAssertionFailedException( string.Format( messageFmt, parameters ) );
 }

 public static HAssertionFailedException Create( Exception error )
 {
  HArgChecking.VerifyNotNulls( error );

  return new HAssertionFailedException( HException.GetErrorMessage( error ) );
 }
 
}; // end of class HAssertionFailedExceptionCreator

//=============================================================================================

}; // end of namespace CommonHelpers
