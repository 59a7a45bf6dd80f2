/*
 * Implements source-code assertions. Verify, Deny and the FAIL overloads pass the caller's
 * assembly to RaiseError, which either throws HAssertionFailedException or reports a fatal error
 * through HFatalError.RaiseEx. The choice comes first from the thread-local UseExceptionsContext,
 * then from the global UseExceptions, and, when both are null, from whether CommonHelpers or the
 * calling assembly is built for debug. An instance is a main-thread scope: a worker thread
 * captures its stack with PrepareStackTraceForDispatcherCall, then the main thread constructs
 * HAssertion with that trace. Until Dispose, any fatal assertion on the main thread reports that
 * trace as the outer cause. Scopes nest and must be disposed in reverse order of creation, because
 * each one restores the trace it replaced.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace CommonHelpers
{
	using SPF = SourcePositionFormatter;

	[HSyncOnlyDisposable]
	public class HAssertion: HDisposable
	{
		/// <summary>
		/// Kept as a volatile Int32 because a nullable Boolean cannot be declared volatile; the
		/// property converts through HOps in both directions.
		/// </summary>
		static private volatile Int32 _UseExceptions_ = 1;
		
		[System.ComponentModel.DefaultValue(true)]
		public static Boolean? UseExceptions
		{
			get { return HOps.IntToNullableBool(_UseExceptions_); }
			set { _UseExceptions_ = HOps.NullableBoolToInt(value); }
		}

		[HThreadStatic]
		public static Boolean? UseExceptionsContext
		{
			get { return _UseExceptionsContext_; }
		}

		[HThreadStatic]
		public static Boolean? ExceptionsUsing
		{
			// A non-null per-thread context wins over the global setting; the result is still null
			// when both are unset, and GetCallerExceptionsUsing resolves that case.
			get { return UseExceptionsContext != null ? UseExceptionsContext : UseExceptions; }
		}

		[ThreadStatic]
		private static Boolean? _UseExceptionsContext_ = null;

		[HThreadStatic]
		internal static void SetUseExceptionsContext(Boolean? value)
		{
			_UseExceptionsContext_ = value;
		}

		private static class Verbose
		{
			public static String SOURCE_CODE_ASSERTION_FAILURE_Cause
			{
				get
				{
					// A resource string, if present, overrides the built-in texts below; a UI
					// language with no case here ends in DEAD_BRANCH.
					String unlocalizedResource = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());
					if (unlocalizedResource != null)
						return unlocalizedResource;

					switch (HInCodeSupportedLanguageSelector.UILanguage)
					{
						case HInCodeSupportedLanguage.English:
							return "SOURCE CODE ASSERTION FAILURE";

						case HInCodeSupportedLanguage.Russian:
							return "НАРУШЕНИЕ УТВЕРЖДЕНИЯ В ИСХОДНОМ КОДЕ";
					}

					throw HAssertionFailure.DEAD_BRANCH();
				}
			}
		}

		static HAssertion()
		{
			CommonHelpers_Core.Access();
		}

		public HAssertion([HOptional] StackTrace dispatcherCallerStackTrace)
		{
			HProgram.VerifyInMainThread();

			using (new HMemoryBarrier())
			{
				// The replaced trace is saved per instance so OnDispose can put it back, which is
				// what lets scopes nest.
				_DispatcherCallerPreviousStack_ = _DispatcherCallerStackTrace_;
				_DispatcherCallerStackTrace_ = dispatcherCallerStackTrace;
			}

			ValidateDisposable();
		}

		private readonly StackTrace _DispatcherCallerPreviousStack_;
		
		/// <summary>
		/// NoInlining keeps this frame on the stack, so Assembly.GetCallingAssembly names the
		/// caller's assembly and the frame count skipped in RaiseError stays right; the other
		/// wrappers rely on the same.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static HFakeException Verify(Boolean condition)
		{
			if (!condition)
				RaiseError(Assembly.GetCallingAssembly());

			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static HFakeException Deny(Boolean unacceptableCondition)
		{
			if (unacceptableCondition)
				RaiseError(Assembly.GetCallingAssembly());

			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static HFakeException FAIL()
		{
			// The returned HFakeException is always null, so call sites can write throw FAIL() and
			// the compiler treats the branch as ending, as the Verbose getters do with
			// DEAD_BRANCH.
			return RaiseError(Assembly.GetCallingAssembly());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static HFakeException FAIL([HOptional] String message)
		{
			return RaiseError(Assembly.GetCallingAssembly(), message);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static HFakeException FAIL([HOptional] String messageFmt, params Object[] objects)
		{
			// String.Format throws if messageFmt is null or if its placeholders refer to more
			// objects than are supplied.
			return RaiseError(Assembly.GetCallingAssembly(), String.Format(messageFmt, objects));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StackTrace PrepareStackTraceForDispatcherCall(Assembly callingAssembly)
		{
			// Passing 1 makes the inner overload skip this wrapper's frame as well as its own.
			return PrepareStackTraceForDispatcherCall(callingAssembly, 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[HOptionalResult]
		public static StackTrace PrepareStackTraceForDispatcherCall(Assembly callingAssembly, Int32 skipFramesInStack)
		{
			HProgram.VerifyNotInMainThread();

			HArgChecking.VerifyNotNull(callingAssembly);
			if (skipFramesInStack < 0)
				throw new ArgumentOutOfRangeException("skipFramesInStack");

			// Returns null when the caller's assembly will get exceptions, since the trace is used
			// only on the fatal-error path. The +1 skips this method's own frame, so
			// skipFramesInStack 0 starts the trace at the caller; checked turns Int32.MaxValue
			// into an OverflowException.
			return
				GetCallerExceptionsUsing(callingAssembly) ? null : 
				new StackTrace(checked(skipFramesInStack + 1), SaveFileInfoForDispatcherCallerStack);
		}

		protected override void OnDispose(Boolean synchronous)
		{
			HProgram.VerifyInMainThread();

			using (new HMemoryBarrier())
			{
				_DispatcherCallerStackTrace_ = _DispatcherCallerPreviousStack_;
			}
		}

		private static volatile Boolean _SaveFileInfoForDispatcherCallerStack_ = _SaveFileInfoForDispatcherCallerStackDefault_;
		private const Boolean _SaveFileInfoForDispatcherCallerStackDefault_    =                                 true;

		[System.ComponentModel.DefaultValue(_SaveFileInfoForDispatcherCallerStackDefault_)]
		public static Boolean SaveFileInfoForDispatcherCallerStack
		{
			get { return _SaveFileInfoForDispatcherCallerStack_; }
			set { _SaveFileInfoForDispatcherCallerStack_ = value; }
		}

		/// <summary>
		/// Shared by the main thread's scopes and RaiseError; it is read and written only on the
		/// main thread, inside HMemoryBarrier.
		/// </summary>
		private static StackTrace _DispatcherCallerStackTrace_ = null;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static HFakeException RaiseError
		(
			Assembly assembly,
			String   message = null
		)
		{
			// In exception mode the message, when given, becomes the exception text, and no stack
			// trace is captured here.
			if (GetCallerExceptionsUsing(assembly))
			{
				if (message != null)
					throw new HAssertionFailedException(message);

				throw new HAssertionFailedException();
			}


			StackTrace dispatcherCallStackTrace = null;

			// The dispatcher trace belongs to the main thread's current scope, so failures raised
			// on other threads report no outer cause.
			if (HProgram.IsInMainThread)
			{
				using (new HMemoryBarrier())
				{
					dispatcherCallStackTrace = _DispatcherCallerStackTrace_;
				}
			}

			// Skipping 2 frames drops RaiseError and the public wrapper (Verify, Deny, FAIL or
			// DEAD_BRANCH), so the inner trace starts at the code that asserted.
			HFatalError.RaiseEx
			(
				assembly,
				Verbose.SOURCE_CODE_ASSERTION_FAILURE_Cause,
				message: message,
				innerCauseStackTrace: new StackTrace(2, true),
				outerCauseStackTrace: dispatcherCallStackTrace
			);
			return null;
		}

		[HThreadStatic]
		private static Boolean GetCallerExceptionsUsing(Assembly callingAssembly)
		{
			// Example: with no context and UseExceptions null, a debug-built calling assembly gets
			// exceptions, while a release-built one under a release CommonHelpers gets a fatal
			// error.
			return ExceptionsUsing ?? (CommonHelpers_Info.IsDebugConfiguration || HAssembly.IsConfiguredForDebug(callingAssembly));
		}
	}
}
