using System;
using CommonHelpers;
using Xunit;

namespace ConsoleCalculator.Tests;

/// <summary>The beep sequences the calculator's sounds are made of: pairs of relative frequency and duration.</summary>
public class BeeperTests
{
    [Theory]
    [InlineData(1.0)]          // a frequency without its duration
    [InlineData(0.05, 1.0)]    // 22 Hz: below the 37 Hz a beep may have
    [InlineData(1.0, -1.0)]    // a negative duration
    public void Play_RefusesBadSequences(params double[] beeps) =>
        Assert.ThrowsAny<ArgumentException>(() => HBeeper.Play(beeps));
}
