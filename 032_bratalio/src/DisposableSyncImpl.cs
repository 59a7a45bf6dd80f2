using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace bratalio
{
/// <summary>
/// The finalizer throws if a validated object was never disposed; debug builds include the captured
/// stack in the message.
/// </summary>
[sync_only_disposable]
public abstract class DisposableSyncImpl <TSelf> : IDisposableSync <TSelf> where TSelf: DisposableSyncImpl <TSelf>
{
    private StackTrace _creationStack;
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
    /// The +1 accounts for this method's own frame, which NoInlining guarantees is on the stack.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void ValidateDisposable([not_negative] int skipFrames) =>
        disposable_impl.Validate(ref _needsDispose, ref _creationStack, skipFrames.NotNegative(nameof(skipFrames))+1);

    protected void ValidateDisposable(StackTrace creationStack) =>
        disposable_impl.Validate(ref _needsDispose, ref _creationStack, creationStack);

    protected virtual void OnSyncDispose() {}

    /// <summary>
    /// This clears the valid flag, so the finalizer check passes after it.
    /// </summary>
    public void Dispose() { if (disposable_impl.NeedsDispose(ref _needsDispose, this)) OnSyncDispose(); }

    /// Simple finalizer which just verifies that the object has been disposed or not valid.
    /// You can add a stricter finalizer e.g. calling OnSyncDispose() or refusing sync disposing for this object type.

    ~DisposableSyncImpl()
        { disposable_impl.VerifySyncDisposedFromFinalizer(IsValidDisposable, GetType(), _creationStack); }
}
}
