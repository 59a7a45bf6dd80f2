using System;
using System.Reflection;
using System.Threading.Tasks;

namespace TELRENEX
{
  /// <summary>
  /// Constants and the entry veto of the component circuit calls (UComponentBase).
  /// </summary>
  public static class UCircuitBreaker
  {
    /// <summary>
    /// Number of exclusive apartment levels (0..MAX_APARTMENTS-1) that UCircuit keeps.
    /// </summary>
    public const int MAX_APARTMENTS = 5;

    /// <summary>
    /// Result of a call that did not run its body: the code UCircuit returns for a rejection.
    /// </summary>
    public const int OPERATION_CANCELLED = 0;
    public static readonly Task<int> OPERATION_CANCELLEDt = Task.FromResult(OPERATION_CANCELLED);

    /// <summary>
    /// False once the application is shutting down: from then on no circuit call starts.
    /// </summary>
    public static bool PrepareFuncCircuitInitiation(MethodBase method) => !UApplication.IsInShutdown;
  }

  /// <summary>
  /// The circuit as UComponentBase reaches it: each call goes to UCircuit (001), the one circuit
  /// of the application, with the calling method as its origin. GO runs beside other operations
  /// (non-exclusive), AT and NAF run exclusively (at a level, or at level 0), NAF_A with a waiting
  /// cursor also blocks the user input while it runs.
  /// </summary>
  public static class GlobalUCircuitBreaker
  {
    public static bool HasExclusiveOperationAt(int level) => UCircuit.HasExclusiveOperationAt(level);

    public static bool EscRequested
    {
      get => UCircuit.IsEscapeRequested;
      set { if (value) UCircuit.SetEscapeRequested(); else UCircuit.ResetEscapeRequested(); }
    }

    public static void ESC_Check(Type methodType, string methodNameOrSignature) => UCircuit.ESC_Check(methodType, methodNameOrSignature);
    public static void ESC_Check(string methodTypeName, string methodNameOrSignature) => UCircuit.ESC_Check(methodTypeName, methodNameOrSignature);
    public static void ESC_Check(MethodBase method) => UCircuit.ESC_Check(method);

    public static Task ESC_WaitFor(Type methodType, Func<bool> condition, string methodNameOrSignature) => UCircuit.ESC_WaitFor_A(methodType, condition, methodNameOrSignature);
    public static Task ESC_WaitFor(string methodTypeName, Func<bool> condition, string methodNameOrSignature) => UCircuit.ESC_WaitFor_A(methodTypeName, condition, methodNameOrSignature);
    public static Task ESC_WaitFor(MethodBase method, Func<bool> condition) => UCircuit.ESC_WaitFor_A(method, condition);

    //-- exclusive at an apartment level, untraced
    public static int AT(MethodBase method, int level, Action body) => UCircuit.DoStatic(ExclusiveMode.GenericExclusive, method, UCircuitExtraParams.NoTraceAt(level), body);
    public static Task<int> AT_A(MethodBase method, int level, Func<Task> bodyA) => UCircuit.DoStatic_A(ExclusiveMode.GenericExclusive, method, UCircuitExtraParams.NoTraceAt(level), bodyA);
    public static Task<int> AT_A(MethodBase method, int level, Func<bool> preliminary, Func<Task> bodyA) => UCircuit.DoStatic_A(ExclusiveMode.GenericExclusive, method, UCircuitExtraParams.NoTraceAt(level), preliminary, bodyA);

    //-- non-exclusive, untraced
    public static int GO(MethodBase method, Action body) => UCircuit.DoStatic(ExclusiveMode.NonExclusive, method, UFuncTraceOptions.NoTrace, body);
    public static Task<int> GO_A(MethodBase method, Func<Task> bodyA) => UCircuit.DoStatic_A(ExclusiveMode.NonExclusive, method, UFuncTraceOptions.NoTrace, bodyA);
    public static Task<int> GO_A(MethodBase method, Func<bool> preliminary, Func<Task> bodyA) => UCircuit.DoStatic_A(ExclusiveMode.NonExclusive, method, UFuncTraceOptions.NoTrace, preliminary, bodyA);

    //-- the given exclusive mode with the given extra parameters
    public static int Do(MethodBase method, int exclusive, UCircuitExtraParams extraParams, Action body) => UCircuit.DoStatic(exclusive, method, extraParams, body);
    public static Task<int> Do_A(MethodBase method, int exclusive, UCircuitExtraParams extraParams, Func<Task> bodyA) => UCircuit.DoStatic_A(exclusive, method, extraParams, bodyA);
    public static Task<int> Do_A(MethodBase method, int exclusive, UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA) => UCircuit.DoStatic_A(exclusive, method, extraParams, preliminary, bodyA);

    //-- generic exclusive
    public static int NAF(MethodBase method, UCircuitExtraParams extraParams, Action body) => UCircuit.DoStatic(ExclusiveMode.GenericExclusive, method, extraParams, body);
    public static Task<int> NAF_A(MethodBase method, UCircuitExtraParams extraParams, Func<Task> bodyA) => UCircuit.DoStatic_A(ExclusiveMode.GenericExclusive, method, extraParams, bodyA);
    public static Task<int> NAF_A(MethodBase method, UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA) => UCircuit.DoStatic_A(ExclusiveMode.GenericExclusive, method, extraParams, preliminary, bodyA);

    //-- generic exclusive with blocked user input (UInputBlocking) and optional waiting cursor
    public static Task<int> NAF_A(MethodBase method, bool useWaitingCursor, UCircuitExtraParams extraParams, Func<Task> bodyA) => UCircuit.DoStaticBlocking_A(useWaitingCursor, method, extraParams, bodyA);
    public static Task<int> NAF_A(MethodBase method, bool useWaitingCursor, UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA) => UCircuit.DoStaticBlocking_A(useWaitingCursor, method, extraParams, preliminary, bodyA);
  }
}
