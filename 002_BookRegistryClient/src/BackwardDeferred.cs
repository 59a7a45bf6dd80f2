/*
 * Passes a delay in milliseconds, a method name and up to five arguments to JS.Invoke under a
 * helper name picked by the argument count.
 */
using TELRENEX;
namespace BookRegistry.Client
{
    internal static class BackwardDeferred
    {
        /// <summary>
        /// Forms without a delay pass 0 milliseconds to the matching delayed overload, so each
        /// argument count from zero to five exists in both forms.
        /// </summary>
        public static void Invoke(           string wasmMethodName) => Invoke(0, wasmMethodName);
        public static void Invoke(           string wasmMethodName, object arg) => Invoke(0, wasmMethodName, arg);
        public static void Invoke(           string wasmMethodName, object arg_1, object arg_2) => Invoke(0, wasmMethodName, arg_1, arg_2);
        public static void Invoke(           string wasmMethodName, object arg_1, object arg_2, object arg_3) => Invoke(0, wasmMethodName, arg_1, arg_2, arg_3);
        public static void Invoke(           string wasmMethodName, object arg_1, object arg_2, object arg_3, object arg_4) => Invoke(0, wasmMethodName, arg_1, arg_2, arg_3, arg_4);
        public static void Invoke(           string wasmMethodName, object arg_1, object arg_2, object arg_3, object arg_4, object arg_5) => Invoke(0, wasmMethodName, arg_1, arg_2, arg_3, arg_4, arg_5);
        /// <summary>
        /// Helper names follow the argument count: no suffix for zero arguments, then _1 to _5. For
        /// example, three arguments go to "BackwardDeferred_Invoke_3" as (milliseconds,
        /// wasmMethodName, arg_1, arg_2, arg_3).
        /// </summary>
        public static void Invoke(int milliseconds, string wasmMethodName)                                                         => JS.Invoke("BackwardDeferred_Invoke",      milliseconds, wasmMethodName);
        public static void Invoke(int milliseconds, string wasmMethodName, object arg)                                             => JS.Invoke("BackwardDeferred_Invoke_1",    milliseconds, wasmMethodName, arg);
        public static void Invoke(int milliseconds, string wasmMethodName, object arg_1, object arg_2)                            => JS.Invoke("BackwardDeferred_Invoke_2",          milliseconds, wasmMethodName, arg_1, arg_2);
        public static void Invoke(int milliseconds, string wasmMethodName, object arg_1, object arg_2, object arg_3)               => JS.Invoke("BackwardDeferred_Invoke_3",    milliseconds, wasmMethodName, arg_1, arg_2, arg_3);
        public static void Invoke(int milliseconds, string wasmMethodName, object arg_1, object arg_2, object arg_3, object arg_4)  => JS.Invoke("BackwardDeferred_Invoke_4",    milliseconds, wasmMethodName, arg_1, arg_2, arg_3, arg_4);
        public static void Invoke(int milliseconds, string wasmMethodName, object arg_1, object arg_2, object arg_3, object arg_4, object arg_5) 
                                                                                                                                   => JS.Invoke("BackwardDeferred_Invoke_5",    milliseconds, wasmMethodName, arg_1, arg_2, arg_3, arg_4, arg_5);
        }
}
