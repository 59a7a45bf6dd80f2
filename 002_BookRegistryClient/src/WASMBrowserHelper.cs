using Microsoft.JSInterop;

namespace CommonHelpers.WASM
{
  /// <summary>
  /// The browser as client code reaches it: the JS runtime of the running application.
  /// </summary>
  public class WASMBrowserHelper
  {
    public static readonly WASMBrowserHelper instance = new WASMBrowserHelper();

    public IJSRuntime JS => TELRENEX.ServicesAFX.JSRuntime;
  }
}
