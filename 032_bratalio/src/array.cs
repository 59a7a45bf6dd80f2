/*
 * Defines an element-not-found exception with its factory helpers, plus array helpers that wrap
 * one optional value into an array and test membership. Every Contains overload first passes the
 * array through array_argcheck.ZeroBased. A non-zero-based array is therefore rejected with
 * ArgumentException before Array.IndexOf runs, and so is a multidimensional one for the Array
 * overloads. A -1 result from IndexOf then becomes false.
 */
using System;

namespace bratalio
{
public class EElementNotFound: Exception
{
	#region Constructors

	public EElementNotFound() {}

	public EElementNotFound(string message): base(message.TXT()) {}

	public EElementNotFound(string message, Exception innerException): base(message.TXT(), innerException) {}

	#endregion
}

public static class e_element_not_found
{
	public static EElementNotFound New(string messageFmt, params object[] args) => e_impl<EElementNotFound>.New(messageFmt, args);

	public static EElementNotFound New(Exception error) => e_impl<EElementNotFound>.New(error);
}

public static class array
{
	/// <summary>
	/// Turns an IndexOf-style result into a checked index. Any negative value, such as the -1 that
	/// Array.IndexOf returns on a miss, throws EElementNotFound through its parameterless
	/// constructor. Zero or more is returned unchanged.
	/// </summary>
	public static int VerifyIndexOfResult(int idx)
	{
		if(idx < 0)
			throw new EElementNotFound();

		return idx;
	}

	/// <summary>
	/// The class constraint makes null the missing-value marker: FromSingleValueOrNull(x) gives a
	/// one-element array {x}, and FromSingleValueOrNull(null) gives null. The OrEmpty variant
	/// returns a fresh zero-length array instead of null.
	/// </summary>
	public static T[] FromSingleValueOrNull<T>(T value) where T: class => value is not null ? new T[] {value} : null;

	public static T[] FromSingleValueOrEmpty<T>(T value) where T: class => value is not null ? new T[] {value} : new T[0];

	/// <summary>
	/// The NV variants apply the same rule to nullable value types, testing HasValue instead of a
	/// null reference.
	/// </summary>
	public static T[] FromSingleValueOrNullNV<T>(T? value) where T: struct => value.HasValue ? new T[] {value.Value} : null;

	public static T[] FromSingleValueOrEmptyNV<T>(T? value) where T: struct => value.HasValue ? new T[] {value.Value} : new T[0];

	public static bool Contains<T>(T[] array, T value)
	{
		array_argcheck.ZeroBased(array, "array");
		
		// The search is linear, so the array need not be sorted.
		return Array.IndexOf(array, value) >= 0;
	}

	public static bool Contains<T>(T[] array, T value, int startIndex)
	{
		array_argcheck.ZeroBased(array, "array");
		
		// Searches from startIndex to the end.
		return Array.IndexOf(array, value, startIndex) >= 0;
	}

	/// <summary>
	/// startIndex and count bound the searched window; Array.IndexOf itself throws
	/// ArgumentOutOfRangeException when they fall outside the array.
	/// </summary>
	public static bool Contains<T>(T[] array, T value, int startIndex, int count)
	{
		array_argcheck.ZeroBased(array, "array");
		
		return Array.IndexOf(array, value, startIndex, count) >= 0;
	}

	/// <summary>
	/// Non-generic form for any System.Array. ZeroBased(Array) also demands rank 1, which
	/// Array.IndexOf requires as well.
	/// </summary>
	public static bool Contains_O(Array array, object value)
	{
		array_argcheck.ZeroBased(array, "array");
		
		// The search is linear, so the array need not be sorted.
		return Array.IndexOf(array, value) >= 0;
	}

	public static bool Contains_O(Array array, object value, int startIndex)
	{
		array_argcheck.ZeroBased(array, "array");
		
		return Array.IndexOf(array, value, startIndex) >= 0;
	}

	public static bool Contains_O(Array array, object value, int startIndex, int count)
	{
		array_argcheck.ZeroBased(array, "array");
		
		return Array.IndexOf(array, value, startIndex, count) >= 0;
	}
}

}
