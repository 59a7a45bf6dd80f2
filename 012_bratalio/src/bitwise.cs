/*
 * Bit and flag helpers for every integral type: Check and CheckBit test bits, CheckMSBit tests the
 * top bit, SetBit, Clear and ClearBit write a ref location and return the new value, and Cleared
 * returns a masked copy. The generic Check<T> and CheckBit<T> pick the typed overload from T's
 * type code. Bit numbers count from 0 at the least significant bit. C# widens narrow operands to
 * int for bitwise operators, so results are cast back to the original type.
 */
using System;

namespace bratalio {
public static class bitwise 
{
  /// <summary>
  /// Every bit of testedFlags must be set: Check(0b1011, 0b0011) is true and Check(0b1001, 0b0011)
  /// is false. A testedFlags of 0 always gives true.
  /// </summary>
  public static bool Check(int value, int testedFlags)
    => (value & testedFlags) == testedFlags;

   public static bool Check(long value, long testedFlags)
    => (value & testedFlags) == testedFlags;

   public static bool Check(short value, short testedFlags)
    => (value & testedFlags) == testedFlags;

   public static bool Check(byte value, byte testedFlags)
    => (value & testedFlags) == testedFlags;

   [CLSCompliant(false)] 
   public static bool Check(uint value, uint testedFlags)
    => (value & testedFlags) == testedFlags;

   [CLSCompliant(false)] 
   public static bool Check(ulong value, ulong testedFlags)
    => (value & testedFlags) == testedFlags;

   [CLSCompliant(false)] 
   public static bool Check(ushort value, ushort testedFlags)
    => (value & testedFlags) == testedFlags;

   [CLSCompliant(false)] 
   public static bool Check(sbyte value, sbyte testedFlags)
    => (value & testedFlags) == testedFlags;

  /// <summary>
  /// Builds a one-bit mask from bitNo and tests it: CheckBit(5, 2) uses mask 4, and 5 &amp; 4 == 4,
  /// so true; CheckBit(5, 1) is false.
  /// </summary>
  public static bool CheckBit(int value, int bitNo) 
  {
    int x = 1 << bitNo;
    return (value & x) == x;
  }

  public static bool CheckBit(long value, int bitNo) 
  {
    long x = 1L << bitNo;
    return (value & x) == x;
  }

  /// <summary>
  /// For bitNo 15 the cast gives mask -32768. Both operands are sign-extended to int, so a short
  /// with its top bit set still matches.
  /// </summary>
  public static bool CheckBit(short value, int bitNo) 
  {
    short x = (short)(1 << bitNo);
    return (value & x) == x;
  }

  public static bool CheckBit(byte value, int bitNo) 
  {
    byte x = (byte)(1 << bitNo);
    return (value & x) == x;
  }

  [CLSCompliant(false)] 
  public static bool CheckBit(uint value, int bitNo) 
  {
    uint x = (uint)(1 << bitNo);
    return (value & x) == x;
  }

  [CLSCompliant(false)] 
  public static bool CheckBit(ulong value, int bitNo) 
  {
    ulong x = (ulong)(1L << bitNo);
    return (value & x) == x;
  }

  [CLSCompliant(false)] 
  public static bool CheckBit(ushort value, int bitNo) 
  {
    ushort x = (ushort)(1 << bitNo);
    return (value & x) == x;
  }

  [CLSCompliant(false)] 
  public static bool CheckBit(sbyte value, int bitNo) 
  {
    sbyte x = (sbyte)(1 << bitNo);
    return (value & x) == x;
  }

  // .. MostSignificantBit

  public static bool CheckMSBit(int value)
    => value < 0;

  /// <summary>
  /// Signed types hold the top bit as the sign, so value &lt; 0 tests it. The byte and unsigned
  /// versions compare against the top bit's own value, such as 0x80 for byte.
  /// </summary>
  public static bool CheckMSBit(long value)
    => value < 0;

  public static bool CheckMSBit(short value)
    => value < 0;

  public static bool CheckMSBit(byte value)
    => value >= 0x80;

  [CLSCompliant(false)] 
  public static bool CheckMSBit(uint value)
    => value >= 0x80000000u;

