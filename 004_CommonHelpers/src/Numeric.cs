/*
 * Formats an integral value as uppercase hexadecimal with a minimum digit count of width and an
 * optional 0x prefix: 255 with width 4 and the prefix gives 0x00FF.
 */
using System;

namespace CommonHelpers
{
	static class Numeric
	{
		public static string ToHexString(object value, int width)
		{
			return ToHexString(value, width, false);
		}

		public static string ToHexString(object value, int width, bool withPrefix)
		{
			return String.Format("{0}{1:X" + HInt32.ToNormalString(width) + "}", withPrefix ? "0x" : "", value);
		}
	}
}
