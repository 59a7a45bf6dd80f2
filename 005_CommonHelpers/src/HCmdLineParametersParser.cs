using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;

using CommonHelpers;

namespace CommonHelpers
{
  /// <summary>
  /// Helps to parse the command line arguments of some executable module.
  /// </summary>

  public class HCmdLineParametersParser
  {
    #region Public constants

    /// <summary>
    /// The parameter quote character: <c>\"</c>.
    /// </summary>

    public const char ParamQuoteCharacter = CmdLineParametersScan.ParamQuoteCharacter;

    /// <summary>
    /// The first switch character: <c>/</c>.
    /// </summary>

    public const char SwitchCharacterSlash = CmdLineParametersScan.SwitchCharacterSlash;

    /// <summary>
    /// The second switch character: <c>-</c>.
    /// </summary>

    public const char SwitchCharacterHyphen = CmdLineParametersScan.SwitchCharacterHyphen;

    /// <summary>
    /// The switch key from its arguments separator character: <c>:</c>.
    /// </summary>

    public const char SwitchKeyFromArgsSeparator = CmdLineParametersScan.SwitchKeyFromArgsSeparator;

    /// <summary>
    /// The switch key arguments separator character: <c>,</c>.
    /// </summary>

    public const char SwitchKeyArgumentsSeparator = CmdLineParametersScan.SwitchKeyArgumentsSeparator;

    #endregion

    #region Constructor

    /// <summary>
    /// Default constructor, with <see cref="HCmdLineParametersParseOptions"/>
    /// constructed using default constructor.
    /// </summary>

    public HCmdLineParametersParser()
      : this( null )
    {
    } // constructor

    /// <summary>
    /// Initializes parse options with the specified options or with a newly
    /// constructed ones if null.
    /// </summary>
    /// <param name="options">
    /// Options to initialize parser with, or null to construct the default ones.
    /// Caller may modify the <paramref name="options"/> without accounting on
    /// further behavior of a parser.
    /// </param>

    public HCmdLineParametersParser( [HOptional] HCmdLineParametersParseOptions options )
    {
      // The key comparer is fixed now, so a change to the comparer in the options after this point
      // does not affect how definitions are looked up.
      _Options_ = options ?? new HCmdLineParametersParseOptions();
      _SwitchKeyDefs_ = new HSimpleDictionary<string, HCmdLineKeyDefinition>( Options.KeyComparer );
    } // constructor

    static HCmdLineParametersParser()
    {
      CommonHelpers_Plus.Access();
    } // static constructor

    /// <summary>
    /// Returns a duplicate of switch key definitions and other parse options.
    /// </summary>

    public HCmdLineParametersParseOptions GetOptions()
    {
      return Options.Duplicate();
    } // GetOptions

    #endregion

    #region Parse

    public bool ParseAttempt { get; private set; }
    public bool HasParsed { get; private set; }

    /// <summary>
    /// Parses the command line arguments, without returning last position
    /// index.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// Argument <paramref name="lineOfParameters"/> is null.
    /// </exception>
    /// <exception cref="HCmdLineParametersParseException">
    /// The specified line cannot be successfully parsed by certain reason.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// Object has already been parsed. Or some another reason is known in case
    /// of derived class.
    /// </exception>
    /// <seealso cref="HasParsed"/>
    /// <remarks>
    /// The operation uses <see cref="Options"/>. The caller may additionally
    /// add switch key definitions to the collection of switch key definitions
    /// <see cref="SwitchKeyDefs"/>.
    /// </remarks>

    public void Parse( string lineOfParameters )
    {
      Parse( lineOfParameters, false );
    } // Parse

    /// <summary>
    /// Parses the command line arguments within the specified line.
    /// </summary>
    /// <param name="lineOfParameters">
    /// The whole line of parameters, or full command line line with program path,
    /// depending on the other parameter.
    /// </param>
    /// <param name="isFullCommandLine">
    /// When false, it is considered that <paramref name="lineOfParameters"/>
    /// does not contain path component (that is usually the first element of
    /// command line arguments array in the case of console application).
    /// When true, <paramref name="lineOfParameters"/> contains the whole
    /// command line, with the first element path to the executable module and
    /// command line parameters needed to launch application. This full command
    /// line is used in the case of GUI application.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// Argument <paramref name="lineOfParameters"/> is null.
    /// </exception>
    /// <exception cref="HCmdLineParametersParseException">
    /// The specified line cannot be successfully parsed by certain reason.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// Object has already been parsed. Or some another reason is known in case
    /// of derived class.
    /// </exception>
    /// <seealso cref="HasParsed"/>
    /// <remarks>
    /// The operation uses <see cref="Options"/>. The caller may additionally
    /// add switch key definitions to the collection of switch key definitions
    /// <see cref="SwitchKeyDefs"/>.
    /// </remarks>
    /// <seealso cref="IsFullCommandLine"/>