  [CLSCompliant(false)] 
  public static bool CheckMSBit(ulong value)
    => value >= 0x8000000000000000ul;

  [CLSCompliant(false)] 
  public static bool CheckMSBit(ushort value)
    => value >= 0x8000;

  [CLSCompliant(false)] 
  public static bool CheckMSBit(sbyte value)
    => value < 0;

  /// <summary>
  /// Writes the cleared value back through the ref and returns it: location 0b1111 with
  /// flagsToClear 0b0101 becomes 0b1010. Flags not set in location stay unset.
  /// </summary>
  public static int Clear(ref int location, int flagsToClear)
    => location = ~flagsToClear & location;

   public static long Clear(ref long location, long flagsToClear)
    => location = ~flagsToClear & location;

   /// <summary>
   /// ~ on a short yields an int, hence the cast back to short after masking.
   /// </summary>
   public static short Clear(ref short location, short flagsToClear)
    => location = (short)(~flagsToClear & location);

   public static byte Clear(ref byte location, byte flagsToClear)
    => location = (byte)(~flagsToClear & location);

   [CLSCompliant(false)] 
   public static uint Clear(ref uint location, uint flagsToClear)
    => location = ~flagsToClear & location;

   [CLSCompliant(false)] 
   public static ulong Clear(ref ulong location, ulong flagsToClear)
    => location = ~flagsToClear & location;

   [CLSCompliant(false)] 
   public static ushort Clear(ref ushort location, ushort flagsToClear)
    => location = (ushort)(~flagsToClear & location);

   [CLSCompliant(false)] 
   public static sbyte Clear(ref sbyte location, sbyte flagsToClear)
    => location = (sbyte)(~flagsToClear & location);

  /// <summary>
  /// Same as Clear with a one-bit mask: ClearBit(ref x, 3) on x = 15 stores and returns 7.
  /// </summary>
  public static int ClearBit(ref int location, int bitNo)
  {
    int x = 1 << bitNo;
    return location = ~x & location;
  }

  public static long ClearBit(ref long location, int bitNo)
  {
    long x = 1L << bitNo;
    return location = ~x & location;
  }

  public static short ClearBit(ref short location, int bitNo)
  {
    short x = (short)(1 << bitNo);
    return location = (short)(~x & location);
  }

  public static byte ClearBit(ref byte location, int bitNo)
  {
    byte x = (byte)(1 << bitNo);
    return location = (byte)(~x & location);
  }

  [CLSCompliant(false)] 
  public static uint ClearBit(ref uint location, int bitNo)
  {
    uint x = (uint)(1 << bitNo);
    return location = ~x & location;
  }

  [CLSCompliant(false)] 
  public static ulong ClearBit(ref ulong location, int bitNo)
  {
    ulong x = (ulong)(1L << bitNo);
    return location = ~x & location;
  }

  [CLSCompliant(false)] 
  public static ushort ClearBit(ref ushort location, int bitNo)
  {
    ushort x = (ushort)(1 << bitNo);
    return location = (ushort)(~x & location);
  }

  [CLSCompliant(false)] 
  public static sbyte ClearBit(ref sbyte location, int bitNo)
  {
    sbyte x = (sbyte)(1 << bitNo);
    return location = (sbyte)(~x & location);
  }

  /// <summary>
  /// Non-ref form of Clear: returns the masked copy and leaves the caller's variable as it was.
  /// </summary>
  public static int Cleared(int value, int flagsToClear)
    => ~flagsToClear & value;

  public static long Cleared(long value, long flagsToClear)
    => ~flagsToClear & value;

  public static short Cleared(short value, short flagsToClear)
    => (short)(~flagsToClear & value);

  public static byte Cleared(byte value, byte flagsToClear)
    => (byte)(~flagsToClear & value);

  [CLSCompliant(false)] 
  public static uint Cleared(uint value, uint flagsToClear)
    => ~flagsToClear & value;

  [CLSCompliant(false)] 
  public static ulong Cleared(ulong value, ulong flagsToClear)
    => ~flagsToClear & value;

  [CLSCompliant(false)] 
  public static ushort Cleared(ushort value, ushort flagsToClear)
    => (ushort)(~flagsToClear & value);

