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
