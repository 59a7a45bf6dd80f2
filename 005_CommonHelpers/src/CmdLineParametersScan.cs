/*
 * Splits a line of command-line parameters into HCmdLineParameter objects with a single-pass
 * character scanner. ExtractParameters calls DoScan once per step until the input ends. DoScan
 * updates per-parameter state: the quote count, the switch key length, the separator flags and the
 * argument buffer. On unquoted whitespace DoScan calls FlushParameter, and ExtractParameters
 * flushes once more at end of input. FlushParameter validates quoting and the switch key, builds
 * the parameter record, and resets the state for the next parameter.
 */
using System;
using System.Collections.Generic;
using System.Text;

using CommonHelpers;

namespace CommonHelpers
{

  // This is not exported type.

  internal class CmdLineParametersScan
  {

    /// <summary>
    /// The parser's public constants are defined from these, so changing a value here also changes
    /// the characters that the parser's public static tests accept.
    /// </summary>
    public const char ParamQuoteCharacter = '\"';
    public const char SwitchCharacterSlash = '/';
    public const char SwitchCharacterHyphen = '-';
    public const char SwitchKeyFromArgsSeparator = ':';
    public const char SwitchKeyArgumentsSeparator = ',';

    /// <summary>
    /// Unlike the public overloads, this builds the exception directly; every overload reports Pos,
    /// an offset within LineOfParameters, not within the full command line.
    /// </summary>
    HCmdLineParametersParseException CreateParseExceptionWithPos( string message )
    {
      return new HCmdLineParametersParseException( message, Position );
    } // CreateParseExceptionWithPos

    public HCmdLineParametersParseException CreateParseExceptionWithPos( string messageFmt, params object[] parameters )
    {
      return HCmdLineParametersParseExceptionCreator.Create( Position, messageFmt, parameters );
    } // CreateParseExceptionWithPos

    public HCmdLineParametersParseException CreateParseExceptionWithPos( Exception error )
    {
      return HCmdLineParametersParseExceptionCreator.Create( Position, error );
    } // CreateParseExceptionWithPos

    /// <summary>
    /// startPosInFullCmdLine is the offset of lineOfParameters inside the full command line; the
    /// parser passes zero when it received only the parameters.
    /// </summary>
    public CmdLineParametersScan( HCmdLineParametersParser parser, string lineOfParameters, int startPosInFullCmdLine )
    {
      HArgChecking.VerifyNotNulls( parser, lineOfParameters );
      Parser = parser;
      LineOfParameters = lineOfParameters;
      ParametersStartInFullCmdLine = startPosInFullCmdLine;
    } // CmdLineParametersScan

    /// <summary>
    /// Each call starts a fresh list and rescans from position zero. The final FlushParameter emits
    /// the last parameter, because no trailing whitespace triggers it; when nothing is open it
    /// returns at once.
    /// </summary>
    public HCmdLineParameter[] ExtractParameters()
    {
      ParamList = new List<HCmdLineParameter>();
      ResetParamProperties();
      Pos = 0;
      while( !IsInEnd )
        DoScan();
      FlushParameter();
      return ParamList.ToArray();
    } // ExtractParameters

    private readonly HCmdLineParametersParser Parser;
    private readonly string LineOfParameters;
    private readonly int ParametersStartInFullCmdLine;

    /// <summary>
    /// ParameterStartPos and SwitchKeyLength use -1 when no parameter or switch is open.
    /// SwitchKeyLength 0 means a switch character was seen with no key characters yet.
    /// </summary>
    private int ParameterStartPos;
    private int Pos;
    /// <summary>
    /// Counts every quote met in the current parameter; an odd value means the scanner is inside
    /// quotes.
    /// </summary>
    private int QuoteCount;
    private int SwitchKeyLength;
    private bool IsParamOpen;
    /// <summary>
    /// Set when an argument has begun, including right after a comma, so a flush can tell "/x:a,"
    /// (empty trailing argument) from "/x:".
    /// </summary>
    private bool IsKeyArgumentOpen;
    private bool WasSwitchKeyChecked;
    private bool HasSwitchKeyFromArgsSeparator;
    private bool IsHyphenSwitch;

    private List<HCmdLineParameter> ParamList;

