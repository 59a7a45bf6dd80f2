/*
 * Base class for objects that must be marked valid before use and disposed at most once. A
 * subclass constructor calls ValidateDisposable. Dispose or the finalizer then route through
 * DoDispose, which calls the subclass OnDispose and records the state in three volatile flags.
 * Types marked HSyncOnlyDisposable make the finalizer throw if they are still valid. Static
 * helpers dispose optional instances, or run a body with disposal guaranteed.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace CommonHelpers
{
  public abstract class HDisposable : IDisposable
  {

    private volatile bool _IsValid_;
    private volatile bool _IsDisposing_;
    private volatile bool _WasDisposed_;

    private volatile StackTrace _CreationStackTrace_;

    [HLockFree]
    public bool IsValidDisposable
    {
      get { return _IsValid_; }
    }

    [HLockFree]
    public bool IsDisposing
    {
      get { return _IsDisposing_; }
    }

    [HLockFree]
    public bool WasDisposed
    {
      get { return _WasDisposed_; }
    }

    /// <summary>
    /// Call this at the end of a subclass constructor; until then DoDispose does nothing and
    /// VerifyValidDisposable throws. The barrier keeps earlier constructor writes ahead of the
    /// flag.
    /// </summary>
    public void ValidateDisposable()
    {
      if (_WasDisposed_)
        throw new InvalidOperationException("Can not validate object, that is allready disposed.");

      Thread.MemoryBarrier();
      _IsValid_ = true;
    }

    public void Dispose()
    {
      DoDispose(true);
    }

    protected abstract void OnDispose(bool synchronous);

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected HDisposable()
    {
      // StackTrace(1) skips this constructor's frame; NoInlining keeps that frame real, so the
      // skip lands on the caller.
      if (CommonHelpers_Info.IsDebugConfiguration)
        _CreationStackTrace_ = new StackTrace(1);
    }

    protected void VerifyValidDisposable()
    {
      if (WasDisposed)
        throw new ObjectDisposedException(string.Format("Object of type \"{0}\" has been disposed.", GetType()));

      if (!IsValidDisposable)
        throw HInvOpExceptionCreator.Create("Object of type \"{0}\" was not initialized.", GetType());
    }

    static HDisposable() { CommonHelpers_Core.Access(); }

    ~HDisposable()
    {
      // An exception escaping a finalizer ends a .NET process, so an undisposed sync-only object
      // fails loudly, with its creation stack when one was captured.
      if (HType.IsMarkedWithAttribute(GetType(), typeof(HSyncOnlyDisposableAttribute)))
      {
        if (_IsValid_)
        {
          Exception invOpException = HInvOpExceptionCreator.ObjectMustBeDisposedSynchronously(this);
          StackTrace creationStackTrace = _CreationStackTrace_;

          throw creationStackTrace != null ? HInvOpExceptionCreator.Create("{0}\n\n___ Object creation stack: ___\n{1}", invOpException.Message, creationStackTrace) : invOpException;
        }
      }
      else
      {
        Thread.MemoryBarrier();
        DoDispose(false);
      }
    }

    public void DoDispose(bool synchronous)
    {
      // Makes repeat calls no-ops, since the finally block clears _IsValid_ even when OnDispose
      // throws.
      if (!_IsValid_)
        return;

      _IsDisposing_ = true;

      try
      {
        OnDispose(synchronous);
      }
      finally
      {
        _IsValid_ = (_IsDisposing_ = false);
        _WasDisposed_ = true;

        if (synchronous)
          GC.SuppressFinalize(this);
      }
    }

    public static void Dispose([HOptional] IDisposable instance)
    {
      if (instance != null)
        instance.Dispose();
    }

    public static void Dispose<T>([HOptional] ref T instance)
      where T : IDisposable
    {
      if (instance == null)
        return;

      // The variable is cleared before Dispose runs, so it no longer refers to the instance even
      // if Dispose throws.
      T copy = instance;
      instance = default(T);
      copy.Dispose();
    }

    public static bool TryDispose([HOptional] IDisposable instance)
    {
      return instance == null || HOps.Try(() => Dispose(instance));
    }

    public static bool TryDispose<T>([HOptional] ref T instance)
      where T : IDisposable
    {
      return instance == null || TryDispose(HOps.Exchange<T>(ref instance, default(T)));
    }

    public static bool Using([HOptional] IDisposable instance, Action body)
    {
      // body is checked first, so a null body throws even when instance is null; a null instance
      // returns false without running body.
      HArgChecking.VerifyNotNull(body);

      if (instance == null)
        return false;

      try
      {
        body();
      }
      finally
      {
        instance.Dispose();
      }

      return true;
    }

    public static async Task<bool> Using_A([HOptional] IDisposable instance, Func<Task> bodyA)
    {
      HArgChecking.VerifyNotNull(bodyA);

      if (instance == null)
        return false;

      try
      {
        await bodyA();
      }
      finally
      {
        instance.Dispose();
      }

      return true;
    }

  }
}
