using System;

namespace CommonHelpers
{
  /// <summary>
  /// Extension forms that callers use and no other core class holds.
  /// </summary>
  public static class HExtensions
  {
    /// <summary>
    /// Culture-invariant comparison (the ordinal one is HString.Equals); two nulls are equal.
    /// </summary>
    public static bool EqualsInvariant([HOptional] this string str_1, [HOptional] string str_2, bool ignoreCase)
    {
      return String.Compare(str_1, str_2, ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture) == 0;
    }

    /// <summary>
    /// Returns the reference unchanged; a null one throws ArgumentNullException.
    /// </summary>
    [HStrictResult]
    public static T NotNull<T>([HOptional] this T value) where T : class
    {
      return HArgChecking.NN(value);
    }
  }
}
