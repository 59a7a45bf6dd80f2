using System;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using Microsoft.JSInterop;

namespace TELRENEX
{
  /// <summary>
  /// The way back of UBackwardDeferredAFX: after its delay the page script
  /// (BackwardDeferredAFX_Invoke*) calls this with the full name of the static method
  /// ("Namespace.Type.Method") and the arguments, and the method runs in a circuit-free call, its
  /// failure recorded by UBreakdown.
  /// </summary>
  public static class UBackwardDeferredAFXTarget
  {
    [JSInvokable]
    public static void wasm_BackwardDeferredAFX_Invoke(string wasmMethodName, JsonElement[] args) => UBreakdown.ReturnVal(() =>
    {
      int dot = wasmMethodName.LastIndexOf('.');
      string typeName = wasmMethodName.Substring(0, dot), methodName = wasmMethodName.Substring(dot + 1);
      Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null)
        ?? throw new ArgumentException($"Type \"{typeName}\" of deferred method \"{wasmMethodName}\" is not found.");
      args ??= Array.Empty<JsonElement>();
      MethodInfo method = type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length)
        ?? throw new ArgumentException($"Static method \"{wasmMethodName}\" with {args.Length} argument(s) is not found.");
      ParameterInfo[] parameters = method.GetParameters();
      object[] values = new object[args.Length];
      for (int i = 0; i < args.Length; i++) values[i] = args[i].Deserialize(parameters[i].ParameterType);
      method.Invoke(null, values);
      return true;
    });
  }
}