    int Position
    {
      get { return Pos; }
    } // Position

    int Length
    {
      get { return LineOfParameters.Length; }
    } // Length

    bool IsInEnd
    {
      get { return Pos >= Length; }
    } // IsInEnd

    char CurrentChar
    {
      get { return LineOfParameters[Pos]; }
    } // CurrentChar

    char PreviousCharacter
    {
      get { return LineOfParameters[Pos - 1]; }
    } // PreviousCharacter

    bool IsPreviousCharacterQuote
    {
      // The Pos > 0 guard keeps PreviousCharacter from reading index -1.
      get { return Pos > 0 && IsParamQuoteCharacter( PreviousCharacter ); }
    } // IsPreviousCharacterQuote

    readonly StringBuilder KeyArgumentBuffer = new StringBuilder();
    readonly List<string> NakedKeyArguments = new List<string>();

    bool HasSmthForKeyArguments
    {
      get { return NakedKeyArguments.Count > 0 || KeyArgumentBuffer.Length > 0; }
    } // HasSmthForKeyArguments

    void ResetParamProperties()
    {
      // Called after each flush and before a scan, so no flag leaks from one parameter into the
      // next.
      IsHyphenSwitch = HasSwitchKeyFromArgsSeparator = WasSwitchKeyChecked = IsKeyArgumentOpen = IsParamOpen = false;
      KeyArgumentBuffer.Length = QuoteCount = 0;
      ParameterStartPos = SwitchKeyLength = -1;
      NakedKeyArguments.Clear();
    } // ResetParamProperties

    void SkipSpaces()
    {
      while( !IsInEnd && char.IsWhiteSpace( CurrentChar ) )
        Pos++;
    } // SkipSpaces

    void AppendKeyArgumentBuffer( char ch )
    {
      KeyArgumentBuffer.Append( ch );
      IsKeyArgumentOpen = true;
    } // AppendKeyArgumentBuffer

    void AppendKeyArgumentListFromBuffer()
    {
      // The quote-decorated buffer is stored after HString.UndecorateEmbracement processes it with
      // the quote character.
      NakedKeyArguments.Add( HString.UndecorateEmbracement( KeyArgumentBuffer.ToString(), ParamQuoteCharacter ) );
      KeyArgumentBuffer.Length = 0;
      IsKeyArgumentOpen = false;
    } // AppendKeyArgumentListFromBuffer

    /// <summary>
    /// Runs at most once per parameter, from the ':' branch or from the flush. The key starts at
    /// ParameterStartPos + 1, so ParameterStartPos + SwitchKeyLength indexes its last character;
    /// for "/ab-" that is 0 + 3, the '-'. For non-switches SwitchKeyLength is -1 and only the flag
    /// is set.
    /// </summary>
    void CheckSwitchKey()
    {
      if( !WasSwitchKeyChecked )
      {
        if( SwitchKeyLength == 0 )
          throw CreateParseExceptionWithPos( "Empty switch keys are inadmissible." );
        if( SwitchKeyLength > 0 && IsSwitchCharacterHyphen( LineOfParameters[ParameterStartPos + SwitchKeyLength] ) )
          throw CreateParseExceptionWithPos( "Switch key must not end with hyphen." );
        WasSwitchKeyChecked = true;
      }
    } // CheckSwitchKey

    /// <summary>
    /// These wrappers delegate to the parser's static tests, keeping one definition of each
    /// character class.
    /// </summary>
    static bool IsParamQuoteCharacter( char ch )
    {
      return HCmdLineParametersParser.IsParamQuoteCharacter( ch );
    } // IsParamQuoteCharacter

    static bool IsSwitchCharacter( char ch )
    {
      return HCmdLineParametersParser.IsSwitchCharacter( ch );
    } // IsSwitchCharacter

    static bool IsSwitchCharacterSlash( char ch )
    {
      return HCmdLineParametersParser.IsSwitchCharacterSlash( ch );
    } // IsSwitchCharacterSlash

    static bool IsSwitchCharacterHyphen( char ch )
    {
      return HCmdLineParametersParser.IsSwitchCharacterHyphen( ch );
    } // IsSwitchCharacterHyphen

