using System;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using CommonHelpers.WASM;

namespace BookRegistry.Client
{
  /// <summary>
  /// Allows property-value and property-not-null-value storage. "InvalidOperationException" is generated
  /// if property value has not been assigned when reference to it occurs.
  /// </summary>
  public class PropertyNNBase
  {
    /// <summary>
    /// Stores object which can not be null for strictly determining the owner.
    /// </summary>
    [HStrictResult, HOptionalResult]
    protected T Get<T>(T value, [CallerMemberName] string propertyName = null) where T : class => IgnoreRefChecking ? value : HPropertyNN.Get(this, value, propertyName);
    /// <summary>
    /// Stores nullable structure which can not be null for strictly determining the owner.
    /// </summary>
    [HStrictResult]
    protected T Value<T>(T? nullableValue, [CallerMemberName] string propertyName = null) where T : struct => HPropertyNN.Value(this, nullableValue, propertyName);

    /// <summary>
    /// Sets flag for disabling checking of not-null value in "Get" property-method,
    /// invokes body and resets the flag. Using in "ForeOperation.OnDispose"
    /// ("ForeOperation -> StateContainer.OnChange -> PageStateHasChanged -> ... -> Xxx.BuildRenderTree").
    /// </summary>
    [HStrictResult]
    public static R ReturnIgnoreRefChecking<R>(Func<R> body)
    {
      // The flag lives in AsyncLocal, so it covers only this call's flow and the code it calls,
      // not other async flows.
      IgnoreRefChecking = true;
      // The finally clears the flag even when body throws, so checking resumes for this flow.
      try { return body(); }
      finally { IgnoreRefChecking = false; }
    }
    /// <summary>
    /// Asynchronous version of the method "ReturnIgnoreRefChecking".
    /// </summary>
    [HStrictResult]
    public static async Task<R> ReturnIgnoreRefChecking_A<R>(Func<Task<R>> bodyA)
    {
      IgnoreRefChecking = true;
      // The flag covers the whole awaited body, including code after its first suspension.
      try { return await bodyA(); }
      finally { IgnoreRefChecking = false; }
    }
    /// <summary>
    /// Static, asynchronous property. Flag for disabling checking of not-null value in "Get" property-method.
    /// </summary>
    [HAsyncStatic]
    static bool IgnoreRefChecking { get => _AsyncStatic_IgnoreRefChecking_.Value; set => _AsyncStatic_IgnoreRefChecking_.Value = value; }
    /// <summary>
    /// Asynchronous storage for representation of "IgnoreRefChecking" property.
    /// </summary>
    static readonly AsyncLocal<bool> _AsyncStatic_IgnoreRefChecking_ = new AsyncLocal<bool>();
  }
}
