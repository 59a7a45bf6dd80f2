/*
 * Holds 1024-based size multiples and tests whether a value is zero or a power of two. The test
 * halves the value down to 1 and returns false as soon as a value above 1 is odd.
 */
using System;

namespace CommonHelpers
{
	public static class HBinExp
	{
		public const int Kilo = 1024;
		public const int Mega = 1024*1024;
		public const int Giga = 1024*1024*1024;
		public const long Tera = 1024L*1024*1024*1024;


		public static bool IsRegular(int value)
		{
			if(value < 0)
				return false;

			// Example: 12 halves to 6 and then 3, which is odd, so the result is false; 8 reaches
			// 1 and gives true; 0 skips the loop and gives true.
			for(int oddMultiplier = value; oddMultiplier > 1; oddMultiplier /= 2)
				if(oddMultiplier%2 != 0)
					return false;

			return true;
		}

		public static bool IsRegular(long value)
		{
			if(value < 0)
				return false;

			for(long oddMultiplier = value; oddMultiplier > 1; oddMultiplier /= 2)
				if(oddMultiplier%2 != 0)
					return false;

			return true;
		}

		[CLSCompliant(false)]
		public static bool IsRegular(uint value)
		{
			for(uint oddMultiplier = value; oddMultiplier > 1; oddMultiplier /= 2)
				if(oddMultiplier%2 != 0)
					return false;

			return true;
		}

		[CLSCompliant(false)]
		public static bool IsRegular(ulong value)
		{
			for(ulong oddMultiplier = value; oddMultiplier > 1; oddMultiplier /= 2)
				if(oddMultiplier%2 != 0)
					return false;

			return true;
		}

		static HBinExp()
		{
			CommonHelpers_Core.Access();
		}
	}
}
