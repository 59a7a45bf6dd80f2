/*
 * Exercises bratalio's threading helpers: AsyncMonitor ownership per async flow and its AsyncLock
 * wrapper, run-and-catch task helpers, critical runs that turn failures into EFatalError,
 * interlocked replacement, tick arithmetic and culture inheritance for created threads.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using bratalio;
using Xunit;

namespace bratalio.Tests;

/// <summary>Threading helpers: async monitor and lock, task helpers, interlocked and ticks.</summary>
public class ThreadingTests
{
    [Fact]
    public async Task AsyncMonitor_is_reentrant_for_its_flow_and_exclusive_for_others()
    {
        var monitor = new AsyncMonitor();
        monitor.InitializeAL();
        // The first entry returns true; a second from the same flow returns false, a reentry that
        // still needs its own Exit.
        Assert.True(await monitor.Enter_A());
        Assert.False(await monitor.Enter_A());

        Task<bool?> contender;
        // With flow suppressed the task runs outside this test's async flow and so counts as
        // another owner; with a zero timeout TryEnter_A returns null instead of waiting.
        using (ExecutionContext.SuppressFlow())
            contender = Task.Run(async () => await monitor.TryEnter_A(0));
        Assert.Null(await contender);

        // Two entries need two Exits: the first leaves the monitor captured, the second frees it,
        // and a third throws.
        monitor.Exit();
        Assert.True(monitor.IsCaptured);
        monitor.Exit();
        Assert.False(monitor.IsCaptured);
        Assert.Throws<SynchronizationLockException>(() => monitor.Exit());
    }

    [Fact]
    public async Task AsyncLock_releases_on_dispose()
    {
        var monitor = new AsyncMonitor();
        using (var lck = await AsyncLock.New(monitor).Acquire_A())
            Assert.True(monitor.IsOwned);
        Assert.False(monitor.IsCaptured);
    }

    [Fact]
    public async Task Task_helpers_catch_failures_and_critical_runs_are_fatal()
    {
        Assert.False(task.TryExec(out var error, () => throw new InvalidOperationException("x")));
        Assert.IsType<InvalidOperationException>(error);
        // CatchExec lets OperationCanceledException through rather than catching it.
        Assert.Throws<OperationCanceledException>(() => task.CatchExec(() => throw new OperationCanceledException()));
        Assert.Equal(7, task.Execute(() => Task.FromResult(7)));

        Assert.Equal(5, await task.RunAsCritical(() => 5));
        await Assert.ThrowsAsync<EFatalError>(() => task.RunAsCritical(() => throw new InvalidOperationException("lost")));
    }

    [Fact]
    public void Interlock_and_ticks()
    {
        string location = null;
        Assert.True(interlock.ReplaceIfNull(ref location, "a"));
        Assert.False(interlock.CompareReplace(ref location, "b", "z"));
        Assert.Equal("a", interlock.Reset(ref location));
        Assert.Null(location);
        // Tick counts wrap at 2^32: from 4294967290 it is 6 ms to 4294967296, then 5 more, 11 in
        // all.
        Assert.Equal(11, ticks.ElapsedMilliseconds(4294967290L, 5L));
    }

    [Fact]
    public void Created_thread_inherits_the_cultures()
    {
        var saved = CultureInfo.CurrentUICulture;
        CultureInfo seen = null;
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
            // Join makes the culture seen on the new thread readable here; the UI culture is
            // restored in finally.
            var t = thread.Create(() => { seen = CultureInfo.CurrentUICulture; }, inheritCultures: true);
            thread.Start(t);
            thread.Join(t);
        }
        finally { CultureInfo.CurrentUICulture = saved; }
        Assert.Equal("ru-RU", seen.Name);
    }
}
