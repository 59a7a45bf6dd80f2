/*
 * Argument guards for arrays. Each check either throws the ArgumentException built by
 * array_argcheck_errors or returns its input unchanged, so a call can wrap an argument inline. The
 * _PV forms report the fixed parameter name held in VN.
 */
using System;
using System.Runtime.CompilerServices;

namespace bratalio
{
public static class array_argcheck
{
	private const string VN = "value";

	[returns_source]
	public static T[] ZeroBased<T>(T[] array, string paramName)
	{
		if(array.GetLowerBound(0) != 0)
			throw array_argcheck_errors.ZERO_BASED_ARRAY_WAS_EXPECTED(paramName);

		return array;
	}

	[returns_source]
	public static Array ZeroBased(Array array, string paramName)
	{
		// Rank is checked first, so GetLowerBound(0) is only read on a one-dimensional array. A 2D
		// array fails with the single-dimension message rather than the zero-based one.
		if(Rank1Array(array, paramName).GetLowerBound(0) != 0)
			throw array_argcheck_errors.ZERO_BASED_ARRAY_WAS_EXPECTED(paramName);

		return array;
	}

	[returns_source]
	public static Array Rank1Array(Array array, string paramName)
	{
		if(array.Rank != 1)
			throw array_argcheck_errors.SINGLE_DIMENSION_ARRAY_WAS_EXPECTED(paramName);

		return array;
	}

	[returns_source]
	public static T[] NotEmpty<T>(T[] array, string paramName)
	{
		if(array.Length == 0)
			throw array_argcheck_errors.NONEMPTY_ARRAY_WAS_EXPECTED(paramName);

		return array;
	}

	[returns_source]
	public static Array NotEmpty<T>(Array array, string paramName)
	{
		// Rank 1 is enforced before GetLength(0) is read, so a 3x0 two-dimensional array fails the
		// rank check, not the emptiness check.
		if(Rank1Array(array, paramName).GetLength(0) <= 0)
			throw array_argcheck_errors.NONEMPTY_ARRAY_WAS_EXPECTED(paramName);

		return array;
	}

	[returns_source]
	public static T[] ZeroBased_PV<T>(T[] array) => ZeroBased(array, VN);

	[returns_source]
	public static Array ZeroBased_PV(Array array) => ZeroBased(array, VN);

	[returns_source]
	public static Array Rank1Array_PV(Array array) => Rank1Array(array, VN);

	[returns_source]
	public static T[] NotEmpty_PV<T>(T[] array) => NotEmpty(array, VN);

	[returns_source]
	public static Array NotEmpty_PV<T>(Array array) => NotEmpty<T>(array, VN);
}

}
