/*
 * Long arithmetic in unchecked context, so out-of-range results wrap: Multiply(long.MaxValue, 2)
 * gives -2.
 */
using System;

namespace CommonHelpers
{
	public static class HUncheckedLong
	{
		[CLSCompliant(false)]
		public static long CastFrom(ulong value)
		{
			return (long) value;
		}

		public static long Add(long m, long n)
		{
			return unchecked(m + n);
		}

		public static long Subtract(long m, long n)
		{
			return unchecked(m - n);
		}

		public static long Multiply(long m, long n)
		{
			return unchecked(m * n);
		}

		public static long Divide(long m, long n)
		{
			// A zero divisor still throws DivideByZeroException, as unchecked covers only
			// overflow.
			return unchecked(m / n);
		}

		public static long ChangeSign(long m)
		{
			return unchecked(0 - m);
		}

		static HUncheckedLong()
		{
			CommonHelpers_Core.Access();
		}
	}
}
