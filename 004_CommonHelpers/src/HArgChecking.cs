/*
 * Validates method arguments and throws the matching standard exception, or HArgumentTypeException
 * for type checks, when a check fails. HArgChecking covers nulls, default values, pointers, ranges
 * and Type properties. HArrayArgChecking covers array emptiness, indexes, dimensions and lower
 * bounds, and HStringArgChecking covers empty and whitespace strings. Most checks return their
 * argument unchanged, so a call can wrap an expression in place, as in _field =
 * HArgChecking.VerifyNotNull( value ). The array and string checks build on
 * HArgChecking.VerifyNotNull, and every type check gets its exception from
 * HArgTypeExceptionCreator.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LEN = System.Linq.Enumerable;
using ENUM = System.Collections.IEnumerable;
using INF = System.IntPtr;
using UNF = System.UIntPtr;
using TYPE = System.Type;
using ASSERT = CommonHelpers.HAssertion;

namespace CommonHelpers
{
//=============================================================================================

public static class HArgChecking
{
 /// <summary>
 /// Calls CommonHelpers_Core.Access once, before any member of this class first runs; the other
 /// checking classes and the exception creators do the same in their static constructors.
 /// </summary>
 static HArgChecking()
 { CommonHelpers_Core.Access(); }

 public static T NN<T>( T value )
 where T: class
 {
  if( value == null ) 
    throw new ArgumentNullException();

  return value;
 }

 /// <summary>
 /// Each of these properties builds a new exception on every read, so one thrown instance is never
 /// shared between throw sites.
 /// </summary>
 public static ArgumentException ArgumentException_IncorrectArguments 
 { get { return new ArgumentException( "Incorrect argument(s)." ); } }

 public static ArgumentException ArgumentException_DefaultValue 
 { get { return new ArgumentException( "Value must not be equal to default value of its type." ); } }

 public static ArgumentException ArgumentException_ZeroPointer
 { get { return new ArgumentException( "Pointer is zero." ); } }

 public static ArgumentException ArgumentException_InvalidPointer
 { get { return new ArgumentException( "Invalid pointer value." ); } }

 public static void VerifyNotNull( object value )
 {
  if( value == null ) 
    throw new ArgumentNullException();
 }

 /// <summary>
 /// Unconstrained generic: for a non-nullable struct T the comparison with null is always false and
 /// the value passes, while an empty Nullable&lt;T&gt; or a null reference throws
 /// ArgumentNullException.
 /// </summary>
 public static T VerifyNotNull<T>( T value )
 {
  if( value == null ) 
    throw new ArgumentNullException();

  return value;
 }

 public static object[] VerifyNotNulls( params object[] values )
 {
  // The decision is left to HOps.CheckNotNulls over the packed params array; a call such as
  // VerifyNotNulls( type, comparandType ) passes its two arguments as this array's elements.
  if( ! HOps.CheckNotNulls( values ) ) 
    throw new ArgumentNullException();

  return values;
 }

 /// <summary>
 /// The default value is detected through CompareTo rather than Equals: for int, 0 throws
 /// ArgumentException_DefaultValue and 5 passes; a type whose CompareTo reports 0 against default
 /// for other values rejects those too.
 /// </summary>
 public static T VerifyNotDefalutValue<T>( T value )
 where T: struct, IComparable<T>
 {
  if( value.CompareTo( default( T ) ) == 0 ) 
    throw ArgumentException_DefaultValue;

  return value;
 }

 public static INF VerifyNotZeroPointer( INF pointer )
 {
  if( pointer == INF.Zero ) 
    throw ArgumentException_ZeroPointer;

  return pointer;
 }

 [CLSCompliant(false)]
 public static UNF VerifyNotZeroPointer( UNF pointer )
 {
  if( pointer == UNF.Zero ) 
    throw ArgumentException_ZeroPointer;

  return pointer;
 }

 /// <summary>
 /// Null checks and zero entry checks are made on these pointer arrays.
 /// </summary>
 public static INF[] VerifyNotZeroPointers( params INF[] pointers )
 {
  // The array reference is checked first, then each element goes through the single-pointer
  // overload, so the first zero entry stops the loop with ArgumentException_ZeroPointer; an empty
  // array passes.
  if( ! HOps.CheckNotNulls( pointers ) ) 
    throw new ArgumentNullException();

  foreach( var pointer in pointers ) VerifyNotZeroPointer( pointer );

  return pointers;
 }

 [CLSCompliant(false)]
 public static UNF[] VerifyNotZeroPointers( params UNF[] pointers )
 {
  if( ! HOps.CheckNotNulls( pointers ) ) 
    throw new ArgumentNullException();

  foreach( var pointer in pointers ) VerifyNotZeroPointer( pointer );

  return pointers;
 }

 /// <summary>
 /// Compares only against HIntPtr.MinusOneValue; IntPtr.Zero is not rejected here, so combine it
 /// with VerifyNotZeroPointer when both values must be refused.
 /// </summary>
 public static INF VerifyNotInvalidPointer( IntPtr pointer )
 {
  if( pointer == HIntPtr.MinusOneValue )
    throw ArgumentException_InvalidPointer;

  return pointer;
 }

 /// <summary>
 /// The bound test is the IsBetween extension; VerifyExBetween below differs only in calling
 /// IsExBetween. Either way the thrown exception carries no parameter name.
 /// </summary>
 public static T VerifyBetween<T>( T value, T lowerBound, T upperBound )
 where T : IComparable<T>
 {
  if( ! value.IsBetween( lowerBound, upperBound ) )
    throw new ArgumentOutOfRangeException();

  return value;
 }

 public static T VerifyExBetween<T>( T value, T lowerBound, T upperBound )
 where T : IComparable<T>
 {
  if( ! value.IsExBetween( lowerBound, upperBound ) )
    throw new ArgumentOutOfRangeException();

  return value;
 }

//===============================================================

 public static TYPE VerifyTypeOf<TComparand>( TYPE type ) // wrapping helper
 { return VerifyTypeOf( type, typeof( TComparand ) ); }

 /// <summary>
 /// Both types are null-checked first, so a null argument gives ArgumentNullException rather than
 /// HArgumentTypeException; the comparison itself is the IsTypeOf extension.
 /// </summary>
 public static TYPE VerifyTypeOf( TYPE type, TYPE comparandType )
 {
  HArgChecking.VerifyNotNulls( type, comparandType );

  if( ! type.IsTypeOf( comparandType ) ) 
    throw HArgTypeExceptionCreator.Create( "Type is not \"{0}\" type.", comparandType );

  return type;
 }

 public static void VerifyValueOf<TComparand>( object value ) // wrapping helper
 { VerifyValueOf( value, typeof( TComparand ) ); }

 public static T VerifyValueOf<T, TComparand>( T value ) // wrapping helper
 {
  VerifyValueOf<TComparand>( value );

  return value;
 }

 public static void VerifyValueOf( object value, TYPE comparandType )
 { 
  VerifyNotNull( value );

  if( ! value.IsValueOf( comparandType ) ) 
    throw HArgTypeExceptionCreator.Create( "Value is not of \"{0}\" type.", comparandType );
 }

 public static T VerifyValueOf<T>( T value, TYPE comparandType )
 {
  VerifyValueOf( (object) value, comparandType );

  return value;
 }

 public static TYPE VerifyTypeIsByRef( TYPE type )
 {
  VerifyNotNull( type );

  if( ! type.IsByRef ) 
    throw HArgTypeExceptionCreator.Create( "Type \"{0}\" is not reference type.", type );

  return type;
 }

 /// <summary>
 /// Each Type check from here on follows one pattern: null check, one test on the Type, then an
 /// HArgumentTypeException whose message has the tested type in place of {0}.
 /// </summary>
 public static TYPE VerifyTypeIsValueType( TYPE type )
 {
  VerifyNotNull( type );

  if( ! type.IsValueType ) 
    throw HArgTypeExceptionCreator.Create( "Type \"{0}\" is not value type.", type );

  return type;
 }

 public static TYPE VerifyTypeIsEnum( TYPE type )
 {
  VerifyNotNull( type );

  if( ! type.IsEnum ) 
    throw HArgTypeExceptionCreator.Create( "Type \"{0}\" is not enumeration.", type );

  return type;
 }

 public static TYPE VerifyTypeIsStdValue( TYPE type )
 {
  VerifyNotNull( type );

  if( ! type.IsStdValue() ) 
    throw HArgTypeExceptionCreator.Create( "Type \"{0}\" is not standard value type.", type );

  return type;
 }

 public static TYPE VerifyTypeIsIntegral( TYPE type )
 {
  VerifyNotNull( type );

  if( ! type.IsIntegralNumber() ) 
    throw HArgTypeExceptionCreator.Create( "Type \"{0}\" is not integral type.", type );

  return type;
 }

 public static TYPE VerifyTypeIsIntegralSignedlNumber( TYPE type )
 {
  VerifyNotNull( type );

  if( ! type.IsIntegralSignedNumber() ) 
    throw HArgTypeExceptionCreator.Create( "Type \"{0}\" is not integral signed number type.", type );

  return type;
 }

 public static TYPE VerifyTypeIsIntegralUnsignedNumber( TYPE type )
 {
  VerifyNotNull( type );

  if( ! type.IsIntegralUnsignedNumber() ) 
    throw HArgTypeExceptionCreator.Create( "Type \"{0}\" is not integral unsigned number type.", type );

  return type;
 }
 
}; //end of public static class HArgChecking

//=============================================================================================

public static class HArrayArgChecking
{
 static HArrayArgChecking()
 { CommonHelpers_Core.Access(); }

 public static ArgumentException ArgumentException_EmptyArray 
 { get { return new ArgumentException("Array is empty."); } }

 public static ArgumentOutOfRangeException ArgumentOutOfRangeException_IncorrectIndex
 { get { return HArgumentOutOfRangeExceptionCreator.Create( "Array index is incorrect." ); } }

 public static ArgumentException ArgumentException_IncorrectDimensionArgument
 { get { return HArgumentExceptionCreator.Create( "Array dimension argument is incorrect." ); } }

 public static ArgumentException ArgumentException_NotOneDimensionalArray
 { get { return HArgumentExceptionCreator.Create( "Array type is not one dimensional array." ); } }
 
 public static ArgumentException ArgumentException_ZeroBasedArrayExpected
 { get { return new ArgumentException( "Zero based array was expected." ); } }

 public static ArgumentException ArgumentException_UniformLengthJuggedArrayExpected
 { get { return new ArgumentException( "Uniform length jugged array was expected." ); } }

 /// <summary>
 /// Array.Length counts elements across all dimensions, so a multi-dimensional array with any
 /// zero-length dimension, such as new int[0, 5], is also reported empty.
 /// </summary>
 public static void VerifyNotEmpty( Array array )
 {
  HArgChecking.VerifyNotNull( array );

  if(array.Length == 0) 
    throw ArgumentException_EmptyArray;
 }

 public static T[] VerifyNotEmpty<T>( T[] array )
 { HArrayArgChecking.VerifyNotEmpty( (Array) array ); return array; }

 public static void VerifyIndex( System.Array array, int dimension, int index )
 {
  HArgChecking.VerifyNotNull( array );

  if( ! array.IsIndexInValidBounds( dimension, index ) ) 
    throw ArgumentOutOfRangeException_IncorrectIndex;
 }

 public static T[] VerifyIndex<T>( T[] array, int dimension, int index )
 { HArrayArgChecking.VerifyIndex( (Array) array, dimension, index ); return array; }

 public static T[] VerifyIndex<T>( T[] array, int index )
 {
  HArgChecking.VerifyNotNull( array );

  if( ! array.IsIndexInValidBounds( index ) ) 
    throw ArgumentOutOfRangeException_IncorrectIndex;

  return array;
 }

 public static T[, ] VerifyIndex<T>( T[, ] array, int dimension, int index )
 {
  HArgChecking.VerifyNotNull( array );

  if( ! array.IsIndexInValidBounds( dimension, index ) ) 
    throw ArgumentOutOfRangeException_IncorrectIndex;

  return array;
 } 

 public static void VerifyDimension( Array array, int dimension )
 {
  HArgChecking.VerifyNotNull( array );

  if( ! array.IsValidDimension( dimension ) ) 
    throw ArgumentException_IncorrectDimensionArgument;
 }

 public static T[] VerifyDimension<T>( T[] array, int dimension )
 { HArrayArgChecking.VerifyDimension( (Array) array, dimension ); return array; }

 public static T[, ] VerifyDimension<T>( T[, ] array, int dimension )
 { 
  HArgChecking.VerifyNotNull( array );

  if( ! array.IsValidDimension( dimension ) ) 
    throw ArgumentException_IncorrectDimensionArgument;

  return array;
 }

 public static void VerifyOneDimensional( Array array )
 {
  HArgChecking.VerifyNotNull( array );

  // Rank counts dimensions, so new int[3, 4] (rank 2) fails while a jagged int[][] (rank 1)
  // passes, being judged by its outer array only.
  if( array.Rank != 1 ) 
    throw ArgumentException_NotOneDimensionalArray;
 }
 
 public static T[] VerifyZeroBasedIndexArray<T>( T[] array )
 {
  HArgChecking.VerifyNotNull( array );

  if( array.GetLowerBound( 0 ) != 0 ) 
    throw ArgumentException_ZeroBasedArrayExpected;

  return array;
 }

 /// <summary>
 /// Checks the outer array, then recurses into each non-null inner array through the T[] overload;
 /// null inner arrays are skipped rather than rejected.
 /// </summary>
 [ CLSCompliant( false ) ]
 public static T[][] VerifyZeroBasedIndexArray<T>( T[][] array )
 {
  HArgChecking.VerifyNotNull( array );

  if( array.GetLowerBound( 0 ) != 0 ) 
    throw ArgumentException_ZeroBasedArrayExpected;

  // Verifying inner arrays
  foreach( var innerArray in array )
    if( innerArray != null )
      // Recursion to the next dimension
      VerifyZeroBasedIndexArray<T>( innerArray );

  return array;
 }

 /// <summary>
 /// A rectangular array built with Array.CreateInstance can have non-zero lower bounds, so both
 /// dimensions are tested; bounds starting at 1 in either dimension throw.
 /// </summary>
 [ CLSCompliant( false ) ]
 public static T[, ] VerifyZeroBasedIndexArray<T>( T[, ] array )
 {
  HArgChecking.VerifyNotNull( array );

  if( array.GetLowerBound( 0 ) != 0 || array.GetLowerBound( 1 ) != 0 ) 
    throw ArgumentException_ZeroBasedArrayExpected;

  return array;
 }

 public static T[][] VerifyUniformLengthJuggedArray<T>( T[][] array )
 {
  HArgChecking.VerifyNotNull( array );

  // -1 marks that no inner length has been seen yet; the first inner array sets the expected
  // length and each later one must match it. Example: inner lengths 3, 3, 2 throw at the third
  // array, while an empty outer array passes.
  int length = -1;
  foreach( var innerArray in array )
  {
   HArgChecking.VerifyNotNull( innerArray );

   if(length < 0) 
     length = innerArray.Length;
   else if(innerArray.Length != length) 
     throw ArgumentException_UniformLengthJuggedArrayExpected;
  }

  return array;
 } // end of method VerifyUniformLengthJuggedArray<T>()

}; // end of public static class HArrayArgChecking 

//=============================================================================================

public static class HStringArgChecking
{
 static HStringArgChecking()
 { CommonHelpers_Core.Access(); }

 public static ArgumentException ArgumentException_EmptyString 
 { get { return new ArgumentException("String is empty."); } }

 public static ArgumentException ArgumentException_WhiteSpaceString 
 { get { return new ArgumentException("String contains only whitespaces."); } }

 public static string VerifyNotNullOrEmpty( string str )
 {
  HArgChecking.VerifyNotNull( str );

  if( str == string.Empty ) 
    throw ArgumentException_EmptyString;

  return str;
 }

 public static string VerifyNotNullOrWhiteSpace( string str )
 {
  // Running the empty check first means "" reports ArgumentException_EmptyString, so the
  // whitespace exception below is raised only for non-empty text made solely of whitespace, such
  // as "  \t".
  VerifyNotNullOrEmpty( str );

  if( string.IsNullOrWhiteSpace( str ) ) 
    throw ArgumentException_WhiteSpaceString;

  return str;
 }

}; // end of public static class HStringArgChecking 

//=============================================================================================

}; // end of namespace CommonHelpers 
