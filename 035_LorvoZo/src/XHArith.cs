using System;
using System.Collections.Generic;

namespace LorvoZo
{
    /// <summary>Provides constants and static methods for arithmetic, such as number type conversions and rounding of numbers.</summary>
    public static class XHArith
    {
        /// <summary>
        /// The static constructor runs once, before the first member of this class is used.
        /// </summary>
        static XHArith()
        {
            // This call runs before any arithmetic method in the class can execute.
            LorvoZo_Core.Access();
        }

        /// <summary>Returns whether specified integer is odd.</summary>
        public static bool IsOdd(int n) { return n % 2 != 0; }
        /// <summary>Returns whether specified integer is even or zero.</summary>
        public static bool IsEven(int n) { return n % 2 == 0; }

        /// <summary>Gets a value indicating the sign of a specified value. Zero is regarded as 0.</summary>
        public static int Sign(int n) { if (n > 0)return 1; else if (n < 0)return -1; else return 0; }
        /// <summary>Gets a value indicating the sign of a specified value. Zero is regarded as 0.</summary>
        public static double Sign(double x) { if (x > 0)return 1; else if (x < 0)return -1; else return 0; }
        /// <summary>Compares the two specified values, returns whether they have same sign. Zero is regarded as having same sign with either positive or negative number.</summary>
        public static bool AreSameSignValues(int m, int n) { return Sign(m) * Sign(n) >= 0; }
        /// <summary>Compares the two specified values, returns whether they have same sign. Zero is regarded as having same sign with either positive or negative number.</summary>
        public static bool AreSameSignValues(double x, double y) { return Sign(x) * Sign(y) >= 0; }

        /// <summary>Confines a specified integer by limiting its minimum value to be 0, specially, specifies it as 0 if it is negative.</summary>
        public static int ConfinePositiveOrZero(int n) { return Math.Max(n, 0); }
        /// <summary>Confines a specified integer by limiting its maximum value to be 0, specially, specifies it as 0 if it is positive.</summary>
        public static int ConfineNegativeOrZero(int n) { return Math.Min(n, 0); }
        /// <summary>Confines a specified double-precision floating-point number by limiting its minimum value to be 0, specially, specifies it as 0 if it is negative.</summary>
        public static double ConfinePositiveOrZero(double x) { return Math.Max(x, 0); }
        /// <summary>Confines a specified double-precision floating-point number by limiting its maximum value to be 0, specially, specifies it as 0 if it is positive.</summary>
        public static double ConfineNegativeOrZero(double x) { return Math.Min(x, 0); }

        /// <summary>Confines a specified integer by limiting its minimum value to be 0, specially, specifies it as 0 if it is negative.</summary>
        [CLSCompliant(false)]
        public static int ConfinePositiveOrZero(ref int n) { return n = ConfinePositiveOrZero(n); }
        /// <summary>Confines a specified integer by limiting its maximum value to be 0, specially, specifies it as 0 if it is positive.</summary>
        [CLSCompliant(false)]
        public static int ConfineNegativeOrZero(ref int n) { return n = ConfineNegativeOrZero(n); }
        /// <summary>Confines a specified double-precision floating-point number by limiting its minimum value to be 0, specially, specifies it as 0 if it is negative.</summary>
        [CLSCompliant(false)]
        public static double ConfinePositiveOrZero(ref double x) { return x = ConfinePositiveOrZero(x); }
        /// <summary>Confines a specified double-precision floating-point number by limiting its maximum value to be 0, specially, specifies it as 0 if it is positive.</summary>
        [CLSCompliant(false)]
        public static double ConfineNegativeOrZero(ref double x) { return x = ConfineNegativeOrZero(x); }

        /// <summary>Confines a specified value within a specified range.</summary>
        /// <param name="n">The specified value.</param>
        /// <param name="min">The minimum to confine.</param>
        /// <param name="max">The maximum to confine.</param>
        /// <returns>The value specified by n but confined within the range specified by min and max.</returns>
        public static int Confine(int n, int min, int max)
        {
            // An inverted range is rejected before clamping. When min equals max, every input
            // returns that single value.
            if (min > max) throw new ArgumentOutOfRangeException();
            // Applying the lower bound first and then the upper bound gives, for example,
            // Confine(15, 0, 10) = 10 and Confine(-3, 0, 10) = 0.
            return Math.Min(Math.Max(n, min), max);
        }
        /// <summary>Confines a specified value within a specified range.</summary>
        /// <param name="x">The specified value.</param>
        /// <param name="min">The minimum to confine.</param>
        /// <param name="max">The maximum to confine.</param>
        /// <returns>The value specified by x but confined within the range specified by min and max.</returns>
        public static double Confine(double x, double min, double max)
        {
            if (min > max) throw new ArgumentOutOfRangeException();
            // Math.Max and Math.Min return NaN when either argument is NaN, so a NaN input comes
            // back unchanged as NaN instead of being clamped.
            return Math.Min(Math.Max(x, min), max);
        }

