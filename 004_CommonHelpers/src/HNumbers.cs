using System;

namespace CommonHelpers
{
  public static class HDouble
  {
    /// <summary>
    /// Neither NaN nor an infinity.
    /// </summary>
    public static bool IsFiniteNumber(double value)
    {
      return !Double.IsNaN(value) && !Double.IsInfinity(value);
    }
  }

  public static class HDecimal
  {
    /// <summary>
    /// Parses with the invariant culture (a point as decimal separator).
    /// </summary>
    public static bool TryParseInvariant(string src, out decimal dst, out HParseValueException e)
    {
      return HNumParser.TryParseInvariant<decimal>(src, out dst, out e);
    }
  }

  public static class HFlags
  {
    /// <summary>
    /// Whether every bit of flag is set in flags.
    /// </summary>
    public static bool Check<T>(T flags, T flag)
      where T : struct, Enum
    {
      ulong f = Convert.ToUInt64(flag);
      return (Convert.ToUInt64(flags) & f) == f;
    }
  }
}
