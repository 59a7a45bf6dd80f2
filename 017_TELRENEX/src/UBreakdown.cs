/*
 * Collects error information in static state and exposes it to the error page. ProcessError
 * appends messages, and ProcessUnhandledException keeps the first exception together with its
 * message and an HTML rendering. Every failure path also puts the main page into its problem
 * display through UBrivomex.SetOperationFailure. The Do and Return wrappers run a delegate, send
 * any caught exception to ProcessUnhandledException and turn it into false or null. Once
 * UApplication is in shutdown, most entry points return without recording anything, and
 * ResetErrorInfo clears the collected state.
 */
using CommonHelpers.WASM;
using System;
using System.Threading.Tasks;
using global::System.Net;
using global::System.Net.Http;
using global::Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using global::System.Net.Http.Json;
using Microsoft.AspNetCore.Components;

namespace TELRENEX
{
    public static partial class UBreakdown
    {
        //=== Error info propertioes  ============
        public static string ExceptionCause
        {
            get { return m_ExceptionCause; }
        }

        public static string ErrorMessage
        {
            get { return m_ErrorMessage; }
        }

        public static Exception Exception
        {
            get { return m_Exception; }
        }

        public static string ExceptionHtml
        {
            get { return m_ExceptionHtml; }
        }

        public static bool HasErrorInfo
        {
            get { return m_HasErrorInfo; }
        }

        /// <summary>
        /// Clears all collected information, so the next exception is again treated as the first
        /// one.
        /// </summary>
        public static void ResetErrorInfo()
        {
            m_ExceptionCause = null;
            m_ErrorMessage = null;
            m_Exception = null;
            m_ExceptionHtml = null;
            m_HasErrorInfo = false;
        }

        public static void NotifyErrorShown()
        {
        }

        [HReturnsFalse]
        public static bool ProcessError(string message)
        {
            // The problem display is set before the message is stored, and ProcessError does not
            // check for shutdown.
            UBrivomex.SetOperationFailure();

            // Messages accumulate one per line: calling with A and then with B leaves A\nB.
            if (!string.IsNullOrEmpty(m_ErrorMessage))
            {
                m_ErrorMessage += "\n" + message;
            }
            else
            {
                m_ErrorMessage = message;
            }

            return false;
        }

        [HReturnsFalse]
        public static bool ProcessErrorFmt(string messageFmt, params object[] parameters)
        {
            string message = UText.Fmt(messageFmt, parameters);
            UBreakdown.ProcessError(message);

            return false;
        }

        [HReturnsFalse]
        public static bool ProcessUnhandledException(Exception e)
        {

            // The failure display is set even during shutdown, because this call comes before the
            // shutdown check.
            UBrivomex.SetOperationFailure();

            if(UApplication.IsInShutdown)
            { return false; }

            // Only the first exception is kept. Later ones leave the message and HTML as they are,
            // but still set HasErrorInfo. A null e sets nothing else, so the next call is still
            // treated as the first.
            if (m_Exception == null)
            {
                m_Exception = e;
                if (e != null)
                {
                    // The exception message replaces any text that ProcessError has gathered so
                    // far.
                    m_ErrorMessage = e.Message;

                    if(e is NavigationException)
                    {
                        // For a NavigationException, the target location is added on a second,
                        // indented line.
                        m_ErrorMessage += "\n  " + ((NavigationException)e).Location;
                    }
                    m_ExceptionHtml = UText.EscapeAndVisualizeText_Html(e.ToString());
                }

            }

            m_HasErrorInfo = true;

            return false;
        }

        [HReturnsFalse]
        public static bool ProcessUnhandledException(string errorCause, Exception e)
        {
            if(UApplication.IsInShutdown)
            { return false; }

            // As with the exception, only the first cause is kept.
            if (m_ExceptionCause == null)
            {
                m_ExceptionCause = errorCause;
            }

            return UBreakdown.ProcessUnhandledException(e);
        }

        [HReturnsFalse]
        public static bool ProcessJSInvocationError(Exception e)
        {
            if(UApplication.IsInShutdown)
            { return false; }

            return UBreakdown.ProcessUnhandledException("JSInvocationError", e);
        }

        public static void ProcessRenderingError(Type componentType, Exception e, bool navigateToErrorPage = true)
        {
            if(UApplication.IsInShutdown)
            { return; }

            // The cause text names the component type by its full name.
            string errorCause = "Component rendering failed in " + componentType.FullName;
            UBreakdown.ProcessUnhandledException(errorCause, e);

            // UFatalBreakdown passes false here and then shows its own error indication.
            if (navigateToErrorPage)
            { UBreakdown.NavigateToErrorPage(); }
        }

