/*
 * Holds HConsole's appearance settings and provides its family of Print methods. The settings are
 * nullable colors, numeric sizes and format strings, each stored in a backing field that is read
 * and written under _InstanceSyncRoot_ (or _StaticSyncRoot_ for the one static interval). Most
 * print overloads only fill in defaults (no blank line, null color) or run String.Format, then
 * forward. Control funnels into a few core methods: Print(bool, ConsoleColor?, string), which
 * hands text to Output under the lock, and PrintWithExpansion, which first passes text through
 * ExpandOutputText. The semantic printers, such as PrintWarning and PrintSuccess, read their color
 * property at call time, so a color set now affects every later call. CustomizeForAsciiAppearance
 * swaps the decorative characters and format strings for ASCII ones.
 */
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace CommonHelpers {
public partial class HConsole {
/// <summary>
/// Every color property below follows one pattern: the nullable backing field is read and written
/// under _InstanceSyncRoot_, the same lock the core print methods hold, so a setter waits while
/// another thread is inside a locked print. Null is accepted without any check and passed on as is
/// by the printers.
/// </summary>
public ConsoleColor? InformationColor  {
  get { lock (_InstanceSyncRoot_) { return _InformationColor_; } }
  set { lock (_InstanceSyncRoot_) { _InformationColor_ = value; } } }
public ConsoleColor? WarningColor  {
  get { lock (_InstanceSyncRoot_) { return _WarningColor_; } }
  set { lock (_InstanceSyncRoot_) { _WarningColor_ = value; } } }
public ConsoleColor? ErrorColor  {
  get { lock (_InstanceSyncRoot_) { return _ErrorColor_; } }
  set { lock (_InstanceSyncRoot_) { _ErrorColor_ = value; } } }
public ConsoleColor? SuccessColor  {
  get { lock (_InstanceSyncRoot_) { return _SuccessColor_; } }
  set { lock (_InstanceSyncRoot_) { _SuccessColor_ = value; } } }
public ConsoleColor? OperationColor  {
  get { lock (_InstanceSyncRoot_) { return _OperationColor_; } }
  set { lock (_InstanceSyncRoot_) { _OperationColor_ = value; } } }
public ConsoleColor? InformationCaptionColor  {
  get { lock (_InstanceSyncRoot_) { return _InformationCaptionColor_; } }
  set { lock (_InstanceSyncRoot_) { _InformationCaptionColor_ = value; } } }
public ConsoleColor? ArrowedCaptionColor  {
  get { lock (_InstanceSyncRoot_) { return _ArrowedCaptionColor_; } }
  set { lock (_InstanceSyncRoot_) { _ArrowedCaptionColor_ = value; } } }
public ConsoleColor? ArrowedCaptionArrowColor  {
  get { lock (_InstanceSyncRoot_) { return _ArrowedCaptionArrowColor_; } }
  set { lock (_InstanceSyncRoot_) { _ArrowedCaptionArrowColor_ = value; } } }
public ConsoleColor? FeaturedInscriptionColor  {
  get { lock (_InstanceSyncRoot_) { return _FeaturedInscriptionColor_; } }
  set { lock (_InstanceSyncRoot_) { _FeaturedInscriptionColor_ = value; } } }
public ConsoleColor? HeaderFooterColor  {
  get { lock (_InstanceSyncRoot_) { return _HeaderFooterColor_; } }
  set { lock (_InstanceSyncRoot_) { _HeaderFooterColor_ = value; } } }
public ConsoleColor? ShallowHeaderFooterColor  {
  get { lock (_InstanceSyncRoot_) { return _ShallowHeaderFooterColor_; } }
  set { lock (_InstanceSyncRoot_) { _ShallowHeaderFooterColor_ = value; } } }
public ConsoleColor? TitleHeaderFooterColor  {
  get { lock (_InstanceSyncRoot_) { return _TitleHeaderFooterColor_; } }
  set { lock (_InstanceSyncRoot_) { _TitleHeaderFooterColor_ = value; } } }
public ConsoleColor? SplitterColor  {
  get { lock (_InstanceSyncRoot_) { return _SplitterColor_; } }
  set { lock (_InstanceSyncRoot_) { _SplitterColor_ = value; } } }
public ConsoleColor? ShallowSplitterColor  {
  get { lock (_InstanceSyncRoot_) { return _ShallowSplitterColor_; } }
  set { lock (_InstanceSyncRoot_) { _ShallowSplitterColor_ = value; } } }
public ConsoleColor? ListItemCaptionColor  {
  get { lock (_InstanceSyncRoot_) { return _ListItemCaptionColor_; } }
  set { lock (_InstanceSyncRoot_) { _ListItemCaptionColor_ = value; } } }
public ConsoleColor? ListItemValueColor  {
  get { lock (_InstanceSyncRoot_) { return _ListItemValueColor_; } }
  set { lock (_InstanceSyncRoot_) { _ListItemValueColor_ = value; } } }
public ConsoleColor? ListItemBulletColor  {
  get { lock (_InstanceSyncRoot_) { return _ListItemBulletColor_; } }
  set { lock (_InstanceSyncRoot_) { _ListItemBulletColor_ = value; } } }
public ConsoleColor? ListItemPairLigamentColor  {
  get { lock (_InstanceSyncRoot_) { return _ListItemPairLigamentColor_; } }
  set { lock (_InstanceSyncRoot_) { _ListItemPairLigamentColor_ = value; } } }
public ConsoleColor? ListItemDashColor  {
  get { lock (_InstanceSyncRoot_) { return _ListItemDashColor_; } }
  set { lock (_InstanceSyncRoot_) { _ListItemDashColor_ = value; } } }
public ConsoleColor? ListItemEquationLigamentColor  {
  get { lock (_InstanceSyncRoot_) { return _ListItemEquationLigamentColor_; } }
  set { lock (_InstanceSyncRoot_) { _ListItemEquationLigamentColor_ = value; } } }
public ConsoleColor? ListItemNumberColor  {
  get { lock (_InstanceSyncRoot_) { return _ListItemNumberColor_; } }
  set { lock (_InstanceSyncRoot_) { _ListItemNumberColor_ = value; } } }
public ConsoleColor? ListItemNumberedValueColor  {
  get { lock (_InstanceSyncRoot_) { return _ListItemNumberedValueColor_; } }
  set { lock (_InstanceSyncRoot_) { _ListItemNumberedValueColor_ = value; } } }
public ConsoleColor? ListItemNumberValueSeparatorColor  {
  get { lock (_InstanceSyncRoot_) { return _ListItemNumberValueSeparatorColor_; } }
  set { lock (_InstanceSyncRoot_) { _ListItemNumberValueSeparatorColor_ = value; } } }
public ConsoleColor? DialogCaptionColor  {
  get { lock (_InstanceSyncRoot_) { return _DialogCaptionColor_; } }
  set { lock (_InstanceSyncRoot_) { _DialogCaptionColor_ = value; } } }
public ConsoleColor? DialogKeyColor  {
  get { lock (_InstanceSyncRoot_) { return _DialogKeyColor_; } }
  set { lock (_InstanceSyncRoot_) { _DialogKeyColor_ = value; } } }
public ConsoleColor? DialogKeyDisablingColor  {
  get { lock (_InstanceSyncRoot_) { return _DialogKeyDisablingColor_; } }
  set { lock (_InstanceSyncRoot_) { _DialogKeyDisablingColor_ = value; } } }
public ConsoleColor? DialogDashColor  {
  get { lock (_InstanceSyncRoot_) { return _DialogDashColor_; } }
  set { lock (_InstanceSyncRoot_) { _DialogDashColor_ = value; } } }
public ConsoleColor? DialogActionColor  {
  get { lock (_InstanceSyncRoot_) { return _DialogActionColor_; } }
  set { lock (_InstanceSyncRoot_) { _DialogActionColor_ = value; } } }
public ConsoleColor? DialogCancelActionColor  {
  get { lock (_InstanceSyncRoot_) { return _DialogCancelActionColor_; } }
  set { lock (_InstanceSyncRoot_) { _DialogCancelActionColor_ = value; } } }
public ConsoleColor? DialogPromptColor  {
  get { lock (_InstanceSyncRoot_) { return _DialogPromptColor_; } }
  set { lock (_InstanceSyncRoot_) { _DialogPromptColor_ = value; } } }
public ConsoleColor? InputCaptionColor  {
  get { lock (_InstanceSyncRoot_) { return _InputCaptionColor_; } }
  set { lock (_InstanceSyncRoot_) { _InputCaptionColor_ = value; } } }
public ConsoleColor? InputForegroundColor  {
  get { lock (_InstanceSyncRoot_) { return _InputForegroundColor_; } }
  set { lock (_InstanceSyncRoot_) { _InputForegroundColor_ = value; } } }
public ConsoleColor? InputBackgroundColor  {
  get { lock (_InstanceSyncRoot_) { return _InputBackgroundColor_; } }
  set { lock (_InstanceSyncRoot_) { _InputBackgroundColor_ = value; } } }
public ConsoleColor? InputArrowColor  {
  get { lock (_InstanceSyncRoot_) { return _InputArrowColor_; } }
  set { lock (_InstanceSyncRoot_) { _InputArrowColor_ = value; } } }
/// <summary>
/// Stored like the colors, under the instance lock, but unlike the string settings below, the
/// setter makes no null check.
/// </summary>
public HConsoleKeyToStringCallback KeyToStringCallback  {
  get { lock (_InstanceSyncRoot_) { return _KeyToStringCallback_; } }
  set { lock (_InstanceSyncRoot_) { _KeyToStringCallback_ = value; } } }

/// <summary>
/// Replaces the decorative characters and the format and ligament strings with ASCII ones in one
/// pass, leaving colors, sizes and the key callback untouched. The string values go through their
/// setters below, each locking on its own, so another thread reading settings mid-call may see a
/// mix of old and new values.
/// </summary>
public void CustomizeForAsciiAppearance() {
    BulletChar = '*';   DashChar = '-';   NonDisplayableSubstChar = '?';
    InformationCaptionChar = '=';   ArrowedCaptionDashChar = '-';
    ArrowedCaptionPointerChar = '>';   DialogCaptionChar = '=';
    ListItemBulletChar = '*';   ListItemDashChar = '-';   HeaderFooterChar = '*';
    ShallowHeaderFooterChar = '-';   TitleHeaderFooterChar = '*';
    SplitterChar = '-';   DoubleSplitterChar = '=';   ShallowSplitterChar = '-';
    ShallowDoubleSplitterChar = '=';   InputArrowDashChar = '=';
    InputArrowPointerChar = '>';   InputPasswordChar = '*';
    // The format strings keep their {0} placeholder, because PrintOperation and
    // PrintFeaturedInscription insert the caller's text there.
    OperationFormatString = "* {0} ...";   DialogPromptString = "> . . . ";
    DialogPromptFormatString = "> {0} . . . ";
    FeaturedInscriptionFormatString = "*** {0} ***";
    ListItemPairSingleLigament = ": ";   ListItemPairMultipleLigament = " : ";
    ListItemEquationLigament = " = ";   ListItemNumberValueSeparator = ") ";
}

public void CustomizeForAsciiAppearance(bool inNonVisualModeOnly) {
    // The flag only narrows when the ASCII set is applied: with false it is applied always, with
    // true only while IsInNativeVisualMode does not hold.
    if (!inNonVisualModeOnly || inNonVisualModeOnly && !IsInNativeVisualMode)
        CustomizeForAsciiAppearance();
}
/// <summary>
/// The range check runs before the lock, so a width below MinNormalWidth throws
/// ArgumentOutOfRangeException and leaves the stored value unchanged; MinNormalWidth itself is
/// allowed. NormalHeight follows the same rule with MinNormalHeight.
/// </summary>
public int NormalWidth  {
  get { lock (_InstanceSyncRoot_) { return _NormalWidth_; } }
  set {
    if (value < MinNormalWidth)  throw new ArgumentOutOfRangeException();
    lock (_InstanceSyncRoot_) { _NormalWidth_ = value; } } }
public int NormalHeight  {
  get { lock (_InstanceSyncRoot_) { return _NormalHeight_; } }
  set {
    if (value < MinNormalHeight)  throw new ArgumentOutOfRangeException();
    lock (_InstanceSyncRoot_) { _NormalHeight_ = value; } } }
/// <summary>
/// This and the following size settings must be positive: zero or a negative value throws before
/// anything is stored. For LongDashLength this also keeps LongDash non-empty.
/// </summary>
public int LongDashLength  {
  get { lock (_InstanceSyncRoot_) { return _LongDashLength_; } }
  set {
    if (value <= 0)  throw new ArgumentOutOfRangeException();
    lock (_InstanceSyncRoot_) { _LongDashLength_ = value; } } }
public int ArrowedCaptionDashMinLength  {
  get { lock (_InstanceSyncRoot_) { return _ArrowedCaptionDashMinLength_; } }
  set {
    if (value <= 0)  throw new ArgumentOutOfRangeException();
    lock (_InstanceSyncRoot_) { _ArrowedCaptionDashMinLength_ = value; } } }
public int HeaderFooterPaddingWidth  {
  get { lock (_InstanceSyncRoot_) { return _HeaderFooterPaddingWidth_; } }
  set {
    if (value <= 0)  throw new ArgumentOutOfRangeException();
    lock (_InstanceSyncRoot_) { _HeaderFooterPaddingWidth_ = value; } } }
public int InputArrowDashMinLength  {
  get { lock (_InstanceSyncRoot_) { return _InputArrowDashMinLength_; } }
  set {
    if (value <= 0)  throw new ArgumentOutOfRangeException();
    lock (_InstanceSyncRoot_) { _InputArrowDashMinLength_ = value; } } }
public int WaitInputPollingPause  {
  get { lock (_InstanceSyncRoot_) { return _WaitInputPollingPause_; } }
  set {
    if (value <= 0)  throw new ArgumentOutOfRangeException();
    lock (_InstanceSyncRoot_) { _WaitInputPollingPause_ = value; } } }
/// <summary>
/// This interval is static, shared by every HConsole instance, and therefore guarded by
/// _StaticSyncRoot_ rather than the instance lock.
/// </summary>
public static int InputIdlePollingDefaultInterval  {
  get { lock (_StaticSyncRoot_) { return _InputIdlePollingDefaultInterval_; } }
  set {
    if (value <= 0)  throw new ArgumentOutOfRangeException();
    lock (_StaticSyncRoot_) { _InputIdlePollingDefaultInterval_ = value; } } }

/// <summary>
/// Each string setting passes the new value to HArgChecking.VerifyNotNull before taking the lock
/// and storing it. OperationFormatString is later handed, with the operation text, to
/// ExpandOutputText in PrintOperation.
/// </summary>
public string OperationFormatString  {
  get { lock (_InstanceSyncRoot_) { return _OperationFormatString_; } }
  set {
    HArgChecking.VerifyNotNull(value);
    lock (_InstanceSyncRoot_) { _OperationFormatString_ = value; } } }
public string DialogPromptString  {
  get { lock (_InstanceSyncRoot_) { return _DialogPromptString_; } }
  set {
    HArgChecking.VerifyNotNull(value);
    lock (_InstanceSyncRoot_) { _DialogPromptString_ = value; } } }
public string DialogPromptFormatString  {
  get { lock (_InstanceSyncRoot_) { return _DialogPromptFormatString_; } }
  set {
    HArgChecking.VerifyNotNull(value);
    lock (_InstanceSyncRoot_) { _DialogPromptFormatString_ = value; } } }
/// <summary>
/// PrintFeaturedInscription uses this as a String.Format pattern with the inscription as its only
/// argument.
/// </summary>
public string FeaturedInscriptionFormatString  {
  get { lock (_InstanceSyncRoot_) { return _FeaturedInscriptionFormatString_; } }
  set {
    HArgChecking.VerifyNotNull(value);
    lock (_InstanceSyncRoot_) { _FeaturedInscriptionFormatString_ = value; } } }
public string ListItemPairSingleLigament  {
  get { lock (_InstanceSyncRoot_) { return _ListItemPairSingleLigament_; } }
  set {
    HArgChecking.VerifyNotNull(value);
    lock (_InstanceSyncRoot_) { _ListItemPairSingleLigament_ = value; } } }
public string ListItemPairMultipleLigament  {
  get { lock (_InstanceSyncRoot_) { return _ListItemPairMultipleLigament_; } }
  set {
    HArgChecking.VerifyNotNull(value);
    lock (_InstanceSyncRoot_) { _ListItemPairMultipleLigament_ = value; } } }
public string ListItemEquationLigament  {
  get { lock (_InstanceSyncRoot_) { return _ListItemEquationLigament_; } }
  set {
    HArgChecking.VerifyNotNull(value);
    lock (_InstanceSyncRoot_) { _ListItemEquationLigament_ = value; } } }
public string ListItemNumberValueSeparator  {
  get { lock (_InstanceSyncRoot_) { return _ListItemNumberValueSeparator_; } }
  set {
    HArgChecking.VerifyNotNull(value);
    lock (_InstanceSyncRoot_) { _ListItemNumberValueSeparator_ = value; } } }

/// <summary>
/// Built anew on every read from the current DashChar and LongDashLength, so a change to either
/// shows up on the next read; with '-' and a length of 5 it yields "-----".
/// </summary>
public string LongDash  { get { return new string(DashChar, LongDashLength); } }

/// <summary>
/// The short overloads pass false for insertBlankLine and forward. An information caption is an
/// underbar caption drawn with InformationCaptionChar in InformationCaptionColor.
/// </summary>
public void PrintInformationCaption(string caption) {
            PrintInformationCaption(false, caption); }
public void PrintInformationCaption(string captionFmt, params object[] parameters) {
            PrintInformationCaption(false, captionFmt, parameters); }
public void PrintInformationCaption(bool insertBlankLine, string caption) {
    PrintUnderbarCaption(insertBlankLine, InformationCaptionChar,
                         InformationCaptionColor, caption);
}

/// <summary>
/// The caption is formatted before anything is written, so a malformed format string throws before
/// the lock is taken and nothing is printed.
/// </summary>
public void PrintInformationCaption(bool insertBlankLine, string captionFmt,
                                    params object[] parameters) {
            PrintInformationCaption(insertBlankLine,
                                    String.Format(captionFmt, parameters)); }
public void PrintUnderbarCaption(char underbarChar, ConsoleColor? color, string caption) {
            PrintUnderbarCaption(false, underbarChar, color, caption); }
public void PrintUnderbarCaption(char underbarChar, ConsoleColor? color,
                                 string captionFmt, params object[] parameters) {
            PrintUnderbarCaption(false, underbarChar, color, captionFmt, parameters); }
/// <summary>
/// Prints the caption, then a second line of underbarChar, both under one hold of the instance lock
/// so that no other locked print on this instance falls between them. The inner Print calls take
/// the same lock again, which Monitor permits on the thread that already owns it.
/// </summary>
public void PrintUnderbarCaption(bool insertBlankLine, char underbarChar,
                                 ConsoleColor? color, string caption) {
    HArgChecking.VerifyNotNull(caption);
    lock (_InstanceSyncRoot_) {
        Print(insertBlankLine, color, caption);
        // In native visual mode the underline is capped at Width: a 7-character caption gets 7
        // bars, while a 100-character caption with Width 80 gets 80. Otherwise the underline
        // always matches caption.Length, and an empty caption gets an empty second line.
        Print(color, new string(underbarChar,
                                IsInNativeVisualMode ?
                                    Math.Min(caption.Length, Width) :
                                    caption.Length));
    }
}

public void PrintUnderbarCaption(bool insertBlankLine, char underbarChar, ConsoleColor? color,
                                 string captionFmt, params object[] parameters) {
            PrintUnderbarCaption(insertBlankLine, underbarChar, color,
                                 String.Format(captionFmt, parameters)); }
/// <summary>
/// The overloads without a color pass null down to the core overload, which then falls back to
/// FeaturedInscriptionColor.
/// </summary>
public void PrintFeaturedInscription(string inscription) {
            PrintFeaturedInscription(false, inscription); }
public void PrintFeaturedInscription(string inscriptionFmt, params object[] parameters) {
            PrintFeaturedInscription(false, inscriptionFmt, parameters); }
public void PrintFeaturedInscription(ConsoleColor? color, string inscription) {
            PrintFeaturedInscription(false, color, inscription); }
public void PrintFeaturedInscription(ConsoleColor? color, string inscriptionFmt,
                                     params object[] parameters) {
            PrintFeaturedInscription(false, color, inscriptionFmt, parameters); }
public void PrintFeaturedInscription(bool insertBlankLine, string inscription) {
            PrintFeaturedInscription(insertBlankLine, null, inscription); }
public void PrintFeaturedInscription(bool insertBlankLine, string inscriptionFmt,
                                     params object[] parameters) {
            PrintFeaturedInscription(insertBlankLine, null, inscriptionFmt, parameters); }
/// <summary>
/// Example: with FeaturedInscriptionFormatString "*** {0} ***" and the inscription "Done", the call
/// resolves to the format overload of PrintWithExpansion, which builds "*** Done ***" before
/// expansion and printing. Because the inscription is a format argument, any braces in it are not
/// read as format items. An explicit color wins; null selects FeaturedInscriptionColor as it is at
/// call time.
/// </summary>
public void PrintFeaturedInscription(bool insertBlankLine, ConsoleColor? color, string inscription) {
    HArgChecking.VerifyNotNull(inscription);
    PrintWithExpansion(insertBlankLine, color ?? FeaturedInscriptionColor,
                       FeaturedInscriptionFormatString, inscription);
}

public void PrintFeaturedInscription(bool insertBlankLine, ConsoleColor? color,
                                     string inscriptionFmt, params object[] parameters) {
            PrintFeaturedInscription(insertBlankLine, color,
                                     String.Format(inscriptionFmt, parameters)); }

/// <summary>
/// Both write an empty line; under the core pattern "{0}{1}\n" that is a lone newline.
/// </summary>
public void Print() { Print(""); }
public void Print(ConsoleColor? color) { Print(color, ""); }
/// <summary>
/// These short overloads default insertBlankLine to false and the color to null, then forward.
/// Those taking a format and parameters format later, in the core chain.
/// </summary>
public void Print(object obj) { Print(false, obj); }
public void Print(string str) { Print(false, str); }
public void Print(string format, params object[] parameters) {
            Print(false, format, parameters); }
public void Print(ConsoleColor? color, object obj) { Print(false, color, obj); }
public void Print(ConsoleColor? color, string str) { Print(false, color, str); }
public void Print(ConsoleColor? color, string format, params object[] parameters) {
            Print(false, color, format, parameters); }
/// <summary>
/// PrintDefault and the semantic printers below follow the same pattern: the overloads without the
/// flag pass false and forward.
/// </summary>
public void PrintDefault(object obj) { PrintDefault(false, obj); }
public void PrintDefault(string str) { PrintDefault(false, str); }
public void PrintDefault(string format, params object[] parameters) {
            PrintDefault(false, format, parameters); }
public void PrintIntensive(object obj) { PrintIntensive(false, obj); }
public void PrintIntensive(string str) { PrintIntensive(false, str); }
public void PrintIntensive(string format, params object[] parameters) {
            PrintIntensive(false, format, parameters); }
public void PrintFaint(object obj) { PrintFaint(false, obj); }
public void PrintFaint(string str) { PrintFaint(false, str); }
public void PrintFaint(string format, params object[] parameters) {
            PrintFaint(false, format, parameters); }
public void PrintExpressive(object obj) { PrintExpressive(false, obj); }
public void PrintExpressive(string str) { PrintExpressive(false, str); }
public void PrintExpressive(string format, params object[] parameters) {
            PrintExpressive(false, format, parameters); }
public void PrintImportant(object obj) { PrintImportant(false, obj); }
public void PrintImportant(string str) { PrintImportant(false, str); }
public void PrintImportant(string format, params object[] parameters) {
            PrintImportant(false, format, parameters); }
public void PrintExclamation(object obj) { PrintExclamation(false, obj); }
public void PrintExclamation(string str) { PrintExclamation(false, str); }
public void PrintExclamation(string format, params object[] parameters) {
            PrintExclamation(false, format, parameters); }
public void PrintInformation(object obj) { PrintInformation(false, obj); }
public void PrintInformation(string str) { PrintInformation(false, str); }
public void PrintInformation(string format, params object[] parameters) {
            PrintInformation(false, format, parameters); }
public void PrintWarning(object obj) { PrintWarning(false, obj); }
public void PrintWarning(string str) { PrintWarning(false, str); }
public void PrintWarning(string format, params object[] parameters) {
            PrintWarning(false, format, parameters); }
public void PrintError(string str) { PrintError(false, str); }
public void PrintError(string format, params object[] parameters) {
            PrintError(false, format, parameters); }
public void PrintError(Exception e) { PrintError(false, e); }
public void PrintSuccess(string str) { PrintSuccess(false, str); }
public void PrintSuccess(string format, params object[] parameters) {
            PrintSuccess(false, format, parameters); }
public void PrintOperation(string operation) { PrintOperation(false, operation); }
public void PrintOperation(string operationFmt, params object[] parameters) {
            PrintOperation(false, operationFmt, parameters); }
/// <summary>
/// The typed null, default(ConsoleColor?), keeps the call from matching Print(bool, string, params
/// object[]), which a bare null would also fit with obj as a parameter.
/// </summary>
public void Print(bool insertBlankLine, object obj) {
            Print(insertBlankLine, default(ConsoleColor?), obj); }
public void Print(bool insertBlankLine, string str) {
            Print(insertBlankLine, null, str); }
public void Print(bool insertBlankLine, string format, params object[] parameters) {
            Print(insertBlankLine, null, format, parameters); }
public void Print(bool insertBlankLine, ConsoleColor? color, object obj) {
            Print(insertBlankLine, color, obj.ToString()); }

/// <summary>
/// Every plain Print overload ends here. The blank line is folded into the same Output call as a
/// leading "\n": for "Hi" with insertBlankLine true, Output gets "{0}{1}\n" with "\n" and "Hi". The
/// lock is held for that one call, so no other locked print on this instance falls between the
/// blank line and the text.
/// </summary>
public void Print(bool insertBlankLine, ConsoleColor? color, string str) {
    lock (_InstanceSyncRoot_)  Output(color, "{0}{1}\n", insertBlankLine ? "\n" : "", str);
}

/// <summary>
/// Formatting happens before the core call, so braces inside the parameter values are never treated
/// as format items.
/// </summary>
public void Print(bool insertBlankLine, ConsoleColor? color,
                  string format, params object[] parameters) {
            Print(insertBlankLine, color, String.Format(format, parameters)); }

/// <summary>
/// Passes Console.ForegroundColor as it is read now, a concrete non-null color rather than null, to
/// the plain Print path without expansion.
/// </summary>
public void PrintDefault(bool insertBlankLine, object obj) {
    Print(insertBlankLine, Console.ForegroundColor, obj);
}

public void PrintDefault(bool insertBlankLine, string str) {
    Print(insertBlankLine, Console.ForegroundColor, str);
}

public void PrintDefault(bool insertBlankLine, string format, params object[] parameters) {
    Print(insertBlankLine, Console.ForegroundColor, String.Format(format, parameters));
}

/// <summary>
/// The semantic printers read their color property at call time and route through
/// PrintWithExpansion, so unlike plain Print, their text passes through ExpandOutputText first.
/// </summary>
public void PrintIntensive(bool insertBlankLine, object obj) {
            PrintWithExpansion(insertBlankLine, IntensiveColor, obj); }
public void PrintIntensive(bool insertBlankLine, string str) {
            PrintWithExpansion(insertBlankLine, IntensiveColor, str); }
public void PrintIntensive(bool insertBlankLine, string format, params object[] parameters) {
            PrintWithExpansion(insertBlankLine, IntensiveColor, format, parameters); }
public void PrintFaint(bool insertBlankLine, object obj) {
            PrintWithExpansion(insertBlankLine, FaintColor, obj); }
public void PrintFaint(bool insertBlankLine, string str) {
            PrintWithExpansion(insertBlankLine, FaintColor, str); }
public void PrintFaint(bool insertBlankLine, string format, params object[] parameters) {
            PrintWithExpansion(insertBlankLine, FaintColor, format, parameters); }
public void PrintExpressive(bool insertBlankLine, object obj) {
            PrintWithExpansion(insertBlankLine, ExpressiveColor, obj); }
public void PrintExpressive(bool insertBlankLine, string str) {
            PrintWithExpansion(insertBlankLine, ExpressiveColor, str); }
public void PrintExpressive(bool insertBlankLine, string format, params object[] parameters) {
            PrintWithExpansion(insertBlankLine, ExpressiveColor, format,
                               parameters); }
public void PrintImportant(bool insertBlankLine, object obj) {
            PrintWithExpansion(insertBlankLine, ImportantColor, obj); }
public void PrintImportant(bool insertBlankLine, string str) {
            PrintWithExpansion(insertBlankLine, ImportantColor, str); }
public void PrintImportant(bool insertBlankLine, string format, params object[] parameters) {
            PrintWithExpansion(insertBlankLine, ImportantColor, format, parameters); }
public void PrintExclamation(bool insertBlankLine, object obj) {
            PrintWithExpansion(insertBlankLine, ExclamationColor, obj); }
public void PrintExclamation(bool insertBlankLine, string str) {
            PrintWithExpansion(insertBlankLine, ExclamationColor, str); }
public void PrintExclamation(bool insertBlankLine, string format, params object[] parameters) {
            PrintWithExpansion(insertBlankLine, ExclamationColor, format, parameters); }
public void PrintInformation(bool insertBlankLine, object obj) {
            PrintWithExpansion(insertBlankLine, InformationColor, obj); }
public void PrintInformation(bool insertBlankLine, string str) {
            PrintWithExpansion(insertBlankLine, InformationColor, str); }
public void PrintInformation(bool insertBlankLine, string format, params object[] parameters) {
            PrintWithExpansion(insertBlankLine, InformationColor, format,
                               parameters); }
public void PrintWarning(bool insertBlankLine, object obj) {
            PrintWithExpansion(insertBlankLine, WarningColor, obj); }
public void PrintWarning(bool insertBlankLine, string str) {
            PrintWithExpansion(insertBlankLine, WarningColor, str); }
public void PrintWarning(bool insertBlankLine, string format, params object[] parameters) {
            PrintWithExpansion(insertBlankLine, WarningColor, format, parameters); }
/// <summary>
/// PrintError has no object overload, only string, format and exception forms.
/// </summary>
public void PrintError(bool insertBlankLine, string str) {
            PrintWithExpansion(insertBlankLine, ErrorColor, str); }
public void PrintError(bool insertBlankLine, string format, params object[] parameters) {
            PrintWithExpansion(insertBlankLine, ErrorColor, format, parameters); }
/// <summary>
/// The exception is turned into text by HException.GetErrorMessage, then printed like any other
/// error string in ErrorColor.
/// </summary>
public void PrintError(bool insertBlankLine, Exception e) {
            PrintWithExpansion(insertBlankLine, ErrorColor,
                               HException.GetErrorMessage(e)); }
public void PrintSuccess(bool insertBlankLine, string str) {
            PrintWithExpansion(insertBlankLine, SuccessColor, str); }
public void PrintSuccess(bool insertBlankLine, string format, params object[] parameters) {
            PrintWithExpansion(insertBlankLine, SuccessColor, format, parameters); }
/// <summary>
/// The optional blank line is a separate Print of an empty string in OperationColor rather than
/// being folded into the text, and this method holds no lock across the two calls. The text is
/// OperationFormatString expanded with the operation by ExpandOutputText, and it is sent with
/// flushPrevious true to PrintWithNewLineInBuffer instead of to Print.
/// </summary>
public void PrintOperation(bool insertBlankLine, string operation) {
    if (insertBlankLine)  Print(OperationColor);
    PrintWithNewLineInBuffer(true, OperationColor,
                             ExpandOutputText(OperationFormatString, operation));
}
/// <summary>
/// The operation text is formatted first, so it reaches OperationFormatString already complete.
/// </summary>
public void PrintOperation(bool insertBlankLine, string operationFmt,
                           params object[] parameters) {
    PrintOperation(insertBlankLine, String.Format(operationFmt, parameters));
}

/// <summary>
/// A null object becomes an empty string here, so in this overload only a null-safe ToString path
/// is taken; the text then continues through the string overload.
/// </summary>
public void PrintWithExpansion(bool insertBlankLine, ConsoleColor? color, object obj) {
    PrintWithExpansion(insertBlankLine, color,
                       ExpandOutputText(obj != null ? obj.ToString() : ""));
}

/// <summary>
/// str is checked with HArgChecking.VerifyNotNull before ExpandOutputText runs, and the result is
/// printed through the core Print.
/// </summary>
public void PrintWithExpansion(bool insertBlankLine,
                               ConsoleColor? color, string str) {
    HArgChecking.VerifyNotNull(str);
    Print(insertBlankLine, color, ExpandOutputText(str));
}

/// <summary>
/// format is checked before String.Format runs; the formatted result then goes through the string
/// overload for expansion and printing.
/// </summary>
public void PrintWithExpansion(bool insertBlankLine, ConsoleColor? color,
                               string format, params object[] parameters) {
    HArgChecking.VerifyNotNull(format);
    PrintWithExpansion(insertBlankLine, color, String.Format(format, parameters));
}

/// <summary>
/// These overloads default flushPrevious to false and the color to null, then forward to the
/// colored PrintWithNewLineInBuffer overloads.
/// </summary>
public void PrintWithNewLineInBuffer(string str) {
            PrintWithNewLineInBuffer(false, str); }
public void PrintWithNewLineInBuffer(string stringFmt,
                                     params object[] parameters) {
            PrintWithNewLineInBuffer(false, stringFmt, parameters); }
public void PrintWithNewLineInBuffer(bool flushPrevious, string str) {
            PrintWithNewLineInBuffer(flushPrevious, null, str); }
public void PrintWithNewLineInBuffer(bool flushPrevious, string stringFmt,
                                     params object[] parameters) {
            PrintWithNewLineInBuffer(flushPrevious, null, stringFmt, parameters); }
} // end of class HConsole
} // end of namespace CommonHelpers