    public void Parse( string lineOfParameters, bool isFullCommandLine )
    {
      // Set before argument checks and never reset, so it stays true even after a failed parse.
      ParseAttempt = true;
      HArgChecking.VerifyNotNull( lineOfParameters );
      // Everything from a previous parse is cleared first, so a failed parse leaves no stale
      // results and HasParsed stays false.
      HasParsed = false;
      _ExeModulePath_ = _FullCommandLine_ = _LineOfParameters_ = null;
      _IsFullCommandLine_ = false;
      _Parameters_ = null;
      _SwitchKeyDictionary_ = null;
      _UnnamedParameters_ = null;
      // Trailing whitespace is removed first, so the last parameter always ends at the end of the
      // string and the path loop below sees the real last character.
      HString.TrimEnd( ref lineOfParameters );
      int p = 0;
      // This is an assignment, not a comparison: the flag is stored and then tested.
      if( _IsFullCommandLine_ = isFullCommandLine )
      {
        if( lineOfParameters == "" )
          throw new HCmdLineParametersParseException( "Absent executable module path in full command line." );
        bool hasDQuote = IsDQuoteChar( lineOfParameters[0] );
        int l = lineOfParameters.Length;
        if( hasDQuote )
          p++;
        for( ; p < l; p++ )
        {
          char ch = lineOfParameters[p];
          if( hasDQuote && IsDQuoteChar( ch ) )
          {
            // The ++ moves past the closing quote before breaking, so p ends just after the quoted
            // path. A doubled quote inside a quoted path is rejected, not unescaped.
            if( ++p < l && IsDQuoteChar( lineOfParameters[p] ) )
              throw new HCmdLineParametersParseException( "Unexpected repeated double quote character in part of executable module path.", p, true );
            break;
          } // if
          if( !hasDQuote && char.IsWhiteSpace( ch ) )
          {
            break;
          } // if
          // Reached only when the last character is not a quote, so the quoted path was never
          // closed.
          if( hasDQuote && p == l - 1 )
            throw new HCmdLineParametersParseException( "Unclosed double quotation mark in executable module path.", p, true );
        } // for
        _FullCommandLine_ = lineOfParameters;
        // For "\"C:\\a b\\x.exe\" /k" p is 14, and the path is taken without its enclosing quotes.
        _ExeModulePath_ = HString.UndecorateEmbracement( lineOfParameters.Substring( 0, p ), '\"' );
        HString.SkipWhiteSpaces( lineOfParameters, ref p );
        _LineOfParameters_ = lineOfParameters.Substring( p );
      } // if
      else
        _LineOfParameters_ = lineOfParameters;
      // p is the offset of the parameters within the full line, so scan positions can be mapped
      // back to the full command line; for a plain parameters line it is 0.
      _Parameters_ = new CmdLineParametersScan( this, _LineOfParameters_, p ).ExtractParameters();
      // Parsing counts as done only after the key checks pass, so a definition error also leaves
      // HasParsed false.
      ExamineKeys();
      HasParsed = true;
    } // Parse

    static bool IsDQuoteChar( char ch )
    {
      return ch == '\"';
    } // IsDQuoteChar

    /// <summary>
    /// Invokes the overload of <see cref="Parse(string,bool)"/> with the second
    /// parameter value equal to true,
    /// using the full command line of the current process passed from the
    /// system.
    /// </summary>
    /// <seealso cref="Parse(string,bool)"/>

    [MethodImpl( MethodImplOptions.NoInlining )]
    public void ParseProcessCommandLine()
    {
      // Environment.CommandLine includes the program path, so the full-command-line form is used.
      Parse( Environment.CommandLine, true );
    } // ParseProcessCommandLine

    #endregion

    #region Get table

    /// <summary>
    /// Returns a number of parameters.
    /// </summary>
    /// <exception cref="InvalidOperationException">Command line arguments have not been parsed.</exception>
    /// <remarks>The result is always greater than or equal to zero.</remarks>
    /// <seealso cref="ParameterCount"/>

    [HStrictResult]
    public int ParamCount
    {
      get
      {
        return Parameters.Length;
      }
    } // ParamCount

    /// <summary>
    /// Returns a value indicating whether there is at least one parameter.
    /// </summary>
    /// <exception cref="InvalidOperationException">Command line arguments have not been parsed.</exception>

    [HStrictResult]
    public bool HasParameters
    {
      get
      {
        return ParamCount > 0;
      }
    } // HasParameters

    /// <summary>
    /// Gets the parameter by its zero-based index, as it occurred in the
    /// command line.
    /// </summary>
    /// <exception cref="InvalidOperationException">Command line arguments have not been parsed.</exception>

    [HStrictResult]
    public HCmdLineParameter this[int idx]
    {
      get
      {
        return Parameters[idx];
      } // get
    } // this[]

    /// <summary>
    /// Returns a number of parameters.
    /// </summary>
    /// <exception cref="InvalidOperationException">Command line arguments have not been parsed.</exception>
    /// <remarks>The result is always greater than or equal to zero.</remarks>
    /// <seealso cref="ParamCount"/>

    [HStrictResult]
    public int ParameterCount
    {
      get
      {
        return Parameters.Length;
      }
    } // ParameterCount

    /// <summary>
    /// Returns number of switch keys.
    /// </summary>
    /// <exception cref="InvalidOperationException">Command line arguments have not been parsed.</exception>
    /// <remarks>
    /// The result is always greater than or equal to zero, and less than or
    /// equal to the <see cref="ParameterCount"/>.
    /// </remarks>

    [HStrictResult]
    public int SwitchKeyCount
    {
      get
      {
        return SwitchKeyDictionary.Count;
      }
    } // SwitchKeyCount

    /// <summary>
    /// Returns a value indicating whether the switch keys collection is not empty.
    /// </summary>
    /// <exception cref="InvalidOperationException">Command line arguments have not been parsed.</exception>
    /// <seealso cref="StrictGetParameter"/>

    [HStrictResult]
    public bool HasSwitchKeys
    {
      get
      {
        return SwitchKeyCount > 0;
      }
    } // HasSwitchKeys

