/*
 * Formats a value as uppercase hexadecimal of a fixed width, dropping high digits or padding with
 * leading zeros, and can add a 0x prefix.
 */
namespace bratalio
{
	#region hex
	public static partial class hex
	{
		public static string Format(object value, [positive] int width)
		{
			return Format(value, width, withPrefix:false);
		}

		public static string Format(object value, [positive] int width, bool withPrefix)
		{
			enforce.require(value is not null, () => value);
			enforce.nonothrow(width, iif(withPrefix, it => it >= 3, it => it >= 1), () => width);

			var result = "{0:X}".formatx(casting.value_of(value));
			var resultLength = result.Length;

			// Only the lowest width digits are kept. For example, 0x12345 at width 4 gives "2345"
			// and 0xAB at width 4 gives "00AB". The prefix is added outside the width, so with
			// withPrefix the second case becomes "0x00AB".
			if( resultLength > width ) {
				result = result.Substring(resultLength - width);
			} else {
				result = "0".repeated(width - resultLength) + result;
			}

			return result.iif(withPrefix, it => "0x" + it, it => it);
		}
	}
	#endregion
}
