using System;
using System.Globalization;

namespace LorvoZo
{
  // Number formatting shared by the XH… number types.
  internal static class Numeric
  {
    // Hexadecimal digits (upper case), at least width of them; ToHexString(255, 4, true) gives "0x00FF".
    public static string ToHexString( object value, int width, bool withPrefix )
    {
      return String.Format( CultureInfo.InvariantCulture,
          "{0}{1:X" + width.ToString( CultureInfo.InvariantCulture ) + "}", withPrefix ? "0x" : "", value );
    }
  } // Numeric class
}
