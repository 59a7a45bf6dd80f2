using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using CommonHelpers.WASM;


namespace TELRENEX
{

    /// <summary>
    /// Disables all user-input until the UIManager is notified. In the client, we can only do this with javascript. Is called by the TaskManager and should
    /// not be used by processes. This is a caricature of server version and the disabling of user input in the client is only superficially comparable.
    /// </summary>
    [HSyncOnlyDisposable]
    public class UInputBlocking : HDisposable
    {
      // === INITIALIZE =============================================================================
      static readonly List<UInputBlocking> _Instances_ = new List<UInputBlocking>();
      public bool WasBlocked { get; } // Was already blocked when instantiated.
      public bool UseWaitingCursorInCompletion { get; }
      public bool IsNeutralized { get; private set; }
      public static bool IsBlocked { get; private set; }

      public UInputBlocking() : this(false, true) { }

      public UInputBlocking(bool useWaitingCursor) : this(useWaitingCursor, true) { }

      public UInputBlocking(bool useWaitingCursor, bool useWaitingCursorInCompletion)
      {
        UseWaitingCursorInCompletion = useWaitingCursorInCompletion;
        // Captured before Block so disposal restores the state found here: an outer block survives
        // the end of a nested one.
        WasBlocked = IsBlocked;
        Block(useWaitingCursor);
        ValidateDisposable();
        // Registered only after blocking and validation succeed, so NeutralizeInstances reaches
        // just the instances that actually blocked.
        _Instances_.Add(this);
      }



      // === METHODS ================================================================================

      /// <summary>
      /// Sometimes we should neutralize a blocking when we know that it will no allow processing when
      /// normally it would.
      /// </summary>
      public void Neutralize() => IsNeutralized = true;


      /// <summary>
      /// Checks 1) if blocking is possible in a certain method and 2) if blocking is already in force.
      /// Useable without having an instance.
      /// </summary>
      public static bool CheckBlocking(Type type, string methodNameOrSignature)
      {
        // During a fatal error blocking is always refused, before the blocked state is even
        // examined.
        if (UFatalBreakdown.IsInFatalError) return false;
        if (IsBlocked)
        {
            UDebugConsole.Print("Blocking rejection (allready blocked) in: [{0}] {1}", type.Name, methodNameOrSignature);
            return false;
        }
        return true;
      }


      /// <summary>
      /// Checks if blocking is possible in a certain method.
      /// Useable without having an instance.
      /// </summary>
      public static bool CheckBlocking([HRequired] MethodBase method)
        => CheckBlocking(NotNullInterpreter_BRATADEX.NN(HArgChecking.NN(method).DeclaringType), method.Name);



      /// <summary>
      /// Normally, blocking should not be called from a process. Only from a subroutine which without concrete instance
      /// can be disabled by the low-level authority.
      /// </summary>
      public static bool Block() => Block(false);


      /// <summary>
      /// Normally, blocking should not be called from a process. Only from a subroutine which without instance
      /// can be disabled by the low-level authority.
      /// </summary>
      public static bool Block(bool useWaitingCursor)
      {
        bool wasBlocked = IsBlocked;
        UJS.Invoke("InputBlocking_Block", true, useWaitingCursor);
        IsBlocked = true;
        // True only for the call that moved from unblocked to blocked; repeated calls still invoke
        // the script but return false.
        return !wasBlocked;
        
      }

      /// <summary>
      /// Normally, unblocking should not be called from a process. Only from a subroutine which without concrete instance
      /// can be disabled by the low-level authority.
      /// </summary>
      public static bool Unblock() => Unblock(true);


      /// <summary>
      /// Normally, unblocking should not be called from a process. Only from a subroutine which without concrete instance
      /// can be disabled by the low-level authority.
      /// </summary>
      public static bool Unblock(bool useWaitingCursor)
      {
        bool wasBlocked = IsBlocked;
        UJS.Invoke("InputBlocking_Unblock", useWaitingCursor);
        IsBlocked = false;
        // Returns whether input had been blocked; the script is invoked even when it was not.
        return wasBlocked;
      }





      /// <summary>
      /// Polls every 100 ms; never completes if nothing clears IsBlocked.
      /// </summary>
      public static async Task WaitUnblocked_A() { while (IsBlocked) await Task.Delay(UCircuit.PollInterval); }
      /// <summary>
      /// Sometimes we should neutralize a blocking when we know that it will no allow processing when
      /// normally it would.
      /// </summary>
      public static void NeutralizeInstances()
      {
        // After this, every pending instance disposes without touching the blocked state.
        foreach (var instance in _Instances_) instance.Neutralize();
        _Instances_.Clear();
      }

      /// <summary>
      /// Sometimes we should neutralize a blocking when we know that it will no allow processing when
      /// normally it would.
      /// </summary>
      public static void NeutralizeResetToInitial()
      {
        NeutralizeInstances();
        // Marks input as unblocked, the initial state, without invoking the script.
        IsBlocked = false;
      }


      /// <summary>
      /// Throws when IsBlocked is false.
      /// </summary>
      public static void VerifyBlocked() { if (!IsBlocked) throw new ArgumentException("User input is unexpectedly not in blocked state."); }


      public static void VerifyNotBlocked() { if (IsBlocked ) throw new ArgumentException("User input is unexpectedly in blocked state."); }





      protected override void OnDispose(bool synchronous)
      {
        // Removed first so a disposed instance is never neutralized later by NeutralizeInstances.
        _Instances_.Remove(this);
        // A neutralized instance, or an escape requested on the circuit, skips the restore and
        // leaves the current blocked state as it is.
        if (!IsNeutralized && !UCircuit.IsEscapeRequested)
          if (WasBlocked) Block(UseWaitingCursorInCompletion);
          else Unblock(UseWaitingCursorInCompletion);
      }


    }



}
