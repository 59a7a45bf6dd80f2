/*
 * Gives components a shared set of static helpers that report request results, input errors and
 * questions through the message box held by MainLayout, plus virtual focus, click and reset hooks
 * for derived components to override. Result checks such as ESC_HasRequestError_ShowError_A and
 * ESC_CheckInput_A decide whether anything is shown and return a flag the caller branches on. The
 * dialog helpers forward their arguments to that message box and return its result unchanged.
 * Input-error helpers first await the message and only then move focus, using either a raw element
 * or a component's own focus hook.
 */
using TELRENEX;
using TELRENEX.Fore;
using BookRegistry.Client.Shared;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MsAuth = Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using TELRENEX.ComponentModel.DataAnnotations;
using TELRENEX.Json;

namespace BookRegistry.Client
{
	/// <summary>
	/// Until a derived component overrides them, the element properties here return null and the
	/// bool Interop_ hooks return false, so a caller using the base sees "nothing done".
	/// </summary>
	public abstract class AComponent : UComponentBase
	{
		protected const string General_Role = "General";
		protected const string Admin_Role = "Administrator";
		/// <summary>
		/// Comma-joined list of both role names, reading "Administrator,General"; changing either
		/// constant changes it too.
		/// </summary>
		protected const string Authorization_Roles = Admin_Role + "," + General_Role;

        /// <summary>
        /// Uses the parameterless base constructor, while derived pages go through the protected
        /// one and pass their page flag on.
        /// </summary>
        public AComponent() { }
		protected AComponent(bool isPageComponent) : base(isPageComponent) { }

        /// <summary>
        /// Forwards the check to ForeOperation unchanged; ALayoutComponent has the same forwarder,
        /// so layouts get it without deriving from this class.
        /// </summary>
        public static bool WasAbandoned_Notify_Deactivate(SimpleSIR simpleResult) => ForeOperation.WasAbandoned_Notify_Deactivate(simpleResult);
        public static async Task<bool> ESC_HasRequestError_ShowError_A(SimpleSIR simpleResult)
        {
            // A successful result shows nothing and returns false, so a caller can write "if
            // (await ESC_HasRequestError_ShowError_A(r)) return;" and carry on only on success.
            if (simpleResult.Success) return false;
            await ESC_ShowRequestError_A(simpleResult);
            return true;
        }

        /// <summary>
        /// A call with no argument binds to this form rather than to the one with an optional
        /// parameter; both end up passing null as the additional message.
        /// </summary>
        public static Task<string> ESC_SetOpFailureShowError_UnexpectedResponse_A() => ESC_SetOpFailureShowError_UnexpectedResponse_A(null);
        public static async Task<string> ESC_SetOpFailureShowError_UnexpectedResponse_A(string additionalMessage=null)
        {
            // The failure text is taken from ForeOperation before the dialog is awaited, and that
            // text, not anything from the dialog, is what the method returns.
            string message = ForeOperation.SetOpFailure_UnexpectedResponse(additionalMessage);
            await ESC_ShowRequestError_Unexpected_A(additionalMessage);
            return message;
        }
        
        //====================================================
        // Focusable (general API)
        //====================================================
        /// <summary>
        /// Main element to which focus can be set
        /// via <see cref="Interop_Focus"/> method.
        /// </summary>
        public virtual ElementReference? MainElement => null;

        /// <summary>
        /// Additional element, which could by used by derived class for any purpose,
        /// for example for "Interop_[Un]ContainsFocus" conditions.
        /// </summary>
        public virtual ElementReference? AdditionalElement => null;

        /// <summary>
        /// Additional element, which could by used by derived class for any purpose,
        /// for example for "Interop_[Un]ContainsFocus" conditions.
        /// </summary>
        public virtual ElementReference? AdditionalElement_2 => null;

        /// <summary>
        /// Additional element, which could by used by derived class for any purpose,
        /// for example for "Interop_[Un]ContainsFocus" conditions.
        /// </summary>
        public virtual ElementReference? AdditionalElement_3 => null;

        /// <summary>
        /// True, if the element ot its <see cref="TELRENEX.UHtmlComponentBase.OuterElement"/> is enabled.
        /// See "<see cref="TELRENEX.UHtmlElement.IsEnabled"/>" description for details.
        /// Invokes the "<see cref="TELRENEX.UHtmlElement.IsEnabled"/>" with the <see cref="MainElement"/> as the argument.
        /// </summary>
        public virtual bool IsEnabled => UHtmlElement.IsEnabled(MainElement);
        
