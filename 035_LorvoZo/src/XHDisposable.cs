/*
 * Base for disposable objects with a guarded lifecycle: Dispose does nothing until
 * ValidateDisposable has marked the instance valid. After that, OnDispose runs once, and a finally
 * block then clears the valid and disposing flags and sets the disposed flag. Derived types call
 * VerifyValidDisposable before doing work, so disposed or never-validated instances are rejected.
 * The finalizer either disposes with synchronous set to false or, for types marked with the
 * sync-only attribute, throws if the object is still valid. Static helpers dispose optional
 * instances and clear a ref variable before disposing the value it held.
 */
using System;
using System.Threading;

namespace LorvoZo
{
  public abstract class XHDisposable :
    IDisposable
  {

    /// <summary>
    /// Only ValidateDisposable sets this flag; while it is false, both Dispose and the finalizer
    /// skip OnDispose entirely.
    /// </summary>
    private volatile Boolean
    _IsValid_ = false;

    private volatile Boolean
    _IsDisposing_ = false;

    private volatile Boolean
    _WasDisposed_ = false;

    //------------------------------------------------------------

    /// <summary>Не критичная блокировка, производиться без параллелизма.</summary>
    [XHLockFree]
    public Boolean IsValidDisposable { get { return _IsValid_; } }

    /// <summary>Не критичная блокировка, производиться без параллелизма.</summary>
    [XHLockFree]
    public Boolean IsDisposing { get { return _IsDisposing_; } }

    /// <summary>Не критичная блокировка, производиться без параллелизма.</summary>
    [XHLockFree]
    public Boolean WasDisposed { get { return _WasDisposed_; } }

    //------------------------------------------------------------

    public void ValidateDisposable()
    {
      // Once an object has been disposed it can never become valid again, so OnDispose cannot run
      // a second time through re-validation.
      if (_WasDisposed_)
        throw new InvalidOperationException("Can not validate object, that is allready disposed.");

      _IsValid_ = true;
    }

    //------------------------------------------------------------

    public void Dispose()
    {
      DoDispose(synchronous: true);
    }

    //------------------------------------------------------------

    public static void Dispose(
      [XHOptional] IDisposable instance
      )
    {
      if (instance != null)
        instance.Dispose();
    }

    public static void Dispose<T>(
      [XHOptional] ref T instance
      ) where T : IDisposable
    {
      if (instance == null)
        return;

      //старый экземпляр уничтожается в последнюю очередь,
      //так как, деструктор может ссылаться на поля данных
      var instance_cache = instance;

      instance = default;

      instance_cache.Dispose();
    }

    //------------------------------------------------------------

    public static Boolean TryDispose(
      [XHOptional] IDisposable instance
      )
    {
      return XHOps.Try(() => Dispose(instance));
    }

    public static Boolean TryDispose<T>(
      [XHOptional] ref T instance
      ) where T : IDisposable
    {
      return TryDispose(XHOps.Exchange(ref instance, default(T)));
    }

    //------------------------------------------------------------

    protected XHDisposable()
    {

    }

    /// <summary>
    /// Touching LorvoZo_Core runs its static constructor, including the operating system check,
    /// before any derived type is used.
    /// </summary>
    static XHDisposable()
    {
      LorvoZo_Core.Access();
    }

    //------------------------------------------------------------

    protected void VerifyValidDisposable()
    {
      // Disposal is checked first, so a disposed object reports ObjectDisposedException rather
      // than the not-initialized error.
      if (WasDisposed)
        throw new ObjectDisposedException(String.Format(@"Object of type ""{0}"" has been disposed.", GetType()));

      if (!IsValidDisposable)
        throw XHInvOpExceptionCreator.Create("Object of type \"{0}\" was not initialized.", GetType());
    }

    //------------------------------------------------------------

    private void DoDispose(
      Boolean synchronous
      )
    {
      // A second Dispose call finds the flag already false and returns, so OnDispose runs at most
      // once.
      if (!_IsValid_) return;

      _IsDisposing_ = true;

      try
      {
        OnDispose(synchronous);
      }
      finally
      {
        // This runs even if OnDispose throws, so the object always ends up marked as disposed;
        // SuppressFinalize is skipped on the finalizer path.
        _IsDisposing_ = _IsValid_ = false;

        _WasDisposed_ = true;

        if (synchronous)
          GC.SuppressFinalize(this);
      }

    }

    protected abstract void OnDispose(Boolean synchronous);

    //------------------------------------------------------------

    ~XHDisposable()
    {

      // Sync-only types are never cleaned up from the finalizer; reaching this point while the
      // object is still valid means Dispose was not called, and that is reported by throwing.
      if (XHType.IsMarkedWithAttribute(GetType(), typeof(XHSyncOnlyDisposableAttribute)))
      {
        //если указано, что объект должен быть уничтожен синхронно
        if (_IsValid_)
          throw XHInvOpExceptionCreator.ObjectMustBeDisposedSynchronously(this);
      }
      else
      {
        Thread.MemoryBarrier();

        DoDispose(synchronous: false);
      }

    }

  }

}
