/*
 * Runs component and static method bodies through one guarded path that applies
 * exclusive-operation rules per apartment level, tracks nesting for debug tracing, and turns
 * escapes and unhandled exceptions into integer results instead of letting them propagate. Public
 * Do, DoBlocking_A, DoIfNotBlocked and DoStatic variants all funnel into BaseDo or BaseDo_A. The
 * synchronous path checks the fatal-error state, validates arguments, asks CheckExclusiveRejection
 * whether the call may run, registers an ExclusiveOperationInfo in the level's slot, runs the
 * body, then closes the operation and prints trace exits. Shared static state is five per-level
 * slots, the escape flag, an explicit lock flag and a cancellation source that SetEscapeRequested
 * and the JavaScript-callable wasm_CancelPendingOperation cancel. Synchronous results are 1 done,
 * 0 rejected or blocked, -1 escaped, -2147483647 handled error, and int.MinValue while in fatal
 * error.
 */
using System;

using System.Threading;
using System.Threading.Tasks;

using System.Reflection;
using System.Runtime.CompilerServices;
using System.Diagnostics;

using Microsoft.AspNetCore.Components;

using CommonHelpers.WASM;
using Microsoft.JSInterop;

namespace TELRENEX
{
  public static partial class UCircuit
  {
    /// <summary>
    /// Polling period passed to HAsyncAwait.WaitFor_A by the ESC waits, WaitExclusiveOperation_A
    /// and WaitFor_A, so a condition is rechecked once per interval rather than on change.
    /// </summary>
    public const int PollInterval = 100;

  //
  // Invocation body execution:
  //
  #region ...

    private static bool IsInFatalError => UFatalBreakdown.IsInFatalError;

    /// <summary>
    /// Only the method's Name is used as the label, so overloads sharing a name look the same in
    /// traces and rejection messages.
    /// </summary>
    private static int BaseDo(int exclusive, Type type, ComponentBase component, [HRequired] MethodBase method, UCircuitExtraParams extraParams, Action body)
      => BaseDo(exclusive, type, component, HArgChecking.NN(method).Name, extraParams, body);
    /// <summary>
    /// Once a fatal error has been recorded, no body runs and int.MinValue is returned. Exceptions
    /// that DoBaseDo itself lets through, such as ArgumentOutOfRangeException from a bad apartment
    /// level, are handed to UFatalBreakdown and the exception it returns is rethrown.
    /// </summary>
    private static int BaseDo(int exclusive, Type type, ComponentBase component, string methodNameOrSignature, UCircuitExtraParams extraParams, Action body)
    {
      if(IsInFatalError) return int.MinValue;
      try
      {
        return DoBaseDo(exclusive, type, component, methodNameOrSignature, extraParams, body);
      }
      catch(Exception e)
      {
        // The thrown object is whatever ProcessUnhandledException returns, not necessarily the
        // original exception e.
        throw UFatalBreakdown.ProcessUnhandledException(e);
      }
    }
    /// <summary>
    /// Order matters here: validate, resolve the level slot, ask for admission, register the
    /// exclusive context, bump entry counters and print the entry trace, run the body, close the
    /// context, then undo counters and print the exit trace. Body failures never leave this method;
    /// they only shape the returned code.
    /// </summary>
    private static int DoBaseDo(int exclusive, Type type, ComponentBase component, string methodNameOrSignature, UCircuitExtraParams extraParams, Action body)
    {
      try
      {
        // Interception (2) is refused only on this synchronous path; other unsupported values pass
        // this line and are rejected later by CheckExclusiveRejection.
        if(exclusive.IsOneOf(ExclusiveMode.Interception)) throw new ArgumentException(HString.FormatAsText("Wrong value was specified for synchronous exclusive incocation mode: {0}.\nPermitted synchronous values are: 0 (non-exclusive), 1 (gen.exclusive), -1 (master).", exclusive), nameof(exclusive));
        HArgChecking.VerifyNotNulls(type, body);
        methodNameOrSignature = HArgChecking.NN(methodNameOrSignature);
      }
      catch(ArgumentException e)
      {
        // Argument errors are reported through UBreakdown and returned as -2147483647 rather than
        // thrown, so the caller sees the same code as a failing body.
        UBreakdown.ProcessUnhandledException(e);
        return -2147483647;
      }
      // A level outside 0..4 makes GetExclusiveLevelData throw ArgumentOutOfRangeException named
      // after ExclusiveApartmentLevel; it is outside the try above, so it reaches BaseDo's fatal
      // handler.
      int level = extraParams.ExclusiveApartmentLevel;
      ExclusiveOpLevelData levelData = GetExclusiveLevelData(level, nameof(extraParams.ExclusiveApartmentLevel));

      // TraceParameters is built once so every print helper for this call uses the same level,
      // type and label.
      UFuncTraceOptions traceOptions = extraParams.TraceOptions;
      TraceParameters tp = new TraceParameters(traceOptions, level, type, methodNameOrSignature);

      try
      {
        // A false answer means a rejection that has already been traced: 0 is returned before any
        // counter changes or the body runs.
        if(!CheckExclusiveRejection(new ExclusiveRejectionParams(traceOptions, exclusive, level, type, methodNameOrSignature))) return 0;
      }
      catch(Exception e) when(e is ArgumentException || e is InvalidOperationException)
      {
        UBreakdown.ProcessUnhandledException(e);
        return -2147483647;
      }

      // Non-exclusive calls register nothing; any other mode puts a fresh ExclusiveOperationInfo
      // into the level's Context, which later callers see through CheckExclusiveRejection.
      ExclusiveOperationInfo info = exclusive != ExclusiveMode.NonExclusive ? PrepareExclusiveInfo(exclusive, level, type, component, methodNameOrSignature) : null;

      // A master call clears an explicit lock, so later generic exclusive calls are no longer
      // rejected for it.
      if(exclusive == ExclusiveMode.ExclusiveMaster && ResetExplicitExclusiveLock()) Trace(traceOptions, "Explicit exclusive lock was reset by: [{0}] {1} (synchronous).", type.Name, methodNameOrSignature);

      // Tracing of synchronous method:
      bool traceCalls = (traceOptions & UFuncTraceOptions.NoTrace) == 0;
      // Set when the shallow title is printed, so that exit prints the matching shallow-out line
      // instead of the outer one.
      bool headerPrinted = false;
      // SyncEntryCount counts every nested synchronous entry at this level, while
      // SyncEntryCount_Visible counts only traced ones; checked arithmetic throws
      // OverflowException instead of wrapping.
      levelData.SyncEntryCount = checked(levelData.SyncEntryCount + 1);
      if(traceCalls)
      {
        // Example: the first traced call gives visible 1 and prints the shallow title when an
        // async call is already visible at this level, or the full method title otherwise; a
        // traced call from inside its body gives visible 2 and prints an inner line marked "+1".
        int visible = ++levelData.SyncEntryCount_Visible;
        if(visible > 1) PrintInnerMethodIn(tp);
        else if(levelData.AsyncEntryCount_Visible > 0)
        {
          headerPrinted = true;
          PrintShallowTitle(tp);
        }
        else PrintMethodTitle(tp);
      }
        
      // Execution of method's body:
      bool escape = false, exceptionCaught = false;
      // UEscapeException sets the escape flag through SetEscapeRequested, which also cancels any
      // registered exclusive cancellation source; other exceptions go to UBreakdown. Neither one
      // propagates.
      try { body(); }
      catch(UEscapeException x)
      {
        escape = true;
        UDebugConsole.Print(HException.ComposeChainedMessage(x));
        SetEscapeRequested();
      }
      catch(Exception x)
      {
        exceptionCaught = true;
        UBreakdown.ProcessUnhandledException(x);
      }

      // Closing happens whatever the body's outcome and before trace exit. It does nothing when
      // the context was conceded through LeaveExclusiveOperationAt, and then the level stays
      // occupied.
      if(info != null) CloseExclusiveOperation(info);
      
      // End of tracing:
      if(levelData.SyncEntryCount_Visible > 1) PrintInnerMethodOut(tp);
      // The counters drop only after the inner-out print, so PrintInnerMethodOut sees the same
      // visible depth that PrintInnerMethodIn saw on entry.
      levelData.SyncEntryCount = checked(levelData.SyncEntryCount - 1);
      if(traceCalls) levelData.SyncEntryCount_Visible = checked(levelData.SyncEntryCount_Visible - 1);
      // The outer exit line is printed when the outermost traced call returns with TraceSyncExit
      // set, or whenever the TraceFuncExit option is given.
      if(headerPrinted) PrintShallowOut(tp);
      else if((levelData.SyncEntryCount_Visible == 0 && levelData.TraceSyncExit) || TraceFuncExit(traceOptions)) PrintOuterMethodOut(tp);
      // TraceSyncExit is cleared once the outermost traced synchronous call has left, so the next
      // top-level call starts without it.
      if(traceCalls && levelData.SyncEntryCount_Visible == 0) levelData.TraceSyncExit = false;

      // Finishing:
      if(exceptionCaught) return -2147483647;
      else if(escape) return -1;
      else return 1;
    } // DoBaseDo