        public static bool Do(Func<Task> body)
        {
            try
            {
                // The task that body returns is not awaited, so only exceptions raised before its
                // first incomplete await reach this catch; true means that body returned a task
                // without throwing.
                body();
                return true;
            }
            catch(Exception e)
            {
                UBreakdown.ProcessUnhandledException(e);
                return false;
            }
        }

        public static R ReturnRef<R>(Func<R> body)
            where R : class
        {
            try
            {
                // On an exception the error is recorded and null is returned, so a null result can
                // mean either a failure or a null returned by body.
                return body();
            }
            catch(Exception e)
            {
                UBreakdown.ProcessUnhandledException(e);
                return null;
            }
        }

        public static R? ReturnVal<R>(Func<R> body)
            where R : struct
        {
            try
            {
                // Null marks a caught exception; callers such as UBrivomex add .V() to turn that
                // into a throw.
                return body();
            }
            catch(Exception e)
            {
                UBreakdown.ProcessUnhandledException(e);
                return null;
            }
        }

        public static async Task<bool> Do_A(Func<Task> bodyA)
        {
            try
            {
                // The body is awaited, so exceptions raised anywhere in the asynchronous body are
                // recorded and give false.
                await bodyA();
                return true;
            }
            catch(Exception e)
            {
                UBreakdown.ProcessUnhandledException(e);
                return false;
            }
        }

        public static async Task<R> ReturnRef_A<R>(Func<Task<R>> bodyA)
            where R : class
        {
            try
            {
                return await bodyA();
            }
            catch(Exception e)
            {
                UBreakdown.ProcessUnhandledException(e);
                return null;
            }
        }

        public static async Task<R?> ReturnVal_A<R>(Func<Task<R>> bodyA)
            where R : struct
        {
            try
            {
                return await bodyA();
            }
            catch(Exception e)
            {
                UBreakdown.ProcessUnhandledException(e);
                return null;
            }
        }

        /// <summary>
        /// The ValueTask forms behave like the Task forms above.
        /// </summary>
        public static async ValueTask<R> ReturnRefVT_A<R>(Func<ValueTask<R>> bodyA)
            where R : class
        {
            try
            {
                return await bodyA();
            }
            catch(Exception e)
            {
                UBreakdown.ProcessUnhandledException(e);
                return null;
            }
        }

        public static async ValueTask<R?> ReturnValVT_A<R>(Func<ValueTask<R>> bodyA)
            where R : struct
        {
            try
            {
                return await bodyA();
            }
            catch(Exception e)
            {
                UBreakdown.ProcessUnhandledException(e);
                return null;
            }
        }

        [JSInvokable]
        public static void wasm_Breakdown_ResetIgnorePopupDialog()
        {
            // After this reset, wasm_Breakdown_UseFatalBreakdownInstead returns true until the
            // flag is set again.
            m_IgnorePopupDialog = false;
        }

        [JSInvokable]
        public static bool wasm_Breakdown_UseFatalBreakdownInstead()
        {
            if(UApplication.IsInShutdown)
            { return false; }

            // During shutdown the answer is always false, whatever the ignore flag holds.
            return !m_IgnorePopupDialog;
        }

        [JSInvokable]
        public static void wasm_Breakdown_NavigateToErrorPage()
        {
            UBreakdown.NavigateToErrorPage();
        }

        [JSInvokable]
        public static void wasm_Breakdown_NavigateToErrorPageFromScripError(string scriptErrorMessage)
        {
            // NOTE:
            // The script error is not as bad as tog problem that got us
            // to the "Ooops" dialog.
            // But we at least may want
            // tom mention it in addition to landing the error page.
            UBreakdown.ProcessError("Script error: " + scriptErrorMessage);

            //NOTE: We do not naviate in this particular error case, because it is very likely to be
            // just a spurious SPA script error of very benign kind.
            // No need to upset the user
        }

        public static void NavigateToErrorPage()
        {
            if(UApplication.IsInShutdown)
            { return; }

            // Marks the failure on the main page before leaving for the /error route.
            UBrivomex.SetOperationFailure();

            UBreakdown.NotifyErrorShown();

            ServicesAFX.NavigationManager.NavigateTo("/error");
        }

        public static int TabSubstSpaceCount
        {
            // The count is stored as a string of that many spaces, so the getter returns that
            // string's length.
            get { return m_TabSubstSpace.Length; }
            set
            {
                // The range 0 to 40 is checked only when the value changes; setting 4 stores four
                // spaces, while 41 or -1 throws.
                if (value != m_TabSubstSpace.Length)
                {
                    if (value < 0 || value > 40)
                    { throw new Exception(); }

                    m_TabSubstSpace = new string(' ', value);
                }
            }
        }
    }
}
