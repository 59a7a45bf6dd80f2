/*
 * Holds binary size constants and IsRegular checks for signed and unsigned integers, each halving
 * its argument and failing on the first odd value above one.
 */
using System;

namespace LorvoZo
{
    /// <summary>
    /// Note that 1 &lt;&lt; 10 equals 1024; every constant equals its binary unit.
    /// </summary>
    public static class XHBinExp
    {
        public const Int32 Kilo = 1 << 10;
        public const Int32 Mega = 1 << 20;
        public const Int32 Giga = 1 << 30;
        /// <summary>
        /// 1L &lt;&lt; 40 is evaluated in Int64, so the shift count is not masked,
        /// giving 1099511627776.
        /// </summary>
        public const Int64 Tera = 1L << 40;

        /// <summary>
        /// True for zero and for powers of two: 8 halves to 4, 2, 1 and passes, 12 reaches 3 and
        /// fails, and 0 and 1 skip the loop and pass.
        /// </summary>
        public static Boolean IsRegular(Int32 value)
        {
            // Without this check a negative value would skip the loop and return true.
            if (value < 0) return false;
            for (var val = value; val > 1; val /= 2)
            {
                if (val % 2 != 0) return false;
            }
            return true;
        }

        public static Boolean IsRegular(Int64 value)
        {
            if (value < 0) return false;
            for (var val = value; val > 1; val /= 2)
                if (val % 2 != 0) return false;
            return true;
        }

        [CLSCompliant(false)]
        public static Boolean IsRegular(UInt32 value)
        {
            // Unsigned overloads need no sign check; UInt32.MaxValue is odd and fails at once.
            for (var val = value; val > 1; val /= 2)
                if (val % 2 != 0) return false;
            return true;
        }

        [CLSCompliant(false)]
        public static Boolean IsRegular(UInt64 value)
        {
            for (var val = value; val > 1; val /= 2)
                if (val % 2 != 0) return false;
            return true;
        }

        static XHBinExp()
        {
            LorvoZo_Core.Access();
        }
    }
}
