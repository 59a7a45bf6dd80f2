/*
 * Exercises the bratalio argument and type checks: each returns its checked value when it passes
 * and otherwise throws a specific exception, often carrying the parameter name.
 */
using System;
using bratalio;
using Xunit;

namespace bratalio.Tests;

/// <summary>Argument and type checks with their exceptions.</summary>
public class ChecksTests
{
    [Theory]
    [InlineData(0, true)]
    [InlineData(31, true)]
    [InlineData(32, false)]
    [InlineData(-1, false)]
    public void InRange_includes_both_ends(int value, bool accepted)
    {
        // Both bounds are inclusive: 0 and 31 pass and come back unchanged, while 32 and -1 throw
        // with ParamName bitNo.
        if (accepted)
            Assert.Equal(value, arg_check.InRange(value, 0, 31, "bitNo"));
        else
            Assert.Equal("bitNo", Assert.Throws<ArgumentOutOfRangeException>(() => arg_check.InRange(value, 0, 31, "bitNo")).ParamName);
    }

    [Fact]
    public void NotNegative_and_Positive_reject_NaN_and_zero()
    {
        // NaN fails the not-negative check; zero fails Positive but passes NotNegative.
        Assert.Throws<ArgumentOutOfRangeException>(() => arg_check.NotNegative(double.NaN, "x"));
        Assert.Throws<ArgumentOutOfRangeException>(() => arg_check.Positive(0, "x"));
        Assert.Equal(0, arg_check.NotNegative(0, "x"));
    }

    [Fact]
    public void NotNulls_rejects_a_null_item()
    {
        Assert.Equal(2, arg_check.NotNulls(new[] { "a", "b" }, "values").Length);
        // One null item is enough to reject the whole array.
        Assert.Throws<ArgumentException>(() => arg_check.NotNulls(new[] { "a", null }, "values"));
    }

    [Theory]
    [InlineData(null)]
    [InlineData("")]
    public void NE_rejects_null_and_empty(string value) =>
        Assert.Equal("name", Assert.Throws<ArgumentException>(() => str_argcheck.NE(value, "name")).ParamName);

    [Fact]
    public void Type_checks_throw_their_exceptions()
    {
        // TypeOf returns the tested type when it derives from T; string does not derive from
        // Exception.
        Assert.Equal(typeof(ArgumentNullException), type_argcheck.TypeOf<ArgumentException>(typeof(ArgumentNullException), "t"));
        Assert.Throws<ArgumentException>(() => type_argcheck.TypeOf<Exception>(typeof(string), "t"));
        Assert.Throws<EGenericType>(() => gtype_check.Enum(typeof(int)));
        // DayOfWeek is an enum without the Flags attribute, so FlagsEnum rejects it.
        Assert.Throws<EGenericType>(() => gtype_check.FlagsEnum(typeof(DayOfWeek)));
    }

    [Fact]
    public void ByRef_accepts_classes_and_rejects_value_types()
    {
        Assert.Equal(typeof(string), gtype_check.ByRef(typeof(string)));
        Assert.Throws<EGenericType>(() => gtype_check.ByRef(typeof(int)));
    }
}
