/*
 * Tracks a single busy state for the main page. Activate records the operation text, sends it to
 * the script and marks the state active; Deactivate clears it and asks the script to leave the
 * busy display. An optional decorator rewrites every text before it is sent. Once UApplication is
 * in shutdown, every method does nothing or returns a neutral value.
 */
using System;
using System.Linq;
using global::System.Net;
using global::System.Net.Http;
using global::Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using global::System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using CommonHelpers.WASM;

namespace TELRENEX
{
    public static partial class UBusyState
    {
        public static bool IsActive
        {
            get
            {
                return m_IsActive;
            }
        }

        public static string OperationText
        {
            get
            {
                return m_OperationText;
            }
        }

        public static Func<string, string> OperationTextDecorator
        {
            get
            {
                return m_OperationTextDecorator;
            }

            set
            {
                m_OperationTextDecorator = value;
            }
        }

        public static void Activate(string operationText, bool allowOpCancellation = true)
        {
            if (UApplication.IsInShutdown)
            { return; }

            // Activation throws while a modal dialog is open, before any state changes.
            UBrivomex.VerifyNotHasModalPopup();

            UBusyState.SetOperationText(operationText, allowOpCancellation);

            ServicesAFX.JSRuntime.InvokeVoid("mainpageInterop.BusyStateIn", UBusyState.DecorateOperationText(operationText));

            // The flag is set only after both script calls have been made.
            UBusyState.m_IsActive = true;
        }

        public static void SetOperationText(string operationText, bool allowOpCancellation = true)
        {
            if (UApplication.IsInShutdown)
            { return; }

            // Text containing Cancel (case-sensitive) is refused; null is accepted.
            if (operationText?.Contains("Cancel") == true)
            { throw new Exception(); }

            // The stored text is the plain one, without the cancel link that is added next.
            UBusyState.m_OperationText = operationText;

            // For example, Loading becomes Loading followed by a Cancel link that calls
            // mainpageInterop.Busy_Cancel, then a period and a line break.
            if (allowOpCancellation)
            { operationText += " (<span class=\"AFXLandingLink_H\" onclick=\"mainpageInterop.Busy_Cancel();\">Cancel</span>).</br>"; }

            ServicesAFX.JSRuntime.InvokeVoid("mainpageInterop.SetBusyStateOpText", UBusyState.DecorateOperationText(operationText));
        }

        public static void NotifyOpAbandoned(bool deactivate = true)
        {
            if (UApplication.IsInShutdown)
            { return; }

            ServicesAFX.JSRuntime.InvokeVoid("mainpageInterop.JOLogMessage", "B Cancelling started");
            // The stored text gets :: Please wait... appended, and the script is then asked to
            // start a page reload, passing 100.
            ServicesAFX.JSRuntime.InvokeVoid("mainpageInterop.SetBusyStateOpText", UBusyState.DecorateOperationText(UBusyState.OperationText + "::" + " Please wait..."));
            ServicesAFX.JSRuntime.InvokeVoid("mainpageInterop.InitiatePageReload", 100);

        }

        public static bool Deactivate()
        {
            bool result = false;

            if(UApplication.IsInShutdown)
            { return result; }

            // Returns the script's answer only when the state was active; otherwise it returns
            // false without a script call.
            if (UBusyState.m_IsActive)
            {
                UBusyState.m_OperationText = null;
                UBusyState.m_IsActive = false;
                result = ServicesAFX.JSRuntime.InvokeBool("mainpageInterop.BusyStateOut");
            }

            return result;
        }

        public static void VerifyActive()
        {
            if (UApplication.IsInShutdown)
            { return; }

            if (!(UBusyState.m_IsActive))
            { throw new Exception(); }
        }

        public static void VerifyNotActive()
        {
            if (UApplication.IsInShutdown)
            { return; }

            if (UBusyState.m_IsActive)
            { throw new Exception(); }
        }

        public static string DecorateOperationText(string baseOperationText)
        {
            // During shutdown an empty string is returned and no decorator runs.
            if(UApplication.IsInShutdown)
            { return string.Empty; }

            if (UBusyState.m_OperationTextDecorator == null)
            { return baseOperationText; }

            return UBusyState.OperationTextDecorator(baseOperationText);
        }
    }
}
