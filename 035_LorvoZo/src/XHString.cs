using System;
using System.Collections.Generic;

namespace LorvoZo
{
  // String helpers that the library uses.
  public static class XHString
  {
    static XHString()
    {
      LorvoZo_Core.Access();
    }

    // Ordinal comparison; two nulls are equal, null differs from "".
    public static bool Equals( [XHOptional] string str_1, [XHOptional] string str_2, bool ignoreCase )
    {
      return CompareOrdinal( str_1, str_2, ignoreCase ) == 0;
    }

    public static int CompareOrdinal( [XHOptional] string str_1, [XHOptional] string str_2, bool ignoreCase )
    {
      return String.Compare( str_1, str_2, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal );
    }

    public static int CompareInvariant( [XHOptional] string str_1, [XHOptional] string str_2, bool ignoreCase )
    {
      return String.Compare( str_1, str_2,
          ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture );
    }

    // True for "" and whitespace only; null is not blank.
    public static bool IsBlank( [XHOptional] string str )
    {
      if( str == null )
        return false;
      foreach( var ch in str )
        if( !Char.IsWhiteSpace( ch ) )
          return false;
      return true;
    }

    // Line separators of the text become Environment.NewLine.
    public static string ConvertAsText( string multilineStr )
    {
      return XHTextBuilder.ConvertAsText( multilineStr ).ToString();
    }

    // The same as ConvertAsText( string.Format( ... ) ).
    public static string FormatAsText( string multilineStrFmt, params object[] parameters )
    {
      return ConvertAsText( String.Format( multilineStrFmt, parameters ) );
    }

    // Splits by the separator. A non-whitespace separator gives trimmed elements ("a, b" gives "a"
    // and "b"); a whitespace separator drops empty elements. A blank string gives no elements.
    public static string[] Split( string str, char separator )
    {
      XHArgChecking.VerifyNotNull( str );

      var trim = !Char.IsWhiteSpace( separator );
      var result = new List<string>();

      if( IsBlank( str ) )
        return result.ToArray();

      foreach( var part in str.Split( separator ) )
      {
        if( trim )
          result.Add( part.Trim() );
        else if( part != "" )
          result.Add( part );
      }
      return result.ToArray();
    }
  } // XHString class
}
