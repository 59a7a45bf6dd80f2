using System;
using System.Globalization;

namespace CommonHelpers
{
  public static class HCultureInfo
  {
    static HCultureInfo()
    {
      CommonHelpers_Core.Access();
    }

    public static NotSupportedException CreateNotSupportedOperationException([HOptional] CultureInfo culture)
    {
      // A null culture is reported as the invariant culture.
      return new NotSupportedException(string.Format(
        @"Operation is not supported for this culture: ""{0}"".", culture ?? CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// The neutral culture of culture (e.g. "ru" for "ru-RU"); null and cultures without a
    /// neutral parent give the invariant culture.
    /// </summary>
    public static CultureInfo ToNeutral([HOptional] this CultureInfo culture)
    {
      for (var c = culture; ; c = c.Parent)
      {
        if (c == null || c.Equals(CultureInfo.InvariantCulture))
          return CultureInfo.InvariantCulture;

        if (c.IsNeutralCulture)
          return c;
      }
    }
  }
}
