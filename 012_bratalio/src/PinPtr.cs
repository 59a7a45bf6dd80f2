/*
 * Two wrappers expose a pinned address as an IntPtr and free the GC handle that holds the pin when
 * they are disposed. PinPtrAsync does this through DisposableImpl's OnDispose hook, and PinPtrSync
 * through DisposableSyncImpl's OnSyncDispose hook.
 */
using System;

namespace bratalio
{
	/// <summary>
	/// Гарантированная обертка для <c>fixed(void* = &amp;obj)</c>.
	/// </summary>
	[sync_only_disposable]
	public partial class PinPtrAsync : DisposableImpl<PinPtrAsync>
	{
		[volatile_access]
		[strict_result]
		public IntPtr Pointer => pointer;

		/// <summary>
		/// The conversion reads Pointer, so converting a null wrapper throws NullReferenceException
		/// instead of yielding IntPtr.Zero.
		/// </summary>
		public static implicit operator IntPtr(PinPtrAsync pp)
		{
			return pp.Pointer;
		}

		protected override PinPtrAsync DisposableSelf => this;

		protected override void OnDispose(bool synchronous)
		{
			// The lock orders the free against any other code that locks this same instance. The
			// assert expects the handle to still be allocated, because GCHandle.Free throws on a
			// handle that is not allocated, so the handle must be freed exactly once.
			lock( this ) {
				Dbg.Assert(gcHandle.IsAllocated);
				gcHandle.Free();
			}
		}
	}

	/// <summary>
	/// Гарантированная обертка для <c>fixed(void* = &amp;obj)</c>.
	/// </summary>
	[sync_only_disposable]
	public partial class PinPtrSync : DisposableSyncImpl<PinPtrSync>
	{
		[volatile_access]
		[strict_result]
		public IntPtr Pointer => pointer;

		public static implicit operator IntPtr(PinPtrSync pp)
		{
			return pp.Pointer;
		}

		protected override PinPtrSync DisposableSelf => this;

		protected override void OnSyncDispose()
		{
			lock( this ) {
				Dbg.Assert(gcHandle.IsAllocated);
				gcHandle.Free();
			}
		}
	}
}
