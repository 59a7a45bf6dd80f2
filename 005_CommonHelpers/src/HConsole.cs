using System;
using System.IO;

using Microsoft.Win32;

namespace CommonHelpers {
  /// <summary>
  /// Represents a console management routine that provides interaction with a console application user.
  /// </summary>
  /// <remarks>
  /// Uses standard input and output object ('Console' class) to disply the interaction.
  /// <para>All methods of this type are thread-safe.</para>
  /// </remarks>
  [HThreadSafe]
  public partial class HConsole {

    private bool _HandlesCancelEvent_;
    private readonly bool _IsInNativeVisualMode_;

    private readonly TextWriter _TextWriter_;

    private readonly HProxyConsoleSettings _ProxySettings_;

    /// <summary>
    /// It is volatile so that reads outside the instance lock see the latest value.
    /// </summary>
    private volatile bool _IsOnStdOutput_;
    private bool _PendingNewLine_;
    private bool _IgnoreFlushPendingNewLine_;

    private int _InitialWidth_;
    private int _CursorLeft_Calculated_;

    #region // PROXY SETTINGS:

    /// <summary>
    /// Specifies the initially configured background color at the instance construction.
    /// <para>See <see cref="ParentBackgroundColor"/>.</para>
    /// </summary>
    private ConsoleColor _InitialParentBackgroundColor_;

    private ConsoleColor _ProxyForegroundColor_;

    #endregion

    /// <summary>
    /// This is guarded by the static sync root below.
    /// </summary>
    private static HConsole _StdConIO_;
    private static readonly object _StaticSyncRoot_ = new object();

    /// <summary>
    /// Keys run from 1 to 9 and then 0, so position i stands for the number i+1 and the tenth
    /// position stands for 0. This array and the one below must stay parallel.
    /// </summary>
    private static readonly ConsoleKey[] _DigitalKeys_ = {ConsoleKey.D1, ConsoleKey.D2, ConsoleKey.D3, ConsoleKey.D4, ConsoleKey.D5, ConsoleKey.D6, ConsoleKey.D7, ConsoleKey.D8, ConsoleKey.D9, ConsoleKey.D0};
    /// <summary>
    /// This must keep the same order as the digit keys so that both key sets map to the same
    /// position.
    /// </summary>
    private static readonly ConsoleKey[] _NumPadKeys_ = {ConsoleKey.NumPad1, ConsoleKey.NumPad2, ConsoleKey.NumPad3, ConsoleKey.NumPad4, ConsoleKey.NumPad5, ConsoleKey.NumPad6, ConsoleKey.NumPad7, ConsoleKey.NumPad8, ConsoleKey.NumPad9, ConsoleKey.NumPad0};

    private HConsoleInputIdlePollingContext _InputIdlePollingContext_;

    public void OutputArrowAlignedCaption([HOptional] string caption, [HOptional] int maxCaptionLength) => OutputArrowAlignedCaption(caption, maxCaptionLength, null);
    public void OutputArrowAlignedCaption([HOptional] string caption, ConsoleColor? captionColor, int maxCaptionLength) => OutputArrowAlignedCaption(caption, captionColor, maxCaptionLength, null, null, null);
    public void OutputArrowAlignedCaption([HOptional] string caption, [HOptional] int maxCaptionLength, char? dashChar) => OutputArrowAlignedCaption(caption, maxCaptionLength, dashChar, null);
    public void OutputArrowAlignedCaption([HOptional] string caption, [HOptional] int maxCaptionLength, char? dashChar, char? pointerChar) => OutputArrowAlignedCaption(caption, null, maxCaptionLength, dashChar, pointerChar);
    public void OutputArrowAlignedCaption([HOptional] string caption, ConsoleColor? captionColor, int maxCaptionLength, char? dashChar) => OutputArrowAlignedCaption(caption, captionColor, maxCaptionLength, dashChar, null);
    public void OutputArrowAlignedCaption([HOptional] string caption, ConsoleColor? captionColor, int maxCaptionLength, char? dashChar, char? pointerChar) => OutputArrowAlignedCaption(caption, captionColor, maxCaptionLength, dashChar, pointerChar, null);

