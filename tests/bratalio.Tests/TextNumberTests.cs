/*
 * Checks bratalio's hex, string and integer helpers against fixed inputs and outputs.
 */
using System;
using bratalio;
using Xunit;

namespace bratalio.Tests;

/// <summary>String, number and hex helpers.</summary>
public class TextNumberTests
{
    /// <summary>
    /// 0x12345 at width 4 keeps only its low four digits, 2345; 0xA at width 4 with a prefix is
    /// padded to 0x000A.
    /// </summary>
    [Theory]
    [InlineData(0x12345, 4, false, "2345")]
    [InlineData(0xA, 4, true, "0x000A")]
    [InlineData(0xFF, 2, false, "FF")]
    public void Hex_format_keeps_low_digits_and_pads(int value, int width, bool prefix, string expected) =>
        Assert.Equal(expected, hex.Format(value, width, prefix));

    [Fact]
    public void Hex_format_rejects_a_width_too_small_for_the_prefix() =>
        Assert.Throws<ArgumentOutOfRangeException>(() => hex.Format(1, 2, true));

    [Fact]
    public void String_helpers()
    {
        Assert.Equal("a b c", str.AsSingleLine("a\r\nb\nc"));
        // FMT turns CRLF into LF, and with no arguments leaves braces as literal text.
        Assert.Equal("1-2\n3", str.FMT("{0}-{1}\r\n3", 1, 2));
        Assert.Equal("{literal}", str.FMT("{literal}"));
        Assert.Equal("x" + Environment.NewLine + "y", text.CombineLines("x", "y"));
        Assert.Equal("b", str.Or("", null, "b"));
        Assert.True(str.IsOneOf(true, "ABC", "x", "abc"));
    }

    [Fact]
    public void Number_helpers()
    {
        // 7 / 2 is 3.5: RoundDiv rounds it to 4 and UpperDiv takes the ceiling, also 4.
        Assert.Equal(4, int_math.RoundDiv(7, 2));
        Assert.Equal(4, int_math.UpperDiv(7, 2));
        int flags = 0;
        // Bit 31 is the sign bit, so setting it in 0 gives int.MinValue and clearing it gives 0
        // again.
        Assert.Equal(int.MinValue, bitwise.SetBit(ref flags, 31));
        Assert.Equal(0, bitwise.ClearBit(ref flags, 31));
        // 12345 does not fit in 3 characters, so the result keeps the low digits 45 behind a star.
        Assert.Equal("*45", int16.ToFixedWidthStr(12345, 3));
        Assert.Equal("#####", int16.ToDigitalStr(-5));
        Assert.True(bin_exp.IsRegular(8));
        Assert.False(bin_exp.IsRegular(6));
        Assert.Throws<ArgumentOutOfRangeException>(() => boolean.FromInt(2));
    }
}
