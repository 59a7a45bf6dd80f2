/*
 * Represents one parsed command-line parameter as an immutable record, built only through an
 * internal constructor that validates every input before storing it. A parameter always has a
 * non-blank Value and a non-null NakedValue. It may also carry a switch key, a hyphen-or-slash
 * flag, a raw argument array and a key definition, but the last three are accepted only when a
 * switch key is present. Positions arrive zero-based and are kept one-based. The Compose and
 * Create overloads all end in one method that builds a parse exception naming the switch and its
 * zero-based position.
 */
using System;

namespace CommonHelpers {
  public class HCmdLineParameter {
    #region Properties

    [HNotNull]
    public string Value { get; private set; }

    [HOptionalValue]
    public string NakedValue { get; private set; }

    [HOptionalValue]
    public string SwitchKey { get; private set; }

    public bool HasSwitchKey => SwitchKey != null;

    public bool IsHyphenSwitch { get; private set; }

    /// <summary>
    /// A null argument array means no argumentation sign was seen, while an empty array still
    /// counts as having one; HasSwitchKeyArguments additionally needs at least one element.
    /// </summary>
    public bool HasArgumentationSign => NakedSwitchKeyArguments != null;

    public bool HasSwitchKeyArguments => SwitchKeyArgumentCount > 0;

    public int SwitchKeyArgumentCount => HasArgumentationSign ? NakedSwitchKeyArguments.Length : 0;

    [HOneBasedIndex]
    public int AbsoluteStartPosition { get; private set; }

    [HOneBasedIndex]
    public int RelativeStartPosition { get; private set; }

    [HOptionalValue]
    public HCmdLineKeyDefinition KeyDefinition { get; private set; }

    public string SwitchKeyWithSign {
      get {
        // Valid only for switch parameters, since a plain value parameter has no key to format.
        if (SwitchKey == null) throw new InvalidOperationException();
        // The defined key is preferred over the text as typed: a typed hyphen switch OUT matched
        // to a definition whose SwitchKey is out gives -out, and without a definition it gives
        // -OUT; a non-hyphen switch gets a slash prefix instead.
        string switchKeyToUse = KeyDefinition != null ? KeyDefinition.SwitchKey : SwitchKey;
        return (IsHyphenSwitch ? '-' : '/') + switchKeyToUse;
      }
    }

    public string this[int switchArgumentIdx] {
      get {
        // Having no argumentation sign throws here rather than acting as zero arguments; an index
        // outside the array still fails with the array's own exception.
        if (!HasArgumentationSign) throw new InvalidOperationException();
        return NakedSwitchKeyArguments[switchArgumentIdx];
      }
    }

    [HOptionalValue]
    protected internal string[] NakedSwitchKeyArguments { get; private set; }

    #endregion

    #region Construction & Destruction

    /// <summary>
    /// Positions come in zero-based but the properties are marked one-based; the constructor stores
    /// them one-based.
    /// </summary>
    internal HCmdLineParameter(int absoluteStartZeroBasedPos, int relativeStartZeroBasedPos, string value,
        string nakedValue, [HRelOpt] string switchKey, bool isHyphenSwitch, [HOptional] string[] nakedSwitchArguments,
        [HOptional] HCmdLineKeyDefinition keyDefinition)
    {
      if (absoluteStartZeroBasedPos < 0)
        throw new ArgumentOutOfRangeException(nameof(absoluteStartZeroBasedPos), "Parameter start absolute position (in full command line) must not be negative.");
      if (relativeStartZeroBasedPos < 0)
        throw new ArgumentOutOfRangeException(nameof(relativeStartZeroBasedPos), "Relative parameter start position (in parameters part of the command line) must not be negative.");
      // The relative position counts within the parameters part of the full line, so it cannot
      // exceed the absolute one; equal values are allowed.
      if (relativeStartZeroBasedPos > absoluteStartZeroBasedPos)
        throw new ArgumentException("Relative parameter start position (in parameters part of the command line) can not be greater than absolute parameter start position (in full command line).", nameof(relativeStartZeroBasedPos));
      // For example, zero-based 0 and 3 are stored as 1 and 4; CreateWrongSwitchKeyArgumentsError
      // subtracts 1 again when reporting.
      AbsoluteStartPosition = absoluteStartZeroBasedPos + 1;
      RelativeStartPosition = relativeStartZeroBasedPos + 1;

      #region Virtual Check

      if (value == null) throw new ArgumentNullException(nameof(value));
      if (HString.IsBlank(value))
        throw new ArgumentException("Value parameter must not be blank.", nameof(value));
      if (HString.HasBoundaryWhiteSpace(value))
        throw new ArgumentException("Value parameter must not have bound whitespaces.", nameof(value));

      #endregion

      Value = value;

      #region Virtual Check

      // Unlike Value, NakedValue is only checked for null, so it may be blank or have boundary
      // whitespace.
      if (nakedValue == null) throw new ArgumentNullException(nameof(nakedValue));

      #endregion

      NakedValue = nakedValue;

      #region Virtual Check

      if (switchKey != null) {
        if (HString.IsBlank(switchKey))
          throw new ArgumentException("Switch key parameter (if specified) must not be blank.", nameof(switchKey));
        if (HString.ContainsWhiteSpace(switchKey))
          throw new ArgumentException("Switch key parameter must not contain whitespaces.", nameof(switchKey));
      }
      // A true hyphen flag with a null key is rejected; a false flag with a null key is the normal
      // case for plain values.
      if (isHyphenSwitch && switchKey == null)
        throw new ArgumentException(
              "Specification of \"isHyphenSwitch\" parameter requires not null value for \"switchKey\" parameter.",
              nameof(isHyphenSwitch));

      #endregion

      SwitchKey = switchKey;
      IsHyphenSwitch = isHyphenSwitch;

      #region Virtual Check

      if (nakedSwitchArguments != null) {
        if (switchKey == null)
          throw new ArgumentNullException(nameof(nakedSwitchArguments),
              "Specification of \"nakedSwitchArguments\" parameter requires not null value for \"switchKey\" parameter.");
        const char QUOTE = '"';
        foreach (string sArg in nakedSwitchArguments) {
          if (sArg == null)
            throw new ArgumentException(
                "Switch arguments parameter (if specified) must not have null array values.",
                nameof(nakedSwitchArguments));
          if (HString.HasBoundaryWhiteSpace(sArg))
            throw new ArgumentException(
                "Switch arguments parameter (if specified) must not have array values with bound whitespaces.",
                nameof(nakedSwitchArguments));
          // An argument that opens with a quote must also close with one and be longer than one
          // character: "a b" passes, while "abc and a lone quote fail; an argument that does not
          // start with a quote is not checked for a closing one.
          if (HString.StartsWith(sArg, QUOTE) && (sArg.Length == 1 || !HString.EndsWith(sArg, QUOTE)))
            throw new ArgumentException(
                "Incorrect quotation embracement for array value of switch argument.",
                nameof(nakedSwitchArguments));
        }
      }

      #endregion

      NakedSwitchKeyArguments = nakedSwitchArguments;

      #region Virtual Check

      if (keyDefinition != null && switchKey == null) throw new ArgumentException(
          "Specification of \"keyDefinition\" parameter requires not null value for \"switchKey\" parameter.",
          nameof(keyDefinition));

      #endregion

      KeyDefinition = keyDefinition;
    }

