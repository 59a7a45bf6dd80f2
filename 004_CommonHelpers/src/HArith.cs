/*
 * Integer and floating-point helpers for sign tests, clamping, rounded division, powers, min and
 * max, rounding to int and percent conversion. Many int operations run in checked context, so
 * overflow throws OverflowException instead of wrapping. The ref overloads write the result back
 * into the caller's variable and also return it. The rounding-to-int methods let HMath pick the
 * whole value and then cast. The decimal percent methods go through the double ones.
 */
using System;

namespace CommonHelpers
{
	public static class HArith
	{
		public static bool IsOdd(int n)
		{
			return n % 2 != 0;
		}

		public static bool IsEven(int n)
		{
			return n % 2 == 0;
		}

		public static int Sign(int n)
		{
			return n > 0 ? 1 : (n < 0 ? -1 : 0);
		}

		public static double Sign(double x)
		{
			// NaN fails both comparisons and yields 0; the float literals widen to exactly 1, -1
			// and 0.
			return x > 0 ? 1F : (x < 0 ? -1F : 0F);
		}

		public static bool AreSameSignValues(int m, int n)
		{
			// Two signs multiply to -1 only for one positive and one negative value; zero matches
			// anything, so (0, -5) gives true.
			return checked(Sign(m) * Sign(n)) >= 0;
		}

		public static bool AreSameSignValues(double x, double y)
		{
			return Sign(x) * Sign(y) >= 0;
		}

		public static int ConfinePositiveOrZero(int n)
		{
			return Math.Max(n, 0);
		}

		public static int ConfineNegativeOrZero(int n)
		{
			return Math.Min(n, 0);
		}

		public static double ConfinePositiveOrZero(double x)
		{
			return Math.Max(x, 0);
		}

		public static double ConfineNegativeOrZero(double x)
		{
			return Math.Min(x, 0);
		}

		[CLSCompliant(false)]
		public static int ConfinePositiveOrZero(ref int n)
		{
			return n = ConfinePositiveOrZero(n);
		}

		[CLSCompliant(false)]
		public static int ConfineNegativeOrZero(ref int n)
		{
			return n = ConfineNegativeOrZero(n);
		}

		[CLSCompliant(false)]
		public static double ConfinePositiveOrZero(ref double x)
		{
			return x = ConfinePositiveOrZero(x);
		}

		[CLSCompliant(false)]
		public static double ConfineNegativeOrZero(ref double x)
		{
			return x = ConfineNegativeOrZero(x);
		}

		public static int Confine(int n, int min, int max)
		{
			if(min > max)
				throw new ArgumentOutOfRangeException();
			// Raises to min first, then lowers to max: Confine(15, 0, 10) gives Max 15, then Min
			// 10.
			return Math.Min(Math.Max(n, min), max);
		}

		public static double Confine(double x, double min, double max)
		{
			if(min > max)
				throw new ArgumentOutOfRangeException();
			return Math.Min(Math.Max(x, min), max);
		}

		[CLSCompliant(false)]
		public static int Confine(ref int n, int min, int max)
		{
			return n = Confine(n, min, max);
		}

		[CLSCompliant(false)]
		public static double Confine(ref double x, double min, double max)
		{
			return x = Confine(x, min, max);
		}

		public static int UpConfine(ref int n, int max)
		{
			return n = Math.Min(n, max);
		}

		public static int DownConfine(ref int n, int min)
		{
			return n = Math.Max(n, min);
		}

		public static double UpConfine(ref double x, double max)
		{
			return x = Math.Min(x, max);
		}

		public static double DownConfine(ref double x, double min)
		{
			return x = Math.Max(x, min);
		}

		public static int RoundDiv(int m, int n)
		{
			int wholePartResult = m/n;
			// Rounds half away from zero by testing whether twice the remainder reaches the
			// divisor: (7, 2) gives 4 and (-7, 2) gives -4. The sign comes from m and n, not from
			// the quotient, because the quotient may be 0, as in (2, -3), which gives -1.
			return Math.Abs(checked(m % n * 2)) >= Math.Abs(n) ? checked((Math.Abs(wholePartResult)+1) * Sign(m)*Sign(n)) : wholePartResult;
		}

		/// <summary>
		/// Rounds upward whenever there is a remainder: UpperDiv(7, 2) = 4 and UpperDiv(-7,
		/// 2) = -3.
		/// </summary>
		public static int UpperDiv(int m, int n)
		{
			// Truncation already rounds negative quotients up, so 1 is added only when there is a
			// remainder and the signs match: (7, -2) stays -3.
			return checked(m/n + (m%n != 0 ? ConfinePositiveOrZero(checked(Sign(m)*Sign(n))) : 0));
		}

		public static int IntPower(int m, int n)
		{
			// Negative exponents are rejected; n = 0 returns 1 for any m, including 0.
			if(n < 0)
				throw new ArgumentOutOfRangeException();

			int power = 1;
			for(int iterationIndex = 0; iterationIndex < n; iterationIndex = checked(iterationIndex + 1))
				power = checked(power * m);
			return power;
		}

		public static int Min(params int[] values)
		{
			HArrayArgChecking.VerifyNotEmpty(values);

			// A lifted comparison with null is false, so the null test takes the first element;
			// after that only strictly smaller values replace it.
			int? result = null;
			foreach(int value in values)
				if(value < result || result == null)
					result = value;
			return result.Value;
		}

		public static int Max(params int[] values)
		{
			HArrayArgChecking.VerifyNotEmpty(values);

			int? result = null;
			foreach(int value in values)
				if(value > result || result == null)
					result = value;
			return result.Value;
		}

