/*
 * Orders arbitrary objects by comparing their text forms. Compare first turns each operand into a
 * string, through the optional ToStringCallback or through ToString, and then passes the pair to
 * the comparison mode the instance holds. The factory methods build an ordinal instance, holding a
 * StringComparison value, or an invariant-culture instance, holding a CompareInfo with IgnoreCase
 * or None; either kind can also take a callback.
 */
using System;
using System.Collections;
using System.Globalization;

namespace CommonHelpers
{
  // Сравнивает объекты через их строковое представление (ToString или переданное callback-ом)

  public partial class HAsStringComparer : IComparer
  {
    public bool IsOrdinal => StringComparison.HasValue;

    public bool IsInvariant => CompareInfo != null;

    public bool IgnoreCase => CompareOptions == CompareOptions.IgnoreCase;

    public StringComparison? StringComparison { get; }

    public HStringComparisonCallback? StringComparisonCallback { get; }

    public HToStringCallback? ToStringCallback { get; }

    /// <summary>
    /// Only the first mode that is set is used, checked in the order StringComparison, CompareInfo,
    /// StringComparisonCallback; an instance with none of them throws NotSupportedException.
    /// Example: with CreateOrdinal(true), "abc" and "ABC" compare as 0.
    /// </summary>
    public int Compare([HOptional] object? o1, [HOptional] object? o2)
    {
      string s1, s2;

      if (ToStringCallback != null)
      {
        // The callback also receives null operands and decides their text itself.
        s1 = ToStringCallback(o1);
        s2 = ToStringCallback(o2);
      }
      else
      {
        // Null operands, and ToString results that are null, become the empty string, so null and
        // "" compare as equal on this path.
        s1 = (o1 != null ? o1.ToString() : null) ?? String.Empty;
        s2 = (o2 != null ? o2.ToString() : null) ?? String.Empty;
      }

      if (StringComparison != null)
        return String.Compare(s1, s2, (StringComparison)StringComparison);

      if (CompareInfo != null)
        return CompareInfo.Compare(s1, s2, CompareOptions);

      if (StringComparisonCallback != null)
        return StringComparisonCallback(s1, s2);

      throw new NotSupportedException();
    }

    public static HAsStringComparer CreateOrdinal(bool ignoreCase) =>
      new HAsStringComparer(ignoreCase ? System.StringComparison.OrdinalIgnoreCase : System.StringComparison.Ordinal);

    public static HAsStringComparer CreateInvariant(bool ignoreCase) =>
      new HAsStringComparer(CultureInfo.InvariantCulture.CompareInfo,
        ignoreCase ? CompareOptions.IgnoreCase : CompareOptions.None);

    public static HAsStringComparer CreateOrdinal([HOptional] HToStringCallback? toStringCallback, bool ignoreCase) =>
      new HAsStringComparer(toStringCallback,
        ignoreCase ? System.StringComparison.OrdinalIgnoreCase : System.StringComparison.Ordinal);

    public static HAsStringComparer CreateInvariant([HOptional] HToStringCallback? toStringCallback, bool ignoreCase) =>
      new HAsStringComparer(CultureInfo.InvariantCulture.CompareInfo, toStringCallback,
        ignoreCase ? CompareOptions.IgnoreCase : CompareOptions.None);
  }
}