    /// <summary>
    /// Carries the call's arguments into CheckExclusiveRejection and RejectExclusive so the
    /// rejection trace can name the type, method and level.
    /// </summary>
    private class ExclusiveRejectionParams
    {
      public readonly UFuncTraceOptions TraceOptions;
      public readonly int Exclusive;
      public readonly int Level;
      public readonly Type Type;
      public readonly string MethodNameOrSignature;
      public ExclusiveRejectionParams(UFuncTraceOptions traceOptions, int exclusive, int level, Type type, string methodNameOrSignature)
      {
        TraceOptions = traceOptions;
        Exclusive = exclusive;
        Level = level;
        Type = type;
        MethodNameOrSignature = methodNameOrSignature;
      }
    }
    /// <summary>
    /// Decides admission in order: non-exclusive is always admitted; an unknown mode throws; a
    /// pending escape rejects; an active context at the level throws for master, admits
    /// interception and rejects generic; an explicit lock rejects all but master. Thrown exceptions
    /// become -2147483647 in DoBaseDo.
    /// </summary>
    private static bool CheckExclusiveRejection(ExclusiveRejectionParams erp) // throw: ArgumentException, InvalidOperationException
    {
      UFuncTraceOptions traceOptions = erp.TraceOptions;
      int exclusive = erp.Exclusive;
      int level = erp.Level;
      Type type = erp.Type;
      string methodNameOrSignature = erp.MethodNameOrSignature;

      if(exclusive == ExclusiveMode.NonExclusive)
      {
        // A non-exclusive call never registers a context, so a level above 0 would be meaningless
        // and is treated as a caller error.
        if(level > 0) throw new ArgumentException("Exclusive apartment level must not be specified for nonexclusive operation.");
        return true;
      }
      else if(!exclusive.IsOneOf(ExclusiveMode.GenericExclusive, ExclusiveMode.Interception, ExclusiveMode.ExclusiveMaster))
        throw new ArgumentException(HString.FormatAsText("Wrong value was specified for exclusive invocation mode: {0}.\nSupported values are: 0 (non-exclusive), 1 (gen.exclusive), 2 (interception), -1 (master).", exclusive), nameof(exclusive));

      // While the escape flag is set, every exclusive call is rejected until ResetEscapeRequested;
      // non-exclusive calls were already admitted above and still run.
      if(IsEscapeRequested) return RejectExclusive_Escape(erp);

      // Only the requested level's slot is checked; an operation active at another level does not
      // block this one.
      if(GetExclusiveContextAt(erp.Level) is ExclusiveOperationInfo info)
      {
        // A master call refuses to run under another operation and throws instead of returning a
        // quiet rejection.
        if(exclusive == ExclusiveMode.ExclusiveMaster)
          throw HInvOpExceptionCreator.Create("Attempt of invocation in exclusive mode as master (-1) when another exclusive operation is active.\n{0}", ExclusiveRejectedBy_Msg(info, true));
        else if(exclusive == ExclusiveMode.Interception) return true;
        else return RejectExclusive(erp, "allready active", info);
      }

      // The explicit lock applies even when no operation is active; only master calls get through,
      // and DoBaseDo then clears it.
      if(HasExplicitExclusiveLock && exclusive != ExclusiveMode.ExclusiveMaster) return RejectExclusive(erp, "explicit lock");

      return true;
    } // CheckExclusiveRejection
    /// <summary>
    /// Always returns false. The trace inside is compiled away in builds without DEBUG, so the
    /// rejection is silent there and shows only as the 0 result.
    /// </summary>
    private static bool RejectExclusive(ExclusiveRejectionParams erp, string causeText, ExclusiveOperationInfo info = null)
    {
      Trace(erp.TraceOptions, "Exclusive rejection ({0}) has been rased in: [{1}] {2}.{3}{4}", causeText, erp.Type.Name, erp.MethodNameOrSignature, info != null ? $"\n{ExclusiveRejectedBy_Msg(info)}": "", erp.Level > 0 ? $"\nThis collision has occured at apartment-level: {erp.Level}.": "");
      return false;
    }
    private static bool RejectExclusive_Escape(ExclusiveRejectionParams erp)
    {
      return RejectExclusive(erp, "escape requested");
    }
    /// <summary>
    /// forThrowing switches the wording between "Blocked by" for exception text and "Rejected by"
    /// for trace text.
    /// </summary>
    private static string ExclusiveRejectedBy_Msg(ExclusiveOperationInfo info, bool forThrowing = false)
    {
      return $"({(forThrowing ? "Blocked by" : "Rejected by")}: \"{info.Type}.{info.MethodNameOrSignature}\".)";
    }

