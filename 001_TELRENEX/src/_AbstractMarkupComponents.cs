/*
 * Lays a layer over Blazor's LayoutComponentBase that sends component work through the UCircuit
 * helpers, and adds a small HTML text-escaping helper. Each shortcut method only picks an
 * exclusive mode (NonExclusive or GenericExclusive) and, where relevant, extra parameters such as
 * a trace level or NoTrace, then forwards to the matching UCircuit call. Instance overloads pass
 * the component itself and the caller's member name; static overloads take the calling MethodBase
 * instead. The base class also runs its after-render hooks through these wrappers, tracks load and
 * dispose state, and keeps subscriptions to UCircuit's static exclusive-operation events for the
 * component's lifetime.
 */
#region namespace TELRENEX
namespace TELRENEX
{
    using System;
    using System.Runtime.CompilerServices;
    using CommonHelpers.WASM;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using System.Reflection;
    using Microsoft.JSInterop;


    #region ULayoutComponentBase
    /// <summary>
    /// Base layout component whose public members forward to UCircuit, with virtual hooks for
    /// loading, disposal and exclusive-operation start and end. Subclasses that override
    /// OnInitialized or OnDispose must call the base versions, because these hold the subscription
    /// to UCircuit's static events and its removal.
    /// </summary>
    public abstract class ULayoutComponentBase : LayoutComponentBase, IDisposable
    {

        #region circuit extra params at level

#pragma warning disable CA1707 // Identifiers should not contain underscores

        /// <summary>
        /// AT overloads run the body in GenericExclusive mode with extra parameters built by
        /// UCircuitExtraParams.At(level). When no name is passed, CallerMemberName has the compiler
        /// fill in the calling member's name.
        /// </summary>
        public int AT(int level, Action body, [CallerMemberName] string methodNameOrSignature = null)
                               => Do(ExclusiveMode.GenericExclusive, WithTraceAt(level), body, methodNameOrSignature);

