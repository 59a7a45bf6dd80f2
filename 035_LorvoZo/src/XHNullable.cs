using System;

namespace LorvoZo
{
    /// <summary>
    /// 可為 Nullable 的型別之助手。
    /// </summary>
    public static class XHNullable
    {
        /// <summary>
        /// 將 Nullable 值轉換成 Object 值。
        /// </summary>
        /// <typeparam name="T">指定一個型別。</typeparam>
        /// <param name="value">指定一個可為 Nullable 的值。</param>
        /// <returns>一個 Object。</returns>
        public static Object ToObject<T>(Nullable<T> value)
            where T : struct
        {
            // A null Nullable returns a null reference; otherwise the underlying value is boxed as
            // T, not as Nullable<T>.
            return (value != null) ? value.Value : null;
        }

        /// <summary>
        /// 將預設值表示為 Null。
        /// </summary>
        /// <typeparam name="T">值的型別。</typeparam>
        /// <param name="value">指定一個值。</param>
        /// <returns>一個可為 Null 的值。</returns>
        public static Nullable<T> DefaultValueAsNull<T>(T value)
            where T : struct
        {
            // Any value equal to default(T), such as 0 or false, becomes null, so a real zero
            // cannot be told apart from "absent".
            return !XHOps.IsDefaultValue(value) ? value : default(Nullable<T>);
        }

        /// <summary>
        /// 將 Null 表示為預設值。
        /// </summary>
        /// <typeparam name="T">值的型別。</typeparam>
        /// <param name="value">可為 Nullable 的值。</param>
        /// <returns>一個值。</returns>
        public static T NullAsDefaultValue<T>(Nullable<T> value)
            where T : struct
        {
            return (value != null) ? value.Value : default(T);
        }

        /// <summary>
        /// 將非正數表示為 Null。
        /// </summary>
        /// <typeparam name="T">值的型別。</typeparam>
        /// <param name="value">整數值。</param>
        /// <returns>值。</returns>
        public static Nullable<T> NonPositiveAsNull<T>(T value)
            where T : struct, IComparable
        {
            // Compares against default(T), so for unsigned types only zero maps to null, and for
            // signed types zero and negatives do.
            return value.CompareTo(default(T)) > 0 ? value : default(Nullable<T>);
        }
        
        /// <summary>
        /// 將 0 表示為 Null-Int32。
        /// </summary>
        /// <param name="value">32 位元整數。</param>
        /// <returns>一個可為 Null 的 32 位元整數。</returns>
        public static Nullable<int> ZeroAsNull(Int32 value)
        {
            return value != 0 ? value : default(Nullable<Int32>);
        }
        /// <summary>
        /// 將 0 表示為 Null-Int64。
        /// </summary>
        /// <param name="value">64 位元整數。</param>
        /// <returns>一個可為 Null 的 64 位元整數。</returns>
        public static Nullable<long> ZeroAsNull(Int64 value)
        {
            return value != 0 ? value : default(Nullable<Int64>);
        }
        /// <summary>
        /// 將 0 表示為 Null-Int16。
        /// </summary>
        /// <param name="value">16 位元整數。</param>
        /// <returns>一個可為 Null 的 16 位元整數。</returns>
        public static Nullable<short> ZeroAsNull(Int16 value)
        {
            return value != 0 ? value : default(Nullable<Int16>);
        }
        /// <summary>
        /// 將 0 表示為 Null-SByte。
        /// </summary>
        /// <param name="value">8 位元整數。</param>
        /// <returns>一個可為 Null 的 8 位元整數。</returns>
        [CLSCompliant(false)]
        public static Nullable<sbyte> ZeroAsNull(SByte value)
        {
            return value != 0 ? value : default(Nullable<SByte>);
        }
        /// <summary>
        /// 將 0 表示為 Null-UInt32。
        /// </summary>
        /// <param name="value">32 位元整數。</param>
        /// <returns>一個可為 Null 的 32 位元整數。</returns>
        [CLSCompliant(false)]
        public static Nullable<uint> ZeroAsNull(UInt32 value)
        {
            return value != 0 ? value : default(Nullable<UInt32>);
        }
        /// <summary>
        /// 將 0 表示為 Null-UInt64。
        /// </summary>
        /// <param name="value">64 位元整數。</param>
        /// <returns>一個可為 Null 的 64 位元整數。</returns>
        [CLSCompliant(false)]
        public static Nullable<ulong> ZeroAsNull(UInt64 value)
        {
            return value != 0 ? value : default(Nullable<UInt64>);
        }
        /// <summary>
        /// 將 0 表示為 Null-UInt16。
        /// </summary>
        /// <param name="value">16 位元整數。</param>
        /// <returns>一個可為 Null 的 16 位元整數。</returns>
        [CLSCompliant(false)]
        public static Nullable<ushort> ZeroAsNull(UInt16 value)
        {
            return value != 0 ? value : default(Nullable<UInt16>);
        }
        /// <summary>
        /// 將 0 表示為 Null-Byte。
        /// </summary>
        /// <param name="value">8 位元整數。</param>
        /// <returns>一個可為 Null 的 8 位元整數。</returns>
        public static Nullable<byte> ZeroAsNull(Byte value)
        {
            return value != 0 ? value : default(Nullable<Byte>);
        }

