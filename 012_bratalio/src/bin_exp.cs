/*
 * Binary size constants and power-of-two tests for four integer widths.
 */
using System;

namespace bratalio
{
	#region bin_exp
	public static class bin_exp
	{
		public const int Kilo = 0x400;
		public const int Mega = 0x10_0000;
		public const int Giga = 0x4000_0000;
		public const long Tera = 0x100_0000_0000;

		/// <summary>
		/// value &amp; (value - 1) clears the lowest set bit, so it is zero only for zero or a
		/// power of two, and zero is excluded explicitly. For example, 8 &amp; 7 = 0 gives true,
		/// while 6 &amp; 5 = 4 gives false. The value == 1 branch is already covered by the bit
		/// test. int.MinValue also passes, since only its sign bit is set.
		/// </summary>
		public static bool IsRegular(int value)
		{
			return false                                       //
			       || (value == 1) //
			       || (0 == (value & (value - 1)) && value != 0)    //
				;
		}

		public static bool IsRegular(long value)
		{
			return false                                       //
			       || (value == 1) //
			       || (0 == (value & (value - 1)) && value != 0)    //
				;
		}

		[CLSCompliant(false)]
		public static bool IsRegular(uint value)
		{
			return false                                       //
			       || (value == 1) //
			       || (0 == (value & (value - 1)) && value != 0)    //
				;
		}

		[CLSCompliant(false)]
		public static bool IsRegular(ulong value)
		{
			return false                                       //
			       || (value == 1) //
			       || (0 == (value & (value - 1)) && value != 0)    //
				;
		}
	}
	#endregion
}
