/*
 * Measures elapsed time and timeouts, and parses DateTime values. Elapsed time comes either from a
 * tick counter read through Win32_Core, whose wrap point is MaxTicks, or from the difference
 * between two DateTime values. The IsPeriodEspired overloads compare that time against a timeout
 * plus a tolerance. The Parse overloads pack the optional provider and styles into an Object[] for
 * HValueParser. Every ParseExact and TryParseExact overload ends in one TryParseExactEx worker,
 * which also puts the input and format at the front of the array.
 */
using System;
using System.Globalization;

namespace CommonHelpers
{
	public static class HDateTime
	{
		/// <summary>
		/// The largest 32-bit unsigned value. ElapsedMilliseconds uses it as the wrap point when
		/// the end reading is smaller than the start.
		/// </summary>
		public const Int64 MaxTicks = UInt32.MaxValue;

		#region Ticks

		/// <summary>
		/// Returns the Win32_Core tick reading widened to Int64. Compare readings through
		/// ElapsedMilliseconds, because a raw subtraction goes negative once the counter wraps.
		/// </summary>
		public static Int64 CurrentTicks
		{
			get { return Win32_Core.GetTickCount(); }
		}

		/// <summary>
		/// CommonHelpers member.
		/// See http://www.codeproject.com/KB/cs/precisetimeperiods.aspx.
		/// </summary>
		public static Int32 SystemTicksInaccuracy
		{
			// A fixed tolerance that the shorter IsPeriodEspired overloads add to the timeout.
			get { return 15; }
		}

		#endregion
		#region Arithmetic

		/// <summary>
		/// 1. Useful in logging values.
		/// 2. Measuring duration of small events with Environment.TickCount in Release.
		/// See http://www.codeproject.com/KB/cs/precisetimeperiods.aspx.
		/// </summary>
		public static Int64 TicksToMilliseconds(Int64 ticks)
		{
			// Converts TimeSpan and DateTime ticks of 100 ns, not CurrentTicks readings. For
			// example, 25,000 ticks give 2 ms, because integer division drops the remainder and
			// truncates negative values toward zero.
			return
				ticks / TimeSpan.TicksPerMillisecond;
		}

		public static Int64 MillisecondsToTicks(Int64 milliseconds)
		{
			// 3 ms gives 30,000 ticks. A product beyond Int64 raises OverflowException from the
			// checked block instead of wrapping.
			return
				checked(milliseconds * TimeSpan.TicksPerMillisecond);
		}

		public static Int64 ElapsedMilliseconds(Int64 sinceTicks)
		{
			// Takes a fresh CurrentTicks reading as the end point, so sinceTicks must also come
			// from CurrentTicks.
			return
				ElapsedMilliseconds(sinceTicks, CurrentTicks);
		}

		/// <returns>
		/// If (fromTicks <= toTicks): (toTicks - fromTicks) in ms
		/// else               : (MaxTicks - fromTicks + toTicks) in ms.
		/// </returns>
		public static Int64 ElapsedMilliseconds(Int64 fromTicks, Int64 toTicks)
		{
			// A start later than the end is treated as a counter wrap: from MaxTicks-10 to 5 gives
			// 15. The difference is already in milliseconds, so that example yields 15.
			return
				(
					fromTicks <= toTicks ?
						checked(toTicks - fromTicks) :
						checked(MaxTicks - fromTicks + toTicks));
		}

		public static Int64 ElapsedMilliseconds(DateTime since)
		{
			// Compares against DateTime.Now, so since should be a local time; a UTC value would be
			// off by the local offset.
			return
				ElapsedMilliseconds(since, DateTime.Now);
		}

		public static Int64 ElapsedMilliseconds(DateTime from, DateTime to)
		{
			// A negative result means to lies before from, and the TimeSpan's 100 ns ticks are
			// truncated to whole milliseconds.
			return
				TicksToMilliseconds((to - from).Ticks);
		}

		public static Boolean IsPeriodEspired(Int64 sinceTicks, Int64 timeoutInMilliseconds)
		{
			return
				IsPeriodEspired(sinceTicks, timeoutInMilliseconds, SystemTicksInaccuracy);
		}

		public static Boolean IsPeriodEspired(DateTime since, Int64 timeoutInMilliseconds)
		{
			return
				IsPeriodEspired(since, timeoutInMilliseconds, SystemTicksInaccuracy);
		}

		public static Boolean IsPeriodEspired(
			Int64 sinceTicks,
			Int64 timeoutInMilliseconds,
			Int32 ticksInaccuracy)
		{
			// The test is strictly greater: with a 100 ms timeout and the default tolerance of 15,
			// the period counts as expired only once 116 ms have passed.
			return
				ElapsedMilliseconds(sinceTicks) > checked(timeoutInMilliseconds + ticksInaccuracy);
		}

