using System;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Reflection;
using CommonHelpers.WASM;

namespace BookRegistry.Client
{
  /// <summary>
  /// Provides public access to "UCircuit.<XOp>"-methods and "UBusyState"-component,
  /// where "<XOp>" is "ExclusiveOperation" or "XOp", which is currently associated with circuit ("Xxx.razor").
  /// </summary>
  /// <remarks>
  /// If it is not stated otherwise in documentation of a member, the members should be called
  /// under exclusive synchronization context ("UApplication.InvokeAsExclusive_A") or, alternatively,
  /// exclusive activity should be performed inside "ForeOperation" and "ExclusiveLock" scopes.
  /// </remarks>
  static class Exclusive
  {
    /// <summary>
    /// "true" if an exclusive operation ("XOp") has been assigned to circuit.
    /// </summary>
    public static bool HasOperation => TELRENEX.UCircuit.HasExclusiveOperation;
    /// <summary>
    /// If it is "true" then it indicates direct or deferred circumstance of abandonment or cancellation
    /// of exclusive operation ("XOp").
    /// </summary>
    public static bool WasAbandonedOrCancelled => TELRENEX.UCircuit.WasXOpAbandonedOrCancelled;
    /// <summary>
    /// "true" if explicit exclusive lock is set. Exclusive operation which starts under "HasExplicitLock == true"
    /// guarantees to run without interlocution in form of abandonment or cancellation. Explicit lock
    /// should be reset explicitly ("ResetExplicitLock")  by the circumstance that the proper operation was
    /// finished without any abandonment or cancellation. If there is a circumstance of operation abandonment,
    /// cancellation or neutralization by inner or outside exception then "Xxx.razor.cs" (or, alternatively,
    /// "base.CircuitPittingOut") calls "UCircuit.ExclusiveLockPittingOut" method, which resets the explicit
    /// lock in "true"-state automatically.
    /// </summary>
    public static bool HasExplicitLock => TELRENEX.UCircuit.HasExplicitExclusiveLock;


    /// <summary>
    /// Verifies presence of "ExclusiveOperation" in circuit at the given level.
    /// </summary>
    public static bool HasOperationAt(int level) => TELRENEX.UCircuit.HasExclusiveOperationAt(level);

    /// <summary>
    /// Sets "Exclusive-Cancellation" and tracks requirement of its resetting.
    /// </summary>
    public static void SetCancellation(CancellationTokenSource source) => TELRENEX.UCircuit.SetExclusiveCancellation(source);
    /// <summary>
    /// Performs requested cancellation of exclusive operation.
    /// </summary>
    public static bool CancelOperation() => TELRENEX.UCircuit.CancelExclusiveOperation();
    /// <summary>
    /// Waits for exclusive operation ("ExclusiveOperation").
    /// </summary>
    /// <returns>"false" if the operation was pre-canceled or cancellation request was checked while waiting.
    /// Otherwise, "true".</returns>
    public static async Task<bool> WaitOperation_A()
    {
      // The wait itself never throws for cancellation here; the escape flag is read afterwards, so
      // a pre-cancelled operation still waits and then reports false.
      await TELRENEX.UCircuit.WaitExclusiveOperation_A();
      // Checked after the await because cancellation can be requested while waiting; callers that
      // need an exception use ESC_WaitOperation_A instead.
      return !TELRENEX.UCircuit.IsEscapeRequested;
    }
    /// <summary>
    /// Throws ESC-exception for pre-canceled operation and returns normally after
    /// completion of exclusive operation ("ExclusiveOperation") if it is finished without cancellation.
    /// Has to be used instead of "UCircuit.WaitExclusiveOperation_A()" for right ESC-exception creation.
    /// </summary>
    public static async Task ESC_WaitOperation_A()
    {
      // Waiting comes first so the ESC check sees any cancellation raised during the wait, not
      // only a pre-cancellation.
      await TELRENEX.UCircuit.WaitExclusiveOperation_A();
      // Passes this type and method name so the ESC-exception identifies this wrapper as its
      // origin.
      TELRENEX.UCircuit.ESC_Check(typeof(Exclusive), nameof(ESC_WaitOperation_A));
    }
    /// <summary>
    /// Throws ESC-exception for pre-canceled operation and returns normally after
    /// completion of exclusive operation ("ExclusiveOperation") if it is finished without cancellation
    /// and if there are no any other simultaneous callers for waiting with lower level.
    /// Has to be used tandem with "ESC_WaitOperation_A()" method.
    /// </summary>
    public static Task ESC_WaitInterception(int level, Type methodType, [CallerMemberName][HRequired] string methodNameOrSignature = null) => TELRENEX.UCircuit.ESC_WaitExclusiveInterception(level, methodType.Name, methodNameOrSignature);
    /// <summary>
    /// Throws ESC-exception for pre-canceled operation and returns normally after
    /// completion of exclusive operation ("ExclusiveOperation") if it is finished without cancellation
    /// and if there are no any other simultaneous callers for waiting with lower level.
    /// Has to be used tandem with "ESC_WaitOperation_A()" method.
    /// </summary>
    public static Task ESC_WaitInterception(int level, string methodTypeName, [CallerMemberName][HRequired] string methodNameOrSignature = null) => TELRENEX.UCircuit.ESC_WaitExclusiveInterception(level, methodTypeName, methodNameOrSignature);
    /// <summary>
    /// Throws ESC-exception for pre-canceled operation and returns normally after
    /// completion of exclusive operation ("ExclusiveOperation") if it is finished without cancellation
    /// and if there are no any other simultaneous callers for waiting with lower level.
    /// Has to be used tandem with "ESC_WaitOperation_A()" method.
    /// </summary>
    public static Task ESC_WaitInterception(int level, MethodBase method) => TELRENEX.UCircuit.ESC_WaitExclusiveInterception(level, method);
  }
}
