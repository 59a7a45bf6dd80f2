/*
 * Runs delegates on the application's main dispatcher thread from any thread. Already on the main
 * thread, the operation runs inline; otherwise Synchronize blocks through Dispatcher.Invoke and
 * BeginOrInvoke queues through BeginInvoke without waiting. Every public overload funnels into one
 * of three private methods and passes the calling assembly, so a caller stack trace can be
 * prepared before the hop and wrapped around the operation on the dispatcher thread. Synchronize
 * can intercept chosen exception types on the dispatcher thread and rethrow them on the calling
 * thread.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Threading;
using JetBrains.Annotations;
using LorvoZo.PAccess;
using LorvoZo.Plus.Support;

namespace LorvoZo
{
	public static class XHDispatcher
	{
		/// <summary>
		/// Shared one-element array meaning "intercept every exception", used by the bool
		/// overloads; passing null instead means nothing is intercepted.
		/// </summary>
		private static readonly Type[] _TypeArrayWithMostBaseExceptionType_;

		static XHDispatcher()
		{
			_TypeArrayWithMostBaseExceptionType_ = new Type[] { typeof(Exception) };
			LorvoZo_Windows.Access();
		}

		public static string RethrownExceptionMessageFmt
		{
			[ContractAnnotation("=> notnull"), MustUseReturnValue]
			get
			{
				// Looks up a resource keyed on this getter's own MethodInfo and falls back to
				// built-in text for the UI language; any other language hits the dead-branch
				// assertion. The {0} placeholder receives the intercepted exception's type.
				string res = LorvoZoResources.TryGetString(MethodInfo.GetCurrentMethod());
				return res != null ? res : XHInCodeSupportedLanguageSelector.UILanguage switch
				{
					XHInCodeSupportedLanguage.English => "Exception of type \"{0}\" was rethrown after its interception in main window thread.",
					XHInCodeSupportedLanguage.Russian => "Исключение типа \"{0}\" было повторно сгенерировано после его перехвата в главном оконном потоке.",

					_ => throw XHAssertionFailure.DEAD_BRANCH()
				};
			}
		} //property RethrownExceptionMessageFmt

		[XHMemoryBarrierAttribute]
		public static void Synchronize(Action operation)
		{
			// The calling assembly is taken here, in the public entry point, because inside
			// SynchronizeEx GetCallingAssembly would report this assembly instead of the caller's.
			SynchronizeEx(null, null, operation, Assembly.GetCallingAssembly());
		}

		[XHMemoryBarrierAttribute]
		public static T Synchronize<T>(Func<T> operation)
		{
			return SynchronizeEx<T>(null, null, operation, Assembly.GetCallingAssembly());
		}

		[XHMemoryBarrierAttribute]
		public static void Synchronize(DispatcherPriority? priority, Action operation)
		{
			SynchronizeEx(priority, null, operation, Assembly.GetCallingAssembly());
		}

		[XHMemoryBarrierAttribute]
		public static T Synchronize<T>(DispatcherPriority? priority, Func<T> operation)
		{
			return SynchronizeEx<T>(priority, null, operation, Assembly.GetCallingAssembly());
		}

		[XHMemoryBarrierAttribute]
		public static void Synchronize(bool interceptExceptions, Action operation)
		{
			SynchronizeEx(null, interceptExceptions ? _TypeArrayWithMostBaseExceptionType_ : null, operation, Assembly.GetCallingAssembly());
		}

		[XHMemoryBarrierAttribute]
		public static T Synchronize<T>(bool interceptExceptions, Func<T> operation)
		{
			return SynchronizeEx<T>(null, interceptExceptions ? _TypeArrayWithMostBaseExceptionType_ : null, operation, Assembly.GetCallingAssembly());
		}

		[XHMemoryBarrierAttribute]
		public static void Synchronize([XHOptional] Type[] exceptionTypesForInterception, Action operation)
		{
			SynchronizeEx(null, exceptionTypesForInterception, operation, Assembly.GetCallingAssembly());
		}

		[XHMemoryBarrierAttribute]
		public static T Synchronize<T>([XHOptional] Type[] exceptionTypesForInterception, Func<T> operation)
		{
			return SynchronizeEx<T>(null, exceptionTypesForInterception, operation, Assembly.GetCallingAssembly());
		}

		[XHMemoryBarrierAttribute]
		public static void Synchronize(DispatcherPriority? priority, bool interceptExceptions, Action operation)
		{
			SynchronizeEx(priority, interceptExceptions ? _TypeArrayWithMostBaseExceptionType_ : null, operation, Assembly.GetCallingAssembly());
		}

		[XHMemoryBarrierAttribute]
		public static T Synchronize<T>(DispatcherPriority? priority, bool interceptExceptions, Func<T> operation)
		{
			return SynchronizeEx<T>(priority, interceptExceptions ? _TypeArrayWithMostBaseExceptionType_ : null, operation, Assembly.GetCallingAssembly());
		}

		[XHMemoryBarrierAttribute]
		public static T Synchronize<T>(DispatcherPriority? priority, [XHOptional] Type[] exceptionTypesForInterception, Func<T> operation)
		{
			return SynchronizeEx<T>(priority, exceptionTypesForInterception, operation, Assembly.GetCallingAssembly());
		}

		[XHMemoryBarrierAttribute]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Synchronize(DispatcherPriority? priority, [XHOptional] Type[] exceptionTypesForInterception, [CanBeNull, XHOptional] Action operation)
		{
			SynchronizeEx(priority, exceptionTypesForInterception, operation, Assembly.GetCallingAssembly());
		}

		[XHMemoryBarrierAttribute]
		public static void BeginOrInvoke(Action operation)
		{
			BeginOrInvokeEx(null, operation, Assembly.GetCallingAssembly());
		}

		[XHMemoryBarrierAttribute]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void BeginOrInvoke(DispatcherPriority? priority, Action operation)
		{
			BeginOrInvokeEx(priority, operation, Assembly.GetCallingAssembly());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SynchronizeEx(DispatcherPriority? priority, [XHOptional] Type[] exceptionTypesForInterception, [CanBeNull, XHOptional] Action operation, [NotNull] Assembly callingAssembly, int assertionSkipFrames = 0)
		{
			// A null operation becomes a no-op here, so this path accepts null, while the generic
			// and BeginOrInvoke paths verify non-null instead.
			XHOps.SubstituteIfNull(ref operation, XHOps.Nop);
			// On the main thread the operation runs directly: the interception types are not
			// validated, no stack trace is prepared, and exceptions propagate unchanged.
			if (XHProgram.IsInMainThread)
			{
				operation();
				return;
			}

			if (exceptionTypesForInterception != null)
			{
				// Each entry must be non-null and be Exception or a type derived from it,
				// otherwise ArgumentException is thrown before anything is dispatched.
				XHArgChecking.VerifyNotNulls(exceptionTypesForInterception);
				foreach (Type type in exceptionTypesForInterception)
				{
					if (!XHType.IsTypeOf<Exception>(type))
						throw new ArgumentException();
				} //while
			} //if

			// The skip count grows with each wrapper frame between the public entry and this call;
			// the generic path adds 1 for its own frame.
			StackTrace callerStackTrace = XHAssertion.PrepareStackTraceForDispatcherCall(callingAssembly, checked(assertionSkipFrames + 2));

			// Written on the dispatcher thread inside the delegate and read here after Invoke
			// returns.
			Exception exception = null;
			using (new XHMemoryBarrier())
			{
				XHApplication.Dispatcher.Invoke((Action)(() =>
				{
					using (new XHMemoryBarrier())
					{
						using (new XHAssertion(callerStackTrace))
						{
							try
							{
								operation();
							}
							catch (Exception e)
							{
								// The first listed type that the exception's runtime type matches
								// wins: the exception is stored and the delegate returns normally,
								// so Invoke completes. With no match, throw; lets Invoke surface
								// it to this caller.
								if (exceptionTypesForInterception != null)
								{
									foreach (Type type in exceptionTypesForInterception)
									{
										if (XHType.IsTypeOf(e.GetType(), type))
										{
											exception = e;
											return;
										} //if applicable
									} //while
								} //if

								throw;
							} //try..catch
						} //using new XHAssertion)
					} //using new XHMemoryBarrier)
				}), priority ?? DispatcherPriority.Normal); //anonymous method
			} //using (new XHMemoryBarrier)

			if (exception == null)
				return;

			Type exType = exception.GetType();
			Exception rethrowingException;
			try
			{
				// Builds a new exception of the same runtime type, with the formatted message and
				// the original as inner exception. For example, an intercepted
				// InvalidOperationException becomes a new InvalidOperationException whose message
				// names System.InvalidOperationException and whose InnerException keeps the
				// dispatcher-side stack.
				rethrowingException = (Exception)XHType.CreateInstance(exType, string.Format(RethrownExceptionMessageFmt, exType), exception);
			}
			catch //failed to create instance of same exception type (e.g. it does not have proper constructors), throw intercepted exception itself
			{
				throw exception; //intercepted exception
			}
			throw rethrowingException;
		} //method SynchronizeEx

		[CanBeNull]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static T SynchronizeEx<T>(DispatcherPriority? priority, [XHOptional] Type[] exceptionTypesForInterception, [NotNull] Func<T> operation, [NotNull] Assembly callingAssembly, int assertionSkipFrames = 0)
		{
			XHArgChecking.VerifyNotNull(operation);
			if (XHProgram.IsInMainThread)
				return operation();

			// Assigned on the dispatcher thread through the closure. If an exception is
			// intercepted, SynchronizeEx throws, so this default is returned only when the
			// operation itself was never run off-thread successfully.
			T result = default;
			SynchronizeEx(priority, exceptionTypesForInterception, (Action)(() =>
			{
				result = operation();
			}), callingAssembly, checked(assertionSkipFrames + 1)); //anonymous method

			return result;
		} //method SynchronizeEx

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void BeginOrInvokeEx(DispatcherPriority? priority, [NotNull] Action operation, [NotNull] Assembly callingAssembly, int assertionSkipFrames = 0)
		{
			XHArgChecking.VerifyNotNull(operation);
			// On the main thread the operation finishes before return; from any other thread it is
			// only queued.
			if (XHProgram.IsInMainThread)
			{
				operation();
				return;
			}

			StackTrace callerStackTrace = XHAssertion.PrepareStackTraceForDispatcherCall(callingAssembly, checked(assertionSkipFrames + 2));

			// Full fence before queuing, so that writes this thread made before the call are
			// ordered ahead of the dispatcher-side barrier scope.
			Thread.MemoryBarrier();
			// BeginInvoke does not wait for the operation, so exceptions the operation throws
			// arise on the dispatcher thread and never reach this caller.
			XHApplication.Dispatcher.BeginInvoke((Action)(() =>
			{
				using (new XHMemoryBarrier())
				{
					using (new XHAssertion(callerStackTrace))
					{
						operation();
					}
				}
			}), priority ?? DispatcherPriority.Normal); //anonymous method
		} //method BeginOrInvokeEx

	} //class XHDispatcher
}
