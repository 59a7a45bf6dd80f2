/*
 * Formats, splits and parses single bytes through static helpers. Formatting runs through
 * ToFixedWidthStrEx, which takes the invariant decimal text from ToNormalString and either pads it
 * on the left with spaces or zeros, or cuts it down behind an overflow character. Hex output goes
 * to Numeric.ToHexString. The arithmetic members split a byte into 4-bit halves and build
 * single-bit masks. The Parse and TryParse overloads forward to shared generic parsers with Byte
 * as the type argument: hex input to HHexParser, plain or provider-based input to HValueParser,
 * and anything with NumberStyles or an Invariant suffix to HNumParser.
 */
using System;
using System.Globalization;

namespace CommonHelpers
{
	public static class HByte
	{
		/// <summary>
		/// Three characters hold the widest decimal byte, 255, so at this width no byte needs the
		/// overflow path.
		/// </summary>
		public const Int32 StdMaxWidth = 3;

		#region ToString(..)

		/// <summary>
		/// Uses the general "G" format with invariant number info, so the result is plain digits
		/// such as "200" with no culture-specific characters; every fixed-width method starts from
		/// this text.
		/// </summary>
		public static String ToNormalString(Byte value)
		{
			return value.ToString(
				"G",
				NumberFormatInfo.InvariantInfo);
		}

		#region ToFixedWidthStr*(value, width = StdMaxWidth, ..)

		/// <summary>
		/// Space-padded variant: value 7 at the default width 3 gives "  7". See ToFixedWidthStrEx
		/// for the overflow rules.
		/// </summary>
		public static String ToFixedWidthStr(
			Byte value,
			Int32 width = StdMaxWidth,
			Char? overflowChar = '*')
		{
			return
				ToFixedWidthStrEx(
					value,
					width,
					overflowChar,
					padChar: ' ');
		}

		/// <summary>
		/// Zero-padded variant: value 7 at width 3 gives "007", and value 42 at width 2 gives "42"
		/// unchanged.
		/// </summary>
		public static String ToDigitalStr(
			Byte value,
			Int32 width = StdMaxWidth,
			Char? overflowChar = '*')
		{
			return
				ToFixedWidthStrEx(
					value,
					width,
					overflowChar,
					padChar: '0');
		}

		#endregion
		#region ToHexString(value, withPrefix ?= false)

		public static String ToHexString(Byte value)
		{
			return
				ToHexString(value, withPrefix: false);
		}

		/// <summary>
		/// Asks for two hex digits, which cover 0x00 through 0xFF; withPrefix is passed on
		/// unchanged.
		/// </summary>
		public static String ToHexString(Byte value, Boolean withPrefix)
		{
			return
				Numeric.ToHexString(value,
					2,
					withPrefix);
		}

		#endregion
		#endregion
		#region Arithmetic

		/// <summary>
		/// Shifting right by four keeps the upper nibble, so 0xAB gives 0x0A. The result is at most
		/// 15, so the checked cast cannot throw.
		/// </summary>
		public static Byte HighPart(Byte value)
		{
			return
				checked((Byte)(value >> 4));
		}

		/// <summary>
		/// Masking with 0x0F keeps the lower nibble, so 0xAB gives 0x0B.
		/// </summary>
		public static Byte LowPart(Byte value)
		{
			return
				checked((Byte)(value & 0x0F));
		}

		/// <summary>
		/// Builds a mask with only bit bitNo set: Flag(3) is 0x08 and Flag(7) is 0x80.
		/// </summary>
		public static Byte Flag(Int32 bitNo)
		{
			// Bit numbers that the range check refuses throw ArgumentOutOfRangeException before
			// any shift. Without the check, 1 << 8 is 256, and the checked cast would raise
			// OverflowException instead.
			if (!HOps.IsBetween(bitNo, 0, 7))
				throw new ArgumentOutOfRangeException();

			return
				checked((Byte)(1 << bitNo));
		}

		#endregion
		#region Static initializer

		/// <summary>
		/// Runs once, before the first use of any HByte member, so CommonHelpers_Core.Access is
		/// called before any formatting or parsing.
		/// </summary>
		static HByte()
		{
			CommonHelpers_Core.Access();
		}

		#endregion
		#region Workers

		/// <summary>
		/// Shared worker for the fixed-width formatters. A width of zero or less throws
		/// ArgumentOutOfRangeException before any formatting.
		/// </summary>
		public static String ToFixedWidthStrEx(
			Byte value,
			Int32 width,
			Char? overflowChar,
			Char padChar)
		{
			//precondition
			if (width <= 0)
				throw new ArgumentOutOfRangeException();
			//let's go
			var str = ToNormalString(value);
			// Text that fits exactly is returned as it is. Over-long text is also returned as it
			// is when no overflow character is given, so the result can be longer than width:
			// value 200 at width 2 gives "200".
			if (str.Length == width || (str.Length > width && overflowChar == null))
				return
					str;
			// Over-long text keeps its last width-1 digits behind the overflow character: value
			// 200 at width 2 gives "*0", and at width 1 only "*". Shorter text is padded on the
			// left with padChar up to width.
			return
				(str.Length > width) ?
					overflowChar + (width > 1 ? str.Substring(str.Length - width + 1) : "") :
					str
					.PadLeft(width, padChar);
		}