		public static Boolean IsPeriodEspired(
			DateTime since,
			Int64 timeoutInMilliseconds,
			Int32 ticksInaccuracy)
		{
			// The same rule applies to DateTime starts. The checked sum throws OverflowException
			// for a timeout near Int64.MaxValue.
			return
				ElapsedMilliseconds(since) > checked(timeoutInMilliseconds + ticksInaccuracy);
		}

		#endregion
		#region Static initializer

		static HDateTime()
		{
			CommonHelpers_Core.Access();
		}
		
		#endregion
		#region Parsing
		#region ..Common
		#region Parse....(..)

		public static DateTime Parse(String src)
		{
			// An empty extra-argument array, so only the string reaches the parser.
			return
				HValueParser.Parse<DateTime>(src, new Object[0]);
		}

		public static DateTime Parse(String src, DateTime def)
		{
			return
				HValueParser.Parse<DateTime>(src, new Object[0], def);
		}

		public static DateTime Parse(String src, IFormatProvider provider)
		{
			return
				HValueParser.Parse<DateTime>(src, new Object[] { provider });
		}

		public static DateTime Parse(String src, IFormatProvider provider, DateTime def)
		{
			return
				HValueParser.Parse<DateTime>(src, new Object[] { provider }, def);
		}

		/// <summary>
		/// Extra arguments follow a fixed order, provider first and styles second, which is the
		/// order DateTime.Parse takes them in.
		/// </summary>
		public static DateTime Parse(String src, IFormatProvider provider, DateTimeStyles styles)
		{
			return
				HValueParser.Parse<DateTime>(src, new Object[] { provider, styles });
		}

		public static DateTime Parse(String src, IFormatProvider provider, DateTimeStyles styles, DateTime def)
		{
			return
				HValueParser.Parse<DateTime>(src, new Object[] { provider, styles }, def);
		}

		public static DateTime ParseInvariant(String src)
		{
			// DateTimeFormatInfo.InvariantInfo is the provider, so the result does not depend on
			// the current culture.
			return
				HValueParser.Parse<DateTime>(src, new Object[] { DateTimeFormatInfo.InvariantInfo });
		}

		public static DateTime ParseInvariant(String src, DateTime def)
		{
			return
				HValueParser.Parse<DateTime>(src, new Object[] { DateTimeFormatInfo.InvariantInfo }, def);
		}

		public static DateTime ParseExact(String src, String format)
		{
			// Passes null rather than an empty array, so TryParseExactEx builds an argument list
			// of just src and format.
			return
				ParseExactEx(src, format, null);
		}

		public static DateTime ParseExact(String src, String format, DateTime def)
		{
			return
				ParseExactEx(src, format, null, def);
		}

		public static DateTime ParseExact(String src, String format, IFormatProvider provider)
		{
			return
				ParseExactEx(src, format, new Object[] { provider });
		}

		public static DateTime ParseExact(String src, String format, IFormatProvider provider, DateTime def)
		{
			return
				ParseExactEx(src, format, new Object[] { provider }, def);
		}

		public static DateTime ParseExact(String src, String format, IFormatProvider provider, DateTimeStyles styles)
		{
			return
				ParseExactEx(src, format, new Object[] { provider, styles });
		}

		public static DateTime ParseExact(String src, String format, IFormatProvider provider, DateTimeStyles styles, DateTime def)
		{
			return
				ParseExactEx(src, format, new Object[] { provider, styles }, def);
		}

		public static DateTime ParseExactInvariant(String src, String format)
		{
			return
				ParseExactEx(src, format, new Object[] { DateTimeFormatInfo.InvariantInfo });
		}

		public static DateTime ParseExactInvariant(String src, String format, DateTime def)
		{
			return
				ParseExactEx(src, format, new Object[] { DateTimeFormatInfo.InvariantInfo }, def);
		}

		private static DateTime ParseExactEx(String src, String format, Object[] additionalParams)
		{
			// Passes null for def when the caller gave no fallback value.
			return
				ParseExactEx(src, format, additionalParams, default(DateTime?));
		}

		private static DateTime ParseExactEx(String src, String format, Object[] additionalParams, DateTime? def)
		{
			DateTime dst;
			HParseValueException e;
			// The throwing overloads run the try worker and throw the HParseValueException it
			// returns, so both paths share one parsing route.
			if (!TryParseExactEx(src, format, additionalParams, def, out dst, out e))
				throw e;
			return dst;
		}

		#endregion
		#region TryParse....(..)

