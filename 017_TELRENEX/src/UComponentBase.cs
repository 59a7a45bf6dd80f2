/*
 * Routes component work into GlobalUCircuitBreaker: a synchronous Action, or an async Func<Task>
 * that may be paired with a Func<bool> preliminary. It returns the breaker's int result or a
 * cancelled code. Instance overloads take the caller's member name from CallerMemberName, turn it
 * into a MethodBase with GetMethodBaseForOrigin, and forward to a static overload. The static _NT
 * methods throw ArgumentNullException for null arguments, then consult a gate; if the gate
 * refuses, they return OPERATION_CANCELLED or its Task counterpart OPERATION_CANCELLEDt without
 * running the body. The escape flag and ESC helpers are static and not tied to any component
 * instance.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using CommonHelpers.WASM;
using Microsoft.AspNetCore.Components;

namespace TELRENEX;

public abstract partial class UComponentBase : OwningComponentBase, IDisposable
{
  /// <summary>
  /// AT and AT_NT overloads have the same bodies. Each resolves the calling member through
  /// GetMethodBaseForOrigin and hands the level, the MethodBase and the delegates to AT_STATIC_NT.
  /// An explicit methodNameOrSignature overrides the compiler-supplied caller name.
  /// </summary>
  public int AT(int level, Action body, [CallerMemberName] string methodNameOrSignature = null)
    => AT_STATIC_NT(level, GetMethodBaseForOrigin(methodNameOrSignature), body);

  public Task<int> AT(int level, Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => AT_STATIC_NT(level, GetMethodBaseForOrigin(methodNameOrSignature), bodyA);

  public Task<int> AT(int level, Func<bool> preliminary, Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => AT_STATIC_NT(level, GetMethodBaseForOrigin(methodNameOrSignature), preliminary, bodyA);

  public int AT_NT(int level, Action body, [CallerMemberName] string methodNameOrSignature = null)
    => AT_STATIC_NT(level, GetMethodBaseForOrigin(methodNameOrSignature), body);

  public Task<int> AT_NT(int level, Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => AT_STATIC_NT(level, GetMethodBaseForOrigin(methodNameOrSignature), bodyA);

  public Task<int> AT_NT(int level, Func<bool> preliminary, Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => AT_STATIC_NT(level, GetMethodBaseForOrigin(methodNameOrSignature), preliminary, bodyA);

  /// <summary>
  /// The non-NT static forms add nothing of their own. Argument checks and the exclusive-level test
  /// all happen in AT_STATIC_NT, so a null method still throws ArgumentNullException from there.
  /// </summary>
  public static int AT_STATIC(int level, [HRequired] MethodBase method, Action body)
    => AT_STATIC_NT(level, method, body);

  public static Task<int> AT_STATIC(int level, [HRequired] MethodBase method,
    Func<Task> bodyA)
    => AT_STATIC_NT(level, method, bodyA);

  public static Task<int> AT_STATIC(int level, [HRequired] MethodBase method,
    Func<bool> preliminary, Func<Task> bodyA)
    => AT_STATIC_NT(level, method, preliminary, bodyA);

  /// <summary>
  /// Arguments are validated before the level test, so a null method or body throws even when the
  /// level is blocked. If HasExclusiveOperationAt(level) is true, the body never runs and
  /// OPERATION_CANCELLED is returned; otherwise the value that GlobalUCircuitBreaker.AT returns is
  /// passed back unchanged.
  /// </summary>
  public static int AT_STATIC_NT(int level, [HRequired] MethodBase method, Action body)
  {
    if (method == null) throw new ArgumentNullException(nameof(method));
    if (body == null) throw new ArgumentNullException(nameof(body));

    if (GlobalUCircuitBreaker.HasExclusiveOperationAt(level))
      return UCircuitBreaker.OPERATION_CANCELLED;
    
    return GlobalUCircuitBreaker.AT(method, level, body);
  }

  /// <summary>
  /// Async twin of the Action form, with the same order of checks. A blocked level yields the
  /// Task-typed OPERATION_CANCELLEDt, and otherwise the body goes to AT_A, whose Task is returned
  /// without being awaited here.
  /// </summary>
  public static Task<int> AT_STATIC_NT(int level, [HRequired] MethodBase method,
    Func<Task> bodyA)
  {
    if (method == null) throw new ArgumentNullException(nameof(method));
    if (bodyA == null) throw new ArgumentNullException(nameof(bodyA));

    if (GlobalUCircuitBreaker.HasExclusiveOperationAt(level))
      return UCircuitBreaker.OPERATION_CANCELLEDt;
    
    return GlobalUCircuitBreaker.AT_A(method, level, bodyA);
  }

  /// <summary>
  /// preliminary must also be non-null. Both preliminary and bodyA are handed to AT_A, which
  /// decides how they are used.
  /// </summary>
  public static Task<int> AT_STATIC_NT(int level, [HRequired] MethodBase method,
    Func<bool> preliminary, Func<Task> bodyA)
  {
    if (method == null) throw new ArgumentNullException(nameof(method));
    if (preliminary == null) throw new ArgumentNullException(nameof(preliminary));
    if (bodyA == null) throw new ArgumentNullException(nameof(bodyA));

    if (GlobalUCircuitBreaker.HasExclusiveOperationAt(level))
      return UCircuitBreaker.OPERATION_CANCELLEDt;
    
    return GlobalUCircuitBreaker.AT_A(method, level, preliminary, bodyA);
  }

  /// <summary>
  /// Do and Do_A pass the caller's exclusive level through to DoStatic or DoStatic_A. That family
  /// then reorders the arguments so go_static_nt receives the MethodBase first and the level
  /// second.
  /// </summary>
  public int Do(int exclusive, Action body, [CallerMemberName] string methodNameOrSignature = null)
    => DoStatic(exclusive, GetMethodBaseForOrigin(methodNameOrSignature), body);

  public Task<int> Do_A(int exclusive, Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => DoStatic_A(exclusive, GetMethodBaseForOrigin(methodNameOrSignature), bodyA);

  public Task<int> Do_A(int exclusive, Func<bool> preliminary, Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => DoStatic_A(exclusive, GetMethodBaseForOrigin(methodNameOrSignature), preliminary, bodyA);

  /// <summary>
  /// Because UFuncTraceOptions converts implicitly to UCircuitExtraParams, callers may pass trace
  /// options here directly. The converted value then carries exclusive apartment level 0 next to
  /// the separate exclusive argument.
  /// </summary>
  public int Do(int exclusive, UCircuitExtraParams extraParams, Action body,
    [CallerMemberName] string methodNameOrSignature = null)
    => DoStatic(exclusive, GetMethodBaseForOrigin(methodNameOrSignature), extraParams, body);

  public Task<int> Do_A(int exclusive, UCircuitExtraParams extraParams, Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => DoStatic_A(exclusive, GetMethodBaseForOrigin(methodNameOrSignature), extraParams, bodyA);

  public Task<int> Do_A(int exclusive, UCircuitExtraParams extraParams,
    Func<bool> preliminary, Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => DoStatic_A(exclusive, GetMethodBaseForOrigin(methodNameOrSignature), extraParams, preliminary, bodyA);

  /// <summary>
  /// The DoBlocking_A overloads take no exclusive level. They map onto DoStaticBlocking_A, which
  /// forwards to the GO_STATIC_NT family rather than to go_static_nt.
  /// </summary>
  public Task<int> DoBlocking_A(Func<Task> bodyA, 
    [CallerMemberName] string methodNameOrSignature = null)
    => DoStaticBlocking_A(GetMethodBaseForOrigin(methodNameOrSignature), bodyA);

  public Task<int> DoBlocking_A(Func<bool> preliminary, Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => DoStaticBlocking_A(GetMethodBaseForOrigin(methodNameOrSignature), preliminary, bodyA);

  public Task<int> DoBlocking_A(bool useWaitingCursor, Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => DoStaticBlocking_A(useWaitingCursor, GetMethodBaseForOrigin(methodNameOrSignature), bodyA);

  public Task<int> DoBlocking_A(bool useWaitingCursor, Func<bool> preliminary, Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => DoStaticBlocking_A(useWaitingCursor, GetMethodBaseForOrigin(methodNameOrSignature),
      preliminary, bodyA);

  public Task<int> DoBlocking_A(UCircuitExtraParams extraParams,
    Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => DoStaticBlocking_A(GetMethodBaseForOrigin(methodNameOrSignature), extraParams, bodyA);

  public Task<int> DoBlocking_A(UCircuitExtraParams extraParams,
    Func<bool> preliminary, Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => DoStaticBlocking_A(GetMethodBaseForOrigin(methodNameOrSignature), extraParams, preliminary, bodyA);

  /// <summary>
  /// This call targets the DoStaticBlocking_A form that takes extraParams before method, so its
  /// arguments are ordered unlike the sibling overloads. Any reordering must keep matching that
  /// signature.
  /// </summary>
  public Task<int> DoBlocking_A(bool useWaitingCursor, UCircuitExtraParams extraParams,
    Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
    => DoStaticBlocking_A(useWaitingCursor, extraParams, GetMethodBaseForOrigin(methodNameOrSignature), bodyA);

  public Task<int> DoBlocking_A(bool useWaitingCursor, UCircuitExtraParams extraParams,
    Func<bool> preliminary, Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => DoStaticBlocking_A(useWaitingCursor, GetMethodBaseForOrigin(methodNameOrSignature), extraParams,
       preliminary, bodyA);

  /// <summary>
  /// Forwards to DoStaticIfNotBlocked, which folds exclusive into a new UCircuitExtraParams instead
  /// of passing it as a separate argument.
  /// </summary>
  public int DoIfNotBlocked(int exclusive, Action body,
    [CallerMemberName] string methodNameOrSignature = null)
    => DoStaticIfNotBlocked(exclusive, GetMethodBaseForOrigin(methodNameOrSignature), body);

  public int DoIfNotBlocked(int exclusive, UCircuitExtraParams extraParams, Action body,
    [CallerMemberName] string methodNameOrSignature = null)
    => DoStaticIfNotBlocked(exclusive, GetMethodBaseForOrigin(methodNameOrSignature), extraParams, body);

  /// <summary>
  /// Each DoStatic or DoStatic_A overload forwards to go_static_nt with method first and exclusive
  /// second. Where given, extraParams and preliminary are carried through unchanged.
  /// </summary>
  public static int DoStatic(int exclusive, [HRequired] MethodBase method, Action body)
    => go_static_nt(method, exclusive, body);

  public static Task<int> DoStatic_A(int exclusive, [HRequired] MethodBase method, Func<Task> bodyA)
    => go_static_nt(method, exclusive, bodyA);

  public static Task<int> DoStatic_A(int exclusive, [HRequired] MethodBase method,
    Func<bool> preliminary, Func<Task> bodyA)
    => go_static_nt(method, exclusive, preliminary, bodyA);

  public static int DoStatic(int exclusive, [HRequired] MethodBase method,
    UCircuitExtraParams extraParams, Action body)
    => go_static_nt(method, exclusive, extraParams, body);

  public static Task<int> DoStatic_A(int exclusive, [HRequired] MethodBase method,
    UCircuitExtraParams extraParams, Func<Task> bodyA)
    => go_static_nt(method, exclusive, extraParams, bodyA);

  public static Task<int> DoStatic_A(int exclusive, [HRequired] MethodBase method,
    UCircuitExtraParams extraParams,
    Func<bool> preliminary, Func<Task> bodyA)
    => go_static_nt(method, exclusive, extraParams, preliminary, bodyA);

  /// <summary>
  /// The blocking statics forward to GO_STATIC_NT. Where present, useWaitingCursor and extraParams
  /// are passed through without inspection here.
  /// </summary>
  public static Task<int> DoStaticBlocking_A([HRequired] MethodBase method, Func<Task> bodyA)
    => GO_STATIC_NT(method, bodyA);

  public static Task<int> DoStaticBlocking_A([HRequired] MethodBase method,
    Func<bool> preliminary, Func<Task> bodyA)
    => GO_STATIC_NT(method, preliminary, bodyA);

  public static Task<int> DoStaticBlocking_A(bool useWaitingCursor,
    [HRequired] MethodBase method, Func<Task> bodyA)
    => GO_STATIC_NT(useWaitingCursor, method, bodyA);

  public static Task<int> DoStaticBlocking_A(bool useWaitingCursor,
    [HRequired] MethodBase method, Func<bool> preliminary, Func<Task> bodyA)
    => GO_STATIC_NT(useWaitingCursor, method, preliminary, bodyA);

  public static Task<int> DoStaticBlocking_A([HRequired] MethodBase method,
    UCircuitExtraParams extraParams, Func<Task> bodyA)
    => GO_STATIC_NT(method, extraParams, bodyA);

  public static Task<int> DoStaticBlocking_A([HRequired] MethodBase method,
    UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA)
    => GO_STATIC_NT(method, extraParams, preliminary, bodyA);

  public static Task<int> DoStaticBlocking_A(bool useWaitingCursor,
    UCircuitExtraParams extraParams, [HRequired] MethodBase method, Func<Task> bodyA)
    => GO_STATIC_NT(useWaitingCursor, method, extraParams, bodyA);

  public static Task<int> DoStaticBlocking_A(bool useWaitingCursor,
    [HRequired] MethodBase method, UCircuitExtraParams extraParams,
    Func<bool> preliminary, Func<Task> bodyA)
    => GO_STATIC_NT(useWaitingCursor, method, extraParams, preliminary, bodyA);

  /// <summary>
  /// Builds the extra params from the level alone: default(UFuncTraceOptions) is null, and the
  /// constructor substitutes a new instance. For exclusive = 2, go_static_nt receives TraceOptions
  /// = new UFuncTraceOptions() and ExclusiveApartmentLevel = 2. A negative value, or one at or
  /// above MAX_APARTMENTS, throws ArgumentOutOfRangeException while the argument is being built,
  /// before go_static_nt is entered.
  /// </summary>
  public static int DoStaticIfNotBlocked(int exclusive, [HRequired] MethodBase method, Action body)
    => go_static_nt(method, new UCircuitExtraParams(default(UFuncTraceOptions), exclusive), body);

  /// <summary>
  /// Only extraParams.TraceOptions is kept; its ExclusiveApartmentLevel is replaced by exclusive.
  /// For extraParams = UCircuitExtraParams.At(1) and exclusive = 3, level 3 is used. A
  /// default(UCircuitExtraParams) has null TraceOptions, which the constructor again replaces.
  /// </summary>
  public static int DoStaticIfNotBlocked(int exclusive, [HRequired] MethodBase method,
    UCircuitExtraParams extraParams, Action body)
    => go_static_nt(method, new UCircuitExtraParams(extraParams.TraceOptions,
      exclusive), body);

  /// <summary>
  /// EscRequested lives on GlobalUCircuitBreaker and is reached only through static members, so
  /// there is no per-component value. Set and Reset change what every caller of IsEscapeRequested
  /// sees.
  /// </summary>
  public static bool IsEscapeRequested
    => GlobalUCircuitBreaker.EscRequested;

  public static void SetEscapeRequested()
    => GlobalUCircuitBreaker.EscRequested = true;

  public static void ResetEscapeRequested()
    => GlobalUCircuitBreaker.EscRequested = false;

  /// <summary>
  /// The ESC_Check overloads only forward. The caller's member name fills methodNameOrSignature
  /// unless one is given, and GlobalUCircuitBreaker decides what a check does when escape is
  /// requested.
  /// </summary>
  public static void ESC_Check(Type methodType, 
    [CallerMemberName][HRequired] string methodNameOrSignature = null)
    => GlobalUCircuitBreaker.ESC_Check(methodType, methodNameOrSignature);

  public static void ESC_Check(string methodTypeName, 
    [CallerMemberName][HRequired] string methodNameOrSignature = null)
    => GlobalUCircuitBreaker.ESC_Check(methodTypeName, methodNameOrSignature);

  public static void ESC_Check([HRequired] MethodBase method)
    => GlobalUCircuitBreaker.ESC_Check(method);

  /// <summary>
  /// Returns GlobalUCircuitBreaker's Task unchanged. condition is not evaluated here, so a null
  /// condition reaches the breaker as it is.
  /// </summary>
  public static Task ESC_WaitFor_A(Type methodType, Func<bool> condition,
    [CallerMemberName][HRequired] string methodNameOrSignature = null)
    => GlobalUCircuitBreaker.ESC_WaitFor(methodType, condition, methodNameOrSignature);

  public static Task ESC_WaitFor_A(string methodTypeName, Func<bool> condition,
    [CallerMemberName][HRequired] string methodNameOrSignature = null)
    => GlobalUCircuitBreaker.ESC_WaitFor(methodTypeName, condition, methodNameOrSignature);

  public static Task ESC_WaitFor_A([HRequired] MethodBase method, Func<bool> condition)
    => GlobalUCircuitBreaker.ESC_WaitFor(method, condition);

  /// <summary>
  /// go and GO are instance entry points that differ only in target: go routes through go_nt to
  /// go_static_nt, and GO routes through GO_NT to GO_STATIC_NT.
  /// </summary>
  public int go(Action body, [CallerMemberName] string methodNameOrSignature = null)
    => go_nt(body, methodNameOrSignature);

  public Task<int> go(Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
    => go_nt(bodyA, methodNameOrSignature);

  public Task<int> go(Func<bool> preliminary, Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => go_nt(preliminary, bodyA, methodNameOrSignature);

  /// <summary>
  /// Overloads with extraParams resolve the caller name the same way and pass extraParams unchanged
  /// to go_nt. A UFuncTraceOptions argument converts implicitly, with level 0.
  /// </summary>
  public int go(UCircuitExtraParams extraParams, Action body,
    [CallerMemberName] string methodNameOrSignature = null)
    => go_nt(extraParams, body, methodNameOrSignature);

  public Task<int> go(UCircuitExtraParams extraParams, Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => go_nt(extraParams, bodyA, methodNameOrSignature);

  public Task<int> go(UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => go_nt(extraParams, preliminary, bodyA, methodNameOrSignature);

  public int GO(Action body, [CallerMemberName] string methodNameOrSignature = null)
    => GO_NT(body, methodNameOrSignature);

  public Task<int> GO(Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
    => GO_NT(bodyA, methodNameOrSignature);

  public Task<int> GO(Func<bool> preliminary, Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => GO_NT(preliminary, bodyA, methodNameOrSignature);

  public int GO(UCircuitExtraParams extraParams, Action body,
    [CallerMemberName] string methodNameOrSignature = null)
    => GO_NT(extraParams, body, methodNameOrSignature);

  public Task<int> GO(UCircuitExtraParams extraParams, Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => GO_NT(extraParams, bodyA, methodNameOrSignature);

  public Task<int> GO(UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => GO_NT(extraParams, preliminary, bodyA, methodNameOrSignature);

  /// <summary>
  /// In the _nt instance forms the caller's name becomes a MethodBase; every step after that is
  /// static.
  /// </summary>
  public int go_nt(Action body, [CallerMemberName] string methodNameOrSignature = null)
    => go_static_nt(GetMethodBaseForOrigin(methodNameOrSignature), body);

  public Task<int> go_nt(Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => go_static_nt(GetMethodBaseForOrigin(methodNameOrSignature), bodyA);

  public Task<int> go_nt(Func<bool> preliminary, Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => go_static_nt(GetMethodBaseForOrigin(methodNameOrSignature), preliminary, bodyA);

  public int GO_NT(Action body, [CallerMemberName] string methodNameOrSignature = null)
    => GO_STATIC_NT(GetMethodBaseForOrigin(methodNameOrSignature), body);

  public Task<int> GO_NT(Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => GO_STATIC_NT(GetMethodBaseForOrigin(methodNameOrSignature), bodyA);

  public Task<int> GO_NT(Func<bool> preliminary, Func<Task> bodyA,
    [CallerMemberName] string methodNameOrSignature = null)
    => GO_STATIC_NT(GetMethodBaseForOrigin(methodNameOrSignature), preliminary, bodyA);

  /// <summary>
  /// go_static and GO_STATIC forward directly to their _NT counterparts with no added checks.
  /// </summary>
  public static int go_static([HRequired] MethodBase method, Action body)
    => go_static_nt(method, body);

  public static Task<int> go_static([HRequired] MethodBase method, Func<Task> bodyA)
    => go_static_nt(method, bodyA);

  public static Task<int> go_static([HRequired] MethodBase method, Func<bool> preliminary, Func<Task> bodyA)
    => go_static_nt(method, preliminary, bodyA);

  public static int GO_STATIC([HRequired] MethodBase method, Action body)
    => GO_STATIC_NT(method, body);

  public static Task<int> GO_STATIC([HRequired] MethodBase method, Func<Task> bodyA)
    => GO_STATIC_NT(method, bodyA);

  public static Task<int> GO_STATIC([HRequired] MethodBase method, Func<bool> preliminary, Func<Task> bodyA)
    => GO_STATIC_NT(method, preliminary, bodyA);

  /// <summary>
  /// Null arguments throw first. PrepareFuncCircuitInitiation(method) then acts as a gate: a false
  /// result returns OPERATION_CANCELLED without calling GlobalUCircuitBreaker.GO, and otherwise
  /// GO's int result is returned as it is.
  /// </summary>
  public static int go_static_nt([HRequired] MethodBase method, Action body)
  {
    if (method == null) throw new ArgumentNullException(nameof(method));
    if (body == null) throw new ArgumentNullException(nameof(body));

    if (!UCircuitBreaker.PrepareFuncCircuitInitiation(method))
      return UCircuitBreaker.OPERATION_CANCELLED;

    return GlobalUCircuitBreaker.GO(method, body);
  }

  /// <summary>
  /// Uses the same gate as the Action form. A refusal returns OPERATION_CANCELLEDt; otherwise
  /// GO_A's Task is returned without being awaited.
  /// </summary>
  public static Task<int> go_static_nt([HRequired] MethodBase method, Func<Task> bodyA)
  {
    if (method == null) throw new ArgumentNullException(nameof(method));
    if (bodyA == null) throw new ArgumentNullException(nameof(bodyA));

    if (!UCircuitBreaker.PrepareFuncCircuitInitiation(method))
      return UCircuitBreaker.OPERATION_CANCELLEDt;

    return GlobalUCircuitBreaker.GO_A(method, bodyA);
  }

  public static Task<int> go_static_nt([HRequired] MethodBase method,
    Func<bool> preliminary, Func<Task> bodyA)
  {
    if (method == null) throw new ArgumentNullException(nameof(method));
    if (preliminary == null) throw new ArgumentNullException(nameof(preliminary));
    if (bodyA == null) throw new ArgumentNullException(nameof(bodyA));

    if (!UCircuitBreaker.PrepareFuncCircuitInitiation(method))
      return UCircuitBreaker.OPERATION_CANCELLEDt;

    return GlobalUCircuitBreaker.GO_A(method, preliminary, bodyA);
  }

  /// <summary>
  /// Uses the same PrepareFuncCircuitInitiation gate as go_static_nt but runs the body through
  /// GlobalUCircuitBreaker.NAF instead of GO. Each of these three GO_STATIC_NT forms passes
  /// default(UFuncTraceOptions), which is null.
  /// </summary>
  public static int GO_STATIC_NT([HRequired] MethodBase method, Action body)
  {
    if (method == null) throw new ArgumentNullException(nameof(method));
    if (body == null) throw new ArgumentNullException(nameof(body));

    if (!UCircuitBreaker.PrepareFuncCircuitInitiation(method))
      return UCircuitBreaker.OPERATION_CANCELLED;

    return GlobalUCircuitBreaker.NAF(method, default(UFuncTraceOptions), body);
  }

  public static Task<int> GO_STATIC_NT([HRequired] MethodBase method, Func<Task> bodyA)
  {
    if (method == null) throw new ArgumentNullException(nameof(method));
    if (bodyA == null) throw new ArgumentNullException(nameof(bodyA));

    if (!UCircuitBreaker.PrepareFuncCircuitInitiation(method))
      return UCircuitBreaker.OPERATION_CANCELLEDt;

    return GlobalUCircuitBreaker.NAF_A(method, default(UFuncTraceOptions), bodyA);
  }

  /// <summary>
  /// The preliminary form requires all three arguments and passes preliminary and bodyA to NAF_A in
  /// that order.
  /// </summary>
  public static Task<int> GO_STATIC_NT([HRequired] MethodBase method,
    Func<bool> preliminary, Func<Task> bodyA)
  {
    if (method == null) throw new ArgumentNullException(nameof(method));
    if (preliminary == null) throw new ArgumentNullException(nameof(preliminary));
    if (bodyA == null) throw new ArgumentNullException(nameof(bodyA));

    if (!UCircuitBreaker.PrepareFuncCircuitInitiation(method))
      return UCircuitBreaker.OPERATION_CANCELLEDt;

    return GlobalUCircuitBreaker.NAF_A(method, default(UFuncTraceOptions), preliminary, bodyA);
  }
}
