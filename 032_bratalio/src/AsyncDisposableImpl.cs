using System;
using System.Threading.Tasks;

namespace bratalio
{
/// <summary>
/// Base for objects that start out not needing disposal: _needsDispose stays false until a subclass
/// calls ValidateDisposable(), so Dispose() does nothing before that.
/// </summary>
[sync_only_disposable]
public abstract class AsyncDisposableImpl <TSelf> : IAsyncDisposable <TSelf> where TSelf: AsyncDisposableImpl <TSelf>
{
    private bool   _needsDispose;

    [volatile_access]
    public bool IsValidDisposable => NeedsDispose;

    [volatile_access]
    [returns_self]
    public TSelf ValidDisposableN => IsValidDisposable ? DisposableSelf : null;

    [volatile_access]
    [returns_self]
    public TSelf VerifyNotDisposed()
        { disposable_impl.VerifyValid(IsValidDisposable, GetType()); return DisposableSelf; }

    /// <summary>
    /// Subclasses must override this to return this, or ValidDisposableN and VerifyNotDisposed
    /// throw NotSupportedException.
    /// </summary>
    protected virtual TSelf DisposableSelf => throw new NotSupportedException();

    [volatile_access]
    protected bool NeedsDispose => disposable_impl.NeedsDisposeValue(ref _needsDispose);

    [volatile_access]
    protected void ValidateDisposable() => disposable_impl.Validate(ref _needsDispose);

    protected virtual void OnDispose(bool synchronous) {}
    protected virtual ValueTask OnDispose_A() { OnDispose(synchronous: true); return default; }

    /// <summary>
    /// NeedsDispose clears the flag and suppresses finalization, so OnDispose runs at most once
    /// across Dispose and DisposeAsync.
    /// </summary>
    public void Dispose() { if (disposable_impl.NeedsDispose(ref _needsDispose, this)) OnDispose(synchronous: true); }

    /// <summary>
    /// Only the async hook runs here; by default it calls OnDispose(true).
    /// </summary>
    public async ValueTask DisposeAsync() { if (disposable_impl.NeedsDispose(ref _needsDispose, this)) await OnDispose_A(); }

    ///  Simple finalizer which just invokes the overridable OnDispose() method in non-synchronous mode.
    ///  You can add a strictier finalizer e.g. throwing excepton in case if IsValidDisposable=true upon entering the finalizer.

    ~AsyncDisposableImpl()
        { OnDispose(synchronous: false); }
}
}
