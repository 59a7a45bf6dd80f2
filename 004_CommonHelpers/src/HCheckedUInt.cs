/*
 * Checked uint arithmetic and int-to-uint conversion; each result outside uint range throws
 * OverflowException.
 */
using System;

namespace CommonHelpers
{
	[CLSCompliant(false)]
	public static class HCheckedUInt
	{
		[CLSCompliant(false)]
		public static uint CastFrom(int value)
		{
			return checked((uint) value);
		}

		public static uint Add(uint m, uint n)
		{
			return checked(m + n);
		}

		public static uint Subtract(uint m, uint n)
		{
			// Subtracting a larger value, as in Subtract(1, 2), throws rather than wrapping.
			return checked(m - n);
		}

		public static uint Multiply(uint m, uint n)
		{
			return checked(m * n);
		}

		static HCheckedUInt()
		{
			CommonHelpers_Core.Access();
		}
	}
}