		#endregion
		#region Parsing
		#region ..Hex..

		#region HexParse(..)

		/// <summary>
		/// Hex parsing forwards to HHexParser with Byte as the type argument; the def and options
		/// arguments are passed on untouched.
		/// </summary>
		public static Byte HexParse(String src)
		{
			return
				HHexParser.Parse<Byte>(src);
		}

		public static Byte HexParse(String src, Byte def)
		{
			return
				HHexParser.Parse<Byte>(src, def);
		}

		public static Byte HexParse(String src, HHexParseOptions options)
		{
			return
				HHexParser.Parse<Byte>(src, options);
		}

		public static Byte HexParse(String src, HHexParseOptions options, Byte def)
		{
			return
				HHexParser.Parse<Byte>(src, options, def);
		}

		#endregion
		#region HexTryParse(..)

		/// <summary>
		/// Each TryHexParse overload returns success as a Boolean. The variants with an
		/// HParseValueException out parameter also hand back the parser's exception object.
		/// </summary>
		public static Boolean TryHexParse(String src, out Byte dst)
		{
			return
				HHexParser.TryParse<Byte>(src, out dst);
		}

		public static Boolean TryHexParse(String src, Byte def, out Byte dst)
		{
			return
				HHexParser.TryParse<Byte>(src, def, out dst);
		}

		public static Boolean TryHexParse(String src, out Byte dst, out HParseValueException e)
		{
			return
				HHexParser.TryParse<Byte>(src, out dst, out e);
		}

		public static Boolean TryHexParse(String src, Byte def, out Byte dst, out HParseValueException e)
		{
			return
				HHexParser.TryParse<Byte>(src, def, out dst, out e);
		}

		public static Boolean TryHexParse(String src, HHexParseOptions options, out Byte dst)
		{
			return
				HHexParser.TryParse<Byte>(src, options, out dst);
		}

		public static Boolean TryHexParse(String src, HHexParseOptions options, Byte def, out Byte dst)
		{
			return
				HHexParser.TryParse<Byte>(src, options, def, out dst);
		}

		public static Boolean TryHexParse(String src, HHexParseOptions options, out Byte dst, out HParseValueException e)
		{
			return
				HHexParser.TryParse<Byte>(src, options, out dst, out e);
		}

		public static Boolean TryHexParse(String src, HHexParseOptions options, Byte def, out Byte dst, out HParseValueException e)
		{
			return
				HHexParser.TryParse<Byte>(src, options, def, out dst, out e);
		}
		
		#endregion
		#endregion
		#region ..Common
		#region Parse(..)

		/// <summary>
		/// Overloads without NumberStyles go to HValueParser and those with NumberStyles go to
		/// HNumParser, with the arguments kept in the order given.
		/// </summary>
		public static Byte Parse(String src)
		{
			return
				HValueParser.Parse<Byte>(src);
		}

		public static Byte Parse(String src, Byte def)
		{
			return
				HValueParser.Parse<Byte>(src, def);
		}

		public static Byte Parse(String src, NumberStyles styles)
		{
			return
				HNumParser.Parse<Byte>(src, styles);
		}

		public static Byte Parse(String src, NumberStyles styles, Byte def)
		{
			return
				HNumParser.Parse<Byte>(src, styles, def);
		}

		public static Byte Parse(String src, IFormatProvider provider)
		{
			return
				HValueParser.Parse<Byte>(src, provider);
		}

		public static Byte Parse(String src, IFormatProvider provider, Byte def)
		{
			return
				HValueParser.Parse<Byte>(src, provider, def);
		}

		public static Byte Parse(String src, NumberStyles styles, IFormatProvider provider)
		{
			return
				HNumParser.Parse<Byte>(src, styles, provider);
		}

		public static Byte Parse(String src, NumberStyles styles, IFormatProvider provider, Byte def)
		{
			return
				HNumParser.Parse<Byte>(src, styles, provider, def);
		}

		/// <summary>
		/// Invariant overloads take no provider and call HNumParser's ParseInvariant members.
		/// </summary>
		public static Byte ParseInvariant(String src)
		{
			return
				HNumParser.ParseInvariant<Byte>(src);
		}

		public static Byte ParseInvariant(String src, Byte def)
		{
			return
				HNumParser.ParseInvariant<Byte>(src, def);
		}

		public static Byte ParseInvariant(String src, NumberStyles styles)
		{
			return
				HNumParser.ParseInvariant<Byte>(src, styles);
		}

		public static Byte ParseInvariant(String src, NumberStyles styles, Byte def)
		{
			return
				HNumParser.ParseInvariant<Byte>(src, styles, def);
		}
		
		#endregion
		#region TryParse(..)

