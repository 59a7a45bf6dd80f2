using System;
using System.Collections.Generic;

namespace CommonHelpers.WASM
{
  /// <summary>
  /// Types of the built-in numbers, compared by reference in the argument checks.
  /// </summary>
  internal static class Type_const
  {
    public static readonly Type Int8Type = typeof(sbyte);
    public static readonly Type Int16Type = typeof(short);
    public static readonly Type Int32Type = typeof(int);
    public static readonly Type Int64Type = typeof(long);
    public static readonly Type UInt8Type = typeof(byte);
    public static readonly Type UInt16Type = typeof(ushort);
    public static readonly Type UInt32Type = typeof(uint);
    public static readonly Type UInt64Type = typeof(ulong);
    public static readonly Type IntPtrType = typeof(IntPtr);
    public static readonly Type UIntPtrType = typeof(UIntPtr);
  }

  /// <summary>
  /// Fixed texts of the web output.
  /// </summary>
  internal static class Strings
  {
    public static class HTML
    {
      /// <summary>Content of an empty element, so that it keeps its height.</summary>
      public const string blank = "&nbsp;";
      /// <summary>A space that does not collapse.</summary>
      public const string sp = "&nbsp;";
    }
  }

  /// <summary>
  /// Exceptions of the collection helpers, chosen by a message id.
  /// </summary>
  internal static class LorvoZo
  {
    private static readonly Dictionary<string, string> _Messages_ = new Dictionary<string, string>
    {
      { "unknownStringInStrictArray", "The string \"{0}\" is not one of the listed strings." },
      { "emptyStringBuilder", "The string builder is empty." },
    };

    private static string Message(string messageId, params object[] parameters)
    {
      string fmt;
      return _Messages_.TryGetValue(messageId, out fmt) ? string.Format(fmt, parameters) : messageId;
    }

    public static HElementNotFoundException CreateUnknownElementException(string messageId, [HOptional] object element)
    {
      return new HElementNotFoundException(Message(messageId, element));
    }

    public static HEmptySetException CreateEmptySequenceException(string messageId)
    {
      return new HEmptySetException(Message(messageId));
    }
  }

  public static partial class HString
  {
    public const string EmptyStringArgumentMessage = "The string must not be empty.";

    public static bool EqualsOrdinalIgnoreCase([HOptional] this string s1, [HOptional] string s2)
    {
      return String.Equals(s1, s2, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The text with every line separator ("\r\n", "\r", "\n") made Environment.NewLine; null
    /// gives null.
    /// </summary>
    public static string NormilizeLineSeparators([HOptional] string multilineStr)
    {
      if (multilineStr == null) return null;

      return string.Join(Environment.NewLine, AsLines(multilineStr));
    }

    /// <summary>
    /// As above, and stores the result in multilineStr.
    /// </summary>
    [CLSCompliant(false)]
    public static string NormilizeLineSeparators([HOptional] ref string multilineStr)
    {
      return multilineStr = NormilizeLineSeparators(multilineStr);
    }

    /// <summary>
    /// The lines of the text, split at "\r\n", "\r" or "\n"; null or "" gives no lines.
    /// </summary>
    public static string[] AsLines([HOptional] string multilineStr)
    {
      if (string.IsNullOrEmpty(multilineStr)) return new string[0];
      return multilineStr.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
    }
  }

  public partial class HAssertion
  {
    /// <summary>
    /// A failed check: throws HAssertionFailedException with the message.
    /// </summary>
    private static HFakeException _RaiseError(string message)
    {
      throw new HAssertionFailedException(message);
    }
  }
}
