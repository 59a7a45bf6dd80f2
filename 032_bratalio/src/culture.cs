using System;
using System.Globalization;

namespace bratalio
{
  public static class culture
  {
    public static NotSupportedException NotSupportedOperationException(
      CultureInfo culture )
    {
      // A null culture is reported as the invariant culture rather than an empty name.
      return new NotSupportedException(
        string.Format( "Operation is not supported for this culture: “{0}”.", culture ?? CultureInfo.InvariantCulture )
        );
    }

    public static NotSupportedException NotSupportedOperationException()
      => NotSupportedOperationException( CultureInfo.CurrentCulture );

    /// <summary>
    /// Converts culture to neutral culture.
    /// If culture is neutral then it is returned as is. Otherwise, function tries to find suitable
    /// neutral culture by repetition on parent culture. If nothing found then invariant culture is
    /// returned, that is neutral.
    /// </summary>
    /// <param name="culture">вход</param>
    /// <returns>вывод</returns>
    public static CultureInfo ToNeutral( CultureInfo culture )
    {
      var currentCulture = culture;

      // Walks up the parent chain until a neutral culture is found, e.g. "ru-RU" gives "ru".
      // Reaching the invariant culture or null stops the walk, which guarantees termination.
      for ( ; ; )
      {
        if ( currentCulture == null || currentCulture == CultureInfo.InvariantCulture )
          return CultureInfo.InvariantCulture;
        else if ( currentCulture.IsNeutralCulture )
          return currentCulture == culture ? (CultureInfo) currentCulture.Clone() : currentCulture;

        currentCulture = currentCulture.Parent;
      }
    }

    public static CultureInfo CurrentUINeutralCulture => ToNeutral( CultureInfo.CurrentUICulture );
  }
}
