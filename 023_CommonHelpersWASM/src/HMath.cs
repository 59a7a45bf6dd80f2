namespace CommonHelpers.WASM
{
    using System;
    using HArrays;
    using HEscapingExceptions;
    using HStacking;

    // Дополнение к стандартному Math
    public static class HMath
    {/*a*/
        public static double NotNumberAsZero(double value) { /*sc*/
            throw null;
        } /*fc*/
               

        public static float NotNumberAsZero(float value) { /*sc*/
            throw null;
        } /*fc*/
        

        /// <summary>
        /// The value is taken by ref, so the caller's variable is the target of the change.
        /// </summary>
        public static double SetNotNumberToZero(ref double value) { /*sc*/
            throw null;
        } /*fc*/

        public static float SetNotNumberToZero(ref float value) { /*sc*/
            throw null;
        } /*fc*/

        public static double NotFiniteNumberAsZero(double value) { /*sc*/
            throw null;
        } /*fc*/

        public static float NotFiniteNumberAsZero(float value) { /*sc*/
            throw null;
        } /*fc*/

        public static double SetNotFiniteNumberToZero(ref double value) { /*sc*/
            throw null;
        } /*fc*/

        public static float SetNotFiniteNumberToZero(ref float value) { /*sc*/
            throw null;
        } /*fc*/


        public static double FractionalPart(double value) { /*sc*/
            throw null;
        } /*fc*/

        public static decimal FractionalPart(decimal value) { /*sc*/
            throw null;
        } /*fc*/


        public static bool HasFractionalPart(double value) { /*sc*/
            throw null;
        } /*fc*/

        public static bool HasFractionalPart(decimal value) { /*sc*/
            throw null;
        } /*fc*/

        public static double DoubleDiv(double x, double y) { /*sc*/
            throw null;
        } /*fc*/

        public static decimal DecimalDiv(decimal x, decimal y) { /*sc*/
            throw null;
        } /*fc*/



        public static double RoundUp(double value) { /*sc*/
            throw null;
        } /*fc*/

        public static double RoundDown(double value) { /*sc*/
            throw null;
        } /*fc*/

        public static double RoundFromZero(double value) { /*sc*/
            throw null;
        } /*fc*/

        public static double RoundToZero(double value) { /*sc*/
            throw null;
        } /*fc*/

        public static decimal RoundUp(decimal value) { /*sc*/
            throw null;
        } /*fc*/

        public static decimal RoundDown(decimal value) { /*sc*/
            throw null;
        } /*fc*/

        public static decimal RoundFromZero(decimal value) { /*sc*/
            throw null;
        } /*fc*/

        public static decimal RoundToZero(decimal value) { /*sc*/
            throw null;
        } /*fc*/



        public static double Sum(params double[] values) { /*sc*/
            throw null;
        } /*fc*/

        public static decimal Sum(params decimal[] values) { /*sc*/
            throw null;
        } /*fc*/


        public static double Avg(params double[] values) { /*sc*/
            throw null;
        } /*fc*/

        /// <summary>
        /// Values and weights are separate arrays, and nothing in the signature ties their lengths
        /// together.
        /// </summary>
        public static double Avg(double[] values, double[] weights) { /*sc*/
            throw null;
        } /*fc*/

        public static decimal Avg(params decimal[] values) { /*sc*/
            throw null;
        } /*fc*/

        public static decimal Avg(decimal[] values, decimal[] weights) { /*sc*/
            throw null;
        } /*fc*/
    }
}
