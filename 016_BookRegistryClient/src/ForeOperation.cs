using CommonHelpers.WASM;
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using System.Linq;

namespace BookRegistry.Client
{
   [HSyncOnlyDisposable]
   partial class ForeOperation : HDisposable
   {
      public bool IsActiveInstance { get; private set; }

      public static bool IsOpen { get; private set; }
      public static bool IsActive { get; private set; }
      /// <summary>
      /// Null means no foreground operation; HasOperation and the wait loops test exactly this.
      /// </summary>
      public static string OperationText { get; private set; } = null!;

      public static bool IsInReset { get; private set; } = false;


      public bool SaveFocus { set; get; }
      public ElementReference? SaveFocusElement { set; get; }

      /// <summary>
      /// Stores the value only on the active instance but always returns the requested value.
      /// </summary>
      public bool SetSaveFocus( bool value = true, bool withSelectRestoring = false ) => IsActiveInstance ? (SaveFocus = value) : value;
      public bool SetSaveFocus( AComponent control, bool withSelectRestoring = false )
      {
         SaveFocus = control.Layout.CurrentPage!.SaveFocus( control, withSelectRestoring );

         return SaveFocus;
      }

      public bool SetSaveFocusElement( ElementReference? value, bool withSelectRestoring = false )
      {
         if ( IsActiveInstance )
            SaveFocusElement = value;

         return value != null;
      }

      /// <summary>
      /// An active operation shows "Text ...". An inactive one shows "Text." and no text gives "".
      /// For example, "Saving" shows as "Saving ..." while active and "Saving." after deactivation.
      /// </summary>
      public static string Text => IsActive ? (OperationText + " ...") : (OperationText == null ? "" : OperationText + ".");

      public static void SetText( string operationText ) => SetText( allowCancellation: true, operationText );
      /// <summary>
      /// allowCancellation is dropped, and the text is still passed through string.Format with no
      /// arguments, so braces in it must be escaped.
      /// </summary>
      public static void SetText( bool allowCancellation, string operationText ) => SetText( operationText, new object[0] );

      public static void SetText( string operationTextFmt, params object[] parameters ) => SetText( allowCancellation: true, operationTextFmt, parameters );
      public static void SetText( bool allowCancellation, string operationTextFmt, params object[] parameters )
      {
         OperationText = string.Format( operationTextFmt, parameters );

         // Setting text always marks the operation active, whether or not it is open.
         IsActive = true;
      }


      public static void NotifyOpAbandoned( bool resetBusyState = true )
      {
         if ( IsOpen )
         {
            Deactivate();

            if ( resetBusyState )
               APageComponent.CurrentPage?.SetBusyState( false );
         }
      }

      /// <summary>
      /// Clears the text and the active flag only when open. Always returns false so it can be used
      /// as a return value.
      /// </summary>
      public static bool Deactivate()
      {
         if ( IsOpen )
         {
            OperationText = null!;

            IsActive = false;
         }

         return false;
      }

      public static bool WasAbandoned_Notify_Deactivate()
      {
         NotifyOpAbandoned( resetBusyState: true );

         // Returns whether a reset is in progress, not whether anything was abandoned.
         return IsInReset;
      }

      public static bool WasAbandoned_Notify_Deactivate( SimpleSIR simpleResult )
      {
         bool wasAbandoned = false; ;

         if ( simpleResult.WasAbandoned )
         {
            ForeOperation.NotifyOpAbandoned();
            wasAbandoned = true;
         }
         else if ( simpleResult.SomethingWentWrong )
            ForeOperation.Deactivate();

         return wasAbandoned;
      }


      /// <summary>Use a return statement for readability; when method returns, dispose ForeOperation.\n The method assumes that exclusion is ensured/not an issue, so it resets the busystate and clears foreground operation.</summary>
      public static string SetOperationFailure() => OperationFailure( resetBusyState: true, errorMessage: "Operation failed; error details unavailable." );

      /// <summary>Use a return statement for readability; when method returns, dispose ForeOperation.\n The method assumes that exclusion is ensured/not an issue, so it resets the busystate and clears foreground operation.</summary>
      public static string SetOperationFailure( string errorMessage ) => OperationFailure( resetBusyState: true, errorMessage );

      /// <summary>Use a return statement for readability; when method returns, dispose ForeOperation.\n The method assumes that exclusion is ensured/not an issue, so it resets the busystate and clears foreground operation.</summary>
      public static string SetOperationFailure( SimpleSIR simpleResult ) => OperationFailure( resetBusyState: true, simpleResult.ErrorMessage! );

      /// <summary>Use a return statement for readability; when method returns, dispose ForeOperation.</summary>
      [HReturnsNull]
      public static string ResetOperationFailure() => OperationFailure( resetBusyState: true, errorMessage: null! );

      /// <summary>Use a return statement for readability; when method returns, dispose ForeOperation.\n The method assumes that exclusion is ensured/not an issue, so it resets the busystate and clears foreground operation.</summary>
      public static string SetOpFailure_UnexpectedResponse()
      {
         return OperationFailure( resetBusyState: true, "Communication Error", "Server did not provide a valid/expected response." );
      }

      /// <summary>Use a return statement for readability; when method returns, dispose ForeOperation.\n The method assumes that exclusion is ensured/not an issue, so it resets the busystate and clears foreground operation.</summary>
      public static string SetOpFailure_UnexpectedResponse( string? additionalMessage = null )
      {
         if ( additionalMessage == null )
            return SetOpFailure_UnexpectedResponse();
         else
            return OperationFailure( resetBusyState: true, "Communication Error", "Server did not provide a valid/expected response.\n\n" + additionalMessage );
      }


      /// <summary>
      /// The type argument is passed as null and ignored; only the message is returned.
      /// </summary>
      static string OperationFailure( bool resetBusyState, string errorMessage ) => OperationFailure( resetBusyState, type: null!, message: errorMessage );
      static string OperationFailure( bool resetBusyState, string type, string message )
      {
         // Any failure ends a reset before abandoning the operation, so later waits see it as a
         // normal state again.
         IsInReset = false;

         NotifyOpAbandoned( resetBusyState );

         return message;
      }

      /// <summary>Must be used before any ForeOperation constructors are called, else canceling focus will be attempted.</summary>
      public static void CancelRestoreFocus()
      {
         foreach ( var operation in _activeInstances.ToArray() )
            operation.SaveFocus = false;
      }

      public static void SetIsInReset( bool value = true ) => IsInReset = value;

      /// <summary>
      /// Debug-only check: an operation text is allowed only with a live active instance or during
      /// a reset.
      /// </summary>
      public static void VerifyAccess() => System.Diagnostics.Debug.Assert( ( OperationText == null ) || _activeInstance?.IsActiveInstance == true || IsInReset );


      static ForeOperation? _activeInstance = null;
      readonly static List<ForeOperation> _activeInstances = new List<ForeOperation>();

      protected override void OnDispose( bool synchronous )
      {
         if ( IsActiveInstance )
         {
            _activeInstances.Remove( this );
            _activeInstance = null;
         }
      }


      private partial class SaveFocusParams
      {
         public bool SaveFocus { get; private set; }
         public ElementReference? Element { get; private set; }
      }
   }
}
