using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using CommonHelpers.WASM;
using Microsoft.AspNetCore.Components;

namespace TELRENEX;

// The rest of UComponentBase (017 UComponentBase.cs holds its circuit façade): the overloads that
// façade calls, the origin lookup, and the life cycle of a component, which follows
// ULayoutComponentBase (001): load hooks after the first render, exclusive-operation events,
// disposal through OnDispose.
public abstract partial class UComponentBase
{
  protected UComponentBase() { }
  protected UComponentBase(bool isPageComponent) { IsPageComponent = isPageComponent; }

  /// <summary>
  /// True for routed pages (APageComponent passes true).
  /// </summary>
  public bool IsPageComponent { get; }

  /// <summary>
  /// Pages override this to tell whether they are the current page.
  /// </summary>
  protected virtual bool GetIsCurrentPage() => false;

  #region circuit overloads that the façade calls

  public static int go_static_nt([HRequired] MethodBase method, int exclusive, Action body)
    => go_static_nt(method, exclusive, UFuncTraceOptions.NoTrace, body);

  public static Task<int> go_static_nt([HRequired] MethodBase method, int exclusive, Func<Task> bodyA)
    => go_static_nt(method, exclusive, UFuncTraceOptions.NoTrace, bodyA);

  public static Task<int> go_static_nt([HRequired] MethodBase method, int exclusive, Func<bool> preliminary, Func<Task> bodyA)
    => go_static_nt(method, exclusive, UFuncTraceOptions.NoTrace, preliminary, bodyA);

  public static int go_static_nt([HRequired] MethodBase method, UCircuitExtraParams extraParams, Action body)
    => go_static_nt(method, ExclusiveMode.NonExclusive, extraParams, body);

  public static Task<int> go_static_nt([HRequired] MethodBase method, UCircuitExtraParams extraParams, Func<Task> bodyA)
    => go_static_nt(method, ExclusiveMode.NonExclusive, extraParams, bodyA);

  public static Task<int> go_static_nt([HRequired] MethodBase method, UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA)
    => go_static_nt(method, ExclusiveMode.NonExclusive, extraParams, preliminary, bodyA);

  public static int go_static_nt([HRequired] MethodBase method, int exclusive, UCircuitExtraParams extraParams, Action body)
  {
    if (method == null) throw new ArgumentNullException(nameof(method));
    if (body == null) throw new ArgumentNullException(nameof(body));
    if (!UCircuitBreaker.PrepareFuncCircuitInitiation(method)) return UCircuitBreaker.OPERATION_CANCELLED;
    return GlobalUCircuitBreaker.Do(method, exclusive, extraParams, body);
  }

  public static Task<int> go_static_nt([HRequired] MethodBase method, int exclusive, UCircuitExtraParams extraParams, Func<Task> bodyA)
  {
    if (method == null) throw new ArgumentNullException(nameof(method));
    if (bodyA == null) throw new ArgumentNullException(nameof(bodyA));
    if (!UCircuitBreaker.PrepareFuncCircuitInitiation(method)) return UCircuitBreaker.OPERATION_CANCELLEDt;
    return GlobalUCircuitBreaker.Do_A(method, exclusive, extraParams, bodyA);
  }

  public static Task<int> go_static_nt([HRequired] MethodBase method, int exclusive, UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA)
  {
    if (method == null) throw new ArgumentNullException(nameof(method));
    if (preliminary == null) throw new ArgumentNullException(nameof(preliminary));
    if (bodyA == null) throw new ArgumentNullException(nameof(bodyA));
    if (!UCircuitBreaker.PrepareFuncCircuitInitiation(method)) return UCircuitBreaker.OPERATION_CANCELLEDt;
    return GlobalUCircuitBreaker.Do_A(method, exclusive, extraParams, preliminary, bodyA);
  }

  public static Task<int> GO_STATIC_NT([HRequired] MethodBase method, UCircuitExtraParams extraParams, Func<Task> bodyA)
  {
    if (method == null) throw new ArgumentNullException(nameof(method));
    if (bodyA == null) throw new ArgumentNullException(nameof(bodyA));
    if (!UCircuitBreaker.PrepareFuncCircuitInitiation(method)) return UCircuitBreaker.OPERATION_CANCELLEDt;
    return GlobalUCircuitBreaker.NAF_A(method, extraParams, bodyA);
  }