    static bool IsSwitchKeyFromArgsSeparator( char ch )
    {
      return HCmdLineParametersParser.IsSwitchKeyFromArgsSeparator( ch );
    } // IsSwitchKeyFromArgsSeparator

    static bool IsSwitchKeyArgumentsSeparator( char ch )
    {
      return HCmdLineParametersParser.IsSwitchKeyArgumentsSeparator( ch );
    } // IsSwitchKeyArgumentsSeparator

    void DoScan()
    {
      // Between parameters, whitespace is skipped; inside an open parameter it is handled below as
      // a terminator or as quoted content.
      if( !IsParamOpen )
        SkipSpaces();
      if( IsInEnd )
        return;
      char ch = CurrentChar;
      if( !IsParamOpen )
      {
        IsParamOpen = true;
        ParameterStartPos = Pos;
        // The first character decides the kind: a leading quote opens quoting, '/' or '-' starts a
        // switch, and anything else is a plain value.
        if( IsParamQuoteCharacter( ch ) )
          QuoteCount = 1;
        else
          if( IsSwitchCharacter( ch ) )
        {
          IsHyphenSwitch = IsSwitchCharacterHyphen( ch );
          SwitchKeyLength = 0;
        } // else if
      } // if
      else
      {
        if( IsParamQuoteCharacter( ch ) )
        {
          // A quote that makes the count odd right after another quote is the second of a doubled
          // pair. Only the pair's first quote reaches the argument buffer. In "a""b" the count
          // runs 1, 2, 3, 4, and the third quote is skipped this way.
          if( HArith.IsOdd( ++QuoteCount ) && IsPreviousCharacterQuote )
          {
            Pos++;
            return;
          } // if
          if( SwitchKeyLength >= 0 )
          {
            if( HasSwitchKeyFromArgsSeparator )
            {
              if( KeyArgumentBuffer.Length > 0 && QuoteCount == 0 )
                throw CreateParseExceptionWithPos( "Unexpected double quote character in switch argument. (You may use double quotation marks for switch argument embracement, in conjunction with zero or more duplicated double quotes in the content.)" );
              AppendKeyArgumentBuffer( ch );
            } // if
            else
              throw CreateParseExceptionWithPos( "Unexpected double quote character in switch keyword zone." );
          } // if
        } // if
        else
        {
          // An even count means the character is outside quotes.
          if( HArith.IsEven( QuoteCount ) )
          {
            if( char.IsWhiteSpace( ch ) )
            {
              // Returns without advancing, so the next DoScan sees a closed parameter and skips
              // this whitespace.
              FlushParameter();
              return;
            } // if
            // Right after a closing quote, only ',' may follow, for any kind of parameter.
            // IsKeyArgumentOpen stays true so that an argument is still expected after the comma.
            if( IsPreviousCharacterQuote )
            {
              if( IsSwitchKeyArgumentsSeparator( ch ) )
              {
                AppendKeyArgumentListFromBuffer();
                IsKeyArgumentOpen = true;
              } // if
              else
                throw CreateParseExceptionWithPos( "Whitespace or double quote character or \"end of string\" was expected." );
              Pos++;
              return;
            } // if
          } // if
          // Zero quotes so far means ':' and '/' are structural here; once any quote appeared they
          // fall through as ordinary characters.
          if( QuoteCount == 0 )
          {
            if( IsSwitchCharacterSlash( ch ) && KeyArgumentBuffer.Length > 0 )
              throw CreateParseExceptionWithPos( "Slash character is permitted only at the beginning of the switch." );
            if( IsSwitchKeyFromArgsSeparator( ch ) && SwitchKeyLength >= 0 )
            {
              if( HasSwitchKeyFromArgsSeparator )
                throw CreateParseExceptionWithPos( "Repeated switch argument separator character. (You may use quotation marks to embrace any character as part of switch argument.)" );
              if( !HasSwitchKeyFromArgsSeparator )
              {
                if( SwitchKeyLength == 0 )
                  throw CreateParseExceptionWithPos( "Unexpected switch argument separator: Switch key is empty." );
                CheckSwitchKey();
              } // if
              HasSwitchKeyFromArgsSeparator = true;
              Pos++;
              return;
            } // if
          } // if
          // Before ':' each character lengthens the key; after ':' characters go to the argument
          // buffer, and unquoted commas split arguments.
          if( SwitchKeyLength >= 0 )
          {
            if( HasSwitchKeyFromArgsSeparator )
            {
              if( HArith.IsEven( QuoteCount ) && IsSwitchKeyArgumentsSeparator( ch ) )
              {
                AppendKeyArgumentListFromBuffer();
                IsKeyArgumentOpen = true;
              } // if
              else
                AppendKeyArgumentBuffer( ch );
            } // if
            else
            {
              if( IsSwitchCharacterHyphen( ch ) )
              {
                if( SwitchKeyLength == 0 )
                  throw CreateParseExceptionWithPos( "Unexpected hyphen character at the begining of switch key." );
                // Comparing with PreviousCharacter is safe here: SwitchKeyLength > 0 means at
                // least the switch character precedes Pos.
                if( PreviousCharacter == '-' )
                  throw CreateParseExceptionWithPos( "Repeated hyphen character in switch key." );
              } // if
              SwitchKeyLength++;
            }
          } // if
        } // else
      } // else
      Pos++;
    } // DoScan