        /// <summary>
        /// True, if the element or any of its descendants has focus.
        /// See "<see cref="UHtmlElement.ContainsFocus"/>" description for details.
        /// Invokes the "<see cref="UHtmlElement.ContainsFocus"/>" with the <see cref="MainElement"/> as the argument.
        /// </summary>
        public virtual bool ContainsFocus => UHtmlElement.ContainsFocus(MainElement);

        /// <summary>
        /// Error message if exists, null otherwise.
        /// </summary>
        public virtual string Interop_ErrorMessage => null;

        /// <summary>
        /// External <see cref="BookRegistry.Client.Shared.AResetControl"/>.
        /// Initialized externally after component initialization (the property has no initial value).
        /// </summary>
        public virtual BookRegistry.Client.Shared.AResetControl Interop_OuterResetControl { get => null; set { } }

        /// <summary>
        /// External <see cref="BookRegistry.Client.Shared.AUpResetControl"/>.
        /// Initialized externally after component initialization (the property has no initial value).
        /// </summary>
        public virtual BookRegistry.Client.Shared.AUpResetControl Interop_OuterUpResetControl { get => null; set {  } }

        /// <summary>
        /// Base hooks do nothing and return false; a derived control that overrides Interop_Focus
        /// decides what focusing means for it, and ESC_ShowInputError_A and ESC_CheckInput_A rely
        /// on that override.
        /// </summary>
        public virtual bool Interop_Focus() => false;
        public virtual bool Interop_DeferredFocus() => false;
        public virtual bool Interop_Click() => false;
        public virtual bool Interop_Reset() => false;
        public virtual bool Interop_UpReset() => false;

        /// <summary>
        /// Shows the specified inpur error message,
        /// sets the focus to the specified element without selecting the content if <paramref name="withSelectFocusing"/> is false,
        /// and with it if <paramref name="withSelectFocusing"/> is true.
        /// </summary>
        public static Task ESC_ShowInputError_A(string message) => ESC_ShowError_A("Incorrect input", message);
        /// <summary>
        /// The message is awaited first, so focus moves only once the message task has completed.
        /// </summary>
        public static async Task ESC_ShowInputError_A(string message, ElementReference? setFocusElement, bool withSelectFocusing = false)
        {
            await ESC_ShowInputError_A(message);
            // A null element skips focusing entirely; the else belongs to the inner if, choosing
            // between select-and-focus and plain focus.
            if (setFocusElement.HasValue)
                if (withSelectFocusing) UHtmlElement.FocusSelect(setFocusElement);
                else UHtmlElement.Focus(setFocusElement);
        }

        /// <summary>
        /// Shows the specified inpur error message,
        /// sets the focus to the specified element without selecting the content if <paramref name="withSelectFocusing"/> is false,
        /// and with if <paramref name="withSelectFocusing"/> is true.
        /// </summary>
        public static async Task ESC_ShowInputError_A(string message, AComponent setFocusComponent, bool withSelectFocusing = false)
        {
            await ESC_ShowInputError_A(message);
            // The select path focuses the component's MainElement directly and bypasses its
            // Interop_Focus override, the plain path lets the component focus itself, and a null
            // component only gets the message shown.
            if (setFocusComponent != null)
                if (withSelectFocusing) UHtmlElement.FocusSelect(setFocusComponent.MainElement);
                else setFocusComponent.Interop_Focus();
        }

        /// <summary>
        /// Shows a message that the input is correct.
        /// </summary>
        public static Task ESC_ShowInputCorrectMsg_A() => ESC_ShowMessage_A("Input checking", "The input is correct.\n(No error was detected.)");

        /// <summary>
        /// Сhecks whether there was the "Interop_ErrorMessage" error message:
        /// (a) if not, returns "true",
        /// (b) if yes, shows it and return "false" (after setting focuse and implementing selecting if the cocus is set and "withSelectFocusing" is true).
        /// </summary>
        public static async Task<bool> ESC_CheckInput_A(AComponent control, bool withSelectFocusing = false)
        {
            // A null control yields a null message, so it counts as valid input and true is
            // returned with nothing shown.
            string message = control?.Interop_ErrorMessage;
            if (message == null) return true;
            // Select-focusing goes through the element overload, which shows the message and then
            // selects the MainElement content; otherwise the message is shown and the control's
            // own focus hook runs.
            if (control != null && withSelectFocusing)
                    await ESC_ShowInputError_A(message, control.MainElement, true);
            else
            {
                await ESC_ShowInputError_A(message);
                control?.Interop_Focus();
            }
            // False means the error has been shown and the caller should stop, for example before
            // submitting the input.
            return false;
        }