  public static Task<int> GO_STATIC_NT([HRequired] MethodBase method, UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA)
  {
    if (method == null) throw new ArgumentNullException(nameof(method));
    if (preliminary == null) throw new ArgumentNullException(nameof(preliminary));
    if (bodyA == null) throw new ArgumentNullException(nameof(bodyA));
    if (!UCircuitBreaker.PrepareFuncCircuitInitiation(method)) return UCircuitBreaker.OPERATION_CANCELLEDt;
    return GlobalUCircuitBreaker.NAF_A(method, extraParams, preliminary, bodyA);
  }

  /// <summary>
  /// The forms with useWaitingCursor are the blocking path: user input stays blocked while the
  /// exclusive body runs.
  /// </summary>
  public static Task<int> GO_STATIC_NT(bool useWaitingCursor, [HRequired] MethodBase method, Func<Task> bodyA)
    => GO_STATIC_NT(useWaitingCursor, method, default(UFuncTraceOptions), bodyA);

  public static Task<int> GO_STATIC_NT(bool useWaitingCursor, [HRequired] MethodBase method, Func<bool> preliminary, Func<Task> bodyA)
    => GO_STATIC_NT(useWaitingCursor, method, default(UFuncTraceOptions), preliminary, bodyA);

  public static Task<int> GO_STATIC_NT(bool useWaitingCursor, [HRequired] MethodBase method, UCircuitExtraParams extraParams, Func<Task> bodyA)
  {
    if (method == null) throw new ArgumentNullException(nameof(method));
    if (bodyA == null) throw new ArgumentNullException(nameof(bodyA));
    if (!UCircuitBreaker.PrepareFuncCircuitInitiation(method)) return UCircuitBreaker.OPERATION_CANCELLEDt;
    return GlobalUCircuitBreaker.NAF_A(method, useWaitingCursor, extraParams, bodyA);
  }

  public static Task<int> GO_STATIC_NT(bool useWaitingCursor, [HRequired] MethodBase method, UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA)
  {
    if (method == null) throw new ArgumentNullException(nameof(method));
    if (preliminary == null) throw new ArgumentNullException(nameof(preliminary));
    if (bodyA == null) throw new ArgumentNullException(nameof(bodyA));
    if (!UCircuitBreaker.PrepareFuncCircuitInitiation(method)) return UCircuitBreaker.OPERATION_CANCELLEDt;
    return GlobalUCircuitBreaker.NAF_A(method, useWaitingCursor, extraParams, preliminary, bodyA);
  }

  public int go_nt(UCircuitExtraParams extraParams, Action body, [CallerMemberName] string methodNameOrSignature = null)
    => go_static_nt(GetMethodBaseForOrigin(methodNameOrSignature), extraParams, body);

