using System;
using System.Linq;

namespace bratalio {
	/// <summary>
	/// Implements protocol for manipulation, transferring and comparing timestamps. Not thread safe.
	/// </summary>
	/// <remarks>
	/// Current implementation uses uint counter. It will wrap in about 49 days, so it is useful to consider the turnover, unless the counter is replaced by uint64.
	/// About one millisecond inaccuracy is presumed for certainty. System precision is about 0.0156 seconds.
	/// </remarks>
	public static class ticks {

		/// <summary>
		/// Maximum value of the uint ticks counter
		/// </summary>
		public const long MaxValue = uint.MaxValue;

		/// <summary>
		/// Current value of the embedded ticks counter source
		/// </summary>
		public static long Current {
			// Environment.TickCount is a signed int that goes negative after about 24.8 days;
			// casting to uint keeps the value in 0..MaxValue so differences wrap cleanly.
			get { return unchecked((uint)Environment.TickCount);
			}
		}

		public static int SystemInaccuracy { get; } = 1;

		public static long ToMilliseconds(long ticks) { 
			return ticks; 
		}
		public static long FromMilliseconds(long milliseconds) { 
			// The int cast truncates values outside the int range.
			return (int)milliseconds;
		}
		public static long ElapsedMilliseconds(long sinceTicks) {
			return ElapsedMilliseconds(sinceTicks,Current);
		}
		public static long ElapsedMilliseconds(long fromTicks,long toTicks) {
			// The difference is taken modulo 2^32, so a wrapped counter still gives the right
			// elapsed time; for example from 4294967290 to 5 gives 11. Periods of about 49 days or
			// longer cannot be told apart.
			return unchecked((uint)(toTicks-fromTicks));
		}
		public static long ElapsedMilliseconds(DateTime since) {
			return ElapsedMilliseconds(since,DateTime.Now);
		}
		public static long ElapsedMilliseconds(DateTime from,DateTime to) {
			// DateTime ticks are 100 ns units, so dividing by TicksPerMillisecond yields whole
			// milliseconds, truncated toward zero.
			return (to.Ticks-from.Ticks)/TimeSpan.TicksPerMillisecond;
		}
		public static bool IsPeriodEspired(long sinceTicks,long timeoutInMilliseconds) {
			return ElapsedMilliseconds(sinceTicks)>=timeoutInMilliseconds;
		}
		public static bool IsPeriodEspired(DateTime since,long timeoutInMilliseconds) {
			return ElapsedMilliseconds(since)>=timeoutInMilliseconds;
		}
		/// <summary>
		/// The inaccuracy is added to the timeout, so a 100 ms timeout with 1 tick of inaccuracy
		/// expires only at 101 ms elapsed.
		/// </summary>
		public static bool IsPeriodEspired(long sinceTicks,long timeoutInMilliseconds,int ticksInaccuracy) {
			return ElapsedMilliseconds(sinceTicks)>=timeoutInMilliseconds+ticksInaccuracy;
		}
		public static bool IsPeriodEspired(DateTime since,long timeoutInMilliseconds,int ticksInaccuracy) {
			return ElapsedMilliseconds(since)>=timeoutInMilliseconds+ticksInaccuracy;
		}

	}
}
