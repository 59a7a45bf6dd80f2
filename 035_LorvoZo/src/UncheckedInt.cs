using System;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;

namespace LorvoZo
{
    /// <summary>
    /// 令算術運算不引磋發生算術上溢的情況之助手。
    /// </summary>
    public static class XHUncheckedInt
    {
        /// <summary>
        /// 將 UInt32 轉換成 Int32。
        /// </summary>
        /// <param name="value">欲轉換的整數。</param>
        /// <returns>轉換結果。</returns>
        [CLSCompliant(false)]
        public static Int32 CastFrom(UInt32 value)
        {
            // Reinterprets the bits: values above Int32.MaxValue wrap to negatives, e.g.
            // 0xFFFFFFFF -> -1.
            return unchecked((Int32)value);
        }
        /// <summary>
        /// 加法。
        /// </summary>
        /// <param name="m">整數 1。</param>
        /// <param name="n">整數 2。</param>
        /// <returns>m + n。</returns>
        public static Int32 Add(Int32 m, Int32 n)
        {
            // Wraps on overflow, e.g. Int32.MaxValue + 1 gives Int32.MinValue.
            return unchecked(m + n);
        }
        /// <summary>
        /// 減法。
        /// </summary>
        /// <param name="m">被減項。</param>
        /// <param name="n">相減項。</param>
        /// <returns>m - n。</returns>
        public static Int32 Subtract(Int32 m, Int32 n)
        {
            return unchecked(m - n);
        }
        /// <summary>
        /// 乘法。
        /// </summary>
        /// <param name="m">因子 1。</param>
        /// <param name="n">因子 2。</param>
        /// <returns>m * n。</returns>
        public static Int32 Multiply(Int32 m, Int32 n)
        {
            return unchecked(m * n);
        }
        /// <summary>
        /// 除法。
        /// </summary>
        /// <param name="m">被除數。</param>
        /// <param name="n">除數。</param>
        /// <returns>m / n。</returns>
        public static Int32 Divide(Int32 m, Int32 n)
        {
            // unchecked does not stop DivideByZeroException when n is 0, and Int32.MinValue / -1
            // can still throw OverflowException.
            return unchecked(m / n);
        }
        /// <summary>
        /// 負號。
        /// </summary>
        /// <param name="m">整數值。</param>
        /// <returns>-m。</returns>
        public static Int32 ChangeSign(Int32 m)
        {
            // Int32.MinValue negates to itself under wrapping.
            return unchecked(0 - m);
        }

        /// <summary>
        /// The static constructor only touches the core class, which forces its initialization
        /// before this type is used.
        /// </summary>
        static XHUncheckedInt()
        {
            // Maintain the assembly order.
            LorvoZo_Core.Access();
        }
    }

    /// <summary>
    /// 令算術運算不引磋發生算術上溢的情況之助手。
    /// </summary>
    public static class XHUncheckedLong
    {
        /// <summary>
        /// 將 UInt64 轉換成 Int64。
        /// </summary>
        /// <param name="value">欲轉換的整數。</param>
        /// <returns>轉換結果。</returns>
        [CLSCompliant(false)]
        public static Int64 CastFrom(UInt64 value)
        {
            // Values above Int64.MaxValue wrap to negatives, e.g. UInt64.MaxValue -> -1.
            return unchecked((Int64)value);
        }
        /// <summary>
        /// 加法。
        /// </summary>
        /// <param name="m">整數 1。</param>
        /// <param name="n">整數 2。</param>
        /// <returns>m + n。</returns>
        public static Int64 Add(Int64 m, Int64 n)
        {
            return unchecked(m + n);
        }
        /// <summary>
        /// 減法。
        /// </summary>
        /// <param name="m">被減項。</param>
        /// <param name="n">相減項。</param>
        /// <returns>m - n。</returns>
        public static Int64 Subtract(Int64 m, Int64 n)
        {
            return unchecked(m - n);
        }
        /// <summary>
        /// 乘法。
        /// </summary>
        /// <param name="m">因子 1。</param>
        /// <param name="n">因子 2。</param>
        /// <returns>m * n。</returns>
        public static Int64 Multiply(Int64 m, Int64 n)
        {
            return unchecked(m * n);
        }
        /// <summary>
        /// 除法。
        /// </summary>
        /// <param name="m">被除數。</param>
        /// <param name="n">除數。</param>
        /// <returns>m / n。</returns>
        public static Int64 Divide(Int64 m, Int64 n)
        {
            // Division by zero still throws even inside unchecked.
            return unchecked(m / n);
        }
        /// <summary>
        /// 負號。
        /// </summary>
        /// <param name="m">整數值。</param>
        /// <returns>-m。</returns>
        public static Int64 ChangeSign(Int64 m)
        {
            // Int64.MinValue negates to itself.
            return unchecked(0 - m);
        }

