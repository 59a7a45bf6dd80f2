using System.Threading.Tasks;
using Microsoft.JSInterop;

namespace TELRENEX
{
  /// <summary>
  /// Calls into the page's script through the in-process runtime of ServicesAFX.
  /// </summary>
  public static class UBrowserJS
  {
    public static void InvokeVoid(string identifier, params object[] args) => ServicesAFX.JSInProcessRuntime.InvokeVoid(identifier, args);
    public static TResult Invoke<TResult>(string identifier, params object[] args) => ServicesAFX.JSInProcessRuntime.Invoke<TResult>(identifier, args);
  }

  /// <summary>
  /// Typed call forms on the JS runtimes that the framework uses.
  /// </summary>
  public static class UJSRuntimeExtensions
  {
    /// <summary>
    /// Calls a script function that returns an integer.
    /// </summary>
    public static int InvokeJSINT(this IJSInProcessRuntime runtime, string identifier, params object[] args) => runtime.Invoke<int>(identifier, args);

    /// <summary>
    /// Calls a script function synchronously; a function that returns nothing counts as false.
    /// </summary>
    public static bool InvokeBool(this IJSRuntime runtime, string identifier, params object[] args)
      => ((IJSInProcessRuntime)runtime).Invoke<bool?>(identifier, args).GetValueOrDefault();

    /// <summary>
    /// Calls a script function that returns an object and hands back a reference to it. The page
    /// script (AFXJSInterop.InvokeJSWOWR) resolves "import" of a module that the page has already
    /// loaded to the module object itself, so the reference is usable at once.
    /// </summary>
    public static IJSInProcessObjectReference InvokeJSWOWR(this IJSInProcessRuntime runtime, string identifier, params object[] args)
      => runtime.Invoke<IJSInProcessObjectReference>("AFXJSInterop.InvokeJSWOWR", identifier, args);
  }
}
