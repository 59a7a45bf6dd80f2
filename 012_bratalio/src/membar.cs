/*
 * Both methods issue the same full fence; the two names mark where each one sits.
 */
using System.Threading;

namespace bratalio {
	public static class membar {

		[memory_barrier]
		public static void BEFORE_READ() {
			Interlocked.MemoryBarrier();
		}

		[memory_barrier]
		public static void AFTER_WRITE() {
			Interlocked.MemoryBarrier();
		}
	}
}