        static XHUncheckedLong()
        {
            // Maintain the assembly order.
            LorvoZo_Core.Access();
        }
    }

    /// <summary>
    /// 令算術運算不引磋發生算術上溢的情況之助手。
    /// </summary>
    [CLSCompliant(false)]
    public static class XHUncheckedUInt
    {
        /// <summary>
        /// 將 Int32 轉換成 UInt32。
        /// </summary>
        /// <param name="value">欲轉換的整數。</param>
        /// <returns>轉換結果。</returns>
        [CLSCompliant(false)]
        public static UInt32 CastFrom(Int32 value)
        {
            // Negatives wrap to large values, e.g. -1 -> 0xFFFFFFFF.
            return unchecked((UInt32)value);
        }
        /// <summary>
        /// 加法。
        /// </summary>
        /// <param name="m">整數 1。</param>
        /// <param name="n">整數 2。</param>
        /// <returns>m + n。</returns>
        public static UInt32 Add(UInt32 m, UInt32 n)
        {
            return unchecked(m + n);
        }
        /// <summary>
        /// 減法。
        /// </summary>
        /// <param name="m">被減項。</param>
        /// <param name="n">相減項。</param>
        /// <returns>m - n。</returns>
        public static UInt32 Subtract(UInt32 m, UInt32 n)
        {
            // Wraps below zero, e.g. 0 - 1 gives UInt32.MaxValue.
            return unchecked(m - n);
        }
        /// <summary>
        /// 乘法。
        /// </summary>
        /// <param name="m">因子 1。</param>
        /// <param name="n">因子 2。</param>
        /// <returns>m * n。</returns>
        public static UInt32 Multiply(UInt32 m, UInt32 n)
        {
            return unchecked(m * n);
        }

        static XHUncheckedUInt()
        {
            // Maintain the assembly order.
            LorvoZo_Core.Access();
        }
    }

    /// <summary>
    /// 令算術運算不引磋發生算術上溢的情況之助手。
    /// </summary>
    [CLSCompliant(false)]
    public static class XHUncheckedULong
    {
        /// <summary>
        /// 將 Int64 轉換成 UInt64。
        /// </summary>
        /// <param name="value">欲轉換的整數。</param>
        /// <returns>轉換結果。</returns>
        [CLSCompliant(false)]
        public static UInt64 CastFrom(Int64 value)
        {
            // Negatives wrap, e.g. -1 -> UInt64.MaxValue.
            return unchecked((UInt64)value);
        }
        /// <summary>
        /// 加法。
        /// </summary>
        /// <param name="m">整數 1。</param>
        /// <param name="n">整數 2。</param>
        /// <returns>m + n。</returns>
        public static UInt64 Add(UInt64 m, UInt64 n)
        {
            return unchecked(m + n);
        }
        /// <summary>
        /// 減法。
        /// </summary>
        /// <param name="m">被減項。</param>
        /// <param name="n">相減項。</param>
        /// <returns>m - n。</returns>
        public static UInt64 Subtract(UInt64 m, UInt64 n)
        {
            // Wraps below zero, e.g. 0 - 1 gives UInt64.MaxValue.
            return unchecked(m - n);
        }
        /// <summary>
        /// 乘法。
        /// </summary>
        /// <param name="m">因子 1。</param>
        /// <param name="n">因子 2。</param>
        /// <returns>m * n。</returns>
        public static UInt64 Multiply(UInt64 m, UInt64 n)
        {
            return unchecked(m * n);
        }

        static XHUncheckedULong()
        {
            // Maintain the assembly order.
            LorvoZo_Core.Access();
        }
    }
}
