/*
 * Shows message, exclamation and error popups through the script function
 * PopupInterop.ShowMessage. The synchronous forms use InvokeVoid and the awaitable forms use
 * InvokeVoidAsync. Apart from the one-argument ShowMessage, every call passes a leading number,
 * then an optional title, then the message. The exception forms first turn the exception into text
 * with UText.ExceptionToMessageString.
 */
using CommonHelpers.WASM;
using System;
using global::System.Net;
using global::System.Net.Http;
using System.Threading.Tasks;
using Microsoft.JSInterop;

namespace TELRENEX
{
    public static class UBrowserPopup
    {
        public static void ShowMessage(string message)
        {
            // Only the message is sent here, with no leading number or title.
            ServicesAFX.JSRuntime.InvokeVoid("PopupInterop.ShowMessage", message);
        }

        public static void ShowMessage(string categoryTitle, string message)
        {
            ServicesAFX.JSRuntime.InvokeVoid("PopupInterop.ShowMessage", 2, categoryTitle, message);
        }

        public static void ShowExclamation(string message)
        {
            // Uses the same leading number as the titled ShowMessage, with a null title.
            ServicesAFX.JSRuntime.InvokeVoid("PopupInterop.ShowMessage", 2, null, message);
        }

        public static void ShowError(string message)
        {
            ServicesAFX.JSRuntime.InvokeVoid("PopupInterop.ShowMessage", 3, null, message);
        }

        public static void ShowError(Exception error)
        {
            UBrowserPopup.ShowError(UText.ExceptionToMessageString(error));
        }

        public static async Task ShowMessage_A(string message)
        {
            await ServicesAFX.JSRuntime.InvokeVoidAsync("PopupInterop.ShowMessage", message);
        }

        public static async Task ShowMessage_A(string categoryTitle, string message)
        {
            await ServicesAFX.JSRuntime.InvokeVoidAsync("PopupInterop.ShowMessage", 2, categoryTitle, message);
        }

        public static Task ShowExclamation_A(string message)
        {
            // The ValueTask from InvokeVoidAsync is converted with AsTask, so the method can
            // return a Task without awaiting.
            return ServicesAFX.JSRuntime.InvokeVoidAsync("PopupInterop.ShowMessage", 2, null, message).AsTask();
        }

        public static Task ShowError_A(string message)
        {
            return ServicesAFX.JSRuntime.InvokeVoidAsync("PopupInterop.ShowMessage", 3, null, message).AsTask();
        }

        public static Task ShowError_A(Exception error)
        {
            return UBrowserPopup.ShowError_A(UText.ExceptionToMessageString(error));
        }
    }
}
