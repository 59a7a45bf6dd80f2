using System;
using System.Runtime.CompilerServices;
using bratalio;

namespace Test
{
    /// <summary>Source inject extensions.</summary>
    internal static class Extensions
    {
        /// <summary>
        /// Restricted to reference types; V covers Nullable&lt;T&gt; values and NZ covers native
        /// pointers.
        /// </summary>
        [MethodImpl(VxCompilerHints.METHOD_OPTS)][return: strict_result]
        public static T NN<T>(this T sourceInstance) where T : class =>
            VxSource.throwIf_null_instance(sourceInstance, sourceInstance.xn());

        [MethodImpl(VxCompilerHints.METHOD_OPTS)][return: strict_result][return: returns_source]
        public static nint NZ(this nint sourcePtr) =>
            VxSource.throwIf_null_ptr(sourcePtr, sourcePtr.xn());

        /// <summary>
        /// The explicit cast to T suggests throwIf_absent returns a type other than T, so changing
        /// that return type affects this line.
        /// </summary>
        [MethodImpl(VxCompilerHints.METHOD_OPTS)][return: strict_result]
        public static T V<T>(this Nullable<T> sourceNullableValue) where T : struct =>
            (T) VxSource.throwIf_absent(sourceNullableValue, sourceNullableValue.xn());

        /// <summary>
        /// throwOnNull defaults to true, so callers must pass false to get a result for a null
        /// object.
        /// </summary>
        public static string STR(this object obj, bool throwOnNull = true) =>
            VxSource.STR_v2(obj, throwOnNull);

        public static string TXT(this string multilineStr)
        {
            string txt = Misc.Extensions.TXT(multilineStr);
            return txt;
        }
        public static string TXT_N(this string multilineStr)
        {
            string txt = Misc.Extensions.TXT_N(multilineStr);
            return txt;
        }
        public static string TXT_E(this string multilineStr)
        {
            string txt = Misc.Extensions.TXT_E(multilineStr);
            return txt;
        }
        public static string FMT(this string messageFmt, params object?[] args)
        {
            string msgFormatted = Misc.Extensions.FMT(messageFmt, args);
            return msgFormatted;
        }

        public static string EM(this Exception e) =>
            Misc.Extensions.EM(e);
        /// <summary>
        /// A call with no types binds to the single-argument EM overload above rather than to this
        /// params overload with an empty array.
        /// </summary>
        public static string EM(this Exception e, params Type[] packingExceptionTypes) =>
            Misc.Extensions.EM(e, packingExceptionTypes);
    }
}
