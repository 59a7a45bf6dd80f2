using Microsoft.JSInterop;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

using Microsoft.Extensions.DependencyInjection;

//
// Class TELRENEX.UJS provides methods that wrap the IJSRuntime and IJSInProcessRuntime interfaces.
//
// When the interface method does not have a return value,
// TELRENEX.UJS Invoke() provides access to the InvokeVoid() interface method.
// When the method'ns result has a value, TELRENEX.UJS Invoke<> provides access
// to the associated Invoke() interface method.
// Invoke_A() and Invoke_A<> asynchronously invoke the interface method.
//

#pragma warning disable SA1009 // Closing parenthesis must not be preceded by a space
#pragma warning disable SA1210 // Using directives must be ordered alphabetically by namespace

namespace TELRENEX
{
  /// <summary>
  /// Class UJS is a static utility class with methods to access JavaScript and
  /// with methods to call established JavaScript functions.
  /// </summary>
  public static class UJS
  {

#region JavaScript Access
    /// <summary>
    /// The runtime is read from the service locator on every access, so calls made before it is set
    /// up cannot reach the page.
    /// </summary>
    private static IJSRuntime JSRT
    {
      get => ServicesBRATADEX.JSRuntime;
    }

    /// <summary>
    /// The cast throws InvalidCastException when the runtime is not in-process, so the synchronous
    /// Invoke methods work only where the runtime implements IJSInProcessRuntime, as in Blazor
    /// WebAssembly.
    /// </summary>
    private static IJSInProcessRuntime JSInProcRT
    {
      get => (IJSInProcessRuntime)ServicesBRATADEX.JSRuntime;
    }

#endregion


#region External API
    /// <summary>
    /// This method calls the JavaScript function with the indentifier 'identifier' 
    /// with zero or more JSON serializable arguments.
    /// </summary>
    public static void Invoke(string identifier, params object[] args)
    {
      // This blocks until the page function returns, and any exception thrown in the page is
      // raised here.
      JSInProcRT.InvokeVoid(identifier, args);
    }

    /// <summary>
    /// This method calls the JavaScript function with the indentifier 'identifier' 
    /// with zero or more JSON serializable arguments. 
    /// </summary>
    public static TResult Invoke<TResult>(string identifier, params object?[] args)
    {
      // The result is deserialized from JSON into TResult; a null or mismatched value from the
      // page may fail for non-nullable types such as bool.
      return JSInProcRT.Invoke<TResult>(identifier, args);
    }

    /// <summary>
    /// This method calls the JavaScript function with the indentifier 'identifier' 
    /// with zero or more JSON serializable arguments. 
    /// </summary>
    public static ValueTask Invoke_A(string identifier, params object?[]? args)
    {
      // This uses the general runtime and does not need the in-process cast, so it also works
      // where the synchronous form would throw.
      return JSRT.InvokeVoidAsync(identifier, args);
    }

    /// <summary>
    /// This method calls the JavaScript function with the indentifier 'identifier' 
    /// with zero or more JSON serializable arguments. 
    /// </summary>
    public static ValueTask<TResult> Invoke_A<TResult>(string identifier, params object?[] args)
    {
      // The returned ValueTask should be awaited once; page errors surface when it is awaited, not
      // at this call.
      return JSRT.InvokeAsync<TResult>(identifier, args);
    }

#endregion
  } // UJS
} // namespace