        //============= MessageBox-related ==================
        static MessageBox MB => MainLayout.MessageBox;
        /// <summary>
        /// Each helper below reads MainLayout.MessageBox afresh through MB on every call, so all of
        /// them need the layout's message box to exist at that moment.
        /// </summary>
        public static Task ESC_ShowMessage_A(string message) => MB.ESC_ShowMessage_A(message);
        public static Task ESC_ShowMessage_A(string title, string message) => MB.ESC_ShowMessage_A(title, message);

        public static Task ESC_ShowExclamation_A(string message) => MB.ESC_ShowExclamation_A(message);
        public static Task ESC_ShowExclamation_A(string title, string message) => MB.ESC_ShowExclamation_A(title, message);

        public static Task ESC_ShowCompletion_A(string message) => MB.ESC_ShowCompletion_A(message);
        public static Task ESC_ShowCompletion_A(string title, string message) => MB.ESC_ShowCompletion_A(title, message);

        public static Task ESC_ShowSuccess_A(string message) => MB.ESC_ShowSuccess_A(message);
        public static Task ESC_ShowSuccess_A(string title, string message) => MB.ESC_ShowSuccess_A(title, message);

        public static Task ESC_ShowError_A (string message)  => MB.ESC_ShowError_A(message);
        public static Task ESC_ShowError_A (string title, string message)  => MB.ESC_ShowError_A(title, message);

        /// <summary>
        /// Exception overloads hand the exception itself to the message box, which decides how it
        /// is presented.
        /// </summary>
        public static Task ESC_ShowError_A(Exception e) => MB.ESC_ShowError_A(e);
        public static Task ESC_ShowError_A(string title, Exception e) => MB.ESC_ShowError_A(title, e);

        public static Task ESC_ShowCommunicationError_A(string message) => MB.ESC_ShowCommunicationError_A(message);
        public static Task ESC_ShowCommunicationError_A(Exception error) => MB.ESC_ShowCommunicationError_A(error);

        public static Task ESC_ShowServerError_A(string message) => MB.ESC_ShowServerError_A(message);

        public static Task ESC_ShowResponseError_A(GeneralApiResponse response) => MB.ESC_ShowResponseError_A(response);
        /// <summary>
        /// This is the display that ESC_HasRequestError_ShowError_A uses when the result is not
        /// successful.
        /// </summary>
        public static Task ESC_ShowRequestError_A(SimpleSIR simpleResult) => MB.ESC_ShowRequestError_A(simpleResult);

        public static Task ESC_ShowRequestError_Unexpected_A() => MB.ESC_ShowRequestError_Unexpected_A();
        /// <summary>
        /// ESC_SetOpFailureShowError_UnexpectedResponse_A calls this form, passing null when the
        /// caller gave no extra text.
        /// </summary>
        public static Task ESC_ShowRequestError_Unexpected_A(string additionalMessage) => MB.ESC_ShowRequestError_Unexpected_A(additionalMessage);

        /// <summary>
        /// A single string, optionally followed by a bool, binds here; two strings cannot match
        /// because the second one does not convert to bool, so they reach the title overload.
        /// </summary>
        public static Task<bool> ESC_ConfirmationDialog_A(
            string text, bool confirmationFocusing=true) =>
            MB.ESC_ConfirmationDialog_A(text, confirmationFocusing);

        public static Task<bool> ESC_ConfirmationDialog_A(
            string title, string text, bool confirmationFocusing = true) =>
            MB.ESC_ConfirmationDialog_A(title, text, confirmationFocusing);

        /// <summary>
        /// The image is given as a MessageBoxImage value here or as a path string in the next
        /// overload; null button captions are passed on as they are.
        /// </summary>
        public static Task<bool> ESC_ConfirmationDialog_A(
            MessageBoxImage   imageType,
            string title, string text, bool confirmationFocusing=true, 
            string confirmButtonCaption=null, 
            string cancelButtonCaption=null) =>
            MB.ESC_ConfirmationDialog_A(imageType, title, text, confirmationFocusing, confirmButtonCaption, cancelButtonCaption);