        /// <summary>
        /// 將 Null-Int32 表示為 0。
        /// </summary>
        /// <param name="value">可為 Null 的 32 位元整數。</param>
        /// <returns>一個 32 位元整數。</returns>
        public static Int32 NullAsZero(Nullable<int> value)
        {
            return (value != null) ? value.Value : default(Int32);
        }
        /// <summary>
        /// 將 Null-Int64 表示為 0。
        /// </summary>
        /// <param name="value">可為 Null 的 64 位元整數。</param>
        /// <returns>一個 64 位元整數。</returns>
        public static Int64 NullAsZero(Nullable<long> value)
        {
            return (value != null) ? value.Value : default(Int64);
        }
        /// <summary>
        /// 將 Null-Int16 表示為 0。
        /// </summary>
        /// <param name="value">可為 Null 的 16 位元整數。</param>
        /// <returns>一個 16 位元整數。</returns>
        public static Int16 NullAsZero(Nullable<short> value)
        {
            return (value != null) ? value.Value : default(Int16);
        }
        /// <summary>
        /// 將 Null-SByte 表示為 0。
        /// </summary>
        /// <param name="value">可為 Null 的 8 位元整數。</param>
        /// <returns>一個 8 位元整數。</returns>
        [CLSCompliant(false)]
        public static SByte NullAsZero(Nullable<sbyte> value)
        {
            return (value != null) ? value.Value : default(SByte);
        }
        /// <summary>
        /// 將 Null-UInt32 表示為 0。
        /// </summary>
        /// <param name="value">可為 Null 的 32 位元整數。</param>
        /// <returns>一個 32 位元整數。</returns>
        [CLSCompliant(false)]
        public static UInt32 NullAsZero(Nullable<uint> value)
        {
            return (value != null) ? value.Value : default(UInt32);
        }
        /// <summary>
        /// 將 Null-UInt64 表示為 0。
        /// </summary>
        /// <param name="value">可為 Null 的 64 位元整數。</param>
        /// <returns>一個 64 位元整數。</returns>
        [CLSCompliant(false)]
        public static UInt64 NullAsZero(Nullable<ulong> value)
        {
            return (value != null) ? value.Value : default(UInt64);
        }
        /// <summary>
        /// 將 Null-UInt16 表示為 0。
        /// </summary>
        /// <param name="value">可為 Null 的 16 位元整數。</param>
        /// <returns>一個 16 位元整數。</returns>
        [CLSCompliant(false)]
        public static UInt16 NullAsZero(Nullable<ushort> value)
        {
            return (value != null) ? value.Value : default(UInt16);
        }
        /// <summary>
        /// 將 Null-Byte 表示為 0。
        /// </summary>
        /// <param name="value">可為 Null 的 8 位元整數。</param>
        /// <returns>一個 8 位元整數。</returns>
        public static Byte NullAsZero(Nullable<byte> value)
        {
            return (value != null) ? value.Value : default(byte);
        }

        /// <summary>
        /// 將負數表示為 Null-Int32。
        /// </summary>
        /// <param name="value">32 位元整數。</param>
        /// <returns>一個可為 Null 的 32 位元整數。</returns>
        public static Nullable<int> NegativeAsNull(Int32 value)
        {
            // Zero is kept; only values below zero become null, unlike NonPositiveAsNull.
            return value >= 0 ? value : default(Nullable<Int32>);
        }
        /// <summary>
        /// 將負數表示為 Null-Int64。
        /// </summary>
        /// <param name="value">64 位元整數。</param>
        /// <returns>一個可為 Null 的 64 位元整數。</returns>
        public static Nullable<long> NegativeAsNull(Int64 value)
        {
            return value >= 0 ? value : default(Nullable<Int64>);
        }
        /// <summary>
        /// 將負數表示為 Null-Int16。
        /// </summary>
        /// <param name="value">16 位元整數。</param>
        /// <returns>一個可為 Null 的 16 位元整數。</returns>
        public static Nullable<short> NegativeAsNull(Int16 value)
        {
            return value >= 0 ? value : default(Nullable<Int16>);
        }
        /// <summary>
        /// 將負數表示為 Null-SByte。
        /// </summary>
        /// <param name="value">8 位元整數。</param>
        /// <returns>一個可為 Null 的 8 位元整數。</returns>
        [CLSCompliant(false)]
        public static Nullable<sbyte> NegativeAsNull(SByte value)
        {
            return value >= 0 ? value : default(Nullable<SByte>);
        }

