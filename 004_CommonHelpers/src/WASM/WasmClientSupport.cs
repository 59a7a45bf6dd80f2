using System;
using System.Collections.Generic;

// Members of CommonHelpers.WASM that the Blazor client (TELRENEX, BookRegistry.Client) calls and
// the tree holds nowhere. They reach the same logic as their CommonHelpers counterparts.

namespace CommonHelpers.WASM
{
  /// <summary>
  /// Small operations on values, as called from WASM code (the CommonHelpers.HOps counterparts).
  /// </summary>
  public static class HOps
  {
    public static T NullExchange<T>(ref T operand) where T : class => CommonHelpers.HOps.NullExchange(ref operand);
    public static T Exchange<T>(ref T operand, T value) => CommonHelpers.HOps.Exchange(ref operand, value);

    /// <summary>
    /// Both bounds are inclusive.
    /// </summary>
    public static bool IsBetween<T>(this T value, T lowerBound, T upperBound) where T : IComparable<T>
      => CommonHelpers.HOps.IsBetween(value, lowerBound, upperBound);

    public static bool IsOneOf<T>(this T value, params T[] values) => CommonHelpers.HOps.IsOneOf(value, values);
  }

  /// <summary>
  /// Extension forms of the CommonHelpers checks and texts, as WASM code calls them.
  /// </summary>
  public static class HWasmClientExtensions
  {
    /// <summary>
    /// Throws ArgumentNullException for null; returns the value.
    /// </summary>
    public static T VerifyNotNull<T>(this T value) where T : class
    {
      HArgChecking.VerifyNotNull(value);
      return value;
    }

    public static string ToWebText(this string text) => HString.ToWebText(text);

    /// <summary>
    /// The message chain of the exception without its packing exceptions (HException.GetErrorMessage).
    /// </summary>
    public static string GetErrorMessage(this Exception e) => CommonHelpers.HException.GetErrorMessage(e);

    public static string FormatAsText(this string multilineStrFmt, params object[] parameters) => HString.FormatAsText(multilineStrFmt, parameters);

    // The string checks and trims of CommonHelpers.HString (a null string has no whitespace).
    public static bool StartsWithWhiteSpace(this string str) => CommonHelpers.HString.StartsWithWhiteSpace(str);
    public static bool EndsWithWhiteSpace(this string str) => CommonHelpers.HString.EndsWithWhiteSpace(str);
    public static bool ContainsWhiteSpace(this string str) => CommonHelpers.HString.ContainsWhiteSpace(str);
    public static bool ContainsDoubleWhiteSpace(this string str) => CommonHelpers.HString.ContainsDoubleWhiteSpace(str);
    public static string TrimOrNull(this string str) => CommonHelpers.HString.TrimOrNull(str);
    public static string TrimEndOrNull(this string str) => CommonHelpers.HString.TrimEndOrNull(str);

    public static bool IsDecimalDigit(this char ch) => CommonHelpers.HChar.IsDecimalDigit(ch);

    /// <summary>
    /// The integer of the text, in the invariant culture (HInt32.ParseInvariant).
    /// </summary>
    public static int ParseInvariant(this string src) => HInt32.ParseInvariant(src);
    public static bool TryParseInvariant(this string src, out int dst) => HInt32.TryParseInvariant(src, out dst);

    /// <summary>
    /// The value of the named public instance property or field of the object.
    /// </summary>
    public static object GetInstanceValue(this object instance, string memberName)
    {
      HArgChecking.VerifyNotNull(instance);
      const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public;
      Type type = instance.GetType();
      var property = type.GetProperty(memberName, flags);
      if (property != null) return property.GetValue(instance);
      var field = type.GetField(memberName, flags);
      if (field != null) return field.GetValue(instance);
      throw new ArgumentException(string.Format("Type \"{0}\" has no public instance property or field \"{1}\".", type, memberName), "memberName");
    }

    /// <summary>
    /// The index of the first element that matches, or -1.
    /// </summary>
    public static int FindIndex<T>(this IReadOnlyList<T> list, Predicate<T> match)
    {
      for (int i = 0; i < list.Count; i++)
        if (match(list[i])) return i;
      return -1;
    }
  }

  public static class HGuid
  {
    /// <summary>
    /// The GUID as SQL Server shows a uniqueidentifier: 32 upper-case hexadecimal digits in groups,
    /// without braces.
    /// </summary>
    public static string Format(Guid value) => value.ToString("D").ToUpperInvariant();
  }

  public partial class HListSet<TElement>
  {
    /// <summary>
    /// Adds the value unless the set already holds it (Include).
    /// </summary>
    public bool Add(TElement value) => Include(value);
    public bool Remove(TElement value) => Exclude(value);
    public int Count => BaseList.Count;
    public TElement this[int index] => BaseList[index];
  }
}

namespace CommonHelpers.WASM
{
  /// <summary>
  /// The per-thread marker as WASM code names it (CommonHelpers.HThreadStaticAttribute).
  /// </summary>
  public class HThreadStaticAttribute : CommonHelpers.HThreadStaticAttribute
  {
    public HThreadStaticAttribute() { }
    public HThreadStaticAttribute(bool isStatic, bool isInstance) : base(isStatic, isInstance) { }
  }
}
