/*
 * Adds a user-facing error indication on top of UBreakdown's error recording. Each Process method
 * first records the error through the matching UBreakdown method, then runs IndicateErrorToUser,
 * or its async form, through Do, which repeats an operation until it finishes without throwing.
 * The synchronous forms that take an exception return that exception, and the async forms return
 * the task produced by Do_A. The rendering forms pass false to UBreakdown, so they do not navigate
 * to the error page.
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
using Microsoft.AspNetCore.Components.Rendering;

namespace TELRENEX
{
    public static partial class UFatalBreakdown
    {
        public static bool IsInFatalError
        {
            get { return m_IsInFatalError; }
        }

        [HReturnsFalse]
        public static bool ProcessError(string message)
        {
            UBreakdown.ProcessError(message);

            // If the indication throws, Do records that exception and tries again.
            UFatalBreakdown.Do(IndicateErrorToUser);

            return false;
        }

        [HReturnsFalse]
        public static bool ProcessErrorFmt(string messageFmt, params object[] parameters)
        {
            UBreakdown.ProcessErrorFmt(messageFmt, parameters);
            UFatalBreakdown.Do(IndicateErrorToUser);
            return false;
        }

        public static Exception ProcessUnhandledException(Exception e)
        {
            UBreakdown.ProcessUnhandledException(e);
            UFatalBreakdown.Do(IndicateErrorToUser);
            // The same exception object is returned unchanged.
            return e;
        }

        public static Exception ProcessUnhandledException(string exceptionCause, Exception e)
        {
            UBreakdown.ProcessUnhandledException(exceptionCause, e);
            UFatalBreakdown.Do(IndicateErrorToUser);
            return e;
        }

        public static Exception ProcessJSInvocationError(Exception e)
        {
            UBreakdown.ProcessJSInvocationError(e);
            UFatalBreakdown.Do(IndicateErrorToUser);
            return e;
        }

        public static Exception ProcessRenderingError(Type componentType, Exception e)
        {
            UBreakdown.ProcessRenderingError(componentType, e, false);
            UFatalBreakdown.Do(IndicateErrorToUser);
            return e;
        }

        /// <summary>
        /// The returned value comes from IndicateErrorToUser_A through the generic Do_A, so it is
        /// whatever that method yields once it completes without throwing.
        /// </summary>
        public static Task<HFakeException> ProcessUnhandledException_A(Exception e)
        {
            UBreakdown.ProcessUnhandledException(e);
            return UFatalBreakdown.Do_A(IndicateErrorToUser_A);
        }

        public static async Task<HFakeException> ProcessUnhandledException_A(string exceptionCause, Exception e)
        {
            // Recording runs synchronously before the first await, so the error is stored even if
            // the caller never awaits the task.
            UBreakdown.ProcessUnhandledException(exceptionCause, e);
            return await UFatalBreakdown.Do_A(IndicateErrorToUser_A);
        }

        public static Task<HFakeException> ProcessJSInvocationError_A(Exception e)
        {
            UBreakdown.ProcessJSInvocationError(e);
            return UFatalBreakdown.Do_A(IndicateErrorToUser_A);
        }

        public static async Task<HFakeException> ProcessRenderingError_A(Type componentType, Exception e)
        {
            UBreakdown.ProcessRenderingError(componentType, e, false);
            return await UFatalBreakdown.Do_A(IndicateErrorToUser_A);
        }

        public static void Do(Action operation)
        {
            // Repeats until operation completes. Each exception is recorded, with only the first
            // one kept, as in UBreakdown, and IndicateErrorToUser runs before the next try. The
            // catch has no guard, so an exception from IndicateErrorToUser itself leaves this
            // loop.
            while (true)
            {
                try
                {
                    operation.Invoke();
                    return;
                }
                catch (Exception e)
                {
                    UBreakdown.ProcessUnhandledException(e);
                    IndicateErrorToUser();
                    continue;
                }
            }

        }

        public static R Do<R>(Func<R> function)
        {
            while (true)
            {
                try
                {
                    // Returns the first result produced without an exception; failures are handled
                    // as in Do.
                    return function();
                }
                catch (Exception e)
                {
                    UBreakdown.ProcessUnhandledException(e);
                    IndicateErrorToUser();
                    continue;
                }
            }

        }

        public static async Task Do_A(Func<Task> operationA)
        {
            while (true)
            {
                try
                {
                    // The operation is awaited, so a failure anywhere in it starts another try
                    // after the awaited indication.
                    await operationA();
                    return;
                }
                catch (Exception e)
                {
                    UBreakdown.ProcessUnhandledException(e);
                    await IndicateErrorToUser_A();
                    continue;
                }
            }

        }

        public static async Task<R> Do_A<R>(Func<Task<R>> functionA)
        {
            while (true)
            {
                try
                {
                    return await functionA();
                }
                catch (Exception e)
                {
                    UBreakdown.ProcessUnhandledException(e);
                    // The indication is awaited before retrying, so tries never overlap.
                    await  IndicateErrorToUser_A();
                    continue;
                }
            }

        }

        /// <summary>
        /// ValueTask form of the loop above, with the same retry rule.
        /// </summary>
        public static async ValueTask<R> Do_A<R>(Func<ValueTask<R>> functionA)
        {
            while (true)
            {
                try
                {
                    return await functionA();
                }
                catch (Exception e)
                {
                    UBreakdown.ProcessUnhandledException(e);
                    await IndicateErrorToUser_A();
                    continue;
                }
            }

        }


        [JSInvokable]
        public static void wasm_FatalBreakdown_BlockSPA()
        {
        }
    }
}
