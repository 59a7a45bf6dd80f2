using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using bratalio;

// Test.Extensions is a source-inject (internal) class: its example and tests reach it by name.
[assembly: InternalsVisibleTo("Test.Example")]
[assembly: InternalsVisibleTo("bratalio.Tests")]

namespace Test
{
    /// <summary>Method options of the injected extensions (as bratalio's own extensions use).</summary>
    internal static class VxCompilerHints
    {
        public const MethodImplOptions METHOD_OPTS = MethodImplOptions.AggressiveInlining;
    }

    /// <summary>
    /// The checks behind Test.Extensions: bratalio's not_null checks (same exception types),
    /// naming the checked expression.
    /// </summary>
    internal static class VxSource
    {
        [MethodImpl(VxCompilerHints.METHOD_OPTS)]
        public static T throwIf_null_instance<T>(T instance, string name) where T : class =>
            instance ?? throw new NullReferenceException(str.FMT("Instance is null: “{0}”.", name));

        [MethodImpl(VxCompilerHints.METHOD_OPTS)]
        public static nint throwIf_null_ptr(nint pointer, string name) =>
            pointer != 0 ? pointer : throw new EZeroValue(str.FMT("Pointer is zero: “{0}”.", name));

        [MethodImpl(VxCompilerHints.METHOD_OPTS)]
        public static T throwIf_absent<T>(T? value, string name) where T : struct =>
            value ?? throw new ENullValue(str.FMT("Value is absent: “{0}”.", name));

        /// <summary>
        /// As bratalio's STR: with throwOnNull false a null object (or a null ToString result)
        /// gives ""; otherwise a null fails the instance check.
        /// </summary>
        public static string STR_v2(object obj, bool throwOnNull)
        {
            if (obj == null && !throwOnNull) return "";
            var s = throwIf_null_instance(obj, nameof(obj)).ToString();
            return s ?? (throwOnNull ? throwIf_null_instance(s, nameof(obj) + ".ToString()") : "");
        }

        /// <summary>The text of the expression the value was given by (the caller's argument).</summary>
        public static string xn<T>(this T value, [CallerArgumentExpression(nameof(value))] string expression = null) =>
            expression;
    }
}

namespace Test.Misc
{
    /// <summary>bratalio's text and exception helpers under the names Test.Extensions calls.</summary>
    internal static class Extensions
    {
        public static string TXT(string multilineStr) => str.TXT(multilineStr);
        public static string TXT_N(string multilineStr) => str.TXT_N(multilineStr);
        public static string TXT_E(string multilineStr) => str.TXT_E(multilineStr);
        public static string FMT(string messageFmt, params object[] args) => str.FMT(messageFmt, args);
        public static string EM(Exception e) => except.EM(e);
        public static string EM(Exception e, params Type[] packingExceptionTypes) => except.EM(e, packingExceptionTypes);
    }
}