        /// <summary>
        /// 將 Null-Int32 表示為 -1。
        /// </summary>
        /// <param name="value">可為 Null 的 32 位元整數。</param>
        /// <returns>一個 32 位元整數。</returns>
        public static Int32 NullAsMinusOne(Nullable<int> value)
        {
            // Round-trips with NegativeAsNull only for non-negative inputs; a stored -1 and a null
            // both come back as -1.
            return (value != null) ? value.Value : -1;
        }
        /// <summary>
        /// 將 Null-Int64 表示為 -1。
        /// </summary>
        /// <param name="value">可為 Null 的 64 位元整數。</param>
        /// <returns>一個 64 位元整數。</returns>
        public static Int64 NullAsMinusOne(Nullable<long> value)
        {
            return (value != null) ? value.Value : -1;
        }
        /// <summary>
        /// 將 Null-Int16 表示為 -1。
        /// </summary>
        /// <param name="value">可為 Null 的 16 位元整數。</param>
        /// <returns>一個 16 位元整數。</returns>
        public static Int16 NullAsMinusOne(Nullable<short> value)
        {
            return (value != null) ? value.Value : (short)-1;
        }
        /// <summary>
        /// 將 Null-SByte 表示為 -1。
        /// </summary>
        /// <param name="value">可為 Null 的 8 位元整數。</param>
        /// <returns>一個 8 位元整數。</returns>
        [CLSCompliant(false)]
        public static SByte NullAsMinusOne(Nullable<sbyte> value)
        {
            return (value != null) ? value.Value : (sbyte)-1;
        }

        /// <summary>
        /// 將非正數表示為 Null-Int32。
        /// </summary>
        /// <param name="value">32 位元整數。</param>
        /// <returns>一個可為 Null 的 32 位元整數。</returns>
        public static Nullable<int> NonPositiveAsNull(Int32 value)
        {
            // Zero becomes null as well as negatives, e.g. 0 -> null, 1 -> 1.
            return value > 0 ? value : default(Nullable<Int32>);
        }
        /// <summary>
        /// 將非正數表示為 Null-Int64。
        /// </summary>
        /// <param name="value">64 位元整數。</param>
        /// <returns>一個可為 Null 的 64 位元整數。</returns>
        public static Nullable<long> NonPositiveAsNull(Int64 value)
        {
            return value > 0 ? value : default(Nullable<Int64>);
        }
        /// <summary>
        /// 將非正數表示為 Null-Int16。
        /// </summary>
        /// <param name="value">16 位元整數。</param>
        /// <returns>一個可為 Null 的 16 位元整數。</returns>
        public static Nullable<short> NonPositiveAsNull(Int16 value)
        {
            return value > 0 ? value : default(Nullable<Int16>);
        }
        /// <summary>
        /// 將非正數表示為 Null-SByte。
        /// </summary>
        /// <param name="value">8 位元整數。</param>
        /// <returns>一個可為 Null 的 8 位元整數。</returns>
        [CLSCompliant(false)]
        public static Nullable<sbyte> NonPositiveAsNull(SByte value)
        {
            return value > 0 ? value : default(Nullable<SByte>);
        }

        /// <summary>
        /// 若值為 Null 則以一個特定值取代。
        /// </summary>
        /// <typeparam name="T">欲操作的型別。</typeparam>
        /// <param name="value">運算量。</param>
        /// <param name="subst">取代值。</param>
        /// <returns>若運算量為 Null 則為取代值，否則為運算值。</returns>
        public static T IsNullSubstitution<T>(Nullable<T> value, T subst)
            where T : struct
        {
            return value != null ? value.Value : subst;
        }

        /// <summary>
        /// 若運算量為 Null 則設定為一個特定值。
        /// </summary>
        /// <typeparam name="T">欲操作的型別。</typeparam>
        /// <param name="operand">運算量。</param>
        /// <param name="subst">取代值。</param>
        /// <returns>若運算量為 Null 則為取代值，否則為運算值。</returns>
        public static T SubstituteIfNull<T>(ref Nullable<T> operand, T subst)
            where T : struct
        {
            // Writes subst back into the caller's variable, so later reads see the substituted
            // value.
            return (operand != null) ? operand.Value : (operand = subst).Value;
        }

        /// <summary>
        /// 若值為 Null 則以一個特定值取代。
        /// </summary>
        /// <typeparam name="T">欲操作的型別。</typeparam>
        /// <param name="value">運算量。</param>
        /// <param name="subst">取代值。</param>
        /// <returns>若運算量為 Null 則為取代值，否則為運算值。</returns>
        public static Nullable<T> IsNullSubstitution<T>(Nullable<T> value, Nullable<T> subst)
            where T : struct
        {
            return value != null ? value : subst;
        }

        /// <summary>
        /// 若運算量為 Null 則設定為一個特定值。
        /// </summary>
        /// <typeparam name="T">欲操作的型別。</typeparam>
        /// <param name="operand">運算量。</param>
        /// <param name="subst">取代值。</param>
        /// <returns>若運算量為 Null 則為取代值，否則為運算值。</returns>
        public static Nullable<T> SubstituteIfNull<T>(ref Nullable<T> operand, Nullable<T> subst)
            where T : struct
        {
            // Assigns even when subst is null, leaving operand null in that case.
            return (operand != null) ? operand : operand = subst;
        }
    }
}