    /// <exception cref="ArgumentOutOfRangeException">'<paramref name="maxCaptionLength"/>' is negative.</exception>
    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="IOException">An I/O error occurred.</exception>
    public void OutputArrowAlignedCaption([HOptional] string caption, ConsoleColor? captionColor, [HOptional] int maxCaptionLength, char? dashChar, char? pointerChar, ConsoleColor? arrowColor) {
      // A negative width is rejected before any output.
      if (maxCaptionLength < 0) throw new ArgumentOutOfRangeException();

      // A null caption is treated as empty, which makes the length arithmetic below safe.
      caption = caption ?? "";

      // Defaults for the arrow color and dash char are resolved once, before the lock. The pointer
      // char is resolved at each use below.
      arrowColor = arrowColor ?? this.ArrowedCaptionArrowColor;
      dashChar   = dashChar   ?? this.ArrowedCaptionDashChar;

      // Caption and arrow are written under one lock so that another thread's output cannot land
      // between them.
      lock (this._InstanceSyncRoot_) {
        // With no caption and no width to pad to, only the bare arrow is written, and no empty
        // caption is output first.
        if (caption == "" && maxCaptionLength == 0) {
          this.Output(arrowColor, "{0}{1} ", new string(dashChar.Value,  this.ArrowedCaptionDashMinLength), pointerChar ?? this.ArrowedCaptionPointerChar);
        } else {
          this.Output(captionColor ?? this.ArrowedCaptionColor, caption);
          // The dash run is the minimum dash length plus whatever keeps the arrow aligned with a
          // caption of maxCaptionLength. For example, with maxCaptionLength 10 and a 6-character
          // caption, the run is the minimum plus 4. A caption longer than the maximum gets only
          // the minimum. The leading space is left out when the caption is empty.
          this.Output(arrowColor, caption == "" ? "{0}{1} " : " {0}{1} ", new string(dashChar.Value,  this.ArrowedCaptionDashMinLength + HArith.ConfinePositiveOrZero(maxCaptionLength - caption.Length)) , pointerChar ?? this.ArrowedCaptionPointerChar);
        }
      }
    }
    public void OutputArrowedCaption([HOptional] string caption) => this.OutputArrowedCaption(caption, null, null, null, null);
    public void OutputArrowedCaption(string caption, ConsoleColor? captionColor) => this.OutputArrowedCaption(caption, captionColor, null, null, null);
    public void OutputArrowedCaption(string caption, char? dashChar) => this.OutputArrowedCaption(caption, dashChar, null);
    public void OutputArrowedCaption(string caption, char? dashChar, char? pointerChar) => this.OutputArrowedCaption(caption, null, dashChar, pointerChar);
    public void OutputArrowedCaption(string caption, ConsoleColor? captionColor, char? dashChar) => this.OutputArrowedCaption(caption, captionColor, dashChar, null);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="IOException">An I/O error occurred.</exception>
    public void OutputArrowedCaption(string caption, ConsoleColor? captionColor, char? dashChar, char? pointerChar) => this.OutputArrowedCaption(caption, captionColor, dashChar, pointerChar, null);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="IOException">An I/O error occurred.</exception>
    public void OutputArrowedCaption([HOptional] string caption, ConsoleColor? captionColor, char? dashChar, char? pointerChar, ConsoleColor? arrowColor) {
      // A width of 0 means no padding, so the arrow always has the minimum dash length after the
      // caption.
      this.OutputArrowAlignedCaption(caption, captionColor, 0, dashChar, pointerChar, arrowColor);
    }

