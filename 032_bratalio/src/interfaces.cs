using System;

namespace bratalio
{
  /// <summary>Deterministic finalization, synchronous or asynchronous (AsyncDisposableImpl).</summary>
  public interface IAsyncDisposable<TSelf> : IDisposable<TSelf>, System.IAsyncDisposable
  where TSelf : IAsyncDisposable<TSelf>
  {
  }

  /// <summary>
  /// Deterministic finalization, synchronous or asynchronous, verified at finalization
  /// (AsyncDisposableSyncImpl).
  /// </summary>
  public interface IAsyncDisposableSync<TSelf> : IDisposableSync<TSelf>, System.IAsyncDisposable
  where TSelf : IAsyncDisposableSync<TSelf>
  {
  }
}
