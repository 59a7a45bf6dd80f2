/*
 * Pins small general helpers to fixed results: range checks, membership, nullable-bool codes, ref
 * exchanges, first-error collection, argument verification, rounding-up division, binary units,
 * tick arithmetic and flag checks. Where a WASM variant exists it is compared against the same
 * values. The tests share no state.
 */
using System;
using CommonHelpers;
using Xunit;

namespace CommonHelpers.Tests
{
  // HOps helpers and argument checks.
  public class OpsAndArgCheckingTests
  {
    /// <summary>
    /// The bounds are 1 and 5. IsBetween includes both ends, so 1 and 5 pass and 6 fails.
    /// IsExBetween excludes the ends, so of these values only 3 passes.
    /// </summary>
    [Theory]
    [InlineData(1, true, false)]
    [InlineData(3, true, true)]
    [InlineData(5, true, false)]
    [InlineData(6, false, false)]
    public void IsBetween_Inclusive_IsExBetween_Exclusive(int value, bool between, bool exBetween)
    {
      Assert.Equal(between, HOps.IsBetween(value, 1, 5));
      Assert.Equal(between, value.IsBetween(1, 5));
      Assert.Equal(exBetween, value.IsExBetween(1, 5));
    }

    [Fact]
    public void IsOneOf_And_CheckNotNulls()
    {
      Assert.True(HOps.IsOneOf('b', 'a', 'b'));
      Assert.False(HOps.IsOneOf<char>('c', 'a', 'b'));
      // The comparer overload lets "B" match "b" even though the default equality would not.
      Assert.True(HOps.IsOneOf((x, y) => string.Equals(x, y, StringComparison.OrdinalIgnoreCase), "B", "a", "b"));
      Assert.True(HOps.CheckNotNulls<object>("a", 1));
      // CheckNotNulls turns false as soon as any argument is null.
      Assert.False(HOps.CheckNotNulls<object>("a", null));
    }

    [Theory]
    [InlineData(null, -1)]
    [InlineData(false, 0)]
    [InlineData(true, 1)]
    public void NullableBool_RoundTrip(bool? value, int stored)
    {
      // The codes are -1, 0 and 1 for null, false and true, and each converts back to the same
      // value.
      Assert.Equal(stored, HOps.NullableBoolToInt(value));
      Assert.Equal(value, HOps.IntToNullableBool(stored));
    }

    [Fact]
    public void Exchanges_And_Substitutions()
    {
      string s = "x";
      // NullExchange returns the old value and leaves null behind.
      Assert.Equal("x", HOps.NullExchange(ref s));
      Assert.Null(s);
      Assert.Equal("*.sql", HOps.ReplaceNull(ref s, "*.sql"));
      // ReplaceNull writes the substitute only into a null variable, so the second call keeps
      // "*.sql".
      Assert.Equal("*.sql", HOps.ReplaceNull(ref s, "other"));
      int n = 7;
      // DefaultExchange returns 7 and resets n to default(int), which is 0.
      Assert.Equal(7, HOps.DefaultExchange(ref n));
      Assert.Equal(0, n);
      // The value 0 equals the second argument, so the third one, 9, comes back.
      Assert.Equal(9, HOps.XValueSubstitution(0, 0, 9));
    }

    [Fact]
    public void Try_KeepsTheFirstError()
    {
      // Try returns true when the action succeeds and false when it throws. The ref variable keeps
      // only the first exception, so the later ArgumentException does not replace "first".
      Exception error = null;
      Assert.True(HOps.Try(ref error, () => { }));
      Assert.False(HOps.Try(ref error, () => throw new InvalidOperationException("first")));
      Assert.False(HOps.Try(ref error, () => throw new ArgumentException("second")));
      Assert.Equal("first", error.Message);
      Assert.False(HOps.Try(() => throw new Exception()));
    }

