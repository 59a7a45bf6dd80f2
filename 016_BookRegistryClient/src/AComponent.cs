/*
 * Static helpers for message boxes, confirmations and request-failure handling sit on an abstract
 * component base, next to virtual hooks for focus, click and reset interop. Every dialog helper
 * ends in the message box of the layout of APageComponent.CurrentPage, so a page must be current
 * when one is called. Request-result helpers first have ForeOperation record the failure, which
 * clears the reset flag and, when an operation is open, deactivates it and clears the busy state;
 * only then do they show the returned text as a server error. Overloads fill in default titles
 * such as "System Message", "Error", "Confirmation" and "Question", and the Fmt variants run
 * string.Format before delegating.
 */
using TELRENEX;
using BookRegistry.Client.Shared;
using Microsoft.AspNetCore.Components;
using System;
using System.Threading.Tasks;

namespace BookRegistry.Client
{
   /// <summary>
   /// Derived components override the virtual members below; every other member is static and needs
   /// no instance.
   /// </summary>
   public abstract class AComponent : UComponentBase
   {
      /// <summary>
      /// Role names; the combined string lists both names separated by a comma with no spaces.
      /// </summary>
      protected const string General_Role = "General";
      protected const string Admin_Role = "Administrator";
      protected const string Authorization_Roles = "Administrator,General";


      /// <summary>
      /// Returns true only when the result was abandoned, after notifying the abandonment; a result
      /// that merely went wrong is deactivated and returns false.
      /// </summary>
      public static bool WasAbandoned_Notify_Deactivate( SimpleSIR simpleResult ) => ForeOperation.WasAbandoned_Notify_Deactivate( simpleResult );

      /// <summary>
      /// Returns false without any UI when the request is done. Otherwise it records the failure,
      /// shows it as a server error and returns true, so a caller can stop with a single check.
      /// </summary>
      public static async Task<bool> ESC_HasRequestError_ShowError_A( SimpleSIR simpleResult )
      {
         if ( simpleResult.IsDone )
            return false;

         // Returns the result's error message after clearing the reset flag and, if an operation
         // is open, deactivating it and clearing the busy state.
         string message = ForeOperation.SetOperationFailure( simpleResult );

         await ESC_ShowServerError_A( message );

         return true;
      }

      /// <summary>
      /// This is an explicit parameterless overload: a call with no arguments binds here rather
      /// than to the optional-parameter form, and it forwards null.
      /// </summary>
      public static Task<string> ESC_SetOpFailureShowError_UnexpectedResponse_A()
      {
         return ESC_SetOpFailureShowError_UnexpectedResponse_A( null );
      }

      /// <summary>
      /// A null additional message yields only the standard unexpected-response text; otherwise
      /// that text is followed by a blank line and the extra message. The shown text is also
      /// returned to the caller.
      /// </summary>
      public static async Task<string> ESC_SetOpFailureShowError_UnexpectedResponse_A( string additionalMessage = null )
      {
         string message = ForeOperation.SetOpFailure_UnexpectedResponse( additionalMessage );

         await ESC_ShowServerError_A( message );

         return message;
      }


      /// <summary>
      /// Element handles a derived component can expose; null means none. The page passes
      /// MainElement to the ScrollToTop script when it loads under an address containing "/Pages/".
      /// </summary>
      public virtual ElementReference? MainElement => null;
      public virtual ElementReference? AdditionalElement => null;
      public virtual ElementReference? AdditionalElement_2 => null;
      public virtual ElementReference? AdditionalElement_3 => null;

      /// <summary>
      /// Defaults for components with no focusable or disable-able content.
      /// </summary>
      public virtual bool IsEnabled => true;
      public virtual bool ContainsFocus => false;

      public virtual string Interop_ErrorMessage
      {
         get
         {
            // In reset the result is null. When the operation is open and active, Text already
            // ends in " ..." while active, so an operation text "Saving" gives "Saving ....". When
            // it is open but inactive, a fixed busy message is returned, and when nothing is open
            // the result is null.
            string message = ForeOperation.IsInReset ? null : ForeOperation.IsOpen ? ForeOperation.IsActive ? (ForeOperation.Text + ".") : "Another operation is already ongoing..." : null;

            return message;
         }
      }


      /// <summary>
      /// Backing field for the outer reset control. It stays null until a container assigns it, and
      /// the page's SaveFocus dereferences it without a check.
      /// </summary>
      BookRegistry.Client.Shared.AResetControl _Interop_OuterResetControl = null;

      public virtual BookRegistry.Client.Shared.AResetControl Interop_OuterResetControl
      {
         get => _Interop_OuterResetControl;
         set => _Interop_OuterResetControl = value;
      }

