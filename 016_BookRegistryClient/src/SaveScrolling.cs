/*
 * Disposable holder of a saved scrolling state, kept in a static list while active. Neutralize
 * marks it inactive, so disposal no longer removes it from the list.
 */
using TELRENEX;
using CommonHelpers.WASM;
using System.Collections.Generic;

namespace BookRegistry.Client
{
   #region - Save Scrolling

   [HSyncOnlyDisposable]
   class SaveScrolling : HDisposable
   {
      public bool IsActiveInstance { get; private set; }

      /// <summary>
      /// Initialized to null despite the non-nullable type, so it holds nothing until a value is
      /// set.
      /// </summary>
      public USaveScrolling SavedScrolling { get; private set; } = null!;

      public void Neutralize() => IsActiveInstance = false;


      readonly static List<SaveScrolling> _activeInstances = new List<SaveScrolling>();

      protected override void OnDispose( bool synchronous )
      {
         if ( IsActiveInstance )
            _activeInstances.Remove( this );
      }
   }
   #endregion
}
