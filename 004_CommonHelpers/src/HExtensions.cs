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

    /// <summary>
    /// HString.ConvertAsText as an extension: every line separator made Environment.NewLine.
    /// </summary>
    public static string ConvertAsText(this string multilineStr)
    {
      return HString.ConvertAsText(multilineStr);
    }

    /// <summary>
    /// HType.IsTypeOf as an extension: true when type is TComparand or derives from it.
    /// </summary>
    public static bool IsTypeOf<TComparand>(this Type type)
    {
      return HType.IsTypeOf<TComparand>(type);
    }

    /// <summary>
    /// 1 for true, 0 for false (FromInt reads it back).
    /// </summary>
    public static int ToInt(this bool value)
    {
      return value ? 1 : 0;
    }

    /// <summary>
    /// False for 0, true for 1; any other value throws ArgumentOutOfRangeException.
    /// </summary>
    public static bool FromInt(this int value)
    {
      switch (value)
      {
        case 0: return false;
        case 1: return true;
        default: throw new ArgumentOutOfRangeException(nameof(value), value, "0 or 1 was expected.");
      }
    }
  }
}
