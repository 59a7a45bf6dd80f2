/*
 * Holds constant build flags for this variant, plus helpers that append a qualified member name to
 * messages. MSG puts the normalized text first, then a new line and the name from
 * code_fmt.MemberName in parentheses. FMT runs string.Format first and then calls MSG.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace bratalio
{
  /// <summary>
  /// BrataLio.NET build attributes.
  /// </summary>
  internal static class urtx
  {
    public const string NS = "bratalio";

    #region Build Extension Attributes

    public static bool IsStandard => true;

    public static bool IsWin32Build => false;

    public static bool IsWASM => false;

    #endregion

    #region Msg. & Fmt.

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static string MemberName(string typeNameWithoutNS, string memberName)
    {
      return code_fmt.MemberName(NS, typeNameWithoutNS, memberName);
    }

    /// <summary>
    /// When the argument is omitted, CallerMemberName fills memberName with the name of the calling
    /// member.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static string MemberNameAuto(string typeNameWithoutNS,
      [CallerMemberName] string memberName = "") =>
        code_fmt.MemberName(NS, typeNameWithoutNS, memberName);

    public static string MSG(string typeNameWithoutNS, string message,
      [CallerMemberName] string memberName = "")
    {
      // Example: MSG("fatal", "Oops") called from RaiseError gives "Oops", a line break, then "("
      // plus code_fmt.MemberName("bratalio", "fatal", "RaiseError") plus ")".
      var sb = new StringBuilder(message.TXT());
      sb.AppendLine();
      sb.Append('(');
      sb.Append(MemberName(typeNameWithoutNS, memberName));
      sb.Append(')');
      return sb.ToString();
    }

    public static string MSG(Type objectType, string message,
      [CallerMemberName] string memberName = "")
    {
      var sb = new StringBuilder(message.TXT());
      sb.AppendLine();
      sb.Append('(');
      sb.Append(code_fmt.MemberName(objectType, memberName));
      sb.Append(')');
      return sb.ToString();
    }

    /// <summary>
    /// memberName is a plain parameter here because a params array must come last, which leaves no
    /// place for an optional caller-info argument. string.Format throws FormatException if the
    /// format names an index beyond args.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static string FMT(string typeNameWithoutNS, string memberName,
      string messageFmt, params object[] args) =>
        MSG(typeNameWithoutNS, string.Format(messageFmt, args), memberName);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static string FMT(Type objectType, string memberName,
      string messageFmt, params object[] args) =>
        MSG(objectType, string.Format(messageFmt, args), memberName);

    #endregion
  } // urtx
}