        public Task<int> AT(int level, Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
                               => Do_A(ExclusiveMode.GenericExclusive, WithTraceAt(level), bodyA, methodNameOrSignature);

        public Task<int> AT(int level, Func<bool> preliminary, Func<Task> bodyA,
                           [CallerMemberName] string methodNameOrSignature = null)
                                => Do_A(ExclusiveMode.GenericExclusive, WithTraceAt(level), preliminary, bodyA, methodNameOrSignature);

        /// <summary>
        /// Shared by the AT and AT_STATIC families so that every traced overload builds its extra
        /// parameters from the level in the same way.
        /// </summary>
        static UCircuitExtraParams WithTraceAt(int level) => UCircuitExtraParams.At(level);

        /// <summary>
        /// Same as AT, except that the extra parameters come from
        /// UCircuitExtraParams.NoTraceAt(level) instead of At(level); the exclusive mode is still
        /// GenericExclusive.
        /// </summary>
        public int AT_NT(int level, Action body, [CallerMemberName] string methodNameOrSignature = null)
                                => Do(ExclusiveMode.GenericExclusive, WithoutTraceAt(level), body, methodNameOrSignature);

        public Task<int> AT_NT(int level, Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
                                => Do_A(ExclusiveMode.GenericExclusive, WithoutTraceAt(level), bodyA, methodNameOrSignature);

        public Task<int> AT_NT(int level, Func<bool> preliminary, Func<Task> bodyA,
                           [CallerMemberName] string methodNameOrSignature = null)
                                => Do_A(ExclusiveMode.GenericExclusive, WithoutTraceAt(level), preliminary, bodyA, methodNameOrSignature);

        static UCircuitExtraParams WithoutTraceAt(int level) => UCircuitExtraParams.NoTraceAt(level);

        /// <summary>
        /// Static counterparts of AT, for code that has no component instance. The caller passes a
        /// MethodBase in place of the CallerMemberName string, and the level is turned into traced
        /// extra parameters before UCircuit.DoStatic or DoStatic_A is called.
        /// </summary>
        public static int AT_STATIC(int level, [HRequired] MethodBase method, Action body)
                                => UCircuit.DoStatic(ExclusiveMode.GenericExclusive, method, WithTraceAt(level), body);

        public static Task<int> AT_STATIC(int level, [HRequired] MethodBase method, Func<Task> bodyA)
                                => UCircuit.DoStatic_A(ExclusiveMode.GenericExclusive, method, WithTraceAt(level), bodyA);

        public static Task<int> AT_STATIC(int level, [HRequired] MethodBase method, Func<bool> preliminary, Func<Task> bodyA)
                                => UCircuit.DoStatic_A(ExclusiveMode.GenericExclusive, method, WithTraceAt(level), preliminary, bodyA);

        /// <summary>
        /// Static counterparts of AT_NT: GenericExclusive mode with NoTraceAt(level) extra
        /// parameters.
        /// </summary>
        public static int AT_STATIC_NT(int level, [HRequired] MethodBase method, Action body)
                                => UCircuit.DoStatic(ExclusiveMode.GenericExclusive, method, WithoutTraceAt(level), body);

        public static Task<int> AT_STATIC_NT(int level, [HRequired] MethodBase method, Func<Task> bodyA)
                                => UCircuit.DoStatic_A(ExclusiveMode.GenericExclusive, method, WithoutTraceAt(level), bodyA);

        public static Task<int> AT_STATIC_NT(int level, [HRequired] MethodBase method, Func<bool> preliminary, Func<Task> bodyA)
                                => UCircuit.DoStatic_A(ExclusiveMode.GenericExclusive, method, WithoutTraceAt(level), preliminary, bodyA);

#pragma warning restore CA1707 // Identifiers should not contain underscores

        #endregion
        #region "Do..." on circuit


        /// <summary>
        /// Base entry points that the shortcut families build on. Each one passes this component as
        /// the first argument to UCircuit, together with the caller-chosen exclusive value and the
        /// body.
        /// </summary>
        public int Do(int exclusive, Action body, [CallerMemberName] string methodNameOrSignature = null)
                            => UCircuit.Do(this, exclusive, body, methodNameOrSignature);

        public Task<int> Do_A(int exclusive, Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
                            => UCircuit.Do_A(this, exclusive, bodyA, methodNameOrSignature);

        /// <summary>
        /// The preliminary delegate is handed to UCircuit separately from bodyA; how it is
        /// evaluated is left to UCircuit.
        /// </summary>
        public Task<int> Do_A(int exclusive, Func<bool> preliminary, Func<Task> bodyA,
                            [CallerMemberName] string methodNameOrSignature = null)
                                => UCircuit.Do_A(this, exclusive, preliminary, bodyA, methodNameOrSignature);





        /// <summary>
        /// Same as the overloads above but with caller-supplied extra parameters, which is how the
        /// AT, AT_NT, go_nt and GO_NT shortcuts attach a level or NoTrace.
        /// </summary>
        public int Do(int exclusive, UCircuitExtraParams extraParams, Action body,
                      [CallerMemberName] string methodNameOrSignature = null)
                            => UCircuit.Do(this, exclusive, extraParams, body, methodNameOrSignature);

        public Task<int> Do_A(int exclusive, UCircuitExtraParams extraParams, Func<Task> bodyA,
                            [CallerMemberName] string methodNameOrSignature = null)
                                => UCircuit.Do_A(this, exclusive, extraParams, bodyA, methodNameOrSignature);

        public Task<int> Do_A(int exclusive, UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA,
                            [CallerMemberName] string methodNameOrSignature = null)
                            => UCircuit.Do_A(this, exclusive, extraParams, preliminary, bodyA, methodNameOrSignature);






        /// <summary>
        /// Blocking async variants take no exclusive argument. Overloads without useWaitingCursor
        /// pass false for it, so DoBlocking_A(bodyA) behaves like DoBlocking_A(false, bodyA).
        /// </summary>
        public Task<int> DoBlocking_A(Func<Task> bodyA,
                            [CallerMemberName] string methodNameOrSignature = null)
                                         => UCircuit.DoBlocking_A(this, false, bodyA, methodNameOrSignature);

        public Task<int> DoBlocking_A(Func<bool> preliminary, Func<Task> bodyA,
                            [CallerMemberName] string methodNameOrSignature = null)
                                         => UCircuit.DoBlocking_A(this, false, preliminary, bodyA, methodNameOrSignature);

        public Task<int> DoBlocking_A(bool useWaitingCursor, Func<Task> bodyA,
                            [CallerMemberName] string methodNameOrSignature = null)
                                         => UCircuit.DoBlocking_A(this, useWaitingCursor, bodyA, methodNameOrSignature);

        public Task<int> DoBlocking_A(bool useWaitingCursor, Func<bool> preliminary, Func<Task> bodyA,
                            [CallerMemberName] string methodNameOrSignature = null)
                                         => UCircuit.DoBlocking_A(this, useWaitingCursor, preliminary, bodyA, methodNameOrSignature);







        /// <summary>
        /// Blocking variants with extra parameters. Again useWaitingCursor defaults to false when
        /// it is left out.
        /// </summary>
        public Task<int> DoBlocking_A(UCircuitExtraParams extraParams, Func<Task> bodyA,
                            [CallerMemberName] string methodNameOrSignature = null)
                                         => UCircuit.DoBlocking_A(this, false, extraParams, bodyA,
                                                                                  methodNameOrSignature);

        public Task<int> DoBlocking_A(UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA,
                            [CallerMemberName] string methodNameOrSignature = null)
                                         => UCircuit.DoBlocking_A(this, false, extraParams, preliminary, bodyA,
                                                                                                  methodNameOrSignature);

        public Task<int> DoBlocking_A(bool useWaitingCursor, UCircuitExtraParams extraParams, Func<Task> bodyA,
                            [CallerMemberName] string methodNameOrSignature = null)
                                         => UCircuit.DoBlocking_A(this, useWaitingCursor, extraParams, bodyA,
                                                                                  methodNameOrSignature);

        public Task<int> DoBlocking_A(bool useWaitingCursor, UCircuitExtraParams extraParams,
                                      Func<bool> preliminary, Func<Task> bodyA,
                            [CallerMemberName] string methodNameOrSignature = null)
                                         => UCircuit.DoBlocking_A(this, useWaitingCursor, extraParams, preliminary, bodyA,
                                                                                  methodNameOrSignature);

        /// <summary>
        /// Synchronous only: no Task-returning DoIfNotBlocked overloads are offered here.
        /// </summary>
        public int DoIfNotBlocked(int exclusive, Action body, [CallerMemberName] string methodNameOrSignature = null)
                            => UCircuit.DoIfNotBlocked(this, exclusive, body, methodNameOrSignature);

        public int DoIfNotBlocked(int exclusive, UCircuitExtraParams extraParams, Action body,
                                  [CallerMemberName] string methodNameOrSignature = null)
                            => UCircuit.DoIfNotBlocked(this, exclusive, extraParams, body, methodNameOrSignature);

        /// <summary>
        /// Static entry points with no component instance. The trailing comment marks the
        /// MethodBase as the method making this call, which stands in for the CallerMemberName used
        /// by instance overloads.
        /// </summary>
        public static int DoStatic(int exclusive,
                                   [HRequired] MethodBase method,  // method using this call
                                   Action body)
                                        => UCircuit.DoStatic(exclusive, method, body);

        public static Task<int> DoStatic_A(int exclusive,
                                   [HRequired] MethodBase method,  // method using this call
                                   Func<Task> bodyA)
                                        => UCircuit.DoStatic_A(exclusive, method, bodyA);

        public static Task<int> DoStatic_A(int exclusive,
                                            [HRequired] MethodBase method,


                                            Func<bool> preliminary, Func<Task> bodyA)
                           => UCircuit.DoStatic_A(exclusive, method, preliminary, bodyA);

        public static int DoStatic(int exclusive,
                                    [HRequired] MethodBase method,  // method using this call
                                     UCircuitExtraParams extraParams, Action body)
                                        => UCircuit.DoStatic(exclusive, method, extraParams, body);

        public static Task<int> DoStatic_A(int exclusive,
                                   [HRequired] MethodBase method,  // method using this call
                                    UCircuitExtraParams extraParams, Func<Task> bodyA)
                                        => UCircuit.DoStatic_A(exclusive, method, extraParams, bodyA);

        public static Task<int> DoStatic_A(int exclusive,
                                           [HRequired] MethodBase method,
                                            UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA)
                          => UCircuit.DoStatic_A(exclusive, method, extraParams, preliminary, bodyA);



        /// <summary>
        /// Static blocking variants. As with the instance ones, omitting useWaitingCursor forwards
        /// the UCircuit overload without that flag.
        /// </summary>
        public static Task<int> DoStaticBlocking_A(
                                         [HRequired] MethodBase method, Func<Task> bodyA)
                                         => UCircuit.DoStaticBlocking_A(method, bodyA);

        public static Task<int> DoStaticBlocking_A(
                                         [HRequired] MethodBase method, Func<bool> preliminary, Func<Task> bodyA)
                                         => UCircuit.DoStaticBlocking_A(method, preliminary, bodyA);

        public static Task<int> DoStaticBlocking_A(bool useWaitingCursor,
                                         [HRequired] MethodBase method, Func<Task> bodyA)
                                         => UCircuit.DoStaticBlocking_A(useWaitingCursor, method, bodyA);

        public static Task<int> DoStaticBlocking_A(bool useWaitingCursor,
                                         [HRequired] MethodBase method, Func<bool> preliminary, Func<Task> bodyA)
                                         => UCircuit.DoStaticBlocking_A(useWaitingCursor, method, preliminary, bodyA);





        public static Task<int> DoStaticBlocking_A(
                                        [HRequired] MethodBase method,
                                        UCircuitExtraParams extraParams, Func<Task> bodyA)
                                         => UCircuit.DoStaticBlocking_A(method, extraParams, bodyA);

        public static Task<int> DoStaticBlocking_A(
                                        [HRequired] MethodBase method, UCircuitExtraParams extraParams,
                                        Func<bool> preliminary, Func<Task> bodyA)
                                         => UCircuit.DoStaticBlocking_A(method, extraParams, preliminary, bodyA);

        /// <summary>
        /// In this overload extraParams comes before method, while in the neighbouring overloads
        /// method comes first. Callers using positional arguments must follow each signature's own
        /// order.
        /// </summary>
        public static Task<int> DoStaticBlocking_A(bool useWaitingCursor,
                                        UCircuitExtraParams extraParams,
                                        [HRequired] MethodBase method, Func<Task> bodyA)
                                         => UCircuit.DoStaticBlocking_A(useWaitingCursor, method, extraParams, bodyA);

        public static Task<int> DoStaticBlocking_A(bool useWaitingCursor,
                                        [HRequired] MethodBase method,
                                        UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA)
                                         => UCircuit.DoStaticBlocking_A(useWaitingCursor, method, extraParams, preliminary, bodyA);



        /// <summary>
        /// Static form of DoIfNotBlocked, synchronous only, with or without extra parameters.
        /// </summary>
        public static int DoStaticIfNotBlocked(int exclusive,
                                   [HRequired] MethodBase method,  // method using this call
                                   Action body)
                                        => UCircuit.DoStaticIfNotBlocked(exclusive, method, body);

        public static int DoStaticIfNotBlocked(int exclusive,
                                            [HRequired] MethodBase method,
                                             UCircuitExtraParams extraParams, Action body)
                                        => UCircuit.DoStaticIfNotBlocked(exclusive, method, extraParams, body);


        #endregion


        #region "ESC" on circuit

        /// <summary>
        /// A static flag read straight from UCircuit, so it is shared by all components and not per
        /// instance. SetEscapeRequested and ResetEscapeRequested change that shared state.
        /// </summary>
        public static bool IsEscapeRequested
        {
            get { return UCircuit.IsEscapeRequested; }
        }

        public static void SetEscapeRequested() => UCircuit.SetEscapeRequested();

        public static void ResetEscapeRequested() => UCircuit.ResetEscapeRequested();



        /// <summary>
        /// This overload alone runs the caller name through VerifyNotNull before forwarding; the
        /// string-type and MethodBase overloads pass their arguments on unchanged.
        /// </summary>
        public static void ESC_Check(Type methodType,
            [CallerMemberName, HRequired] string methodNameOrSignature = null)
                => UCircuit.ESC_Check(methodType, methodNameOrSignature.VerifyNotNull());

        public static void ESC_Check(string methodTypeName,
            [CallerMemberName, HRequired] string methodNameOrSignature = null)
            => UCircuit.ESC_Check(methodTypeName, methodNameOrSignature);

        /// <summary>
        /// Use this form from code where CallerMemberName is not wanted and the caller's MethodBase
        /// is at hand.
        /// </summary>
        public static void ESC_Check([HRequired] MethodBase method) => UCircuit.ESC_Check(method);





        /// <summary>
        /// Async waits on a caller-supplied condition, identified by type, type name or MethodBase
        /// like the ESC_Check overloads. The condition is forwarded to UCircuit as it is given.
        /// </summary>
        public static Task ESC_WaitFor_A(Type methodType, Func<bool> condition,
            [CallerMemberName, HRequired] string methodNameOrSignature = null)
                => UCircuit.ESC_WaitFor_A(methodType, condition, methodNameOrSignature);

        public static Task ESC_WaitFor_A(string methodTypeName, Func<bool> condition,
            [CallerMemberName, HRequired] string methodNameOrSignature = null)
            => UCircuit.ESC_WaitFor_A(methodTypeName, condition, methodNameOrSignature);

        public static Task ESC_WaitFor_A([HRequired] MethodBase method, Func<bool> condition)
                                => UCircuit.ESC_WaitFor_A(method, condition);
        #endregion


#pragma warning disable CA1716 // Identifiers should not match keywords

        #region lowercase versions of no-trace circuits

        /// <summary>
        /// Lowercase go runs in NonExclusive mode and passes no trace options of its own. Compare
        /// it with GO, which uses GenericExclusive.
        /// </summary>
        public int go(Action body, [CallerMemberName] string methodNameOrSignature = null)
        {
            return Do(ExclusiveMode.NonExclusive, body, methodNameOrSignature);
        }

        public Task<int> go(Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
        {
            return Do_A(ExclusiveMode.NonExclusive, bodyA, methodNameOrSignature);
        }

        public Task<int> go(Func<bool> preliminary, Func<Task> bodyA,
                           [CallerMemberName] string methodNameOrSignature = null)
        {
            return Do_A(ExclusiveMode.NonExclusive, preliminary, bodyA, methodNameOrSignature);
        }



        /// <summary>
        /// Lets a caller add extra parameters while keeping NonExclusive mode.
        /// </summary>
        public int go(UCircuitExtraParams extraParams, Action body,
              [CallerMemberName] string methodNameOrSignature = null)
        {
            return Do(ExclusiveMode.NonExclusive, extraParams, body, methodNameOrSignature);
        }

        public Task<int> go(UCircuitExtraParams extraParams, Func<Task> bodyA,
                            [CallerMemberName] string methodNameOrSignature = null)
        {
            return Do_A(ExclusiveMode.NonExclusive, extraParams, bodyA, methodNameOrSignature);
        }

        public Task<int> go(UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA,
                            [CallerMemberName] string methodNameOrSignature = null)
        {
            return Do_A(ExclusiveMode.NonExclusive, extraParams, preliminary, bodyA, methodNameOrSignature);
        }






        /// <summary>
        /// Uppercase GO is the GenericExclusive twin of go, with the same overload set.
        /// </summary>
        public int GO(Action body, [CallerMemberName] string methodNameOrSignature = null)
        {
            return Do(ExclusiveMode.GenericExclusive, body, methodNameOrSignature);
        }

        public Task<int> GO(Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
        {
            return Do_A(ExclusiveMode.GenericExclusive, bodyA, methodNameOrSignature);
        }

        public Task<int> GO(Func<bool> preliminary, Func<Task> bodyA,
                            [CallerMemberName] string methodNameOrSignature = null)
        {
            return Do_A(ExclusiveMode.GenericExclusive, preliminary, bodyA, methodNameOrSignature);
        }

        public int GO(UCircuitExtraParams extraParams, Action body,
                            [CallerMemberName] string methodNameOrSignature = null)
        {
            return Do(ExclusiveMode.GenericExclusive, extraParams, body, methodNameOrSignature);
        }

        public Task<int> GO(UCircuitExtraParams extraParams, Func<Task> bodyA,
                   [CallerMemberName] string methodNameOrSignature = null)
        {
            return Do_A(ExclusiveMode.GenericExclusive, extraParams, bodyA, methodNameOrSignature);
        }

        public Task<int> GO(UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA,
                            [CallerMemberName] string methodNameOrSignature = null)
        {
            return Do_A(ExclusiveMode.GenericExclusive, extraParams, preliminary, bodyA, methodNameOrSignature);
        }






        /// <summary>
        /// Same as go but with UFuncTraceOptions.NoTrace in the extra-parameters position, so it
        /// reaches the Do overload that takes UCircuitExtraParams.
        /// </summary>
        public int go_nt(Action body,
                            [CallerMemberName] string methodNameOrSignature = null)
        {
            return Do(ExclusiveMode.NonExclusive, UFuncTraceOptions.NoTrace, body, methodNameOrSignature);
        }

        public Task<int> go_nt(Func<Task> bodyA,
                            [CallerMemberName] string methodNameOrSignature = null)
        {
            return Do_A(ExclusiveMode.NonExclusive, UFuncTraceOptions.NoTrace, bodyA, methodNameOrSignature);
        }

        public Task<int> go_nt(Func<bool> preliminary, Func<Task> bodyA,
                            [CallerMemberName] string methodNameOrSignature = null)
        {
            return Do_A(ExclusiveMode.NonExclusive, UFuncTraceOptions.NoTrace, preliminary, bodyA, methodNameOrSignature);
        }








        /// <summary>
        /// GenericExclusive with NoTrace; the uppercase, no-trace member of the go / GO / go_nt /
        /// GO_NT set.
        /// </summary>
        public int GO_NT(Action body,
                           [CallerMemberName] string methodNameOrSignature = null)
        {
            return Do(ExclusiveMode.GenericExclusive, UFuncTraceOptions.NoTrace, body, methodNameOrSignature);
        }

        public Task<int> GO_NT(Func<Task> bodyA,
                            [CallerMemberName] string methodNameOrSignature = null)
        {
            return Do_A(ExclusiveMode.GenericExclusive, UFuncTraceOptions.NoTrace, bodyA, methodNameOrSignature);
        }

        public Task<int> GO_NT(Func<bool> preliminary, Func<Task> bodyA,
                            [CallerMemberName] string methodNameOrSignature = null)
        {
            return Do_A(ExclusiveMode.GenericExclusive, UFuncTraceOptions.NoTrace, preliminary, bodyA, methodNameOrSignature);
        }
        #endregion

#pragma warning restore CA1716 // Identifiers should not match keywords

        #region static lowercase versions of no-trace circuits

        /// <summary>
        /// Static go: NonExclusive, no extra parameters, caller identified by MethodBase.
        /// </summary>
        public static int go_static([HRequired] MethodBase method, Action body)
        {
            return UCircuit.DoStatic(ExclusiveMode.NonExclusive, method, body);
        }

        public static Task<int> go_static([HRequired] MethodBase method, Func<Task> bodyA)
        {
            return UCircuit.DoStatic_A(ExclusiveMode.NonExclusive, method, bodyA);
        }

        public static Task<int> go_static([HRequired] MethodBase method, Func<bool> preliminary, Func<Task> bodyA)
        {
            return UCircuit.DoStatic_A(ExclusiveMode.NonExclusive, method, preliminary, bodyA);
        }






        /// <summary>
        /// Static GO: GenericExclusive, no extra parameters.
        /// </summary>
        public static int GO_STATIC([HRequired] MethodBase method, Action body)
        {
            return UCircuit.DoStatic(ExclusiveMode.GenericExclusive, method, body);
        }

        public static Task<int> GO_STATIC([HRequired] MethodBase method, Func<Task> bodyA)
        {
            return UCircuit.DoStatic_A(ExclusiveMode.GenericExclusive, method, bodyA);
        }

        public static Task<int> GO_STATIC([HRequired] MethodBase method, Func<bool> preliminary, Func<Task> bodyA)
        {
            return UCircuit.DoStatic_A(ExclusiveMode.GenericExclusive, method, preliminary, bodyA);
        }





        /// <summary>
        /// Static go_nt: NonExclusive with UFuncTraceOptions.NoTrace as extra parameters.
        /// </summary>
        public static int go_static_nt([HRequired] MethodBase method, Action body)
        {
            return UCircuit.DoStatic(ExclusiveMode.NonExclusive, method, UFuncTraceOptions.NoTrace, body);
        }

        public static Task<int> go_static_nt([HRequired] MethodBase method, Func<Task> bodyA)
        {
            return UCircuit.DoStatic_A(ExclusiveMode.NonExclusive, method, UFuncTraceOptions.NoTrace, bodyA);
        }

        public static Task<int> go_static_nt([HRequired] MethodBase method, Func<bool> preliminary, Func<Task> bodyA)
        {
            return UCircuit.DoStatic_A(ExclusiveMode.NonExclusive, method, UFuncTraceOptions.NoTrace, preliminary, bodyA);
        }






        /// <summary>
        /// Static GO_NT: GenericExclusive with UFuncTraceOptions.NoTrace as extra parameters.
        /// </summary>
        public static int GO_STATIC_NT([HRequired] MethodBase method, Action body)
        {
            return UCircuit.DoStatic(ExclusiveMode.GenericExclusive, method, UFuncTraceOptions.NoTrace, body);
        }

        public static Task<int> GO_STATIC_NT([HRequired] MethodBase method, Func<Task> bodyA)
        {
            return UCircuit.DoStatic_A(ExclusiveMode.GenericExclusive, method, UFuncTraceOptions.NoTrace, bodyA);
        }

        public static Task<int> GO_STATIC_NT([HRequired] MethodBase method, Func<bool> preliminary, Func<Task> bodyA)
        {
            return UCircuit.DoStatic_A(ExclusiveMode.GenericExclusive, method, UFuncTraceOptions.NoTrace, preliminary, bodyA);
        }

        #endregion

        /// <summary>
        /// Becomes true only inside the synchronous OnAfterRender path on the first render, after
        /// base.OnAfterRender and just before On_AfterLoad. It is still false while On_Load runs.
        /// </summary>
        public bool WasLoaded { get; private set; }

        /// <summary>
        /// Set in Dispose's finally block, so it is true after Dispose even if OnDispose threw.
        /// </summary>
        public bool WasDisposed { get; private set; }
        #region IDisposable Support

        /// <summary>
        /// Runs the overridable cleanup first; any exception from OnDispose still propagates to the
        /// caller after the finally block runs.
        /// </summary>
        public void Dispose()
        {
            try
            {
                OnDispose();
            }
            finally
            {
                WasDisposed = true;
            }
        }

        #endregion

        /// <summary>
        /// Public bridge to the protected StateHasChanged, so code outside the component can ask it
        /// to re-render.
        /// </summary>
        public void InvokeStateHasChanged() => StateHasChanged();

        /// <summary>
        /// Static read-only views of UCircuit's exclusive-operation state, shared by all
        /// components.
        /// </summary>
        public static bool HasExclusiveOperation => UCircuit.HasExclusiveOperation;

        public static bool WasXOpAbandonedOrCancelled => UCircuit.WasXOpAbandonedOrCancelled;

        public static bool WasExclusiveOpCancelled => UCircuit.WasExclusiveOpCancelled;

        public static bool HasExclusiveOperationAt(int level) => UCircuit.HasExclusiveOperationAt(level);

        /// <summary>
        /// Thin forwarder to UBreakdown. Unless the caller passes false, navigateToErrorPage is
        /// true.
        /// </summary>
        public static void ProcessRenderingError(Type componentType, Exception e,
                                              bool navigateToErrorPage = true)
        {
            UBreakdown.ProcessRenderingError(componentType, e, navigateToErrorPage);
        }

        protected override
       #region void OnAfterRender(bool firstRender) { ... }

       void OnAfterRender(bool firstRender)
        {
            // The whole render hook runs through go_nt, which means NonExclusive mode with
            // NoTrace. The name "OnAfterRender" is passed explicitly as the member-name argument.
            go_nt(() =>
            {
                // On_Load runs before base.OnAfterRender on the first render only. Overrides
                // therefore see WasLoaded as false and cannot rely on work done by the base hook.
                if (firstRender)
                    On_Load();

                base.OnAfterRender(firstRender);

                if (firstRender)
                {
                    // WasLoaded is set before On_AfterLoad, so the after-load hook already sees
                    // the component as loaded.
                    WasLoaded = true;
                    On_AfterLoad();
                }
            },
            "OnAfterRender");
        }

        #endregion

        /// <summary>
        /// Synchronous load hooks, empty by default. On_Load runs before and On_AfterLoad after
        /// base.OnAfterRender, both on the first render only.
        /// </summary>
        protected virtual void On_Load() { }
        protected virtual void On_AfterLoad() { }

        protected override
        #region Task OnAfterRenderAsync(bool firstRender) { ... }

         Task OnAfterRenderAsync(bool firstRender)
        {
            // Blazor calls OnAfterRender and then OnAfterRenderAsync after each render. On a first
            // render, both the synchronous and async load hooks therefore run. This path does not
            // touch WasLoaded.
            return go_nt(async () =>
            {
                if (firstRender)
                   await On_Load_A();

                // The base async hook is awaited between the two async load hooks, keeping the
                // same before/after order as the synchronous path.
                await base.OnAfterRenderAsync(firstRender);

                if (firstRender)
                   await On_AfterLoad_A();
            },
            "OnAfterRenderAsync");
        }

        #endregion

        /// <summary>
        /// Task.Delay(0) returns an already-completed task, so the default async hooks finish
        /// synchronously and do nothing.
        /// </summary>
        protected virtual async Task On_Load_A()
        {
            await Task.Delay(0);
        }

        protected virtual async Task On_AfterLoad_A()
        {
            await Task.Delay(0);
        }

        /// <summary>
        /// Default re-render request; subclasses can override it to change how an update is pushed
        /// to the screen.
        /// </summary>
        protected virtual void UpdateForRendering() => StateHasChanged();

        /// <summary>
        /// Removes the handlers added in OnInitialized. The events are static, so without this step
        /// UCircuit would keep the disposed component reachable and go on calling its hooks.
        /// </summary>
        protected virtual void OnDispose()
        {
            UCircuit.ExclusiveBegin -= ExclusiveBegin_Handler;
            UCircuit.ExclusiveEnd -= ExclusiveEnd_Handler;
        }

        /// <summary>
        /// Empty by default. Called through the handlers below whenever UCircuit raises
        /// ExclusiveBegin or ExclusiveEnd, for every subscribed component.
        /// </summary>
        protected virtual void OnExclusiveBegin() { }

        protected virtual void OnExclusiveEnd() { }

        protected virtual Task OnExclusiveBegin_A() => Task.Delay(0);

        protected virtual Task OnExclusiveEnd_A() => Task.Delay(0);

        /// <summary>
        /// The base call runs first, and then this instance subscribes to UCircuit's static events.
        /// OnDispose undoes the subscription.
        /// </summary>
        protected override void OnInitialized()
        {
            base.OnInitialized();

            UCircuit.ExclusiveBegin += ExclusiveBegin_Handler;
            UCircuit.ExclusiveEnd += ExclusiveEnd_Handler;
        }

        /// <summary>
        /// The component argument that UCircuit supplies is ignored, so each subscribed component
        /// reacts to every exclusive begin and end.
        /// </summary>
        void ExclusiveBegin_Handler(ComponentBase component) => OnExclusiveBegin();
        void ExclusiveEnd_Handler(ComponentBase component) => OnExclusiveEnd();

        /// <summary>
        /// Async handler counterparts that forward to the Task-returning hooks.
        /// </summary>
        Task ExclusiveBegin_Handler_A(ComponentBase component) => OnExclusiveBegin_A();
        Task ExclusiveEnd_Handler_A(ComponentBase component) => OnExclusiveEnd_A();
    }
    #endregion ULayoutComponentBase

}
#endregion namespace TELRENEX

#region namespace TELRENEX
namespace TELRENEX
{
    /// <summary>
    /// Static helpers that turn plain text into HTML-safe text.
    /// </summary>
    public static class UMarkup
    {
        // returns HTML-escaped string
        public static string CharToStr(char ch)
        {
            // Only '<', '>' and '&' are replaced with entities; for example 'a' gives "a" and '&'
            // gives "&amp;".
            switch (ch)
            {


                case '<': return "&lt;";

                case '>': return "&gt;";

                case '&': return "&amp;";

                // Any other character, quotes and whitespace included, is returned as a
                // one-character string unchanged.
                default: return ch.ToString();
            }
        }

        // HTML-escapes the string
        public static string ProvideWithEscapes(string text)
        {
            // The builder collects the escaped output; an empty input returns an empty string, and
            // a null input makes the foreach throw.
            var sb = new System.Text.StringBuilder();

            // Starts as '\0' so that a leading '\n' is never treated as the second half of a CR LF
            // pair.
            char lastCh = '\0';

            foreach (char ch in text)
            {
                // CR and LF are not escaped but turned into AppendLine, which writes
                // Environment.NewLine. For example "a<b\r\nc" gives "a&lt;b", one newline, then
                // "c". "\n\n", "\r\r" and "\n\r" each give two newlines, because only an LF right
                // after a CR is folded.
                if (ch == '\r' || ch == '\n')
                {
                    // a LF right after a CR adds no second line break
                    if (ch != '\n' || lastCh != '\r')
                        sb.AppendLine();
                }
                else
                    sb.Append(UMarkup.CharToStr(ch));

                // Updated for every character, escaped ones included, so the CR LF check looks
                // only at the character directly before.
                lastCh = ch;
            }

            // The result is plain text with entities and platform newlines; it contains no tags
            // such as <br>.
            return sb.ToString();
        }
    }
}
#endregion namespace TELRENEX
