/*
 * Holds one parsed command-line parameter: its value text, optional naked value and switch key,
 * split switch-key arguments, one-based positions and an optional key definition. The flag
 * properties derive from these fields, and the indexer hands out arguments with a range check. The
 * Compose and Create overload families all end in the last CreateWrongSwitchKeyArgumentsError,
 * with Compose returning only the exception's Message.
 */
namespace CommonHelpers
{
    public partial class HCmdLineParameter
    {
        [HNotNull]
        public string Value => _value;
        [HOptionalValue]
        public string? NakedValue => _nakedValue;
        [HOptionalValue]
        public string? SwitchKey => _switchKey;
        public bool HasSwitchKey => _switchKey != null;
        /// <summary>
        /// True only for a parameter without a switch key whose naked value starts with '-'; with
        /// no switch key, a null or empty naked value throws here.
        /// </summary>
        public bool IsHyphenSwitch => _switchKey == null && _nakedValue![0] == HCmdLineParametersParser.SwitchCharacterHyphen;
        /// <summary>
        /// E.g. a switch whose value is "-k:1" has the sign; a bare "-k" does not.
        /// </summary>
        public bool HasArgumentationSign => HasSwitchKey && _value.Contains(CmdLineParametersScan.SwitchKeyFromArgsSeparator);
        /// <summary>
        /// An empty argument array counts as present while SwitchKeyArgumentCount is 0; the parser
        /// uses that difference to choose its error message.
        /// </summary>
        public bool HasSwitchKeyArguments => _nakedSwitchKeyArguments != null;
        public int SwitchKeyArgumentCount => _nakedSwitchKeyArguments?.Length ?? 0;
        [HOneBasedIndex]
        public int AbsoluteStartPosition => _absoluteStartPosition;
        [HOneBasedIndex]
        public int RelativeStartPosition => _relativeStartPosition;
        [HOptionalValue]
        public HCmdLineKeyDefinition? KeyDefinition => _keyDefinition;

        /// <summary>
        /// Returns null without a switch key and the whole value when it has no ':'; otherwise it
        /// returns the key plus ':', e.g. key "k" with value "-k:1" gives "k:".
        /// </summary>
        public string? SwitchKeyWithSign
        {
            get
            {
                if (!HasSwitchKey) return null;
                if (!HasArgumentationSign) return _value;
                return _switchKey + CmdLineParametersScan.SwitchKeyFromArgsSeparator;
            }
        }

        public string this[int switchArgumentIdx] {
            get {
                // Valid indexes run from 0 to SwitchKeyArgumentCount - 1, so any index throws when
                // there are no arguments; the message names the switch key or, lacking one, the
                // quoted naked value.
                if (!(switchArgumentIdx >= 0 && switchArgumentIdx < SwitchKeyArgumentCount)) throw new HArgumentOutOfRangeException(nameof(switchArgumentIdx), switchArgumentIdx, Verbose.cls_0__key_1__argument_index_out_of_range(HConsole.Verbose.Parameter, (SwitchKey ?? HQuoting.Double.Quote(NakedValue)).InQuotes()));
                return _nakedSwitchKeyArguments![switchArgumentIdx];
            }
        }

        [HOptionalValue]
        protected internal string[]? NakedSwitchKeyArguments => _nakedSwitchKeyArguments;

        /// <summary>
        /// Each Compose overload builds the matching error and returns only its text.
        /// </summary>
        public string ComposeWrongSwitchKeyArgumentsMessage()
        {
            return ComposeWrongSwitchKeyArgumentsMessage(false, null);
        }

        public string ComposeWrongSwitchKeyArgumentsMessage([HOptional] string? message)
        {
            return ComposeWrongSwitchKeyArgumentsMessage(false, message);
        }

        public string ComposeWrongSwitchKeyArgumentsMessage(string messageFmt, params object[] parameters)
        {
            return ComposeWrongSwitchKeyArgumentsMessage(false, messageFmt, parameters);
        }

        public string ComposeWrongSwitchKeyArgumentsMessage(bool withInFullCmdLinePosition)
        {
            return ComposeWrongSwitchKeyArgumentsMessage(withInFullCmdLinePosition, null, HArrayOf.EmptyObjects);
        }

        public string ComposeWrongSwitchKeyArgumentsMessage(bool withInFullCmdLinePosition, [HOptional] string? message)
        {
            return ComposeWrongSwitchKeyArgumentsMessage(withInFullCmdLinePosition, message, HArrayOf.EmptyObjects);
        }

        public string ComposeWrongSwitchKeyArgumentsMessage(bool withInFullCmdLinePosition, string messageFmt, params object[] parameters)
        {
            return CreateWrongSwitchKeyArgumentsError(withInFullCmdLinePosition, messageFmt, parameters).Message;
        }

        public HCmdLineParametersParseException CreateWrongSwitchKeyArgumentsError()
        {
            return CreateWrongSwitchKeyArgumentsError(false, null);
        }

        public HCmdLineParametersParseException CreateWrongSwitchKeyArgumentsError([HOptional] string? message)
        {
            return CreateWrongSwitchKeyArgumentsError(false, message);
        }

        public HCmdLineParametersParseException CreateWrongSwitchKeyArgumentsError(string messageFmt, params object[] parameters)
        {
            return CreateWrongSwitchKeyArgumentsError(false, messageFmt, parameters);
        }

        public HCmdLineParametersParseException CreateWrongSwitchKeyArgumentsError(bool withInFullCmdLinePosition)
        {
            return CreateWrongSwitchKeyArgumentsError(withInFullCmdLinePosition, null, HArrayOf.EmptyObjects);
        }

        public HCmdLineParametersParseException CreateWrongSwitchKeyArgumentsError(bool withInFullCmdLinePosition, [HOptional] string? message)
        {
            return CreateWrongSwitchKeyArgumentsError(withInFullCmdLinePosition, message, HArrayOf.EmptyObjects);
        }

        /// <summary>
        /// Turns the one-based relative start into a zero-based position, e.g. 5 becomes 4, and
        /// puts a line break before the message.
        /// </summary>
        public HCmdLineParametersParseException CreateWrongSwitchKeyArgumentsError(bool withInFullCmdLinePosition, string messageFmt, params object[] parameters)
        {
            return HCmdLineParametersParseException.Create(_relativeStartPosition - 1, withInFullCmdLinePosition, HEnvironment.NewLine + messageFmt, parameters);
        }
    }
}
