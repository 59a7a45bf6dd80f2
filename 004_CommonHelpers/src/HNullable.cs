/*
 * Converts between value types and their nullable forms. Zero, negative, non-positive or default
 * values map to null, and null maps back to zero, minus one, the default or a caller-supplied
 * substitute. Each overload set repeats one rule across several integer widths. The
 * SubstituteIfNull methods differ from IsNullSubstitution only in writing the substitute into the
 * caller's variable when it is null.
 */
using System;

namespace CommonHelpers
{
	public static class HNullable
	{
		[HOptionalResult]
		public static Object ToObject<T>(T? value) where T : struct
		{
			// Boxes the underlying value, or returns null when there is none.
			return (value != null) ? (Object) value.Value : null;
		}

		public static T? DefaultValueAsNull<T>(T value) where T : struct
		{
			// Returns null when HOps.IsDefaultValue accepts the value; otherwise it wraps the
			// value.
			return !(HOps.IsDefaultValue(value)) ? value : new Nullable<T>();
		}

		public static T NullAsDefaultValue<T>(T? value) where T : struct
		{
			// new T() gives the default value, such as 0 for int or false for bool.
			return (value == null) ? new T() : value.Value;
		}

		/// <summary>
		/// Compares against default(T), which is zero for the numeric types; the int overloads below
		/// are picked first for int, long, short and sbyte
		/// arguments.
		/// </summary>
		public static T? NonPositiveAsNull<T>(T value) where T : struct, IComparable
		{
			// Example: -3 and 0 map to null, while 5 stays 5.
			return value.CompareTo(default(T)) <= 0 ? new Nullable<T>() : value;
		}

		public static int? ZeroAsNull(int value)
		{
			return value == 0 ? new Nullable<int>() : value;
		}

		public static long? ZeroAsNull(long value)
		{
			return value == 0 ? new Nullable<long>() : value;
		}

		public static short? ZeroAsNull(short value)
		{
			return value == 0 ? new Nullable<short>() : value;
		}

		[CLSCompliant(false)]
		public static sbyte? ZeroAsNull(sbyte value)
		{
			return value == 0 ? new Nullable<sbyte>() : value;
		}

		[CLSCompliant(false)]
		public static uint? ZeroAsNull(uint value)
		{
			return value == 0 ? new Nullable<uint>() : value;
		}

		[CLSCompliant(false)]
		public static ulong? ZeroAsNull(ulong value)
		{
			return value == 0 ? new Nullable<ulong>() : value;
		}

		[CLSCompliant(false)]
		public static ushort? ZeroAsNull(ushort value)
		{
			return value == 0 ? new Nullable<ushort>() : value;
		}

		public static byte? ZeroAsNull(byte value)
		{
			return value == 0 ? new Nullable<byte>() : value;
		}

		public static int NullAsZero(int? value)
		{
			return (value != null) ? value.Value : 0;
		}

		public static long NullAsZero(long? value)
		{
			return (value != null) ? value.Value : 0;
		}

		public static short NullAsZero(short? value)
		{
			return (value != null) ? value.Value : (short) 0;
		}

		[CLSCompliant(false)]
		public static sbyte NullAsZero(sbyte? value)
		{
			return (value != null) ? value.Value : (sbyte) 0;
		}

		[CLSCompliant(false)]
		public static uint NullAsZero(uint? value)
		{
			return (value != null) ? value.Value : 0;
		}

		[CLSCompliant(false)]
		public static ulong NullAsZero(ulong? value)
		{
			return (value != null) ? value.Value : 0;
		}

		[CLSCompliant(false)]
		public static ushort NullAsZero(ushort? value)
		{
			return (value != null) ? value.Value : (ushort) 0;
		}

		public static byte NullAsZero(byte? value)
		{
			return (value != null) ? value.Value : (byte) 0;
		}

		public static int? NegativeAsNull(int value)
		{
			// Zero is kept; only values below zero map to null.
			return value < 0 ? new Nullable<int>() : value;
		}

		public static long? NegativeAsNull(long value)
		{
			return value < 0 ? new Nullable<long>() : value;
		}

		public static short? NegativeAsNull(short value)
		{
			return value < 0 ? new Nullable<short>() : value;
		}

		[CLSCompliant(false)]
		public static sbyte? NegativeAsNull(sbyte value)
		{
			return value < 0 ? new Nullable<sbyte>() : value;
		}

		public static int NullAsMinusOne(int? value)
		{
			// A null input and a stored -1 both return -1.
			return (value != null) ? value.Value : -1;
		}

		public static long NullAsMinusOne(long? value)
		{
			return (value != null) ? value.Value : -1;
		}

		public static short NullAsMinusOne(short? value)
		{
			return (value != null) ? value.Value : (short) -1;
		}

		[CLSCompliant(false)]
		public static sbyte NullAsMinusOne(sbyte? value)
		{
			return (value != null) ? value.Value : (sbyte) -1;
		}

		public static int? NonPositiveAsNull(int value)
		{
			// Zero and negatives map to null; only positive values are kept.
			return value <= 0 ? new Nullable<int>() : value;
		}

		public static long? NonPositiveAsNull(long value)
		{
			return value <= 0 ? new Nullable<long>() : value;
		}

		public static short? NonPositiveAsNull(short value)
		{
			return value <= 0 ? new Nullable<short>() : value;
		}

		[CLSCompliant(false)]
		public static sbyte? NonPositiveAsNull(sbyte value)
		{
			return value <= 0 ? new Nullable<sbyte>() : value;
		}

		public static T IsNullSubstitution<T>(T? value, T subst) where T : struct
		{
			// Leaves the argument untouched; subst is returned only for null.
			return (value != null) ? value.Value : subst;
		}

		public static T SubstituteIfNull<T>(ref T? operand, T subst) where T : struct
		{
			// When operand is null, subst is stored into it before its value is returned, so later
			// reads of the caller's variable see subst.
			return (operand != null) ? operand.Value : (operand = subst).Value;
		}

		public static T? IsNullSubstitution<T>(T? value, T? subst) where T : struct
		{
			// Here subst is itself nullable, so a null value with a null subst returns null.
			return (value != null) ? value : subst;
		}

		public static T? SubstituteIfNull<T>(ref T? operand, T? subst) where T : struct
		{
			// Stores subst into operand only when operand is null; the returned value may still be
			// null if subst is null.
			return (operand != null) ? operand : operand = subst;
		}
	}
}
