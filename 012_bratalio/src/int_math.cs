/*
 * Small integer helpers for parity, sign, clamping, rounded and ceiling division, powers and array
 * aggregates.
 */
using System;
using System.Linq;

namespace bratalio
{
	#region int_math
	public static class int_math
	{
		public static bool IsOdd(int n)
		{
			// Two's complement keeps the low bit set for negative odd numbers, so -3 & 1 = 1 and
			// -3 counts as odd.
			return (n & 1) == 1;
		}

		public static bool IsEven(int n)
		{
			return (n & 1) == 0;
		}

		public static int Sign(int n)
		{
			return Math.Sign(n);
		}

		public static bool HaveSameSign(int m, int n)
		{
			return Math.Sign(m) == Math.Sign(n);
		}

		public static int ConfinePositiveOrZero(int n)
		{
			return Math.Sign(n) >= 0 ? n : 0;
		}

		public static int ConfineNegativeOrZero(int n)
		{
			return Math.Sign(n) <= 0 ? n : 0;
		}

		[CLSCompliant(false)]
		public static int ConfinePositiveOrZero(ref int n)
		{
			return n = Math.Sign(n) >= 0 ? n : 0;
		}

		[CLSCompliant(false)]
		public static int ConfineNegativeOrZero(ref int n)
		{
			return n = Math.Sign(n) <= 0 ? n : 0;
		}

		/// <summary>
		/// Max is applied last, so when min &gt; max the result is always max.
		/// </summary>
		public static int Confine(int n, int min, int max)
		{
			return Math.Min(Math.Max(n, min), max);
		}

		[CLSCompliant(false)]
		public static int Confine(ref int n, int min, int max)
		{
			return n = Math.Min(Math.Max(n, min), max);
		}

		public static int UpConfine(ref int n, int max)
		{
			return n = Math.Min(n, max);
		}

		public static int DownConfine(ref int n, int min)
		{
			return n = Math.Max(n, min);
		}

		/// <summary>
		/// Adding half the divisor rounds to nearest for non-negative operands. For example, (7 +
		/// 1) / 2 = 4, and a zero n throws DivideByZeroException.
		/// </summary>
		public static int RoundDiv(int m, int n)
		{
			return (m + n / 2) / n;
		}

		/// <summary>
		/// Ceiling division for positive operands, for example (7 + 3 - 1) / 3 = 3.
		/// </summary>
		public static int UpperDiv(int m, int n)
		{
			return (m + n - 1) / n;
		}

		public static int Power(int m, int n)
		{
			// The shift count is masked to its low five bits, so Power(2, 32) gives 1. In the loop
			// below, any n <= 0 also gives 1.
			if( m == 2 ) {
				return 1 << n;
			}

			var result = 1;

			for( var i = 0; i < n; ++i ) {
				result *= m;
			}

			return result;
		}

		/// <summary>
		/// LINQ Min throws InvalidOperationException for an empty array.
		/// </summary>
		public static int Min(params int[] values)
		{
			return values.Min();
		}

		public static int Sum(params int[] values)
		{
			return values.Sum();
		}

		/// <summary>
		/// An empty array gives 0 thanks to the divisor guard, and the division truncates toward
		/// zero.
		/// </summary>
		public static int Avg(params int[] values)
		{
			return Sum(values) / (values.Length != 0 ? values.Length : 1);
		}
	}
	#endregion
}
