using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace BookRegistry.Client.Tests.Support;

/// <summary>
/// Test stand-in of the page script: keeps the values of the input elements that the components
/// write and read by script (AEditBox, ACheckBox, ADropDownList), hands back the frame's script
/// object, and records every call; every other function returns its default.
/// </summary>
public sealed class FakeBrowser : IJSInProcessRuntime
{
   public readonly List<(string Identifier, object[] Args)> Calls = new();
   readonly Dictionary<string, object> _Values_ = new();

   public bool WasCalled(string identifier, Func<object[], bool> match = null)
      => Calls.Any(c => c.Identifier == identifier && (match == null || match(c.Args)));

   public TValue Invoke<TValue>(string identifier, params object[] args)
   {
      args ??= Array.Empty<object>();
      Calls.Add((identifier, args));
      switch (identifier)
      {
         case "AEditBox_SetText":
         case "ACheckBox_SetValue":
         case "ADropDownList_SetSelectedIndex":
            _Values_[KeyOf(args[0])] = args[1];
            break;
         case "AEditBox_GetText":
         case "ACheckBox_GetValue":
         case "ADropDownList_GetSelectedIndex":
            return _Values_.TryGetValue(KeyOf(args[0]), out var value) ? (TValue)value : default;
         case "Page_GetScrolling":
            return (TValue)(object)new float[] { 0, 0 };
         case "AFXJSInterop.InvokeJSWOWR":
            return (TValue)(object)new ScriptObject(this);
      }
      return default;
   }

   /// <summary>
   /// What the user does to an input element: its value (text, selected index, checked state)
   /// changes in the page.
   /// </summary>
   public void SetValue(ElementReference? element, object value) => _Values_[KeyOf(element)] = value;

   public ValueTask<TValue> InvokeAsync<TValue>(string identifier, object[] args) => new(Invoke<TValue>(identifier, args));
   public ValueTask<TValue> InvokeAsync<TValue>(string identifier, CancellationToken cancellationToken, object[] args) => new(Invoke<TValue>(identifier, args));

   static string KeyOf(object element) => element is ElementReference reference ? reference.Id : "";

   sealed class ScriptObject(FakeBrowser browser) : IJSInProcessObjectReference
   {
      public TValue Invoke<TValue>(string identifier, params object[] args) => browser.Invoke<TValue>("module." + identifier, args);
      public ValueTask<TValue> InvokeAsync<TValue>(string identifier, object[] args) => new(Invoke<TValue>(identifier, args));
      public ValueTask<TValue> InvokeAsync<TValue>(string identifier, CancellationToken cancellationToken, object[] args) => new(Invoke<TValue>(identifier, args));
      public void Dispose() { }
      public ValueTask DisposeAsync() => default;
   }
}
