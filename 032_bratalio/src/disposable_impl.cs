/*
 * Shared logic for the disposable bases: a bool flag and an optional creation StackTrace, accessed
 * through Volatile; Validate sets the flag, NeedsDispose clears it once and suppresses
 * finalization, and the finalizer check throws while it is still set.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;

namespace bratalio
{
using L = disposable_errors;

public static class disposable_impl
{
// State Validator Management.

    public static ObjectDisposedException DisposedError (Type objectType) => L.OBJECT_DISPOSED(objectType);

    public static void VerifyValid (bool isValidDisposable, Type objectType)
    {
        if ( !isValidDisposable )
            throw DisposedError(objectType);
    }

    public static void Validate ([volatile_access] ref bool isValidDisposable) =>
        Volatile.Write(ref isValidDisposable, true);

    public static void Validate ([volatile_access] ref bool isValidDisposable, [volatile_access] ref StackTrace creationStack,
        StackTrace creationStackValue)
    {
        // The stack is written before the flag, so the flag's volatile write also publishes it to
        // readers that see the flag set.
        Volatile.Write(ref creationStack, creationStackValue);
        Validate(ref isValidDisposable);
    }

    /// <summary>
    /// NoInlining keeps frame counts exact; an inlined method would drop a frame and shift where
    /// the captured trace starts.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Validate ([volatile_access] ref bool isValidDisposable, [volatile_access] ref StackTrace creationStack) =>
        Validate(ref isValidDisposable, ref creationStack, 1);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Validate ([volatile_access] ref bool isValidDisposable, [volatile_access] ref StackTrace creationStack, [not_negative] int skipFrames)
    {
        arg_check.NotNegative(skipFrames, nameof(skipFrames));

        // The +2 first drops this method and its direct caller; skipFrames 1 gives new
        // StackTrace(3), dropping the caller's caller too. Outside debug mode nothing is captured.
        Volatile.Write(ref creationStack, urtx_core.IsDebug
            ?  new StackTrace(skipFrames+2)
            :  null);

        Validate(ref isValidDisposable);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static StackTrace PrepareCreationStack () => PrepareCreationStack(1);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static StackTrace PrepareCreationStack ([not_negative] int skipFrames)
    {
        arg_check.NotNegative(skipFrames, nameof(skipFrames));

        return urtx_core.IsDebug
            ?  new StackTrace(skipFrames+2)
            :  null; 
    }

    public static bool NeedsDisposeValue ([volatile_access] ref bool needsDispose)
        { return Volatile.Read(ref needsDispose); }

    public static StackTrace CreationStackValue ([volatile_access] ref StackTrace creationStack)
        { return Volatile.Read(ref creationStack); }

    /// <summary>
    /// Only a set flag returns true; clearing it makes later calls return false, so the dispose
    /// hook runs once per validation.
    /// </summary>
    public static bool NeedsDispose ([volatile_access] ref bool isValidDisposable, IDisposable disposingInstance)
    {
        if ( !Volatile.Read(ref isValidDisposable) ) return false;
        Volatile.Write(ref isValidDisposable, false);
        GC.SuppressFinalize(disposingInstance);
        return true;
    }

    public static void VerifySyncDisposedFromFinalizer (bool isValidDisposable, Type objectType, StackTrace creationStack)
    {
        // A still-valid object throws, with the creation stack in the message when one was
        // captured.
        if ( !isValidDisposable ) return;

        throw L.NOT_DISPOSED_SYNCHRONOUSLY(objectType, creationStack);
    }
}
}