  public Task<int> go_nt(UCircuitExtraParams extraParams, Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
    => go_static_nt(GetMethodBaseForOrigin(methodNameOrSignature), extraParams, bodyA);

  public Task<int> go_nt(UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
    => go_static_nt(GetMethodBaseForOrigin(methodNameOrSignature), extraParams, preliminary, bodyA);

  public int GO_NT(UCircuitExtraParams extraParams, Action body, [CallerMemberName] string methodNameOrSignature = null)
    => GlobalUCircuitBreaker.NAF(GetMethodBaseForOrigin(methodNameOrSignature), extraParams, body);

  public Task<int> GO_NT(UCircuitExtraParams extraParams, Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
    => GO_STATIC_NT(GetMethodBaseForOrigin(methodNameOrSignature), extraParams, bodyA);

  public Task<int> GO_NT(UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
    => GO_STATIC_NT(GetMethodBaseForOrigin(methodNameOrSignature), extraParams, preliminary, bodyA);

  #endregion
  #region origin of a call

  static readonly ConcurrentDictionary<(Type, string), MethodBase> _OriginMethods_ = new ConcurrentDictionary<(Type, string), MethodBase>();

  /// <summary>
  /// The method of this component's type (or a base type) that the caller's member name names:
  /// a method, a property accessor or a constructor; a name that is none of these (a lambda's
  /// origin given by hand) gets a method of that name on this type, for the circuit's messages.
  /// </summary>
  protected MethodBase GetMethodBaseForOrigin(string methodNameOrSignature)
  {
    Type type = GetType();
    string name = methodNameOrSignature ?? "???";
    return _OriginMethods_.GetOrAdd((type, name), key => FindOrigin(key.Item1, key.Item2));
  }

  static MethodBase FindOrigin(Type type, string name)
  {
    const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    for (Type t = type; t != null; t = t.BaseType)
    {
      MethodBase found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name || m.Name == "get_" + name || m.Name == "set_" + name);
      if (found != null) return found;
      if (name == ".ctor") { found = t.GetConstructors(flags).FirstOrDefault(); if (found != null) return found; }
    }
    return new OriginMethod(type, name);
  }

  /// <summary>
  /// A method known by its declaring type and name only.
  /// </summary>
  sealed class OriginMethod : MethodInfo
  {
    readonly Type _DeclaringType_;
    readonly string _Name_;
    public OriginMethod(Type declaringType, string name) { _DeclaringType_ = declaringType; _Name_ = name; }
    public override string Name => _Name_;
    public override Type DeclaringType => _DeclaringType_;
    public override Type ReflectedType => _DeclaringType_;
    public override Type ReturnType => typeof(void);
    public override ICustomAttributeProvider ReturnTypeCustomAttributes => null;
    public override RuntimeMethodHandle MethodHandle => throw new NotSupportedException();
    public override MethodAttributes Attributes => MethodAttributes.Private;
    public override MethodInfo GetBaseDefinition() => this;
    public override object[] GetCustomAttributes(bool inherit) => Array.Empty<object>();
    public override object[] GetCustomAttributes(Type attributeType, bool inherit) => Array.Empty<object>();
    public override MethodImplAttributes GetMethodImplementationFlags() => MethodImplAttributes.IL;
    public override ParameterInfo[] GetParameters() => Array.Empty<ParameterInfo>();
    public override object Invoke(object obj, BindingFlags invokeAttr, Binder binder, object[] parameters, CultureInfo culture) => throw new NotSupportedException();
    public override bool IsDefined(Type attributeType, bool inherit) => false;
  }

  #endregion
  #region life cycle

  public bool WasLoaded { get; private set; }
  public bool WasDisposed { get; private set; }
  bool _WasParametersSet_;

  /// <summary>
  /// Public wrapper, so code outside the component can request a re-render.
  /// </summary>
  public void InvokeStateHasChanged() => StateHasChanged();

  public static bool HasExclusiveOperation => UCircuit.HasExclusiveOperation;
  public static bool WasXOpAbandonedOrCancelled => UCircuit.WasXOpAbandonedOrCancelled;
  public static bool WasExclusiveOpCancelled => UCircuit.WasExclusiveOpCancelled;
  public static bool HasExclusiveOperationAt(int level) => UCircuit.HasExclusiveOperationAt(level);

  /// <summary>
  /// A rendering error of a component (fromComponent) also leads to the error page; the root and
  /// the layouts only record theirs.
  /// </summary>
  public static void ProcessRenderingError(Type componentType, Exception e, bool fromComponent = true)
    => UBreakdown.ProcessRenderingError(componentType, e, fromComponent);

  /// <summary>
  /// A service of the application, resolved in this component's scope.
  /// </summary>
  protected T GetService<T>() => ScopedServices.GetRequiredService<T>();

  //-- identity: script handlers find a component again by its unique id
  static int _LastUniqueNo_;
  static readonly Dictionary<string, WeakReference<UComponentBase>> _ByUniqueId_ = new Dictionary<string, WeakReference<UComponentBase>>();
  string _UniqueId_;

  /// <summary>
  /// An id of this component that no other component of the running application has.
  /// </summary>
  public string UniqueId
  {
    get
    {
      if (_UniqueId_ == null)
      {
        _UniqueId_ = "uc" + (++_LastUniqueNo_).ToString(CultureInfo.InvariantCulture);
        _ByUniqueId_[_UniqueId_] = new WeakReference<UComponentBase>(this);
      }
      return _UniqueId_;
    }
  }

  /// <summary>
  /// The live component of that unique id and type, or null.
  /// </summary>
  public static T GetByUniqueId<T>(string uniqueId) where T : UComponentBase
    => uniqueId != null && _ByUniqueId_.TryGetValue(uniqueId, out var reference) && reference.TryGetTarget(out var component) ? component as T : null;

  /// <summary>
  /// When set (before the first rendering), a parameter update that brings the values the
  /// component already has does not render it again.
  /// </summary>
  protected bool AvoidThickRendering { get; set; }
  bool _WasRendered_;

  public override Task SetParametersAsync(ParameterView parameters)
  {
    if (AvoidThickRendering && _WasRendered_ && HasSameParameterValues(parameters)) return Task.CompletedTask;
    return base.SetParametersAsync(parameters);
  }

  bool HasSameParameterValues(ParameterView parameters)
  {
    const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    foreach (var parameter in parameters)
    {
      if (parameter.Cascading) return false;
      PropertyInfo property = GetType().GetProperty(parameter.Name, flags);
      if (property == null || !Equals(property.GetValue(this), parameter.Value)) return false;
    }
    return true;
  }

  protected override void OnInitialized()
  {
    base.OnInitialized();
    UCircuit.ExclusiveBegin += ExclusiveBegin_Handler;
    UCircuit.ExclusiveEnd += ExclusiveEnd_Handler;
  }

  /// <summary>
  /// On_FirstParametersSet runs once, when the parameters arrive for the first time.
  /// </summary>
  protected override void OnParametersSet()
  {
    base.OnParametersSet();
    if (!_WasParametersSet_)
    {
      _WasParametersSet_ = true;
      On_FirstParametersSet();
    }
  }

  protected virtual void On_FirstParametersSet() { }

  protected override void OnAfterRender(bool firstRender)
  {
    _WasRendered_ = true;
    go_nt(() =>
    {
      if (firstRender) On_Load();
      OnAfterRender_Original(firstRender);
      if (firstRender)
      {
        WasLoaded = true;
        On_AfterLoad();
      }
    }, "OnAfterRender");
  }

  protected override Task OnAfterRenderAsync(bool firstRender)
  {
    return go_nt(async () =>
    {
      if (firstRender) await On_Load_A();
      await OnAfterRenderAsync_Original(firstRender);
      if (firstRender) await On_AfterLoad_A();
    }, "OnAfterRenderAsync");
  }

  /// <summary>
  /// The framework's own after-render step, without the load hooks.
  /// </summary>
  protected void OnAfterRender_Original(bool firstRender) => base.OnAfterRender(firstRender);
  protected Task OnAfterRenderAsync_Original(bool firstRender) => base.OnAfterRenderAsync(firstRender);

  protected virtual void On_Load() { }
  protected virtual void On_AfterLoad() { }
  protected virtual Task On_Load_A() => Task.CompletedTask;
  protected virtual Task On_AfterLoad_A() => Task.CompletedTask;

  protected virtual void UpdateForRendering() => StateHasChanged();

  protected virtual void OnExclusiveBegin() { }
  protected virtual void OnExclusiveEnd() { }

  void ExclusiveBegin_Handler(ComponentBase component) => OnExclusiveBegin();
  void ExclusiveEnd_Handler(ComponentBase component) => OnExclusiveEnd();

  /// <summary>
  /// Overrides must call the base method, which detaches the exclusive-operation handlers.
  /// </summary>
  protected virtual void OnDispose()
  {
    UCircuit.ExclusiveBegin -= ExclusiveBegin_Handler;
    UCircuit.ExclusiveEnd -= ExclusiveEnd_Handler;
  }

  /// <summary>
  /// Runs OnDispose once, whether the renderer disposes the component synchronously or (as it
  /// does for an owning component) asynchronously.
  /// </summary>
  public void Dispose()
  {
    if (WasDisposed) return;
    if (_UniqueId_ != null) _ByUniqueId_.Remove(_UniqueId_);
    try { OnDispose(); }
    finally
    {
      WasDisposed = true;
      Dispose(true);
    }
  }

  protected override async ValueTask DisposeAsyncCore()
  {
    if (!WasDisposed)
    {
      if (_UniqueId_ != null) _ByUniqueId_.Remove(_UniqueId_);
      try { OnDispose(); }
      finally { WasDisposed = true; }
    }
    await base.DisposeAsyncCore();
  }

  #endregion
}