		/// <summary>
		/// TryParse uses the same routing as Parse: plain and provider-only overloads go to
		/// HValueParser, and NumberStyles overloads go to HNumParser.
		/// </summary>
		public static Boolean TryParse(String src, out Byte dst)
		{
			return
				HValueParser.TryParse<Byte>(src, out dst);
		}

		public static Boolean TryParse(String src, Byte def, out Byte dst)
		{
			return
				HValueParser.TryParse<Byte>(src, def, out dst);
		}

		public static Boolean TryParse(String src, NumberStyles styles, out Byte dst)
		{
			return
				HNumParser.TryParse<Byte>(src, styles, out dst);
		}

		public static Boolean TryParse(String src, NumberStyles styles, Byte def, out Byte dst)
		{
			return
				HNumParser.TryParse<Byte>(src, styles, def, out dst);
		}

		public static Boolean TryParse(String src, IFormatProvider provider, out Byte dst)
		{
			return
				HValueParser.TryParse<Byte>(src, provider, out dst);
		}

		public static Boolean TryParse(String src, IFormatProvider provider, Byte def, out Byte dst)
		{
			return
				HValueParser.TryParse<Byte>(src, provider, def, out dst);
		}

		public static Boolean TryParse(String src, NumberStyles styles, IFormatProvider provider, out Byte dst)
		{
			return
				HNumParser.TryParse<Byte>(src, styles, provider, out dst);
		}

		public static Boolean TryParse(String src, NumberStyles styles, IFormatProvider provider, Byte def, out Byte dst)
		{
			return
				HNumParser.TryParse<Byte>(src, styles, provider, def, out dst);
		}

		public static Boolean TryParseInvariant(String src, out Byte dst)
		{
			return
				HNumParser.TryParseInvariant<Byte>(src, out dst);
		}

		public static Boolean TryParseInvariant(String src, Byte def, out Byte dst)
		{
			return
				HNumParser.TryParseInvariant<Byte>(src, def, out dst);
		}

		public static Boolean TryParseInvariant(String src, NumberStyles styles, out Byte dst)
		{
			return
				HNumParser.TryParseInvariant<Byte>(src, styles, out dst);
		}

		public static Boolean TryParseInvariant(String src, NumberStyles styles, Byte def, out Byte dst)
		{
			return
				HNumParser.TryParseInvariant<Byte>(src, styles, def, out dst);
		}

		/// <summary>
		/// The same routing repeats from here, with an extra HParseValueException out parameter
		/// that carries the parser's exception object.
		/// </summary>
		public static Boolean TryParse(String src, out Byte dst, out HParseValueException e)
		{
			return
				HValueParser.TryParse<Byte>(src, out dst, out e);
		}

		public static Boolean TryParse(String src, Byte def, out Byte dst, out HParseValueException e)
		{
			return
				HValueParser.TryParse<Byte>(src, def, out dst, out e);
		}

		public static Boolean TryParse(String src, NumberStyles styles, out Byte dst, out HParseValueException e)
		{
			return
				HNumParser.TryParse<Byte>(src, styles, out dst, out e);
		}

		public static Boolean TryParse(String src, NumberStyles styles, Byte def, out Byte dst, out HParseValueException e)
		{
			return
				HNumParser.TryParse<Byte>(src, styles, def, out dst, out e);
		}

		public static Boolean TryParse(String src, IFormatProvider provider, out Byte dst, out HParseValueException e)
		{
			return
				HValueParser.TryParse<Byte>(src, provider, out dst, out e);
		}

		public static Boolean TryParse(String src, IFormatProvider provider, Byte def, out Byte dst, out HParseValueException e)
		{
			return
				HValueParser.TryParse<Byte>(src, provider, def, out dst, out e);
		}

		public static Boolean TryParse(String src, NumberStyles styles, IFormatProvider provider, out Byte dst, out HParseValueException e)
		{
			return
				HNumParser.TryParse<Byte>(src, styles, provider, out dst, out e);
		}

		public static Boolean TryParse(String src, NumberStyles styles, IFormatProvider provider, Byte def, out Byte dst, out HParseValueException e)
		{
			return
				HNumParser.TryParse<Byte>(src, styles, provider, def, out dst, out e);
		}

		public static Boolean TryParseInvariant(String src, out Byte dst, out HParseValueException e)
		{
			return
				HNumParser.TryParseInvariant<Byte>(src, out dst, out e);
		}

		public static Boolean TryParseInvariant(String src, Byte def, out Byte dst, out HParseValueException e)
		{
			return
				HNumParser.TryParseInvariant<Byte>(src, def, out dst, out e);
		}

		public static Boolean TryParseInvariant(String src, NumberStyles styles, out Byte dst, out HParseValueException e)
		{
			return
				HNumParser.TryParseInvariant<Byte>(src, styles, out dst, out e);
		}

		public static Boolean TryParseInvariant(String src, NumberStyles styles, Byte def, out Byte dst, out HParseValueException e)
		{
			return
				HNumParser.TryParseInvariant<Byte>(src, styles, def, out dst, out e);
		}

		#endregion
		#endregion 
		#endregion
	}
}
