/*
 * Int arithmetic and uint-to-int conversion in checked context, so every result outside int range
 * throws OverflowException rather than wrapping.
 */
using System;

namespace CommonHelpers
{
	public static class HCheckedInt
	{
		[CLSCompliant(false)]
		public static int CastFrom(uint value)
		{
			return checked((int) value);
		}

		public static int Add(int m, int n)
		{
			return checked(m + n);
		}

		public static int Subtract(int m, int n)
		{
			return checked(m - n);
		}

		public static int Multiply(int m, int n)
		{
			return checked(m * n);
		}

		public static int Divide(int m, int n)
		{
			return checked(m / n);
		}

		public static int ChangeSign(int m)
		{
			// ChangeSign(int.MinValue) throws, since its negation exceeds int.MaxValue.
			return checked(0 - m);
		}

		static HCheckedInt()
		{
			CommonHelpers_Core.Access();
		}
	}
}
