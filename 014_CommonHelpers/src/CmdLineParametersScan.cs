/*
 * Scans a line of parameters into an array of HCmdLineParameter. ExtractParameters asks
 * ScanForNextParamPos for each start position until it returns a negative value, moves Pos there,
 * and looks at the current and next characters to pick one of three cases: a hyphen followed by a
 * quoted value, a hyphen switch key with its arguments, or a plain naked stretch. The parse
 * helpers fill shared StringBuilder fields. After each parameter, the text gathered in
 * SwitchKeyFromArgsBuilder is moved to the front of NakedSwitchKeyArgumentsBuilder, and the
 * builders are cleared so the next parameter starts empty. Error positions are shifted by
 * LineOfParametersStartingOffset unless the scanned text is a full command line.
 */
namespace CommonHelpers;

[SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Local")]
internal partial class CmdLineParametersScan
{
    /// <summary>
    /// Mirrors the parser's constants so HCmdLineParameter and the parser can name them through
    /// this class.
    /// </summary>
    public const char ParamQuoteCharacter = HCmdLineParametersParser.ParamQuoteCharacter;
    public const char SwitchCharacterSlash = HCmdLineParametersParser.SwitchCharacterSlash;
    public const char SwitchCharacterHyphen = HCmdLineParametersParser.SwitchCharacterHyphen;
    public const char SwitchKeyFromArgsSeparator = HCmdLineParametersParser.SwitchKeyFromArgsSeparator;
    public const char SwitchKeyArgumentsSeparator = HCmdLineParametersParser.SwitchKeyArgumentsSeparator;

    public HCmdLineParametersParseException CreateParseExceptionWithPos(string messageFmt, params object[] parameters)
    {
        // When IsFullCommandLine is false the offset is added, e.g. Pos 4 with offset 10 reports
        // 14; a full command line reports Pos as is.
        int offset = IsFullCommandLine ? 0 : LineOfParametersStartingOffset;
        return HCmdLineParametersParseExceptionCreator.Create(Pos + offset, IsFullCommandLine, messageFmt, parameters);
    }

    public HCmdLineParametersParseException CreateParseExceptionWithPos(Exception error)
    {
        int offset = IsFullCommandLine ? 0 : LineOfParametersStartingOffset;
        return HCmdLineParametersParseExceptionCreator.Create(Pos + offset, IsFullCommandLine, error);
    }

    public HCmdLineParameter[] ExtractParameters()
    {
        // Starts with room for 10 and doubles when full, so the 11th parameter grows it to 20; the
        // final resize trims it to the count, and a scan that finds no start position yields a
        // zero-length array.
        var parameters = new HCmdLineParameter[10];
        int paramCount = 0;

        for (int nextParamPos = ScanForNextParamPos(); nextParamPos >= 0; nextParamPos = ScanForNextParamPos()){
            HCmdLineParameter param;

            Pos = nextParamPos;

            // The first callback supplies the contents of NakedValueBuilder and
            // NakedSwitchKeyArgumentsBuilder for exceptions other than parse exceptions. The
            // second rethrows parse exceptions and any exception IsWrongTypeArgumentException
            // rejects, and turns the rest into a parse exception at the current position built
            // from their InnerException.
            using (HExceptionInfoProvider.Permanent.HandlePart(exception => {
                       if (exception is HCmdLineParametersParseException) return null!;
                       return $"{NakedValueBuilder}|{NakedSwitchKeyArgumentsBuilder}";
                   },
                       exception => {
                           if (exception is HCmdLineParametersParseException || !IsWrongTypeArgumentException(exception)) throw exception;
                           throw CreateParseExceptionWithPos(exception.InnerException!);
                       })){
                // switchKey stays null outside the hyphen switch branch, which is what
                // HCmdLineParameter.HasSwitchKey tests.
                string nakedValue, valueLine, switchKey = null!;

                if (IsSwitchCharacterHyphen(CurrentChar))
                {
                    if (IsParamQuote(NextChar))
                    {
                        // "Hyphen + quote" naked parameter.
                        nakedValue = ParseQuotedStretch(1);
                        // valueLine is the naked value wrapped in quote characters.
                        valueLine = HCmdLineParametersParser.ParamQuoteCharacter + nakedValue + "\"";
                    }
                    else if (NextChar != '\0' && !IsSwitchCharacterHyphen(NextChar))
                    {
                        string nakedSwitchKeyArgs = ParseConcatenatedNakedSwitchKeyArguments();
                        string switchKeyRaw = "-" + nakedSwitchKeyArgs;
                        switchKey = nakedSwitchKeyArgs;
                        valueLine = switchKeyRaw;
                        nakedValue = switchKeyRaw;
                    }
                    else // Non-supported '-' naked parameter.
                    {
                        // Reached for a hyphen followed by '\0' or by another hyphen.
                        throw CreateParseExceptionWithPos("Standalone hypen is not allowed (Security reasons). Quote the hypen.");
                    }
                }
                else // Normal naked parameter.
                {
                    nakedValue = ParseNakedStretch(); // Always has at least 1 char.
                    valueLine = nakedValue;
                }

                NakedValueBuilder.Clear();
                LineBuilder.Clear();
                // The last character is dropped only when at least two are present, then the first
                // one; e.g. 5 characters leave the middle 3, and a single character leaves an
                // empty string that is still prepended.
                if (SwitchKeyFromArgsBuilder.Length >= 1)
                {
                    if (SwitchKeyFromArgsBuilder.Length >= 2) SwitchKeyFromArgsBuilder.Remove(SwitchKeyFromArgsBuilder.Length - 1, 1);
                    SwitchKeyFromArgsBuilder.Remove(0, 1); // Eat the key from args start ':'
                    NakedSwitchKeyArgumentsBuilder.Insert(0, SwitchKeyFromArgsBuilder.ToString()); // Prepend NakedSwitchKeyArguments with it.
                    SwitchKeyFromArgsBuilder.Clear(); // Prepare for next value.
                }
                // The parameter records Pos, the start found by the scan, and the argument list
                // split from NakedSwitchKeyArgumentsBuilder after the prepend above.
                param = new HCmdLineParameter(switchKey, nakedValue, valueLine, Pos, NakedSwitchKeyArgumentsSplit());
            }

            // Housekeeping
            NakedSwitchKeyArgumentsBuilder.Clear(); // Prepare for next value.
            SwitchKeyFromArgsBuilder.Clear(); // Prepare for next value.
            if (paramCount == parameters.Length) Array.Resize(ref parameters, paramCount * 2);
            parameters[paramCount++] = param;
        }

        Array.Resize(ref parameters, paramCount);
        return parameters;
    }
}
