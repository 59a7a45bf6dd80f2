using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace bratalio
{
/// <summary>
/// Like AsyncDisposableImpl, but it records where the object was made valid, and its finalizer
/// throws instead of cleaning up if the object was never disposed.
/// </summary>
[sync_only_disposable]
public abstract class AsyncDisposableSyncImpl <TSelf> : IAsyncDisposableSync <TSelf> where TSelf: AsyncDisposableSyncImpl <TSelf>
{
    /// <summary>
    /// Captured only in debug builds, and null otherwise; it is read by the finalizer to report
    /// where the object was made valid.
    /// </summary>
    private StackTrace   _creationStack;
    private bool         _needsDispose;

    [volatile_access]
    public bool IsValidDisposable => NeedsDispose;

    [volatile_access]
    [returns_self]
    public TSelf ValidDisposableN => IsValidDisposable ? DisposableSelf : null;

    [volatile_access]
    [returns_self]
    public TSelf VerifyNotDisposed()
        { disposable_impl.VerifyValid(IsValidDisposable, GetType()); return DisposableSelf; }

    protected virtual TSelf DisposableSelf => throw new NotSupportedException();

    [volatile_access]
    protected bool NeedsDispose => disposable_impl.NeedsDisposeValue(ref _needsDispose);

    [volatile_access]
    protected StackTrace DisposableCreationStack => disposable_impl.CreationStackValue(ref _creationStack);

    /// The arguments overloads with skipFrames > 0 should be called from VALIDATOR FACTORY METHOD,
    /// because they cause markup of StackTrace info skipping the current method invocation.
    /// In other overloads skipFrames=1.

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void ValidateDisposable() => disposable_impl.Validate(ref _needsDispose, ref _creationStack, 1);

    /// <summary>
    /// NoInlining keeps this frame on the stack, so the +1 skips it and the trace starts at the
    /// caller's caller; skipFrames must be zero or more.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void ValidateDisposable([not_negative] int skipFrames) =>
        disposable_impl.Validate(ref _needsDispose, ref _creationStack, skipFrames.NotNegative(nameof(skipFrames))+1);

    /// <summary>
    /// Takes a stack that was prepared earlier, e.g. by disposable_impl.PrepareCreationStack, and
    /// may be null.
    /// </summary>
    protected void ValidateDisposable(StackTrace creationStack) =>
        disposable_impl.Validate(ref _needsDispose, ref _creationStack, creationStack);

    protected virtual void OnSyncDispose() {}
    protected virtual ValueTask OnDispose_A() { OnSyncDispose(); return default; }

    /// <summary>
    /// OnSyncDispose runs at most once, and only if the object was validated and not yet disposed.
    /// </summary>
    public void Dispose() { if (disposable_impl.NeedsDispose(ref _needsDispose, this)) OnSyncDispose(); }

    /// <summary>
    /// Clearing the flag here also marks the object as disposed for the finalizer check, so async
    /// disposal counts as proper disposal.
    /// </summary>
    public async ValueTask DisposeAsync() { if (disposable_impl.NeedsDispose(ref _needsDispose, this)) await OnDispose_A(); }

    /// Simple finalizer which just verifies that the object has been disposed or not valid.
    /// You can add a stricter finalizer e.g. calling OnSyncDispose() or refusing sync disposing for this object type.

    ~AsyncDisposableSyncImpl()
        { disposable_impl.VerifySyncDisposedFromFinalizer(IsValidDisposable, GetType(), _creationStack); }
}
}
