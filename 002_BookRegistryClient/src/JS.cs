using System.Threading.Tasks;

namespace BookRegistry.Client
{
  /// <summary>
  /// Provides public access to "UJS"-methods.
  /// </summary>
  static class JS
  {
    /// <summary>
    /// Invokes JavaScript function with specified identifier and arguments synchronously.
    /// </summary>
    public static void Invoke(string identifier, params object[] args) => TELRENEX.UJS.Invoke(identifier, args);
    /// <summary>
    /// Invokes JavaScript function with specified identifier and arguments synchronously.
    /// </summary>
    public static TResult Invoke<TResult>(string identifier, params object[] args) => TELRENEX.UJS.Invoke<TResult>(identifier, args);
    /// <summary>
    /// Invokes JavaScript function with specified identifier and arguments asynchronously.
    /// Importantly, post booting ValueTask is guaranteed to complete when the JS-function has been called
    /// with the given identifier and arguments. Thus, pre-booting "Text"-property parameter value
    /// assignments can be used.
    /// </summary>
    public static ValueTask Invoke_A(string identifier, params object[] args) => TELRENEX.UJS.Invoke_A(identifier, args);
    /// <summary>
    /// Invokes JavaScript function with specified identifier and arguments asynchronously.
    /// Importantly, post booting ValueTask is guaranteed to complete when the JS-function has been called
    /// with the given identifier and arguments. Thus, pre-booting "Text"-property parameter value
    /// assignments can be used.
    /// </summary>
    public static ValueTask<TResult> Invoke_A<TResult>(string identifier, params object[] args) => TELRENEX.UJS.Invoke_A<TResult>(identifier, args);
  }
}
