/*
 * Shows browser popups through UJS, either as fire-and-forget calls or as awaitable _A variants
 * that complete when UJS.Invoke_A does.
 */
using System;
using System.Threading.Tasks;
using CommonHelpers.WASM;

namespace TELRENEX {
    public static class UBrowserPopup {
        /// <summary>
        /// Without a title the message goes to BrowserPopup_ShowAlert; with a title it goes to
        /// BrowserPopup_ShowMessage.
        /// </summary>
        static public void ShowMessage(string message) => UJS.Invoke("BrowserPopup_ShowAlert", message);
        static public void ShowMessage(string categoryTitle, string message) => UJS.Invoke("BrowserPopup_ShowMessage", categoryTitle, message);
        
        static public void ShowExclamation(string message) => ShowMessage(ExclamationTitle, message);
        
        public static void ShowError(string message) => ShowMessage(ErrorTitle, message);
        /// <summary>
        /// Shows the text from GetErrorMessage under the ERROR: title.
        /// </summary>
        public static void ShowError(Exception error) => ShowError(error.GetErrorMessage());

        static public async Task ShowMessage_A(string message) => await UJS.Invoke_A("BrowserPopup_ShowAlert", message);
        static public async Task ShowMessage_A(string categoryTitle, string message) => await UJS.Invoke_A("BrowserPopup_ShowMessage", categoryTitle, message);

        /// <summary>
        /// Returns the task from ShowMessage_A directly instead of awaiting it, so the caller
        /// awaits that same task.
        /// </summary>
        static public Task ShowExclamation_A(string message) => ShowMessage_A(ExclamationTitle, message);

        public static Task ShowError_A(string message) => ShowMessage_A(ErrorTitle, message);
        public static Task ShowError_A(Exception error) => ShowError_A(error.GetErrorMessage());


        static string ExclamationTitle => "ATTENTION:";
        static string ErrorTitle => "ERROR:";
    }
}
