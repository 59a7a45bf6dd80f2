/*
 * Floating-point and decimal helpers for replacing NaN or non-finite values with zero, splitting
 * off fractional parts, rounding in four directions, and plain and weighted averages. The double
 * rounding methods pass NaN through unchanged; the decimal ones need no such case. Each rounding
 * method starts from Math.Truncate, and all but RoundToZero use HasFractionalPart to decide
 * whether to step one further. The Set overloads write zero back into the caller's variable only
 * when the test fails, and return the resulting value.
 */
using System;

namespace CommonHelpers
{
	public static class HMath
	{
		public static double NotNumberAsZero(double value)
		{
			return !double.IsNaN(value) ? value : 0;
		}

		public static float NotNumberAsZero(float value)
		{
			return !float.IsNaN(value) ? value : 0;
		}

		public static double SetNotNumberToZero(ref double value)
		{
			// Assigns 0 back only for NaN; other values, infinities included, are returned
			// unchanged.
			return double.IsNaN(value) ? value = 0 : value;
		}

		public static float SetNotNumberToZero(ref float value)
		{
			return float.IsNaN(value) ? value = 0 : value;
		}

		public static double NotFiniteNumberAsZero(double value)
		{
			return HDouble.IsFiniteNumber(value) ? value : 0;
		}

		public static float NotFiniteNumberAsZero(float value)
		{
			return HSingle.IsFiniteNumber(value) ? value : 0;
		}

		public static double SetNotFiniteNumberToZero(ref double value)
		{
			// Assigns 0 back when HDouble.IsFiniteNumber rejects the value; otherwise the value is
			// left as it is.
			return !HDouble.IsFiniteNumber(value) ? value = 0 : value;
		}

		public static float SetNotFiniteNumberToZero(ref float value)
		{
			return !HSingle.IsFiniteNumber(value) ? value = 0 : value;
		}

		public static double FractionalPart(double value)
		{
			// Keeps the sign of the input: -2.75 gives -0.75.
			return value - Math.Truncate(value);
		}

		public static decimal FractionalPart(decimal value)
		{
			return value - Math.Truncate(value);
		}

		public static bool HasFractionalPart(double value)
		{
			return (FractionalPart(value) != 0);
		}

		public static bool HasFractionalPart(decimal value)
		{
			return (FractionalPart(value) != 0);
		}

		public static double DoubleDiv(double x, double y)
		{
			return x/y;
		}

		public static decimal DecimalDiv(decimal x, decimal y)
		{
			return x/y;
		}

		public static double RoundUp(double value)
		{
			if(double.IsNaN(value))
				return double.NaN;

			double wholePart = Math.Truncate(value);
			// Acts as a ceiling: 2.1 gives 3, while -2.5 truncates to -2 and stays there.
			return (HasFractionalPart(value) && value > 0) ? wholePart + 1 : wholePart;
		}

		public static double RoundDown(double value)
		{
			if(double.IsNaN(value))
				return double.NaN;

			double wholePart = Math.Truncate(value);
			// Acts as a floor: -2.5 gives -3, while 2.9 truncates to 2 and stays there.
			return (HasFractionalPart(value) && value < 0) ? wholePart - 1 : wholePart;
		}

		public static double RoundFromZero(double value)
		{
			if(double.IsNaN(value))
				return double.NaN;

			double wholePart = Math.Truncate(value);
			// Steps away from zero whenever there is a fraction: 2.1 gives 3 and -2.1 gives -3.
			return HasFractionalPart(value) ? (value >= 0) ? wholePart + 1 : wholePart - 1 : wholePart;
		}

		public static double RoundToZero(double value)
		{
			if(double.IsNaN(value))
				return double.NaN;

			return Math.Truncate(value);
		}

		public static decimal RoundUp(decimal value)
		{
			decimal wholePart = Math.Truncate(value);
			return (HasFractionalPart(value) && value > 0) ? wholePart + 1 : wholePart;
		}

		public static decimal RoundDown(decimal value)
		{
			decimal wholePart = Math.Truncate(value);
			return (HasFractionalPart(value) && value < 0) ? wholePart - 1 : wholePart;
		}

		public static decimal RoundFromZero(decimal value)
		{
			decimal wholePart = Math.Truncate(value);
			return (HasFractionalPart(value)) ? (value >= 0) ? wholePart + 1 : wholePart - 1 : wholePart;
		}

		public static decimal RoundToZero(decimal value)
		{
			return Math.Truncate(value);
		}

		public static double Sum(params double[] values)
		{
			double sum = 0;
			HOps.ForEach(
				values, 
				(double value) =>
				{
					sum += value;
				}
			);
			return sum;
		}

		public static decimal Sum(params decimal[] values)
		{
			decimal sum = 0;
			HOps.ForEach(
				values, 
				(decimal value) =>
				{
					sum += value;
				}
			);
			return sum;
		}

		public static double Avg(params double[] values)
		{
			HArrayArgChecking.VerifyNotEmpty(values);
			// Empty arrays are rejected before the sum is divided by the count.
			return Sum(values)/values.Length;
		}

		public static double Avg(double[] values, double[] weights)
		{
			HArrayArgChecking.VerifyNotEmpty(values);
			HArrayArgChecking.VerifyNotEmpty(weights);

			if(values.Length != weights.Length)
				throw new ArgumentException();

			double weightSum = 0;
			foreach(double weight in weights)
			{
				// Negative weights are rejected; together with the zero-total check below, this
				// keeps the divisor positive.
				if(weight < 0)
					throw new ArgumentException();
				weightSum += weight;
			}

			if(weightSum == 0)
				throw new ArgumentException();

			double avg = 0;
			// Walks the weights by index alongside the values: values {2, 4} with weights {1, 3}
			// give 2*1/4 + 4*3/4 = 3.5.
			int iterationIndex = values.GetLowerBound(0);
			foreach(double value in values)
				avg += value*weights[iterationIndex++]/weightSum;

			return avg;
		}

		public static decimal Avg(params decimal[] values)
		{
			HArrayArgChecking.VerifyNotEmpty(values);
			return Sum(values)/values.Length;
		}

		public static decimal Avg(decimal[] values, decimal[] weights)
		{
			HArrayArgChecking.VerifyNotEmpty(values);
			HArrayArgChecking.VerifyNotEmpty(weights);

			if(values.Length != weights.Length)
				throw new ArgumentException();

			decimal weightSum = 0;
			foreach(decimal weight in weights)
			{
				if(weight < 0)
					throw new ArgumentException();
				weightSum += weight;
			}

			if(weightSum == 0)
				throw new ArgumentException();

			decimal avg = 0;
			int iterationIndex = values.GetLowerBound(0);
			foreach(decimal value in values)
				avg += value*weights[iterationIndex++]/weightSum;

			return avg;
		}

		/// <summary>
		/// Runs once before the class is first used, calling CommonHelpers_Core.Access.
		/// </summary>
		static HMath()
		{
			CommonHelpers_Core.Access();
		}
	}
}