    public void PerformExitionDialog() => this.PerformExitionDialog(false);
    public void PerformContinuationDialog() => this.PerformContinuationDialog(false);
    public bool PerformConfirmationDialog(string caption) => this.PerformConfirmationDialog(false, caption);
    public bool PerformConfirmationDialog(string captionFmt, params string[] parameters) => this.PerformConfirmationDialog(false, captionFmt, parameters);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">The input operation was aborted by the user.</exception>
    public void PerformExitionDialog(bool insertBlankLine) {
      // The optional blank line comes before the prompt and separates it from earlier output.
      if (insertBlankLine) this.Print();

      this.OutputDialogPrompt(this.ExitionDialogPromptMessage);
      // Enter and Escape both end the dialog the same way, and the key that was pressed is
      // ignored.
      this.AcceptInputKey(ConsoleKey.Enter, ConsoleKey.Escape);
      // Ends the prompt line after the key is accepted.
      this.Print();
    }

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">The input operation was aborted by the user.</exception>
    public void PerformContinuationDialog(bool insertBlankLine) {
      if (insertBlankLine) this.Print();

      this.OutputDialogPrompt(this.ContinuationDialogPromptMessage);
      this.AcceptInputKey(ConsoleKey.Enter, ConsoleKey.Escape);
      this.Print();
    }

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">The input operation was aborted by the user.</exception>
    public bool PerformConfirmationDialog(bool insertBlankLine, string caption) => this.PerformDialog(insertBlankLine, caption, new []{ this.ConfirmationDialogActionText_Confirm }, new []{ConsoleKey.Enter}, this.ConfirmationDialogActionText_Cancel) == 0;
    /// <summary>
    /// The caption is formatted here, so braces in captionFmt follow string.Format rules and can
    /// throw on a bad format.
    /// </summary>
    public bool PerformConfirmationDialog(bool insertBlankLine, string captionFmt, params string[] parameters) => this.PerformConfirmationDialog(insertBlankLine, string.Format(captionFmt, parameters));

    public void OutputDialogPrompt() => this.Output(this.DialogPromptColor, this.DialogPromptString);

    public void OutputDialogPrompt(string promptMessage) => this.Output(this.DialogPromptColor, this.DialogPromptFormatString, promptMessage);
    public void OutputDialogPrompt(string promptMessageFmt, params object[] parameters) => this.OutputDialogPrompt(string.Format(promptMessageFmt, parameters));

    #region PrintDialogKeysLegend()

    public void PrintDialogKeysLegend(string[] actions, ConsoleKey[] keyArray) => this.PrintDialogKeysLegend(false, actions, keyArray);
    public void PrintDialogKeysLegend(string[] actions, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray) => this.PrintDialogKeysLegend(false, actions, keyArray, modifierArray);

    public void PrintDialogKeysLegend([HOptional] string caption, string[] actions, ConsoleKey[] keyArray) => this.PrintDialogKeysLegend(false, caption, actions, keyArray);
    public void PrintDialogKeysLegend([HOptional] string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray) => this.PrintDialogKeysLegend(false, caption, actions, keyArray, modifierArray);

    public void PrintDialogKeysLegend(bool insertBlankLine, string[] actions, ConsoleKey[] keyArray) => this.PrintDialogKeysLegend(insertBlankLine, null, actions, keyArray);
    public void PrintDialogKeysLegend(bool insertBlankLine, string[] actions, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray) => this.PrintDialogKeysLegend(insertBlankLine, null, actions, keyArray, modifierArray);

    public void PrintDialogKeysLegend(bool insertBlankLine, [HOptional] string caption, string[] actions, ConsoleKey[] keyArray) => this.PrintDialogKeysLegend(insertBlankLine, caption, actions, keyArray, null);
    public void PrintDialogKeysLegend(bool insertBlankLine, [HOptional] string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray) {
      // Keys must be non-empty. Modifiers, when given, must match the keys one for one, and
      // actions must match the keys one for one. Any mismatch throws before anything is printed.
      if (!(keyArray.Length != 0 && (modifierArray == null || modifierArray.Length == keyArray.Length)) || !(actions.Length == keyArray.Length))
        throw HArgChecking.ArgumentException_IncorrectArguments;

      if (insertBlankLine) this.Print();
      // A null caption skips the caption line and prints only the list.
      if (caption != null)
        this.PrintInformationCaption(caption);

      var itemKeyString = new string[keyArray.Length];
      for (int i = 0; i < itemKeyString.Length; ++i)
        itemKeyString[i] = this.KeyToString(HArray.GetAtZeroBasedIndex(keyArray, i), modifierArray != null ? HArray.GetAtZeroBasedIndex(modifierArray, i) : 0);

      // Keys and actions are printed as an aligned list in their own colors.
      this.PrintDashAlignedList(itemKeyString, this.DialogKeyColor, actions, this.DialogActionColor);
    }
    #endregion