		public static Boolean TryParse(String src, out DateTime dst)
		{
			// The try overloads build the same argument arrays as the Parse overloads above and
			// pass them to HValueParser.TryParse.
			return
				HValueParser.TryParse<DateTime>(src, new Object[0], out dst);
		}

		public static Boolean TryParse(String src, DateTime def, out DateTime dst)
		{
			return
				HValueParser.TryParse<DateTime>(src, new Object[0], def, out dst);
		}

		public static Boolean TryParse(String src, IFormatProvider provider, out DateTime dst)
		{
			return
				HValueParser.TryParse<DateTime>(src, new Object[] { provider }, out dst);
		}

		public static Boolean TryParse(String src, IFormatProvider provider, DateTime def, out DateTime dst)
		{
			return
				HValueParser.TryParse<DateTime>(src, new Object[] { provider }, def, out dst);
		}

		public static Boolean TryParse(String src, IFormatProvider provider, DateTimeStyles styles, out DateTime dst)
		{
			return
				HValueParser.TryParse<DateTime>(src, new Object[] { provider, styles }, out dst);
		}

		public static Boolean TryParse(String src, IFormatProvider provider, DateTimeStyles styles, DateTime def, out DateTime dst)
		{
			return
				HValueParser.TryParse<DateTime>(src, new Object[] { provider, styles }, def, out dst);
		}

		public static Boolean TryParseInvariant(String src, out DateTime dst)
		{
			return
				HValueParser.TryParse<DateTime>(src, new Object[] { DateTimeFormatInfo.InvariantInfo }, out dst);
		}

		public static Boolean TryParseInvariant(String src, DateTime def, out DateTime dst)
		{
			return
				HValueParser.TryParse<DateTime>(src, new Object[] { DateTimeFormatInfo.InvariantInfo }, def, out dst);
		}


		public static Boolean TryParseExact(String src, String format, out DateTime dst)
		{
			return
				TryParseExactEx(src, format, null, out dst);
		}

		public static Boolean TryParseExact(String src, String format, DateTime def, out DateTime dst)
		{
			return
				TryParseExactEx(src, format, null, def, out dst);
		}

		public static Boolean TryParseExact(String src, String format, IFormatProvider provider, out DateTime dst)
		{
			return
				TryParseExactEx(src, format, new Object[] { provider }, out dst);
		}

		public static Boolean TryParseExact(String src, String format, IFormatProvider provider, DateTime def, out DateTime dst)
		{
			return
				TryParseExactEx(src, format, new Object[] { provider }, def, out dst);
		}

		public static Boolean TryParseExact(String src, String format, IFormatProvider provider, DateTimeStyles styles, out DateTime dst)
		{
			return
				TryParseExactEx(src, format, new Object[] { provider, styles }, out dst);
		}

		public static Boolean TryParseExact(String src, String format, IFormatProvider provider, DateTimeStyles styles, DateTime def, out DateTime dst)
		{
			return
				TryParseExactEx(src, format, new Object[] { provider, styles }, def, out dst);
		}

		public static Boolean TryParseExactInvariant(String src, String format, out DateTime dst)
		{
			return
				TryParseExactEx(src, format, new Object[] { DateTimeFormatInfo.InvariantInfo }, out dst);
		}

		public static Boolean TryParseExactInvariant(String src, String format, DateTime def, out DateTime dst)
		{
			return
				TryParseExactEx(src, format, new Object[] { DateTimeFormatInfo.InvariantInfo }, def, out dst);
		}

		private static Boolean TryParseExactEx(String src, String format, Object[] additionalParams, out DateTime dst)
		{
			return
				TryParseExactEx(src, format, additionalParams, default(DateTime?), out dst);
		}

		private static Boolean TryParseExactEx(String src, String format, Object[] additionalParams, DateTime? def, out DateTime dst)
		{
			HParseValueException _e;
			// Drops the exception object for callers that only want the Boolean result.
			return TryParseExactEx(src, format, additionalParams, def, out dst, out _e);
		}

		#endregion
		#region TryParse....(.., out HParseValueException e)

		/// <summary>
		/// These variants also return the parser's HParseValueException through e.
		/// </summary>
		public static Boolean TryParse(String src, out DateTime dst, out HParseValueException e)
		{
			return
				HValueParser.TryParse<DateTime>(src, new Object[0], out dst, out e);
		}

		public static Boolean TryParse(String src, DateTime def, out DateTime dst, out HParseValueException e)
		{
			return
				HValueParser.TryParse<DateTime>(src, new Object[0], def, out dst, out e);
		}