    /// <summary>
    /// Returns number of unnamed parameters.
    /// </summary>
    /// <exception cref="InvalidOperationException">Command line arguments have not been parsed.</exception>
    /// <remarks>
    /// The result is always greater than or equal to zero, and less than or
    /// equal to the <see cref="ParameterCount"/>.
    /// </remarks>

    [HStrictResult]
    public int UnnamedParamCount
    {
      get
      {
        return UnnamedParameters.Length;
      }
    } // UnnamedParamCount

    /// <summary>
    /// Returns a value indicating whether there is at least one unnamed parameter.
    /// </summary>
    /// <exception cref="InvalidOperationException">Command line arguments have not been parsed.</exception>

    [HStrictResult]
    public bool HasUnnamedParameters
    {
      get
      {
        return UnnamedParameters.Length != 0;
      }
    } // HasUnnamedParameters

    /// <summary>
    /// Gets the parameter by the specified switch keyword.
    /// </summary>
    /// <param name="key">
    /// Switch keyword, provided without the switch character (<c>"/"</c>,
    /// or <c>"-"</c> for Hyphen switch).
    /// </param>
    /// <remarks>
    /// This is the readonly wrapper over the internal dictionary
    /// containing parse results in the sense of switch keyword key.
    /// </remarks>

    [HOptionalValue]
    public HCmdLineParameter this[string key]
    {
      get
      {
        // Works only after a successful parse; a missing key yields null here, while
        // StrictGetParameter throws.
        return SwitchKeyDictionary[key];
      } // get
    } // this[]

    /// <summary>
    /// Gets the internal readonly collection containing parse results, if they
    /// have been parsed, or throws exception otherwise.
    /// </summary>
    /// <exception cref="InvalidOperationException">Command line arguments have not been parsed.</exception>

    [HStrictResult]
    [HReadonlyObject]
    protected HSimpleDictionary<string, HCmdLineParameter> SwitchKeyDictionary
    {
      get
      {
        VerifyParsed();
        return _SwitchKeyDictionary_;
      } // get
    } // SwitchKeyDictionary
    private HSimpleDictionary<string, HCmdLineParameter> _SwitchKeyDictionary_;

    #endregion

    #region Get by key

    /// <summary>
    /// Indicates whether command line arguments contain the specified switch.
    /// </summary>
    /// <param name="key">
    /// Switch keyword, provided without the switch character (<c>"/"</c>,
    /// or <c>"-"</c> for Hyphen switch).
    /// </param>

    public bool ContainsSwitchKey( string key )
    {
      return SwitchKeyDictionary.ContainsKey( key );
    } // ContainsSwitchKey

    /// <summary>
    /// Gets the parameter by the specified switch keyword.
    /// </summary>
    /// <param name="key">
    /// Switch keyword, provided without the switch character (<c>"/"</c>,
    /// or <c>"-"</c> for Hyphen switch).
    /// </param>
    /// <returns>The command line parameter.</returns>
    /// <exception cref="ArgumentNullException">
    /// Argument <paramref name="key"/> is null.
    /// </exception>
    /// <exception cref="KeyNotFoundException">
    /// Key was not foundin command line arguments.
    /// </exception>
    /// <exception cref="InvalidOperationException">Command line arguments have not been parsed.</exception>

    [HStrictResult]
    public HCmdLineParameter StrictGetParameter( string key )
    {
      return SwitchKeyDictionary.StrictGetValue( key );
    } // StrictGetParameter

    /// <summary>
    /// Gets the parameter by the specified switch zero-based parameter idx.
    /// </summary>
    /// <param name="paramIdx">
    /// Zero-based index of the parameter, as it occurred in the command line.
    /// </param>
    /// <exception cref="InvalidOperationException">
    /// Command line arguments have not been parsed.
    /// </exception>

    [HOptionalResult]
    public HCmdLineParameter GetParameterByIdx( int paramIdx )
    {
      return Parameters[paramIdx];
    } // GetParameterByIdx

    /// <summary>
    /// Gets switch key arguments, or null if there were no the switch arguments
    /// specified in the parse operation.
    /// </summary>
    /// <param name="key">
    /// Switch keyword, provided without the switch character (<c>"/"</c>,
    /// or <c>"-"</c> for Hyphen switch).
    /// </param>
    /// <exception cref="KeyNotFoundException">
    /// Key was not foundin command line arguments.
    /// </exception>
    /// <exception cref="InvalidOperationException">Command line arguments have not been parsed.</exception>
    /// <remarks>
    ///
    /// The following table summarises all cases of the method usage.
    ///
    /// Switch representation in command line arguments | Method result  | <see cref="GetSwitchKeyArgumentCount"/>    | Comment
    /// ------------------------------------------------|----------------|--------------------------------------------|--------------
    /// <c>"/x"</c>                                     | null           | <c>0</c>                                   |
    /// <c>"/x:"</c>                                    | new string[0] | <c>0</c>                                   |
    /// <c>"/x:a"</c>                                   | { "a" }        | <c>1</c>                                   |
    /// <c>"/x:a,b,c"</c>                               | { "a", "b", "c" } | <c>3</c>
    ///
    /// Keys are case sensitive or insensitive as it was specified in the
    /// <see cref="Options"/> for the parse operation.
    /// </remarks>
    /// <seealso cref="GetSwitchKeyArgument"/>
    /// <seealso cref="StrictGetParameter"/>

    [HOptionalResult]
    public string[] GetSwitchKeyArguments( string key )
    {
      HCmdLineParameter param = SwitchKeyDictionary.StrictGetValue( key );
      string[] switchKeyArgs = param.NakedSwitchKeyArguments;
      // A copy is returned so callers cannot change the cached arguments.
      return switchKeyArgs != null ? HArray.Duplicate( switchKeyArgs ) : null;
    } // GetSwitchKeyArguments

