/*
 * Fixes the parsing and formatting rules the programs read their arguments with. It covers int and
 * decimal parsing with and without defaults, invariant-culture number parsing, hex prefix and
 * length options, uint ranges, flag text, fixed-width output and string splitting. Each case
 * compares against literal expected values. The one test that changes the current culture restores
 * it in finally, so the other tests see the culture they started with.
 */
using System;
using System.Globalization;
using CommonHelpers;
using Xunit;

namespace CommonHelpers.Tests
{
  // Value and number parsing: the rules the programs read their arguments and options with.
  public class ParsingTests
  {
    [Theory]
    [InlineData("42", true, 42)]
    [InlineData(" -7 ", true, -7)]
    [InlineData("4x", false, 0)]
    [InlineData("99999999999", false, 0)]   // overflow is a parse failure, not an exception
    public void ValueParser_TryParse(string src, bool ok, int expected)
    {
      int dst;
      HParseValueException e;
      // Surrounding spaces are accepted, so " -7 " parses. On failure dst stays 0 and an exception
      // object is handed back instead of thrown, so e is null exactly when parsing succeeds.
      Assert.Equal(ok, HValueParser.TryParse(src, CultureInfo.InvariantCulture, out dst, out e));
      Assert.Equal(expected, dst);
      Assert.Equal(ok, e == null);
    }

    [Fact]
    public void ValueParser_EmptyTextGivesDefaultOnlyWhenOneIsPassed()
    {
      int dst;
      // Whitespace-only text counts as empty. It parses to the default 5 only when one is passed;
      // otherwise TryParse fails and Parse throws.
      Assert.True(HValueParser.TryParse("  ", 5, out dst));
      Assert.Equal(5, dst);
      Assert.False(HValueParser.TryParse("  ", out dst));
      Assert.Throws<HParseValueException>(() => HValueParser.Parse<int>(""));
    }

    [Fact]
    public void NumParser_And_Decimal_UseInvariantCulture()
    {
      Assert.Equal(1.5m, HNumParser.ParseInvariant<decimal>("1.5"));
      decimal d;
      HParseValueException e;
      Assert.True(HDecimal.TryParseInvariant("-12.25", out d, out e));
      Assert.Equal(-12.25m, d);
      // A second decimal point makes the text fail, and the error is returned through e.
      Assert.False(HDecimal.TryParseInvariant("1.2.3", out d, out e));
      Assert.NotNull(e);
    }

    [Theory]
    [InlineData("ff", HHexParseOptions.None, true, 255)]
    [InlineData("0xff", HHexParseOptions.None, false, 0)]          // prefix not allowed
    [InlineData("0xff", HHexParseOptions.AllowPrefix, true, 255)]
    [InlineData("ff", HHexParseOptions.RequirePrefix, false, 0)]   // prefix required
    [InlineData("00ff", HHexParseOptions.RequireFullLength, true, 255)]
    [InlineData("ff", HHexParseOptions.RequireFullLength, false, 0)] // ushort needs 4 digits
    public void HexParser_PrefixAndLengthRules(string src, HHexParseOptions options, bool ok, int expected)
    {
      // Parse throws HParseValueException where the options reject the text, instead of returning
      // a fallback value.
      if (ok)
        Assert.Equal((ushort)expected, HHexParser.Parse<ushort>(src, options));
      else
        Assert.Throws<HParseValueException>(() => HHexParser.Parse<ushort>(src, options));
    }

    [Fact]
    public void UInt32_ParseInvariant_And_HexParse()
    {
      // 4000000000 is above int.MaxValue but fits a uint.
      Assert.Equal(4000000000u, HUInt32.ParseInvariant("4000000000"));
      // Empty text gives the passed default 7, while "-1" is outside the unsigned range and
      // throws.
      Assert.Equal(7u, HUInt32.ParseInvariant("", 7u));
      Assert.Throws<HParseValueException>(() => HUInt32.ParseInvariant("-1"));
      // HexParse trims spaces; with AllowPrefix, "0x10" reads as 16.
      Assert.Equal(0xABCDu, HUInt32.HexParse(" abcd "));
      Assert.Equal(0x10u, HUInt32.HexParse("0x10", HHexParseOptions.AllowPrefix));
    }

    [Theory]
    [InlineData("12", true, 12)]
    [InlineData("1 2", false, 0)]
    public void Int32_TryParseInvariant(string src, bool ok, int expected)
    {
      int dst;
      // The inner space in "1 2" is enough to fail the parse.
      Assert.Equal(ok, HInt32.TryParseInvariant(src, out dst));
      if (ok) Assert.Equal(expected, dst);
      Assert.Equal("12", HInt32.ToNormalString(12));
    }

    // TryParse to text once called itself endlessly (stack overflow); the flag comes back as "1" or "0".
    [Fact]
    public void FlagParser_TryParse_ToText()
    {
      string dst;
      Assert.True(HFlagParser.TryParse(" 1 ", out dst));
      Assert.Equal("1", dst);
      Assert.False(HFlagParser.TryParse("yes", out dst));
      // On failure the text result is null, not an empty string.
      Assert.Null(dst);
    }

    // The nullable-default overloads read invariant text whatever the current culture is.
    [Fact]
    public void NumParser_NullableDefault_UsesInvariantCulture()
    {
      var saved = CultureInfo.CurrentCulture;
      try
      {
        // de-DE uses a comma as its decimal separator, so "1.5" read in that culture would not
        // give 1.5. The expected 1.5 therefore shows the invariant culture is used.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Assert.Equal(1.5m, HNumParser.ParseInvariant<decimal>("1.5", NumberStyles.Number, (decimal?)null));
        decimal d;
        HParseValueException e;
        Assert.True(HNumParser.TryParseInvariantEx<decimal>("2.25", NumberStyles.Number, null, out d, out e));
        Assert.Equal(2.25m, d);
      }
      finally
      {
        CultureInfo.CurrentCulture = saved;
      }
    }

    // Fixed-width layouts: a too-wide value without a marker fills the width; an exact fit is kept whole;
    // the default width holds the widest value.
    [Fact]
    public void FixedWidthStrings_OverflowAndExactFit()
    {
      // 12345 needs five characters but the width is three, so the result is three '#' characters.
      Assert.Equal("###", CommonHelpers.WASM.HInt64.ToDigitalStr(12345, 3, null));
      Assert.Equal("###", CommonHelpers.WASM.HInt32.ToDigitalStr(12345, 3, null));
      // "-128" and "-32768" are exactly 4 and 6 characters long, so the '*' marker is not used.
      Assert.Equal("-128", CommonHelpers.WASM.HSByte.ToFixedWidthStrEx(sbyte.MinValue, 4, '*', ' '));
      Assert.Equal("-32768", CommonHelpers.WASM.HInt16.ToFixedWidthStrEx(short.MinValue, 6, '*', ' '));
      // With no width given, both results are six characters long: UInt16 pads 32767 with '0' and
      // Int16 puts '#' in front.
      Assert.Equal("032767", CommonHelpers.WASM.HUInt16.ToDigitalStr(32767));
      Assert.Equal("#32767", CommonHelpers.WASM.HInt16.ToDigitalStr(32767));
    }

    [Theory]
    [InlineData("a, b ,,c", ",", new[] { "a", "b", "", "c" })]   // given separators: elements trimmed
    [InlineData("  a  b ", null, new[] { "a", "b" })]             // white space: empty entries dropped
    public void String_Split_Auto(string str, string separators, string[] expected)
    {
      // A null separator list means splitting on white space.
      Assert.Equal(expected, HString.Split(str, separators));
    }
  }
}
