/*
 * Factory overloads for ForeOperation that all request focus saving; they differ in the focus
 * target they carry and in how the operation text is given. The target is none, an
 * ElementReference or an AComponent, and the last two are wrapped in SaveFocusParams. Scrolling
 * and source are always passed as null. The text is a plain string, a format string with
 * parameters, or null, and allowCancellation defaults to true.
 */
using CommonHelpers.WASM;
using Microsoft.AspNetCore.Components;

namespace BookRegistry.Client
{
   partial class ForeOperation : HDisposable
   {
      /// <summary>
      /// This overload calls _VerifyAccess itself and constructs directly rather than through
      /// _WithSaveFocus, passing null text and parameters.
      /// </summary>
      public static ForeOperation WithSaveFocus( bool allowCancellation = true )
      {
         _VerifyAccess();
         return new ForeOperation( computedScrolling: null, source: null!, saveFocusParams: null!, allowCancellation, operationTextFmt: null!, parameters: null! );
      }

      public static ForeOperation WithSaveFocus( string operationText ) => _WithSaveFocus( computedScrolling: null, source: null!, saveFocusParams: null!, allowCancellation: true, operationText );

      /// <summary>
      /// With a plain string, the non-params overload above wins; this one binds when format
      /// arguments follow, as in WithSaveFocus("Loading {0}", title).
      /// </summary>
      public static ForeOperation WithSaveFocus( string operationTextFmt, params object[] parameters ) => _WithSaveFocus( computedScrolling: null, source: null!, saveFocusParams: null!, allowCancellation: true, operationTextFmt, parameters );

      public static ForeOperation WithSaveFocus( bool allowCancellation, string operationText ) => _WithSaveFocus( computedScrolling: null, source: null!, saveFocusParams: null!, allowCancellation, operationText );

      public static ForeOperation WithSaveFocus( bool allowCancellation, string operationTextFmt, params object[] parameters ) => _WithSaveFocus( computedScrolling: null, source: null!, saveFocusParams: null!, allowCancellation, operationTextFmt, parameters );

      /// <summary>
      /// A call with only an element binds here rather than to the next overload, because it leaves
      /// no optional parameter to fill in.
      /// </summary>
      public static ForeOperation WithSaveFocus( ElementReference? elementRef ) => _WithSaveFocus( computedScrolling: null, source: null!, new SaveFocusParams( elementRef ), allowCancellation: true, operationText: null! );

      public static ForeOperation WithSaveFocus( ElementReference? elementRef, bool allowCancellation = true ) => _WithSaveFocus( computedScrolling: null, source: null!, new SaveFocusParams( elementRef ), allowCancellation, operationText: null! );

      public static ForeOperation WithSaveFocus( ElementReference? elementRef, string operationText ) => _WithSaveFocus( computedScrolling: null, source: null!, new SaveFocusParams( elementRef ), allowCancellation: true, operationText );

      public static ForeOperation WithSaveFocus( ElementReference? elementRef, string operationTextFmt, params object[] parameters ) => _WithSaveFocus( computedScrolling: null, source: null!, new SaveFocusParams( elementRef ), allowCancellation: true, operationTextFmt, parameters );

      public static ForeOperation WithSaveFocus( ElementReference? elementRef, bool allowCancellation, string operationText ) => _WithSaveFocus( computedScrolling: null, source: null!, new SaveFocusParams( elementRef ), allowCancellation, operationText );

      public static ForeOperation WithSaveFocus( ElementReference? elementRef, bool allowCancellation, string operationTextFmt, params object[] parameters ) => _WithSaveFocus( computedScrolling: null, source: null!, new SaveFocusParams( elementRef ), allowCancellation, operationTextFmt, parameters );

      /// <summary>
      /// With a component target, SaveFocusParams works from the component rather than from a raw
      /// element handle.
      /// </summary>
      public static ForeOperation WithSaveFocus( AComponent control, bool allowCancellation = true ) => _WithSaveFocus( computedScrolling: null, source: null!, new SaveFocusParams( control ), allowCancellation, operationText: null! );

      public static ForeOperation WithSaveFocus( AComponent control, string operationText ) => _WithSaveFocus( computedScrolling: null, source: null!, new SaveFocusParams( control ), allowCancellation: true, operationText );

      /// <summary>
      /// WithSaveFocus(control, "Saving") picks the exact non-params overload above; this one binds
      /// only when parameters follow.
      /// </summary>
      public static ForeOperation WithSaveFocus( AComponent control, string operationTextFmt, params object[] parameters ) => _WithSaveFocus( computedScrolling: null, source: null!, new SaveFocusParams( control ), allowCancellation: true, operationTextFmt, parameters );

      public static ForeOperation WithSaveFocus( AComponent control, bool allowCancellation, string operationText ) => _WithSaveFocus( computedScrolling: null, source: null!, new SaveFocusParams( control ), allowCancellation, operationText );

      public static ForeOperation WithSaveFocus( AComponent control, bool allowCancellation, string operationTextFmt, params object[] parameters ) => _WithSaveFocus( computedScrolling: null, source: null!, new SaveFocusParams( control ), allowCancellation, operationTextFmt, parameters );
   }
}