        // ---------------------------------------------------------------------------------------------------

        /// <summary>Confines a specified value within a specified range.</summary>
        /// <param name="n">The specified value.</param>
        /// <param name="min">The minimum to confine.</param>
        /// <param name="max">The maximum to confine.</param>
        /// <returns>The value specified by n but confined within the range specified by min and max.</returns>
        [CLSCompliant(false)]
        public static int Confine(ref int n, int min, int max) { return n = Confine(n, min, max); }
        /// <summary>Confines a specified value within a specified range.</summary>
        /// <param name="x">The specified value.</param>
        /// <param name="min">The minimum to confine.</param>
        /// <param name="max">The maximum to confine.</param>
        /// <returns>The value specified by x but confined within the range specified by min and max.</returns>
        [CLSCompliant(false)]
        public static double Confine(ref double x, double min, double max) { return x = Confine(x, min, max); }
        /// <summary>Confines a specified value by limiting its maximum within specified value.</summary>
        public static int UpConfine(ref int n, int max) { return n = Math.Min(n, max); }
        /// <summary>Confines a specified value by limiting its minimum within specified value.</summary>
        public static int DownConfine(ref int n, int min) { return n = Math.Max(n, min); }
        /// <summary>Confines a specified value by limiting its maximum within specified value.</summary>
        public static double UpConfine(ref double x, double max) { return x = Math.Min(x, max); }
        /// <summary>Confines a specified value by limiting its minimum within specified value.</summary>
        public static double DownConfine(ref double x, double min) { return x = Math.Max(x, min); }

        // ---------------------------------------------------------------------------------------------------

        /// <summary>Returns the quotient of two integers, rounded.</summary>
        public static int RoundDiv(int m, int n)
        {
            // Both operands are truncated toward zero, so the remainder has the sign of m. A zero
            // divisor throws DivideByZeroException here, before any rounding.
            int quotient = m / n;
            // Rounds half away from zero. When twice the remainder is at least the divisor in
            // magnitude, the quotient's magnitude is raised by one and the sign is put back. For
            // example, 7/2 gives quotient 3 and remainder 1, and 2 >= 2, so the result is 4. For
            // -7/2 the quotient is -3 and the remainder -1, so the result is -4. For 5/3 the
            // remainder is 2, 4 >= 3, so the result is 2. Both the doubling and the adjustment are
            // checked, so an out-of-range result throws OverflowException instead of wrapping.
            return (Math.Abs(checked(m % n * 2)) >= Math.Abs(n)) ? checked((Math.Abs(quotient) + 1) * Sign(m) * Sign(n)) : quotient;
        }
        /// <summary>Returns the quotient of two integers, rounded upward.</summary>
        public static int UpperDiv(int m, int n) { return checked(m / n + ((m % n != 0) ? ConfinePositiveOrZero(Sign(m) * Sign(n)) : 0)); }

        /// <summary>Gets the value of a specified integer raised to the power of another specified integer.</summary>
        public static int IntPower(int m, int n)
        {
            // A negative exponent would need a fractional result, which an int cannot hold, so it
            // is rejected.
            if (n < 0) throw new ArgumentOutOfRangeException();
            // An exponent of zero skips the loop and returns 1, even when m is 0.
            int result = 1;
            // Repeated multiplication takes n steps, and each product is checked, so an overflow
            // throws at the first step that exceeds int. For example, IntPower(2, 31) throws,
            // while IntPower(2, 30) returns 1073741824.
            for (int i = 0; i < n; i = checked(i + 1)) result = checked(result * m);
            return result;
        }

        // ---------------------------------------------------------------------------------------------------

