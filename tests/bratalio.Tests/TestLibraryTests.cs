/*
 * Checks the Test namespace's extension methods over bratalio: null and zero checks that return
 * what they check, text normalizing and formatting, and exception-message collection.
 */
using System;
using System.Reflection;
using Test;
using Xunit;

namespace bratalio.Tests;

/// <summary>Test's extensions (NN, NZ, V, STR, TXT, TXT_N, TXT_E, FMT, EM) over bratalio.</summary>
public class TestLibraryTests
{
    [Fact]
    public void Null_checks_name_the_checked_value()
    {
        string s = "a";
        Assert.Same(s, s.NN());
        // The failure message carries the parameter name sourceInstance.
        Assert.Contains("sourceInstance", Assert.Throws<NullReferenceException>(() => ((string)null).NN()).Message);
        Assert.Equal((nint)5, ((nint)5).NZ());
        Assert.Throws<EZeroValue>(() => ((nint)0).NZ());
        Assert.Equal(3, ((int?)3).V());
        Assert.Throws<ENullValue>(() => ((int?)null).V());
    }

    [Fact]
    public void Text_helpers()
    {
        Assert.Equal("", ((object)null).STR(false));
        Assert.Throws<NullReferenceException>(() => ((object)null).STR());
        // TXT_N turns both CRLF and a lone CR into LF, while TXT returns this text unchanged.
        Assert.Equal("a\nb\nc", "a\r\nb\rc".TXT_N());
        Assert.Equal("a\r\nb", "a\r\nb".TXT());
        Assert.Equal("", ((string)null).TXT_E());
        Assert.Equal("1+1=2", "{0}+{0}={1}".FMT(1, 2));
    }

    [Fact]
    public void EM_skips_packing_exceptions()
    {
        var e = new TargetInvocationException(new AggregateException(new InvalidOperationException("real")));
        // By default EM skips both wrappers to the innermost message; given AggregateException,
        // the outer message is kept as a bullet line and only AggregateException is skipped.
        Assert.Equal("real", e.EM());
        Assert.Equal("• " + e.Message + Environment.NewLine + "• real", e.EM(typeof(AggregateException)));
    }
}
