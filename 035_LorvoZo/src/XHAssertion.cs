/*
 * Provides the assertion entry points (Verify, Deny, FAIL, and DEAD_BRANCH in XHAssertionFailure),
 * which all go through RaiseError. RaiseError either throws XHAssertionFailedException or reports
 * a fatal error through XHFatalError.RaiseEx, depending on ExceptionsUsing. ExceptionsUsing
 * combines a per-thread context value with a process-wide setting. A worker thread can capture its
 * caller's stack with PrepareStackTraceForDispatcherCall. The main thread then installs that stack
 * by constructing an XHAssertion and restores the previous one on dispose, so a fatal report
 * raised meanwhile on the main thread carries both stacks. Construction and disposal must both
 * happen on the main thread.
 */
using System;
using Diag = System.Diagnostics;
using XRefl = System.Reflection;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;


namespace LorvoZo
{
    [XHSyncOnlyDisposable]
    public class XHAssertion: XHDisposable
    {
        /// <summary>
        /// Each message is looked up in resources keyed by its own getter method. If none is found,
        /// the built-in text for the current UI language is used, and any language without a case
        /// ends in DEAD_BRANCH.
        /// </summary>
        private static class Verbose
        {
            public static
                string
            SOURCE_CODE_ASSERTION_FAILURE_Cause
            {
                get
                {
                    return
                        LorvoZoResources.TryGetString (MethodBase.GetCurrentMethod())
                        ??
                        XHInCodeSupportedLanguageSelector.UILanguage switch
                        {
                            XHInCodeSupportedLanguage.English   =>  "SOURCE CODE ASSERTION FAILURE",
                            XHInCodeSupportedLanguage.Russian   =>  "НАРУШЕНИЕ УТВЕРЖДЕНИЯ В ИСХОДНОМ КОДЕ",
                                                               _=>  throw XHAssertionFailure.DEAD_BRANCH()
                        }
                        ;
                }
            }
        }

        /// <summary>
        /// Holds the process-wide setting as an int so it can be volatile. The UseExceptions
        /// property converts it to and from bool? through XHOps.
        /// </summary>
        private static volatile
            int
        _UseExceptions_;

        private static volatile
            bool
        _SaveFileInfoForDispatcherCallerStack_;

        /// <summary>
        /// The stack currently installed for the main thread, shared by all instances. It is read
        /// and written only inside an XHMemoryBarrier scope.
        /// </summary>
        private static
            Diag::StackTrace?
        _DispatcherCallerStackTrace_;

        /// <summary>
        /// The value of _DispatcherCallerStackTrace_ before this instance replaced it. OnDispose
        /// puts it back, so nested instances unwind like a stack as long as they are disposed in
        /// reverse order.
        /// </summary>
        private readonly
            Diag::StackTrace?
        _DispatcherCallerPreviousStack_;

        /// <summary>
        /// The field is per thread, so each thread starts with null and falls back to UseExceptions
        /// until SetUseExceptionsContext is called on it.
        /// </summary>
        [ThreadStatic]
        private static bool? _UseExceptionsContext_;

        private const
        bool
    _SaveFileInfoForDispatcherCallerStackDefault_ = true;


        static XHAssertion()
        {
            _UseExceptions_ = +1;
            _SaveFileInfoForDispatcherCallerStack_ = _SaveFileInfoForDispatcherCallerStackDefault_;
            LorvoZo_Core.Access();
        }

        [DefaultValue (true)]
        public static
            bool?
        UseExceptions
        {
            get { return XHOps.IntToNullableBool (_UseExceptions_); }
            set {       _UseExceptions_ = XHOps.NullableBoolToInt (value); }
        }

        [XHThreadStatic]
        public static
            bool?
        UseExceptionsContext
        {
            get { return _UseExceptionsContext_; }
        }

        [XHThreadStatic]
        public static
            bool?
        ExceptionsUsing
        {
            // The thread's own context wins whenever it is non-null. Only when it is null does the
            // process-wide value apply, and that can itself be null.
            get { return UseExceptionsContext ?? UseExceptions; }
        }

        [DefaultValue (_SaveFileInfoForDispatcherCallerStackDefault_)]
        public static bool SaveFileInfoForDispatcherCallerStack
        {
            get { return     _SaveFileInfoForDispatcherCallerStack_; }
            set {            _SaveFileInfoForDispatcherCallerStack_ = value; }
        }

        /// <summary>
        /// Must run on the main thread. Pass the stack returned by
        /// PrepareStackTraceForDispatcherCall, which may be null when exceptions are in use.
        /// </summary>
        public XHAssertion ([XHOptional] Diag::StackTrace? dispatcherCallerStackTrace)
        {
                XHProgram.VerifyInMainThread();
                using (new XHMemoryBarrier())
                {
                    _DispatcherCallerPreviousStack_ = _DispatcherCallerStackTrace_;
                    _DispatcherCallerStackTrace_     =  dispatcherCallerStackTrace;
                }

            ValidateDisposable();
        }