      BookRegistry.Client.Shared.AUpResetControl _Interop_OuterUpResetControl = null;

      public virtual BookRegistry.Client.Shared.AUpResetControl Interop_OuterUpResetControl
      {
         get => _Interop_OuterUpResetControl;
         set => _Interop_OuterUpResetControl = value;
      }


      /// <summary>
      /// Both return false when the component did nothing; the page's On_AutoFocus tries deferred
      /// focus only after Interop_Focus returns false.
      /// </summary>
      public virtual bool Interop_Focus() => false;
      public virtual bool Interop_DeferredFocus() => false;

      public virtual bool Interop_Click()
      {
         return false;
      }

      /// <summary>
      /// Forwards to the outer reset control if one is assigned; the base always returns false and
      /// discards that control's result.
      /// </summary>
      public virtual bool Interop_Reset()
      {
         Interop_OuterResetControl?.Interop_Reset();

         return false;
      }

      /// <summary>
      /// Same pattern as Interop_Reset, forwarding to the outer up-reset control.
      /// </summary>
      public virtual bool Interop_UpReset()
      {
         Interop_OuterUpResetControl?.Interop_UpReset();

         return false;
      }


      /// <summary>
      /// Input errors use the title "Invalid Input" with the error image.
      /// </summary>
      public static Task ESC_ShowInputError_A( string message )
      {
         return ESC_ShowError_A( "Invalid Input", message );
      }

      /// <summary>
      /// The error dialog task completes first; then the current page, if one exists, records the
      /// element to refocus.
      /// </summary>
      public static async Task ESC_ShowInputError_A( string message, ElementReference? setFocusElement, bool withSelectFocusing = false )
      {
         await ESC_ShowInputError_A( message );

         APageComponent.CurrentPage?.SaveFocus( setFocusElement, withSelectFocusing );
      }

      /// <summary>
      /// Component variant: the page resolves focus through the component's outer reset control,
      /// which must be assigned.
      /// </summary>
      public static async Task ESC_ShowInputError_A( string message, AComponent setFocusComponent, bool withSelectFocusing = false )
      {
         await ESC_ShowInputError_A( message );

         APageComponent.CurrentPage?.SaveFocus( setFocusComponent, withSelectFocusing );
      }

      public static Task ESC_ShowInputCorrectMsg_A()
      {
         return AComponent.ESC_ShowMessage_A( "Please verify your input and reenter." );
      }

      /// <summary>
      /// Returns true when the control is optional or already valid. Otherwise it shows
      /// "&lt;label&gt; is required.", for example "Title is required.", saves focus on the control
      /// and returns false. Unlike ESC_ShowInputError_A, it dereferences CurrentPage without a null
      /// check.
      /// </summary>
      public static async Task<bool> ESC_CheckInput_A( AComponent control, bool withSelectFocusing = false )
      {
         if ( !control.IsRequired || control.IsValid )
            return true;

         await AComponent.ESC_ShowInputError_A( $"{control.InputLabel} is required." );

         APageComponent.CurrentPage!.SaveFocus( control, withSelectFocusing );

         return false;
      }


      /// <summary>
      /// Information-image message with the default title.
      /// </summary>
      public static Task ESC_ShowMessage_A( string message )
      {
         return ESC_ShowMessage_A( "System Message", message );
      }

      public static Task ESC_ShowMessage_A( string title, string message )
      {
         return APageComponent.CurrentPage!.Layout.MessageBoxInstance.ESC_Show_A( MessageBoxImage.Information, title, message );
      }

      public static Task ESC_ShowExclamation_A( string message )
      {
         return ESC_ShowExclamation_A( "System Message", message );
      }

      public static Task ESC_ShowExclamation_A( string title, string message )
      {
         return APageComponent.CurrentPage!.Layout.MessageBoxInstance.ESC_Show_A( MessageBoxImage.Exclamation, title, message );
      }

      public static Task ESC_ShowCompletion_A( string message )
      {
         return ESC_ShowCompletion_A( "System Message", message );
      }

      public static Task ESC_ShowCompletion_A( string title, string message )
      {
         // Completion messages use the Question image, while the success messages below use
         // Information; the two groups differ only in that image.
         return APageComponent.CurrentPage!.Layout.MessageBoxInstance.ESC_Show_A( MessageBoxImage.Question, title, message );
      }

      public static Task ESC_ShowSuccess_A( string message )
      {
         return ESC_ShowSuccess_A( "System Message", message );
      }

