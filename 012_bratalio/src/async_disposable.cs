/*
 * Two abstract bases give a class one-shot disposal that can run either synchronously or
 * asynchronously. Both Dispose and DisposeAsync ask disposable_impl.NeedsDispose whether to
 * proceed, and only then run the overridable hooks. The async path awaits OnDispose_A first and
 * then runs the synchronous hook, so a subclass puts awaitable release in OnDispose_A and shared
 * cleanup in the sync hook. A hook that throws breaks into the debugger through Dbg.Error.Break,
 * and the same exception is then rethrown.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace bratalio
{
	#region AsyncDisposableImpl
	/// <summary>
	/// Реализация для одно-потокового IDisposable-класса с поддержкой объявленного ресурса AsyncDisposable.
	/// </summary>
	[sync_only_disposable]
	public abstract partial class AsyncDisposableImpl<TSelf> : IAsyncDisposable<TSelf>
		where TSelf : AsyncDisposableImpl<TSelf>
	{
		/// <summary>
		/// NeedsDisposeValue returns the negation of needsDispose, and this property negates it
		/// again. The result is therefore the stored needsDispose field as is.
		/// </summary>
		[volatile_access]
		public bool IsValidDisposable => !disposable_impl.NeedsDisposeValue(ref needsDispose);

		[volatile_access]
		[returns_self]
		public TSelf ValidDisposableN => IsValidDisposable ? DisposableSelfAsserted : null;

		/// <summary>
		/// Under TRACE, Validate throws ObjectDisposedException naming the calling type when
		/// needsDispose is false. Otherwise the instance is returned, so the call can be chained.
		/// </summary>
		[volatile_access]
		[returns_self]
		public TSelf VerifyNotDisposed()
		{
			disposable_impl.Validate(ref needsDispose);
			return DisposableSelfAsserted;
		}

		/// <summary>
		/// The default casts this to TSelf, which the generic constraint makes valid for a
		/// correctly declared subclass. Overrides such as PinPtrAsync simply return this.
		/// </summary>
		protected virtual TSelf DisposableSelf
			=> (TSelf)this;

		[volatile_access]
		protected bool NeedsDispose
			=> disposable_impl.NeedsDisposeValue(ref needsDispose);

		[volatile_access]
		protected void ValidateDisposable()
			=> disposable_impl.Validate(ref needsDispose);

		/// <summary>
		/// The flag is true when called from Dispose and false when called from DisposeAsync, after
		/// OnDispose_A has completed.
		/// </summary>
		protected virtual void OnDispose(bool synchronous)
		{
		}

		protected virtual ValueTask OnDispose_A()
		{
			return default;
		}

		public void Dispose()
		{
			if( disposable_impl.NeedsDispose(ref isValidDisposable, DisposableSelfAsserted) ) {
				try {
					OnDispose(synchronous:true);
				} catch( Exception ) {
					Dbg.Error.Break();
					throw;
				}
			}
		}

		/// <summary>
		/// Order matters here: OnDispose_A is awaited before the synchronous hook, so the
		/// synchronous cleanup never overlaps the async release.
		/// </summary>
		public async ValueTask DisposeAsync()
		{
			if( disposable_impl.NeedsDispose(ref isValidDisposable, DisposableSelfAsserted) ) {
				try {
					await OnDispose_A();
					OnDispose(synchronous:false);
				} catch( Exception ) {
					Dbg.Error.Break();
					throw;
				}
			}
		}
	}
	#endregion

	#region AsyncDisposableSyncImpl
	/// <summary>
	/// Реализация для одно-потокового IDisposableSync-класса с поддержкой асинхронного освобождения ресурсов.
	/// </summary>
	[sync_only_disposable]
	public abstract partial class AsyncDisposableSyncImpl<TSelf> : IAsyncDisposableSync<TSelf>
		where TSelf : AsyncDisposableSyncImpl<TSelf>
	{
		[volatile_access]
		public bool IsValidDisposable => !disposable_impl.NeedsDisposeValue(ref needsDispose);

		[volatile_access]
		[returns_self]
		public TSelf ValidDisposableN => IsValidDisposable ? DisposableSelfAsserted : null;

		[volatile_access]
		[returns_self]
		public TSelf VerifyNotDisposed()
		{
			disposable_impl.Validate(ref needsDispose);
			return DisposableSelfAsserted;
		}

		protected virtual TSelf DisposableSelf
			=> (TSelf)this;

		[volatile_access]
		protected bool NeedsDispose
			=> disposable_impl.NeedsDisposeValue(ref needsDispose);

		[volatile_access]
		protected StackTrace DisposableCreationStack => disposable_impl.CreationStackValue(ref creationStack);

		/// <summary>
		/// NoInlining keeps this frame on the stack, so the creation stack trace captured further
		/// down skips a fixed number of frames.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void ValidateDisposable()
			=> disposable_impl.Validate(ref needsDispose, ref creationStack);

		/// <summary>
		/// The extra one accounts for this method's own frame, on top of the frames the caller asks
		/// to skip.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void ValidateDisposable([not_negative] int skipFrames)
			=> disposable_impl.Validate(ref needsDispose, ref creationStack, skipFrames + 1);

		/// <summary>
		/// The parameter shadows the field, so this.creationStack names the stored trace and
		/// creationStack names the one passed in.
		/// </summary>
		protected void ValidateDisposable(StackTrace creationStack)
			=> disposable_impl.Validate(ref needsDispose, ref this.creationStack, creationStack);

		protected virtual void OnSyncDispose()
		{
		}

		protected virtual ValueTask OnDispose_A()
		{
			return default;
		}

		public void Dispose()
		{
			if( disposable_impl.NeedsDispose(ref isValidDisposable, DisposableSelfAsserted) ) {
				try {
					OnSyncDispose();
				} catch( Exception ) {
					Dbg.Error.Break();
					throw;
				}
			}
		}

		/// <summary>
		/// This follows the same sequence as the DisposeAsync above, but ends with OnSyncDispose
		/// because this base has only the parameterless synchronous hook.
		/// </summary>
		public async ValueTask DisposeAsync()
		{
			if( disposable_impl.NeedsDispose(ref isValidDisposable, DisposableSelfAsserted) ) {
				try {
					await OnDispose_A();
					OnSyncDispose();
				} catch( Exception ) {
					Dbg.Error.Break();
					throw;
				}
			}
		}
	}
	#endregion
}
