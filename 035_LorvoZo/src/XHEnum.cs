using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Text;
namespace LorvoZo {
  /// ---------------------------------------------------------------------------
  /// <summary>
  /// Enumeration helper class.
  /// </summary>
  /// ---------------------------------------------------------------------------

  public static class XHEnum {

  /// ---------------------------------------------------------------------------
  /// <summary>
  /// Returns true if the given type represents a flags enumeration.
  /// </summary>
  /// <param name="type">Enumeration type to test.</param>
  /// <returns>True if enumeration type represents a flags enumeration.</returns>
  /// ---------------------------------------------------------------------------

  public static bool IsFlagsEnumeration( Type type ) {

    // Preconditions
    XHArgChecking.VerifyNotNull( type );

    // Being flags enumeration, it must have Flags attribute
    return type.IsEnum &&
           ( type.GetCustomAttributes( typeof( FlagsAttribute ), false ).Length != 0 );
  } // IsFlagsEnumeration

  //=============================================================================
  // Description
  //  Uses the type of the given value and returns its fully qualified value name.
  // Parameters
  //  value: Enumeration value.
  // Returns
  //  Fully qualified value name.
  //-----------------------------------------------------------------------------

  public static string FullValueName( Enum value ) {

    // The type prints with its namespace and the value through Enum.ToString, so a flags
    // combination comes out as "Ns.Colors.Red, Blue".
    return string.Format( "{0}.{1}", value.GetType(), value );
  } // FullValueName

  //=============================================================================
  // Description
  //  Returns total count of all enumeration values of the given enum type.
  // Type parameters
  //  EnumType: Enumeration type.
  // Returns
  //  Count of all enumeration values of given type.
  //-----------------------------------------------------------------------------

  public static int ValueCountOf<T>() {

    // Do it
    return GetValuesOf<T>().Length;
  } // ValueCountOf

  //=============================================================================
  // Description
  //  Returns name of the given numeric value as enumeration type.
  // Type parameters
  //  EnumType: Enumeration type.
  // Parameters
  //  value: Value of the enumeration.
  // Returns
  //  Name.
  //-----------------------------------------------------------------------------

  public static string GetNameOf<EnumType>( EnumType value ) {

    // Preconditions
    Type type = typeof( EnumType );
    // Throws for a non-enum type argument, because the generic parameter has no enum constraint.
    XHGenericTypeChecking.VerifyEnum( type );

    // Do it
    return Enum.GetName( type, value );
  } // GetNameOf

  //=============================================================================
  // Description
  //  Returns all enumeration values of the given enum type.
  // Type parameters
  //  EnumType: Enumeration type.
  // Returns
  //  Values all enumeration values.
  [SuppressMessage( "Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures" )]
  //-----------------------------------------------------------------------------

  public static EnumType[] GetValuesOf<EnumType>() {

    // Preconditions
    Type type = typeof( EnumType );
    XHGenericTypeChecking.VerifyEnum( type );

    // Do it
    return ( EnumType[] )Enum.GetValues( type );
  } // GetValuesOf

  //=============================================================================
  // Description
  //  Returns all enumeration names of the given enum type.
  // Type parameters
  //  EnumType: Enumeration type.
  // Returns
  //  Names.
  //-----------------------------------------------------------------------------

  public static string[] GetNamesOf<EnumType>() {

    // Preconditions
    Type type = typeof( EnumType );
    XHGenericTypeChecking.VerifyEnum( type );

    // Do it
    return Enum.GetNames( type );
  } // GetNamesOf

  static XHEnum() {
    // Static constructor touches the library's core access point before any member of this class
    // is used.
    LorvoZo_Core.Access();
  } // XHEnum

  public static EnumType Parse<EnumType>( string src ) where EnumType : struct {
    return Parse<EnumType>( src, null, XHEnumParsingOptions.None, null );
  } // Parse

  public static EnumType Parse<EnumType>( string src,
      XHEnumParsingOptions options ) where EnumType : struct {
    return Parse<EnumType>( src, null, options, null );
  } // Parse

  public static EnumType Parse<EnumType>( string src, EnumType def )
      where EnumType : struct {
    return Parse<EnumType>( src, null, XHEnumParsingOptions.None, def );
  } // Parse

  public static EnumType Parse<EnumType>( string src,
      XHEnumParsingOptions options, EnumType def ) where EnumType : struct {
    return Parse<EnumType>( src, null, options, def );
  } // Parse

  public static EnumType Parse<EnumType>( string src,
      char? separator ) where EnumType : struct {
    return Parse<EnumType>( src, separator, XHEnumParsingOptions.None, null );
  } // Parse

