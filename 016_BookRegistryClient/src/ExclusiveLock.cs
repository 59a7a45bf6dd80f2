/*
 * Disposable lock token whose live instances are kept in a static list with a name;
 * NeutralizeInstances marks each one inactive and empties the list.
 */
using TELRENEX;
using CommonHelpers.WASM;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace BookRegistry.Client
{
   #region - Exclusive Lock

   [HSyncOnlyDisposable]
   class ExclusiveLock : HDisposable
   {
      public bool IsActiveInstance { get; private set; }

      public void Neutralize() => IsActiveInstance = false;

      readonly static List<(ExclusiveLock lockObject, string name)> _activeInstances = new List<(ExclusiveLock lockObject, string name)>();

      public static bool SetExplicit() => UIndeterminateFutureCallback<ExclusiveLock>.Invoke();
      public static bool ResetExplicit() => UIndeterminateFutureCallback.Invoke();
      public static void NeutralizeInstances()
      {
         foreach ( var activeInstance in _activeInstances.ToArray() )
            activeInstance.lockObject.IsActiveInstance = false;

         _activeInstances.Clear();
      }

      /// <summary>
      /// An active instance removes its own entry. Single throws when the list holds no entry or
      /// more than one entry for this object, so each active lock must appear exactly once.
      /// </summary>
      protected override void OnDispose( bool synchronous )
      {
         if ( IsActiveInstance )
            _activeInstances.Remove( _activeInstances.Single( i => i.lockObject == this ) );
      }
   }
   #endregion
}
