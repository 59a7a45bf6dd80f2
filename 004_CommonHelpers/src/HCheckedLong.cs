/*
 * Long arithmetic and ulong-to-long conversion in checked context; a result outside long range
 * throws OverflowException, as does CastFrom above long.MaxValue.
 */
using System;

namespace CommonHelpers
{
	public static class HCheckedLong
	{
		[CLSCompliant(false)]
		public static long CastFrom(ulong value)
		{
			return checked((long) value);
		}

		public static long Add(long m, long n)
		{
			return checked(m + n);
		}

		public static long Subtract(long m, long n)
		{
			return checked(m - n);
		}

		public static long Multiply(long m, long n)
		{
			return checked(m * n);
		}

		public static long Divide(long m, long n)
		{
			return checked(m / n);
		}

		public static long ChangeSign(long m)
		{
			// Negating long.MinValue throws, because its positive counterpart exceeds
			// long.MaxValue.
			return checked(0 - m);
		}

		static HCheckedLong()
		{
			CommonHelpers_Core.Access();
		}
	}
}