    /// <summary>
    /// Gets count of values returned by <see cref="GetSwitchKeyArguments"/>.
    /// </summary>
    /// <param name="key">
    /// Switch keyword, provided without the switch character (<c>"/"</c>,
    /// or <c>"-"</c> for Hyphen switch).
    /// </param>
    /// <exception cref="KeyNotFoundException">
    /// Key was not foundin command line arguments.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// Command line arguments have not been parsed.
    /// </exception>
    /// <seealso cref="GetSwitchKeyArguments"/>

    public int GetSwitchKeyArgumentCount( string key )
    {
      HCmdLineParameter param = SwitchKeyDictionary.StrictGetValue( key );
      string[] switchKeyArgs = param.NakedSwitchKeyArguments;
      return switchKeyArgs != null ? switchKeyArgs.Length : 0;
    } // GetSwitchKeyArgumentCount

    /// <summary>
    /// Gets count of values returned by <see cref="GetSwitchKeyArguments"/>,
    /// and returns -1 if the result is null (specific case).
    /// </summary>
    /// <param name="key">
    /// Switch keyword, provided without the switch character (<c>"/"</c>,
    /// or <c>"-"</c> for Hyphen switch).
    /// </param>
    /// <exception cref="KeyNotFoundException">
    /// Key was not foundin command line arguments.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// Command line arguments have not been parsed.
    /// </exception>
    /// <seealso cref="GetSwitchKeyArguments"/>
    /// <seealso cref="GetSwitchKeyArgumentCount"/>

    [HOptionalResult]
    public int GetSwitchKeyArgCountOrMinusOne( string key )
    {
      HCmdLineParameter param = SwitchKeyDictionary.StrictGetValue( key );
      string[] switchKeyArgs = param.NakedSwitchKeyArguments;
      return switchKeyArgs != null ? switchKeyArgs.Length : -1;
    } // GetSwitchKeyArgCountOrMinusOne

    /// <summary>
    /// Gets the switch key argument by the specified switch key and argument zero-based index.
    /// </summary>
    /// <param name="key">
    /// Switch keyword, provided without the switch character (<c>"/"</c>,
    /// or <c>"-"</c> for Hyphen switch).
    /// </param>
    /// <param name="idx">
    /// Zero-based index of the switch key argument.
    /// </param>
    /// <exception cref="KeyNotFoundException">
    /// Key was not foundin command line arguments.
    /// </exception>
    /// <exception cref="ArgumentOutOfRangeException">
    /// Argument out of range: switch argument index is less than zero or greater
    /// than or equal to the number of actual arguments in the specific switch
    /// command line parameter.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// Command line arguments have not been parsed.
    /// </exception>
    /// <seealso cref="GetSwitchKeyArguments"/>

    [HStrictResult]
    public string GetSwitchKeyArgument( string key, int idx )
    {
      // The index goes to the parameter's own indexer, so the range check is the parameter's.
      return SwitchKeyDictionary.StrictGetValue( key )[idx];
    } // GetSwitchKeyArgument

    /// <summary>
    /// Gets the unnamed parameter by the specified zero-based index.
    /// </summary>
    /// <param name="idx">
    /// Zero-based index of the unnamed parameter in the list of unnamed parameters.
    /// </param>
    /// <exception cref="ArgumentOutOfRangeException">
    /// Argument out of range: <paramref name="idx"/> is less than zero or
    /// greater than or equal to <see cref="UnnamedParamCount"/>.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// Command line arguments have not been parsed.
    /// </exception>

    public string GetUnnamedParameter( int idx )
    {
      return UnnamedParameters[idx];
    } // GetUnnamedParameter

    /// <summary>
    /// Returns a duplicate of the array containing list of unnamed parameters.
    /// Each element of the resulted array represents a naked parameter
    /// value (content) as it occurred in the command line arguments.
    /// </summary>
    /// <exception cref="InvalidOperationException">
    /// Command line arguments have not been parsed.
    /// </exception>
    /// <remarks>
    ///
    /// The result is a duplicate of an array of strings. Original array is
    /// created at the> parse operation and cached internally. The method thus
    /// allows only read access to the internally cached array.
    /// For direct access, look at HotSpot-value-aware protected property
    /// <see cref="UnnamedParameters"/>.
    /// </remarks>
    /// <seealso cref="GetParameterByIdx"/>
    /// <seealso cref="StrictGetParameter"/>
    /// <seealso cref="StrictGetParameter"/>

    public string[] GetUnnamedParameters()
    {
      return HArray.Duplicate( UnnamedParameters );
    } // GetUnnamedParameters

    /// <summary>
    /// Returns the concatenation of switch key arguments with apropriate
    /// comma separator characters.
    /// </summary>
    /// <param name="key">
    /// Switch keyword, provided without the switch character (<c>"/"</c>,
    /// or <c>"-"</c> for Hyphen switch).
    /// </param>
    /// <remarks>
    /// The result may be any pattern string parsable with the default options.
    /// Argument array is treated as it was a list of switch key arguments of
    /// a parse operation. The result is:
    /// <list type="bullet">
    /// <item>
    /// <c>""</c> (empty string) if argument is empty,
    /// </item>
    /// <item>
    /// redecorated version of a switch key argument if a single value,
    /// </item>
    /// <item>
    /// concatenated string with each element, decorated with double quote
    /// characters, and separated with <c>','</c> characters.
    /// </item>
    /// </list>
    /// </remarks>
    /// <seealso cref="ConcatenateKeyArgs"/>

