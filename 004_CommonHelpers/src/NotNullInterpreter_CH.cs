////////////////////////////////
using HNN = CommonHelpers.HNN;
////////////////////////////////

namespace CommonHelpers
{
//=============================================================================================

internal static class NotNullInterpreter_CH
{

 /// <summary>
 /// Extension form of HNN._, so code in this library can write value.NN(), as HAsyncCapture does; a
 /// null reference throws NullReferenceException.
 /// </summary>
 [HStrictResult]
 public static T NN<T>( this T sourceInstance )
 where T: class
 { return  HNN._( sourceInstance ); }

 /// <summary>
 /// Extension form of HNN.V for nullables; an empty value throws HNullValueException.
 /// </summary>
 [HStrictResult]
 public static T V<T>( this T? sourceNullableValue )
 where T: struct
 { return  HNN.V( sourceNullableValue ); }

}; // end of internal static class NotNullInterpreter_CH

}; // end of namespace CommonHelpers

//=============================================================================================