    /// <summary>
    /// These overloads only fill in defaults: the method's Name as label and a null preliminary.
    /// </summary>
    private static Task<int> BaseDo_A(int exclusive, Type type, ComponentBase component, [HRequired] MethodBase method, UCircuitExtraParams extraParams, Func<Task> bodyA)
      => BaseDo_A(exclusive, type, component, HArgChecking.NN(method).Name, extraParams, null, bodyA);
    private static Task<int> BaseDo_A(int exclusive, Type type, ComponentBase component, [HRequired] MethodBase method, UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA)
      => BaseDo_A(exclusive, type, component, HArgChecking.NN(method).Name, extraParams, preliminary, bodyA);
    private static Task<int> BaseDo_A(int exclusive, Type type, ComponentBase component, string methodNameOrSignature, UCircuitExtraParams extraParams, Func<Task> bodyA)
      => BaseDo_A(exclusive, type, component, methodNameOrSignature, extraParams, null, bodyA);
    /// <summary>
    /// The async guard mirrors BaseDo. Awaiting inside the try also routes exceptions raised after
    /// the first await to the fatal handler.
    /// </summary>
    private static async Task<int> BaseDo_A(int exclusive, Type type, ComponentBase component, string methodNameOrSignature, UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA)
    {
      if(IsInFatalError) return int.MinValue;
      
      try
      {
        return await DoBaseDo_A(exclusive, type, component, methodNameOrSignature, extraParams, preliminary, bodyA);
      }
      catch(Exception e)
      {
        throw UFatalBreakdown.ProcessUnhandledException(e);
      }
    } // TAsyncMethod

  #endregion
  //
  // Excecution in exclusive mode and blocking modes:
  //
  #region ...