    public string GetKeyArgConcatenation( string key )
    {
      // An argument array that is null, from "/x" with no colon, gives an empty string through
      // ConcatenateKeyArgs.
      return ConcatenateKeyArgs( StrictSwitchKeyArguments( key ) );
    } // GetKeyArgConcatenation

    /// <summary>
    /// Returns the array of switch keys.
    /// </summary>
    /// <exception cref="InvalidOperationException">
    /// Command line arguments have not been parsed.
    /// </exception>

    public string[] GetKeyArray()
    {
      // The true flag is passed to the key-array call of the dictionary.
      return SwitchKeyDictionary.GetKeyArray( true );
    } // GetKeyArray

    /// <summary>
    /// Returns the list of concatenations of switch key arguments for each
    /// corresponding key in <see cref="GetKeyArray"/>.
    /// </summary>
    /// <remarks>
    /// The result is a list of similar strings as returned byh
    /// <see cref="GetKeyArgConcatenation"/>. In this particular case, empty
    /// string is stored into the resulted collection for keys with no switch
    /// key arguments.
    /// </remarks>

    public string[] GetKeyArgConcatenations()
    {
      List<string> result = new List<string>();
      // The values come in dictionary order, so each string matches the key at the same index of
      // GetKeyArray when both use the same ordering.
      foreach( HCmdLineParameter param in SwitchKeyDictionary.GetValueArray( true ) )
        result.Add( ConcatenateKeyArgs( param.NakedSwitchKeyArguments ) );
      return result.ToArray();
    } // GetKeyArgConcatenations

    #endregion

    #region Switch key definitions

    /// <summary>
    /// Returns number of registered switch key definitions.
    /// </summary>
    /// <remarks>
    /// The result is always greater than or equal to zero.
    /// </remarks>
    public int SwitchKeyDefinitionCount
    {
      get
      {
        return SwitchKeyDefs.Count;
      }
    } // SwitchKeyDefinitionCount

    /// <summary>
    /// Adds the key defintion that switch key must occur in one, and only one
    /// instance.
    /// </summary>
    /// <param name="switchKey">The switch key that is necessary to define.</param>
    /// <exception cref="ArgumentNullException">Argument <paramref name="switchKey"/> is null.</exception>
    /// <exception cref="ArgumentException">Switch key is empty or ends with <c>'-'</c> character.</exception>
    /// <exception cref="InvalidOperationException">Definition cannot be added
    /// because parse operation has already started.</exception>
    /// <remarks>Appending to the end of the list of key definitions.</remarks>

    public void AddSwitchKeyDef( string switchKey )
    {
      // Checks HasParsed, not ParseAttempt, so definitions can still be added after a failed
      // parse.
      VerifyNoParseAttempt();
      // The indexer setter replaces any earlier definition for an equal key under the options
      // comparer.
      SwitchKeyDefs[switchKey] = new HCmdLineKeyDefinition( switchKey );
    } // AddSwitchKeyDef

    /// <summary>
    /// Adds the key defintion that indicates whether the key is required or not.
    /// </summary>
    /// <param name="switchKey">The switch key that is necessary to define.</param>
    /// <param name="required">Pass true to indicate that the key is required.</param>
    /// <exception cref="ArgumentNullException">Argument <paramref name="switchKey"/> is null.</exception>
    /// <exception cref="ArgumentException">Switch key is empty or ends with <c>'-'</c> character.</exception>
    /// <exception cref="InvalidOperationException">Definition cannot be added
    /// because parse operation has already started.</exception>
    /// <remarks>Appending to the end of the list of key definitions.</remarks>

    public void AddSwitchKeyDef( string switchKey, bool required )
    {
      VerifyNoParseAttempt();
      SwitchKeyDefs[switchKey] = new HCmdLineKeyDefinition( switchKey, required );
    } // AddSwitchKeyDef

    /// <summary>
    /// Adds the key defintion that indicates whether the key is required or not,
    /// and the supposed switch key argumentation.
    /// </summary>
    /// <param name="switchKey">The switch key that is necessary to define.</param>
    /// <param name="argumentation">Argumentation for the switch key.</param>
    /// <exception cref="ArgumentNullException">Argument <paramref name="switchKey"/> is null.</exception>
    /// <exception cref="ArgumentException">Switch key is empty or ends with <c>'-'</c> character.</exception>
    /// <exception cref="InvalidOperationException">Definition cannot be added
    /// because parse operation has already started.</exception>
    /// <remarks>Appending to the end of the list of key definitions.</remarks>

    public void AddSwitchKeyDef( string switchKey, HCmdLineKeyArgumentation argumentation )
    {
      VerifyNoParseAttempt();
      SwitchKeyDefs[switchKey] = new HCmdLineKeyDefinition( switchKey, false, argumentation );
    } // AddSwitchKeyDef

    /// <summary>
    /// Adds the key defintion that indicates whether the key is required or not,
    /// and the supposed switch key argumentation.
    /// </summary>
    /// <param name="switchKey">The switch key that is necessary to define.</param>
    /// <param name="required">Pass true to indicate that the key is required.</param>
    /// <param name="argumentation">Argumentation for the switch key.</param>
    /// <exception cref="ArgumentNullException">Argument <paramref name="switchKey"/> is null.</exception>
    /// <exception cref="ArgumentException">Switch key is empty or ends with <c>'-'</c> character.</exception>
    /// <exception cref="InvalidOperationException">Definition cannot be added
    /// because parse operation has already started.</exception>
    /// <remarks>Appending to the end of the list of key definitions.</remarks>

