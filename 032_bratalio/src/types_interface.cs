using System;

namespace bratalio;

/// <summary>Deterministic finalization.</summary>
///
/// <remarks>
/// <inheritdoc cref="IDisposable{TSelf}" path="/remarks"/>
/// </remarks>
public interface IDisposableSync<TSelf> : IDisposable
where TSelf : IDisposableSync<TSelf>
{
    /// <summary>
    /// Read without locking, so the result may already be stale when the caller acts on it.
    /// </summary>
    [volatile_access]
    bool IsValidDisposable { get; }

    [volatile_access, returns_self]
    TSelf ValidDisposableN { get; }


    /// <summary>
    /// Returns the instance itself so calls can be chained.
    /// </summary>
    [volatile_access, returns_self]
    TSelf VerifyNotDisposed();
}



/// <summary>Deterministic finalization.</summary>
///
/// <remarks>
/// <para>
/// <a href="https://learn.microsoft.com/en-us/dotnet/standard/garbage-collection/implementing-dispose">Implementing a Dispose method</a>.<br/>
/// You should <b>not</b> assume that implementation objects are garbage collected or finalized even if they fall within the scope of the using block. For example, do not assume that they will be garbage collected or finalized if an exception occurs within the using block. 
/// </para>
/// </remarks>
public interface IDisposable<TSelf> : IDisposable
where TSelf : IDisposable<TSelf>
{
    [volatile_access]
    bool IsValidDisposable { get; }

    [volatile_access, returns_self]
    TSelf ValidDisposableN { get; }


    /// <summary>
    /// Same contract as IDisposableSync: returns self for chaining.
    /// </summary>
    [volatile_access, returns_self]
    TSelf VerifyNotDisposed();
}
