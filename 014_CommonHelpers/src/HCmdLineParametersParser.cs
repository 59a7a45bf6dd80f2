// ReSharper disable AccessToDisposedClosure
namespace CommonHelpers
{
    public partial class HCmdLineParametersParser
    {
        /// <summary>
        /// CmdLineParametersScan re-exports these, and IsSwitchCharacter accepts both '/' and '-'.
        /// </summary>
        public const char ParamQuoteCharacter = '"';
        public const char SwitchCharacterSlash = '/';
        public const char SwitchCharacterHyphen = '-';
        public const char SwitchKeyFromArgsSeparator = ':';
        public const char SwitchKeyArgumentsSeparator = ',';

        public bool ParseAttempt => _parseAttempt;
        public bool HasParsed => _parameters != null;
        
        [HStrictResult]
        public string? LineOfParameters => _parameters != null ? _lineOfParameters: null;
        [HStrictResult, HOptionalValue]
        public string? FullCommandLine => _parameters != null ? _lineOfParameters != null ? _isFullCommandLine ? _lineOfParameters: ExePath + ' ' + _lineOfParameters: null: null;
        [HStrictResult, HOptionalValue]
        public string? ExeModulePath => _parameters != null ? _isFullCommandLine ? null: ExePath: null;
        [HStrictResult]
        public bool IsFullCommandLine => _parameters != null ? _isFullCommandLine: throw new HInvalidOperationException(Verbose.PARSER_DID_NOT_RECEIVE_A_STRING_FOR_PARSING);
        [HStrictResult]
        public int ParamCount => _parameters != null ? ParameterCount: throw new HInvalidOperationException(Verbose.PARSER_DID_NOT_RECEIVE_A_STRING_FOR_PARSING);
        [HStrictResult]
        public bool HasParameters => (ParamCount > 0);

        [HStrictResult]
        public HCmdLineParameter this[int idx] => GetParameterByIdx(idx)!;

        public HCmdLineParametersParseOptions GetOptions()
        {
            // Hands out a copy, so changing it does not affect this parser.
            return _options.Duplicate();
        }

        public void Parse(string lineOfParameters)
        {
            Parse(lineOfParameters, false);
        }

        public void Parse(string lineOfParameters, bool isFullCommandLine)
        {
            // The attempt flag is set before any check, so VerifyParsed can report a failed
            // attempt and VerifyNoParseAttempt refuses a second call even after a failure.
            _parseAttempt = true;

            if (lineOfParameters == null) throw new ArgumentNullException(nameof(lineOfParameters));

            // May throw HCmdLineParametersParseException.
            _parameters = new CmdLineParametersScan(lineOfParameters, isFullCommandLine, _options).ExtractParameters();

            // In key-definitions mode, switch parameters are indexed by KeysComparer: by their own
            // switch key when they have no definition, or by the definition's key. A definition
            // marked Required rejects a parameter with no arguments.
            if (IsSwitchKeyDefinitionsMode){
                HSimpleDictionary<string, HCmdLineParameter> switchKeyDictionary = new(KeysComparer);
                foreach (var param in _parameters){
                    if (!param.HasSwitchKey) continue;

                    var keyDef = param.KeyDefinition;
                    if (keyDef == null) switchKeyDictionary.Add(param.SwitchKey!, param);
                    else{
                        string key = keyDef.SwitchKey;
                        // When Add hands back a different parameter than the one passed, the key
                        // was already present, and the error message is marked as a duplicate.
                        HCmdLineParameter dictParam = switchKeyDictionary.Add(key, param);
                        if (keyDef.Required && param.SwitchKeyArgumentCount == 0){
                            using (HExceptionInfoProvider.Permanent.Part($"SwitchKey = {key}; HasArgumentationSign = {param.HasArgumentationSign}")){
                                string messageBase = HConsole.FormatLine(Verbose.cls_0__key_cannot_be_used_without_key_arguments, GetType().GetFriendlyName(), key);
                                if (dictParam != param) messageBase = HConsole.Verbose.Duplicate + ' ' + messageBase;

                                // A present but empty argument array gets an extra hint line; both
                                // branches throw the same kind of error.
                                if (param.HasSwitchKeyArguments){
                                    messageBase += "\r\nProvide no value for the key: 'Key:'.";
                                    throw param.CreateWrongSwitchKeyArgumentsError(messageBase);
                                }
                                else throw param.CreateWrongSwitchKeyArgumentsError(messageBase);
                            }
                        }
                    }
                }
                _switchKeyDictionary = switchKeyDictionary;
            }

            // These are stored only after extraction and all key checks succeed.
            _lineOfParameters = lineOfParameters;
            _isFullCommandLine = isFullCommandLine;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ParseProcessCommandLine()
        {
            Parse(HEnvironment.CommandLine, true);
        }

        public string[] GetNakedParameters()
        {
            VerifyParsed();
            return GetUnnamedParameters();
        }

        public void VerifyParsed()
        {
            // Separates a failed parse from one never started.
            if (!HasParsed){
                if (_parseAttempt) throw new HInvalidOperationException(Verbose.PARSING_WAS_NOT_SUCCESSFUL);
                throw new HInvalidOperationException(Verbose.PARSER_DID_NOT_RECEIVE_A_STRING_FOR_PARSING);
            }
        }

        public void VerifyNoParseAttempt()
        {
            if (_parseAttempt) throw new HInvalidOperationException(Verbose.PARSER_CANNOT_PARSE_A_STRING_TWICE_OR_MORE);
        }

        public static bool IsParamQuoteCharacter(char ch) => ch == CmdLineParametersScan.ParamQuoteCharacter;
        public static bool IsSwitchCharacter(char ch) => ch is SwitchCharacterSlash or SwitchCharacterHyphen;
        public static bool IsSwitchCharacterSlash(char ch) => ch == SwitchCharacterSlash;
        public static bool IsSwitchCharacterHyphen(char ch) => ch == SwitchCharacterHyphen;
        public static bool IsSwitchKeyFromArgsSeparator(char ch) => ch == CmdLineParametersScan.SwitchKeyFromArgsSeparator;
        public static bool IsSwitchKeyArgumentsSeparator(char ch) => ch == CmdLineParametersScan.SwitchKeyArgumentsSeparator;
    }
}
