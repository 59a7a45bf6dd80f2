/*
 * Declares entry points that run a component's or a static method's body under an exclusivity
 * value, with async variants returning an HRESULT (an int) through a Task. The blocking variants
 * that take UCircuitExtraParams pass UBlocking as the exclusivity value to Do_A or DoStatic_A.
 * Where a useWaitingCursor flag is given, they wrap the body so a waiting state is started before
 * it runs and stopped afterwards. The escape-aware wait helpers await a wait and, when it fails
 * with ExclusiveCancelled, call ESC_Check before rethrowing. Private classes hold per-level and
 * per-operation bookkeeping, and a static flag records a requested escape.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

using CommonHelpers.WASM;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using HRESULT = System.Int32;

namespace TELRENEX
{
    public static partial class UCircuit
    {
        // ------------------------

        #region Fields: WASM

        [JSInvokable] public static void wasm_CancelPendingOperation() { CancelExclusiveOperation(); }

        #endregion
        #region Fields: Exclusive Operation + Interlock

        /// <summary>
        /// Because this is a public const, any referencing assembly copies the value in at compile
        /// time, so changing it only takes effect in assemblies that are rebuilt.
        /// </summary>
        public const int PollInterval = 100; // Time in Milliseconds to poll for (literal) condition/actions met


        /// <summary>
        /// Bookkeeping for one exclusivity level: a current and a previous operation context, plus
        /// separate synchronous and asynchronous entry counters, each with a _Visible twin. A new
        /// instance starts with no context, all counts at zero and TraceSyncExit off.
        /// </summary>
        private class ExclusiveOpLevelData
        {
                public ExclusiveOperationInfo Context				= null;
                public ExclusiveOperationInfo LastContext = null;
                public int SyncEntryCount			=		0;
                public int AsyncEntryCount			=		0;
                /// <summary>
                /// The _Visible counters are separate fields from the raw counters, so code that
                /// updates one pair does not implicitly update the other.
                /// </summary>
                public int SyncEntryCount_Visible = 0;
                public int AsyncEntryCount_Visible = 0;
                public bool TraceSyncExit   = false;
        }
        /// <summary>
        /// These backing lists hold async handlers that receive the component; each handler returns
        /// a Task, so callers can await the handler rather than fire and forget it.
        /// </summary>
        static HListSet<Func<ComponentBase, Task>> sb_ExclusiveBeginA = new HListSet<Func<ComponentBase, Task>>();
        static HListSet<Func<ComponentBase, Task>> sb_ExclusiveEndA   = new HListSet<Func<ComponentBase, Task>>();

        public static event Action<ComponentBase> ExclusiveBegin
        {
            add    => throw null;
            remove => throw null;
        }
        public static event Action<ComponentBase> ExclusiveEnd
        {
            add    => throw null;
            remove => throw null;
        }
        /// <summary>
        /// The readonly modifier stops the public field from being reassigned, but it does not stop
        /// callers from changing the list's contents through it. The field is initialised from the
        /// private list above, so static field order matters: the backing fields are declared
        /// first, so they are already set when this initialiser runs.
        /// </summary>
        public static readonly HListSet<Func<ComponentBase, Task>> ExclusiveBeginA = sb_ExclusiveBeginA;
        public static readonly HListSet<Func<ComponentBase, Task>> ExclusiveEndA = sb_ExclusiveEndA;

        #endregion
        // ==========================================
        #region Exclusive Operation

        #region Exclusive Operation Methods/Tasks/Queries -- Entry Methods

        public static int Do ( this ComponentBase component, int exclusive, Action body,
                    [CallerMemberName] string methodNameOrSignature = null ) => throw null;
        /// <summary>
        /// With [CallerMemberName], the compiler fills methodNameOrSignature with the calling
        /// member's name when the argument is omitted. Passing it explicitly overrides that name.
        /// HRESULT is an alias for Int32, so these overloads return Task&lt;int&gt;.
        /// </summary>
        public static Task<HRESULT> Do_A ( this ComponentBase component, int exclusive, Func<Task> bodyA,
                    [CallerMemberName] string methodNameOrSignature = null ) => throw null;
        public static Task<HRESULT> Do_A ( this ComponentBase component, int exclusive, Func<bool> preliminary,
                    Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null ) => throw null;

        public static int Do ( this ComponentBase component, int exclusive, UCircuitExtraParams extraParams,
                    Action body, [CallerMemberName] string methodNameOrSignature = null ) => throw null;
        public static Task<HRESULT> Do_A ( this ComponentBase component, int exclusive, UCircuitExtraParams extraParams,
                    Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null ) => throw null;
        public static Task<HRESULT> Do_A ( this ComponentBase component, int exclusive, UCircuitExtraParams extraParams,
                    Func<bool> preliminary, Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null ) => throw null;

        public static Task<HRESULT> DoBlocking_A ( this ComponentBase component, Func<Task> bodyA,
                    [CallerMemberName] string methodNameOrSignature = null ) => throw null;
        public static Task<HRESULT> DoBlocking_A ( this ComponentBase component,
                    Func<bool> preliminary, Func<Task> bodyA,
                    [CallerMemberName] string methodNameOrSignature = null ) => throw null;
        public static Task<HRESULT> DoBlocking_A ( this ComponentBase component, bool useWaitingCursor, Func<Task> bodyA,
                    [CallerMemberName] string methodNameOrSignature = null ) => throw null;
        public static Task<HRESULT> DoBlocking_A ( this ComponentBase component, bool useWaitingCursor,
                    Func<bool> preliminary, Func<Task> bodyA,
                    [CallerMemberName] string methodNameOrSignature = null ) => throw null;

        /// <summary>
        /// Forwards to Do_A with UBlocking as the exclusivity value and every other argument
        /// unchanged; the HRESULT comes straight from Do_A. methodNameOrSignature is passed on
        /// explicitly so that Do_A records the original caller and not this method.
        /// </summary>
        public static async Task<HRESULT> DoBlocking_A ( this ComponentBase component, UCircuitExtraParams extraParams,
                    Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null )
                    {   return await component.Do_A ( UBlocking, extraParams, bodyA, methodNameOrSignature ); }
        /// <summary>
        /// Same forwarding as the previous overload, with preliminary placed ahead of bodyA in the
        /// call, so the argument order matches the Do_A overload that takes both.
        /// </summary>
        public static async Task<HRESULT> DoBlocking_A ( this ComponentBase component, UCircuitExtraParams extraParams,
                    Func<bool> preliminary, Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null )
                    {   return await component.Do_A ( UBlocking, extraParams, preliminary, bodyA, methodNameOrSignature );  }
        /// <summary>
        /// The body handed to Do_A is a wrapper, so the waiting state starts only when Do_A
        /// actually invokes it, not when this method is called. StartWaiting sits inside the try,
        /// so StopWaiting in the finally runs whether bodyA completes, throws, or StartWaiting
        /// itself throws. Both calls receive the same useWaitingCursor value.
        /// </summary>
        public static async Task<HRESULT> DoBlocking_A ( this ComponentBase component, bool useWaitingCursor,
                    UCircuitExtraParams extraParams, Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null )
                    {   return await component.Do_A ( UBlocking, extraParams, async () => { try { component.StartWaiting ( useWaitingCursor ); await bodyA (); } finally { component.StopWaiting ( useWaitingCursor ); } }, methodNameOrSignature ); }
        /// <summary>
        /// Only bodyA is wrapped: preliminary is passed outside the wrapper, so whatever it does
        /// happens before this wrapper calls StartWaiting, with no waiting state started by this
        /// method.
        /// </summary>
        public static async Task<HRESULT> DoBlocking_A ( this ComponentBase component, bool useWaitingCursor,
                    UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA,
                    [CallerMemberName] string methodNameOrSignature = null )
                    {   return await component.Do_A ( UBlocking, extraParams,
                            preliminary, async () => { try { component.StartWaiting ( useWaitingCursor ); await bodyA (); } finally { component.StopWaiting ( useWaitingCursor ); } }, methodNameOrSignature ); }


        public static int DoIfNotBlocked ( this ComponentBase component, int exclusive, Action body,
                    [CallerMemberName] string methodNameOrSignature = null ) => throw null;
        public static int DoIfNotBlocked ( this ComponentBase component, int exclusive, UCircuitExtraParams extraParams,
                    Action body, [CallerMemberName] string methodNameOrSignature = null ) => throw null;



        /// <summary>
        /// Static variants take a MethodBase in place of a component and a compiler-filled caller
        /// name, so the caller must supply the method explicitly.
        /// </summary>
        public static int DoStatic ( int exclusive,
                    [HRequired] System.Reflection.MethodBase method, Action body ) => throw null;
        public static Task<HRESULT> DoStatic_A ( int exclusive,
                    [HRequired] System.Reflection.MethodBase method, Func<Task> bodyA ) => throw null;
        public static Task<HRESULT> DoStatic_A ( int exclusive,
                    [HRequired] System.Reflection.MethodBase method, Func<bool> preliminary, Func<Task> bodyA ) => throw null;

        public static int DoStatic ( int exclusive,
                    [HRequired] System.Reflection.MethodBase method, UCircuitExtraParams extraParams, Action body ) => throw null;
        public static Task<HRESULT> DoStatic_A ( int exclusive,
                    [HRequired] System.Reflection.MethodBase method, UCircuitExtraParams extraParams,
                    Func<Task> bodyA ) => throw null;
        public static Task<HRESULT> DoStatic_A ( int exclusive,
                    [HRequired] System.Reflection.MethodBase method, UCircuitExtraParams extraParams,
                    Func<bool> preliminary, Func<Task> bodyA ) => throw null;

        public static Task<HRESULT> DoStaticBlocking_A ( [HRequired] System.Reflection.MethodBase method,
                    Func<Task> bodyA ) => throw null;
        public static Task<HRESULT> DoStaticBlocking_A ( [HRequired] System.Reflection.MethodBase method,
                    Func<bool> preliminary, Func<Task> bodyA ) => throw null;
        public static Task<HRESULT> DoStaticBlocking_A ( bool useWaitingCursor,
                    [HRequired] System.Reflection.MethodBase method, Func<Task> bodyA ) => throw null;
        public static Task<HRESULT> DoStaticBlocking_A ( bool useWaitingCursor,
                    [HRequired] System.Reflection.MethodBase method, Func<bool> preliminary, Func<Task> bodyA ) => throw null;


        /// <summary>
        /// Forwards to DoStatic_A with UBlocking as the exclusivity value; the result is whatever
        /// DoStatic_A returns.
        /// </summary>
        public static async Task<HRESULT> DoStaticBlocking_A ( [HRequired] System.Reflection.MethodBase method,
                    UCircuitExtraParams extraParams, Func<Task> bodyA )
                    {   return await DoStatic_A ( UBlocking, method, extraParams, bodyA ); }
        public static async Task<HRESULT> DoStaticBlocking_A ( [HRequired] System.Reflection.MethodBase method,
                    UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA )
                    {   return await DoStatic_A ( UBlocking, method, extraParams, preliminary, bodyA );  }
        /// <summary>
        /// With no component to act on, the waiting state goes through UIdle.StartWaiting and
        /// UIdle.StopWaiting instead. The same try/finally pairing means StopWaiting runs even if
        /// bodyA throws.
        /// </summary>
        public static async Task<HRESULT> DoStaticBlocking_A ( bool useWaitingCursor,
                    [HRequired] System.Reflection.MethodBase method, UCircuitExtraParams extraParams, Func<Task> bodyA )
                    {   return await DoStatic_A ( UBlocking, method, extraParams,
                            async () => { try { UIdle.StartWaiting ( useWaitingCursor ); await bodyA (); }
                              finally { UIdle.StopWaiting ( useWaitingCursor ); } }
                        );  }
        /// <summary>
        /// As in the previous overload, preliminary is passed through unwrapped, and only bodyA
        /// runs between StartWaiting and StopWaiting.
        /// </summary>
        public static async Task<HRESULT> DoStaticBlocking_A ( bool useWaitingCursor,
                    [HRequired] System.Reflection.MethodBase method, UCircuitExtraParams extraParams,
                    Func<bool> preliminary, Func<Task> bodyA )
                    {   return await DoStatic_A ( UBlocking, method, extraParams, preliminary,
                            async () => { try { UIdle.StartWaiting ( useWaitingCursor ); await bodyA (); }
                              finally { UIdle.StopWaiting ( useWaitingCursor ); } }
                        );  }


        public static int DoStaticIfNotBlocked ( int exclusive,
                    [HRequired] System.Reflection.MethodBase method, Action body ) => throw null;
        public static int DoStaticIfNotBlocked ( int exclusive, [HRequired] System.Reflection.MethodBase method,
                    UCircuitExtraParams extraParams, Action body ) => throw null;

        #endregion
        // ------------------------
        #region Exclusive Operation Escape Handling

        #region The Escape State

        static bool b_EscapeRequested = false;
        /// <summary>
        /// Reads a plain static field. AggressiveInlining asks the JIT to inline this getter, so
        /// frequent polling costs no extra call.
        /// </summary>
        public static bool IsEscapeRequested
        {
            [MethodImpl ( MethodImplOptions.AggressiveInlining )]
            get { return b_EscapeRequested; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The flag stays true until ResetEscapeRequested is called. Setting it again while it is
        /// already set changes nothing, and no count of requests is kept.
        /// </summary>
        public static void SetEscapeRequested()
        {
            b_EscapeRequested = true;
        }
        public static void ResetEscapeRequested()
        {
            b_EscapeRequested = false;
        }
        public static void ESC_Check ( Type methodType, [CallerMemberName][HRequired] string methodNameOrSignature = null )
                    => throw null;
        public static void ESC_Check ( string methodTypeName, [CallerMemberName][HRequired] string methodNameOrSignature = null ) => throw null;
        public static void ESC_Check ( [HRequired] System.Reflection.MethodBase method ) => throw null;
        public static Task ESC_WaitFor_A ( Type methodType, Func<bool> condition,
                    [CallerMemberName][HRequired] string methodNameOrSignature = null ) => throw null;
        /// <summary>
        /// Only ExclusiveCancelled triggers ESC_Check, which receives the type name and the
        /// caller's name. Any other exception is rethrown untouched. The bare throw keeps the
        /// original stack trace. If ESC_Check itself throws, that exception propagates instead of
        /// the cancellation.
        /// </summary>
        public static async Task ESC_WaitFor_A ( string methodTypeName, Func<bool> condition,
                    [CallerMemberName][HRequired] string methodNameOrSignature = null )
                    {   try { await WaitFor_A ( condition ); }
                        catch ( Exception exc )
                            {   if ( exc is ExclusiveCancelled )
                                    ESC_Check ( methodTypeName, methodNameOrSignature );
                                throw;  }  }
        public static Task ESC_WaitFor_A ( [HRequired] System.Reflection.MethodBase method, Func<bool> condition ) => throw null;
        public static Task ESC_WaitExclusiveInterception ( int level, Type methodType,
                    [CallerMemberName][HRequired] string methodNameOrSignature = null ) => throw null;
        /// <summary>
        /// ResetExclusiveCancellation runs before the wait, so the wait starts from a freshly reset
        /// cancellation state. Both calls are inside the try, so an ExclusiveCancelled raised by
        /// the reset also reaches ESC_Check before being rethrown.
        /// </summary>
        public static async Task ESC_WaitExclusiveInterception ( int level, string methodTypeName,
                    [CallerMemberName][HRequired] string methodNameOrSignature = null )
                    {   try
                            { ResetExclusiveCancellation ();
                              await WaitExclusiveOperation_A ();  }
                        catch ( Exception exc )
                            {   if ( exc is ExclusiveCancelled )
                                    ESC_Check ( methodTypeName, methodNameOrSignature );
                                throw;  }  }
        public static Task ESC_WaitExclusiveInterception ( int level, [HRequired] System.Reflection.MethodBase method ) => throw null;

        #endregion
        #endregion
        // ------------------------
        #region Exclusive Operation Internals

        #region Internal Classes

        private sealed class ExclusiveOperationInfo
        {   public readonly int Level;
            /// <summary>
            /// Level, Type, Component and MethodNameOrSignature are readonly, so they are fixed
            /// once the object is constructed. The four bool flags stay mutable and start false, so
            /// they can change over the operation's lifetime.
            /// </summary>
            public readonly Type Type;
            public readonly ComponentBase Component;
            public readonly string MethodNameOrSignature;
            public bool Conceded			    = 	false;
            public bool Closed 				    = 	false;
            public bool Intercepted			    = 	false;
            public bool AwaitInterception       =   false;
            public ExclusiveOperationInfo Duplicate () => throw null;
        }

        /// <summary>
        /// Bundles the trace options with the requested exclusive value and the level, type and
        /// method name, so they can be handed on as one object.
        /// </summary>
        private class ExclusiveRejectionParams
        {   public readonly UFuncTraceOptions TraceOptions;
            public readonly int Exclusive;
            public readonly int Level;
            public readonly Type Type;
            public readonly string MethodNameOrSignature;
        }

        // Parameters for Trace Function
        private class TraceParameters
        {   public readonly UFuncTraceOptions TraceOptions;
            public readonly int Level;
            public readonly Type Type;
            public readonly string MethodNameOrSignature;
        }

        #endregion
        // ------------------------
        #region Exclusive Operation Management -- Exclusive Operation / Conditional Waiting Methods

        public static bool HasExclusiveOperation => throw null;
        public static bool HasExplicitExclusiveLock => throw null;
        public static bool WasXOpAbandonedOrCancelled => throw null;
        /// <summary>
        /// Returns WasXOpAbandonedOrCancelled, so it is also true when the operation was abandoned,
        /// not only when it was cancelled.
        /// </summary>
        public static bool WasExclusiveOpCancelled => WasXOpAbandonedOrCancelled;
        public static bool HasExclusiveOperationAt ( int level ) => throw null;
        public static int  SyncEntryCountAt  ( int level ) => throw null;
        public static int  AsyncEntryCountAt ( int level ) => throw null;



        public static bool CloseExclusiveOperation () => throw null;
        public static bool CloseExclusiveOperationAt ( int level ) => throw null;



        public static bool LeaveExclusiveOperationAt () => throw null;
        public static bool LeaveExclusiveOperationAt ( int level ) => throw null;



        public static bool HasExclusiveCancellation () => throw null;
        public static void SetExclusiveCancellation ( CancellationTokenSource source ) => throw null;
        public static void ResetExclusiveCancellation () => throw null;
        public static bool CancelExclusiveOperation () => throw null;
        public static Task WaitExclusiveOperation_A () => throw null;

        public static bool SetExplicitExclusiveLock () => throw null;
        public static bool ResetExplicitExclusiveLock () => throw null;
        public static Task WaitFor_A ( Func<bool> condition ) => throw null;

        public static void VerifyExclusiveActive() => throw null;
        public static void VerifyExclusiveNotActive() => throw null;
        public static void VerifyExclusiveActiveAt ( int level ) => throw null;
        public static void VerifyExclusiveNotActiveAt ( int level ) => throw null;

        #endregion
        #endregion

        #endregion
    }
}
