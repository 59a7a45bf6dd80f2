/*
 * Sends a named .NET method and up to five arguments to the script function
 * AFXJSInterop.BackwardDeferredInvoke, together with a delay in milliseconds. Every overload ends
 * in the seven-parameter form: the forms without a delay pass 0, and unused argument slots are
 * filled with null, so the script always receives the same number of arguments. Callers in this
 * code pass full names such as TELRENEX.UBrivomex.InitiateReloadPage.
 */
using CommonHelpers.WASM;
using Microsoft.JSInterop;

namespace TELRENEX
{
    static internal class UBackwardDeferredAFX
    {
        /// <summary>
        /// Shortest form: no delay, and all five argument slots are null.
        /// </summary>
        public static void Invoke(string wasmMethodName)
        {
            UBackwardDeferredAFX.Invoke(0, wasmMethodName, null, null, null, null, null);
        }

        public static void Invoke(string wasmMethodName, object arg)
        {
            UBackwardDeferredAFX.Invoke(0, wasmMethodName, arg, null, null, null, null);
        }

        public static void Invoke(string wasmMethodName, object arg_1, object arg_2)
        {
            UBackwardDeferredAFX.Invoke(0, wasmMethodName, arg_1, arg_2, null, null, null);
        }

        public static void Invoke(string wasmMethodName, object arg_1, object arg_2, object arg_3)
        {
            UBackwardDeferredAFX.Invoke(0, wasmMethodName, arg_1, arg_2, arg_3, null, null);
        }

        public static void Invoke(string wasmMethodName, object arg_1, object arg_2, object arg_3, object arg_4)
        {
            UBackwardDeferredAFX.Invoke(0, wasmMethodName, arg_1, arg_2, arg_3, arg_4, null);
        }

        public static void Invoke(string wasmMethodName, object arg_1, object arg_2, object arg_3, object arg_4, object arg_5)
        {
            UBackwardDeferredAFX.Invoke(0, wasmMethodName, arg_1, arg_2, arg_3, arg_4, arg_5);
        }

        /// <summary>
        /// Delayed forms; here the delay comes first, but it is sent after the method name.
        /// </summary>
        public static void Invoke(int milliseconds, string wasmMethodName)
        {
            UBackwardDeferredAFX.Invoke(milliseconds, wasmMethodName, null, null, null, null, null);
        }

        public static void Invoke(int milliseconds, string wasmMethodName, object arg)
        {
            UBackwardDeferredAFX.Invoke(milliseconds, wasmMethodName, arg, null, null, null, null);
        }

        public static void Invoke(int milliseconds, string wasmMethodName, object arg_1, object arg_2)
        {
            UBackwardDeferredAFX.Invoke(milliseconds, wasmMethodName, arg_1, arg_2, null, null, null);
        }

        public static void Invoke(int milliseconds, string wasmMethodName, object arg_1, object arg_2, object arg_3)
        {
            UBackwardDeferredAFX.Invoke(milliseconds, wasmMethodName, arg_1, arg_2, arg_3, null, null);
        }

        public static void Invoke(int milliseconds, string wasmMethodName, object arg_1, object arg_2, object arg_3, object arg_4)
        {
            UBackwardDeferredAFX.Invoke(milliseconds, wasmMethodName, arg_1, arg_2, arg_3, arg_4, null);
        }

        /// <summary>
        /// The script receives the method name first, then the delay, then the five arguments in
        /// order, which differs from this parameter order; any change to the argument order on the
        /// script side must be matched here.
        /// </summary>
        public static void Invoke(int milliseconds, string wasmMethodName, object arg_1, object arg_2, object arg_3, object arg_4, object arg_5)
        {
            // Goes through the shared JSRuntime, so ServicesAFX must already have its provider.
            ServicesAFX.JSRuntime.InvokeVoid(
                                    "AFXJSInterop.BackwardDeferredInvoke",
                                            wasmMethodName,
                                            milliseconds,
                                            arg_1,
                                            arg_2,
                                            arg_3,
                                            arg_4,
                                            arg_5
                                    );
        }
    }
}
