/*
 * Routes every read and write of a shared field through Interlocked exchange or compare-exchange,
 * so each access is atomic and fenced. Write returns the value it stored, not the old one. Read
 * uses a compare-exchange whose comparand and replacement are equal, so the field never changes.
 * SubstituteXValue is a single compare-and-swap that returns what the field holds afterwards.
 */
using System;
using System.Threading;

namespace LorvoZo
{
// 17-07-2012
public static class XHInterlocked
{

#region Constructors

static XHInterlocked()
{
LorvoZo_Core.Access();
} // XHInterlocked() static constructor

#endregion

#region Write methods

// 17-07-2012
public static int Write( [XHVolatileAccess] ref int location, int value )
{
// The previous value is discarded and value is returned, so a call can be used like an assignment
// expression.
Interlocked.Exchange( ref location, value );
return value;
} // Write() method


// 17-07-2012
public static long Write( [XHVolatileAccess] ref long location, long value )
{
Interlocked.Exchange( ref location, value );
return value;
} // Write() method


// 03-08-2012
public static double Write( [XHVolatileAccess] ref double location, double value )
{
Interlocked.Exchange( ref location, value );
return value;
} // Write() method


// 03-08-2012
public static float Write( [XHVolatileAccess] ref float location, float value )
{
Interlocked.Exchange( ref location, value );
return value;
} // Write() method


// 17-07-2012
public static IntPtr Write( [XHVolatileAccess] ref IntPtr location, IntPtr value )
{
Interlocked.Exchange( ref location, value );
return value;
} // Write() method


// 03-08-2012
public static object Write( [XHVolatileAccess] ref object location, object value )
{
Interlocked.Exchange( ref location, value );
return value;
} // Write() method

#endregion

#region ReferenceExchange methods

// 17-07-2012
public static T NullExchange<T>( [XHVolatileAccess] ref T operand ) where T : class
{
// Returns the previous reference.
return Interlocked.Exchange( ref operand, (T)null );
} // NullExchange() method


// 17-07-2012
public static T DefaultExchange<T>( [XHVolatileAccess] ref T operand ) where T : class
{
// For a class T, default(T) is null, so this does the same as NullExchange.
return Interlocked.Exchange( ref operand, default(T) );
} // DefaultExchange() method

#endregion

#region Read and other methods

// 17-07-2012
public static T Read<T>( [XHVolatileAccess] ref T location ) where T : class
{
// Stores null only when the field is already null, so it reads the current reference without
// changing it.
return Interlocked.CompareExchange( ref location, (T)null, (T)null );
} // Read() method


// 17-07-2012
public static int Read( [XHVolatileAccess] ref int location )
{
// Same trick as the generic Read: zero replaces zero only.
return Interlocked.CompareExchange( ref location, 0, 0 );
} // Read() method


// 17-07-2012
public static T SubstituteIfNull<T>( [XHVolatileAccess] ref T operand, T subst ) where T : class
{
return SubstituteXValue( ref operand, null, subst );
} // SubstituteIfNull


// 03-08-2012
public static T SubstituteXValue<T>( [XHVolatileAccess] ref T operand, T xValue, T subst )
    where T : class
{
// Stores subst only if operand still refers to xValue; tmp receives the prior reference either
// way.
T tmp = Interlocked.CompareExchange( ref operand, subst, xValue );

// A different prior value means no swap, so it is returned. For example, SubstituteIfNull on a
// null field stores and returns subst, but on a field holding b it returns b and leaves the field
// alone.
return !ReferenceEquals(tmp, xValue) ? tmp : subst;
} // SubstituteXValue

#endregion

} // XHInterlocked class

} // LorvoZo namespace
