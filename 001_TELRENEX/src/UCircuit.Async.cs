/*
 * Runs an asynchronous circuit body and turns its outcome into a result code: 1 for success, 0 for
 * a rejection, -1 for an escape and -2147483647 for a failure. Arguments, exclusive rejection and
 * the preliminary are checked in that order before anything changes. An exclusive mode then
 * prepares a context, and the body is awaited between the begin and end events. The per-level
 * entry counters in ExclusiveOpLevelData go up before the body and down after the context is
 * closed, and they also choose the form of the trace output.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using CommonHelpers.WASM;

namespace TELRENEX
{
  // The asynchronous body execution of the circuit, the counterpart of DoBaseDo (001 UCircuit.cs).
  public static partial class UCircuit
  {
    /// <summary>
    /// Same result codes as DoBaseDo. A preliminary that returns false rejects the call (0) before
    /// any context is opened. An exclusive call (mode 1, 2 or -1) holds its level for the whole
    /// awaited body and raises ExclusiveBegin/ExclusiveBeginA before it and
    /// ExclusiveEnd/ExclusiveEndA after it. An interception call marks the context it replaces as
    /// intercepted, which ends ESC_WaitExclusiveInterception of its owner. A cancellation of the
    /// exclusive operation that leaves the body as OperationCanceledException counts as an escape.
    /// </summary>
    private static async Task<int> DoBaseDo_A(int exclusive, Type type, ComponentBase component, string methodNameOrSignature, UCircuitExtraParams extraParams, Func<bool> preliminary, Func<Task> bodyA)
    {
      // Argument errors are reported through UBreakdown, not thrown, so the caller gets the
      // failure code -2147483647 in place of an exception.
      try
      {
        HArgChecking.VerifyNotNulls(type, bodyA);
        methodNameOrSignature = HArgChecking.NN(methodNameOrSignature);
      }
      catch(ArgumentException e)
      {
        UBreakdown.ProcessUnhandledException(e);
        return -2147483647;
      }
      int level = extraParams.ExclusiveApartmentLevel;
      // This call sits outside the try blocks, so anything it throws reaches the awaiting caller
      // as a faulted task.
      ExclusiveOpLevelData levelData = GetExclusiveLevelData(level, nameof(extraParams.ExclusiveApartmentLevel));

      UFuncTraceOptions traceOptions = extraParams.TraceOptions;
      TraceParameters tp = new TraceParameters(traceOptions, level, type, methodNameOrSignature);

      try
      {
        // The exclusive rejection is checked before the preliminary, so a call refused for
        // exclusivity never runs its preliminary.
        if(!CheckExclusiveRejection(new ExclusiveRejectionParams(traceOptions, exclusive, level, type, methodNameOrSignature))) return 0;
      }
      catch(Exception e) when(e is ArgumentException || e is InvalidOperationException)
      {
        UBreakdown.ProcessUnhandledException(e);
        return -2147483647;
      }

      if(preliminary != null)
      {
        bool proceed;
        // A preliminary that throws counts as a failure (-2147483647); one that returns false is a
        // plain rejection (0).
        try { proceed = preliminary(); }
        catch(Exception x)
        {
          UBreakdown.ProcessUnhandledException(x);
          return -2147483647;
        }
        if(!proceed) return 0;
      }

      // The context is read before PrepareExclusiveInfo runs, so it names the operation that was
      // active at the level when this call arrived.
      ExclusiveOperationInfo intercepted = exclusive == ExclusiveMode.Interception ? GetExclusiveContextAt(level) : null;
      ExclusiveOperationInfo info = exclusive != ExclusiveMode.NonExclusive ? PrepareExclusiveInfo(exclusive, level, type, component, methodNameOrSignature) : null;
      if(intercepted != null)
      {
        intercepted.Intercepted = true;
        Trace(traceOptions, "Exclusive operation \"{0}.{1}\" was intercepted by: [{2}] {3}.", intercepted.Type.Name, intercepted.MethodNameOrSignature, type.Name, methodNameOrSignature);
      }
      // The trace line is written only when ResetExplicitExclusiveLock reports that a lock was
      // actually cleared.
      if(exclusive == ExclusiveMode.ExclusiveMaster && ResetExplicitExclusiveLock()) Trace(traceOptions, "Explicit exclusive lock was reset by: [{0}] {1} (asynchronous).", type.Name, methodNameOrSignature);

      bool traceCalls = (traceOptions & UFuncTraceOptions.NoTrace) == 0;
      // AsyncEntryCount counts every entry, while the _Visible counters count only traced calls. A
      // first traced call with no visible sync entry goes from 0 to 1 and prints the title; a
      // concurrent second call sees 2 and prints the shallow form.
      levelData.AsyncEntryCount = checked(levelData.AsyncEntryCount + 1);
      if(traceCalls)
      {
        if(++levelData.AsyncEntryCount_Visible > 1 || levelData.SyncEntryCount_Visible > 0) PrintAsyncShallowIn(tp);
        else PrintMethodTitle(tp);
      }

      bool escape = false, exceptionCaught = false;
      try
      {
        if(info != null)
        {
          ExclusiveBegin?.Invoke(component);
          // ToArray takes a snapshot, so handlers that are added or removed during the awaits do
          // not disturb the loop.
          foreach(var handlerA in ExclusiveBeginA.ToArray()) await handlerA(component);
        }
        await bodyA();
      }
      catch(UEscapeException x)
      {
        escape = true;
        UDebugConsole.Print(HException.ComposeChainedMessage(x));
        // Only a UEscapeException sets the global escape request. A cancellation counts as an
        // escape only while WasXOpAbandonedOrCancelled holds; otherwise it falls to the general
        // catch as a failure.
        SetEscapeRequested();
      }
      catch(OperationCanceledException x) when(WasXOpAbandonedOrCancelled)
      {
        escape = true;
        UDebugConsole.Print(HException.ComposeChainedMessage(x));
      }
      catch(Exception x)
      {
        exceptionCaught = true;
        UBreakdown.ProcessUnhandledException(x);
      }

      // The end events fire only when CloseExclusiveOperation returns true. If a handler throws,
      // the call is marked as failed even when the body succeeded.
      if(info != null && CloseExclusiveOperation(info))
      {
        try
        {
          ExclusiveEnd?.Invoke(component);
          foreach(var handlerA in ExclusiveEndA.ToArray()) await handlerA(component);
        }
        catch(Exception x)
        {
          exceptionCaught = true;
          UBreakdown.ProcessUnhandledException(x);
        }
      }

      // These decrements mirror the increments made before the body. A traced call prints the
      // shallow form while other visible entries remain, and the outer end otherwise.
      levelData.AsyncEntryCount = checked(levelData.AsyncEntryCount - 1);
      if(traceCalls)
      {
        levelData.AsyncEntryCount_Visible = checked(levelData.AsyncEntryCount_Visible - 1);
        if(levelData.AsyncEntryCount_Visible > 0 || levelData.SyncEntryCount_Visible > 0) PrintAsyncShallowOut(tp);
        else PrintOuterMethodOut(tp);
      }

      // A caught exception outranks an escape: when the body escaped but an end handler threw, the
      // result is -2147483647, not -1.
      if(exceptionCaught) return -2147483647;
      else if(escape) return -1;
      else return 1;
    } // DoBaseDo_A
  }
}