      public static Task ESC_ShowSuccess_A( string title, string message )
      {
         return APageComponent.CurrentPage!.Layout.MessageBoxInstance.ESC_Show_A( MessageBoxImage.Information, title, message );
      }

      public static Task ESC_ShowError_A( string message )
      {
         // The single-argument error overload is titled "Error".
         return APageComponent.CurrentPage!.Layout.MessageBoxInstance.ESC_Show_A( MessageBoxImage.Error, "Error", message );
      }

      public static Task ESC_ShowError_A( string title, string message )
      {
         return APageComponent.CurrentPage!.Layout.MessageBoxInstance.ESC_Show_A( MessageBoxImage.Error, title, message );
      }

      /// <summary>
      /// Exception overloads show e.ToString(), which includes the exception type, message and
      /// stack trace rather than just Message.
      /// </summary>
      public static Task ESC_ShowError_A( Exception e )
      {
         return ESC_ShowError_A( "Error", e.ToString() );
      }

      public static Task ESC_ShowError_A( string title, Exception e )
      {
         return ESC_ShowError_A( title, e.ToString() );
      }

      public static Task ESC_ShowCommunicationError_A( string message )
      {
         return ESC_ShowError_A( "Communication Error", message );
      }

      /// <summary>
      /// Puts a fixed explanation and a blank line before the exception text, then titles it
      /// "Communication Error".
      /// </summary>
      public static Task ESC_ShowCommunicationError_A( Exception error )
      {
         return ESC_ShowCommunicationError_A( "A failure occurred in the process of communicating with the server.\n\n" + error.ToString() );
      }

      public static Task ESC_ShowServerError_A( string message )
      {
         return ESC_ShowError_A( "Server Error", message );
      }

      /// <summary>
      /// Shows the response's own error message when one is set, or a generic recovery hint when it
      /// is null.
      /// </summary>
      public static Task ESC_ShowResponseError_A( GeneralApiResponse response )
      {
         if ( response.ErrorMessage != null )
            return AComponent.ESC_ShowError_A( response.ErrorMessage );
         else
            return AComponent.ESC_ShowError_A( "A general problem occurred, and could not be recovered from.\n\nPossibly shut down/restart your browser." );
      }

      public static Task ESC_ShowRequestError_A( SimpleSIR simpleResult )
      {
         // The error message is taken with a null-forgiving operator, so a null message is passed
         // on as null.
         return ESC_ShowServerError_A( simpleResult.ErrorMessage! );
      }

      /// <summary>
      /// Records an unexpected-response failure, which deactivates an open operation, and shows the
      /// resulting text as a server error.
      /// </summary>
      public static Task ESC_ShowRequestError_Unexpected_A()
      {
         return ESC_ShowServerError_A( ForeOperation.SetOpFailure_UnexpectedResponse() );
      }

      public static Task ESC_ShowRequestError_Unexpected_A( string additionalMessage )
      {
         return ESC_ShowServerError_A( ForeOperation.SetOpFailure_UnexpectedResponse( additionalMessage ) );
      }

      /// <summary>
      /// Confirmation defaults are the Question image and the title "Confirmation".
      /// </summary>
      public static Task<bool> ESC_ConfirmationDialog_A( string text, bool confirmationFocusing = true )
      {
         return ESC_ConfirmationDialog_A( MessageBoxImage.Question, "Confirmation", text, confirmationFocusing );
      }

      public static Task<bool> ESC_ConfirmationDialog_A( string title, string text, bool confirmationFocusing = true )
      {
         return ESC_ConfirmationDialog_A( MessageBoxImage.Question, title, text, confirmationFocusing );
      }

      public static Task<bool> ESC_ConfirmationDialog_A( MessageBoxImage imageType, string title, string text, bool confirmationFocusing = true,
                                                         string? confirmButtonCaption = null, string? cancelButtonCaption = null )
      {
         // Null captions first fall back to the image type's own default captions.
         // ESC_QuestionDialog_A's Yes/No fallbacks apply only if those defaults are null too.
         return ESC_QuestionDialog_A( imageType: imageType, title: title, text: text,
                                      yesButtonCaption: confirmButtonCaption ?? imageType.ConfirmationButtonDefaultCaption,
                                      noButtonCaption: cancelButtonCaption ?? imageType.CancellationButtonDefaultCaption );
      }

      public static Task<bool> ESC_ConfirmationDialog_A( string imagePath, string title, string text, bool confirmationFocusing = true,
                                                         string? confirmButtonCaption = null, string? cancelButtonCaption = null )
      {
         // For a custom image, the helper starts from the None image and attaches the given path.
         return ESC_ConfirmationDialog_A( MessageBoxImage.None.WithPath( imagePath ), title: title, text: text,
                                          confirmationFocusing: confirmationFocusing, confirmButtonCaption: confirmButtonCaption, cancelButtonCaption: cancelButtonCaption );
      }