  public static EnumType Parse<EnumType>( string src, char? separator,
      XHEnumParsingOptions options ) where EnumType : struct {
    return Parse<EnumType>( src, separator, options, null );
  } // Parse

  public static EnumType Parse<EnumType>( string src,
      char? separator, EnumType def ) where EnumType : struct {
    return Parse<EnumType>( src, separator, XHEnumParsingOptions.None, def );
  } // Parse

  [SuppressMessage( "Microsoft.Design",
      "CA1062:Validate arguments of public methods" )]
  public static EnumType Parse<EnumType>( string src, char? separator,
      XHEnumParsingOptions options, EnumType? def ) where EnumType : struct {

    // Preconditions
    Type enumType = typeof( EnumType );
    // The struct constraint also admits non-enum value types, so this check is the one that limits
    // EnumType to enums.
    XHGenericTypeChecking.VerifyEnum( enumType );
    XHArgChecking.VerifyNotNull( src );

    // Split the string into tokens
    string[] tokens = XHString.Split( src, separator ?? ',' );

    // Blank string?
    if( tokens.Length == 0 )
    { // Blank string
      // A source with no tokens uses def when supplied; with def null it is an error.
      if( def != null )
      { // Use the default
        return def.Value;
      }
      throw new ArgumentException( "Enumeration value string is empty." );
    } // if

    // Multiple enumeration value not allowed?
    if( tokens.Length > 1 )
    { // Multiple tokens
      // Several tokens describe a bit-wise OR and are refused unless the type carries the Flags
      // attribute.
      if( !IsFlagsEnumeration( enumType ) )
      { // Multiple enumeration value (bit-wise OR) requires attribute
        throw new ArgumentException(
            "Flags attribute is required for multiple enumeration value." );
      }
      // SoleValue forbids combinations even on a flags enumeration.
      if( ( options & XHEnumParsingOptions.SoleValue ) != 0 )
      { // We don't expect sole value
        throw new ArgumentException( "Sole value was expected for enumeration." );
      }
    } // if

    // Now parse each value
    List<string> names = new List<string>();
    // Tokens are rejoined with commas so Enum.Parse sees its own syntax whatever separator was
    // used, e.g. "Read|Write" with '|' becomes "Read,Write".
    StringBuilder dstBuilder = new StringBuilder();
    foreach( string token in tokens )
    {
      // Verify here (because Enum.Parse() will not catch erroneous expression
      // such as a,b||c,d)
      try
      {
        // Each token is parsed alone first, so an empty or malformed piece fails here and is
        // reported as XHParseValueException.
        Enum.Parse( enumType, token, ( options & XHEnumParsingOptions.IgnoreCase ) != 0 );
      }
      catch( ArgumentException e )
      {
        // Recasting as XHParseValueException lets TryParse catch token errors and return false.
        throw new XHParseValueException( e.Message );
      }

      // Dulplicate flags?
      foreach( string name in names )
      {
        // The duplicate test compares token text with the chosen case rule, so "Read,read" is a
        // duplicate only with IgnoreCase; different names for the same bit pass.
        if( XHString.Equals( name, token, ( options & XHEnumParsingOptions.IgnoreCase ) != 0 ) )
        { // Dulplicate flags
          throw XHParseValueExceptionCreator.Create(
              "Dulplicate flag for enumeration value.", token );
        }
      } // foreach

      // Add
      if( names.Count != 0 )
      {
        dstBuilder.Append( ',' );
      }
      dstBuilder.Append( token );
      names.Add( token );

    } // foreach

    // Convert the string to an enumeration
    try
    {

      // Parse the string
      return ( EnumType )Enum.Parse( enumType, dstBuilder.ToString(),
          ( options & XHEnumParsingOptions.IgnoreCase ) != 0 );

    }
    catch( ArgumentException e )
    {
      // A failure at this stage surfaces as an operation failure, not XHParseValueException, so
      // TryParse does not catch it.
      throw XHOpFailedExceptionCreator.Create( e );
    } // catch
    
  } // Parse

  public static bool TryParse<EnumType>( string src, out EnumType dst )
      where EnumType : struct {
    return TryParse<EnumType>( src, null, XHEnumParsingOptions.None, null, out dst );
  } // TryParse

  public static bool TryParse<EnumType>( string src,
      XHEnumParsingOptions options, out EnumType dst ) where EnumType : struct {
    return TryParse<EnumType>( src, null, options, null, out dst );
  } // TryParse