    public void AddSwitchKeyDef( string switchKey, bool required, HCmdLineKeyArgumentation argumentation )
    {
      VerifyNoParseAttempt();
      SwitchKeyDefs[switchKey] = new HCmdLineKeyDefinition( switchKey, required, argumentation );
    } // AddSwitchKeyDef

    /// <summary>
    /// Gets key defintion by switch key, or null if the specified switch key is
    /// absent in the collection.
    /// </summary>
    /// <param name="switchKey">The switch key.</param>
    /// <exception cref="ArgumentNullException">Argument <paramref name="switchKey"/> is null.</exception>
    /// <exception cref="ArgumentException">Switch key is empty or ends with <c>'-'</c> character.</exception>

    [HOptionalResult]
    public HCmdLineKeyDefinition GetSwitchKeyDefinition( string switchKey )
    {
      // Duplicates are handed out so callers cannot change the stored definitions.
      HCmdLineKeyDefinition result = SwitchKeyDefs[switchKey];
      return result != null ? result.Duplicate() : null;
    } // GetSwitchKeyDefinition

    /// <summary>
    /// Gets key defintion by switch key, or raises exception if the specified
    /// switch key is absent in the collection.
    /// </summary>
    /// <param name="switchKey">The switch key.</param>
    /// <exception cref="ArgumentNullException">Argument <paramref name="switchKey"/> is null.</exception>
    /// <exception cref="ArgumentException">Switch key is empty or ends with <c>'-'</c> character.</exception>
    /// <exception cref="KeyNotFoundException">Switch key is not defined.</exception>

    [HStrictResult]
    public HCmdLineKeyDefinition StrictGetSwitchKeyDefinition( string switchKey )
    {
      return SwitchKeyDefs.StrictGetValue( switchKey );
    } // GetSwitchKeyDefinition

    /// <summary>
    /// Returns the entire collection of key defintions.
    /// </summary>
    /// <param name="asStrictReadonly">
    /// Pass true to make strict readonly version of the result,
    /// or false in case of a simple new dictionary.
    /// </param>
    /// <remarks>
    /// The operation duplicates key definitions from the internal collection
    /// of key definitions. To get one by one, look at <see cref="GetSwitchKeyDefinition"/>,
    /// <see cref="StrictGetSwitchKeyDefinition"/>, <see cref="SwitchKeyDefinitionCount"/>.
    /// </remarks>

    public HSimpleDictionary<string, HCmdLineKeyDefinition> GetSwitchKeyDefinitions( bool asStrictReadonly = true )
    {
      // Uses the same comparer as the stored definitions, so the copy looks keys up the same way.
      HSimpleDictionary<string, HCmdLineKeyDefinition> result = new HSimpleDictionary<string, HCmdLineKeyDefinition>( SwitchKeyDefs.Comparer );
      foreach( KeyValuePair<string, HCmdLineKeyDefinition> pair in SwitchKeyDefs )
        result.Add( pair.Key, pair.Value.Duplicate() );
      return asStrictReadonly ? result.MakeStrictReadonly() : result;
    } // GetSwitchKeyDefinitions

    #endregion

    #region Version with parameter pack

    /// <summary>
    /// Returns the concatenation of switch key arguments with apropriate
    /// comma separator characters.
    /// </summary>
    /// <param name="nakedValues">
    /// List of naked values, as a <c>params</c> feature of C#.
    /// </param>
    /// <remarks>
    /// The result may be any pattern string parsable with the default options.
    /// The result is:
    /// <list type="bullet">
    /// <item>
    /// <c>""</c> (empty string) if <paramref name="nakedValues"/> is null or
    /// empty array,
    /// </item>
    /// <item>
    /// redecorated version of a switch key argument if a single value,
    /// </item>
    /// <item>
    /// concatenated string with each element, decorated with double quote
    /// characters, and separated with <c>','</c> characters.
    /// </item>
    /// </list>
    /// </remarks>

    public static string ConcatenateKeyArgs( [HOptional] params string[] nakedValues )
    {
      // Null gives an empty string, but an empty array also gives an empty string because the loop
      // below never runs.
      if( nakedValues == null )
        return "";
      // A null element is rejected, since it cannot be quoted.
      HArgChecking.VerifyNotNulls( nakedValues );
      StringBuilder builder = new StringBuilder();
      bool isComma = false;
      foreach( string s in nakedValues )
      {
        if( isComma )
          builder.Append( "," );
        // Every element is quoted, even a single one. ["a\"b", "c"] becomes "\"a\"\"b\",\"c\"",
        // which the scanner reads back into the same two values.
        builder.Append( '\"' );
        string s2 = s;
        for( int i = 0; i < s2.Length; i++ )
        {
          char ch = s2[i];
          builder.Append( ch );
          // Inner quotes are doubled, the same escape the scanner removes when it reads quoted
          // text.
          if( IsParamQuoteCharacter( ch ) )
            builder.Append( ch );
        } // for
        builder.Append( '\"' );
        isComma = true;
      } // foreach
      return builder.ToString();
    } // ConcatenateKeyArgs

    #endregion

    #region Other static inquiries

    public static bool IsParamQuoteCharacter( char ch )
    {
      return ch == ParamQuoteCharacter;
    } // IsParamQuoteCharacter

    public static bool IsSwitchCharacter( char ch )
    {
      return IsSwitchCharacterSlash( ch ) || IsSwitchCharacterHyphen( ch );
    } // IsSwitchCharacter

