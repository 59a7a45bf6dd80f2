/*
 * Extension methods that forward each call to VxSource or Misc.Extensions; the three value checks
 * also pass the result of calling xn() on that same value, and nothing here keeps any state.
 */
using System;
using System.Runtime.CompilerServices;
using bratalio;

namespace Test
{
    /// <summary>Source inject extensions.</summary>
    internal static class Extensions
    {
        [MethodImpl(VxCompilerHints.METHOD_OPTS)][return: strict_result]
        public static T NN<T>(this T sourceInstance) where T : class =>
            VxSource.throwIf_null_instance(sourceInstance, sourceInstance.xn());

        [MethodImpl(VxCompilerHints.METHOD_OPTS)][return: strict_result][return: returns_source]
        public static nint NZ(this nint sourcePtr) =>
            VxSource.throwIf_null_ptr(sourcePtr, sourcePtr.xn());

        /// <summary>
        /// Only for Nullable&lt;T&gt; of a struct; the declared result is T, so callers get the
        /// unwrapped value from VxSource.throwIf_absent.
        /// </summary>
        [MethodImpl(VxCompilerHints.METHOD_OPTS)][return: strict_result]
        public static T V<T>(this Nullable<T> sourceNullableValue) where T : struct =>
            VxSource.throwIf_absent(sourceNullableValue, sourceNullableValue.xn());

        /// <summary>
        /// throwOnNull defaults to true and is forwarded unchanged to VxSource.STR_v2.
        /// </summary>
        public static string STR(this object obj, bool throwOnNull = true) =>
            VxSource.STR_v2(obj, throwOnNull);

        public static string TXT(this string multilineStr)
        {
            return Misc.Extensions.TXT(multilineStr);
        }
        public static string TXT_N(this string multilineStr)
        {
            return Misc.Extensions.TXT_N(multilineStr);
        }
        public static string TXT_E(this string multilineStr)
        {
            return Misc.Extensions.TXT_E(multilineStr);
        }
        public static string FMT(this string messageFmt, params object?[] args)
        {
            return Misc.Extensions.FMT(messageFmt, args);
        }

        public static string EM(this Exception e) =>
            Misc.Extensions.EM(e);
        /// <summary>
        /// A call with no extra types binds to the overload above, since C# prefers the form
        /// without params expansion.
        /// </summary>
        public static string EM(this Exception e, params Type[] packingExceptionTypes) =>
            Misc.Extensions.EM(e, packingExceptionTypes);
    }
}
