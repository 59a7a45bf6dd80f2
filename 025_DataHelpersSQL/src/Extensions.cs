#nullable enable
namespace DataHelpers.SQL
{
  using JetBrains.Annotations;
  using System;
  using static ____Utilities;
  /// <summary>
  /// Short extension aliases that forward to the static helpers; each member only delegates and
  /// adds no checks of its own.
  /// </summary>
  internal static class Extensions
  {
    /// <summary>
    /// Returns the reference unchanged when it is not null; the annotation tells the analyzer that
    /// a null argument does not return normally.
    /// </summary>
    [Pure, ContractAnnotation("sourceInstance:null=>halt; sourceInstance:notnull=>notnull"), bratalio.strict_result]
    public static T NN<T>(this T sourceInstance) where T : class => sourceInstance.NotNull();

    /// <summary>
    /// Returns the pointer unchanged when it is non-zero; the annotation tells the analyzer that a
    /// zero argument does not return normally.
    /// </summary>
    [Pure, ContractAnnotation("sourcePtr:null=>halt; sourcePtr:notnull=>notnull"), bratalio.strict_result, bratalio.returns_source]
    public static nint NZ(this nint sourcePtr) => sourcePtr.NotZero();

    /// <summary>
    /// Reading Nullable&lt;T&gt;.Value on an empty value throws InvalidOperationException, so this
    /// never returns a default for null.
    /// </summary>
    [Pure, ContractAnnotation("sourceNullableValue:null=>halt; sourceNullableValue:notnull=>notnull"), bratalio.strict_result]
    public static T V<T>(this T? sourceNullableValue) where T : struct => sourceNullableValue.Value;

    /// <summary>
    /// throwOnNull defaults to true, so callers that accept null must pass false explicitly.
    /// </summary>
    public static string STR(this object? obj, bool throwOnNull = true) => StrOf(obj, throwOnNull);

    public static string TXT(this string multilineStr) => TxtOf(multilineStr);
    public static string TXT_N(this string multilineStr) => TxtNOf(multilineStr);
    public static string TXT_E(this string multilineStr) => TxtEOf(multilineStr);

    /// <summary>
    /// The format and arguments go to FmtOf unchanged; placeholder syntax is whatever FmtOf
    /// accepts.
    /// </summary>
    public static string FMT(this string messageFmt, params object[] args) => FmtOf(messageFmt, args);

    #region Decomposition of exception details
    /// <summary>
    /// Inner exceptions of some types contain no details about reason of exception but just wrap source exception.
    /// Such types is calles "packing exception" here. To prepare message, such exceptions are ignored and message
    /// is prepared on most inner exception that is not "packing exception".
    /// </summary>
    /// <param name="e">Target exception for message preparing.</param>
    /// <returns>Human-readable message.</returns>
    public static string EM(this Exception e) => Message(e);
    /// <summary>
    /// Each type listed in packingExceptionTypes is skipped as a wrapper when the message is built.
    /// </summary>
    public static string EM(this Exception e, params Type[] packingExceptionTypes) => Message(e, packingExceptionTypes);
    #endregion
  }//Extensions
}