        /// <summary>Gets the lowest value among specified values.</summary>
        public static int Min(params int[] values)
        {
            XHArrayArgChecking.VerifyNotEmpty(values);
            int? result = null;
            // The nullable result starts empty, so the first element always seeds it. After that,
            // only a strictly lower value replaces it, which means the earliest of several equal
            // minima is kept.
            foreach (int value in values) if (!result.HasValue || value < result.GetValueOrDefault()) result = value;
            // VerifyNotEmpty has already run, so at least one element was assigned and Value holds
            // a result.
            return result.Value;
        }
        /// <summary>Gets the greatest value among specified values.</summary>
        public static int Max(params int[] values)
        {
            XHArrayArgChecking.VerifyNotEmpty(values);
            int? result = null;
            foreach (int value in values) if (!result.HasValue || value > result.GetValueOrDefault()) result = value;
            return result.Value;
        }
        /// <summary>Gets the lowest value among specified values.</summary>
        public static double Min(params double[] values)
        {
            XHArrayArgChecking.VerifyNotEmpty(values);
            double? result = null;
            // A NaN element after the first never wins, because every comparison with NaN is
            // false. If NaN is the first element, it stays the result, since no value compares
            // lower than NaN.
            foreach (double value in values) if (!result.HasValue || value < result.GetValueOrDefault()) result = value;
            return result.Value;
        }
        /// <summary>Gets the greatest value among specified values.</summary>
        public static double Max(params double[] values)
        {
            XHArrayArgChecking.VerifyNotEmpty(values);
            double? result = null;
            // The same NaN rule applies here: only a leading NaN survives, because no later value
            // compares greater than it.
            foreach (double value in values) if (!result.HasValue || value > result.GetValueOrDefault()) result = value;
            return result.Value;
        }
        /// <summary>Gets the lowest value among specified values.</summary>
        public static decimal Min(params decimal[] values)
        {
            XHArrayArgChecking.VerifyNotEmpty(values);
            decimal? result = null;
            foreach (decimal value in values) if (!result.HasValue || value < result.GetValueOrDefault()) result = value;
            return result.Value;
        }
        /// <summary>Gets the greatest value among specified values.</summary>
        public static decimal Max(params decimal[] values)
        {
            XHArrayArgChecking.VerifyNotEmpty(values);
            decimal? result = null;
            foreach (decimal value in values) if (!result.HasValue || value > result.GetValueOrDefault()) result = value;
            return result.Value;
        }

        // ---------------------------------------------------------------------------------------------------

        #region Rounding

        /// <summary>Gets the smallest integer greater than or equal to the specified double-precision floating-point number.</summary>
        public static int Ceiling(double value) { return checked((int)Math.Ceiling(value)); }

        /// <summary>Returns the closest integer to the specified double-precision floating-point number. If the number has a fractional part that is exactly halfway between two integers, this method rounds it away from zero.</summary>
        public static int Round(double value) { return checked((int)Math.Round(value, MidpointRounding.AwayFromZero)); }
        /// <summary>Returns the closest integer to the specified double-precision floating-point number. If the number has a fractional part that is exactly halfway between two integers, this method rounds it away from zero.</summary>
        public static int Round(decimal value) { return (int)Math.Round(value, MidpointRounding.AwayFromZero); }

        /// <summary>Rounds a specified double-precision floating-point number upward, if it has fractional part.</summary>
        public static int RoundUp(double value) { return checked((int)XHMath.RoundUp(value)); }
        /// <summary>Rounds a specified double-precision floating-point number downward, if it has fractional part.</summary>
        public static int RoundDown(double value) { return checked((int)XHMath.RoundDown(value)); }
        /// <summary>Rounds a specified double-precision floating-point number away from zero, if it has fractional part.</summary>
        public static int RoundFromZero(double value) { return checked((int)XHMath.RoundFromZero(value)); }
        /// <summary>Rounds a specified double-precision floating-point number toward zero, if it has fractional part.</summary>
        public static int RoundToZero(double value) { return checked((int)XHMath.RoundToZero(value)); }

        /// <summary>Rounds a specified decimal number upward, if it has fractional part.</summary>
        public static int RoundUp(decimal value) { return (int)XHMath.RoundUp(value); }
        /// <summary>Rounds a specified decimal number downward, if it has fractional part.</summary>
        public static int RoundDown(decimal value) { return (int)XHMath.RoundDown(value); }
        /// <summary>Rounds a specified decimal number away from zero, if it has fractional part.</summary>
        public static int RoundFromZero(decimal value) { return (int)XHMath.RoundFromZero(value); }
        /// <summary>Rounds a specified decimal number toward zero, if it has fractional part.</summary>
        public static int RoundToZero(decimal value) { return (int)XHMath.RoundToZero(value); }

        #endregion

        #region Summary Functions

        /// <summary>Adds a group number of integers together.</summary>
        public static int IntSum(params int[] values)
        {
            int sum = 0;

            // Each element is added under checked arithmetic, so an overflowing total throws
            // OverflowException instead of wrapping around. With no elements the running total
            // stays at its starting value of 0.
            XHOps.ForEach(values, new XHEnumerationCallback<int>(delegate(int value)
            {
                sum = checked(sum + value);
            }));

            return sum;
        }

