/*
 * Int arithmetic in unchecked context, so results beyond int range wrap around: Add(int.MaxValue,
 * 1) gives int.MinValue, and ChangeSign(int.MinValue) returns int.MinValue.
 */
using System;

namespace CommonHelpers
{
	public static class HUncheckedInt
	{
		[CLSCompliant(false)]
		public static int CastFrom(uint value)
		{
			return (int) value;
		}

		public static int Add(int m, int n)
		{
			return unchecked(m + n);
		}

		public static int Subtract(int m, int n)
		{
			return unchecked(m - n);
		}

		public static int Multiply(int m, int n)
		{
			return unchecked(m * n);
		}

		public static int Divide(int m, int n)
		{
			// Division by zero still throws DivideByZeroException; unchecked affects only
			// overflow.
			return unchecked(m / n);
		}

		public static int ChangeSign(int m)
		{
			return unchecked(0 - m);
		}

		static HUncheckedInt()
		{
			CommonHelpers_Core.Access();
		}
	}
}