  public static bool TryParse<EnumType>( string src, EnumType def,
      out EnumType dst ) where EnumType : struct {
    return TryParse<EnumType>( src, null, XHEnumParsingOptions.None, def, out dst );
  } // TryParse

  public static bool TryParse<EnumType>( string src,
      XHEnumParsingOptions options, EnumType def, out EnumType dst )
      where EnumType : struct {
    return TryParse<EnumType>( src, null, options, def, out dst );
  } // TryParse

  public static bool TryParse<EnumType>( string src, char? separator,
      out EnumType dst ) where EnumType : struct {
    return TryParse<EnumType>( src, separator, XHEnumParsingOptions.None, null, out dst );
  } // TryParse

  public static bool TryParse<EnumType>( string src, char? separator,
      XHEnumParsingOptions options, out EnumType dst ) where EnumType : struct {
    return TryParse<EnumType>( src, separator, options, null, out dst );
  } // TryParse

  public static bool TryParse<EnumType>( string src, char? separator,
      EnumType def, out EnumType dst ) where EnumType : struct {
    return TryParse<EnumType>( src, separator, XHEnumParsingOptions.None, def, out dst );
  } // TryParse

  public static bool TryParse<EnumType>( string src, char? separator,
      XHEnumParsingOptions options, EnumType def, out EnumType dst )
      where EnumType : struct {
    // The cast to EnumType? selects the private overload below instead of calling itself.
    return TryParse<EnumType>( src, separator, options, ( EnumType? )def, out dst );
  } // TryParse

  public static bool TryParse<EnumType>( string src,
      out EnumType dst, out string err ) where EnumType : struct {
    return TryParse<EnumType>( src, null, XHEnumParsingOptions.None, null, out dst, out err );
  } // TryParse

  public static bool TryParse<EnumType>( string src,
      XHEnumParsingOptions options, out EnumType dst, out string err )
      where EnumType : struct {
    return TryParse<EnumType>( src, null, options, null, out dst, out err );
  } // TryParse

  public static bool TryParse<EnumType>( string src, EnumType def,
      out EnumType dst, out string err ) where EnumType : struct {
    return TryParse<EnumType>( src, null, XHEnumParsingOptions.None, def, out dst, out err );
  } // TryParse

  public static bool TryParse<EnumType>( string src, XHEnumParsingOptions options,
      EnumType def, out EnumType dst, out string err ) where EnumType : struct {
    return TryParse<EnumType>( src, null, options, def, out dst, out err );
  } // TryParse

  public static bool TryParse<EnumType>( string src, char? separator,
      out EnumType dst, out string err ) where EnumType : struct {
    return TryParse<EnumType>( src, separator, XHEnumParsingOptions.None, null, out dst, out err );
  } // TryParse

  public static bool TryParse<EnumType>( string src, char? separator,
      XHEnumParsingOptions options, out EnumType dst, out string err )
      where EnumType : struct {
    return TryParse<EnumType>( src, separator, options, null, out dst, out err );
  } // TryParse

  public static bool TryParse<EnumType>( string src, char? separator,
      EnumType def, out EnumType dst, out string err ) where EnumType : struct {
    return TryParse<EnumType>( src, separator, XHEnumParsingOptions.None, def, out dst, out err );
  } // TryParse

  public static bool TryParse<EnumType>( string src, char? separator,
      XHEnumParsingOptions options, EnumType def, out EnumType dst, out string err )
      where EnumType : struct {
    // The cast to EnumType? selects the private overload below instead of calling itself.
    return TryParse<EnumType>( src, separator, options, ( EnumType? )def, out dst, out err );
  } // TryParse

  static bool TryParse<EnumType>( string src, char? separator,
      XHEnumParsingOptions options, EnumType? def,
      out EnumType dst ) where EnumType : struct {
    string err;
    // The error text is dropped for callers that only want success and the value.
    return TryParse( src, separator, options, def, out dst, out err );
  } // TryParse

  static bool TryParse<EnumType>( string src, char? separator,
      XHEnumParsingOptions options, EnumType? def, out EnumType dst,
      out string err ) where EnumType : struct {
    try {
      // Only XHParseValueException becomes false; an empty source without a default, a non-flags
      // combination, a null source or a wrong type still throws.
      dst = Parse<EnumType>( src, separator, options, def );
    }
    catch( XHParseValueException e ) {
      // On failure dst is default(EnumType), not def.
      dst = default( EnumType );
      err = e.Message;
      return false;
    }
    err = null;
    return true;
  } // TryParse
  } // XHEnum
} // LorvoZo