      /// <summary>
      /// Important confirmations use the ImportantQuestion image and pass confirmationFocusing as
      /// false, unless one of the bool-first overloads below is used.
      /// </summary>
      public static Task<bool> ESC_ImportantConfirmationDialog_A( string text )
      {
         return ESC_ConfirmationDialog_A( MessageBoxImage.ImportantQuestion, "Confirmation", text, confirmationFocusing: false );
      }

      public static Task<bool> ESC_ImportantConfirmationDialog_A( string title, string text )
      {
         return ESC_ConfirmationDialog_A( MessageBoxImage.ImportantQuestion, title, text, confirmationFocusing: false );
      }

      public static Task<bool> ESC_ImportantConfirmationDialog_A( string title, string text, string? confirmButtonCaption = null, string? cancelButtonCaption = null )
      {
         return ESC_ConfirmationDialog_A( MessageBoxImage.ImportantQuestion, title, text, confirmationFocusing: false,
                                          confirmButtonCaption: confirmButtonCaption, cancelButtonCaption: cancelButtonCaption );
      }

      /// <summary>
      /// The leading bool keeps these overloads apart from the (title, text) ones, which take the
      /// same string parameters.
      /// </summary>
      public static Task<bool> ESC_ImportantConfirmationDialog_A( bool confirmationFocusing, string text )
      {
         return ESC_ConfirmationDialog_A( MessageBoxImage.ImportantQuestion, "Confirmation", text, confirmationFocusing );
      }

      public static Task<bool> ESC_ImportantConfirmationDialog_A( bool confirmationFocusing, string title, string text )
      {
         return ESC_ConfirmationDialog_A( MessageBoxImage.ImportantQuestion, title, text, confirmationFocusing );
      }

      public static Task<bool> ESC_ImportantConfirmationDialog_A( bool confirmationFocusing, string title, string text, string? confirmButtonCaption = null,
                                                                  string? cancelButtonCaption = null )
      {
         return ESC_ConfirmationDialog_A( MessageBoxImage.ImportantQuestion, title, text, confirmationFocusing,
                                          confirmButtonCaption: confirmButtonCaption, cancelButtonCaption: cancelButtonCaption );
      }

      public static Task<bool> ESC_QuestionDialog_A( string text )
      {
         return ESC_QuestionDialog_A( MessageBoxImage.Question, "Question", text );
      }

      public static Task<bool> ESC_QuestionDialog_A( string title, string text )
      {
         return ESC_QuestionDialog_A( MessageBoxImage.Question, title, text );
      }

      public static Task<bool> ESC_QuestionDialog_A( MessageBoxImage imageType, string title, string text, string? yesButtonCaption = null,
                                                     string? noButtonCaption = null )
      {
         // The message box task resolves to the user's choice, and unset captions become the
         // assembly's Yes and No strings.
         return APageComponent.CurrentPage!.Layout.MessageBoxInstance
                              .ESC_Show_A( imageType, title, text, yesButtonCaption ?? AssemblyConstInfo.Yes, noButtonCaption ?? AssemblyConstInfo.No );
      }

      public static Task<bool> ESC_QuestionDialog_A( string imagePath, string title, string text, string? yesButtonCaption = null,
                                                     string? noButtonCaption = null )
      {
         return ESC_QuestionDialog_A( MessageBoxImage.None.WithPath( imagePath ), title: title, text: text, yesButtonCaption: yesButtonCaption, noButtonCaption: noButtonCaption );
      }


      /// <summary>
      /// The Fmt variants format first, so ESC_ShowMessageFmt_A("{0} books saved", 3) shows "3
      /// books saved". A placeholder index beyond the parameters throws FormatException before any
      /// dialog opens.
      /// </summary>
      public static Task ESC_ShowMessageFmt_A( string messageFmt, params object[] parameters )
      {
         return ESC_ShowMessage_A( string.Format( messageFmt, parameters ) );
      }

      public static Task ESC_ShowMessageWithTitleFmt_A( string title, string messageFmt, params object[] parameters )
      {
         return ESC_ShowMessage_A( title, string.Format( messageFmt, parameters ) );
      }

      public static Task ESC_ShowExclamationFmt_A( string messageFmt, params object[] parameters )
      {
         return ESC_ShowExclamation_A( string.Format( messageFmt, parameters ) );
      }

