/*
 * Wraps an AsyncMonitor in a disposable handle, so that one awaited acquire is paired with one
 * Exit at the end of a using block. New must run synchronously in the caller before any await. It
 * creates the caller's async-local ownership record there, so the count that Enter_A raises is
 * still visible after the await and at dispose.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace bratalio {
	// Provides an asynchronous lock
	// A simple usage example:
	// using(var lck=await AsyncLock.New(m_async_monitor).Acquire_A()) 
	//   {
	//     await Task.Run(SomeOperation);
	//     int i=await ComputeSomthing();
	//     return i;
	//   }
	public static class AsyncLock {
		public static AsyncLockAuto New(AsyncMonitor monitor) {
			monitor.InitializeAL();
			return new AsyncLockAuto(monitor);
		}
	}
	
	[sync_only_disposable] public class AsyncLockAuto: DisposableSyncImpl<AsyncLockAuto> {

		internal AsyncLockAuto(AsyncMonitor monitor) {
			Monitor=monitor;
			ValidateDisposable();
		}

		public AsyncMonitor Monitor { get; }
	  
		public async ValueTask<AsyncLockAuto> Acquire_A() {
			await Monitor.Enter_A();
			return this;
		}

		protected override AsyncLockAuto DisposableSelf { get { return this; } }

		protected override void OnSyncDispose() {
			// Disposing before Acquire_A completes finds no ownership, so it throws instead of
			// releasing.
			if (!Monitor.IsOwned) throw new InvalidOperationException("This lock is not acquired. Please wait for the lock acquisition task to complete.");
			Monitor.Exit();
		}
	}
}