    public static bool IsSwitchCharacterSlash( char ch )
    {
      return ch == SwitchCharacterSlash;
    } // IsSwitchCharacterSlash

    public static bool IsSwitchCharacterHyphen( char ch )
    {
      return ch == SwitchCharacterHyphen;
    } // IsSwitchCharacterHyphen

    public static bool IsSwitchKeyFromArgsSeparator( char ch )
    {
      return ch == SwitchKeyFromArgsSeparator;
    } // IsSwitchKeyFromArgsSeparator

    public static bool IsSwitchKeyArgumentsSeparator( char ch )
    {
      return ch == SwitchKeyArgumentsSeparator;
    } // IsSwitchKeyArgumentsSeparator

    #endregion

    #region Protected

    /// <summary>
    /// Provides read access to the parse options.
    /// </summary>
    protected HCmdLineParametersParseOptions Options
    {
      get { return _Options_; }
    } // Options
    private readonly HCmdLineParametersParseOptions _Options_;

    /// <summary>
    /// Provides direct acces to the internally managed list of parameters,
    /// acquired as a parse result.
    /// </summary>
    /// <exception cref="InvalidOperationException">Command line arguments have not been parsed.</exception>

    [HStrictResult]
    protected HCmdLineParameter[] Parameters
    {
      get
      {
        VerifyParsed();
        return _Parameters_;
      } // get
    } // Parameters
    private HCmdLineParameter[] _Parameters_;

    /// <summary>
    /// Provides direct acces to the internally managed array of unnamed
    /// parameters, acquired as a parse result.
    /// </summary>
    /// <exception cref="InvalidOperationException">Command line arguments have not been parsed.</exception>

    [HStrictResult]
    protected string[] UnnamedParameters
    {
      get
      {
        VerifyParsed();
        return _UnnamedParameters_;
      } // get
    } // UnnamedParameters
    private string[] _UnnamedParameters_;

    /// <summary>
    /// Gets the collection of switch key definitions, if they had been
    /// populated with one by one special methods.
    /// </summary>

    protected HSimpleDictionary<string, HCmdLineKeyDefinition> SwitchKeyDefs
    {
      get { return _SwitchKeyDefs_; }
    } // SwitchKeyDefs
    private readonly HSimpleDictionary<string, HCmdLineKeyDefinition> _SwitchKeyDefs_;

    /// <summary>
    /// Gets the naked switch key arguments of the parameter with the specified
    /// switch key, without duplicating them.
    /// </summary>
    /// <exception cref="KeyNotFoundException">
    /// Key was not foundin command line arguments.
    /// </exception>
    /// <exception cref="InvalidOperationException">Command line arguments have not been parsed.</exception>

    [HStrictResult]
    protected string[] StrictSwitchKeyArguments( string key )
    {
      return SwitchKeyDictionary.StrictGetValue( key ).NakedSwitchKeyArguments;
    } // StrictSwitchKeyArguments

    /// <summary>
    /// Runs after the scan; it checks each key against its definition, builds the key dictionary
    /// and the list of unnamed values, and then checks required keys.
    /// </summary>
    void ExamineKeys()
    {
      _SwitchKeyDictionary_ = new HSimpleDictionary<string, HCmdLineParameter>( Options.KeyComparer );
      List<string> unnamedParameters = new List<string>();
      foreach( HCmdLineParameter param in _Parameters_ )
      {
        if( !param.HasSwitchKey )
        {
          if( !Options.AllowUnnamedParameters )
            throw new HCmdLineParametersParseException( "Unnamed parameters (without switch key) are not allowed.", param.RelativeStartPosition - 1 );
          unnamedParameters.Add( param.NakedValue );
        } // if
        else
        {
          string key = param.SwitchKey;
          // The lookup uses the options comparer, so a key spelled differently under
          // case-insensitive options is stored under the spelling from the definition.
          HCmdLineKeyDefinition keyDef = SwitchKeyDefs[key];
          if( keyDef != null )
            key = keyDef.SwitchKey;
          // The lambda always throws, so each call below ends the parse.
          Action<string> raiseError = messageBase =>
          {
            throw HCmdLineParametersParseExceptionCreator.Create( param.RelativeStartPosition - 1, "{0}: \"{1}\" (key name).{2}",
              messageBase, param.SwitchKeyWithSign,
              Options.UseCaseInsensitiveKeys ? "\n(Case insensitive option was used for parse operation.)" : "" );
          };
          // Checked against the canonical key, so "/A" and "/a" count as a repeat when keys are
          // case insensitive.
          if( _SwitchKeyDictionary_.ContainsKey( key ) )
            raiseError( "Repeated switch key in command line arguments" );
          if( !Options.IgnoreSwitchKeyDefinitions )
          {
            if( keyDef == null )
              raiseError( "Unknown switch key in command line arguments" );
            // Reached only when keyDef is not null, because raiseError above throws for an unknown
            // key.
            switch( keyDef.Argumentation )
            {
              case HCmdLineKeyArgumentation.None:
                // "/x:" counts as argumentation even though it carries no arguments, so it is
                // rejected for a key that takes none.
                if( param.HasArgumentationSign )
                  raiseError( "No argument can be specified for switch key" );
                break;
              case HCmdLineKeyArgumentation.Optional:
                if( param.SwitchKeyArgumentCount > 1 )
                  raiseError( "Not more than one switch key argument was expected for" );
                break;
              case HCmdLineKeyArgumentation.Single:
                if( param.SwitchKeyArgumentCount != 1 )
                  raiseError( "Single switch key argument was expected for" );
                break;
              case HCmdLineKeyArgumentation.Multiple:
                if( param.SwitchKeyArgumentCount == 0 )
                  raiseError( "One or more switch key arguments were expected for" );
                break;
            } // switch
          } // if
          _SwitchKeyDictionary_.Add( key, param );
        } // else
      } // foreach
      // Required keys are checked only after every parameter has been read, so a required key may
      // appear anywhere in the line. This error has no position, because no parameter exists to
      // point at.
      foreach( KeyValuePair<string, HCmdLineKeyDefinition> pair in SwitchKeyDefs.ToList( true ) )
        if( pair.Value.Required && !_SwitchKeyDictionary_.ContainsKey( pair.Key ) )
          throw HCmdLineParametersParseExceptionCreator.Create( "Required switch is not present in command line arguments: \"/{0}\" (key name).", pair.Key );
      // The dictionary is made read-only before the results are exposed, so callers cannot add
      // keys afterwards.
      _SwitchKeyDictionary_.MakeStrictReadonly();
      _UnnamedParameters_ = unnamedParameters.ToArray();
    } // ExamineKeys

