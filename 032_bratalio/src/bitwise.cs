namespace bratalio {

	using System;

	/// <summary>
	/// Provides bitwise operations.
	/// </summary>
	public static class bitwise {
		/// <summary>
		/// Returns "true" if the given tested flags are all set.
		/// </summary>
		public static bool Check(int value, int testedFlags) => (value & testedFlags) == testedFlags;

		/// <summary>
		/// Returns "true" if the given tested flags are all set.
		/// </summary>
		public static bool Check(long value, long testedFlags) => (value & testedFlags) == testedFlags;

		/// <summary>
		/// Returns "true" if the given tested flags are all set.
		/// </summary>
		public static bool Check(short value, short testedFlags) => (value & testedFlags) == testedFlags;

		/// <summary>
		/// Returns "true" if the given tested flags are all set.
		/// </summary>
		public static bool Check(byte value, byte testedFlags) => (value & testedFlags) == testedFlags;

		/// <summary>
		/// Returns "true" if the given tested flags are all set.
		/// </summary>
		[CLSCompliant(false)]
		public static bool Check(uint value, uint testedFlags) => (value & testedFlags) == testedFlags;

		/// <summary>
		/// Returns "true" if the given tested flags are all set.
		/// </summary>
		[CLSCompliant(false)]
		public static bool Check(ulong value, ulong testedFlags) => (value & testedFlags) == testedFlags;

		/// <summary>
		/// Returns "true" if the given tested flags are all set.
		/// </summary>
		[CLSCompliant(false)]
		public static bool Check(ushort value, ushort testedFlags) => (value & testedFlags) == testedFlags;

		/// <summary>
		/// Returns "true" if the given tested flags are all set.
		/// </summary>
		[CLSCompliant(false)]
		public static bool Check(sbyte value, sbyte testedFlags) => (value & testedFlags) == testedFlags;

		/// <summary>
		/// Returns "true" if the bit identified by the given position is set in the given value.
		/// </summary>
		public static bool CheckBit(int value, int bitNo) => Check(value, 1 << arg_check.InRange(bitNo, 0, 31, "bitNo"));

		/// <summary>
		/// Returns "true" if the bit identified by the given position is set in the given value.
		/// </summary>
		public static bool CheckBit(long value, int bitNo) => Check(value, 1L << arg_check.InRange(bitNo, 0, 63, "bitNo"));

		/// <summary>
		/// Returns "true" if the bit identified by the given position is set in the given value.
		/// </summary>
		public static bool CheckBit(short value, int bitNo) => Check(value, unchecked((short)(1 << arg_check.InRange(bitNo, 0, 15, "bitNo"))));

		/// <summary>
		/// Returns "true" if the bit identified by the given position is set in the given value.
		/// </summary>
		public static bool CheckBit(byte value, int bitNo) => Check(value, checked((byte)(1 << arg_check.InRange(bitNo, 0, 7, "bitNo"))));

		/// <summary>
		/// Returns "true" if the bit identified by the given position is set in the given value.
		/// </summary>
		[CLSCompliant(false)]
		public static bool CheckBit(uint value, int bitNo) => Check(value, 1U << arg_check.InRange(bitNo, 0, 31, "bitNo"));

		/// <summary>
		/// Returns "true" if the bit identified by the given position is set in the given value.
		/// </summary>
		[CLSCompliant(false)]
		public static bool CheckBit(ulong value, int bitNo) => Check(value, 1UL << arg_check.InRange(bitNo, 0, 63, "bitNo"));

		/// <summary>
		/// Returns "true" if the bit identified by the given position is set in the given value.
		/// </summary>
		[CLSCompliant(false)]
		public static bool CheckBit(ushort value, int bitNo) => Check(value, checked((ushort)(1 << arg_check.InRange(bitNo, 0, 15, "bitNo"))));

		/// <summary>
		/// Returns "true" if the bit identified by the given position is set in the given value.
		/// </summary>
		[CLSCompliant(false)]
		public static bool CheckBit(sbyte value, int bitNo) => Check(value, unchecked((sbyte)(1 << arg_check.InRange(bitNo, 0, 7, "bitNo"))));

		/// <summary>
		/// Returns "true" if the most significant bit is set in the given value.
		/// </summary>
		public static bool CheckMSBit(int value) => CheckBit(value, 31);

		/// <summary>
		/// Returns "true" if the most significant bit is set in the given value.
		/// </summary>
		public static bool CheckMSBit(long value) => CheckBit(value, 63);

		/// <summary>
		/// Returns "true" if the most significant bit is set in the given value.
		/// </summary>
		public static bool CheckMSBit(short value) => CheckBit(value, 15);

		/// <summary>
		/// Returns "true" if the most significant bit is set in the given value.
		/// </summary>
		public static bool CheckMSBit(byte value) => CheckBit(value, 7);

		/// <summary>
		/// Returns "true" if the most significant bit is set in the given value.
		/// </summary>
		[CLSCompliant(false)]
		public static bool CheckMSBit(uint value) => CheckBit(value, 31);

		/// <summary>
		/// Returns "true" if the most significant bit is set in the given value.
		/// </summary>
		[CLSCompliant(false)]
		public static bool CheckMSBit(ulong value) => CheckBit(value, 63);

		/// <summary>
		/// Returns "true" if the most significant bit is set in the given value.
		/// </summary>
		[CLSCompliant(false)]
		public static bool CheckMSBit(ushort value) => CheckBit(value, 15);

		/// <summary>
		/// Returns "true" if the most significant bit is set in the given value.
		/// </summary>
		[CLSCompliant(false)]
		public static bool CheckMSBit(sbyte value) => CheckBit(value, 7);

		/// <summary>
		/// Returns location after flags defined by the given bit mask are cleared.
		/// </summary>
		public static int Clear(ref int location, int flagsToClear) => location = location & ~flagsToClear;

		/// <summary>
		/// Returns location after flags defined by the given bit mask are cleared.
		/// </summary>
		public static long Clear(ref long location, long flagsToClear) => location = location & ~flagsToClear;

		/// <summary>
		/// Returns location after flags defined by the given bit mask are cleared.
		/// </summary>
		public static short Clear(ref short location, short flagsToClear) => location = checked((short)(location & unchecked((short)~flagsToClear)));

		/// <summary>
		/// Returns location after flags defined by the given bit mask are cleared.
		/// </summary>
		public static byte Clear(ref byte location, byte flagsToClear) => location = checked((byte)(location & unchecked((byte)~flagsToClear)));

		/// <summary>
		/// Returns location after flags defined by the given bit mask are cleared.
		/// </summary>
		[CLSCompliant(false)]
		public static uint Clear(ref uint location, uint flagsToClear) => location = location & ~flagsToClear;

		/// <summary>
		/// Returns location after flags defined by the given bit mask are cleared.
		/// </summary>
		[CLSCompliant(false)]
		public static ulong Clear(ref ulong location, ulong flagsToClear) => location = location & ~flagsToClear;

		/// <summary>
		/// Returns location after flags defined by the given bit mask are cleared.
		/// </summary>
		[CLSCompliant(false)]
		public static ushort Clear(ref ushort location, ushort flagsToClear) => location = checked((ushort)(location & unchecked((ushort)~flagsToClear)));

		/// <summary>
		/// Returns location after flags defined by the given bit mask are cleared.
		/// </summary>
		[CLSCompliant(false)]
		public static sbyte Clear(ref sbyte location, sbyte flagsToClear) => location = checked((sbyte)(location & unchecked((sbyte)~flagsToClear)));

		/// <summary>
		/// Returns location after bit identified by the given position is cleared.
		/// </summary>
		public static int ClearBit(ref int location, int bitNo) => location = location & ~int32.Flag(bitNo);

		/// <summary>
		/// Returns location after bit identified by the given position is cleared.
		/// </summary>
		public static long ClearBit(ref long location, int bitNo) => location = location & ~int64.Flag(bitNo);

		/// <summary>
		/// Returns location after bit identified by the given position is cleared.
		/// </summary>
		public static short ClearBit(ref short location, int bitNo) => location = checked((short)(location & unchecked((short)~int16.Flag(bitNo))));

		/// <summary>
		/// Returns location after bit identified by the given position is cleared.
		/// </summary>
		public static byte ClearBit(ref byte location, int bitNo) => location = checked((byte)(location & unchecked((byte)~uint8.Flag(bitNo))));

		/// <summary>
		/// Returns location after bit identified by the given position is cleared.
		/// </summary>
		[CLSCompliant(false)]
		public static uint ClearBit(ref uint location, int bitNo) => location = location & ~uint32.Flag(bitNo);

		/// <summary>
		/// Returns location after bit identified by the given position is cleared.
		/// </summary>
		[CLSCompliant(false)]
		public static ulong ClearBit(ref ulong location, int bitNo) => location = location & ~uint64.Flag(bitNo);

		/// <summary>
		/// Returns location after bit identified by the given position is cleared.
		/// </summary>
		[CLSCompliant(false)]
		public static ushort ClearBit(ref ushort location, int bitNo) => location = checked((ushort)(location & unchecked((ushort)~uint16.Flag(bitNo))));

		/// <summary>
		/// Returns location after bit identified by the given position is cleared.
		/// </summary>
		[CLSCompliant(false)]
		public static sbyte ClearBit(ref sbyte location, int bitNo) => location = checked((sbyte)(location & unchecked((sbyte)~int8.Flag(bitNo))));

		/// <summary>
		/// Returns value after flags defined by the given bit mask are cleared.
		/// </summary>
		public static int Cleared(int value, int flagsToClear) => value & ~flagsToClear;

		/// <summary>
		/// Returns value after flags defined by the given bit mask are cleared.
		/// </summary>
		public static long Cleared(long value, long flagsToClear) => value & ~flagsToClear;

		/// <summary>
		/// Returns value after flags defined by the given bit mask are cleared.
		/// </summary>
		public static short Cleared(short value, short flagsToClear) => checked((short)(value & unchecked((short)~flagsToClear)));

		/// <summary>
		/// Returns value after flags defined by the given bit mask are cleared.
		/// </summary>
		public static byte Cleared(byte value, byte flagsToClear) => checked((byte)(value & unchecked((byte)~flagsToClear)));

		/// <summary>
		/// Returns value after flags defined by the given bit mask are cleared.
		/// </summary>
		[CLSCompliant(false)]
		public static uint Cleared(uint value, uint flagsToClear) => value & ~flagsToClear;

		/// <summary>
		/// Returns value after flags defined by the given bit mask are cleared.
		/// </summary>
		[CLSCompliant(false)]
		public static ulong Cleared(ulong value, ulong flagsToClear) => value & ~flagsToClear;

		/// <summary>
		/// Returns value after flags defined by the given bit mask are cleared.
		/// </summary>
		[CLSCompliant(false)]
		public static ushort Cleared(ushort value, ushort flagsToClear) => checked((ushort)(value & unchecked((ushort)~flagsToClear)));

		/// <summary>
		/// Returns value after flags defined by the given bit mask are cleared.
		/// </summary>
		[CLSCompliant(false)]
		public static sbyte Cleared(sbyte value, sbyte flagsToClear) => checked((sbyte)(value & unchecked((sbyte)~flagsToClear)));

		/// <summary>
		/// Returns "true" if the given tested flags are all set.
		/// </summary>
		public static bool Check<T>(T value, T testedFlags) where T : struct
			=> Enum.GetUnderlyingType(gtype_check.FlagsEnum(typeof(T))) == typeof(int) ? Check((int)(object)value, (int)(object)testedFlags)
			: Enum.GetUnderlyingType(gtype_check.FlagsEnum(typeof(T))) == typeof(long) ? Check((long)(object)value, (long)(object)testedFlags)
			: Enum.GetUnderlyingType(gtype_check.FlagsEnum(typeof(T))) == typeof(short) ? Check((short)(object)value, (short)(object)testedFlags)
			: Enum.GetUnderlyingType(gtype_check.FlagsEnum(typeof(T))) == typeof(byte) ? Check((byte)(object)value, (byte)(object)testedFlags)
			: Enum.GetUnderlyingType(gtype_check.FlagsEnum(typeof(T))) == typeof(uint) ? Check((uint)(object)value, (uint)(object)testedFlags)
			: Enum.GetUnderlyingType(gtype_check.FlagsEnum(typeof(T))) == typeof(ulong) ? Check((ulong)(object)value, (ulong)(object)testedFlags)
			: Enum.GetUnderlyingType(gtype_check.FlagsEnum(typeof(T))) == typeof(ushort) ? Check((ushort)(object)value, (ushort)(object)testedFlags)
			: Enum.GetUnderlyingType(gtype_check.FlagsEnum(typeof(T))) == typeof(sbyte) ? Check((sbyte)(object)value, (sbyte)(object)testedFlags)
			: throw new EGenericType();

		/// <summary>
		/// Returns "true" if the bit identified by the given position is set in the given value.
		/// </summary>
		public static bool CheckBit<T>(T value, int bitNo) where T : struct
			=> Enum.GetUnderlyingType(gtype_check.FlagsEnum(typeof(T))) == typeof(int) ? CheckBit((int)(object)value, bitNo)
			: Enum.GetUnderlyingType(gtype_check.FlagsEnum(typeof(T))) == typeof(long) ? CheckBit((long)(object)value, bitNo)
			: Enum.GetUnderlyingType(gtype_check.FlagsEnum(typeof(T))) == typeof(short) ? CheckBit((short)(object)value, bitNo)
			: Enum.GetUnderlyingType(gtype_check.FlagsEnum(typeof(T))) == typeof(byte) ? CheckBit((byte)(object)value, bitNo)
			: Enum.GetUnderlyingType(gtype_check.FlagsEnum(typeof(T))) == typeof(uint) ? CheckBit((uint)(object)value, bitNo)
			: Enum.GetUnderlyingType(gtype_check.FlagsEnum(typeof(T))) == typeof(ulong) ? CheckBit((ulong)(object)value, bitNo)
			: Enum.GetUnderlyingType(gtype_check.FlagsEnum(typeof(T))) == typeof(ushort) ? CheckBit((ushort)(object)value, bitNo)
			: Enum.GetUnderlyingType(gtype_check.FlagsEnum(typeof(T))) == typeof(sbyte) ? CheckBit((sbyte)(object)value, bitNo)
			: throw new EGenericType();

		/// <summary>
		/// Returns value after the bit identified by the given position is set.
		/// </summary>
		public static int SetBit(ref int location, int bitNo) => location = location | int32.Flag(bitNo);

		/// <summary>
		/// Returns value after the bit identified by the given position is set.
		/// </summary>
		public static long SetBit(ref long location, int bitNo) => location = location | int64.Flag(bitNo);

		/// <summary>
		/// Returns value after the bit identified by the given position is set.
		/// </summary>
		public static short SetBit(ref short location, int bitNo) => location = checked((short)(location | int16.Flag(bitNo)));

		/// <summary>
		/// Returns value after the bit identified by the given position is set.
		/// </summary>
		public static byte SetBit(ref byte location, int bitNo) => location = checked((byte)(location | uint8.Flag(bitNo)));

		/// <summary>
		/// Returns value after the bit identified by the given position is set.
		/// </summary>
		[CLSCompliant(false)]
		public static uint SetBit(ref uint location, int bitNo) => location = location | uint32.Flag(bitNo);

		/// <summary>
		/// Returns value after the bit identified by the given position is set.
		/// </summary>
		[CLSCompliant(false)]
		public static ulong SetBit(ref ulong location, int bitNo) => location = location | uint64.Flag(bitNo);

		/// <summary>
		/// Returns value after the bit identified by the given position is set.
		/// </summary>
		[CLSCompliant(false)]
		public static ushort SetBit(ref ushort location, int bitNo) => location = checked((ushort)(location | uint16.Flag(bitNo)));

		/// <summary>
		/// Returns value after the bit identified by the given position is set.
		/// </summary>
		[CLSCompliant(false)]
		public static sbyte SetBit(ref sbyte location, int bitNo) => location = checked((sbyte)(location | int8.Flag(bitNo)));
	}
}
