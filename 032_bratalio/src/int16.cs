/*
 * Formats short values as fixed-width invariant-culture text, space-padded or zero-padded, and
 * builds single-bit masks.
 */
using System.Globalization;
using System.Security;
using System.Runtime.CompilerServices;

namespace bratalio;

public static class int16
{
    /// <summary>
    /// Six characters hold the widest value, "-32768", and five hold "32767" without a sign.
    /// </summary>
    public const int StdMaxWidth           = 6;
    public const int StdMaxWidthWithoutSign = 5;

    public static string ToNormalStr(short value)
    {
        return value.ToString("G", NumberFormatInfo.InvariantInfo);
    }

    public static string ToFixedWidthStr(short value, int width = StdMaxWidth, char? overflowChar = '*')
    {
        return ToFixedWidthStrX(value, width, overflowChar: overflowChar, ' ');
    }

    public static string ToDigitalStr
    (
      short value, int width = StdMaxWidthWithoutSign,
      char? overflowChar = '*', char badValueChar = '#'
    )
    {
        arg_check.Positive(width, nameof(width));

        return
        (
            (value >= 0) ? ToFixedWidthStrX(value, width, overflowChar: overflowChar, '0')
                         : new string(badValueChar, width)
        );
    }

    public static short Flag(int bitNo)
    {
        // Bit 15 gives 1 << 15 = 32768, which wraps to -32768 in the short cast.
        return (short)(1 << arg_check.InRange(bitNo, 0, 15, nameof(bitNo)));
    }

    public static string ToFixedWidthStrX(short value, [positive] int width, char? overflowChar, char padChar)
    {
        arg_check.Positive(width, nameof(width));

        var valueStrRep = ToNormalStr(value);

        return
        (
            ((valueStrRep.Length == width) || ((valueStrRep.Length > width) && (overflowChar == null))) ?
                valueStrRep
            :
            (valueStrRep.Length <= width) ?
                valueStrRep.PadLeft(width, padChar)
            :
                overflowChar + ((width <= 1) ? "" : valueStrRep[^(width - 1)..])
        );
    }
}
