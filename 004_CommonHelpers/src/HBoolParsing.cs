/*
 * Exposes Boolean parsing on HBool by forwarding each Parse and TryParse overload to HValueParser
 * with Boolean as the type argument, so the accepted text formats are set by that parser.
 */
using System;

namespace CommonHelpers
{
  public static partial class HBool
  {
    #region Parse()

    public static Boolean Parse( String? src )
    {
      return HValueParser.Parse<Boolean>( src );
    }

    public static Boolean Parse( String? src, Boolean def )
    {
      return HValueParser.Parse<Boolean>( src, def );
    }

    #endregion
    #region TryParse()

    public static Boolean TryParse( String? src, out Boolean dst )
    {
      return HValueParser.TryParse<Boolean>( src, out dst );
    }

    /// <summary>
    /// The def argument is passed unchanged alongside src; how it is used is decided by
    /// HValueParser.
    /// </summary>
    public static Boolean TryParse( String? src, Boolean def, out Boolean dst )
    {
      return HValueParser.TryParse<Boolean>( src, def, out dst );
    }

    public static Boolean TryParse( String? src, out Boolean dst, out HParseValueException? e )
    {
      return HValueParser.TryParse<Boolean>( src, out dst, out e );
    }

    public static Boolean TryParse( String? src, Boolean def, out Boolean dst, out HParseValueException? e )
    {
      return HValueParser.TryParse<Boolean>( src, def, out dst, out e );
    }
    #endregion
  }
}
