using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;

namespace bratalio
{
	#region disposable_impl
	public static class disposable_impl
	{
		public static ObjectDisposedException DisposedError(Type objectType)
		{
			return disposable_errors.OBJECT_DISPOSED(objectType);
		}

		public static void VerifyValid(bool isValidDisposable, Type objectType)
		{
#if TRACE
			if( !isValidDisposable )
				throw DisposedError(objectType);
#endif//TRACE
		}

		public static void Validate([volatile_access] ref bool isValidDisposable)
		{
#if TRACE
			VerifyValid(!NeedsDisposeValue(ref isValidDisposable), CallingType());
#endif//TRACE
		}

		public static void Validate([volatile_access] ref bool isValidDisposable, [volatile_access] ref StackTrace creationStack, StackTrace creationStackValue)
		{
#if TRACE
			Validate(ref isValidDisposable);
			creationStack = creationStackValue.fallback(creationStack);
#endif//TRACE
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Validate([volatile_access] ref bool isValidDisposable, [volatile_access] ref StackTrace creationStack)
		{
#if TRACE
			Validate(ref isValidDisposable);
			creationStack = creationStack.fallback(new_stack_trace());
#endif//TRACE
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Validate([volatile_access] ref bool isValidDisposable, [volatile_access] ref StackTrace creationStack, [not_negative] int skipFrames)
		{
#if TRACE
			Validate(ref isValidDisposable);
			creationStack = creationStack.fallback(new_stack_trace(skipFrames:skipFrames + 1));
#endif//TRACE
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StackTrace PrepareCreationStack()
		{
#if TRACE
			return new_stack_trace();
#else
			return default;
#endif//TRACE
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StackTrace PrepareCreationStack([not_negative] int skipFrames)
		{
#if TRACE
			return new_stack_trace(skipFrames:skipFrames + 1);
#else
			return default;
#endif//TRACE
		}

		public static bool NeedsDisposeValue([volatile_access] ref bool needsDispose)
		{
			return !needsDispose;
		}

		public static StackTrace CreationStackValue([volatile_access] ref StackTrace creationStack)
		{
			return creationStack;
		}

		public static bool NeedsDispose([volatile_access] ref bool isValidDisposable, IDisposable disposingInstance)
		{
#if TRACE
			if( Volatile.Read(ref isValidDisposable) ) {
				if( Environment.HasShutdownStarted ) {
					VerifySyncDisposedFromFinalizer(isValidDisposable, CallingType(), PrepareCreationStack(skipFrames:1));
				}

				GC.SuppressFinalize(disposingInstance);

				isValidDisposable = false;

				return true;
			}

			return false;
#else
			return true;
#endif//TRACE
		}

		public static void VerifySyncDisposedFromFinalizer(bool isValidDisposable, Type objectType, StackTrace creationStack)
		{
#if TRACE
			if( !isValidDisposable && Environment.HasShutdownStarted ) {
				VerifyValid(isValidDisposable, objectType);
			}
#endif//TRACE
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Type CallingType()
		{
			return new StackFrame(2, false).GetMethod()?.DeclaringType ?? typeof(object);
		}
	}
	#endregion
}