		public static double Min(params double[] values)
		{
			HArrayArgChecking.VerifyNotEmpty(values);

			double? result = null;
			// With doubles, a NaN first element stays the result, since every later comparison
			// with it is false; a NaN elsewhere is never chosen.
			foreach(double value in values)
				if(value < result || result == null)
					result = value;
			return result.Value;
		}

		public static double Max(params double[] values)
		{
			HArrayArgChecking.VerifyNotEmpty(values);

			double? result = null;
			foreach(double value in values)
				if(value > result || result == null)
					result = value;
			return result.Value;
		}

		public static decimal Min(params decimal[] values)
		{
			HArrayArgChecking.VerifyNotEmpty(values);

			decimal? result = null;
			foreach(decimal value in values)
				if(value < result || result == null)
					result = value;
			return result.Value;
		}

		public static decimal Max(params decimal[] values)
		{
			HArrayArgChecking.VerifyNotEmpty(values);

			decimal? result = null;
			foreach(decimal value in values)
				if(value > result || result == null)
					result = value;
			return result.Value;
		}

		public static int Ceiling(double value)
		{
			// The checked cast throws OverflowException for NaN, for infinities and for results
			// outside int range.
			return checked((int) Math.Ceiling(value));
		}

		public static int Round(double value)
		{
			// Math.Round rounds midpoints to even: 2.5 gives 2 and 3.5 gives 4.
			return checked((int) Math.Round(value));
		}

		public static int Round(decimal value)
		{
			return (int) Math.Round(value);
		}

		public static int RoundUp(double value)
		{
			return checked((int) HMath.RoundUp(value));
		}

		public static int RoundDown(double value)
		{
			return checked((int) HMath.RoundDown(value));
		}

		public static int RoundFromZero(double value)
		{
			return checked((int) HMath.RoundFromZero(value));
		}

		public static int RoundToZero(double value)
		{
			return checked((int) HMath.RoundToZero(value));
		}

		public static int RoundUp(decimal value)
		{
			return (int) HMath.RoundUp(value);
		}

		public static int RoundDown(decimal value)
		{
			return (int) HMath.RoundDown(value);
		}

		public static int RoundFromZero(decimal value)
		{
			return (int) HMath.RoundFromZero(value);
		}

		public static int RoundToZero(decimal value)
		{
			return (int) HMath.RoundToZero(value);
		}

		public static int IntSum(params int[] values)
		{
			int sum = 0;
			HOps.ForEach(
				values, 
				(int value) =>
				{
					sum = checked(sum + value);
				}
			);
			return sum;
		}

		public static int IntAvg(params int[] values)
		{
			HArrayArgChecking.VerifyNotEmpty(values);
			// Rounds half away from zero through RoundDiv: the values 1 and 4 sum to 5 and give 3;
			// a sum beyond int range throws.
			return RoundDiv(IntSum(values), values.Length);
		}

		public static int SafeIntAvg(params int[] values)
		{
			HArrayArgChecking.VerifyNotEmpty(values);

			// Summing in decimal avoids int overflow; Round(decimal) rounds midpoints to even, so
			// 1 and 4 give 2.5 and then 2, unlike IntAvg's 3.
			decimal avg = 0;
			foreach(int value in values)
				avg += value;

			return Round(avg/values.Length);
		}

		public static int ValueToPercent(double value)
		{
			return ValueToPercent(value, 1);
		}

		public static int ValueToPercent(double value, double entireValue)
		{
			// NaN is rejected before the division; a zero whole gets DivideByZeroException, since
			// double division would otherwise give infinity or NaN.
			if(Double.IsNaN(value) || Double.IsNaN(entireValue))
				throw new ArgumentException();
			if(entireValue == 0)
				throw new DivideByZeroException();
			try
			{
				// Example: value 0.256 with whole 1 gives 25.6, which rounds to 26; midpoints
				// round to even.
				return checked((int) Math.Round(value/entireValue*100));
			}
			catch
			{
				// Any failure of the checked cast, such as an infinite ratio, surfaces as
				// OverflowException.
				throw new OverflowException();
			}
		}

		public static double PercentToValue(double percent)
		{
			return PercentToValue(percent, 1);
		}

		public static double PercentToValue(double percent, double entireValue)
		{
			return percent/100*entireValue;
		}

		public static int PercentToRoundValue(double percent)
		{
			return PercentToRoundValue(percent, 1);
		}

		public static int PercentToRoundValue(double percent, double entireValue)
		{
			return Round(PercentToValue(percent, entireValue));
		}

		public static int ValueToPercent(decimal value)
		{
			// The decimal overloads route through double, so they carry double precision and range
			// rather than decimal's.
			return ValueToPercent((double) value);
		}

		public static int ValueToPercent(decimal value, decimal entireValue)
		{
			return ValueToPercent((double) value, (double) entireValue);
		}

		public static decimal PercentToValue(decimal percent)
		{
			return (decimal) PercentToValue((double) percent);
		}

		public static decimal PercentToValue(decimal percent, decimal entireValue)
		{
			return (decimal) PercentToValue((double) percent, (double) entireValue);
		}

		public static int PercentToRoundValue(decimal percent)
		{
			return PercentToRoundValue((double) percent);
		}

		public static int PercentToRoundValue(decimal percent, decimal entireValue)
		{
			return PercentToRoundValue((double) percent, (double) entireValue);
		}

		static HArith()
		{
			// Runs once before any member is first used, calling CommonHelpers_Core.Access first.
			CommonHelpers_Core.Access();
		}
	}
}