      public static Task ESC_ShowExclamationWithTitleFmt_A( string title, string messageFmt, params object[] parameters )
      {
         return ESC_ShowExclamation_A( title, string.Format( messageFmt, parameters ) );
      }

      public static Task ESC_ShowCompletionFmt_A( string messageFmt, params object[] parameters )
      {
         return ESC_ShowCompletion_A( string.Format( messageFmt, parameters ) );
      }

      public static Task ESC_ShowCompletionWithTitleFmt_A( string title, string messageFmt, params object[] parameters )
      {
         return ESC_ShowCompletion_A( title, string.Format( messageFmt, parameters ) );
      }

      public static Task ESC_ShowSuccessFmt_A( string messageFmt, params object[] parameters )
      {
         return ESC_ShowSuccess_A( string.Format( messageFmt, parameters ) );
      }

      public static Task ESC_ShowSuccessWithTitleFmt_A( string title, string messageFmt, params object[] parameters )
      {
         return ESC_ShowSuccess_A( title, string.Format( messageFmt, parameters ) );
      }

      public static Task ESC_ShowErrorFmt_A( string messageFmt, params object[] parameters )
      {
         return ESC_ShowError_A( string.Format( messageFmt, parameters ) );
      }

      public static Task ESC_ShowErrorWithTitleFmt_A( string title, string messageFmt, params object[] parameters )
      {
         return ESC_ShowError_A( title, string.Format( messageFmt, parameters ) );
      }

      public static Task ESC_ShowCommunicationErrorFmt_A( string messageFmt, params object[] parameters )
      {
         return ESC_ShowCommunicationError_A( string.Format( messageFmt, parameters ) );
      }

      public static Task ESC_ShowServerErrorFmt_A( string messageFmt, params object[] parameters )
      {
         return ESC_ShowServerError_A( string.Format( messageFmt, parameters ) );
      }

      public static Task<bool> ESC_ConfirmationDialogFmt_A( string messageFmt, params object[] parameters )
      {
         return ESC_ConfirmationDialog_A( string.Format( messageFmt, parameters ) );
      }

      public static Task<bool> ESC_ConfirmationDialogWithTitleFmt_A( string title, string messageFmt, params object[] parameters )
      {
         return ESC_ConfirmationDialog_A( title, string.Format( messageFmt, parameters ) );
      }

      /// <summary>
      /// confirmationFocusing is passed by name to the (text, confirmationFocusing) overload so it
      /// is not taken as a title.
      /// </summary>
      public static Task<bool> ESC_ConfirmationDialogFmt_A( bool confirmationFocusing, string messageFmt, params object[] parameters )
      {
         return ESC_ConfirmationDialog_A( string.Format( messageFmt, parameters ), confirmationFocusing: confirmationFocusing );
      }

      public static Task<bool> ESC_ConfirmationDialogWithTitleFmt_A( bool confirmationFocusing, string title, string messageFmt, params object[] parameters )
      {
         return ESC_ConfirmationDialog_A( title, string.Format( messageFmt, parameters ), confirmationFocusing: confirmationFocusing );
      }

      public static Task<bool> ESC_ImportantConfirmationDialogFmt_A( string messageFmt, params object[] parameters )
      {
         return ESC_ImportantConfirmationDialog_A( string.Format( messageFmt, parameters ) );
      }

      public static Task<bool> ESC_ImportantConfirmationDialogWithTitleFmt_A( string title, string messageFmt, params object[] parameters )
      {
         return ESC_ImportantConfirmationDialog_A( title, string.Format( messageFmt, parameters ) );
      }

      public static Task<bool> ESC_ImportantConfirmationDialogFmt_A( bool confirmationFocusing, string messageFmt, params object[] parameters )
      {
         return ESC_ImportantConfirmationDialog_A( confirmationFocusing, string.Format( messageFmt, parameters ) );
      }

      public static Task<bool> ESC_ImportantConfirmationDialogWithTitleFmt_A( bool confirmationFocusing, string title, string messageFmt, params object[] parameters )
      {
         return ESC_ImportantConfirmationDialog_A( confirmationFocusing, title, string.Format( messageFmt, parameters ) );
      }

      public static Task<bool> ESC_QuestionDialogFmt_A( string messageFmt, params object[] parameters )
      {
         return ESC_QuestionDialog_A( string.Format( messageFmt, parameters ) );
      }

      public static Task<bool> ESC_QuestionDialogWithTitleFmt_A( string title, string messageFmt, params object[] parameters )
      {
         return ESC_QuestionDialog_A( title, string.Format( messageFmt, parameters ) );
      }
   }
}
