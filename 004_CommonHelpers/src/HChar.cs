/*
 * Classifies characters and parses them from strings, with parsing forwarded to HValueParser using
 * Char as the type argument. The letter checks choose a rule by culture. IsNativeLetterX gives a
 * three-way answer, StrictIsNativeLetter turns an unknown culture into an exception, and
 * IsNativeLetter turns that exception into false, which IsNativeOrEnglishLetter combines with the
 * ASCII letter test.
 */
using System;
using System.Globalization;

namespace CommonHelpers
{
	public static class HChar
	{
		const Char min_digit_value = '0';
		const Char max_digit_value = '9';

		#region Static initializer

		/// <summary>
		/// Makes sure CommonHelpers_Core.Access runs before any HChar member is used.
		/// </summary>
		static HChar()
		{
			CommonHelpers_Core.Access();
		}

		#endregion
		#region Parsing
		
		#region Parse(..)

		public static Char Parse(string src)
		{
			return HValueParser.Parse<Char>(src);
		}

		public static Char Parse(string src, Char def)
		{
			return HValueParser.Parse<Char>(src, def);
		}

		#endregion
		#region TryParse(..)

		public static Boolean TryParse(String src, out Char dst)
		{
			return
				HValueParser.TryParse<Char>(src, out dst);
		}

		public static Boolean TryParse(String src, Char def, out Char dst)
		{
			return
				HValueParser.TryParse<Char>(src, def, out dst);
		}

		public static Boolean TryParse(String src, out Char dst, out HParseValueException e)
		{
			return
				HValueParser.TryParse<Char>(src, out dst, out e);
		}

		public static Boolean TryParse(String src, Char def, out Char dst, out HParseValueException e)
		{
			return
				HValueParser.TryParse<Char>(src, def, out dst, out e);
		}

		#endregion
		#endregion
		#region Character types
		#region Public interface

		/// <summary>
		/// Indicates whether a specified character is in the range U0030 through U0039 (decimal).
		/// </summary>
		public static Boolean IsDecimalDigit(Char ch)
		{
			return HOps.IsBetween(ch, min_digit_value, max_digit_value);
		}

		/// <summary>
		/// Indicates whether a specified character is in the range U0030 through U0039 (decimal),
		/// or U0061 through U0066 (hexadecimal), or U0041 through U0046 (hexadecimal).
		/// </summary>
		public static Boolean IsHexDigit(Char ch)
		{
			return
				IsDecimalDigit(ch) ||
				HOps.IsBetween(ch, 'a', 'f') ||
				HOps.IsBetween(ch, 'A', 'F');
		}

		#region IsEnglishLetter(ch)

		/// <summary>
		/// <see cref="HAscii.IsLetter(Char)"/>
		/// </summary>
		public static Boolean IsEnglishLetter(this Char ch)
		{
			return HAscii.IsLetter(ch);
		}

		#endregion
		#region IsNativeLetter(..)

		public static Boolean IsNativeLetter(Char ch)
		{
			return
				IsNativeLetter(ch, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// A NotSupportedException from the strict check becomes false, so under a culture with no
		/// rule no character counts as a native letter.
		/// </summary>
		public static Boolean IsNativeLetter(Char ch, [HOptional] CultureInfo culture)
		{
			try
			{
				return
					StrictIsNativeLetter(ch, culture);
			}
			catch (NotSupportedException)
			{
				return false;
			}
		}

		[HStrictResult]
		public static Boolean StrictIsNativeLetter(Char ch)
		{
			return
				StrictIsNativeLetter(ch, CultureInfo.CurrentCulture);
		}

		[HStrictResult]
		public static Boolean StrictIsNativeLetter(Char ch, [HOptional] CultureInfo culture)
		{
			// A null result means IsNativeLetterX has no rule for this culture, and that is the
			// only case that throws.
			var x = IsNativeLetterX(ch, culture);
			if (x == null)
				throw HCultureInfo.CreateNotSupportedOperationException(culture);
			return
				(Boolean)x;
		}

		/// <summary>
		/// Returns null when the culture is not recognised. A null culture is treated as the
		/// current culture.
		/// </summary>
		public static Boolean? IsNativeLetterX(Char ch, [HOptional] CultureInfo culture)
		{
			// The neutral culture is tested first, so English cultures such as en-US and en-GB all
			// use the ASCII letter test.
			var neutralCultureName = (culture ?? CultureInfo.CurrentCulture).ToNeutral().Name;
			switch (neutralCultureName)
			{
				case "en":
					return HAscii.IsLetter(ch);
			}
			// Only the full name ru-RU matches here; the neutral name ru falls through to null. Ё
			// and ё lie outside the А–Я and а–я code point ranges, so they are listed separately.
			var cultureName = (culture ?? CultureInfo.CurrentCulture).Name;
			switch (cultureName)
			{
				case "ru-RU":
					return
						HOps.IsBetween(ch, 'А', 'Я') ||
						HOps.IsBetween(ch, 'а', 'я') ||
						HOps.IsOneOf(ch, 'Ё', 'ё');
			}
			return null;
		}

		#endregion
		#region IsNativeOrEnglishLetter(ch, culture ?= null)

		public static Boolean IsNativeOrEnglishLetter(Char ch)
		{
			return
				IsNativeOrEnglishLetter(ch, null);
		}

		/// <summary>
		/// The single-argument overload passes null, which makes the native check use the current
		/// culture.
		/// </summary>
		public static Boolean IsNativeOrEnglishLetter(Char ch, [HOptional] CultureInfo culture)
		{
			// Short-circuits: for ru-RU, 'Q' fails the native test and then passes the English
			// one. Under an unrecognised culture only ASCII letters pass.
			return
				IsNativeLetter(ch, culture) ||
				IsEnglishLetter(ch);
		}

		#endregion

		/// <summary>
		/// Converts the character with the system ANSI code page and WC_NO_BEST_FIT_CHARS, so a
		/// character with no exact mapping is not swapped for a look-alike. The character counts as
		/// present only when the call writes output and reports zero conversion errors.
		/// </summary>
		public static Boolean IsInSystemACP(this Char ch)
		{
			Int32 conversionErrors;
			Byte[] mbch = new Byte[8];
			return
				(Win32_Core.WideCharToMultiByte(
					(UInt32)Win32_Core.CP.ACP,
					(UInt32)Win32_Core.WideCharToMultiByteFlags.WC_NO_BEST_FIT_CHARS,
					ch.ToString(),
					-1,
					mbch, mbch.Length,
					IntPtr.Zero,
					out conversionErrors) != 0)
				&&
				(conversionErrors == 0);
		}

		#endregion
		#endregion
	}
}
