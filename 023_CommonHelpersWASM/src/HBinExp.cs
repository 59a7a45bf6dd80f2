namespace CommonHelpers.WASM
{
    using System;

    public static class HBinExp
    {/*a*/
        /// <summary>
        /// Worked values: 1 &lt;&lt; 10 is 1024 and 1 &lt;&lt; 20 is 1048576.
        /// </summary>
        public const int Kilo = 1 << 10;
        public const int Mega = 1 << 20;
        /// <summary>
        /// In an int, 1 &lt;&lt; 30 is 1073741824.
        /// </summary>
        public const int Giga = 1 << 30;
        /// <summary>
        /// The 1L literal makes this shift run in 64 bits; 1L &lt;&lt; 40 is 1099511627776.
        /// </summary>
        public const long Tera = 1L << 40;

        public static bool IsRegular(int value) { /*sc*/
            throw null;
        } /*fc*/

        public static bool IsRegular(long value) { /*sc*/
            throw null;
        } /*fc*/

        [CLSCompliant(false)]
        public static bool IsRegular(uint value) { /*sc*/
            throw null;
        } /*fc*/
        
        [CLSCompliant(false)]
        public static bool IsRegular(ulong value) { /*sc*/
            throw null;
        } /*fc*/
    }
}
