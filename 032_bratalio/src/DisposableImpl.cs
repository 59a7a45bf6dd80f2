/*
 * Base for self-typed disposables that track a volatile flag: ValidateDisposable sets it, Dispose
 * clears it via disposable_impl.NeedsDispose and runs OnDispose(true) only on that change, and the
 * finalizer calls OnDispose(false).
 */
using System;

namespace bratalio
{
[sync_only_disposable]
public abstract class DisposableImpl <TSelf> : IDisposable <TSelf> where TSelf: DisposableImpl <TSelf>
{
    private bool _needsDispose;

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
    /// Throws unless a subclass overrides it, so ValidDisposableN and VerifyNotDisposed depend on
    /// that override.
    /// </summary>
    protected virtual TSelf DisposableSelf => throw new NotSupportedException();

    [volatile_access]
    protected bool NeedsDispose => disposable_impl.NeedsDisposeValue(ref _needsDispose);

    [volatile_access]
    protected void ValidateDisposable() => disposable_impl.Validate(ref _needsDispose);

    protected virtual void OnDispose(bool synchronous) {}

    public void Dispose() { if (disposable_impl.NeedsDispose(ref _needsDispose, this)) OnDispose(synchronous: true); }

    /// <summary>
    /// Runs even for a never-validated object; only a Dispose call that cleared the flag suppresses
    /// it.
    /// </summary>
    ~DisposableImpl()
        { OnDispose(synchronous: false); }
}
}
