/*
 * Checks that bratalio's disposable bases run the cleanup override exactly once, whichever of
 * Dispose, DisposeAsync or disposable.Free comes first, and refuse use afterwards. Each sample
 * class calls ValidateDisposable in its constructor and counts cleanups in Disposals.
 */
using System;
using System.Threading.Tasks;
using bratalio;
using Xunit;

namespace bratalio.Tests;

/// <summary>Disposable bases: dispose once, then refuse use.</summary>
public class DisposableTests
{
    sealed class Resource : DisposableSyncImpl<Resource>
    {
        public int Disposals;
        public Resource() => ValidateDisposable();
        /// <summary>
        /// The base hands out the object through DisposableSelf, as VerifyNotDisposed returning r
        /// shows.
        /// </summary>
        protected override Resource DisposableSelf => this;
        protected override void OnSyncDispose() => Disposals++;
    }

    sealed class AsyncResource : AsyncDisposableImpl<AsyncResource>
    {
        public int Disposals;
        public AsyncResource() => ValidateDisposable();
        protected override AsyncResource DisposableSelf => this;
        protected override ValueTask OnDispose_A() { Disposals++; return default; }
    }

    sealed class SyncCleanup : AsyncDisposableImpl<SyncCleanup>
    {
        public int Disposals;
        public SyncCleanup() => ValidateDisposable();
        /// <summary>
        /// Overrides OnDispose(bool) instead of OnDispose_A, so DisposeAsync must still reach this
        /// cleanup.
        /// </summary>
        protected override void OnDispose(bool synchronous) => Disposals++;
    }

    sealed class SyncCleanupChecked : AsyncDisposableSyncImpl<SyncCleanupChecked>
    {
        public int Disposals;
        public SyncCleanupChecked() => ValidateDisposable();
        protected override void OnSyncDispose() => Disposals++;
    }

    [Fact]
    public void Sync_disposable_disposes_once_then_refuses()
    {
        var r = new Resource();
        Assert.Same(r, r.VerifyNotDisposed());
        var held = r;
        // Free disposes through the reference and nulls the variable; held keeps the object so the
        // second Dispose and the later checks can reach it.
        disposable.Free(ref r);
        held.Dispose();

        Assert.Null(r);
        Assert.Equal(1, held.Disposals);
        Assert.Null(held.ValidDisposableN);
        Assert.Throws<ObjectDisposedException>(() => held.VerifyNotDisposed());
    }

    [Fact]
    public async Task Async_disposable_disposes_once()
    {
        var r = new AsyncResource();
        await r.DisposeAsync();
        // A Dispose after DisposeAsync does nothing more, so Disposals stays 1.
        r.Dispose();
        Assert.Equal(1, r.Disposals);
        Assert.False(r.IsValidDisposable);
    }

    [Fact]
    public async Task Async_dispose_runs_the_sync_cleanup()
    {
        var a = new SyncCleanup();
        var b = new SyncCleanupChecked();
        await a.DisposeAsync();
        await b.DisposeAsync();
        Assert.Equal(1, a.Disposals);
        Assert.Equal(1, b.Disposals);
    }
}