  [CLSCompliant(false)] 
  public static sbyte Cleared(sbyte value, sbyte flagsToClear)
    => (sbyte)(~flagsToClear & value);

  /// <summary>
  /// Dispatches on Type.GetTypeCode(typeof(T)); the (object) cast boxes value, which is then
  /// unboxed as the matching primitive. An enum reports its underlying type's code, so a flags enum
  /// based on int goes to the int overload. Any other T, such as float or bool, throws
  /// EGenericType.
  /// </summary>
  public static bool Check<T>(T value, T testedFlags) where T: struct
  {
    switch(Type.GetTypeCode(typeof(T))) {
      case TypeCode.Int32:
        return Check((int)(object)value,(int)(object)testedFlags);
      case TypeCode.Int64:
        return Check((long)(object)value,(long)(object)testedFlags);
      case TypeCode.Int16:
        return Check((short)(object)value,(short)(object)testedFlags);
      case TypeCode.Byte:
        return Check((byte)(object)value,(byte)(object)testedFlags);
      case TypeCode.UInt32:
        return Check((uint)(object)value,(uint)(object)testedFlags);
      case TypeCode.UInt64:
        return Check((ulong)(object)value,(ulong)(object)testedFlags);
      case TypeCode.UInt16:
        return Check((ushort)(object)value,(ushort)(object)testedFlags);
      case TypeCode.SByte:
        return Check((sbyte)(object)value,(sbyte)(object)testedFlags);
      default:
         throw e_generic_type.New(typeof(T).ToString());
    }
  }

  /// <summary>
  /// Same dispatch as Check&lt;T&gt;, with bitNo passed through unchanged.
  /// </summary>
  public static bool CheckBit<T>(T value, int bitNo) where T: struct
  {
    switch(Type.GetTypeCode(typeof(T))) {
      case TypeCode.Int32:
        return CheckBit((int)(object)value,bitNo);
      case TypeCode.Int64:
        return CheckBit((long)(object)value,bitNo);
      case TypeCode.Int16:
        return CheckBit((short)(object)value,bitNo);
      case TypeCode.Byte:
        return CheckBit((byte)(object)value,bitNo);
      case TypeCode.UInt32:
        return CheckBit((uint)(object)value,bitNo);
      case TypeCode.UInt64:
        return CheckBit((ulong)(object)value,bitNo);
      case TypeCode.UInt16:
        return CheckBit((ushort)(object)value,bitNo);
      case TypeCode.SByte:
        return CheckBit((sbyte)(object)value,bitNo);
      default:
         throw e_generic_type.New(typeof(T).ToString());
    }
  }

  /// <summary>
  /// ORs in the one-bit mask, then stores and returns the result: SetBit(ref x, 2) on x = 1 gives
  /// 5. Setting a bit that is already set leaves the value as is.
  /// </summary>
  public static int SetBit(ref int location, int bitNo)
  {
    int x = 1 << bitNo;
    return location = x | location;
  }

  public static long SetBit(ref long location, int bitNo)
  {
    long x = 1L << bitNo;
    return location = x | location;
  }

  public static short SetBit(ref short location, int bitNo)
  {
    short x = (short)(1 << bitNo);
    return location = (short)(x | location);
  }

  public static byte SetBit(ref byte location, int bitNo)
  {
    byte x = (byte)(1 << bitNo);
    return location = (byte)(x | location);
  }

  [CLSCompliant(false)] 
  public static uint SetBit(ref uint location, int bitNo)
  {
    uint x = (uint)(1 << bitNo);
    return location = x | location;
  }

  [CLSCompliant(false)] 
  public static ulong SetBit(ref ulong location, int bitNo)
  {
    ulong x = (ulong)(1L << bitNo);
    return location = x | location;
  }

  [CLSCompliant(false)] 
  public static ushort SetBit(ref ushort location, int bitNo)
  {
    ushort x = (ushort)(1 << bitNo);
    return location = (ushort)(x | location);
  }

  [CLSCompliant(false)] 
  public static sbyte SetBit(ref sbyte location, int bitNo)
  {
    sbyte x = (sbyte)(1 << bitNo);
    return location = (sbyte)(x | location);
  }
} // bitwise

}
