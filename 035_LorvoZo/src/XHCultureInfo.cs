/*
 * Finds the neutral culture that a culture descends from by walking its Parent chain, and builds
 * NotSupportedException messages that name an unsupported culture. A null or invariant culture, or
 * a chain that reaches the invariant culture, yields CultureInfo.InvariantCulture.
 */
using System;
using System.Globalization;

namespace LorvoZo
{
  public static class XHCultureInfo
  {

    public static CultureInfo CurrentUINeutralCulture
    {
      get
      {
        return ToNeutral(CultureInfo.CurrentUICulture);
      }
    }

    public static NotSupportedException CreateNotSupportedOperationException()
    {
      return CreateNotSupportedOperationException(CultureInfo.CurrentCulture);
    }

    public static NotSupportedException CreateNotSupportedOperationException(
      [XHOptional] CultureInfo? culture
      )
    {
      return new NotSupportedException(string.Format(
        @"Operation is not supported for this culture: ""{0}"".", 
        culture ?? CultureInfo.InvariantCulture));
    }

    public static CultureInfo? ToNeutral(
      [XHOptional] CultureInfo? culture
      )
    {
      var c = culture;

      while(true)
      {
        if(c == null || c == CultureInfo.InvariantCulture)
          return CultureInfo.InvariantCulture;

        // A neutral culture passed in directly comes back as a clone, so the caller never receives
        // its own instance; a neutral culture reached through Parent is returned as it is.
        if(c.IsNeutralCulture)
          return c == culture ? (CultureInfo)c.Clone() : c;

        c = c.Parent;
      }
    }

    static XHCultureInfo()
    {
      LorvoZo_Core.Access();
    }

  }

}
