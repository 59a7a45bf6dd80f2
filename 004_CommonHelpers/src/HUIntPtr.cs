/*
 * UIntPtr helpers. An all-bits value is built for the current pointer size. Exchange, swap and
 * substitution on ref fields use volatile reads and writes. Formatting is passed to the 32- or
 * 64-bit formatter according to HPlatform.Bitness, and hex parsing is passed to HHexParser.
 */
using System;
using System.Threading;
using JetBrains.Annotations;

namespace CommonHelpers
{
	[CLSCompliant(false)]
	public static partial class HUIntPtr
	{
		/// <summary>
		/// Set in the static constructor: 0xFFFFFFFF in a 32-bit process, 0xFFFFFFFFFFFFFFFF in a
		/// 64-bit one.
		/// </summary>
		public static readonly UIntPtr AllBitsValue;

		// =

		// ===== EXCHANGE SPECIALIZATIONS

		// ===== GENERAL

		[MustUseReturnValue]
		public static UIntPtr Exchange([HVolatileAccess] ref UIntPtr operand, UIntPtr value)
		{
			// The read and the write are two separate volatile operations; the value read before
			// the write is returned.
			UIntPtr result = Thread.VolatileRead(ref operand);
			Thread.VolatileWrite(ref operand, value);
			return result;
		}

		[MustUseReturnValue]
		public static UIntPtr ZeroValueExchange([HVolatileAccess] ref UIntPtr operand) => Exchange(ref operand, UIntPtr.Zero);

		[MustUseReturnValue]
		public static UIntPtr AllBitsValueExchange([HVolatileAccess] ref UIntPtr operand) => Exchange(ref operand, AllBitsValue);

		public static void Swap(
			[HVolatileAccess] ref UIntPtr operand_1, [HVolatileAccess] ref UIntPtr operand_2)
		{
			// The first operand's old value is saved first, because the next step overwrites it.
			UIntPtr op1_old_value = Thread.VolatileRead(ref operand_1);
			Thread.VolatileWrite(ref operand_1, Thread.VolatileRead(ref operand_2));
			Thread.VolatileWrite(ref operand_2, op1_old_value);
		}

		// +

		// ===== VALUE SUBSTITUTION SPECIALIZATIONS

		// ===== ZERO

		[MustUseReturnValue]
		public static UIntPtr ZeroValueSubstitution(UIntPtr value, UIntPtr subst) =>
			XValueSubstitution(value, UIntPtr.Zero, subst);

		/// <summary>
		/// The field is written only when it currently holds zero; otherwise its value is returned
		/// and the field is left alone.
		/// </summary>
		[MustUseReturnValue]
		public static UIntPtr SubstiteZeroValue([HVolatileAccess] ref UIntPtr operand, UIntPtr subst) =>
			SubstituteXValue(ref operand, UIntPtr.Zero, subst);

		// ===== ALL BITS

		[MustUseReturnValue]
		public static UIntPtr AllBitsValueSubstitution(UIntPtr value, UIntPtr subst) =>
			XValueSubstitution(value, AllBitsValue, subst);

		[MustUseReturnValue]
		public static UIntPtr SubstituteAllBitsValue([HVolatileAccess] ref UIntPtr operand, UIntPtr subst) =>
			SubstituteXValue(ref operand, AllBitsValue, subst);

		// ===== GENERAL

		[MustUseReturnValue]
		public static UIntPtr XValueSubstitution(UIntPtr value, UIntPtr xValue, UIntPtr subst) =>
			HOps.XValueSubstitution(value, xValue, subst);

		[MustUseReturnValue]
		public static UIntPtr SubstituteXValue(
			[HVolatileAccess] ref UIntPtr operand, UIntPtr xValue, UIntPtr subst)
		{
			UIntPtr operand_value = Thread.VolatileRead(ref operand);
			// With operand 0, xValue 0 and subst 5, the field becomes 5 and the result is what
			// HVolatile.Write returns; with operand 7 it stays 7 and 7 is returned.
			return operand_value != xValue ? operand_value : HVolatile.Write(ref operand, subst);
		}

