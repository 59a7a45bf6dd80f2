using System;

namespace LorvoZo
{
  // Extension forms of the library's checks and parsers, for code that imports the LorvoZo
  // namespace.
  public static class XHExtensions
  {
    static XHExtensions()
    {
      LorvoZo_Core.Access();
    }

    // Both bounds are inclusive: 5.IsBetween(1, 5) is true (XHOps.IsBetween).
    public static bool IsBetween<T>( this T value, T lowerBound, T upperBound )
      where T : IComparable<T>
    {
      return XHOps.IsBetween( value, lowerBound, upperBound );
    }

    // Parses with the invariant culture (decimal point '.'), as XHNumParser.TryParseInvariant.
    public static bool TryParseInvariant<T>( this string src, out T dst )
      where T : struct
    {
      return XHNumParser.TryParseInvariant( src, out dst );
    }
  } // XHExtensions class
}
