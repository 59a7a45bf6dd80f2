/*
 * Captures the caller's stack on construction and publishes it through SetLastStackFN, which hands
 * back the stack it replaced. Dispose publishes that previous stack again, so nested savers
 * restore in reverse order. The default publisher swaps fatal.DispatcherCallerCurrentStack under a
 * static lock.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace bratalio {
	/// <summary>
	/// Preserves the caller stack on creation and restores the previous one on dispose at the end of using statement block.
	/// </summary>
	[sync_only_disposable] public class DispatcherCallerStackSaver: DisposableSyncImpl<DispatcherCallerStackSaver> {
		static readonly object s_lastStackLock=new object();
		static StackTrace s_lastStack;

		[def(true)] [volatile_access] public static bool SaveFileInfo { get; set; }=SaveFileInfoDF;
		/// <summary>
		/// A replacement function must return the previous stack, because the constructor keeps
		/// that return value as PreviousStack and dispose writes it back.
		/// </summary>
		[volatile_access] public static Func<StackTrace,StackTrace> SetLastStackFN { get; set; }=SetLastStack_Default;
		public StackTrace CurrentStack { get; }
		public StackTrace PreviousStack { get; }
		public const bool SaveFileInfoDF=true;

		public DispatcherCallerStackSaver() {
			// Skipping one frame drops the constructor itself, so the trace starts at the code
			// that created the saver.
			CurrentStack=new StackTrace(1,SaveFileInfo);
			PreviousStack=SetLastStackFN(CurrentStack);
			ValidateDisposable();
		}
		
		[returns_previous] public static StackTrace SetLastStack_Default(StackTrace dispatcherCallerStack) {
			lock(s_lastStackLock) {
				var previousTrace=fatal.DispatcherCallerCurrentStack;
				fatal.DispatcherCallerCurrentStack=dispatcherCallerStack;
				return previousTrace;
			}
		}
		
		/// <summary>
		/// NoInlining keeps this method as a frame of its own, so the captured trace always
		/// includes it and any skip count stays predictable. Unlike the constructor, nothing
		/// restores the stack that is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[not_for_target_dispatcher_thread] public static StackTrace PrepareStackTrace() {
			return SetLastStackFN(new StackTrace(SaveFileInfo));
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[not_for_target_dispatcher_thread] public static StackTrace PrepareStackTrace([not_negative] int skipFrames) {
			return SetLastStackFN(new StackTrace(skipFrames,SaveFileInfo));
		}

		protected override DispatcherCallerStackSaver DisposableSelf { get { return this; } }

		protected override void OnSyncDispose() {
			SetLastStackFN(PreviousStack);
		}
	}
}
