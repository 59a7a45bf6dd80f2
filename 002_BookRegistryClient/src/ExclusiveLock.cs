using System;
using System.Collections.Generic;
using CommonHelpers.WASM;

namespace BookRegistry.Client
{
  /// <summary>
  /// IDisposable object tracking explicit exclusive locking. Disposing resets explicit lock
  /// if instance has not been neutralized by exception or explicitly.
  /// </summary>
  [HSyncOnlyDisposable]
  class ExclusiveLock : HDisposable
  {
    /// <summary>
    /// Set only by Neutralize; once true, disposal leaves the explicit lock set and it has to be
    /// reset by hand.
    /// </summary>
    bool _IsNeutralized_;

    /// <summary>
    /// "true" if this instance is not disposed and has not been neutralized by exception or explicitly.
    /// </summary>
    public bool IsActiveInstance => IsValidDisposable && !_IsNeutralized_;

    /// <summary>
    /// Sets explicit exclusive lock and creates tracking IDisposable object.
    /// </summary>
    public ExclusiveLock()
    {
      // The lock is set before the instance is registered, so a failure in validation leaves the
      // lock set with no instance tracking it.
      SetExplicit();
      ValidateDisposable();
      // Registration lets NeutralizeInstances reach every lock ever created; instances stay in the
      // list after disposal until NeutralizeInstances clears it.
      _Instances_.Add(this);
    }
    /// <summary>
    /// Prevents resetting of explicit lock at the moment when object is disposed.
    /// Explicit locking should be reset explicitly.
    /// </summary>
    public void Neutralize() => _IsNeutralized_ = true;
    /// <summary>
    /// Sets explicit exclusive lock and returns "TELRENEX.UCircuit.HasExplicitExclusiveLock"-value after that.
    /// </summary>
    public static bool SetExplicit() => TELRENEX.UCircuit.SetExplicitExclusiveLock();
    /// <summary>
    /// Resets explicit exclusive lock and returns "TELRENEX.UCircuit.HasExplicitExclusiveLock"-value after that.
    /// </summary>
    public static bool ResetExplicit() => TELRENEX.UCircuit.ResetExplicitExclusiveLock();
    /// <summary>
    /// Neutralizes all managed instances.
    /// </summary>
    public static void NeutralizeInstances()
    {
      // Every listed instance is neutralized, disposed or not, so none of them resets the lock on
      // a later dispose.
      foreach (var item in _Instances_)
        item.Neutralize();
      // Clearing drops the references; locks created afterwards start a new list.
      _Instances_.Clear();
    }
    /// <summary>
    /// Resets explicit exclusive lock if instance has not been neutralized by exception or explicitly
    /// and if the current circumstance is not abandonment or cancellation caused by the actual exception.
    /// </summary>
    protected override void OnDispose(bool synchronous)
    {
      // During an escape the lock stays set, leaving the reset to the pitting-out handling of the
      // circuit.
      if (!_IsNeutralized_ && !TELRENEX.UCircuit.IsEscapeRequested)
        ResetExplicit();
    }

    /// <summary>
    /// Static storage of existing instances.
    /// </summary>
    static readonly List<ExclusiveLock> _Instances_ = new List<ExclusiveLock>();
  }
}