    #region PerformDialog()

    private const bool _ExactDisplayingDefault_ = false;
    private const bool _AutoFlushTextWriterDefault_ = true;

    public const int DefaultBeepFrequency = 800;
    public const int DefaultBeepDuration = 200;

    private const bool _UsePendingNewLineDefault_ = false;

    private HConsoleKeyToStringCallback _KeyToStringCallback_;

    public const int MinNormalWidth  = 10;
    public const int MinNormalHeight = 10;

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] bool[] enablings) => this.PerformDialog(false, caption, actions, enablings, keyArray);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] bool[] enablings, [HOptional] string cancelAction) => this.PerformDialog(false, caption, actions, enablings, keyArray, cancelAction);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] bool[] enablings, [HOptional] string cancelAction, [HOptional] ConsoleKey cancelKey) => this.PerformDialog(false, caption, actions, enablings, keyArray, cancelAction, cancelKey);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] bool[] enablings, [HOptional] string cancelAction, [HOptional] ConsoleKey cancelKey, [HOptional] ConsoleModifiers cancelModifiers) => this.PerformDialog(false, caption, actions, enablings, keyArray, cancelAction, cancelKey, cancelModifiers);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(string caption, string[] actions, bool isLastActionCancel, [HOptional] bool[] enablings, ConsoleKey[] keyArray) => this.PerformDialog(false, caption, actions, isLastActionCancel, enablings, keyArray);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray, [HOptional] bool[] enablings) => this.PerformDialog(false, caption, actions, enablings, keyArray, modifierArray);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray, [HOptional] bool[] enablings, [HOptional] string cancelAction) => this.PerformDialog(false, caption, actions, enablings, keyArray, modifierArray, cancelAction);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray, [HOptional] bool[] enablings, [HOptional] string cancelAction, [HOptional] ConsoleKey cancelKey) => this.PerformDialog(false, caption, actions, enablings, keyArray, modifierArray, cancelAction, cancelKey);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray, [HOptional] bool[] enablings, [HOptional] string cancelAction, [HOptional] ConsoleKey cancelKey, [HOptional] ConsoleModifiers cancelModifiers) => this.PerformDialog(false, caption, actions, enablings, keyArray, modifierArray, cancelAction, cancelKey, cancelModifiers);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(string caption, string[] actions, bool isLastActionCancel, [HOptional] bool[] enablings, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray) => this.PerformDialog(false, caption, actions, isLastActionCancel, enablings, keyArray, modifierArray);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(bool insertBlankLine, string caption, string[] actions, [HOptional] bool[] enablings, ConsoleKey[] keyArray) => this.PerformDialog(insertBlankLine, caption, actions, false, enablings, keyArray);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(bool insertBlankLine, string caption, string[] actions, [HOptional] bool[] enablings, ConsoleKey[] keyArray, [HOptional] string cancelAction) => this.PerformDialog(insertBlankLine, caption, actions, enablings, keyArray, null, cancelAction);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(bool insertBlankLine, string caption, string[] actions, [HOptional] bool[] enablings, ConsoleKey[] keyArray, [HOptional] string cancelAction, [HOptional] ConsoleKey cancelKey) => this.PerformDialog(insertBlankLine, caption, actions, enablings, keyArray, cancelAction, cancelKey, 0);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(bool insertBlankLine, string caption, string[] actions, [HOptional] bool[] enablings, ConsoleKey[] keyArray, [HOptional] string cancelAction, [HOptional] ConsoleKey cancelKey, [HOptional] ConsoleModifiers cancelModifiers) => this.PerformDialog(insertBlankLine, caption, actions, enablings, keyArray, null, cancelAction, cancelKey, cancelModifiers);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(bool insertBlankLine, string caption, string[] actions, bool isLastActionCancel, [HOptional] bool[] enablings, ConsoleKey[] keyArray) => this.PerformDialog(insertBlankLine, caption, actions, isLastActionCancel, enablings, keyArray, null);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(bool insertBlankLine, string caption, string[] actions, [HOptional] bool[] enablings, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray) => this.PerformDialog(insertBlankLine, caption, actions, false, enablings, keyArray, modifierArray);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(bool insertBlankLine, string caption, string[] actions, [HOptional] bool[] enablings, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray, [HOptional] string cancelAction) {

      HArgChecking.VerifyNotNulls(caption, actions, keyArray);

      // When a cancel action is given, Escape becomes its key with no modifiers. Otherwise the key
      // is 0, which the next overload requires when there is no cancel action.
      return this.PerformDialog(insertBlankLine, caption, actions, enablings, keyArray, modifierArray, cancelAction, cancelAction != null ? ConsoleKey.Escape : 0);
    }

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(bool insertBlankLine, string caption, string[] actions, [HOptional] bool[] enablings, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray, [HOptional] string cancelAction, [HOptional] ConsoleKey cancelKey) => this.PerformDialog(insertBlankLine, caption, actions, enablings, keyArray, modifierArray, cancelAction, cancelKey, 0);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(bool insertBlankLine, string caption, string[] actions, [HOptional] bool[] enablings, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray, [HOptional] string cancelAction, [HOptional] ConsoleKey cancelKey, [HOptional] ConsoleModifiers cancelModifiers) {

      HArgChecking.VerifyNotNulls(caption, actions, keyArray);

      // cancelAction and cancelKey must be given together or left out together. cancelModifiers
      // may be non-zero only when a cancel action is given. Here enablings is checked against the
      // actions before the cancel entry is appended.
      if (!(cancelAction != null && cancelKey != 0 || cancelAction == null && cancelKey == 0 && cancelModifiers == 0) || enablings != null && !(actions.Length == enablings.Length))
        throw HArgChecking.ArgumentException_IncorrectArguments;

      // The cancel key, modifiers and action are appended as the last entries so that the dialog
      // below can treat the final index as cancel. Modifiers are appended only when a modifier
      // array exists, which keeps every array the same length.
      if (cancelAction != null) {
        HArray.Append(ref keyArray, cancelKey);
        // Appending to a null modifier array would leave it shorter than keyArray and fail the
        // length check.
        if (modifierArray != null) HArray.Append(ref modifierArray, cancelModifiers);
        HArray.Append(ref actions, cancelAction);
      }

      // isLastActionCancel is true exactly when an entry was appended above, so the -1 result
      // matches that entry.
      return this.PerformDialog(insertBlankLine, caption, actions, cancelAction != null, enablings, keyArray, modifierArray);
    }

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(bool insertBlankLine, string caption, string[] actions, bool isLastActionCancel, [HOptional] bool[] enablings, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray) {

      HArgChecking.VerifyNotNulls(caption, keyArray, actions);

      // With a cancel entry, enablings covers every action except the last one. For example, three
      // actions plus cancel give actions.Length 4 and require enablings.Length 3. Without a cancel
      // entry the two lengths must be equal. An empty key list is rejected.
      if (keyArray.Length == 0 || modifierArray != null && modifierArray.Length != keyArray.Length || actions.Length != keyArray.Length || enablings != null && (!isLastActionCancel && enablings.Length != actions.Length || isLastActionCancel && enablings.Length != (actions.Length - 1)))
        throw HArgChecking.ArgumentException_IncorrectArguments;

      // This runs before anything is printed, so a failed mode check leaves no partial menu on the
      // console.
      this.VerifyInNativeVisualMode();

      this.PrintUnderbarCaption(insertBlankLine, this.DialogCaptionChar, this.DialogCaptionColor, caption);

      int itemCount = actions.Length;

      var itemKeyString = new string[itemCount];
      for (int i = 0; i < itemKeyString.Length; ++i)
        itemKeyString[i] = this.KeyToString(HArray.GetAtZeroBasedIndex(keyArray, i), modifierArray != null ? HArray.GetAtZeroBasedIndex(modifierArray, i) : 0);
      // The widest key label sets the width that every key caption is padded to, so the dashes
      // line up the action texts. For example, the labels "1", "2" and "Esc" give a width of 3.
      int itemKeyFormatWidth = HString.MaxLength(itemKeyString);

      // The cancel entry counts as enabled even though enablings has no slot for it. Null
      // enablings means every entry is enabled. Any other index reads enablings directly, which
      // relies on the length rule checked above.
      var isItemEnabledCallback = new Predicate<int>(i => enablings == null || isLastActionCancel && i == (itemCount - 1) || HArray.GetAtZeroBasedIndex(enablings, i));

      for (int i = 0; i < itemCount; ++i) {
        // A disabled entry is still listed, only with its key shown in the disabling color.
        this.OutputDashAlignedListItemCaption(bulletChar: null, bulletColor: null, dashChar: null, caption: itemKeyString[i], captionColor: isItemEnabledCallback(i) ? this.DialogKeyColor : this.DialogKeyDisablingColor, maxCaptionLength: itemKeyFormatWidth, dashColor: this.DialogDashColor);
        // Only the appended cancel entry gets the cancel color. A last entry that is not a cancel
        // entry keeps the normal action color.
        this.Print(i == itemKeyString.Length - 1 && isLastActionCancel ? this.DialogCancelActionColor : this.DialogActionColor, HArray.GetAtZeroBasedIndex(actions, i));
      }

      // The prompt is written after the whole list, and the key is read right after it on the same
      // line.
      this.OutputDialogPrompt();

      int itemIndex;
      for (; ; ) {
        try {
          itemIndex = this.AcceptInputKey(keyArray, modifierArray);
        } catch (HAbortConsoleInputException) {
          this.Print();
          throw;
        }

        // AcceptInputKey gives the zero-based position in keyArray. That position is what
        // indexes actions and enablings and what gets returned, so keyArray, actions and
        // enablings must stay in the same order.

        // A disabled entry's key is still accepted as input. It only plays the disabled sound and
        // keeps the loop waiting, so the method returns only for an enabled entry or the cancel
        // entry.
        if (isItemEnabledCallback(itemIndex)) {
          // Ends the prompt line after a valid choice.
          this.Print();
          break;
        } else
          this.PlayDisabledSound();
      }

      // Returns the zero-based index of the chosen action. When the last entry is the cancel
      // entry, choosing it returns -1 instead of its index, so callers never see the cancel
      // position as a normal choice.
      return !(isLastActionCancel && itemIndex == (itemCount - 1)) ? itemIndex : -1;
    }

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(string caption, string[] actions, ConsoleKey[] keyArray) => this.PerformDialog(false, caption, actions, keyArray);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] string cancelAction) => this.PerformDialog(false, caption, actions, keyArray, cancelAction);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] ConsoleKey cancelKey, [HOptional] string cancelAction) => this.PerformDialog(false, caption, actions, keyArray, cancelAction, cancelKey);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(bool insertBlankLine, string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] ConsoleKey cancelKey, [HOptional] ConsoleModifiers cancelModifiers, [HOptional] string cancelAction) => this.PerformDialog(insertBlankLine, caption, actions, keyArray, cancelAction, cancelKey, cancelModifiers);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(string caption, string[] actions, bool isLastActionCancel, ConsoleKey[] keyArray) => this.PerformDialog(false, caption, actions, isLastActionCancel, keyArray);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray) => this.PerformDialog(false, caption, actions, keyArray, modifierArray);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray, string cancelAction) => this.PerformDialog(false, caption, actions, keyArray, modifierArray, cancelAction);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray, [HOptional] string cancelAction, [HOptional] ConsoleKey cancelKey) => this.PerformDialog(false, caption, actions, keyArray, modifierArray, cancelAction, cancelKey);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray, [HOptional] string cancelAction, [HOptional] ConsoleKey cancelKey, [HOptional] ConsoleModifiers cancelModifiers) => this.PerformDialog(false, caption, actions, keyArray, modifierArray, cancelAction, cancelKey, cancelModifiers);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(string caption, string[] actions, bool isLastActionCancel, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray) => this.PerformDialog(false, caption, actions, isLastActionCancel, keyArray, modifierArray);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(bool insertBlankLine, string caption, string[] actions, ConsoleKey[] keyArray) => this.PerformDialog(insertBlankLine, caption, actions, null, keyArray);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(bool insertBlankLine, string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] string cancelAction) => this.PerformDialog(insertBlankLine, caption, actions, null, keyArray, cancelAction);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(bool insertBlankLine, string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] string cancelAction, [HOptional] ConsoleKey cancelKey) => this.PerformDialog(insertBlankLine, caption, actions, null, keyArray, cancelAction, cancelKey);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(bool insertBlankLine, string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] string cancelAction, [HOptional] ConsoleKey cancelKey, [HOptional] ConsoleModifiers cancelModifiers) => this.PerformDialog(insertBlankLine, caption, actions, null, keyArray, cancelAction, cancelKey, cancelModifiers);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(bool insertBlankLine, string caption, string[] actions, bool isLastActionCancel, ConsoleKey[] keyArray) => this.PerformDialog(insertBlankLine, caption, actions, isLastActionCancel, null, keyArray);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(bool insertBlankLine, string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray) => this.PerformDialog(insertBlankLine, caption, actions, null, keyArray, modifierArray);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(bool insertBlankLine, string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray, [HOptional] string cancelAction) => this.PerformDialog(insertBlankLine, caption, actions, null, keyArray, modifierArray, cancelAction);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(bool insertBlankLine, string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray, [HOptional] string cancelAction, [HOptional] ConsoleKey cancelKey) => this.PerformDialog(insertBlankLine, caption, actions, null, keyArray, modifierArray, cancelAction, cancelKey);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(bool insertBlankLine, string caption, string[] actions, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray, [HOptional] string cancelAction, [HOptional] ConsoleKey cancelKey, [HOptional] ConsoleModifiers cancelModifiers) => this.PerformDialog(insertBlankLine, caption, actions, null, keyArray, modifierArray, cancelAction, cancelKey, cancelModifiers);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="HAbortConsoleInputException">User aborted a console input operation.</exception>
    public int PerformDialog(bool insertBlankLine, string caption, string[] actions, bool isLastActionCancel, ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray) => this.PerformDialog(insertBlankLine, caption, actions, isLastActionCancel, null, keyArray, modifierArray);
    #endregion

    #region PerformNumberedDialog()

    /// <summary>
    /// -1 is used on non-NT platforms and on NT versions from 6.3.9600 upward; 50 is used on
    /// earlier NT versions.
    /// </summary>
    private static int _InputIdlePollingDefaultInterval_ = Environment.OSVersion.Platform != PlatformID.Win32NT ||  HEnvironment.OSVersion.Version >= new Version(6, 3, 9600) ? -1 : 50;

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="IOException">An I/O error occurred</exception>
    /// <exception cref="HAbortConsoleInputException">Input operation was aborted by a user.</exception>
    public int PerformNumberedDialog(string caption, string[] actions, [HOptional] bool[] enablings) => this.PerformNumberedDialog(false, caption, actions, enablings);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="IOException">An I/O error occurred</exception>
    /// <exception cref="HAbortConsoleInputException">Input operation was aborted by a user.</exception>
    public int PerformNumberedDialog(string caption, string[] actions, [HOptional] bool[] enablings, [HOptional] string cancelAction) => this.PerformNumberedDialog(false, caption, actions, enablings, cancelAction);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="IOException">An I/O error occurred</exception>
    /// <exception cref="HAbortConsoleInputException">Input operation was aborted by a user.</exception>
    public int PerformNumberedDialog(string caption, string[] actions, [HOptional] bool[] enablings, [HOptional] string cancelAction, [HOptional] ConsoleKey cancelKey) => this.PerformNumberedDialog(false, caption, actions, enablings, cancelAction, cancelKey);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="IOException">An I/O error occurred</exception>
    /// <exception cref="HAbortConsoleInputException">Input operation was aborted by a user.</exception>
    public int PerformNumberedDialog(string caption, string[] actions, [HOptional] bool[] enablings, [HOptional] string cancelAction, [HOptional] ConsoleKey cancelKey, [HOptional] ConsoleModifiers cancelModifiers) => this.PerformNumberedDialog(false, caption, actions, enablings, cancelAction, cancelKey, cancelModifiers);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="IOException">An I/O error occurred</exception>
    /// <exception cref="HAbortConsoleInputException">Input operation was aborted by a user.</exception>
    public int PerformNumberedDialog(string caption, [HOptional] string zeroAction, string[] actions, [HOptional] bool[] enablings) => this.PerformNumberedDialog(false, caption, zeroAction, actions, enablings);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="IOException">An I/O error occurred</exception>
    /// <exception cref="HAbortConsoleInputException">Input operation was aborted by a user.</exception>
    public int PerformNumberedDialog(string caption, [HOptional] string zeroAction, string[] actions, [HOptional] bool[] enablings, [HOptional] string cancelAction) => this.PerformNumberedDialog(false, caption, zeroAction, actions, enablings, cancelAction);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="IOException">An I/O error occurred</exception>
    /// <exception cref="HAbortConsoleInputException">Input operation was aborted by a user.</exception>
    public int PerformNumberedDialog(string caption, [HOptional] string zeroAction, string[] actions, [HOptional] bool[] enablings, [HOptional] string cancelAction, [HOptional] ConsoleKey cancelKey) => this.PerformNumberedDialog(false, caption, zeroAction, actions, enablings, cancelAction, cancelKey);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="IOException">An I/O error occurred</exception>
    /// <exception cref="HAbortConsoleInputException">Input operation was aborted by a user.</exception>
    public int PerformNumberedDialog(string caption, [HOptional] string zeroAction, string[] actions, [HOptional] bool[] enablings, [HOptional] string cancelAction, [HOptional] ConsoleKey cancelKey, [HOptional] ConsoleModifiers cancelModifiers) => this.PerformNumberedDialog(false, caption, zeroAction, actions, enablings, cancelAction, cancelKey, cancelModifiers);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="IOException">An I/O error occurred</exception>
    /// <exception cref="HAbortConsoleInputException">Input operation was aborted by a user.</exception>
    public int PerformNumberedDialog(string caption, [HOptional] string zeroAction, bool placeZeroActionDown, string[] actions, [HOptional] bool[] enablings) => this.PerformNumberedDialog(false, caption, zeroAction, placeZeroActionDown, actions, enablings);

    /// <exception cref="InvalidOperationException">This instance does not handle the <see cref="Console.CancelKeyPress"/> event and isn't in native visual mode.</exception>
    /// <exception cref="IOException">An I/O error occurred</exception>
    /// <exception cref="HAbortConsoleInputException">Input operation was aborted by a user.</exception>
    public int PerformNumberedDialog(string caption, [HOptional] string zeroAction, bool placeZeroActionDown, string[] actions, [HOptional] bool[] enablings, [HOptional] string cancelAction) => this.PerformNumberedDialog(false, caption, zeroAction, placeZeroActionDown, actions, enablings, cancelAction);
    #endregion
  }
}
