/*
 * Works on native-size unsigned integers. It provides an all-bits-set constant sized to the
 * pointer width, an atomic exchange, substitution helpers that replace zero, all-bits or a chosen
 * value, hex formatting and hex parsing. Parsing reuses HUInt64's hex routines and converts the
 * result to nuint. The TryHexParse overloads follow the same try/catch pattern as in HUInt64, with
 * dst set to 0 or def on failure.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace CommonHelpers
{
  // Helpers for UIntPtr

  [CLSCompliant(false)]
  public static class HUIntPtr
  {
    /// <summary>
    /// With 8-byte pointers this is 0xFFFFFFFFFFFFFFFF, otherwise 0xFFFFFFFF, so it is a nuint with
    /// every bit set on either width.
    /// </summary>
    public static readonly nuint AllBitsValue =
      HSysConst.UIntPtrSize == sizeof(ulong) ? new UIntPtr(ulong.MaxValue) : new UIntPtr(uint.MaxValue);

    /// <summary>
    /// Unsafe.As views the nuint storage as nint so that the nint overload of Interlocked.Exchange
    /// can swap it atomically. The old value comes back, and unchecked reinterprets it as unsigned,
    /// e.g. an old 0xFFFFFFFF returns as 0xFFFFFFFF rather than raising an error.
    /// </summary>
    public static nuint Exchange([HVolatileAccess] ref nuint operand, nuint value) =>
      unchecked((nuint)Interlocked.Exchange(ref Unsafe.As<nuint, nint>(ref operand), (nint)value));

    public static nuint ZeroValueExchange([HVolatileAccess] ref nuint operand) =>
      HUIntPtr.Exchange(ref operand, UIntPtr.Zero);

    public static nuint AllBitsValueExchange([HVolatileAccess] ref nuint operand) =>
      HUIntPtr.Exchange(ref operand, HUIntPtr.AllBitsValue);

    public static void Swap([HVolatileAccess] ref nuint operand_1, [HVolatileAccess] ref nuint operand_2)
    {
      // Three plain assignments with no Interlocked call, so the two values are not exchanged as
      // one atomic step.
      nuint tmp = operand_1;
      operand_1 = operand_2;
      operand_2 = tmp;
    }

    public static nuint ZeroValueSubstitution(nuint value, nuint subst)
    {
      // Example: ZeroValueSubstitution(0, 5) is 5, and ZeroValueSubstitution(7, 5) is 7.
      return value == UIntPtr.Zero ? subst : value;
    }

    public static nuint SubstiteZeroValue([HVolatileAccess] ref nuint operand, nuint subst)
    {
      // Unlike Exchange, the read and the write are separate steps; the value returned is the
      // operand after any substitution.
      if (operand == UIntPtr.Zero)
        operand = subst;

      return operand;
    }

    public static nuint AllBitsValueSubstitution(nuint value, nuint subst)
    {
      return value == HUIntPtr.AllBitsValue ? subst : value;
    }

    public static nuint SubstituteAllBitsValue([HVolatileAccess] ref nuint operand, nuint subst)
    {
      // Compares against AllBitsValue for this process's pointer width.
      if (operand == HUIntPtr.AllBitsValue)
        operand = subst;

      return operand;
    }

    public static nuint XValueSubstitution(nuint value, nuint xValue, nuint subst)
    {
      return value == xValue ? subst : value;
    }

    public static nuint SubstituteXValue([HVolatileAccess] ref nuint operand, nuint xValue, nuint subst)
    {
      if (operand == xValue)
        operand = subst;

      return operand;
    }

    public static string ToNormalString(nuint value) => value.ToString();

    /// <summary>
    /// x16 pads to sixteen digits on every pointer width, so 255 prints as "00000000000000ff" even
    /// with 4-byte pointers.
    /// </summary>
    public static string ToHexString(nuint value) => value.ToString("x16");

    public static string ToHexString(nuint value, bool withPrefix) =>
      withPrefix ? "0x" + ToHexString(value) : ToHexString(value);

    public static nuint HexParse(string src)
    {
      // Parses through HUInt64 as a 64-bit value and then converts it to nuint.
      return (nuint)HUInt64.HexParse(src);
    }

    public static nuint HexParse(string src, nuint def)
    {
      // def is widened to ulong for HUInt64, which never loses bits.
      return (nuint)HUInt64.HexParse(src, (ulong)def);
    }

    public static nuint HexParse(string src, HHexParseOptions options)
    {
      return (nuint)HUInt64.HexParse(src, options);
    }

    public static nuint HexParse(string src, HHexParseOptions options, nuint def)
    {
      return (nuint)HUInt64.HexParse(src, options, (ulong)def);
    }

    public static bool TryHexParse(string src, out nuint dst)
    {
      dst = 0;

      try
      {
        // Any exception gives false with dst at 0.
        dst = HexParse(src);
        return true;
      }
      catch
      {
        return false;
      }
    }

    public static bool TryHexParse(string src, nuint def, out nuint dst)
    {
      dst = 0;

      try
      {
        dst = HexParse(src, def);
        return true;
      }
      catch
      {
        dst = def;
        return false;
      }
    }

    public static bool TryHexParse(string src, out nuint dst, out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        dst = HexParse(src);
        return true;
      }
      catch (HParseValueException ex)
      {
        // Only HParseValueException is captured; other exception types propagate.
        e = ex;
        return false;
      }
    }

    public static bool TryHexParse(string src, nuint def, out nuint dst,
      out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        dst = HexParse(src, def);
        return true;
      }
      catch (HParseValueException ex)
      {
        e = ex;
        // def replaces the result only for the captured exception type.
        dst = def;
        return false;
      }
    }

    public static bool TryHexParse(string src, HHexParseOptions options, out nuint dst)
    {
      dst = 0;

      try
      {
        dst = HexParse(src, options);
        return true;
      }
      catch
      {
        return false;
      }
    }

    public static bool TryHexParse(string src, HHexParseOptions options, nuint def, out nuint dst)
    {
      dst = 0;

      try
      {
        dst = HexParse(src, options, def);
        return true;
      }
      catch
      {
        dst = def;
        return false;
      }
    }

    public static bool TryHexParse(string src, HHexParseOptions options, out nuint dst,
      out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        dst = HexParse(src, options);
        return true;
      }
      catch (HParseValueException ex)
      {
        e = ex;
        return false;
      }
    }

    public static bool TryHexParse(string src, HHexParseOptions options, nuint def, out nuint dst,
      out HParseValueException? e)
    {
      dst = 0;
      e = null;

      try
      {
        dst = HexParse(src, options, def);
        return true;
      }
      catch (HParseValueException ex)
      {
        e = ex;
        dst = def;
        return false;
      }
    }
  }
}