    //-- [Do] / [Do_A]
    public static int Do(this ComponentBase component, int exclusive, Action body, [CallerMemberName] string methodNameOrSignature = null)
      => Do(component, exclusive, default(UCircuitExtraParams), body, methodNameOrSignature);
    /// <summary>
    /// Overloads without extraParams pass default(UCircuitExtraParams), so level and trace options
    /// come from that default value.
    /// </summary>
    public static Task<int> Do_A(this ComponentBase component, int exclusive, Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
      => Do_A(component, exclusive, default(UCircuitExtraParams), bodyA, methodNameOrSignature);
    public static Task<int> Do_A(this ComponentBase component, int exclusive, Func<bool> preliminary, Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
      => Do_A(component, exclusive, default(UCircuitExtraParams), preliminary, bodyA, methodNameOrSignature);

    /// <summary>
    /// Component overloads label the call with the component's runtime type and, when no name is
    /// given, the calling member's name via CallerMemberName.
    /// </summary>
    public static int Do(this ComponentBase component, int exclusive, UCircuitExtraParams extraParams, Action body, [CallerMemberName] string methodNameOrSignature = null)
      => BaseDo(exclusive, component.GetType(), component, methodNameOrSignature, extraParams, body);
    public static Task<int> Do_A(this ComponentBase component, int exclusive, UCircuitExtraParams extraParams, Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
      => BaseDo_A(exclusive, component.GetType(), component, methodNameOrSignature, extraParams, bodyA);
    public static Task<int> Do_A(this ComponentBase component, int exclusive, UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
      => BaseDo_A(exclusive, component.GetType(), component, methodNameOrSignature, extraParams, preliminary, bodyA);

    //-- [DoBlocking_A]
    public static Task<int> DoBlocking_A(this ComponentBase component, Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
      => DoBlocking_A(component, default(UCircuitExtraParams), bodyA, methodNameOrSignature);
    public static Task<int> DoBlocking_A(this ComponentBase component, Func<bool> preliminary, Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
      => DoBlocking_A(component, default(UCircuitExtraParams), preliminary, bodyA, methodNameOrSignature);
    public static Task<int> DoBlocking_A(this ComponentBase component, bool useWaitingCursor, Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
      => DoBlocking_A(component, useWaitingCursor, default(UCircuitExtraParams), bodyA, methodNameOrSignature);
    public static Task<int> DoBlocking_A(this ComponentBase component, bool useWaitingCursor, Func<bool> preliminary, Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
      => DoBlocking_A(component, useWaitingCursor, default(UCircuitExtraParams), preliminary, bodyA, methodNameOrSignature);

    /// <summary>
    /// Returns 0 without running the body when UInputBlocking.CheckBlocking refuses. Otherwise
    /// input stays blocked by the UInputBlocking scope until the awaited body finishes, and the
    /// call always runs as GenericExclusive.
    /// </summary>
    public static async Task<int> DoBlocking_A(this ComponentBase component, UCircuitExtraParams extraParams, Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
    {
      int? result = await UBreakdown.ReturnVal_A<int>(async () =>
      {
        if(!CheckBlocking(component, methodNameOrSignature)) return 0;
        
        using(new UInputBlocking())
        {
          return await BaseDo_A(ExclusiveMode.GenericExclusive, component.GetType(), component, methodNameOrSignature, extraParams, bodyA);
        }
      });
      // A null result from UBreakdown.ReturnVal_A is mapped to -2147483647, the same code used for
      // a handled error.
      return result.HasValue ? result.GetValueOrDefault() : -2147483647;
    } // TAsyncMethod
    public static async Task<int> DoBlocking_A(this ComponentBase component, UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
    {
      int? result = await UBreakdown.ReturnVal_A<int>(async () =>
      {
        if(!CheckBlocking(component, methodNameOrSignature)) return 0;
        
        using(new UInputBlocking())
        {
          return await BaseDo_A(ExclusiveMode.GenericExclusive, component.GetType(), component, methodNameOrSignature, extraParams, preliminary, bodyA);
        }
      });
      return result.HasValue ? result.GetValueOrDefault() : -2147483647;
    } // TAsyncMethod
    /// <summary>
    /// useWaitingCursor is passed to the UInputBlocking constructor; the overloads without it use
    /// its parameterless constructor.
    /// </summary>
    public static async Task<int> DoBlocking_A(this ComponentBase component, bool useWaitingCursor, UCircuitExtraParams extraParams, Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
    {
      int? result = await UBreakdown.ReturnVal_A<int>(async () =>
      {
        if(!CheckBlocking(component, methodNameOrSignature)) return 0;
        
        using(new UInputBlocking(useWaitingCursor))
        {
          return await BaseDo_A(ExclusiveMode.GenericExclusive, component.GetType(), component, methodNameOrSignature, extraParams, bodyA);
        }
      });
      return result.HasValue ? result.GetValueOrDefault() : -2147483647;
    } // TAsyncMethod
    public static async Task<int> DoBlocking_A(this ComponentBase component, bool useWaitingCursor, UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA, [CallerMemberName] string methodNameOrSignature = null)
    {
      int? result = await UBreakdown.ReturnVal_A<int>(async () =>
      {
        if(!CheckBlocking(component, methodNameOrSignature)) return 0;
        
        using(new UInputBlocking(useWaitingCursor))
        {
          return await BaseDo_A(ExclusiveMode.GenericExclusive, component.GetType(), component, methodNameOrSignature, extraParams, preliminary, bodyA);
        }
      });
      return result.HasValue ? result.GetValueOrDefault() : -2147483647;
    } // TAsyncMethod

    //-- [DoIfNotBlocked]
    public static int DoIfNotBlocked(this ComponentBase component, int exclusive, Action body, [CallerMemberName] string methodNameOrSignature = null)
      => DoIfNotBlocked(component, exclusive, default(UCircuitExtraParams), body, methodNameOrSignature);
    /// <summary>
    /// Unlike DoBlocking_A, this only checks blocking and opens no UInputBlocking scope, and it
    /// keeps the caller's exclusive mode.
    /// </summary>
    public static int DoIfNotBlocked(this ComponentBase component, int exclusive, UCircuitExtraParams extraParams, Action body, [CallerMemberName] string methodNameOrSignature = null)
    {
      int? result = UBreakdown.ReturnVal<int>(() =>
      {
        // A blocked call gives 0, the same value as an exclusive rejection, so callers cannot tell
        // the two apart from the result.
        return CheckBlocking(component, methodNameOrSignature) ? BaseDo(exclusive, component.GetType(), component, methodNameOrSignature, extraParams, body) : 0;
      });
      return result.HasValue ? result.GetValueOrDefault() : -2147483647;
    } // DoIfNotBlocked

    //-- [DoStatic] / [DoStatic_A]
    public static int DoStatic(int exclusive, [HRequired] MethodBase method, Action body)
      => DoStatic(exclusive, method, default(UCircuitExtraParams), body);
    public static Task<int> DoStatic_A(int exclusive, [HRequired] MethodBase method, Func<Task> bodyA)
      => DoStatic_A(exclusive, method, default(UCircuitExtraParams), bodyA);
    public static Task<int> DoStatic_A(int exclusive, [HRequired] MethodBase method, Func<bool> preliminary, Func<Task> bodyA)
      => DoStatic_A(exclusive, method, default(UCircuitExtraParams), preliminary, bodyA);

    /// <summary>
    /// Static calls have no component, so the method's declaring type serves as trace and rejection
    /// type and a null component is stored in the exclusive info.
    /// </summary>
    public static int DoStatic(int exclusive, [HRequired] MethodBase method, UCircuitExtraParams extraParams, Action body)
      => BaseDo(exclusive, HArgChecking.NN(method).DeclaringType.NN(), null, method, extraParams, body);
    public static Task<int> DoStatic_A(int exclusive, [HRequired] MethodBase method, UCircuitExtraParams extraParams, Func<Task> bodyA)
      => BaseDo_A(exclusive, HArgChecking.NN(method).DeclaringType.NN(), null, method, extraParams, bodyA);
    public static Task<int> DoStatic_A(int exclusive, [HRequired] MethodBase method, UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA)
      => BaseDo_A(exclusive, HArgChecking.NN(method).DeclaringType.NN(), null, method, extraParams, preliminary, bodyA);

    //-- [DoStaticBlocking_A]
    public static Task<int> DoStaticBlocking_A([HRequired] MethodBase method, Func<Task> bodyA)
      => DoStaticBlocking_A(method, default(UCircuitExtraParams), bodyA);
    public static Task<int> DoStaticBlocking_A([HRequired] MethodBase method, Func<bool> preliminary, Func<Task> bodyA)
      => DoStaticBlocking_A(method, default(UCircuitExtraParams), preliminary, bodyA);
    public static Task<int> DoStaticBlocking_A(bool useWaitingCursor, [HRequired] MethodBase method, Func<Task> bodyA)
      => DoStaticBlocking_A(useWaitingCursor, method, default(UCircuitExtraParams), bodyA);
    public static Task<int> DoStaticBlocking_A(bool useWaitingCursor, [HRequired] MethodBase method, Func<bool> preliminary, Func<Task> bodyA)
      => DoStaticBlocking_A(useWaitingCursor, method, default(UCircuitExtraParams), preliminary, bodyA);

    /// <summary>
    /// Goes through DoStatic_A, so the method's declaring type and Name label both the blocking
    /// check and the exclusive operation.
    /// </summary>
    public static async Task<int> DoStaticBlocking_A([HRequired] MethodBase method, UCircuitExtraParams extraParams, Func<Task> bodyA)
    {
      int? result = await UBreakdown.ReturnVal_A<int>(async () =>
      {
        if(!CheckBlocking(method)) return 0;
        
        using(new UInputBlocking())
        {
          return await DoStatic_A(ExclusiveMode.GenericExclusive, method, extraParams, bodyA);
        }
      });
      return result.HasValue ? result.GetValueOrDefault() : -2147483647;
    } // TAsyncMethod
    public static async Task<int> DoStaticBlocking_A([HRequired] MethodBase method, UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA)
    {
      int? result = await UBreakdown.ReturnVal_A<int>(async () =>
      {
        if(!CheckBlocking(method)) return 0;
        
        using(new UInputBlocking())
        {
          return await DoStatic_A(ExclusiveMode.GenericExclusive, method, extraParams, preliminary, bodyA);
        }
      });
      return result.HasValue ? result.GetValueOrDefault() : -2147483647;
    } // TAsyncMethod
    public static async Task<int> DoStaticBlocking_A(bool useWaitingCursor, [HRequired] MethodBase method, UCircuitExtraParams extraParams, Func<Task> bodyA)
    {
      int? result = await UBreakdown.ReturnVal_A<int>(async () =>
      {
        if(!CheckBlocking(method)) return 0;
        
        using(new UInputBlocking(useWaitingCursor))
        {
          return await DoStatic_A(ExclusiveMode.GenericExclusive, method, extraParams, bodyA);
        }
      });
      return result.HasValue ? result.GetValueOrDefault() : -2147483647;
    } // TAsyncMethod
    public static async Task<int> DoStaticBlocking_A(bool useWaitingCursor, [HRequired] MethodBase method, UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA)
    {
      int? result = await UBreakdown.ReturnVal_A<int>(async () =>
      {
        if(!CheckBlocking(method)) return 0;
        
        using(new UInputBlocking(useWaitingCursor))
        {
          return await DoStatic_A(ExclusiveMode.GenericExclusive, method, extraParams, preliminary, bodyA);
        }
      });
      return result.HasValue ? result.GetValueOrDefault() : -2147483647;
    } // TAsyncMethod

    //-- [DoStaticIfNotBlocked]
    public static int DoStaticIfNotBlocked(int exclusive, [HRequired] MethodBase method, Action body)
      => DoStaticIfNotBlocked(exclusive, method, default(UCircuitExtraParams), body);
    /// <summary>
    /// Synchronous static counterpart of DoIfNotBlocked: it checks blocking for the method and
    /// opens no input-blocking scope.
    /// </summary>
    public static int DoStaticIfNotBlocked(int exclusive, [HRequired] MethodBase method, UCircuitExtraParams extraParams, Action body)
    {
      int? result = UBreakdown.ReturnVal<int>(() =>
      {
        return CheckBlocking(method) ? DoStatic(exclusive, method, extraParams, body) : 0;
      });
      return result.HasValue ? result.GetValueOrDefault() : -2147483647;
    } // DoStaticIfNotBlocked
    
  #endregion
  //
  // Escape requesting, ESC-checking and ESC-waiting:
  //
  #region ...

    public static bool IsEscapeRequested { get; private set; } = false;
    /// <summary>
    /// The flag stays set until ResetEscapeRequested, so from now on every exclusive call is
    /// rejected and every ESC_Check throws. The current exclusive operation's cancellation source
    /// is cancelled as well.
    /// </summary>
    public static void SetEscapeRequested()
    {
      IsEscapeRequested = true;
      CancelExclusiveOperation();
    }
    public static void ResetEscapeRequested() => IsEscapeRequested = false;
    
    public static void ESC_Check(Type methodType, [CallerMemberName, HRequired] string methodNameOrSignature = null) => ESC_Check(methodType.Name, methodNameOrSignature);
    /// <summary>
    /// Throws when an escape is pending, giving long-running bodies a point where they can stop.
    /// </summary>
    public static void ESC_Check(string methodTypeName, [CallerMemberName, HRequired] string methodNameOrSignature = null)
    {
      if(IsEscapeRequested) throw new UEscapeExceptionTN(methodTypeName, HArgChecking.NN(methodNameOrSignature));
    }
    /// <summary>
    /// Same check for callers that identify themselves by MethodBase instead of a type name and
    /// label.
    /// </summary>
    public static void ESC_Check([HRequired] MethodBase method)
    {
      if(IsEscapeRequested) throw new UEscapeException(method);
    }

    public static Task ESC_WaitFor_A(Type methodType, Func<bool> condition, [CallerMemberName, HRequired] string methodNameOrSignature = null) => ESC_WaitFor_A(methodType.Name, condition, methodNameOrSignature);
    /// <summary>
    /// Each poll checks the escape flag before the condition, so the wait ends with an escape
    /// exception once escape is requested and otherwise when the condition turns true.
    /// </summary>
    public static async Task ESC_WaitFor_A(string methodTypeName, Func<bool> condition, [CallerMemberName, HRequired] string methodNameOrSignature = null)
    {
      await HAsyncAwait.WaitFor_A(PollInterval, () =>
      {
        ESC_Check(methodTypeName, methodNameOrSignature);
        return condition();
      });
    }
    /// <summary>
    /// The declaring type and Name of method stand in for the type name and label of the
    /// string-based overload.
    /// </summary>
    public static Task ESC_WaitFor_A([HRequired] MethodBase method, Func<bool> condition)
    {
      method = HArgChecking.NN(method);
      return ESC_WaitFor_A(method.DeclaringType.NN(), condition, method.Name);
    }

    public static Task ESC_WaitExclusiveInterception(int level, Type methodType, [CallerMemberName, HRequired] string methodNameOrSignature = null) => ESC_WaitExclusiveInterception(level, methodType.Name, methodNameOrSignature);
    /// <summary>
    /// Needs an active context at the level, since StrictExclusiveContextAt throws otherwise. It
    /// marks that context as awaiting interception and polls until its Intercepted flag becomes
    /// true or an escape is requested.
    /// </summary>
    public static async Task ESC_WaitExclusiveInterception(int level, string methodTypeName, [CallerMemberName, HRequired] string methodNameOrSignature = null)
    {
      HArgChecking.VerifyNotNull(methodNameOrSignature);
      ExclusiveOperationInfo context = StrictExclusiveContextAt(level);
      context.AwaitInterception = true;
      Trace(UFuncTraceOptions.None, "* Awaiting interception in: [{0}] {1} ...", methodTypeName, methodNameOrSignature);
      await ESC_WaitFor_A(methodTypeName, () => context.Intercepted, methodNameOrSignature);
      Trace(UFuncTraceOptions.None, "* Interception has been awaited in: [{0}] {1}.", methodTypeName, methodNameOrSignature);
    } // ESC_WaitExclusiveInterception
    public static Task ESC_WaitExclusiveInterception(int level, [HRequired] MethodBase method)
    {
      method = HArgChecking.NN(method);
      return ESC_WaitExclusiveInterception(level, method.DeclaringType.NN(), method.Name);
    }

  #endregion
  //
  // Exclusive operation:
  //
  #region ...
    //
    // Event:
    //
    public static event Action<ComponentBase> ExclusiveBegin;
    public static event Action<ComponentBase> ExclusiveEnd;

    /// <summary>
    /// Async handler lists kept beside the ExclusiveBegin and ExclusiveEnd events; handlers take
    /// the component and return a Task.
    /// </summary>
    public static readonly HListSet<Func<ComponentBase, Task>> ExclusiveBeginA = new HListSet<Func<ComponentBase, Task>>();
    public static readonly HListSet<Func<ComponentBase, Task>> ExclusiveEndA = new HListSet<Func<ComponentBase, Task>>();

    //
    // State:
    //
    private static bool _HasExplicitExclusiveLock_;
    /// <summary>
    /// Set together with the cancelled flag by CancelExclusiveOperation; both are cleared when an
    /// exclusive operation closes.
    /// </summary>
    private static bool _WasXOpAbandonedOrCancelled_;
    private static bool _WasExclusiveOpCancelled_;
    /// <summary>
    /// Set by SetExclusiveCancellation, cancelled at most once by CancelExclusiveOperation, and
    /// cleared by CloseExclusiveOperation or ResetExclusiveCancellation.
    /// </summary>
    private static CancellationTokenSource _ExclusiveCancellation_;

    //
    // Public properties:
    //
    public static bool HasExclusiveOperation => Array.Exists(_ExclusiveLevels_, ld => ld.Context != null);
    public static bool HasExplicitExclusiveLock => _HasExplicitExclusiveLock_;
    public static bool WasXOpAbandonedOrCancelled => _WasXOpAbandonedOrCancelled_;
    public static bool WasExclusiveOpCancelled => _WasExclusiveOpCancelled_;

    //
    // Exclusive apartment levels:
    //
    private const int ExclusiveLevelCount = 5;

    /// <summary>
    /// Like the counters below, this throws ArgumentOutOfRangeException for a level outside 0..4.
    /// </summary>
    public static bool HasExclusiveOperationAt(int level) => GetExclusiveContextAt(level) != null;
    public static int SyncEntryCountAt(int level) => GetExclusiveLevelData(level).SyncEntryCount;
    public static int AsyncEntryCountAt(int level) => GetExclusiveLevelData(level).AsyncEntryCount;

    public static bool CloseExclusiveOperation() => CloseExclusiveOperationAt(0);
    /// <summary>
    /// Returns false when the level has no context or its context is already conceded or closed.
    /// </summary>
    public static bool CloseExclusiveOperationAt(int level)
    {
      ExclusiveOperationInfo context = GetExclusiveContextAt(level);
      return context != null ? CloseExclusiveOperation(context) : false;
    }
    public static bool LeaveExclusiveOperationAt() => LeaveExclusiveOperationAt(0);
    /// <summary>
    /// Puts a member-wise copy of the context in the slot and marks the original conceded. The copy
    /// is made first, so it is not conceded. The invoking DoBaseDo holds the original, and its
    /// close is then refused, so the level stays occupied by the copy until
    /// CloseExclusiveOperationAt closes it.
    /// </summary>
    public static bool LeaveExclusiveOperationAt(int level)
    {
      ExclusiveOperationInfo context = GetExclusiveContextAt(level);
      if(context == null) return false;

      _ExclusiveLevels_[level].Context = context.Duplicate();
      context.Conceded = true;

      return true;
    }

    public static bool HasExclusiveCancellation() => _ExclusiveCancellation_ != null;
    public static void SetExclusiveCancellation(CancellationTokenSource source) { _ExclusiveCancellation_ = source; }
    public static void ResetExclusiveCancellation() { _ExclusiveCancellation_ = null; }
    /// <summary>
    /// Returns false when no source is registered or it was already cancelled, so Cancel runs at
    /// most once per operation. Both flags are set before cancelling, and only
    /// CloseExclusiveOperation clears them.
    /// </summary>
    public static bool CancelExclusiveOperation()
    {
      if(_ExclusiveCancellation_ == null || _WasExclusiveOpCancelled_) return false;
      _WasXOpAbandonedOrCancelled_ = true;
      _ExclusiveCancellation_.Cancel();
      return _WasExclusiveOpCancelled_ = true;
    }

    /// <summary>
    /// One slot per apartment level, indexed 0..4; the static constructor fills every slot, so
    /// lookups never meet null.
    /// </summary>
    private static readonly ExclusiveOpLevelData[] _ExclusiveLevels_ = new ExclusiveOpLevelData[ExclusiveLevelCount];
    static UCircuit()
    {
      for(int i = 0; i < ExclusiveLevelCount; i++) _ExclusiveLevels_[i] = new ExclusiveOpLevelData();
    }

    /// <summary>
    /// Per-level state: the active and previous contexts, sync and async entry counts (all and
    /// traced), and whether the outer sync exit should be printed.
    /// </summary>
    private class ExclusiveOpLevelData
    {
      public ExclusiveOperationInfo Context = null;
      public ExclusiveOperationInfo LastContext = null;
      public int SyncEntryCount = 0;
      public int AsyncEntryCount = 0;
      public int SyncEntryCount_Visible = 0;
      public int AsyncEntryCount_Visible = 0;
      public bool TraceSyncExit = false;
    }
    /// <summary>
    /// Describes one exclusive operation. Conceded and Closed make later closes no-ops, and
    /// AwaitInterception and Intercepted coordinate ESC_WaitExclusiveInterception.
    /// </summary>
    private sealed class ExclusiveOperationInfo
    {
      public readonly int Level;
      public readonly Type Type;
      public readonly ComponentBase Component;
      public readonly string MethodNameOrSignature;
      public bool Conceded = false;
      public bool Closed = false;
      public bool Intercepted = false;
      public bool AwaitInterception = false;

      public ExclusiveOperationInfo(int level, Type type, ComponentBase component, string methodNameOrSignature)
      {
        Level = level;
        Type = type;
        Component = component;
        MethodNameOrSignature = methodNameOrSignature;
      }

      /// <summary>
      /// The copy carries the current flags, so duplicating a conceded or closed context gives one
      /// that is conceded or closed too.
      /// </summary>
      public ExclusiveOperationInfo Duplicate() => (ExclusiveOperationInfo)MemberwiseClone();
    }
    [HStrictResult]
    private static ExclusiveOperationInfo StrictExclusiveContextAt(int level)
    {
      ExclusiveOperationInfo context = GetExclusiveContextAt(level);
      // Used where an operation is required, turning a missing context into an exception instead
      // of a null.
      if(context == null) throw HInvOpExceptionCreator.Create("Exclusive asynchronous operation at apartmet-level {0} is not active.", level);
      return context;
    }
    private static ExclusiveOperationInfo GetExclusiveContextAt(int level) => GetExclusiveLevelData(level).Context;
    /// <summary>
    /// Every level lookup passes through here, so a level outside 0..ExclusiveLevelCount-1 always
    /// throws. argumentName lets the exception name the caller's parameter.
    /// </summary>
    private static ExclusiveOpLevelData GetExclusiveLevelData(int level, string argumentName = null) // throws: ArgumentOutOfRangeException
    {
      if(!level.IsBetween(0, ExclusiveLevelCount - 1)) throw new ArgumentOutOfRangeException(argumentName ?? nameof(level), $"Incorrect exclusive operation apartmet-level: {level} (not from [0..{ExclusiveLevelCount - 1}] diapason).");
      return _ExclusiveLevels_[level];
    }

    private static ExclusiveOperationInfo PrepareExclusiveInfo(int exclusive, int level, Type type, ComponentBase component, string methodNameOrSignature)
    {
      // Interception may replace a live context, so the not-active check is skipped for it alone.
      if(exclusive != ExclusiveMode.Interception) VerifyExclusiveNotActiveAt(level); // <- Checked in advamce in: CheckExclusiveRejection.

      ExclusiveOpLevelData levelData = GetExclusiveLevelData(level);
      // With interception, the context it replaces is kept in LastContext and the new one becomes
      // the level's Context.
      if(levelData.Context != null) levelData.LastContext = levelData.Context;
      return levelData.Context = new ExclusiveOperationInfo(level, type, component, methodNameOrSignature);
    }
    /// <summary>
    /// Returns false for a conceded or closed context. Otherwise it marks the context closed, moves
    /// the level's current Context into LastContext leaving the slot empty, and clears the
    /// cancellation source and both cancel flags.
    /// </summary>
    private static bool CloseExclusiveOperation(ExclusiveOperationInfo context)
    {
      if(context.Conceded || context.Closed) return false;

      context.Closed = true;
      ExclusiveOpLevelData levelData = GetExclusiveLevelData(context.Level);
      levelData.LastContext = HOps.NullExchange(ref levelData.Context);
      _ExclusiveCancellation_ = null;
      _WasXOpAbandonedOrCancelled_ = _WasExclusiveOpCancelled_ = false;
      return true;
    }

    /// <summary>
    /// Completes once no level holds a context, checked every PollInterval.
    /// </summary>
    public static Task WaitExclusiveOperation_A()
    {
      return HAsyncAwait.WaitFor_A(PollInterval, () => !HasExclusiveOperation);
    }

    //
    // Explicit-lock:
    //
    public static bool SetExplicitExclusiveLock() => _HasExplicitExclusiveLock_ ? false : (_HasExplicitExclusiveLock_ = true);
    /// <summary>
    /// Returns true only when a lock was actually cleared, so DoBaseDo traces the reset just in
    /// that case.
    /// </summary>
    public static bool ResetExplicitExclusiveLock()
    {
      if(!HasExplicitExclusiveLock) return false;
      _HasExplicitExclusiveLock_ = false;
      return true;
    }

    public static Task WaitFor_A(Func<bool> condition) => HAsyncAwait.WaitFor_A(PollInterval, condition);
    
    //
    // Exclusive operation verification:
    //
    public static void VerifyExclusiveActive() { if(!HasExclusiveOperation) throw new InvalidOperationException("Exclusive asynchronous operation is unexpectedly inactive (at all apartmet levels)."); }
    public static void VerifyExclusiveNotActive()
    {
      for(int level = 0; level < ExclusiveLevelCount; level++)
        if(HasExclusiveOperationAt(level)) throw HInvOpExceptionCreator.Create("Exclusive asynchronous operation is unexpectedly active (at apartmet-level {0}).", level);
    }
    public static void VerifyExclusiveActiveAt(int level) => StrictExclusiveContextAt(level);
    /// <summary>
    /// Unlike the other level checks, a level outside 0..4 is silently treated as not active here
    /// instead of throwing.
    /// </summary>
    public static void VerifyExclusiveNotActiveAt(int level) { if(level.IsBetween(0, ExclusiveLevelCount - 1) && HasExclusiveOperationAt(level)) throw HInvOpExceptionCreator.Create("Exclusive asynchronous operation at apartmet-level {0} is unexpectedly active.", level); }
    
  #endregion
  //
  // Tracing:
  //
  #region ...

    [Conditional("DEBUG")]
    private static void PrintMethodTitle(TraceParameters tp) => Trace(tp.TraceOptions, "=== {0}[{1}] {2}: ===", LevelNumOrEmpty(tp.Level), tp.Type.Name, tp.MethodNameOrSignature);
    /// <summary>
    /// All print helpers are Conditional("DEBUG"), so their calls and argument evaluation vanish in
    /// other builds.
    /// </summary>
    [Conditional("DEBUG")]
    private static void PrintOuterMethodOut(TraceParameters tp) => Trace(tp.TraceOptions, "<== {0}[{1}] {2}", LevelNumOrEmpty(tp.Level), tp.Type.Name, tp.MethodNameOrSignature);
    [Conditional("DEBUG")]
    private static void PrintShallowTitle(TraceParameters tp) => Trace(tp.TraceOptions, "--- {0}[{1}] {2}: ---", LevelNumOrEmpty(tp.Level), tp.Type.Name, tp.MethodNameOrSignature);
    [Conditional("DEBUG")]
    private static void PrintShallowOut(TraceParameters tp) => Trace(tp.TraceOptions, "<-- {0}[{1}] {2}", LevelNumOrEmpty(tp.Level), tp.Type.Name, tp.MethodNameOrSignature);
    /// <summary>
    /// The "+n" mark is visible depth minus one: the third nested traced call at a level prints
    /// "+2".
    /// </summary>
    [Conditional("DEBUG")]
    private static void PrintInnerMethodIn(TraceParameters tp) => Trace(tp.TraceOptions, "--> {0}[{1}:+{2}] {3}", LevelNumOrEmpty(tp.Level), tp.Type.Name, _ExclusiveLevels_[tp.Level].SyncEntryCount_Visible - 1, tp.MethodNameOrSignature);
    [Conditional("DEBUG")]
    private static void PrintInnerMethodOut(TraceParameters tp) => Trace(tp.TraceOptions, "<-- {0}[{1}:+{2}] {3}", LevelNumOrEmpty(tp.Level), tp.Type.Name, _ExclusiveLevels_[tp.Level].SyncEntryCount_Visible - 1, tp.MethodNameOrSignature);

    /// <summary>
    /// Async counterparts of the shallow in and out lines, using "~~&gt;" and "&lt;~~" so they
    /// stand apart from the synchronous markers.
    /// </summary>
    [Conditional("DEBUG")]
    private static void PrintAsyncShallowIn(TraceParameters tp) => Trace(tp.TraceOptions, "~~> {0}[{1}] {2}", LevelNumOrEmpty(tp.Level), tp.Type.Name, tp.MethodNameOrSignature);
    [Conditional("DEBUG")]
    private static void PrintAsyncShallowOut(TraceParameters tp) => Trace(tp.TraceOptions, "<~~ {0}[{1}] {2}", LevelNumOrEmpty(tp.Level), tp.Type.Name, tp.MethodNameOrSignature);

    /// <summary>
    /// Immutable bundle of what every trace line needs, built once per invocation in DoBaseDo.
    /// </summary>
    private class TraceParameters
    {
      public readonly UFuncTraceOptions TraceOptions;
      public readonly int Level;
      public readonly Type Type;
      public readonly string MethodNameOrSignature;

      public TraceParameters(UFuncTraceOptions traceOptions, int level, Type type, string methodNameOrSignature)
      {
        TraceOptions = traceOptions;
        Level = level;
        Type = type;
        MethodNameOrSignature = methodNameOrSignature;
      }
    }

    /// <summary>
    /// Level 0 adds nothing to trace lines; a higher level adds its Roman-numeral form from
    /// HRomanNumerals followed by ": ".
    /// </summary>
    private static string LevelNumOrEmpty(int level) => level > 0 ? HRomanNumerals.Format(level, true) + ": " : "";

    [Conditional("DEBUG")]
    private static void Trace(UFuncTraceOptions traceOptions, string message)
    {
      if(!NoTrace(traceOptions)) UDebugConsole.Print(message);
    }
    /// <summary>
    /// Formatting happens only when tracing is on, so disabled calls skip HString.FormatAsText.
    /// </summary>
    [Conditional("DEBUG")]
    private static void Trace(UFuncTraceOptions traceOptions, string messageFmt, params object[] args)
    {
      if(!NoTrace(traceOptions)) Trace(traceOptions, HString.FormatAsText(messageFmt, args));
    }
    /// <summary>
    /// The NoTrace flag silences every trace for the call, including rejection and interception
    /// messages.
    /// </summary>
    private static bool NoTrace(UFuncTraceOptions traceOptions) => (traceOptions & UFuncTraceOptions.NoTrace) != 0;
    private static bool TraceFuncExit(UFuncTraceOptions traceOptions) => (traceOptions & UFuncTraceOptions.TraceFuncExit) != 0;

  #endregion
  #region ...

    /// <summary>
    /// A null method name is replaced by "???" before UInputBlocking.CheckBlocking sees it.
    /// </summary>
    private static bool CheckBlocking(Type type, string methodNameOrSignature) => UInputBlocking.CheckBlocking(type, methodNameOrSignature ?? "???");
    private static bool CheckBlocking(ComponentBase component, string methodNameOrSignature) => UInputBlocking.CheckBlocking(component.GetType(), methodNameOrSignature ?? "???");
    private static bool CheckBlocking([HRequired] MethodBase method) => UInputBlocking.CheckBlocking(method);

    /// <summary>
    /// Callable from JavaScript through Blazor interop, so the page can cancel the current
    /// exclusive operation the same way an escape request does, without setting the escape flag.
    /// </summary>
    [JSInvokable]
    public static void wasm_CancelPendingOperation() => CancelExclusiveOperation();

  #endregion
  }
}
