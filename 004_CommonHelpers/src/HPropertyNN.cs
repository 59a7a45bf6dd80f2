/*
 * Supports properties whose backing value must be set before it is read, and derives property
 * names from the calling member. Get and Value receive the getter's name through CallerMemberName
 * and, when the stored value is missing, throw with a message naming the object's runtime type and
 * that property. NameAuto returns the caller's name, and NameAutoN strips a leading N from it.
 * HPropertyNNBase forwards to these helpers, passing itself as the object.
 */
using System;
using System.Runtime.CompilerServices;

namespace CommonHelpers
{
//=============================================================================================

public static class HPropertyNN
{
 [ HStrictResult ]
 public static T Get<T>( object obj, T value, [ CallerMemberName ] string getMethodName = null )
 where T: class
 {
  HArgChecking.VerifyNotNull( obj );

  // Example: in the getter of Person.Name, a null value gives Reference property was not
  // initialized: "MyApp.Person.Name", with the runtime type's full name first.
  if( value == null )
    throw new NullReferenceException( string.Format( "Reference property was not initialized: \"{0}.{1}\".", obj.GetType(), PropertyName( getMethodName ) ) );

  return value;
 }

 [ HStrictResult ]
 public static T Value<T>( object obj, T? nullableValue, [ CallerMemberName ] string getMethodName = null )
 where T: struct
 {
  HArgChecking.VerifyNotNull( obj );

  if( nullableValue.HasValue )
    return  nullableValue.Value;

  throw HNullValueExceptionCreator.Create( "Value property was not initialized: \"{0}.{1}\".", obj.GetType(), PropertyName( getMethodName ) );
 }

 public static string NameAuto( [ CallerMemberName ] string propertyName = null )
 {
  propertyName = HArgChecking.NN( propertyName );

  if( propertyName == "" )
    throw new ArgumentException( "Property name is empty.", "propertyName" );

  return propertyName;
 }

 public static string NameAutoN( [ CallerMemberName ] string propertyName = null )
 {
  propertyName = HArgChecking.NN( propertyName );

  if( propertyName == "" )
    throw new ArgumentException( "Property name is empty.", "propertyName" );

  // Example: "NTitle" returns "Title"; "Title" fails this test, and "N" fails the next one because
  // stripping it would leave an empty name.
  if( ! propertyName.StartsWith( "N" ) )
    throw new ArgumentException( "Property name must start with \"N\" (case sensitive).", "propertyName" );

  if( propertyName == "N" )
    throw new ArgumentException( "Property name must not be \"N\".", "propertyName" );

  return  propertyName.Substring( 1 );
 }

 // Local helpers:

 private static string PropertyName( string getMethodName )
 { return getMethodName ?? "???"; }

}; // end of public static class HPropertyNN

//=============================================================================================

public abstract class HPropertyNNBase
{
 /// <summary>
 /// The caller's name is passed on explicitly; otherwise HPropertyNN.Get would fill its own
 /// CallerMemberName with "Get".
 /// </summary>
 [ HStrictResult ]
 protected T Get<T>( T value, [ CallerMemberName ] string propertyName = null )
 where T: class
 { return HPropertyNN.Get( this, value, propertyName ); }

 [ HStrictResult ]
 protected T Value<T>( T? nullableValue, [ CallerMemberName ] string propertyName = null )
 where T: struct
 { return HPropertyNN.Value( this, nullableValue, propertyName ); }

 public static string name_auto( [ CallerMemberName ] string propertyName = null )
 { return HPropertyNN.NameAuto( propertyName ); }

 public static string name_auto_n( [ CallerMemberName ] string propertyName = null )
 { return HPropertyNN.NameAutoN( propertyName ); }

}; // end of public abstract class HPropertyNNBase

}; // end of namespace CommonHelpers

//=============================================================================================
