using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace bratalio
{
  /// <summary>
  /// The rest of extensions (extensions.cs): the extension forms of the str, arg_check, ops,
  /// except, stack_trace and code_fmt helpers that the library calls on its values.
  /// </summary>
  internal static partial class extensions
  {
    [returns_source]
    public static T NN<T>(this T value, string paramName) => arg_check.NN(value, paramName);

    [returns_source]
    public static string NE(this string value, string paramName) => str_argcheck.NE(value, paramName);

    [returns_source]
    public static int NotNegative(this int value, string paramName) => arg_check.NotNegative(value, paramName);

    public static bool IsBetween<T>(this T value, T from, T to) where T : IComparable<T> =>
      ops.IsBetween(value, from, to);

    public static bool IsOneOf<T>(this T value, params T[] values) => ops.IsOneOf(value, values);

    public static bool IsNLWS(this string s) => str.IsNLWS(s);

    public static string AsSingleLine(this string multilineStr) => str.AsSingleLine(multilineStr);

    public static string AsAnsi(this string s) => str.AsAnsi(s);

    public static string formatx(this string messageFmt, params object[] args) => str.FMT(messageFmt, args);

    public static string repeated(this string s, int count) => str.Repeat(s, count);

    public static string ChainedMessage(this Exception e) => except.ChainedMessage(e);

    public static string ToText(this StackTrace stackTrace) => stack_trace.ToText(stackTrace);

    public static string MethodName(this MethodBase method) => code_fmt.MethodName(method);

    public static string MemberName(this Type objectType, string memberName) => code_fmt.MemberName(objectType, memberName);

    /// <summary>
    /// True for an assembly built with the Debug configuration (its JIT optimizer is disabled by
    /// the compiler's DebuggableAttribute).
    /// </summary>
    public static bool IsConfiguredForDebug(this Assembly assembly) =>
      assembly.GetCustomAttributes<DebuggableAttribute>().Any(a => a.IsJITOptimizerDisabled);

    /// <summary>
    /// True for an assembly marked with [assembly: TraceConfiguration], and for any assembly
    /// configured for debug.
    /// </summary>
    public static bool IsConfiguredForTrace(this Assembly assembly) =>
      assembly.IsDefined(typeof(TraceConfigurationAttribute), false) || assembly.IsConfiguredForDebug();
  }
}
