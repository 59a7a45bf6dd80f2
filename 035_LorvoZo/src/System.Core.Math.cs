/*
 * Numeric helpers for double, float and decimal. They replace NaN or non-finite values with zero,
 * either as a result or in place through ref. They split off the fractional part and round in a
 * chosen direction, which is Math.Truncate plus a step of one when a fraction exists. They also
 * give sums and plain or weighted averages. The double rounding methods return NaN for NaN before
 * truncating; the decimal ones have no such case.
 */
using System;

namespace LorvoZo
{
public static class XHMath
{

static XHMath()
{
LorvoZo_Core.Access();
} // XHMath() static constructor


// 02-07-2013
public static double NotNumberAsZero( double value )
{
return !Double.IsNaN(value) ? value : 0; // !!!
} // NotNumberAsZero( value ) method


// 02-07-2013
public static float NotNumberAsZero( float value )
{
return !Single.IsNaN(value) ? value : 0; // !!!
} // NotNumberAsZero( value ) method


// 02-07-2013
public static double SetNotNumberToZero( ref double value )
{
// The assignment both writes 0 into the caller's variable and yields 0 as the result.
return !Double.IsNaN(value) ? value : ( value = 0 ); // !!!
} // SetNotNumberToZero( value ) method


// 02-07-2013
public static float SetNotNumberToZero( ref float value )
{
return !Single.IsNaN(value) ? value : ( value = 0 ); // !!!
} // SetNotNumberToZero( value ) method


// 02-07-2013
public static double NotFiniteNumberAsZero( double value )
{
// Whatever XHDouble.IsFiniteNumber rejects comes back as 0.
return XHDouble.IsFiniteNumber(value) ? value : 0; // !!!
} // NotNumberAsZero( value ) method


// 02-07-2013
public static float NotFiniteNumberAsZero( float value )
{
return XHSingle.IsFiniteNumber(value) ? value : 0; // !!!
} // NotNumberAsZero( value ) method


// 02-07-2013
public static double SetNotFiniteNumberToZero( ref double value )
{
return XHDouble.IsFiniteNumber(value) ? value : ( value = 0 ); // !!!
} // SetNotFiniteNumberToZero( value ) method


// 02-07-2013
public static float SetNotFiniteNumberToZero( ref float value )
{
return XHSingle.IsFiniteNumber(value) ? value : ( value = 0 ); // !!!
} // SetNotFiniteNumberToZero( value ) method


// 01-05-2012
public static double FractionalPart( double value )
{
// The sign is kept: -2.75 - Truncate(-2.75) = -2.75 - (-2) = -0.75.
return value - Math.Truncate( value );
} // FractionalPart() method


// 01-05-2012
public static decimal FractionalPart( decimal value )
{
return value - Math.Truncate( value );
} // FractionalPart() method


// 04-05-2012
public static bool HasFractionalPart( double value )
{
return FractionalPart(value) != 0;
} // HasFractionalPart() method


// 04-05-2012
public static bool HasFractionalPart( decimal value )
{
return FractionalPart(value) != 0;
} // HasFractionalPart() method


// 01-05-2012
public static double DoubleDiv( double x, double y )
{
return x / y;
} // DoubleDiv() method


// 01-05-2012
public static decimal DecimalDiv( decimal x, decimal y )
{
return x / y;
} // DecimalDiv() method


// 01-05-2012
public static double RoundUp( double value )
{
if( Double.IsNaN(value) )
   {
   return Double.NaN;
   } // if

// A fraction moves positives up by one, while negatives only truncate: 2.3 gives 3, -2.3 gives -2,
// and 2.0 stays 2.
return HasFractionalPart(value) && value > 0 ? Math.Truncate(value) + 1 : Math.Truncate(value);
} // RoundUp() method


// 01-05-2012
public static double RoundDown( double value )
{
if( Double.IsNaN(value) )
   {
   return Double.NaN;
   } // if

// The mirror of RoundUp: -2.3 gives -3, and 2.3 gives 2.
return HasFractionalPart(value) && value < 0 ? Math.Truncate(value) - 1 : Math.Truncate(value);
} // RoundDown() method


// 01-05-2012
public static double RoundFromZero( double value )
{
if( Double.IsNaN(value) )
   {
   return Double.NaN;
   } // if

// Moves away from zero only when a fraction exists: 2.3 gives 3, -2.3 gives -3, and -4.0 stays -4.
return HasFractionalPart(value) ?
   (value >= 0 ? Math.Truncate(value) + 1 : Math.Truncate(value) - 1) :
   Math.Truncate(value);
} // RoundFromZero() method


// 01-05-2012
public static double RoundToZero( double value )
{
if( Double.IsNaN(value) )
   {
   return Double.NaN;
   } // if

return Math.Truncate(value);
} // RoundToZero() method


// 01-05-2012
public static decimal RoundUp( decimal value )
{
return HasFractionalPart(value) && value > 0 ? Math.Truncate(value) + 1 : Math.Truncate(value);
} // RoundUp() method


// 01-05-2012
public static decimal RoundDown( decimal value )
{
return HasFractionalPart(value) && value < 0 ? Math.Truncate(value) - 1 : Math.Truncate(value);
} // RoundDown() method


// 01-05-2012
public static decimal RoundFromZero( decimal value )
{
return HasFractionalPart(value) ?
   (value >= 0 ? Math.Truncate(value) + 1 : Math.Truncate(value) - 1) :
   Math.Truncate(value);
} // RoundFromZero() method


// 01-05-2012
public static decimal RoundToZero( decimal value )
{
return Math.Truncate(value);
} // RoundToZero() method


// 14-07-2013     // 02-07-2013
public static double Sum( params double[] values )
{
double sum = 0;

// The lambda adds into the captured local, so an empty array sums to 0.
XHOps.ForEach( values, value => { sum += value; } );

return sum;
} // Sum() method


// 14-07-2013     // 02-07-2013
public static decimal Sum( params decimal[] values )
{
decimal sum = 0M;

XHOps.ForEach( values, value => { sum += value; } );

return sum;
} // Sum() method


// 01-05-2012     // 02-07-2012
public static double Avg( params double[] values )
{
XHArrayArgChecking.VerifyNotEmpty( values );

// Non-emptiness is checked first, so Length is never zero here; {1, 2, 6} gives 9 / 3 = 3.
return Sum(values) / values.Length;
} // Avg() method


// 02-07-2012
public static double Avg( double[] values, double[] weights )
{
XHArrayArgChecking.VerifyNotEmpty( values );
XHArrayArgChecking.VerifyNotEmpty( weights );

// Lengths must match, weights must be non-negative and their total nonzero; each breach throws an
// ArgumentException with no message.
if( values.Length != weights.Length )
   throw new ArgumentException();

double totalWeight = 0;

foreach( double weight in weights )
   {
   if( weight < 0 ) throw new ArgumentException();

   totalWeight += weight;
   } // foreach

if( totalWeight == 0 ) throw new ArgumentException();

double result = 0;

// The weights index starts at the array's lower bound and advances in step with the foreach over
// values.
int weightsIndex = weights.GetLowerBound( 0 );

// Each term is divided by the total as it is added: values {10, 20} with weights {1, 3} give
// 10*1/4 + 20*3/4 = 17.5.
foreach( double value in values )
   result += value * weights[weightsIndex++] / totalWeight;

return result;
} // Avg() method


// 01-05-2012     // 02-07-2012
public static decimal Avg( params decimal[] values )
{
XHArrayArgChecking.VerifyNotEmpty( values );

// The decimal sum is divided by the int count, which converts to decimal.
return Sum(values) / values.Length;
} // Avg() method


// 02-07-2012
public static decimal Avg( decimal[] values, decimal[] weights )
{
XHArrayArgChecking.VerifyNotEmpty( values );
XHArrayArgChecking.VerifyNotEmpty( weights );

if( values.Length != weights.Length )
   throw new ArgumentException();

decimal totalWeight = 0;

foreach( decimal weight in weights )
   {
   if( weight < 0 ) throw new ArgumentException();

   totalWeight += weight;
   } // foreach

if( totalWeight == 0 ) throw new ArgumentException();

decimal result = 0;

int weightsIndex = weights.GetLowerBound( 0 );

foreach( decimal value in values )
   result += value * weights[weightsIndex++] / totalWeight;

return result;
} // Avg() method

} // XHMath class

} // LorvoZo namespace
