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

    [Fact]
    public void Play_LetsTheRunningSequenceFinish()
    {
        HBeeper.Play(0, 1, 0, 1, 0, 1, 0, 1, 0, 1);   // five pauses of 100 ms
        var watch = System.Diagnostics.Stopwatch.StartNew();
        HBeeper.SyncPlay(0, 0.1);
        Assert.True(watch.ElapsedMilliseconds >= 350, $"the first sequence ended after {watch.ElapsedMilliseconds} ms");
    }
}