    #endregion

    #region Naked-value cread access inquiries

    /// <summary>
    /// Gets the naked value of the parse resulting command line (<see cref="LineOfParameters"/>).
    /// </summary>
    /// <exception cref="InvalidOperationException">Command line arguments have not been parsed.</exception>

    [HStrictResult]
    public string LineOfParameters
    {
      get
      {
        VerifyParsed();
        return _LineOfParameters_;
      } // get
    } // LineOfParameters
    private string _LineOfParameters_;

    /// <summary>
    /// Gets the complete command line of the process, passed from the system,
    /// if <see cref="IsFullCommandLine"/> is true, or null otherwise.
    /// </summary>
    /// <exception cref="InvalidOperationException">Command line arguments have not been parsed.</exception>

    [HStrictResult]
    [HOptionalValue]
    public string FullCommandLine
    {
      get
      {
        VerifyParsed();
        return _FullCommandLine_;
      } // get
    } // FullCommandLine
    private string _FullCommandLine_;

    /// <summary>
    /// Gets the naked value of the first element in the command line
    /// arguments, considered as a path to the executable module, if
    /// <see cref="IsFullCommandLine"/> is true, or null otherwise.
    /// </summary>
    /// <exception cref="InvalidOperationException">Command line arguments have not been parsed.</exception>
    /// <remarks>
    /// Further steps are needed to find out an absolute or relative path to the executable
    /// module, if the returned path is relative.
    /// </remarks>

    [HStrictResult]
    [HOptionalValue]
    public string ExeModulePath
    {
      get
      {
        VerifyParsed();
        return _ExeModulePath_;
      } // get
    } // ExeModulePath
    private string _ExeModulePath_;

    #endregion

    #region Full command line indication

    /// <summary>
    /// Returns a value indicating whether the parameters that have been parsed,
    /// are under consideration, that the first one in the command line arguments
    /// is the path to the executable module.
    /// </summary>
    /// <exception cref="InvalidOperationException">Command line arguments have not been parsed.</exception>

    [HStrictResult]
    public bool IsFullCommandLine
    {
      get
      {
        VerifyParsed();
        return _IsFullCommandLine_;
      } // get
    } // IsFullCommandLine
    private bool _IsFullCommandLine_;

    #endregion
    #region Public

    /// <summary>
    /// Returns the array of naked parameters, in the same order, as they occurred
    /// in the command line. Each element of the resulted array contains naked
    /// value (<see cref="HCmdLineParameter.NakedValue"/>) of an appropriate
    /// <see cref="HCmdLineParameter"/> object in the response resulting of
    /// parse operation.
    /// </summary>
    /// <exception cref="InvalidOperationException">
    /// Command line arguments have not been parsed.
    /// </exception>
    /// <remarks>
    /// This method is not HotSpot-value-aware (i.e. mentioned in the summary, not
    /// expressed with apropriate attributes on the return value).
    /// </remarks>

    public string[] GetNakedParameters()
    {
      // The Parameters getter below checks again, so this call only makes the failure happen
      // before the list is created.
      VerifyParsed();
      List<string> result = new List<string>();
      foreach( HCmdLineParameter parameter in Parameters )
        result.Add( parameter.NakedValue );
      return result.ToArray();
    } // GetNakedParameters

    /// <summary>
    /// Common verification method that indicates that the operation may be
    /// called only after parse operation.
    /// </summary>
    /// <exception cref="InvalidOperationException">
    /// Command line arguments have not been parsed yet.
    /// </exception>
    /// <remarks>
    /// It is expected that this common verification is used for all property
    /// and methods of derived classes.
    /// </remarks>

    public void VerifyParsed()
    {
      if( !HasParsed )
        throw new InvalidOperationException( "Command line arguments have not been parsed." );
    } // VerifyParsed

    /// <summary>
    /// Common verification method that indicates that the operation may be
    /// called only before any parse operation attempt.
    /// Commonly used to keep the internal state resources.
    /// </summary>
    /// <exception cref="InvalidOperationException">Parse operation has already holds on.</exception>
    /// <seealso cref="HasParsed"/>
    /// <seealso cref="HasParsed"/>

    public void VerifyNoParseAttempt()
    {
      // Tests HasParsed, so only a successful parse blocks further changes.
      if( HasParsed )
        throw new InvalidOperationException( "The operation may be called only before any attempt of command line arguments parse." );
    } // VerifyNoParseAttempt

    #endregion
  } // HCmdLineParametersParser

} // CommonHelpers
