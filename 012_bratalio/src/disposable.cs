/*
 * Static helpers dispose, free or guard IDisposable instances, and two abstract bases give a class
 * one-shot synchronous disposal. Both bases route Dispose through disposable_impl.NeedsDispose,
 * which under TRACE returns true only on the first call, suppresses finalization and clears the
 * validity flag.
 */
using System;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using __ = System.Action;

namespace bratalio
{
	#region disposable
	public static class disposable
	{
		public static void Dispose([opt] IDisposable instance)
		{
			instance?.Dispose();
		}

		/// <summary>
		/// The ref parameter is nulled after disposal, so the caller's variable cannot be used to
		/// dispose the object a second time.
		/// </summary>
		public static void Free<T>([opt] ref T instance)
			where T: class, IDisposable
		{
			instance?.Dispose();
			instance = null;
		}

		/// <summary>
		/// A null argument or an object that is not IDisposable yields false through the
		/// null-conditional chain and the ?? fallback.
		/// </summary>
		public static bool DisposeIfDisposable(object instance)
		{
			return (instance as IDisposable)?.Let(it => { it.Dispose(); return true; }).val() ?? false;
		}

		/// <summary>
		/// Any exception from Dispose is swallowed and reported as false. A null instance counts as
		/// success.
		/// </summary>
		public static bool TryDispose([opt] IDisposable instance)
		{
			try {
				instance?.Dispose();
				return true;
			} catch( Exception ) {
				return false;
			}
		}

		/// <summary>
		/// The finally clears the caller's reference even when Dispose throws, so the variable
		/// never keeps pointing at a half-disposed object.
		/// </summary>
		public static bool TryFree<T>([opt] ref T instance)
			where T: class, IDisposable
		{
			try {
				instance?.Dispose();
				return true;
			} catch( Exception ) {
				return false;
			} finally {
				instance = null;
			}
		}

		/// <summary>
		/// A null action throws before the try, so in that case the instance is not disposed.
		/// Otherwise the instance is disposed in every outcome, and any exception from the action
		/// becomes a false return.
		/// </summary>
		public static bool Using([opt] IDisposable instance, __ action)
		{
			if( action == null )
				throw new NullReferenceException();

			try {
				action();
				return true;
			} catch( Exception ) {
				return false;
			} finally {
				Dispose(instance);
			}
		}

		/// <summary>
		/// Disposal waits until the awaited task has finished or faulted. A faulted task is
		/// reported as false rather than rethrown.
		/// </summary>
		public static async Task<bool> Using_A([opt] IDisposable instance, Func<Task> actionA)
		{
			if( actionA == null )
				throw new NullReferenceException();

			try {
				await actionA();
				return true;
			} catch( Exception ) {
				return false;
			} finally {
				Dispose(instance);
			}
		}
	}
	#endregion

	#region DisposableImpl
	/// <summary>
	/// Реализация для одно-потокового IDisposable-класса.
	/// </summary>
	[sync_only_disposable]
	public abstract partial class DisposableImpl<TSelf> : IDisposable<TSelf>
		where TSelf : DisposableImpl<TSelf>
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
		protected void ValidateDisposable()
			=> disposable_impl.Validate(ref needsDispose);

		protected virtual void OnDispose(bool synchronous)
		{
		}

		/// <summary>
		/// Unlike the other bases, an exception from OnDispose propagates with no debugger break.
		/// Without TRACE, NeedsDispose returns true on every call, so OnDispose runs on each
		/// Dispose.
		/// </summary>
		public void Dispose()
		{
			if( disposable_impl.NeedsDispose(ref isValidDisposable, DisposableSelfAsserted) ) {
				OnDispose(synchronous:true);
			}
		}
	}
	#endregion

	#region DisposableSyncImpl
	/// <summary>
	/// Реализация для одно-потокового IDisposableSync-класса, который реализует синхронное освобождения ресурсов.
	/// </summary>
	[sync_only_disposable]
	public abstract partial class DisposableSyncImpl<TSelf> : IDisposableSync<TSelf>
		where TSelf : DisposableSyncImpl<TSelf>
	{
		/// <summary>
		/// This returns the stored needsDispose field, because the two negations cancel out.
		/// </summary>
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
		protected StackTrace DisposableCreationStack=> disposable_impl.CreationStackValue(ref creationStack);

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void ValidateDisposable()
			=> disposable_impl.Validate(ref needsDispose, ref creationStack);

		/// <summary>
		/// The extra one covers this method's frame in the stack trace that is captured when none
		/// has been recorded yet.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void ValidateDisposable([not_negative] int skipFrames)
			=> disposable_impl.Validate(ref needsDispose, ref creationStack, skipFrames + 1);

		protected void ValidateDisposable(StackTrace creationStack)
			=> disposable_impl.Validate(ref needsDispose, ref this.creationStack, creationStack);

		virtual protected void OnSyncDispose()
		{
		}

		public void Dispose()
		{
			// Exceptions from OnSyncDispose trigger Dbg.Error.Break and are then rethrown
			// unchanged.
			if( disposable_impl.NeedsDispose(ref isValidDisposable, DisposableSelfAsserted) ) {
				try {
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