        public static Task<bool> ESC_ConfirmationDialog_A(
            string   imagePath,
            string title, string text, bool confirmationFocusing=true, 
            string confirmButtonCaption=null, 
            string cancelButtonCaption=null) =>
            MB.ESC_ConfirmationDialog_A(imagePath, title, text, confirmationFocusing, confirmButtonCaption, cancelButtonCaption);

        public static Task<bool> ESC_ImportantConfirmationDialog_A(
            string text) => 
            MB.ESC_ImportantConfirmationDialog_A(text);

        /// <summary>
        /// For a call with just a title and text, C# prefers this overload to the next one because
        /// it needs no optional parameters filled in.
        /// </summary>
        public static Task<bool> ESC_ImportantConfirmationDialog_A(
            string title, string text) => 
            MB.ESC_ImportantConfirmationDialog_A(title, text);

        /// <summary>
        /// Reached only when at least one caption is given, since a two-string call binds to the
        /// overload above.
        /// </summary>
        public static Task<bool> ESC_ImportantConfirmationDialog_A(
            string title, string text,
            string confirmButtonCaption = null, 
            string cancelButtonCaption = null) =>
            MB.ESC_ImportantConfirmationDialog_A(title, text, confirmButtonCaption, cancelButtonCaption);


        /// <summary>
        /// Same split as the three overloads above, with confirmationFocusing as a leading bool
        /// instead of a trailing default.
        /// </summary>
        public static Task<bool> ESC_ImportantConfirmationDialog_A(
            bool confirmationFocusing, string text) => 
            MB.ESC_ImportantConfirmationDialog_A(confirmationFocusing, text);

        /// <summary>
        /// With two strings after the bool, this overload wins over the caption overload below.
        /// </summary>
        public static Task<bool> ESC_ImportantConfirmationDialog_A(
            bool confirmationFocusing, string title, string text) => 
            MB.ESC_ImportantConfirmationDialog_A(confirmationFocusing, title, text);

        public static Task<bool> ESC_ImportantConfirmationDialog_A(
            bool confirmationFocusing, string title, string text,
            string confirmButtonCaption = null, 
            string cancelButtonCaption = null) =>
            MB.ESC_ImportantConfirmationDialog_A(confirmationFocusing, title, text, confirmButtonCaption, cancelButtonCaption);

        /// <summary>
        /// Question dialogs return the message box's bool answer without change.
        /// </summary>
        public static Task<bool> ESC_QuestionDialog_A(string text) => MB.ESC_QuestionDialog_A(text);
        public static Task<bool> ESC_QuestionDialog_A(string title, string text) => MB.ESC_QuestionDialog_A(title, text);
        public static Task<bool> ESC_QuestionDialog_A(
            MessageBoxImage imageType, 
            string title, 
            string text, 
            string yesButtonCaption = null, 
            string noButtonCaption = null) => 
            MB.ESC_QuestionDialog_A(imageType, title, text, yesButtonCaption, noButtonCaption);


        /// <summary>
        /// Path-string counterpart of the MessageBoxImage overload above.
        /// </summary>
        public static Task<bool> ESC_QuestionDialog_A(
            string imagePath, 
            string title, 
            string text, 
            string yesButtonCaption = null, 
            string noButtonCaption = null) => 
            MB.ESC_QuestionDialog_A(imagePath, title, text, yesButtonCaption, noButtonCaption);

        //-------------- Fmt -------------------
        public static Task ESC_ShowMessageFmt_A(string messageFmt, params object[] parameters) => MB.ESC_ShowMessageFmt_A(messageFmt, parameters);
        /// <summary>
        /// Fmt helpers pass the format string and the params array through untouched, and
        /// formatting happens in the message box. The separate WithTitle names keep a two-string
        /// call from being read as a format string plus one parameter.
        /// </summary>
        public static Task ESC_ShowMessageWithTitleFmt_A(string title, string messageFmt, params object[] parameters) => MB.ESC_ShowMessageWithTitleFmt_A(title, messageFmt, parameters);

        public static Task ESC_ShowExclamationFmt_A(string messageFmt, params object[] parameters) => MB.ESC_ShowExclamationFmt_A(messageFmt, parameters);
        public static Task ESC_ShowExclamationWithTitleFmt_A(string title, string messageFmt, params object[] parameters) => MB.ESC_ShowExclamationWithTitleFmt_A(title, messageFmt, parameters);

