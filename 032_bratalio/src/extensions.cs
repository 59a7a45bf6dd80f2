/*
 * Short extension aliases that forward to not_null, str and except, so calls read as value.NN(),
 * text.FMT(...) or e.EM().
 */
using System;
using System.Runtime.CompilerServices;

namespace bratalio
{
  internal static partial class extensions
  {
    [MethodImpl(MethodImplOptions.AggressiveInlining), strict_result]
    public static T NN<T>(this T sourceInstance) where T: class => not_null._(sourceInstance);

    [MethodImpl(MethodImplOptions.AggressiveInlining), returns_source, strict_result()]
    public static IntPtr NZ(this IntPtr sourcePtr) => not_null._(sourcePtr);

    [MethodImpl(MethodImplOptions.AggressiveInlining), strict_result()]
    public static T V<T>(this T? sourceNullableValue)
      where T: struct =>
      not_null.V(sourceNullableValue);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static string STR(this object obj, bool throwOnNull = true)
    {
      // A null object with throwOnNull false yields an empty string; with throwOnNull true, the
      // null goes on to NN and meets its check.
      if (obj == null && !throwOnNull) return "";
      var s = obj.NN().ToString();
      // A non-null object whose ToString returns null is handled the same way: an empty string
      // when throwOnNull is false, otherwise the null is passed to NN.
      return s ?? (throwOnNull ? s.NN() : "");
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static string TXT(this string multilineStr) => str.TXT(multilineStr);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static string TXT_N(this string multilineStr) => str.TXT_N(multilineStr);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static string TXT_E(this string multilineStr) => str.TXT_E(multilineStr);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static string FMT(this string messageFmt, params object[] args) =>
      str.FMT(messageFmt, args);

    /// <summary>
    /// Both EM overloads only forward; the rules for the message text live in except.EM.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static string EM(this Exception e) => except.EM(e);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static string EM(this Exception e, params Type[] packingExceptionTypes) =>
      except.EM(e, packingExceptionTypes);


  } // class extensions

}
