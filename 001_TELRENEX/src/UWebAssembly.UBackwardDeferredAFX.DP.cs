/*
 * Forwards a method name and up to five arguments to UJS.Invoke, together with a delay in
 * milliseconds. The target name it uses depends on how many arguments are passed.
 */
namespace TELRENEX {
    internal static class UBackwardDeferredAFX {
        /// <summary>
        /// Overloads without a delay pass 0 milliseconds. For example, Invoke("M", a, b) becomes
        /// Invoke(0, "M", a, b), which sends BackwardDeferredAFX_Invoke_2 with 0, "M", a, b.
        /// </summary>
        public static void Invoke(string wasmMethodName) => Invoke(0, wasmMethodName);
        public static void Invoke(string wasmMethodName, object arg) => Invoke(0, wasmMethodName, arg);
        public static void Invoke(string wasmMethodName, object arg_1, object arg_2) => Invoke(0, wasmMethodName, arg_1, arg_2);
        public static void Invoke(string wasmMethodName, object arg_1, object arg_2, object arg_3) => Invoke(0, wasmMethodName, arg_1, arg_2, arg_3);
        public static void Invoke(string wasmMethodName, object arg_1, object arg_2, object arg_3, object arg_4) => Invoke(0, wasmMethodName, arg_1, arg_2, arg_3, arg_4);
        public static void Invoke(string wasmMethodName, object arg_1, object arg_2, object arg_3, object arg_4, object arg_5) => Invoke(0, wasmMethodName, arg_1, arg_2, arg_3, arg_4, arg_5);

        
        
        /// <summary>
        /// The suffix on the target name matches the argument count: no suffix for zero arguments,
        /// and _1 through _5 otherwise. Each arity therefore has its own target name.
        /// </summary>
        public static void Invoke(int milliseconds, string wasmMethodName) => UJS.Invoke("BackwardDeferredAFX_Invoke", milliseconds, wasmMethodName);
        public static void Invoke(int milliseconds, string wasmMethodName, object arg) => UJS.Invoke("BackwardDeferredAFX_Invoke_1", milliseconds, wasmMethodName, arg);
        public static void Invoke(int milliseconds, string wasmMethodName, object arg_1, object arg_2) => UJS.Invoke("BackwardDeferredAFX_Invoke_2", milliseconds, wasmMethodName, arg_1, arg_2);
        public static void Invoke(int milliseconds, string wasmMethodName, object arg_1, object arg_2, object arg_3) => UJS.Invoke("BackwardDeferredAFX_Invoke_3", milliseconds, wasmMethodName, arg_1, arg_2, arg_3);
        public static void Invoke(int milliseconds, string wasmMethodName, object arg_1, object arg_2, object arg_3, object arg_4) => UJS.Invoke("BackwardDeferredAFX_Invoke_4", milliseconds, wasmMethodName, arg_1, arg_2, arg_3, arg_4);
        public static void Invoke(int milliseconds, string wasmMethodName, object arg_1, object arg_2, object arg_3, object arg_4, object arg_5) => UJS.Invoke("BackwardDeferredAFX_Invoke_5", milliseconds, wasmMethodName, arg_1, arg_2, arg_3, arg_4, arg_5);
    }
}