		// =

		/// <exception cref="NotSupportedException"/>
		public static string ToNormalString(UIntPtr value)
		{
			// Only 32- and 64-bit processes are handled; any other bitness throws
			// NotSupportedException.
			switch (HPlatform.Bitness)
			{
				case 32: return HUInt32.ToNormalString((UInt32)value);
				case 64: return HUInt64.ToNormalString((UInt64)value);
				default: throw HPlatform.CreateNotSupportedOperationException();
			}
		}
		
		/// <exception cref="NotSupportedException"/>
		public static string ToHexString(UIntPtr value) => ToHexString(value, false);

		/// <exception cref="NotSupportedException"/>
		public static string ToHexString(UIntPtr value, bool withPrefix)
		{
			switch (HPlatform.Bitness)
			{
				case 32: return HUInt32.ToHexString((UInt32)value, withPrefix);
				case 64: return HUInt64.ToHexString((UInt64)value, withPrefix);
				default: throw HPlatform.CreateNotSupportedOperationException();
			}
		}

		// +

		static HUIntPtr()
		{
			// Keeping -1 in a variable lets the unchecked casts below turn it into all one-bits.
			int minusOne = -1;
			// -1 cast to UInt32 gives 0xFFFFFFFF, and cast to UInt64 gives all 64 bits set;
			// IntPtr.Size picks the width.
			AllBitsValue = IntPtr.Size == 4
				? (UIntPtr)unchecked((UInt32)minusOne)
				: unchecked((UIntPtr)(UInt64)minusOne);
			CommonHelpers_Core.Access();
		}
	}

	// -

	public static partial class HUIntPtr
	{
		// =

		// ===== STATIC PARSE: NORMAL

		/// <exception cref="FormatException"/>
		public static UIntPtr HexParse(string src) => HHexParser.Parse<UIntPtr>(src);

		/// <exception cref="FormatException"/>
		public static UIntPtr HexParse(string src, UIntPtr def) => HHexParser.Parse(src, def);

		/// <exception cref="FormatException"/>
		public static UIntPtr HexParse(string src, HHexParseOptions options) =>
			HHexParser.Parse<UIntPtr>(src, options);

		/// <exception cref="FormatException"/>
		public static UIntPtr HexParse(string src, HHexParseOptions options, UIntPtr def) =>
			HHexParser.Parse(src, options, def);

		// ===== STATIC PARSE: TRY

		public static bool TryHexParse(string src, out UIntPtr dst) => HHexParser.TryParse(src, out dst);

		/// <summary>
		/// Each TryHexParse overload passes its source, options, default and error output unchanged
		/// to the HHexParser overload with the same parameters.
		/// </summary>
		public static bool TryHexParse(string src, UIntPtr def, out UIntPtr dst) =>
			HHexParser.TryParse(src, def, out dst);

		public static bool TryHexParse(string src, out UIntPtr dst, out HParseValueException e) =>
			HHexParser.TryParse(src, out dst, out e);

		public static bool TryHexParse(string src, UIntPtr def, out UIntPtr dst, out HParseValueException e) =>
			HHexParser.TryParse(src, def, out dst, out e);

		public static bool TryHexParse(string src, HHexParseOptions options, out UIntPtr dst) =>
			HHexParser.TryParse(src, options, out dst);

		public static bool TryHexParse(
			string src, HHexParseOptions options, UIntPtr def, out UIntPtr dst) =>
			HHexParser.TryParse(src, options, def, out dst);

		public static bool TryHexParse(
			string src, HHexParseOptions options, out UIntPtr dst, out HParseValueException e) =>
			HHexParser.TryParse(src, options, out dst, out e);

		public static bool TryHexParse(
			string src, HHexParseOptions options, UIntPtr def, out UIntPtr dst, out HParseValueException e) =>
			HHexParser.TryParse(src, options, def, out dst, out e);
	}
}
