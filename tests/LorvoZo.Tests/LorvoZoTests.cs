/*
 * Tests check the LorvoZo helpers through what callers see: argument and result checks, number
 * parsing and arithmetic, reflection and array helpers, multi-object locking, text building,
 * tracing, and library initialization. Many tests set process-wide switches such as
 * XHFatalError.Flags, XHAssertion.UseExceptions, the process-owner setting or the current culture.
 * Each of these tests restores the switch in a finally block, so later tests start from the
 * defaults. Initialization tests call LorvoZoLibrary.Initialize with a set of flags and then read
 * the resulting global state.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using LorvoZo;
using Xunit;

// XHTrace traces only in assemblies marked for it; the library keeps process-wide state, so the
// tests run one at a time.
[assembly: XHTraceConfiguration]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorvoZo.Tests
{
  public class ChecksTests
  {
    [Theory]
    [InlineData(5, true)]
    [InlineData(1, true)]
    [InlineData(11, false)]
    public void VerifyBetween_AcceptsOnlyTheInclusiveRange(int value, bool accepted)
    {
      // Only 1 and 11 are checked at the edges of 1..10: value 1 passes, so the lower bound counts
      // as inside, and 11 fails.
      var error = Record.Exception(() => XHArgChecking.VerifyBetween(value, 1, 10));
      Assert.Equal(accepted, error == null);
      if (!accepted) Assert.IsType<ArgumentOutOfRangeException>(error);
    }

    [Fact]
    public void FailedChecks_ThrowTheirOwnExceptions()
    {
      Assert.Throws<ArgumentNullException>(() => XHArgChecking.VerifyNotNulls("a", null));
      Assert.Throws<XHResultNullException>(() => XHResultChecking.VerifyNotNull(null));
      Assert.Throws<XHAssertionFailedException>(() => XHAssertion.Verify(false));
    }

    [Fact]
    public void FailedAssertionWithoutExceptions_IsFatalError()
    {
      // The thread is marked as main before the fatal-error path runs, as Initialize does with
      // SpecifyMainThread in the later tests.
      XHProgram.SpecifyMainThread();
      XHAssertion.UseExceptions = false;
      // With assertion exceptions off and these flags on, a failed assertion takes the fatal-error
      // path and surfaces as XHFatalErrorException instead of XHAssertionFailedException.
      XHFatalError.Flags = XHFatalErrorFlags.RaiseOnUnhandledException | XHFatalErrorFlags.UseFatalErrorException;
      try
      {
        // A passing Verify returns null, so only FAIL reaches the fatal path.
        Assert.Null(XHAssertion.Verify(true));
        var e = Assert.Throws<XHFatalErrorException>(() => XHAssertion.FAIL("broken rule"));
        Assert.Contains("broken rule", e.Message);
      }
      finally { XHAssertion.UseExceptions = true; XHFatalError.Flags = XHFatalErrorFlags.None; }
    }
  }

  public class NumberTests
  {
    [Theory]
    [InlineData(" 1234 ", true, 1234)]
    [InlineData("-7", true, -7)]
    [InlineData("12x", false, 0)]
    [InlineData("99999999999", false, 0)]
    public void Int32_TryParse(string src, bool ok, int expected)
    {
      // The test expects dst to be 0 and e to be null on the matching outcome.
      // NumberStyles.Integer accepts the spaces around " 1234 ", and 99999999999 is above
      // Int32.MaxValue, so that case fails.
      Assert.Equal(ok, XHInt32.TryParse(src, NumberStyles.Integer, CultureInfo.InvariantCulture, out int dst, out XHParseValueException e));
      Assert.Equal(expected, dst);
      Assert.Equal(ok, e == null);
    }

    [Fact]
    public void Parsers_UseDefaultForBlankAndReadHex()
    {
      // Whitespace-only input returns the supplied default of 7.5. Int32.ParseInvariant on an
      // empty string has no default and throws.
      Assert.Equal(7.5m, XHDecimal.ParseInvariant("  ", 7.5m));
      Assert.Throws<XHParseValueException>(() => XHInt32.ParseInvariant(""));
      Assert.Equal(255, XHByte.HexParse("FF"));
      // 48879 is BEEF in hex. The true argument gives the 0x prefix and zero padding to eight
      // digits.
      Assert.Equal("0x0000BEEF", XHUInt32.ToHexString(48879u, true));
    }

    [Theory]
    [InlineData(0, 1u)]
    [InlineData(31, 0x80000000u)]
    public void UInt32_Flag(int bitNo, uint expected) => Assert.Equal(expected, XHUInt32.Flag(bitNo));

    [Fact]
    public void UInt32_FlagOutOfRangeThrows() => Assert.Throws<ArgumentOutOfRangeException>(() => XHUInt32.Flag(32));

    [Fact]
    public void InvariantParsers_IgnoreTheCurrentCulture()
    {
      var saved = CultureInfo.CurrentCulture;
      // German culture uses a comma as its decimal separator, so "1.5" read with current-culture
      // rules would not give 1.5.
      CultureInfo.CurrentCulture = new CultureInfo("de-DE");
      try
      {
        Assert.Equal(1.5, XHValueParser.ParseInvariant<double>("1.5"));
        Assert.Equal(1.5m, XHNumParser.ParseInvariant<decimal>("1.5", NumberStyles.Number, (decimal?)null));
      }
      finally { CultureInfo.CurrentCulture = saved; }
    }

    [Fact]
    public void Round_HalvesGoAwayFromZero()
    {
      // 2.5 rounds to 3, away from zero; the default Math.Round rounds half to even and would give
      // 2.
      Assert.Equal(3, XHArith.Round(2.5));
      Assert.Equal(XHArith.IntAvg(2, 3), XHArith.SafeIntAvg(2, 3));
      // UpperDiv rounds up toward positive infinity: 7/2 = 3.5 becomes 4, and -7/2 = -3.5 becomes
      // -3.
      Assert.Equal((4, -3), (XHArith.UpperDiv(7, 2), XHArith.UpperDiv(-7, 2)));
    }

    [Fact]
    public void ElapsedMilliseconds_TickCountsAreMilliseconds()
    {
      Assert.Equal(2000, XHDateTime.ElapsedMilliseconds(1000L, 3000L));
      // When the end count is below the start count, the count has wrapped: (MaxTicks - start) +
      // end = 10 + 5 = 15.
      Assert.Equal(15, XHDateTime.ElapsedMilliseconds(XHDateTime.MaxTicks - 10, 5L));
    }
  }

  public class ReflectionAndArrayTests
  {
    [Fact]
    public void PropertyInfo_ReadsAndWritesInstanceProperties()
    {
      var sb = new StringBuilder("abc");
      Assert.Equal(3, XHPropertyInfo.GetInstanceValue(sb, "Length"));
      // Setting StringBuilder.Length to 1 through reflection cuts the text down to its first
      // character.
      XHPropertyInfo.SetInstanceValue(sb, "Length", 1);
      Assert.Equal("a", sb.ToString());
    }

    [Fact]
    public void Insert_AtTheEndAppends()
    {
      Assert.Equal(new[] { 1, 2, 3 }, XHArray.Insert(new[] { 1, 3 }, 1, 2));
      // An index equal to the array length (2 here) is allowed and appends the value.
      Assert.Equal(new[] { 1, 2, 3 }, XHArray.Insert(new[] { 1, 2 }, 2, 3));
    }
  }

  public class ThreadingTests
  {
    [Fact]
    public void Monitor_EntersAllAndExitsInReverse()
    {
      object a = new object(), b = new object();
      XHMonitor.Enter(a, b);
      // Monitor.IsEntered is true only when the calling thread holds the lock, so this confirms
      // both objects are held by this thread.
      Assert.True(Monitor.IsEntered(a) && Monitor.IsEntered(b));
      XHMonitor.Exit(a, b);
      Assert.False(Monitor.IsEntered(a) || Monitor.IsEntered(b));
    }

    [Fact]
    public void Monitor_EnterIfFalseLocksNothing()
    {
      // With a false condition nothing is locked, so a null object is accepted and the call
      // returns false; with true the null is rejected.
      Assert.False(XHMonitor.EnterIf(false, null));
      Assert.Throws<ArgumentNullException>(() => XHMonitor.EnterIf(true, null));
    }
  }

  public class TextBuilderTests
  {
    [Fact]
    public void AppendLine_SeparatesBlocksButNotTheFirst()
    {
      var sb = new StringBuilder();
      XHTextBuilder.AppendLine(sb, true, "a");
      XHTextBuilder.AppendLine(sb, true, "b {0}", 2);
      XHTextBuilder.AppendLine(sb, "c");
      var nl = Environment.NewLine;
      // The separator is written before each text: "a" is first and gets none, "b 2" gets a blank
      // line (two newlines), and the plain overload for "c" gets one newline.
      Assert.Equal("a" + nl + nl + "b 2" + nl + "c", sb.ToString());
    }

    [Fact]
    public void ConvertAsText_NormalizesLineBreaks()
    {
      var nl = Environment.NewLine;
      // Both "\r\n" and "\n" become Environment.NewLine. ToLines splits on "\n" and returns the
      // pieces without the breaks.
      Assert.Equal("x" + nl + "y" + nl + "z", XHTextBuilder.ConvertAsText("x\r\ny\nz").ToString());
      Assert.Equal(new[] { "x", "y" }, XHTextBuilder.ToLines("x\ny").ToArray());
    }

    [Fact]
    public void AsStringComparer_IgnoreCase_InCurrentCulture()
    {
      // A true argument makes the comparison ignore case, so "abc" and "ABC" compare equal.
      Assert.Equal(0, new XHAsStringComparer(true).Compare("abc", "ABC"));
      Assert.NotEqual(0, new XHAsStringComparer(false).Compare("abc", "ABC"));
    }
  }

  public class TracingTests
  {
    /// <summary>
    /// A trace listener that collects every Write and WriteLine into one buffer so the test can
    /// inspect the exact traced text.
    /// </summary>
    private sealed class Capture : TraceListener
    {
      public readonly StringBuilder Text = new StringBuilder();
      public override void Write(string message) => Text.Append(message);
      public override void WriteLine(string message) => Text.AppendLine(message);
    }

    [Fact]
    public void TraceBlock_PrintsEntryMessageAndExit()
    {
      var capture = new Capture();
      // The listener is removed in finally so it stops collecting output from later tests.
      Trace.Listeners.Add(capture);
      try
      {
        using (new XHTrace("Block-1"))
          XHTrace.PrintWarning("value {0}", 42);
      }
      finally { Trace.Listeners.Remove(capture); }

      // The output is split at newlines and blank lines are dropped. That should leave exactly
      // three lines: the entry line, the warning and the exit line.
      var lines = capture.Text.ToString().Split(Environment.NewLine).Where(l => l != "").ToArray();
      Assert.Equal(3, lines.Length);
      Assert.EndsWith("— >> === In \"Block-1\": ===", lines[0]);
      Assert.EndsWith("W >> value 42", lines[1]);
      Assert.EndsWith("— >> === Out of \"Block-1\". ===", lines[2]);
      // Each traced line starts with the main module name, followed by a kind marker ("—" or "W")
      // and ">>".
      Assert.StartsWith(XHProgram.MainModuleName, lines[1]);
    }
  }

  public class InitializeTests
  {
    [Theory]
    [InlineData(LorvoZoLibInitFlags.None, XHFatalErrorFlags.None)]
    [InlineData(LorvoZoLibInitFlags.IsProcessOwner, XHFatalErrorFlags.ProcessOwnerDefaults)]
    [InlineData(LorvoZoLibInitFlags.IsProcessOwner | LorvoZoLibInitFlags.AvoidFatalErrorOnUnhandledException,
      XHFatalErrorFlags.ShowReport | XHFatalErrorFlags.TerminateEntireProcess)]
    [InlineData(LorvoZoLibInitFlags.AvoidFatalErrorOnUnhandledExceptionUnderDebugger,
      XHFatalErrorFlags.AvoidRaiseOnUnhandledExceptionUnderDebugger)]
    [InlineData(LorvoZoLibInitFlags.IsProcessOwner | LorvoZoLibInitFlags.IgnoreFatalErrorRelatedInit, XHFatalErrorFlags.None)]
    public void Initialize_SetsFatalErrorFlags(LorvoZoLibInitFlags flags, XHFatalErrorFlags expected)
    {
      // Flags are cleared first so only this Initialize call decides the result; with
      // IgnoreFatalErrorRelatedInit the expected result stays None.
      XHFatalError.Flags = XHFatalErrorFlags.None;
      try
      {
        // SpecifyMainThread is added in every case, which is why IsInMainThread must be true
        // afterwards.
        LorvoZoLibrary.Initialize(flags | LorvoZoLibInitFlags.SpecifyMainThread);
        Assert.Equal(expected, XHFatalError.Flags);
        Assert.True(XHProgram.IsInMainThread);
      }
      finally { XHFatalError.Flags = XHFatalErrorFlags.None; XHProgram.SpecifyIsProcessOwner(null); }
    }

    [Fact]
    public void Initialize_FullFunctionalModeMakesProcessOwner()
    {
      // The process is marked as not the owner beforehand, so the later true values can only come
      // from FullFunctionalMode.
      XHProgram.SpecifyIsProcessOwner(false);
      Assert.False(LorvoZoLibrary.IsInFullFunctionalMode);

      LorvoZoLibrary.Initialize(LorvoZoLibInitFlags.FullFunctionalMode | LorvoZoLibInitFlags.IgnoreFatalErrorRelatedInit);

      Assert.True(XHProgram.IsProcessOwner);
      Assert.True(LorvoZoLibrary.IsInFullFunctionalMode);
      XHProgram.SpecifyIsProcessOwner(null);
    }

    [Fact]
    public void Initialize_AvoidFatalErrorOnAssertionMakesAssertionsThrow()
    {
      XHFatalError.Flags = XHFatalErrorFlags.RaiseOnUnhandledException | XHFatalErrorFlags.UseFatalErrorException;
      try
      {
        // The flags set above would make a failure fatal. AvoidFatalErrorOnAssertion must override
        // them so FAIL throws an ordinary assertion exception.
        LorvoZoLibrary.Initialize(LorvoZoLibInitFlags.AvoidFatalErrorOnAssertion | LorvoZoLibInitFlags.SpecifyMainThread);
        Assert.Throws<XHAssertionFailedException>(() => XHAssertion.FAIL("broken rule"));
      }
      finally { XHAssertion.UseExceptions = true; XHFatalError.Flags = XHFatalErrorFlags.None; }
    }

    [Theory]
    [InlineData(LorvoZoLibInitFlags.DataAssemblyUsage, "LorvoZo.Data")]
    [InlineData(LorvoZoLibInitFlags.PlusAssemblyUsage, "LorvoZo.Windows")]
    public void Initialize_LoadsCompanionAssemblyBySimpleName(LorvoZoLibInitFlags flags, string assemblyName)
    {
      // No companion is built beside the tests; the request names it without a key token.
      var e = Assert.Throws<FileNotFoundException>(() =>
        LorvoZoLibrary.Initialize(flags | LorvoZoLibInitFlags.IgnoreFatalErrorRelatedInit));
      Assert.Contains(assemblyName + ", Version=0.0.0.0, Culture=neutral, PublicKeyToken=null", e.Message);
    }
  }
}
