/*
 * Uint arithmetic in unchecked context, where results wrap modulo 2^32.
 */
using System;

namespace CommonHelpers
{
	[CLSCompliant(false)]
	public static class HUncheckedUInt
	{
		[CLSCompliant(false)]
		public static uint CastFrom(int value)
		{
			return (uint) value;
		}

		public static uint Add(uint m, uint n)
		{
			return unchecked(m + n);
		}

		public static uint Subtract(uint m, uint n)
		{
			// Subtract(1, 2) wraps to uint.MaxValue instead of throwing.
			return unchecked(m - n);
		}

		public static uint Multiply(uint m, uint n)
		{
			return unchecked(m * n);
		}

		static HUncheckedUInt()
		{
			CommonHelpers_Core.Access();
		}
	}
}
