/*
 * Builds argument exceptions from format strings and defines the HArgumentTypeException used by
 * the type checks. Each creator null-checks its inputs through HArgChecking before formatting, so
 * a failed check throws ArgumentNullException instead of the requested exception.
 * HArgTypeExceptionCreator formats with string.Format, while the argument, null and out-of-range
 * creators use HString.FormatAsText. The two attributes declare no members.
 */
using System;
using System.Runtime.CompilerServices;

namespace CommonHelpers
{
//=============================================================================================

[ AttributeUsage( AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Interface ) ]
public class HArgCheckingByCaller: Attribute
{
}; // end of class HArgCheckingByCaller

/// <summary>
/// Marker only, with no members; it can be placed on the same targets as HArgCheckingByCaller.
/// </summary>
[ AttributeUsage( AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Interface ) ]
public class HNullArgCheckingByCaller: Attribute
{
}; // end of class HNullArgCheckingByCaller

////////////////////////////////////////////////////////////////////

public static class HArgTypeExceptionCreator
{
 static HArgTypeExceptionCreator()
 { CommonHelpers_Core.Access(); }

 public static HArgumentTypeException Create( string messageFmt, params object[] parameters )
 {
  HArgChecking.VerifyNotNulls( messageFmt, parameters );

  return new HArgumentTypeException( string.Format( messageFmt, parameters ) );
 }

 public static HArgumentTypeException Create( Exception error )
 {
  HArgChecking.VerifyNotNulls( error );

  // HException.GetErrorMessage turns the given error into text; the error itself is not kept as
  // the inner exception.
  return new HArgumentTypeException( HException.GetErrorMessage( error ) );
 }

 public static HArgumentTypeException Create( string paramName, string messageFmt, params object[] parameters )
 {
  HArgChecking.VerifyNotNulls( paramName, messageFmt, parameters );

  return new HArgumentTypeException( string.Format( messageFmt, parameters ), paramName );
 }

 public static HArgumentTypeException Create( Exception error, string paramName )
 {
  HArgChecking.VerifyNotNulls( error );

  return new HArgumentTypeException( HException.GetErrorMessage( error ), paramName );
 }

}; // end of public static class HArgTypeExceptionCreator

////////////////////////////////////////////////////////////////////

 public static class HArgumentExceptionCreator
 {
  static HArgumentExceptionCreator()
  { CommonHelpers_Core.Access(); }

  public static ArgumentException Create( string messageFmt, params object[] parameters )
  {
   HArgChecking.VerifyNotNulls( messageFmt, parameters );

   // The (string) cast selects the ArgumentException( message, paramName ) constructor; a bare
   // null would also match the ( message, innerException ) overload and not compile.
   return new ArgumentException( HString.FormatAsText(messageFmt, parameters), (string) null );
  }

  public static ArgumentException Create( string paramName, string messageFmt, params object[] parameters )
  {
   HArgChecking.VerifyNotNulls( paramName, messageFmt, parameters );

   return new ArgumentException( HString.FormatAsText( messageFmt, parameters ), paramName );
  }

 }; // end of public static class HArgumentExceptionCreator

////////////////////////////////////////////////////////////////////

public static class HArgumentNullExceptionCreator
{
 static HArgumentNullExceptionCreator()
 { CommonHelpers_Core.Access(); }

 public static ArgumentNullException Create( string messageFmt, params object[] parameters )
 {
  HArgChecking.VerifyNotNulls( messageFmt, parameters );

  return new ArgumentNullException( HString.FormatAsText( messageFmt, parameters ) );
 }

 public static ArgumentNullException Create( string paramName, string messageFmt, params object[] parameters )
 {
  HArgChecking.VerifyNotNulls( paramName, messageFmt, parameters );

  // ArgumentNullException takes paramName first and message second, the reverse of
  // ArgumentException, so the order here differs from HArgumentExceptionCreator above.
  return new ArgumentNullException( paramName, HString.FormatAsText( messageFmt, parameters ) );
 }

}; // end of public static class HArgumentNullExceptionCreator

////////////////////////////////////////////////////////////////////

public static class HArgumentOutOfRangeExceptionCreator
{
 static HArgumentOutOfRangeExceptionCreator()
 { CommonHelpers_Core.Access(); }

 public static ArgumentOutOfRangeException Create( string message )
 {
  HArgChecking.VerifyNotNull( message );

  return new ArgumentOutOfRangeException( (string) null, message );
 }

 /// <summary>
 /// C# prefers an overload that fits without expanding params, so Create( "Index {0}", "x" ) binds
 /// to Create( paramName, message ) below and is not formatted; pass string arguments as an
 /// explicit object array to reach this overload.
 /// </summary>
 public static ArgumentOutOfRangeException Create( string messageFmt, params object[] parameters )
 {
  HArgChecking.VerifyNotNulls( messageFmt, parameters );

  return Create( HString.FormatAsText( messageFmt, parameters ) );
 }

 public static ArgumentOutOfRangeException Create( string paramName, string message )
 {
  HArgChecking.VerifyNotNulls( paramName, message );

  return new ArgumentOutOfRangeException( paramName, message );
 }

 public static ArgumentOutOfRangeException Create( string paramName, string messageFmt, params object[] parameters )
 {
  HArgChecking.VerifyNotNulls( paramName, messageFmt, parameters );

  return Create( paramName, HString.FormatAsText( messageFmt, parameters ) );
 }

}; // end of public static class HArgumentOutOfRangeExceptionCreator

////////////////////////////////////////////////////////////////////

[Serializable]
public class HArgumentTypeException : HException
{
 /// <summary>
 /// Set only by the constructors that take a parameter name, which reject null; every other
 /// constructor leaves it null.
 /// </summary>
 public string ParamName { get; }

 public HArgumentTypeException() : base( "Incorrect argument type." ) 
 {}

 public HArgumentTypeException( string message ): base( message )
 {}

 public HArgumentTypeException( string message, System.Exception innerException ): base( message, innerException )
 {}
  
 /// <summary>
 /// The Type forms build their message with PrepareMessageFor while the base constructor arguments
 /// are evaluated, so a null type throws ArgumentNullException before construction.
 /// </summary>
 public HArgumentTypeException( Type type ) : base( PrepareMessageFor( type ) )
 {}

 public HArgumentTypeException( Type type, System.Exception innerException ) : base( PrepareMessageFor( type ), innerException )
 {}

 public HArgumentTypeException( string message, string paramName ) : base( message )
 { ParamName = HArgChecking.VerifyNotNull( paramName ); }

 public HArgumentTypeException( string message, string paramName, System.Exception innerException ): base( message, innerException )
 { ParamName = HArgChecking.VerifyNotNull( paramName ); }
  
 public HArgumentTypeException( Type type, string paramName ) : base( PrepareMessageFor( type ) )
 { ParamName = HArgChecking.VerifyNotNull( paramName ); }

 public HArgumentTypeException( Type type, string paramName, System.Exception innerException ) : base( PrepareMessageFor( type ), innerException )
 { ParamName = HArgChecking.VerifyNotNull( paramName ); }

 /// <summary>
 /// Uses the type's ToString text: typeof( int ) gives the message Incorrect argument type:
 /// "System.Int32".
 /// </summary>
 public static string PrepareMessageFor( Type type )
 {
  HArgChecking.VerifyNotNull( type );

  return string.Format( "Incorrect argument type: \"{0}\".", type );
 }

 protected HArgumentTypeException( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
 {}

}; // end of public class HArgumentTypeException

//=============================================================================================

}; // end of namespace CommonHelpers