        /// <summary>
        /// NoInlining keeps Assembly.GetCallingAssembly pointing at the real caller's assembly
        /// rather than at whatever method this one might be inlined into. The same holds for the
        /// other entry points.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        public static
            XHFakeException?
        Verify (bool condition)
        {
                if (!condition)
                    RaiseError (XRefl::Assembly.GetCallingAssembly());
            // The result is null. The XHFakeException? return type lets call sites write these
            // methods in throw positions, as the language switches do with DEAD_BRANCH.
            return null;
        }
        [MethodImpl (MethodImplOptions.NoInlining)]
        public static
            XHFakeException?
        Deny (bool unacceptableCondition)
        {
                if (unacceptableCondition)
                    RaiseError (XRefl::Assembly.GetCallingAssembly());
            return null;
        }
        [MethodImpl (MethodImplOptions.NoInlining)]
        public static
            XHFakeException?
        FAIL ()
        {
            return RaiseError (XRefl::Assembly.GetCallingAssembly());
        }
        [MethodImpl (MethodImplOptions.NoInlining)]
        public static
            XHFakeException?
        FAIL ([XHOptional] string? message)
        {
            return RaiseError (XRefl::Assembly.GetCallingAssembly(), message);
        }
        [MethodImpl (MethodImplOptions.NoInlining)]
        public static
            XHFakeException?
        FAIL ([XHOptional] string? messageFmt, params object?[]? objects)
        {
            // objects is handed to string.Format unchanged, so the placeholders in messageFmt must
            // match its length.
            return RaiseError (XRefl::Assembly.GetCallingAssembly(), string.Format (messageFmt!, objects!));
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public static
            Diag::StackTrace?
        PrepareStackTraceForDispatcherCall (XRefl::Assembly callingAssembly)
        {
            // The +1 skips this overload's own frame, so the captured stack starts at the method
            // that called it.
            return PrepareStackTraceForDispatcherCall (callingAssembly, +1);
        }
        [MethodImpl (MethodImplOptions.NoInlining)]
        [XHOptionalResult]
        public static
            Diag::StackTrace?
        PrepareStackTraceForDispatcherCall (XRefl::Assembly callingAssembly, int skipFramesInStack)
        {
            // Must run off the main thread. A negative skip count is rejected, and checked makes
            // int.MaxValue overflow instead of wrapping.
            XHProgram.VerifyNotInMainThread();
            XHArgChecking.VerifyNotNull (callingAssembly);
            if (skipFramesInStack < 0) throw new ArgumentOutOfRangeException ("skipFramesInStack");

            // Returns null when assertions will throw, because an exception carries its own stack.
            // Otherwise one more frame is skipped for this method. For example, a call through the
            // one-argument overload gives 1 + 1 = 2, dropping both overloads.
            return GetCallerExceptionsUsing (callingAssembly) ? null : new Diag::StackTrace (checked (skipFramesInStack + 1), SaveFileInfoForDispatcherCallerStack);
        }
        protected override
            void
        OnDispose (bool synchronous)
        {
                XHProgram.VerifyInMainThread();
                using (new XHMemoryBarrier())
                {
                    _DispatcherCallerStackTrace_ = _DispatcherCallerPreviousStack_;
                }
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static
            XHFakeException?
        RaiseError (
            XRefl::Assembly assembly,
            string? message = null
        )
        {
            // Throwing is the default: a null ExceptionsUsing counts as true in
            // GetCallerExceptionsUsing.
            if (GetCallerExceptionsUsing (XRefl::Assembly.GetCallingAssembly()))
                throw
                    message == null ? new XHAssertionFailedException()
                  : new XHAssertionFailedException (message)
                  ;

            Diag::StackTrace? stackTraceOfCallerFromMainThread = null;
            // The installed dispatcher stack only belongs to the main thread, so other threads
            // pass null.
            if (XHProgram.IsInMainThread)
            {
                using (new XHMemoryBarrier())
                {
                    stackTraceOfCallerFromMainThread = _DispatcherCallerStackTrace_;
                }
            }
            // Skipping 2 frames removes RaiseError and the public entry point, so the reported
            // stack starts at the asserting code. The true argument requests file and line info.
            XHFatalError.RaiseEx (
                assembly,
                Verbose.SOURCE_CODE_ASSERTION_FAILURE_Cause,
                message,
                null,
                new Diag::StackTrace (2, true),
                stackTraceOfCallerFromMainThread
            );

            return null;
        }

        [XHThreadStatic]
        internal static void SetUseExceptionsContext (bool? value)
        {
            _UseExceptionsContext_ = value;
        }
        [XHThreadStatic]
        private static
            bool
        GetCallerExceptionsUsing (XRefl::Assembly callingAssembly)
        {
            // The resolved setting, treating null as true. The assembly argument is not consulted.
            return XHAssertion.ExceptionsUsing ?? true;
        }

    }

    public static class XHAssertionFailure
    {
        private static class Verbose
        {
            public static
                string
            CODEFLOW_ENTERED_IN_SOME_DEAD_BRANCH
            {
                get
                {
                    return
                        LorvoZoResources.TryGetString (MethodBase.GetCurrentMethod())
                        ??
                        XHInCodeSupportedLanguageSelector.UILanguage switch
                        {
                            XHInCodeSupportedLanguage.English   =>  "Codeflow entered in a some dead branch.",
                            XHInCodeSupportedLanguage.Russian   =>  "Выполнение кода программы наткнулось на \"мёртвую ветку\".",
                                                               _=>  throw DEAD_BRANCH()
                        }
                        ;
                }
            }
        }

        /// <summary>
        /// Call this from branches that must never execute. It raises an assertion failure with the
        /// dead-branch message, attributed to the caller's assembly.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        public static
            XHFakeException?
        DEAD_BRANCH()
        {
            return XHAssertion.RaiseError (Assembly.GetCallingAssembly(), Verbose.CODEFLOW_ENTERED_IN_SOME_DEAD_BRANCH);
        }
    }
}