    [Fact]
    public void ArgChecking_RejectsBadArguments()
    {
      // VerifyBetween accepts the upper end 3 and returns it, while the exclusive check rejects 3
      // for the range 1..3.
      Assert.Equal(3, HArgChecking.VerifyBetween(3, 1, 3));
      Assert.Throws<ArgumentOutOfRangeException>(() => HArgChecking.VerifyExBetween(3, 1, 3));
      Assert.Throws<ArgumentNullException>(() => HArgChecking.VerifyNotNulls("a", null));
      // string is not assignable to int, so that check throws. It is assignable to object, so that
      // check returns the checked type.
      Assert.Throws<HArgumentTypeException>(() => HArgChecking.VerifyTypeOf(typeof(string), typeof(int)));
      Assert.Equal(typeof(string), HArgChecking.VerifyTypeOf(typeof(string), typeof(object)));
    }

    // The WASM integral check takes the integer types only.
    [Fact]
    public void WasmArgChecking_VerifyTypeIsIntegral_RefusesDouble()
    {
      Assert.Equal(typeof(ulong), CommonHelpers.WASM.HArgChecking.VerifyTypeIsIntegral(typeof(ulong)));
      Assert.Throws<CommonHelpers.WASM.HArgumentTypeException>(() => CommonHelpers.WASM.HArgChecking.VerifyTypeIsIntegral(typeof(double)));
    }

    [Fact]
    public void UpperDiv_RoundsUpward()
    {
      // Division rounds toward positive infinity: 7/2 = 3.5 gives 4 and -7/2 = -3.5 gives -3.
      Assert.Equal((4, -3), (HArith.UpperDiv(7, 2), HArith.UpperDiv(-7, 2)));
    }

    [Fact]
    public void BinExp_Units()
    {
      // The units are 2^10, 2^20, 2^30 and 2^40. Only Tera exceeds int, so it is compared as a
      // long.
      Assert.Equal(1024, HBinExp.Kilo);
      Assert.Equal(1048576, HBinExp.Mega);
      Assert.Equal(1073741824, HBinExp.Giga);
      Assert.Equal(1099511627776L, HBinExp.Tera);
      Assert.Equal(HBinExp.Mega, CommonHelpers.WASM.HBinExp.Mega);
      Assert.Equal(HBinExp.Giga, CommonHelpers.WASM.HBinExp.Giga);
      Assert.Equal(HBinExp.Tera, CommonHelpers.WASM.HBinExp.Tera);
    }

    // Tick readings are milliseconds already; a wrapped counter counts on from MaxTicks.
    [Fact]
    public void DateTime_ElapsedMilliseconds_FromTicks()
    {
      Assert.Equal(2500, HDateTime.ElapsedMilliseconds(1000, 3500));
      // MaxTicks-10 is 10 ticks short of the wrap, plus 5 after it, giving 15.
      Assert.Equal(15, HDateTime.ElapsedMilliseconds(HDateTime.MaxTicks - 10, 5));
    }

    [Fact]
    public void UIntPtr_SubstituteXValue_ReplacesOnlyTheMatchingValue()
    {
      UIntPtr p = UIntPtr.Zero;
      // The zero value is replaced by 7, both in p and in the result. On the second call p is no
      // longer zero, so 9 is ignored.
      Assert.Equal((UIntPtr)7, HUIntPtr.SubstiteZeroValue(ref p, (UIntPtr)7));
      Assert.Equal((UIntPtr)7, p);
      Assert.Equal((UIntPtr)7, HUIntPtr.SubstiteZeroValue(ref p, (UIntPtr)9));
      Assert.Equal((UIntPtr)7, p);
    }

    [Fact]
    public void Flags_Check_RequiresAllBits()
    {
      var flags = AttributeTargets.Class | AttributeTargets.Method;
      // Check is true only when every bit of the second mask is set; Field is not in flags.
      Assert.True(HFlags.Check(flags, AttributeTargets.Method));
      Assert.False(HFlags.Check(flags, AttributeTargets.Method | AttributeTargets.Field));
    }
  }
}
