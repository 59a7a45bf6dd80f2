/*
 * Issues a full memory barrier on construction and another on dispose, bracketing the reads and
 * writes of a using block.
 */
using System.Runtime.CompilerServices;

namespace bratalio {
	[sync_only_disposable] public class MemoryBarrier: DisposableSyncImpl<MemoryBarrier> {
		public MemoryBarrier() {
			membar.BEFORE_READ();
			ValidateDisposable();
		}
		protected override MemoryBarrier DisposableSelf { get { return this; } }
		protected override void OnSyncDispose() {
			membar.AFTER_WRITE();
		}
	}
}
