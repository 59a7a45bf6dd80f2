/*
 * Ulong arithmetic in unchecked context, where results wrap modulo 2^64.
 */
using System;

namespace CommonHelpers
{
	[CLSCompliant(false)]
	public static class HUncheckedULong
	{
		[CLSCompliant(false)]
		public static ulong CastFrom(long value)
		{
			return (ulong) value;
		}

		public static ulong Add(ulong m, ulong n)
		{
			return unchecked(m + n);
		}

		public static ulong Subtract(ulong m, ulong n)
		{
			// Subtract(0, 1) wraps to ulong.MaxValue rather than throwing.
			return unchecked(m - n);
		}

		public static ulong Multiply(ulong m, ulong n)
		{
			return unchecked(m * n);
		}

		static HUncheckedULong()
		{
			CommonHelpers_Core.Access();
		}
	}
}