        public static Task ESC_ShowCompletionFmt_A(string messageFmt, params object[] parameters) => MB.ESC_ShowCompletionFmt_A(messageFmt, parameters);
        public static Task ESC_ShowCompletionWithTitleFmt_A(string title, string messageFmt, params object[] parameters) => MB.ESC_ShowCompletionWithTitleFmt_A(title, messageFmt, parameters);

        public static Task ESC_ShowSuccessFmt_A(string messageFmt, params object[] parameters) => MB.ESC_ShowSuccessFmt_A(messageFmt, parameters);
        public static Task ESC_ShowSuccessWithTitleFmt_A(string title, string messageFmt, params object[] parameters) => MB.ESC_ShowSuccessWithTitleFmt_A(title, messageFmt, parameters);

        public static Task ESC_ShowErrorFmt_A(string messageFmt, params object[] parameters)  => MB.ESC_ShowErrorFmt_A(messageFmt, parameters);
        public static Task ESC_ShowErrorWithTitleFmt_A(string title, string messageFmt, params object[] parameters)  => MB.ESC_ShowErrorWithTitleFmt_A(title, messageFmt, parameters);

        public static Task ESC_ShowCommunicationErrorFmt_A(string messageFmt, params object[] parameters) => MB.ESC_ShowCommunicationErrorFmt_A(messageFmt, parameters);
        public static Task ESC_ShowServerErrorFmt_A(string messageFmt, params object[] parameters) => MB.ESC_ShowServerErrorFmt_A(messageFmt, parameters);

        public static Task<bool> ESC_ConfirmationDialogFmt_A(string messageFmt, params object[] parameters) => 
            MB.ESC_ConfirmationDialogFmt_A(messageFmt, parameters);
        public static Task<bool> ESC_ConfirmationDialogWithTitleFmt_A(string title, string messageFmt, params object[] parameters) => 
            MB.ESC_ConfirmationDialogWithTitleFmt_A(title, messageFmt, parameters);

        /// <summary>
        /// The bool-first forms let confirmationFocusing be set without it ending up inside the
        /// params array.
        /// </summary>
        public static Task<bool> ESC_ConfirmationDialogFmt_A(bool confirmationFocusing, string messageFmt, params object[] parameters) => 
            MB.ESC_ConfirmationDialogFmt_A(confirmationFocusing, messageFmt, parameters);
        public static Task<bool> ESC_ConfirmationDialogWithTitleFmt_A(bool confirmationFocusing, string title, string messageFmt, params object[] parameters) => 
            MB.ESC_ConfirmationDialogWithTitleFmt_A(confirmationFocusing, title, messageFmt, parameters);


        public static Task<bool> ESC_ImportantConfirmationDialogFmt_A(string messageFmt, params object[] parameters) => 
            MB.ESC_ImportantConfirmationDialogFmt_A(messageFmt, parameters);
        public static Task<bool> ESC_ImportantConfirmationDialogWithTitleFmt_A(string title, string messageFmt, params object[] parameters) => 
            MB.ESC_ImportantConfirmationDialogWithTitleFmt_A(title, messageFmt, parameters);

        public static Task<bool> ESC_ImportantConfirmationDialogFmt_A(bool confirmationFocusing, string messageFmt, params object[] parameters) => 
            MB.ESC_ImportantConfirmationDialogFmt_A(confirmationFocusing, messageFmt, parameters);
        public static Task<bool> ESC_ImportantConfirmationDialogWithTitleFmt_A(bool confirmationFocusing, string title, string messageFmt, params object[] parameters) => 
            MB.ESC_ImportantConfirmationDialogWithTitleFmt_A(confirmationFocusing, title, messageFmt, parameters);

        /// <summary>
        /// Like the other Fmt forms, the answer comes straight back from the message box.
        /// </summary>
        public static Task<bool> ESC_QuestionDialogFmt_A(string messageFmt, params object[] parameters) => MB.ESC_QuestionDialogFmt_A(messageFmt, parameters);
        public static Task<bool> ESC_QuestionDialogWithTitleFmt_A(string title, string messageFmt, params object[] parameters) => MB.ESC_QuestionDialogWithTitleFmt_A(title, messageFmt, parameters);
    }
}
