namespace CommonHelpers.WASM
{
    using System;
    using HArrays;
    using HStacking;

    // Арифметика: округление до целых, настройка границ
    public static class HArith
    {/*a*/
        public static bool IsOdd(int n) { /*sc*/
            throw null;
        } /*fc*/

        public static bool IsEven(int n) { /*sc*/
            throw null;
        } /*fc*/



        public static int Sign(int n) { /*sc*/
            throw null;
        } /*fc*/

        public static double Sign(double x) { /*sc*/
            throw null;
        } /*fc*/

        public static bool AreSameSignValues(int m, int n) { /*sc*/
            throw null;
        } /*fc*/

        public static bool AreSameSignValues(double x, double y) { /*sc*/
            throw null;
        } /*fc*/

        public static int ConfinePositiveOrZero(int n) { /*sc*/
            throw null;
        } /*fc*/

        public static int ConfineNegativeOrZero(int n) { /*sc*/
            throw null;
        } /*fc*/

        public static double ConfinePositiveOrZero(double x) { /*sc*/
            throw null;
        } /*fc*/

        public static double ConfineNegativeOrZero(double x) { /*sc*/
            throw null;
        } /*fc*/

        /// <summary>
        /// The ref overloads are marked non-CLS even though int and double are CLS types, so
        /// callers in some languages may see only the by-value forms.
        /// </summary>
        [CLSCompliant(false)]
        public static int ConfinePositiveOrZero(ref int n) { /*sc*/
            throw null;
        } /*fc*/

        [CLSCompliant(false)]
        public static int ConfineNegativeOrZero(ref int n) { /*sc*/
            throw null;
        } /*fc*/

        [CLSCompliant(false)]
        public static double ConfinePositiveOrZero(ref double x) { /*sc*/
            throw null;
        } /*fc*/

        [CLSCompliant(false)]
        public static double ConfineNegativeOrZero(ref double x) { /*sc*/
            throw null;
        } /*fc*/

        public static int Confine(int n, int min, int max) { /*sc*/
            throw null;
        } /*fc*/

        public static double Confine(double x, double min, double max) { /*sc*/
            throw null;
        } /*fc*/

        [CLSCompliant(false)]
        public static int Confine(ref int n, int min, int max) { /*sc*/
            throw null;
        } /*fc*/

        [CLSCompliant(false)]
        public static double Confine(ref double x, double min, double max) { /*sc*/
            throw null;
        } /*fc*/

        /// <summary>
        /// These take the variable by ref, so the caller's variable can change as well as receiving
        /// the return value.
        /// </summary>
        public static int UpConfine(ref int n, int max) { /*sc*/
            throw null;
        } /*fc*/

        public static int DownConfine(ref int n, int min) { /*sc*/
            throw null;
        } /*fc*/

        public static double UpConfine(ref double x, double max) { /*sc*/
            throw null;
        } /*fc*/

        public static double DownConfine(ref double x, double min) { /*sc*/
            throw null;
        } /*fc*/

        public static int RoundDiv(int m, int n) { /*sc*/
            throw null;
        } /*fc*/

        public static int UpperDiv(int m, int n) { /*sc*/
            throw null;
        } /*fc*/


        public static int IntPower(int m, int n) { /*sc*/
            throw null;
        } /*fc*/

        /// <summary>
        /// With params, a call with no arguments passes an empty array rather than null.
        /// </summary>
        public static int Min(params int[] values) { /*sc*/
            throw null;
        } /*fc*/

        public static int Max(params int[] values) { /*sc*/
            throw null;
        } /*fc*/

        public static double Min(params double[] values) { /*sc*/
            throw null;
        } /*fc*/

        public static double Max(params double[] values) { /*sc*/
            throw null;
        } /*fc*/

        public static decimal Min(params decimal[] values) { /*sc*/
            throw null;
        } /*fc*/

        public static decimal Max(params decimal[] values) { /*sc*/
            throw null;
        } /*fc*/

        public static int Ceiling(double value) { /*sc*/
            throw null;
        } /*fc*/

        public static int Round(double value) { /*sc*/
            throw null;
        } /*fc*/

        public static int Round(decimal value) { /*sc*/
            throw null;
        } /*fc*/

        public static int RoundUp(double value) { /*sc*/
            throw null;
        } /*fc*/

        public static int RoundDown(double value) { /*sc*/
            throw null;
        } /*fc*/

        public static int RoundFromZero(double value) { /*sc*/
            throw null;
        } /*fc*/

        public static int RoundToZero(double value) { /*sc*/
            throw null;
        } /*fc*/

        public static int RoundUp(decimal value) { /*sc*/
            throw null;
        } /*fc*/

        public static int RoundDown(decimal value) { /*sc*/
            throw null;
        } /*fc*/

        public static int RoundFromZero(decimal value) { /*sc*/
            throw null;
        } /*fc*/

        public static int RoundToZero(decimal value) { /*sc*/
            throw null;
        } /*fc*/

        /// <summary>
        /// A call with no arguments arrives here as an empty array.
        /// </summary>
        public static int IntSum(params int[] values) { /*sc*/
            throw null;
        } /*fc*/

        public static int IntAvg(params int[] values) { /*sc*/
            throw null;
        } /*fc*/

        public static int SafeIntAvg(params int[] values) { /*sc*/
            throw null;
        } /*fc*/


        public static int ValueToPercent(double value) { /*sc*/
            throw null;
        } /*fc*/

        public static int ValueToPercent(double value, double entireValue) { /*sc*/
            throw null;
        } /*fc*/

        public static double PercentToValue(double percent) { /*sc*/
            throw null;
        } /*fc*/

        public static double PercentToValue(double percent, double entireValue) { /*sc*/
            throw null;
        } /*fc*/

        public static int PercentToRoundValue(double percent) { /*sc*/
            throw null;
        } /*fc*/

        public static int PercentToRoundValue(double percent, double entireValue) { /*sc*/
            throw null;
        } /*fc*/

        public static int ValueToPercent(decimal value) { /*sc*/
            throw null;
        } /*fc*/

        public static int ValueToPercent(decimal value, decimal entireValue) { /*sc*/
            throw null;
        } /*fc*/

        public static decimal PercentToValue(decimal percent) { /*sc*/
            throw null;
        } /*fc*/

        public static decimal PercentToValue(decimal percent, decimal entireValue) { /*sc*/
            throw null;
        } /*fc*/

        public static int PercentToRoundValue(decimal percent) { /*sc*/
            throw null;
        } /*fc*/

        public static int PercentToRoundValue(decimal percent, decimal entireValue) { /*sc*/
            throw null;
        } /*fc*/
    }
}
