using System;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;

namespace LorvoZo
{
    /// <summary>
    /// 令算術運算引磋發生算術上溢。
    /// </summary>
    public static class XHCheckedInt
    {
        /// <summary>
        /// 將 UInt32 轉換成 Int32。
        /// </summary>
        /// <param name="value">欲轉換的整數。</param>
        /// <returns>轉換結果。</returns>
        [CLSCompliant(false)]
        public static Int32 CastFrom(UInt32 value)
        {
            // Throws OverflowException for inputs above Int32.MaxValue.
            return checked((Int32)value);
        }
        /// <summary>
        /// 加法。
        /// </summary>
        /// <param name="m">整數 1。</param>
        /// <param name="n">整數 2。</param>
        /// <returns>m + n。</returns>
        public static Int32 Add(Int32 m, Int32 n)
        {
            return checked(m + n);
        }
        /// <summary>
        /// 減法。
        /// </summary>
        /// <param name="m">被減項。</param>
        /// <param name="n">相減項。</param>
        /// <returns>m - n。</returns>
        public static Int32 Subtract(Int32 m, Int32 n)
        {
            return checked(m - n);
        }
        /// <summary>
        /// 乘法。
        /// </summary>
        /// <param name="m">因子 1。</param>
        /// <param name="n">因子 2。</param>
        /// <returns>m * n。</returns>
        public static Int32 Multiply(Int32 m, Int32 n)
        {
            return checked(m * n);
        }
        /// <summary>
        /// 除法。
        /// </summary>
        /// <param name="m">被除數。</param>
        /// <param name="n">除數。</param>
        /// <returns>m / n。</returns>
        public static Int32 Divide(Int32 m, Int32 n)
        {
            // Outside checked context: a zero divisor throws DivideByZeroException, and MinValue /
            // -1 throws OverflowException on the runtime.
            return m / n;
        }
        /// <summary>
        /// 負號。
        /// </summary>
        /// <param name="m">整數值。</param>
        /// <returns>-m。</returns>
        public static Int32 ChangeSign(Int32 m)
        {
            // Int32.MinValue has no positive counterpart, so this throws OverflowException.
            return checked(0 - m);
        }

        static XHCheckedInt()
        {
            // Maintain the assembly order.
            LorvoZo_Core.Access();
        }
    }

    /// <summary>
    /// 令算術運算引磋發生算術上溢。
    /// </summary>
    public static class XHCheckedLong
    {
        /// <summary>
        /// 將 UInt64 轉換成 Int64。
        /// </summary>
        /// <param name="value">欲轉換的整數。</param>
        /// <returns>轉換結果。</returns>
        [CLSCompliant(false)]
        public static Int64 CastFrom(UInt64 value)
        {
            // Throws OverflowException for inputs above Int64.MaxValue.
            return checked((Int64)value);
        }
        /// <summary>
        /// 加法。
        /// </summary>
        /// <param name="m">整數 1。</param>
        /// <param name="n">整數 2。</param>
        /// <returns>m + n。</returns>
        public static Int64 Add(Int64 m, Int64 n)
        {
            return checked(m + n);
        }
        /// <summary>
        /// 減法。
        /// </summary>
        /// <param name="m">被減項。</param>
        /// <param name="n">相減項。</param>
        /// <returns>m - n。</returns>
        public static Int64 Subtract(Int64 m, Int64 n)
        {
            return checked(m - n);
        }
        /// <summary>
        /// 乘法。
        /// </summary>
        /// <param name="m">因子 1。</param>
        /// <param name="n">因子 2。</param>
        /// <returns>m * n。</returns>
        public static Int64 Multiply(Int64 m, Int64 n)
        {
            return checked(m * n);
        }
        /// <summary>
        /// 除法。
        /// </summary>
        /// <param name="m">被除數。</param>
        /// <param name="n">除數。</param>
        /// <returns>m / n。</returns>
        public static Int64 Divide(Int64 m, Int64 n)
        {
            // A zero divisor throws DivideByZeroException.
            return m / n;
        }
        /// <summary>
        /// 負號。
        /// </summary>
        /// <param name="m">整數值。</param>
        /// <returns>-m。</returns>
        public static Int64 ChangeSign(Int64 m)
        {
            // Int64.MinValue throws OverflowException here.
            return checked(0 - m);
        }

        static XHCheckedLong()
        {
            // Maintain the assembly order.
            LorvoZo_Core.Access();
        }
    }

    /// <summary>
    /// 令算術運算引磋發生算術上溢。
    /// </summary>
    [CLSCompliant(false)]
    public static class XHCheckedUInt
    {
        /// <summary>
        /// 將 Int32 轉換成 UInt32。
        /// </summary>
        /// <param name="value">欲轉換的整數。</param>
        /// <returns>轉換結果。</returns>
        [CLSCompliant(false)]
        public static UInt32 CastFrom(Int32 value)
        {
            // Negative inputs throw OverflowException.
            return checked((UInt32)value);
        }
        /// <summary>
        /// 加法。
        /// </summary>
        /// <param name="m">整數 1。</param>
        /// <param name="n">整數 2。</param>
        /// <returns>m + n。</returns>
        public static UInt32 Add(UInt32 m, UInt32 n)
        {
            return checked(m + n);
        }
        /// <summary>
        /// 減法。
        /// </summary>
        /// <param name="m">被減項。</param>
        /// <param name="n">相減項。</param>
        /// <returns>m - n。</returns>
        public static UInt32 Subtract(UInt32 m, UInt32 n)
        {
            // Throws when n > m, since the result would go below zero.
            return checked(m - n);
        }
        /// <summary>
        /// 乘法。
        /// </summary>
        /// <param name="m">因子 1。</param>
        /// <param name="n">因子 2。</param>
        /// <returns>m * n。</returns>
        public static UInt32 Multiply(UInt32 m, UInt32 n)
        {
            return checked(m * n);
        }

        static XHCheckedUInt()
        {
            // Maintain the assembly order.
            LorvoZo_Core.Access();
        }
    }

    /// <summary>
    /// 令算術運算引磋發生算術上溢。
    /// </summary>
    [CLSCompliant(false)]
    public static class XHCheckedULong
    {
        /// <summary>
        /// 將 Int64 轉換成 UInt64。
        /// </summary>
        /// <param name="value">欲轉換的整數。</param>
        /// <returns>轉換結果。</returns>
        [CLSCompliant(false)]
        public static UInt64 CastFrom(Int64 value)
        {
            // Negative inputs throw OverflowException.
            return checked((UInt64)value);
        }
        /// <summary>
        /// 加法。
        /// </summary>
        /// <param name="m">整數 1。</param>
        /// <param name="n">整數 2。</param>
        /// <returns>m + n。</returns>
        public static UInt64 Add(UInt64 m, UInt64 n)
        {
            return checked(m + n);
        }
        /// <summary>
        /// 減法。
        /// </summary>
        /// <param name="m">被減項。</param>
        /// <param name="n">相減項。</param>
        /// <returns>m - n。</returns>
        public static UInt64 Subtract(UInt64 m, UInt64 n)
        {
            // Throws when n > m.
            return checked(m - n);
        }
        /// <summary>
        /// 乘法。
        /// </summary>
        /// <param name="m">因子 1。</param>
        /// <param name="n">因子 2。</param>
        /// <returns>m * n。</returns>
        public static UInt64 Multiply(UInt64 m, UInt64 n)
        {
            return checked(m * n);
        }

        static XHCheckedULong()
        {
            // Maintain the assembly order.
            LorvoZo_Core.Access();
        }
    }
}