    void FlushParameter()
    {
      if( !IsParamOpen )
        return;
      // Pos is at the terminating whitespace or at the end of input, so the substring excludes the
      // terminator.
      string rawValue = LineOfParameters.Substring( ParameterStartPos, Pos - ParameterStartPos );
      string nakedValue = null;
      int l = rawValue.Length;
      if( l == 0 )
        throw new InvalidOperationException( "Attempt to flush empty parameter in command line parameters parse." );
      if( QuoteCount > 0 )
      {
        // An odd count means a quote was never closed, for example "\"abc".
        if( HArith.IsOdd( QuoteCount ) )
          throw CreateParseExceptionWithPos( "Unclosed quotation mark in parameter encountered." );
        if( IsParamQuoteCharacter( rawValue[0] ) )
        {
          if( !IsParamQuoteCharacter( HString.LastChar( rawValue ) ) )
            throw CreateParseExceptionWithPos( "Leading quote character of parameter requies its pair quote at the end of the parameter." );
          // Strips only the outer pair; doubled quotes inside rawValue stay as they are in
          // nakedValue.
          nakedValue = rawValue.Substring( 1, l - 2 );
        } // if
      } // if
      if( nakedValue == null )
        nakedValue = rawValue;
      CheckSwitchKey();
      if( IsKeyArgumentOpen )
      {
        // A comma followed by nothing, as in "/x:a,", is rejected; "/x:a,\"\"" supplies an
        // explicit empty argument instead.
        if( KeyArgumentBuffer.Length == 0 && NakedKeyArguments.Count > 0 )
          throw CreateParseExceptionWithPos( "Empty switch key argument must be embraced with pair quotes if used as element of key argument list (comma separated array)." );
        AppendKeyArgumentListFromBuffer();
      } // if
      HCmdLineParameter param;
      // The key excludes the leading switch character and any ':' part; for "/out:a"
      // SwitchKeyLength is 3, giving "out".
      string switchKey = SwitchKeyLength > 0 ? rawValue.Substring( 1, SwitchKeyLength ) : null;
      HCmdLineKeyDefinition keyDef = switchKey != null ? Parser.GetSwitchKeyDefinition( switchKey ) : null;
      try
      {
        // Arguments are attached only when ':' was seen, so "/x" yields null and "/x:" an empty
        // array. The first position is absolute and the second relative.
        param = new HCmdLineParameter(
          ParametersStartInFullCmdLine + ParameterStartPos,
          ParameterStartPos,
          rawValue,
          nakedValue,
          switchKey,
          IsHyphenSwitch,
          switchKey != null && HasSwitchKeyFromArgsSeparator ? NakedKeyArguments.ToArray() : null,
          keyDef != null ? keyDef.Duplicate() : null
        );
      } // try
      catch( ArgumentException error )
      {
        // Constructor argument errors become parse exceptions at the current scan position.
        throw CreateParseExceptionWithPos( "Unexpected error in \"HCmdLineParameter\" constructor:\n{0}.", error.Message );
      } // catch
      ParamList.Add( param );
      ResetParamProperties();
    } // FlushParameter

  } // CmdLineParametersScan

} // CommonHelpers