        /// <summary>Gets the average of numbers.</summary>
        public static int IntAvg(params int[] values)
        {
            XHArrayArgChecking.VerifyNotEmpty(values);
            // The sum and the count are both integers, so RoundDiv rounds half away from zero. For
            // example, {1, 2} sums to 3, and 3/2 gives 2. {-1, -2} gives -2.
            return RoundDiv(IntSum(values), values.Length);
        }

        /// <summary>Gets the average of numbers.</summary>
        public static int SafeIntAvg(params int[] values)
        {
            XHArrayArgChecking.VerifyNotEmpty(values);
            // Dividing as decimal keeps the fractional part of the average exactly before Round
            // turns it into an int. For example, {1, 2} yields 1.5 before rounding. IntSum still
            // runs first, so an overflowing total throws here as well.
            return Round(IntSum(values) / (decimal)values.Length);
        }

        #region Percentage calculation related

        /// <summary>Calculates percentage： 
        /// <b>(value / TotalValue * 100)%</b> 
        /// where TotalValue = 100%.</summary> 
        public static int ValueToPercent(double value) { return ValueToPercent(value, 1); }

        /// <summary>Calculates percentage： 
        /// <b>(value / entireValue * 100)%</b> 
        /// where entireValue = 100%.</summary> 
        public static int ValueToPercent(double value, double entireValue)
        {
            // NaN cannot be compared or rounded meaningfully, so it is rejected before any
            // division takes place.
            if (double.IsNaN(value) || double.IsNaN(entireValue)) throw new ArgumentException();
            // A zero total is reported as a division by zero. Floating-point division would
            // otherwise return infinity or NaN instead of throwing.
            if (entireValue == 0) throw new DivideByZeroException();
            // Any failure of the checked cast, such as an infinite or out-of-range quotient, is
            // reported as OverflowException. For example, value 0.25 over entireValue 1 gives 25,
            // and 3 over 4 gives 75.
            try { return checked((int)Math.Round(value / entireValue * 100)); }
            catch { throw new OverflowException(); }
        }

        // ---------------------------------------------------------------

        /// <summary>(percent% * TotalValue) where TotalValue = 100%</summary> 
        public static double PercentToValue(double percent) { return PercentToValue(percent, 1); }

        /// <summary>(percent% * entireValue) where TotalValue = 100%</summary> 
        public static double PercentToValue(double percent, double entireValue)
        {
            // The percentage is scaled to a fraction before multiplying, so 25 percent of 200
            // gives 0.25 * 200 = 50. No input is rejected: NaN and infinities pass through as
            // ordinary double results.
            return percent / 100 * entireValue;
        }

        /// <summary>XHArith.PercentToValue(..).ToRoundInt();</summary> 
        public static int PercentToRoundValue(double percent) { return PercentToRoundValue(percent, 1); }

        /// <summary>XHArith.PercentToValue(..).ToRoundInt();</summary> 
        public static int PercentToRoundValue(double percent, double entireValue)
        {
            // The double result goes through Round, whose checked cast throws OverflowException
            // when the value does not fit in an int.
            return Round(PercentToValue(percent, entireValue));
        }

        /// <summary>Calculates percentage： 
        /// <b>(value / TotalValue * 100)%</b> 
        /// where TotalValue = 100%.</summary> 
        public static int ValueToPercent(decimal value) { return ValueToPercent((double)value); }

        /// <summary>Calculates percentage： 
        /// <b>(value / entireValue * 100)%</b> 
        /// where entireValue = 100%.</summary> 
        public static int ValueToPercent(decimal value, decimal entireValue) { return ValueToPercent((double)value, (double)entireValue); }

        /// <summary>(percent% * TotalValue) where TotalValue = 100%</summary> 
        public static decimal PercentToValue(decimal percent) { return (decimal)PercentToValue((double)percent); }

        /// <summary>(percent% * entireValue) where TotalValue = 100%</summary> 
        public static decimal PercentToValue(decimal percent, decimal entireValue) { return (decimal)PercentToValue((double)percent, (double)entireValue); }

        /// <summary>XHArith.PercentToValue(..).ToRoundInt();</summary> 
        public static int PercentToRoundValue(decimal percent) { return PercentToRoundValue((double)percent); }

        /// <summary>XHArith.PercentToValue(..).ToRoundInt();</summary> 
        public static int PercentToRoundValue(decimal percent, decimal entireValue) { return PercentToRoundValue((double)percent, (double)entireValue); }

        #endregion

        #endregion
    }
}