    #endregion

    #region Composing & Building Error

    /// <summary>
    /// Overloads without the flag report the position relative to the parameters part, and each
    /// Compose overload returns only the Message of the exception that its matching Create overload
    /// builds.
    /// </summary>
    public string ComposeWrongSwitchKeyArgumentsMessage() => ComposeWrongSwitchKeyArgumentsMessage(withInFullCmdLinePosition: false);

    public string ComposeWrongSwitchKeyArgumentsMessage([HOptional]string message) =>
        ComposeWrongSwitchKeyArgumentsMessage(withInFullCmdLinePosition: false, message);

    public string ComposeWrongSwitchKeyArgumentsMessage(string messageFmt, params object[] parameters) =>
        ComposeWrongSwitchKeyArgumentsMessage(withInFullCmdLinePosition: false, messageFmt, parameters);

    public string ComposeWrongSwitchKeyArgumentsMessage(bool withInFullCmdLinePosition) =>
        CreateWrongSwitchKeyArgumentsError(withInFullCmdLinePosition).Message;

    public string ComposeWrongSwitchKeyArgumentsMessage(bool withInFullCmdLinePosition, [HOptional]string message) =>
        CreateWrongSwitchKeyArgumentsError(withInFullCmdLinePosition, message).Message;

    public string ComposeWrongSwitchKeyArgumentsMessage(bool withInFullCmdLinePosition, string messageFmt, params object[] parameters) =>
        CreateWrongSwitchKeyArgumentsError(withInFullCmdLinePosition, messageFmt, parameters).Message;

    public HCmdLineParametersParseException CreateWrongSwitchKeyArgumentsError() => CreateWrongSwitchKeyArgumentsError(withInFullCmdLinePosition: false);
    public HCmdLineParametersParseException CreateWrongSwitchKeyArgumentsError([HOptional]string message) =>
        CreateWrongSwitchKeyArgumentsError(withInFullCmdLinePosition: false, message);

    public HCmdLineParametersParseException CreateWrongSwitchKeyArgumentsError(string messageFmt, params object[] parameters)
      => CreateWrongSwitchKeyArgumentsError(withInFullCmdLinePosition: false, messageFmt, parameters);


    public HCmdLineParametersParseException CreateWrongSwitchKeyArgumentsError(bool withInFullCmdLinePosition)
        => CreateWrongSwitchKeyArgumentsError(withInFullCmdLinePosition, message: null);
    /// <summary>
    /// The stored one-based position is turned back into a zero-based one, absolute or relative as
    /// requested, so a RelativeStartPosition of 5 is passed as 4. A non-null message is appended on
    /// a new line after the fixed text. SwitchKeyWithSign throws if this parameter has no switch
    /// key.
    /// </summary>
    public HCmdLineParametersParseException CreateWrongSwitchKeyArgumentsError(bool withInFullCmdLinePosition, [HOptional]string message)
        => HCmdLineParametersParseExceptionCreator.Create(
              withInFullCmdLinePosition
              ? AbsoluteStartPosition - 1
              : RelativeStartPosition - 1,
              withInFullCmdLinePosition,
              "Wrong arguments for command line switch key: \"{0}\".{1}", SwitchKeyWithSign,
              message != null ? "\n" + message : "");

    public HCmdLineParametersParseException CreateWrongSwitchKeyArgumentsError(bool withInFullCmdLinePosition,
        string messageFmt, params object[] parameters)
    {
      // The format and its arguments are checked through HArgChecking before string.Format, and
      // the formatted text then goes through the single-message overload.
      HArgChecking.VerifyNotNulls(messageFmt, parameters);
      return CreateWrongSwitchKeyArgumentsError(withInFullCmdLinePosition, string.Format(messageFmt, parameters));
    }

    #endregion
  }
}
