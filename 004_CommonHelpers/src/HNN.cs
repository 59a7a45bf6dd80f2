/*
 * Unwraps values that must be present: _ returns a non-null reference or throws
 * NullReferenceException, and V returns the value of a nullable or throws HNullValueException.
 * Both back the internal NN and V extensions.
 */
using System;
using System.Runtime.CompilerServices;

namespace CommonHelpers
{
//=============================================================================================

public static class HNN
{
 [ HStrictResult ]
 public static T _<T>( T instance )
 where T: class
 {
  if( instance == null ) 
    throw new NullReferenceException();

  return instance;
 }

 [ HStrictResult ]
 public static T V<T>( T? nullableValue )
 where T: struct
 {
  if( ! nullableValue.HasValue )
    throw new HNullValueException();

  return nullableValue.Value;
 }

}; // end of public static class HNN

}; // end of namespace CommonHelpers

//=============================================================================================
