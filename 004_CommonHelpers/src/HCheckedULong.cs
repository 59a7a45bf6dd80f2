/*
 * Checked ulong arithmetic and long-to-ulong conversion; each result outside ulong range throws
 * OverflowException.
 */
using System;

namespace CommonHelpers
{
	[CLSCompliant(false)]
	public static class HCheckedULong
	{
		[CLSCompliant(false)]
		public static ulong CastFrom(long value)
		{
			// Any negative input, such as -1, throws OverflowException.
			return checked((ulong) value);
		}

		public static ulong Add(ulong m, ulong n)
		{
			return checked(m + n);
		}

		public static ulong Subtract(ulong m, ulong n)
		{
			return checked(m - n);
		}

		public static ulong Multiply(ulong m, ulong n)
		{
			return checked(m * n);
		}

		static HCheckedULong()
		{
			CommonHelpers_Core.Access();
		}
	}
}
