/*
 * Await helpers: already-completed awaitables with a chosen context capture, fixed and polling
 * delays, and wrappers that turn an OperationCanceledException into false or default(R). The named
 * wrappers also trace a warning when cancellation happens.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace bratalio {
	public static class asynch {

		/// <summary>
		/// Default polling interval
		/// </summary>
		public const int PollInterval = 100; //msec
		
		public const int EnlargedPollInterval = 250; //msec

		/// <summary>
		/// NOP_A resumes on the captured context by default, while Completed_A and Result_A do not.
		/// </summary>
		public static System.Runtime.CompilerServices.ConfiguredTaskAwaitable NOP_A(bool continueOnCapturedContext=true) {
		  return Task.CompletedTask.ConfigureAwait(continueOnCapturedContext);
		}
		public static System.Runtime.CompilerServices.ConfiguredTaskAwaitable Completed_A(bool continueOnCapturedContext=false) {
		  return Task.CompletedTask.ConfigureAwait(continueOnCapturedContext);
		}
		public static System.Runtime.CompilerServices.ConfiguredTaskAwaitable<T> Result_A<T>(T result,bool continueOnCapturedContext=false) {
		  return Task.FromResult(result).ConfigureAwait(continueOnCapturedContext);
		}
		public static System.Threading.Tasks.Task Delay_A(int milliseconds) {
			return Task.Delay(milliseconds);
		}
		public static System.Threading.Tasks.Task PollDelay_A() {
			return Delay_A(PollInterval);
		}
		public static System.Threading.Tasks.Task WaitFor_A(System.Func<bool> condition) {
			return WaitFor_A(PollInterval,condition);
		}
		/// <summary>
		/// The condition is checked before the first delay, so a condition that is already true
		/// returns at once. A condition that stays false keeps the loop going indefinitely.
		/// </summary>
		public async static System.Threading.Tasks.Task WaitFor_A([positive] int pollInterval,System.Func<bool> condition) {
		  for(;!condition();) await Delay_A(pollInterval);
		}
		public static System.Threading.Tasks.Task WaitFor_A(System.Func<Task<bool>> conditionA) {
		  return WaitFor_A(PollInterval,conditionA);
		}
		public async static System.Threading.Tasks.Task WaitFor_A([positive] int pollInterval,System.Func<Task<bool>> conditionA) {
		  for(;!await conditionA();) await Delay_A(pollInterval);
		}
		
		#region Cooperative execution interruptibility testing combinator(s)
		/// <summary>
		/// The delay has neither a token nor a finite timeout, so this task never completes and
		/// EFake.N is never returned.
		/// </summary>
		public async static Task<EFake> Hang_A() {
			await Task.Delay(Timeout.Infinite);
			return EFake.N;
		}
		/// <summary>
		/// This overload returns false on cancellation without tracing. Any other exception
		/// propagates.
		/// </summary>
		public async static Task<bool> NotCancelledDo_A(Func<Task> bodyA) {
			try { await bodyA(); return true; }
			catch (OperationCanceledException) { return false; }
		}
		/// <summary>
		/// On cancellation the result is default(R): for example 0 for int, or null for a reference
		/// type.
		/// </summary>
		[failure_as_null]
		public async static Task<R> NotCancelledDo_A<R>(Func<Task<R>> functionA) {
			try { return await functionA(); }
			catch (OperationCanceledException) {
				// nameof yields the literal "functionA", not a name chosen by the caller.
				TraceActionCancelled(nameof(functionA));
				return default;
			}
		}
		public async static Task<bool> NotCancelledDo_A(string actionName,Func<Task> bodyA) {
			try { await bodyA(); return true; }
			catch (OperationCanceledException) {
				TraceActionCancelled(actionName);
				return false;
			}
		}
		[failure_as_null]
		public async static Task<R> NotCancelledDo_A<R>(string actionName,Func<Task<R>> functionA) {
			try { return await functionA(); }
			catch (OperationCanceledException) {
				TraceActionCancelled(actionName);
				return default;
			}
		}
		#endregion

		#region Cancellator Tracing
		public static void TraceActionCancelled(string actionName) {
			Trace.TraceWarning("Operation {0} was cancelled.",actionName);
		}
		#endregion
	}
}
