/*
 * Writes a value to a shared location with volatile semantics and hands back the value written, so
 * an assignment and a test can share one expression. Write stores a given value, SetTrue stores
 * true, and Reset stores false, zero or null. Booleans and references go through Volatile.Write,
 * the numeric types through Thread.VolatileWrite. The returned value is always the method's own
 * argument or constant; the location is not read again, so a write by another thread right
 * afterwards is not reflected.
 */
using System;
using System.Threading;

//*************************************************************************************************************

namespace bratalio
{
	//*********************************************************************************************************
	//*********************************************************************************************************

	public static class volat
	{
	//*********************************************************************************************************
	//*********************************************************************************************************

	#region Write

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_target]
	public static bool Write([volatile_access] ref bool location, bool value)
	{
		// Thread.VolatileWrite has no bool overload, so booleans use Volatile.Write.
		Volatile.Write(ref location, value);
		// E.g. if(volat.Write(ref flag, ready)) tests the same value that was just stored.
		return value;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_true]
	public static bool SetTrue([volatile_access] ref bool location)
	{
		// Always returns true, so it can serve as a set-and-continue condition.
		Volatile.Write(ref location, true);
		return true;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_false]
	public static bool Reset([volatile_access, reset] ref bool location)
	{
		// Returns false, matching the cleared flag.
		Volatile.Write(ref location, false);
		return false;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_target]
	public static int Write([volatile_access] ref int location, int value)
	{
		// Thread.VolatileWrite has an overload for each numeric type below, with nint and nuint
		// handled through their IntPtr and UIntPtr forms.
		Thread.VolatileWrite(ref location, value);
		return value;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_zero]
	public static int Reset([volatile_access, reset] ref int location)
	{
		// The literal 0 converts to each numeric type, so every Reset overload writes that type's
		// zero and returns it.
		Thread.VolatileWrite(ref location, 0);
		return 0;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_target]
	public static uint Write([volatile_access] ref uint location, uint value)
	{
		// Signed and unsigned types of each width have separate overloads, so the ref must match
		// the field's exact type; a ref to a uint field picks this one.
		Thread.VolatileWrite(ref location, value);
		return value;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_zero]
	public static uint Reset([volatile_access, reset] ref uint location)
	{
		Thread.VolatileWrite(ref location, 0);
		return 0;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_target]
	public static short Write([volatile_access] ref short location, short value)
	{
		Thread.VolatileWrite(ref location, value);
		return value;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_zero]
	public static short Reset([volatile_access, reset] ref short location)
	{
		Thread.VolatileWrite(ref location, 0);
		return 0;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_target]
	public static ushort Write([volatile_access] ref ushort location, ushort value)
	{
		Thread.VolatileWrite(ref location, value);
		return value;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_zero]
	public static ushort Reset([volatile_access, reset] ref ushort location)
	{
		Thread.VolatileWrite(ref location, 0);
		return 0;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_target]
	public static long Write([volatile_access] ref long location, long value)
	{
		// A long goes through a single VolatileWrite call, the same path as the smaller types.
		Thread.VolatileWrite(ref location, value);
		return value;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_zero]
	public static long Reset([volatile_access, reset] ref long location)
	{
		Thread.VolatileWrite(ref location, 0);
		return 0;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_target]
	public static ulong Write([volatile_access] ref ulong location, ulong value)
	{
		Thread.VolatileWrite(ref location, value);
		return value;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_zero]
	public static ulong Reset([volatile_access, reset] ref ulong location)
	{
		Thread.VolatileWrite(ref location, 0);
		return 0;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_target]
	public static byte Write([volatile_access] ref byte location, byte value)
	{
		Thread.VolatileWrite(ref location, value);
		return value;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_zero]
	public static byte Reset([volatile_access, reset] ref byte location)
	{
		Thread.VolatileWrite(ref location, 0);
		return 0;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_target]
	public static sbyte Write([volatile_access] ref sbyte location, sbyte value)
	{
		Thread.VolatileWrite(ref location, value);
		return value;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_zero]
	public static sbyte Reset([volatile_access, reset] ref sbyte location)
	{
		Thread.VolatileWrite(ref location, 0);
		return 0;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_target]
	public static double Write([volatile_access] ref double location, double value)
	{
		Thread.VolatileWrite(ref location, value);
		return value;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_zero]
	public static double Reset([volatile_access, reset] ref double location)
	{
		// The int literal converts to positive 0.0, so this Reset never writes negative zero.
		Thread.VolatileWrite(ref location, 0);
		return 0;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_target]
	public static float Write([volatile_access] ref float location, float value)
	{
		Thread.VolatileWrite(ref location, value);
		return value;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_zero]
	public static float Reset([volatile_access, reset] ref float location)
	{
		Thread.VolatileWrite(ref location, 0);
		return 0;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_target]
	public static nint Write([volatile_access] ref nint location, nint value)
	{
		// nint has the platform's native width and is written through the IntPtr overload.
		Thread.VolatileWrite(ref location, value);
		return value;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_zero]
	public static nint Reset([volatile_access, reset] ref nint location)
	{
		Thread.VolatileWrite(ref location, 0);
		return 0;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_target]
	public static nuint Write([volatile_access] ref nuint location, nuint value)
	{
		Thread.VolatileWrite(ref location, value);
		return value;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_zero]
	public static nuint Reset([volatile_access, reset] ref nuint location)
	{
		Thread.VolatileWrite(ref location, 0);
		return 0;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_target]
	public static T Write<T>([volatile_access] ref T location, T value)
		where T: class
	{
		// Volatile.Write<T> only accepts reference types, which is why T is constrained to class;
		// Thread.VolatileWrite has no generic ref T form.
		Volatile.Write(ref location, value);
		return value;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_target]
	public static T WriteN<T>([volatile_access] ref T location, T value)
		where T: class
	{
		// WriteN has the same body and result as Write<T>.
		Volatile.Write(ref location, value);
		return value;
	}

	//********************************************************************
	/// <returns>Read of <paramref name="location"/>.</returns>
	[returns_null]
	public static T Reset<T>([volatile_access, reset] ref T location)
		where T: class
	{
		// The cast picks the T form of Volatile.Write for the null literal.
		Volatile.Write(ref location, (T)null);
		return null;
	}

	#endregion
	//********************************************************************
	}

	//*********************************************************************************************************
	//*********************************************************************************************************
}
