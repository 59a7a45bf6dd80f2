/*
 * Disposable token kept in a static list; disposing an active instance removes it, and Neutralize
 * marks it inactive so that disposal leaves the list alone.
 */
using CommonHelpers.WASM;
using System.Collections.Generic;

namespace BookRegistry.Client
{
   #region - Save Focus

   [HSyncOnlyDisposable]
   class SaveFocus : HDisposable
   {
      public bool IsActiveInstance { get; private set; }

      public void Neutralize() => IsActiveInstance = false;


      readonly static List<SaveFocus> _activeInstances = new List<SaveFocus>();

      protected override void OnDispose( bool synchronous )
      {
         if ( IsActiveInstance )
            _activeInstances.Remove( this );
      }
   }
   #endregion
}