		public static Boolean TryParse(String src, IFormatProvider provider, out DateTime dst, out HParseValueException e)
		{
			return
				HValueParser.TryParse<DateTime>(src, new Object[] { provider }, out dst, out e);
		}

		public static Boolean TryParse(String src, IFormatProvider provider, DateTime def, out DateTime dst, out HParseValueException e)
		{
			return
				HValueParser.TryParse<DateTime>(src, new Object[] { provider }, def, out dst, out e);
		}

		public static Boolean TryParse(String src, IFormatProvider provider, DateTimeStyles styles, out DateTime dst, out HParseValueException e)
		{
			return
				HValueParser.TryParse<DateTime>(src, new Object[] { provider, styles }, out dst, out e);
		}

		public static Boolean TryParse(String src, IFormatProvider provider, DateTimeStyles styles, DateTime def, out DateTime dst, out HParseValueException e)
		{
			return
				HValueParser.TryParse<DateTime>(src, new Object[] { provider, styles }, def, out dst, out e);
		}

		public static Boolean TryParseInvariant(String src, out DateTime dst, out HParseValueException e)
		{
			return
				HValueParser.TryParse<DateTime>(src, new Object[] { DateTimeFormatInfo.InvariantInfo }, out dst, out e);
		}

		public static Boolean TryParseInvariant(String src, DateTime def, out DateTime dst, out HParseValueException e)
		{
			return
				HValueParser.TryParse<DateTime>(src, new Object[] { DateTimeFormatInfo.InvariantInfo }, def, out dst, out e);
		}


		public static Boolean TryParseExact(String src, String format, out DateTime dst, out HParseValueException e)
		{
			return
				TryParseExactEx(src, format, null, out dst, out e);
		}

		public static Boolean TryParseExact(String src, String format, DateTime def, out DateTime dst, out HParseValueException e)
		{
			return
				TryParseExactEx(src, format, null, def, out dst, out e);
		}

		public static Boolean TryParseExact(String src, String format, IFormatProvider provider, out DateTime dst, out HParseValueException e)
		{
			return
				TryParseExactEx(src, format, new Object[] { provider }, out dst, out e);
		}

		public static Boolean TryParseExact(String src, String format, IFormatProvider provider, DateTime def, out DateTime dst, out HParseValueException e)
		{
			return
				TryParseExactEx(src, format, new Object[] { provider }, def, out dst, out e);
		}

		public static Boolean TryParseExact(String src, String format, IFormatProvider provider, DateTimeStyles styles, out DateTime dst, out HParseValueException e)
		{
			return
				TryParseExactEx(src, format, new Object[] { provider, styles }, out dst, out e);
		}

		public static Boolean TryParseExact(String src, String format, IFormatProvider provider, DateTimeStyles styles, DateTime def, out DateTime dst, out HParseValueException e)
		{
			return
				TryParseExactEx(src, format, new Object[] { provider, styles }, def, out dst, out e);
		}

		public static Boolean TryParseExactInvariant(String src, String format, out DateTime dst, out HParseValueException e)
		{
			return
				TryParseExactEx(src, format, new Object[] { DateTimeFormatInfo.InvariantInfo }, out dst, out e);
		}

		public static Boolean TryParseExactInvariant(String src, String format, DateTime def, out DateTime dst, out HParseValueException e)
		{
			return
				TryParseExactEx(src, format, new Object[] { DateTimeFormatInfo.InvariantInfo }, def, out dst, out e);
		}

		private static Boolean TryParseExactEx(String src, String format, Object[] additionalParams, out DateTime dst, out HParseValueException e)
		{
			return
				TryParseExactEx(src, format, additionalParams, default(DateTime?), out dst, out e);
		}

		private static Boolean TryParseExactEx(String src, String format, Object[] additionalParams, DateTime? def, out DateTime dst, out HParseValueException e)
		{
			// The array is sized for src and format plus the extra arguments: two slots with none,
			// four with provider and styles.
			Object[] parameters = new Object[(additionalParams == null ? 0 : additionalParams.Length) + 2];
			// Slots 0 and 1 hold the input and the format, which follows the parameter order of
			// DateTime.ParseExact(s, format, provider, style).
			parameters[0] = src;
			parameters[1] = format;
			// Null extra arguments leave only the two leading slots filled.
			if (additionalParams != null)
				additionalParams.CopyTo(parameters, HArray.RelativeIndex(additionalParams, 2));
			// The string "ParseExact" goes with the array, and this is what sets these calls apart
			// from the plain Parse overloads, which call HValueParser.Parse and TryParse without a
			// name.
			return
				HValueParser.TryParseEx<DateTime>(src, "ParseExact", parameters, def, out dst, out e);
		}

		#endregion
		#endregion
		#endregion
	}
}
