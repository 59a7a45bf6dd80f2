#region Using Directives

using System;
using System.Text;
using System.IO;
using System.Threading;
using System.ComponentModel;
using CommonHelpers.Collections.Native;

#endregion

#nullable enable

namespace CommonHelpers
{

/// <summary>
///   Aids in the common operations involved in handling one or more console applications.
/// </summary>
/// <remarks>
///   <para>
///     Except when this type operates as a proxy for a standard console window, performance of most of its instance methods can
///     only be guaranteed while the application runs on that console window or one standard derived from it.
///   </para>
///   <para>
///     Some methods are also robust enough to be employed while a console application is running on a third-party console
///     window, such as Windows Console, Windows Terminal, cmd.exe, or the Git Bash terminal; as long as the following
///     restrictions are taken into account:
///   </para>
///   <list type="bullet">
///     <item>
///       <term>Input service is best in the original console window on which the application started running.</term>
///     </item>
///     <item>
///       <term>
///         Visual features, such as text and background coloring, font weight, letter style, text size and typeface, are limited
///         by the capabilities of the given terminal.
///       </term>
///     </item>
///   </list>
/// </remarks>
[HThreadSafe]
public partial class HConsole
{
	#region Standard Behavior

	#region Cancellation

	/// <summary>
	///   Outputs a message that reports the user the abortion of a keyboard-based input interaction or operation, and aftermath of the
	///   abortion.
	/// </summary>
	/// <remarks>
	///   The appearance of the message is determined by the values of the
	///   <see cref="CancellationFormatString" />,  <see cref="CancellationColor" />,
	///   <see cref="CancellationBeepFrequency" />,  and <see cref="CancellationBeepDuration" />
	///   instance properties.
	/// </remarks>
	/// <exception cref="InvalidOperationException">
	///   This instance is running in text-writer mode, use <see cref="IsInTextWriterMode" /> to discard this situation.
	/// </exception>
	public void ProcessCancelEvent()
	{
		// Text-writer mode is rejected before anything else, so no console state is touched or
		// read when the instance writes to an auxiliary writer.
		VerifyNotInTextWriterMode();

		// In native visual mode the method returns at once: no message, no beep, and the dialog
		// and pending-new-line flags keep their values.
		if (IsInNativeVisualMode) return;

		// Proxy consoles take the three-argument reset so the caller decides whether input is
		// cleared and a blank line inserted; other consoles always get the plain reset.
		void ResetOutputLine(bool resetInputAlso, bool insertBlankLine)
		{
			if (ReliesOnProxy) ResetLine(resetInputAlso, false, insertBlankLine);
			else ResetLine();
		}

		// The dialog context ends here whatever follows, so a later output never treats the
		// cancellation as part of the dialog.
		this.inDialogContext = false;
		// A null CancellationColor falls back to the current foreground colour, which makes the
		// colour change below a no-op.
		ConsoleColor originalForeColor = Console.ForegroundColor,
				  cancelationColor = this.CancellationColor ?? originalForeColor;

		// The output line is reset first, leaving input untouched, so the message starts on a
		// fresh line after a blank one.
		ResetOutputLine(resetInputAlso: false, insertBlankLine: true);
		// The colour is written only when it differs, and it is restored right after the prompt,
		// so the beep wait below runs with the original colour.
		if (cancelationColor != originalForeColor) Console.ForegroundColor = cancelationColor;
		ProcessCancelMessagePrompt();
		Console.ForegroundColor = originalForeColor;

		// Beeping needs both a positive frequency and a positive duration; with a positive
		// duration and no usable frequency, the pause is kept silently through Thread.Sleep.
		if (this.CancellationBeepFrequency > 0 && this.CancellationBeepDuration > 0)
		{
			// This test repeats the outer condition and is always true here.
			if (CancellationBeepDuration > 0)
			{
				// Before beeping, pending key presses are drained until Escape is read; the loop
				// also keeps going while the idle-polling statement holds and its cancel handler
				// returns false.
				while ((Console.KeyAvailable && (Console.ReadKey().Key != ConsoleKey.Escape))
					|| (InputIdlePollingContext.CheckStatement() && !InputIdlePollingContext.CancelEventHandler())) ;
			}
			Beep(CancellationBeepFrequency, CancellationBeepDuration);
		}
		else if (CancellationBeepDuration > 0) Thread.Sleep(CancellationBeepDuration);

		// The second reset also clears input, so keys pressed during the message or beep are not
		// seen by the next read.
		ResetOutputLine(resetInputAlso: true, insertBlankLine: false);

		// The message leaves no pending new line, so the next output is not pushed down by an
		// extra line.
		this.pendingNewLine = false;
		// An empty or null format string prints the bare localised message; otherwise the message
		// is the single argument of the format.
		void ProcessCancelMessagePrompt()
			=> Console.Write(
					(CancellationFormatString != null) && (CancellationFormatString.Length > 0)
						? Strs.Fmt(CancellationFormatString, CancellationMessage)
						: CancellationMessage
				);
	}

	/// <summary>
	/// A null backing field means "use the default", so assigning null restores
	/// DefaultCancellationFormatString rather than disabling formatting.
	/// </summary>
	string? cancelFormatStr;

	/// <summary>
	///   The format string used to output the cancellation message.
	/// </summary>
	/// <remarks>
	///   A null value reference or an empty string is allowed, the cancellation message will be output without
	///   further formatting.
	/// </remarks>
	public string? CancellationFormatString
	{
		// Because of the fallback, the getter returns null only if the default is null too; an
		// empty string is the way to suppress formatting.
		get => cancelFormatStr ?? DefaultCancellationFormatString;
		set => cancelFormatStr = value;
	}

	/// <summary>
	///   The text coloring used to output the cancellation message.
	/// </summary>
	/// <remarks>
	///   Returns <see langword="null" /> by default (foreground color is not modified before outputing
	///   cancellation message).
	/// </remarks>
	public ConsoleColor? CancellationColor { get; set; } = null;

	/// <summary>
	///   The frequency (in Herzs) of the sound generation that may happen after cancellation message output.
	/// </summary>
	/// <remarks>
	///   Sound generation does not happen when this property value is zero or negative.
	/// </remarks>
	public int CancellationBeepFrequency { get; set; } = HConsole.DefaultCancellationBeepFrequency;

	/// <summary>
	///   The duration (in milliseconds) of the sound generation that may happen after cancellation message output.
	/// </summary>
	/// <remarks>
	///   Sound generation does not happen when this property value is zero or negative.
	/// </remarks>
	public int CancellationBeepDuration { get; set; } = HConsole.DefaultCancellationBeepDuration;

	#endregion

	#region Exact Dislaying

	/// <summary>
	///   This flag determines whether all outputting must respect the limit of the output buffer character width (Console.BufferWidth)
	///   or can make use of the whole buffer character dimension (Console.BufferWidth * Console.BufferHeight)
	/// </summary>
	/// <remarks>
	/// 	<para>
	///     Unless otherwise specified at construction time, its initialization by default is
	///     set to <see langword="false" />.
	///   </para>
	///   <para>
	///     Affected outputting.
	///   </para>
	/// </remarks>
	[DefaultValue(false)]
	public bool ExactDisplaying { get; set; }

	#endregion

	#region Basic Output Pattern Flagging

	/// <summary>
	///   This flag determines whether pending new line must be optimized by calling
	///   <see cref="FlushPendingNewLine" /> only just before next output.
	/// </summary>
	/// <remarks>
	/// 	<para>
	///     Unless otherwise specified at construction time, its initialization by default is
	///     set to <see langword="false" />.
	///   </para>
	///   <para>
	///     Affected outputting.
	///   </para>
	/// </remarks>
	[DefaultValue(false)]
	public bool UsePendingNewLine { get; set; }

	/// <summary>
	///   This flag determines whether query for key press will automatically flush auxiliary <see cref="TextWriter"/>
	///   object (see <see cref="TextWriter" /> property getter), when the current instance is set to use an auxiliary
	///   text writer or system print job.
	/// </summary>
	/// <remarks>
	/// 	<para>
	///     Unless otherwise specified at construction time, its initialization by default is
	///     set to <see langword="true" />.
	///   </para>
	///   <para>
	///     Affected query for key press (direct or indirect).
	///   </para>
	/// </remarks>
	[DefaultValue(true)]
	public bool AutoFlushTextWriter { get; set; } = true;

	#endregion

	#region Printable Characters

	/// <summary>
	/// The one-argument overload accepts carriage return, line feed and tab as printable.
	/// </summary>
	public bool IsCharPrintable(char ch) => IsCharPrintable(ch, true);

	/// <summary>
	/// Every char at or above the space, including all non-ASCII, counts as printable; below the
	/// space only CR, LF and tab pass, and only when allowSpecial is true.
	/// </summary>
	public bool IsCharPrintable(char ch, bool allowSpecial)
		=> (ch >= ' ') ||
			(allowSpecial && ((ch == '\r') || (ch == '\n') || (ch == '\t')));

	// Returns the given character if it is printable. Returns the null character otherwise.
	public char CharToPrintable(char ch) => IsCharPrintable(ch) ? ch : CharacterCode.Null;

	#endregion

	#region Printable Strings

	/// <summary>
	/// Control characters, CR, LF and tab included, are each replaced by NonDisplayableSubstChar,
	/// one for one, so the length never changes; an empty string comes back as the same instance.
	/// </summary>
	public string StringToPrintable(string str)
	{
		if (str.Length == 0) return str;

		// The builder is edited in place, so each index keeps matching the same position of the
		// input.
		StringBuilder result = new(str);
		for (int i = 0; i < result.Length; i++)
			if (!IsCharPrintable(result[i], false)) result[i] = NonDisplayableSubstChar;

		return result.ToString();
	}

	/// <summary>
	/// Only UTF-7, UTF-8 and UTF-16 writer encodings count as Unicode output; any other encoding
	/// makes this false.
	/// </summary>
	public bool HasUnicodeOutput => TextWriter.Encoding is UTF7Encoding or UTF8Encoding or UnicodeEncoding;

	#endregion

	#region Input Pattern Flagging

	#region Number Pad Control

	/// <summary>
	///   This flag determines whether or not numeric keys of the number pad must be
	///   considered as their digital counterparts by the instance methods
	///   previewing and capturing keyboard input.
	/// </summary>
	/// <remarks>
	/// 	<para>
	///     Unless otherwise specified at construction time, its initialization by default is
	///     set to <see langword="false" />.
	///   </para>
	///   <para>
	///     Affected key input.
	///   </para>
	/// </remarks>
	private bool treatNumPadAsDigital;

	#endregion

	#region Waiting Behavior Control

	/// <summary>
	///   This flag determines whether or not to reset the console input buffer before
	///   waiting for one or more key presses.
	/// </summary>
	/// <remarks>
	/// 	<para>
	///     Unless otherwise specified at construction time, the value of this flag is
	///     set to <see langword="false" /> by default.
	///   </para>
	///   <para>
	///     Affected key input.
	///   </para>
	/// </remarks>
	/// <seealso cref="ResetInput" />
	/// <seealso cref="WaitInput()" />
	private bool resetInputBeforeWait = false;

	/// <summary>
	///   The default interval in milliseconds redundantly used by the instance in multiple execution contexts to be alerted about
	///   the existence of pending key press information.
	/// </summary>
	private const int WaitInputPollingDefaultInterval = 100;

	/// <summary>
	/// The interval in milliseconds redundantly used by the instance in waiting context, to be alerted about
	///  the existence of pending key press information.
	/// </summary>
	public int WaitInputPollingPause { get; set; } = HConsole.WaitInputPollingDefaultInterval;

	/// <summary>
	///   This flag determines whether or not the given <see cref="HConsoleInputIdlePollingContext" /> must be
	///   evaluated repeatedly while the instance waits in some blocked instance method (such as
	///   <see cref="WaitInput()" /> and <see cref="WaitInput(bool)" />) for one
	///   or more key presses.
	/// </summary>
	/// <remarks>
	/// 	<para>
	///     Unless otherwise specified by the <see cref="SetInputIdlePollingContext" /> method,
	///     the value of this flag is <see langword="false" />.
	///   </para>
	///   <para>
	///     Affected key input.
	///   </para>
	/// </remarks>
	/// <seealso cref="SetInputIdlePollingContext" />
	/// <seealso cref="HConsoleInputIdlePollingContext" />
	private bool listenInputIdlePolling = false;

	/// <summary>
	///   The default interval in milliseconds that the instance must use to evaluate the <see cref="HConsoleInputIdlePollingContext" />
	///   given by the <see cref="SetInputIdlePollingContext" />  method after an idle state begins.
	/// </summary>
	/// <remarks>
	///   The default value is 1000 milliseconds.
	/// </remarks>
	public static int InputIdlePollingDefaultInterval { get; set; } = 1000;

	/// <summary>
	///   Retrieves the contextual information about polling required to follow the state of console input while it is currently waiting
	///   for one or more key presses.
	/// </summary>
	public HConsoleInputIdlePollingContext InputIdlePollingContext { get; private set; } = default;

	/// <summary>
	/// Setting a context always turns listening on, and nothing here turns it off again, so
	/// WaitInput evaluates the context from then on.
	/// </summary>
	internal void SetInputIdlePollingContext(HConsoleInputIdlePollingContext context)
	{
		this.InputIdlePollingContext = context;
		this.listenInputIdlePolling = true;
	}

	#endregion

	#endregion

	#region Utility Display

	/// <summary>
	/// A pending new line counts only when output goes to a writer other than Console.Out, or when
	/// the instance is on standard output.
	/// </summary>
	public bool PendingNewLine => ((TextWriter != Console.Out) || IsOnStdOutput) && this.pendingNewLine;

	/// <summary>
	/// Clearing resets only the current line; the screen buffer is left as it is.
	/// </summary>
	public void Clear() => ResetLine();

	/// <summary>
	/// The line break goes to Console directly, not through TextWriter, and the flag is cleared
	/// only when a break was written.
	/// </summary>
	public void FlushPendingNewLine()
	{
		if (!PendingNewLine) return;

		Console.WriteLine();
		this.pendingNewLine = false;
	}

	#endregion

	#region Output

	/// <summary>
	/// The string is returned unchanged when it holds no marker, an empty string included.
	/// </summary>
	public string ExpandOutputText(string str)
	{
		if (!str.Contains(EXPAND_OUTPUT_TEXT_FOR_REPLACEMENT, StrComp.Default)) return str;

		// Every marker is first turned into its nested form, so the loop below looks for runs of
		// the marker repeated nestExpan times.
		StringBuilder strBldr = new(str.Replace(EXPAND_OUTPUT_TEXT_FOR_REPLACEMENT, NESTED_EXPAND_OUTPUT_TEXT_FOR_REPLACEMENT, StrComp.Default));

		int pos, lastInvLength;
		// Levels climb from EXPAND_OUTPUT_TEXT_INITIAL_LEVEL; setting nestExpan to Int32.MaxValue
		// after one removal ends the outer loop.
		for (int nestExpan = EXPAND_OUTPUT_TEXT_INITIAL_LEVEL; nestExpan < Int32.MaxValue; nestExpan++)
		{
			string expOutTxtRep = Strs.StrDupl(EXPAND_OUTPUT_TEXT_FOR_REPLACEMENT, nestExpan);
			// A match right after another marker character is skipped, so only the start of a run
			// is handled.
			while (((pos = strBldr.IndexOf(expOutTxtRep, 0, StrComp.Default)) >= 0)
				&& !((pos > 0) && (strBldr[pos - 1] == EXPAND_OUTPUT_TEXT_FOR_REPLACEMENT[0])))
			{
				// nestExpan characters are removed from the front of the run; then the inner loop
				// goes down the lower levels.
				strBldr.Remove(pos, nestExpan);
				while ((--nestExpan > 0)
					&& ((pos = strBldr.IndexOf(Strs.StrDupl(EXPAND_OUTPUT_TEXT_FOR_REPLACEMENT, nestExpan))) >= 0))
				{
					lastInvLength = 0;
					// For each lower level, up to nestExpan - 1 leading marker characters are
					// counted and removed at the match position; at least one is always removed.
					while (((++lastInvLength) < nestExpan)
						&& (strBldr[pos + lastInvLength] == EXPAND_OUTPUT_TEXT_FOR_REPLACEMENT[0])) ;
					strBldr.Remove(pos, lastInvLength);
				}
				nestExpan = Int32.MaxValue;
			}
		}

		return strBldr.ToString();
	}

	/// <summary>
	/// The text is formatted first, so markers that come from the arguments are expanded too.
	/// </summary>
	public string ExpandOutputText(string stringFmt, params object[] parameters)
		=> ExpandOutputText(Strs.Fmt(stringFmt, parameters));

	/// <summary>
	/// A null object gives a null string, which goes on to Print unchanged; the Output overloads
	/// add no null check of their own.
	/// </summary>
	public void Output(object obj) => Output(str: obj?.ToString());
	/// <summary>
	/// Plain Output always prints in NormalColor and never inserts a blank line.
	/// </summary>
	public void Output(string str) => Print(false, this.NormalColor, str);
	public void Output(string format, params object[] parameters) => Output(str: Strs.Fmt(format, parameters));

	public void Output(ConsoleColor? color, object obj) => Output(color, str: obj?.ToString());
	public void Output(ConsoleColor? color, string str) => Print(false, color, str);
	public void Output(ConsoleColor? color, string format, params object[] parameters)
		=> Output(color, str: Strs.Fmt(format, parameters));

	public void OutputDefault(object obj) => OutputDefault(str: obj?.ToString());
	public void OutputDefault(string str) => PrintDefault(false, str);
	public void OutputDefault(string format, params object[] parameters) => OutputDefault(str: Strs.Fmt(format, parameters));

	public void OutputIntensive(object obj) => OutputIntensive(str: obj?.ToString());
	public void OutputIntensive(string str) => PrintIntensive(false, str);
	public void OutputIntensive(string format, params object[] parameters) => OutputIntensive(str: Strs.Fmt(format, parameters));

	public void OutputFaint(object obj) => OutputFaint(str: obj?.ToString());
	public void OutputFaint(string str) => PrintFaint(false, str);
	public void OutputFaint(string format, params object[] parameters) => OutputFaint(str: Strs.Fmt(format, parameters));

	public void OutputExpressive(object obj) => OutputExpressive(str: obj?.ToString());
	public void OutputExpressive(string str) => PrintExpressive(false, str);
	public void OutputExpressive(string format, params object[] parameters) => OutputExpressive(str: Strs.Fmt(format, parameters));

	public void OutputImportant(object obj) => OutputImportant(str: obj?.ToString());
	public void OutputImportant(string str) => PrintImportant(false, str);
	public void OutputImportant(string format, params object[] parameters) => OutputImportant(str: Strs.Fmt(format, parameters));

	public void OutputExclamation(object obj) => OutputExclamation(str: obj?.ToString());
	public void OutputExclamation(string str) => PrintExclamation(false, str);
	public void OutputExclamation(string format, params object[] parameters) => OutputExclamation(str: Strs.Fmt(format, parameters));

	public void OutputInformation(object obj) => OutputInformation(str: obj?.ToString());
	public void OutputInformation(string str) => PrintInformation(false, str);
	public void OutputInformation(string format, params object[] parameters) => OutputInformation(str: Strs.Fmt(format, parameters));

	public void OutputWarning(object obj) => OutputWarning(str: obj?.ToString());
	public void OutputWarning(string str) => PrintWarning(false, str);
	public void OutputWarning(string format, params object[] parameters) => OutputWarning(str: Strs.Fmt(format, parameters));

	/// <summary>
	/// The insertBlankLine overloads pass the flag on to Print and change nothing else.
	/// </summary>
	public void Output(bool insertBlankLine, object obj) => Output(insertBlankLine, str: obj?.ToString());
	public void Output(bool insertBlankLine, string str) => Print(insertBlankLine, this.NormalColor, str);
	public void Output(bool insertBlankLine, string format, params object[] parameters) => Output(insertBlankLine, str: Strs.Fmt(format, parameters));

	public void Output(bool insertBlankLine, ConsoleColor? color, object obj) => Output(insertBlankLine, color, str: obj?.ToString());
	public void Output(bool insertBlankLine, ConsoleColor? color, string str) => Print(insertBlankLine, color, str);
	public void Output(bool insertBlankLine, ConsoleColor? color, string format, params object[] parameters)
		=> Output(insertBlankLine, color, str: Strs.Fmt(format, parameters));

	public void OutputDefault(bool insertBlankLine, object obj) => OutputDefault(insertBlankLine, str: obj?.ToString());
	public void OutputDefault(bool insertBlankLine, string str) => PrintDefault(insertBlankLine, str);
	public void OutputDefault(bool insertBlankLine, string format, params object[] parameters) => OutputDefault(insertBlankLine, str: Strs.Fmt(format, parameters));

	public void OutputIntensive(bool insertBlankLine, object obj) => OutputIntensive(insertBlankLine, str: obj?.ToString());
	public void OutputIntensive(bool insertBlankLine, string str) => PrintIntensive(insertBlankLine, str);
	public void OutputIntensive(bool insertBlankLine, string format, params object[] parameters) => OutputIntensive(insertBlankLine, str: Strs.Fmt(format, parameters));

	public void OutputFaint(bool insertBlankLine, object obj) => OutputFaint(insertBlankLine, str: obj?.ToString());
	public void OutputFaint(bool insertBlankLine, string str) => PrintFaint(insertBlankLine, str);
	public void OutputFaint(bool insertBlankLine, string format, params object[] parameters) => OutputFaint(insertBlankLine, str: Strs.Fmt(format, parameters));

	public void OutputExpressive(bool insertBlankLine, object obj) => OutputExpressive(insertBlankLine, str: obj?.ToString());
	public void OutputExpressive(bool insertBlankLine, string str) => PrintExpressive(insertBlankLine, str);
	public void OutputExpressive(bool insertBlankLine, string format, params object[] parameters) => OutputExpressive(insertBlankLine, str: Strs.Fmt(format, parameters));

	public void OutputImportant(bool insertBlankLine, object obj) => OutputImportant(insertBlankLine, str: obj?.ToString());
	public void OutputImportant(bool insertBlankLine, string str) => PrintImportant(insertBlankLine, str);
	public void OutputImportant(bool insertBlankLine, string format, params object[] parameters) => OutputImportant(insertBlankLine, str: Strs.Fmt(format, parameters));

	public void OutputExclamation(bool insertBlankLine, object obj) => OutputExclamation(insertBlankLine, str: obj?.ToString());
	public void OutputExclamation(bool insertBlankLine, string str) => PrintExclamation(insertBlankLine, str);
	public void OutputExclamation(bool insertBlankLine, string format, params object[] parameters) => OutputExclamation(insertBlankLine, str: Strs.Fmt(format, parameters));

	public void OutputInformation(bool insertBlankLine, object obj) => OutputInformation(insertBlankLine, str: obj?.ToString());
	public void OutputInformation(bool insertBlankLine, string str) => PrintInformation(insertBlankLine, str);
	public void OutputInformation(bool insertBlankLine, string format, params object[] parameters) => OutputInformation(insertBlankLine, str: Strs.Fmt(format, parameters));

	public void OutputWarning(bool insertBlankLine, object obj) => OutputWarning(insertBlankLine, str: obj?.ToString());
	public void OutputWarning(bool insertBlankLine, string str) => PrintWarning(insertBlankLine, str);
	public void OutputWarning(bool insertBlankLine, string format, params object[] parameters) => OutputWarning(insertBlankLine, str: Strs.Fmt(format, parameters));

	#endregion

	#region Graphical Features

	#region Character Customization

	#region Non-Graphical

	/// <summary>
	/// All defaults are Unicode; CustomizeForAsciiAppearance is the way to switch to a
	/// non-graphical set.
	/// </summary>
	public char BulletChar { get; set; } = BulletChar_Unicode;

	public char DashChar { get; set; } = DASHCHAR_UNICODE;
	public char NonDisplayableSubstChar { get; set; } = CHARSUBST_UNICODE;

	#endregion

	#region Moderately Graphical

	/// <summary>
	///   The character that enhances information caption reports.
	/// </summary>
	/// <remarks>
	///   The default value be set to  ▸.
	///   Only valid in Unicode context.
	/// </remarks>
	public char InformationCaptionChar { get; set; } = INFORMATION_CAPTION_CHAR_UNICODE;

	/// <summary>
	///   The character used to print the lines of dashes in arrow-aligned captions.
	/// </summary>
	/// <remarks>
	///   The default value set to  ⎯  If the non-graphical character set has been selected,
	///   the value of the <see cref="DashChar" /> property will be used instead
	///   to underline the arrow-aligned captions.
	/// </remarks>
	public char ArrowedCaptionDashChar { get; set; } = ARROWEDCAPTION_DASHCHAR_UNICODE;

	/// <summary>
	///   The character used to point out the result line of arrow-aligned captions.
	/// </summary>
	/// <remarks>
	///   The default value be set to  ⟶
	///   Only valid in Unicode context.
	/// </remarks>
	public char ArrowedCaptionPointerChar { get; set; } = ARROWEDCAPTION_POINTERCHAR_UNICODE;

	/// <summary>
	///   The character that starts each one of the action lines of dialogs.
	/// </summary>
	/// <remarks>
	///   The default value be set to  ›  Only valid in Unicode context.
	/// </remarks>
	public char DialogCaptionChar { get; set; } = DIALOGCAPTION_CHAR_UNICODE;

	/// <summary>
	///   The character used by bulleted list items.
	/// </summary>
	/// <remarks>
	///   The default value be set to  ◻  Only valid in Unicode context.
	/// </remarks>
	public char ListItemBulletChar { get; set; } = LIST_ITEM_BULLETCHAR_UNICODE;

	/// <summary>
	///   The character used to represent pair ligaments in both aligned and
	///   dash aligned lists (among keys and values).
	/// </summary>
	/// <remarks>
	///   The default value be set to  –  If the non-graphical character set has been selected,
	///   the <see cref="DashChar" /> property value will be used instead.
	/// </remarks>
	public char ListItemDashChar { get; set; } = LIST_ITEM_DASHCHAR_UNICODE;

	/// <summary>
	///   The character used to print the lines of dashes in the header and footer of lists.
	/// </summary>
	/// <remarks>
	///   The default value set to  ⎯  If the non-graphical character set has been
	///   selected, the value of the <see cref="DashChar" />
	///   property will be used instead.
	/// </remarks>
	public char HeaderFooterChar { get; set; } = HEADERFOOTER_CHAR_UNICODE;

	/// <summary>
	///   The character used to print the lines of dashes in the shallow header and footer of lists.
	/// </summary>
	/// <remarks>
	///   The default value set to  ▁  Only valid in Unicode context.
	/// </remarks>
	public char ShallowHeaderFooterChar { get; set; } = SHALLOW_HEADERFOOTER_CHAR_UNICODE;

	/// <summary>
	///   The character used to print the lines of dashes in the title header and footer of lists.
	/// </summary>
	/// <remarks>
	///   The default value set to  ▔  Only valid in Unicode context.
	/// </remarks>
	public char TitleHeaderFooterChar { get; set; } = TITLE_HEADERFOOTER_CHAR_UNICODE;

	/// <summary>
	///   The character used to print the splitter lines in the body of lists.
	/// </summary>
	/// <remarks>
	///   The default value set to  ‗  If the non-graphical character set has been
	///   selected, the value of the
	///   <see cref="DashChar" /> property will be used instead.
	/// </remarks>
	public char SplitterChar { get; set; } = SPLITTER_CHAR_UNICODE;

	/// <summary>
	///   The character used to print the double splitter lines in the body of lists.
	/// </summary>
	/// <remarks>
	///   The default value set to  ═  Only valid in Unicode context.
	/// </remarks>
	public char DoubleSplitterChar { get; set; } = DOUBLE_SPLITTER_CHAR_UNICODE;

	/// <summary>
	///   The character used to print the shallow splitter lines in the body of lists.
	/// </summary>
	/// <remarks>
	///   The default value set to  ▂  Only valid in Unicode context.
	/// </remarks>
	public char ShallowSplitterChar { get; set; } = SHALLOW_SPLITTER_CHAR_UNICODE;

	/// <summary>
	///   The character used to print the shallow double splitter lines in the body of lists.
	/// </summary>
	/// <remarks>
	///   The default value set to  ▄  Only valid in Unicode context.
	/// </remarks>
	public char ShallowDoubleSplitterChar { get; set; } = SHALLOW_DOUBLE_SPLITTER_CHAR_UNICODE;

	/// <summary>
	///   The character used to print the lines of dashes in the arrow of input prompt captions.
	/// </summary>
	/// <remarks>
	///   The default value set to  ─  If the non-graphical character set has
	///   been selected, the value of the <see cref="DashChar" />
	///   property will be used instead.
	/// </remarks>
	public char InputArrowDashChar { get; set; } = INPUTARROW_DASHCHAR_UNICODE;

	/// <summary>
	///   The character used to mark the result side of the input arrows.
	/// </summary>
	/// <remarks>
	///   The default value be set to  ⟶
	///   Only valid in Unicode context.
	/// </remarks>
	public char InputArrowPointerChar { get; set; } = INPUTARROW_POINTERCHAR_UNICODE;

	/// <summary>
	///   The character used to reflect in the console window the user is typing in a password input. In other words,
	///   when echo-suppressing features are being used in input line operations and character-level methods.
	/// </summary>
	/// The default value set to  ■
	public char InputPasswordChar { get; set; } = INPUT_PASSWORD_CHAR;

	#endregion

	#region Regular Dash

	/// <summary>
	/// The dash length default is the plain value, not a Unicode one.
	/// </summary>
	public int LongDashLength { get; set; } = LONG_DASH_LENGTH_PLAIN;

	/// <summary>
	///   The minimum length of the arrow-aligned caption dash.
	/// </summary>
	public int ArrowedCaptionDashMinLength { get; set; } = ARROWEDCAPTION_DASH_MIN_LENGTH_PLAIN;

	/// <summary>
	///   The number of padding dashes to separate the limits of the header and the footer
	///   from the horizontal borders of the visible output window.
	/// </summary>
	public int HeaderFooterPaddingWidth { get; set; } = DEFAULT_HEADERFOOTER_PADDING_WIDTH;

	/// <summary>
	///   The minimum length of the dash in the arrow along user response input lines.
	/// </summary>
	public int InputArrowDashMinLength { get; set; } = INPUTARROW_DASH_MIN_LENGTH_PLAIN;

	#endregion

	#region Customization Presets

	/// <summary>
	/// The parameterless preset switches to ASCII without checking the console, unlike the overload
	/// below.
	/// </summary>
	public void CustomizeForAsciiAppearance() => Prv.UseAsciiAppearance();
	/// <summary>
	/// Passing true keeps the graphical characters while native visual mode is on; false always
	/// switches to ASCII.
	/// </summary>
	public void CustomizeForAsciiAppearance(bool inNonVisualModeOnly)
	{
		// The check runs first, so a call from a non-standard console throws even when nothing
		// would change.
		VerifyOnStdAppConsole();

		if (inNonVisualModeOnly)
		{
			if (!IsInNativeVisualMode) Prv.UseAsciiAppearance();
			return;
		}
		Prv.UseAsciiAppearance();
	}

	#endregion

	#endregion

	#region Write Once Properties

	/// <summary>
	/// Width is used until a value is set, never less than MinNormalWidth; e.g. a 6-column console
	/// gives 10 and an 80-column one gives 80.
	/// </summary>
	public int NormalWidth
	{
		get => this.normalWidth ??
					(MinNormalWidth < Width ? Width : MinNormalWidth);
		set
		{
			// Values below MinNormalWidth are ignored without an error, and the last accepted
			// value wins.
			VerifyOnStdAppConsole();
			if (value >= MinNormalWidth) this.normalWidth = value;
		}
	}

	/// <summary>
	/// Height follows the same rule with MinNormalHeight: a 4-row console gives 10 until a larger
	/// value is set.
	/// </summary>
	public int NormalHeight
	{
		get => this.normalHeight ??
					(MinNormalHeight < Height ? Height : MinNormalHeight);
		set
		{
			VerifyOnStdAppConsole();
			// Values below MinNormalHeight are ignored without an error.
			if (value >= MinNormalHeight) this.normalHeight = value;
		}
	}

	#endregion

	#region Output Formats

	#region Plain Formattings

	/// <summary>
	///   The string that replaces the parameter in the operation formats provided by
	///   the <see cref="PrintOperation(string)" /> method (and its overloads).
	/// </summary>
	public string? OperationFormatString { get; set; } = OPERATION_FORMAT;

	/// <summary>
	/// The dialog prompt text has a default and is used through DialogPromptFormatString.
	/// </summary>
	public string DialogPromptString { get; set; } = DEFAULT_DIALOG_PROMPT;

	/// <summary>
	///   The format string used to output the input prompt.
	/// </summary>
	public string DialogPromptFormatString { get; set; } = DIALOG_PROMPT_FORMAT_STR_DEF;

	/// <summary>
	///   The format string used to enhance featured inscriptions.
	/// </summary>
	public string FeaturedInscriptionFormatString { get; set; } = FEATURED_INSCRIPTION_FORMAT_STR;

	#endregion

	#region List Ornaments

	/// <summary>
	///   The string used to ligate keys and values in simple maps, only when the string translation of a
	///   key spans only one physically displayed line.
	/// </summary>
	public string ListItemPairSingleLigament { get; set; } = LIST_ITEM_PAIR_ONE_LIGAMENT_PLAIN;

	/// <summary>
	///   The string used to ligate keys and values in simple maps, only when the string translation of a
	///   key spans at lest two physically displayed lines.
	/// </summary>
	public string ListItemPairMultipleLigament { get; set; } = LIST_ITEM_PAIR_MULTIPLE_LIGAMENT_PLAIN;

	/// <summary>
	///   The string used to ligate the keys and values of elements in equation lists and equation bulletted lists.
	/// </summary>
	public string ListItemEquationLigament { get; set; } = LIST_ITEM_EQUATION_LIGAMENT_PLAIN;

	/// <summary>
	///   The string used to separate the item icon symbol and the item value of elements in numbered lists.
	/// </summary>
	public string ListItemNumberValueSeparator { get; set; } = LIST_ITEM_NUMBER_VALUE_SEPARATOR_DEFAULT;

	#endregion

	#region Responses to User Events

	/// <summary>
	///   The message to report cancellation of critical activities to the user.
	/// </summary>
	/// <remarks>
	///   The default value be set to "Operation cancelled" for English and "Operação cancelada" for Portuguese (Brazil).
	/// </remarks>
	public string CancellationMessage => Strs.LanguageDependentSettings(CANCELLATION_MESSAGE_PLAIN_EN_US, CANCELLATION_MESSAGE_PLAIN_PT_BR);

	#region Commond Dialog Items

	/// <summary>
	///   The string written before all exition dialog messages. (For example: an exition action confirmation prompt)
	/// </summary>
	/// <remarks>
	///   The default value is "Press any key to leave the program!" or "Pressione qualquer tecla para sair do programa!"
	/// </remarks>
	public string ExitionDialogPromptMessage => Strs.LanguageDependentSettings(EXITION_DIALOG_PROMPT_MESSAGE_EN_US, EXITION_DIALOG_PROMPT_MESSAGE_PT_BR);

	/// <summary>
	///   The string written before all continuation dialog messages.
	/// </summary>
	/// <remarks>
	///   The default value is "Press any key to continue!" or "Pressione qualquer tecla para continuar!"
	/// </remarks>
	public string ContinuationDialogPromptMessage => Strs.LanguageDependentSettings(CONTINUATION_DIALOG_PROMPT_MESSAGE_EN_US, CONTINUATION_DIALOG_PROMPT_MESSAGE_PT_BR);

	/// <summary>
	///   The string used to inform the user he has the choice to confirm or cancel a dangerous situation he
	///   has declared to want to proceed with.
	/// </summary>
	/// <remarks>
	///   The default value is "Y" or "S" for the international default culture UI language region.
	/// </remarks>
	public string ConfirmationDialogActionText_Confirm => Strs.LanguageDependentSettings(CONFIRMATION_DIALOG_ACTION_TEXT_CONFIRM_EN_US, CONFIRMATION_DIALOG_ACTION_TEXT_CONFIRM_PT_BR);

	/// <summary>
	///   The string used to inform the user he has the choice to cancel or confirm a dangerous situation he
	///   has declared to want to proceed with.
	/// </summary>
	/// <remarks>
	///   The default value is "N" for the international default culture UI language region.
	/// </remarks>
	public string ConfirmationDialogActionText_Cancel => Strs.LanguageDependentSettings(CONFIRMATION_DIALOG_ACTION_TEXT_CANCEL_EN_US, CONFIRMATION_DIALOG_ACTION_TEXT_CANCEL_PT_BR);

	#endregion

	#endregion

	#region Basic Outputs

	#region Font Style Coloring

	/// <summary>
	/// A null colour means the current console foreground is kept for that kind of output.
	/// </summary>
	public ConsoleColor? NormalColor { get; set; } = null;

	public ConsoleColor? FaintColor { get; set; } = null;

	public ConsoleColor? IntensiveColor { get; set; } = null;
	public ConsoleColor? ImportantColor { get; set; } = null;

	public ConsoleColor? ExpressiveColor { get; set; } = null;

	public ConsoleColor? ExclamationColor { get; set; } = null;

	public ConsoleColor? InformationColor { get; set; } = null;

	public ConsoleColor? WarningColor { get; set; } = null;

	public ConsoleColor? ErrorColor { get; set; } = null;

	public ConsoleColor? SuccessColor { get; set; } = null;

	public ConsoleColor? OperationColor { get; set; } = null;

	#region Scenario-Based Coloring

	public ConsoleColor? InformationCaptionColor { get; set; } = null;

	/// <summary>
	///   The color used to print the caption in arrow-aligned captions.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? ArrowedCaptionColor { get; set; } = null;

	/// <summary>
	///   The color used to print the arrow in arrow-aligned captions.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? ArrowedCaptionArrowColor { get; set; } = null;

	/// <summary>
	///   The color used to print the featured inscriptions.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? FeaturedInscriptionColor { get; set; } = null;

	/// <summary>
	///   The color used to print the lines of dashes in the header and footer of lists.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? HeaderFooterColor { get; set; } = null;

	/// <summary>
	///   The color used to print the lines of dashes in the shallow header and footer of lists.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? ShallowHeaderFooterColor { get; set; } = null;

	/// <summary>
	///   The color used to print the lines of dashes in the title header and footer of lists.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? TitleHeaderFooterColor { get; set; } = null;

	/// <summary>
	///   The color used in body lines of dashes in lists.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? SplitterColor { get; set; } = null;

	/// <summary>
	///   The color used in body lines of shallow dashes in lists.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? ShallowSplitterColor { get; set; } = null;

	/// <summary>
	///   The color used to print the caption part of list items.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? ListItemCaptionColor { get; set; } = null;

	/// <summary>
	///   The color used to print the value part of list items.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? ListItemValueColor { get; set; } = null;

	/// <summary>
	///   The color used by bulleted list items.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? ListItemBulletColor { get; set; } = null;

	/// <summary>
	///   The color used to print the ligaments used in simple maps.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? ListItemPairLigamentColor { get; set; } = null;

	/// <summary>
	///   The color used by dashes in dash-aligned lists.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? ListItemDashColor { get; set; } = null;

	/// <summary>
	///   The color used in equation lists and equation bulletted lists.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? ListItemEquationLigamentColor { get; set; } = null;

	/// <summary>
	///   The color used to print the numbers of value items in numbered lists.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? ListItemNumberColor { get; set; } = null;

	/// <summary>
	///   The color used to print the values of list items in numbered lists.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? ListItemNumberedValueColor { get; set; } = null;

	/// <summary>
	///   The color used to print the string that separates the item icon symbols and
	///   the item values of elements in numbered lists.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? ListItemNumberValueSeparatorColor { get; set; } = null;

	/// <summary>
	///   The color used to print the dialog captions.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? DialogCaptionColor { get; set; } = null;

	/// <summary>
	///   The color used to print keys in dialogs.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? DialogKeyColor { get; set; } = null;

	/// <summary>
	///   The color used to print disabled options in dialogs.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? DialogKeyDisablingColor { get; set; } = null;

	/// <summary>
	///   The color used to print the dashes (or dash chars) before actions in dialogs.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? DialogDashColor { get; set; } = null;

	/// <summary>
	///   The color used to print dialog action.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? DialogActionColor { get; set; } = null;

	/// <summary>
	///   The color used to print  dialog action that leads to an operation
	///   cancellation message.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? DialogCancelActionColor { get; set; } = null;

	/// <summary>
	///   The color used to print dialog prompt messages.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? DialogPromptColor { get; set; } = null;

	/// <summary>
	///   The color used to print captions in input prompt lines.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? InputCaptionColor { get; set; } = null;

	/// <summary>
	///   The text foreground color of the writable area in input prompt lines.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? InputForegroundColor { get; set; } = null;

	/// <summary>
	///   The text background color of the writable area in input prompt lines.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? InputBackgroundColor { get; set; } = null;

	/// <summary>
	///   The color used to print input arrows in input prompt lines.
	/// </summary>
	/// <remarks>
	///   The default value is <see langword="null" />.
	/// </remarks>
	public ConsoleColor? InputArrowColor { get; set; } = null;

	#endregion

	#endregion

	#endregion

	#endregion

	#endregion

	#endregion

	#region Output Callbacks

	#region KeyPressed

	#region KeyInfo-to-String Conversion for Digital Keys

	/// <summary>
	/// The index is the offset from ConsoleKey.D0, so D7 maps to "7".
	/// </summary>
	private static readonly string[] digit0_9_Strings =
				{
					"0", "1", "2", "3", "4", "5", "6", "7", "8", "9"
				};

	/// <summary>
	/// Not used by KeyToString; it only holds the callback given by the caller.
	/// </summary>
	public HConsoleKeyToStringCallback? KeyToStringCallback { get; set; } = default;

	/// <summary>
	/// Top-row digits map straight to their digit string; number-pad keys fall to the default arm
	/// and print as the matching D key name, e.g. NumPad5 as "D5", because the ConsoleKey name is
	/// printed, not the digit.
	/// </summary>
	public string KeyToString(ConsoleKey key)
	{
		int firstDigitIndex = (int) ConsoleKey.D0;
		if (IsKeyDigital(key)) return digit0_9_Strings[(int) key - firstDigitIndex];

		// Escape and the F keys print without angle brackets, unlike the other named keys; keys
		// not listed use the ConsoleKey enum name.
		return key switch
		{
			ConsoleKey.Backspace => "<BackSpace>",
			ConsoleKey.Tab => "<Tab>",
			ConsoleKey.Enter => "<Enter>",
			ConsoleKey.Escape => "Esc",
			ConsoleKey.Spacebar => "<Space>",

			ConsoleKey.PageUp => "<PgUp>",
			ConsoleKey.PageDown => "<PgDn>",
			ConsoleKey.Insert => "<Insert>",
			ConsoleKey.Delete => "<Delete>",
			ConsoleKey.Home => "<Home>",
			ConsoleKey.End => "<End>",
			ConsoleKey.LeftArrow => "<Left>",
			ConsoleKey.UpArrow => "<Up>",
			ConsoleKey.RightArrow => "<Right>",
			ConsoleKey.DownArrow => "<Down>",
			ConsoleKey.Clear => "<Clear>",
			ConsoleKey.OemClear => "<OemClear>",

			ConsoleKey.F1 => "F1",
			ConsoleKey.F2 => "F2",
			ConsoleKey.F3 => "F3",
			ConsoleKey.F4 => "F4",
			ConsoleKey.F5 => "F5",
			ConsoleKey.F6 => "F6",
			ConsoleKey.F7 => "F7",
			ConsoleKey.F8 => "F8",
			ConsoleKey.F9 => "F9",
			ConsoleKey.F10 => "F10",
			ConsoleKey.F11 => "F11",
			ConsoleKey.F12 => "F12",
			ConsoleKey.F13 => "F13",
			ConsoleKey.F14 => "F14",
			ConsoleKey.F15 => "F15",
			ConsoleKey.F16 => "F16",
			ConsoleKey.F17 => "F17",
			ConsoleKey.F18 => "F18",
			ConsoleKey.F19 => "F19",
			ConsoleKey.F20 => "F20",
			ConsoleKey.F21 => "F21",
			ConsoleKey.F22 => "F22",
			ConsoleKey.F23 => "F23",
			ConsoleKey.F24 => "F24",

			ConsoleKey.Pause => "<Pause>",
			ConsoleKey.Select => "<Select>",
			ConsoleKey.Print => "<Print>",
			ConsoleKey.Execute => "<Execute>",
			ConsoleKey.PrintScreen => "<PrtSc>",
			ConsoleKey.BrowserBack => "<BrowserBack>",
			ConsoleKey.BrowserForward => "<BrowserForward>",
			ConsoleKey.BrowserRefresh => "<BrowserRefresh>",
			ConsoleKey.BrowserStop => "<BrowserStop>",
			ConsoleKey.BrowserSearch => "<BrowserSearch>",
			ConsoleKey.BrowserFavorites => "<BrowserFavorites>",
			ConsoleKey.BrowserHome => "<BrowserHome>",
			ConsoleKey.LaunchMail => "<LaunchEmail>",
			ConsoleKey.LaunchMediaSelect => "<MediaSelect>",

			_ => IsKeyNumPad(key) ? NumPadKeyAsDigital(key).ToString() : key.ToString(),
		};
	}

	/// <summary>
	/// Only Control is shown; Shift and Alt are dropped from the text.
	/// </summary>
	public string KeyToString(ConsoleKey key, ConsoleModifiers modifiers)
		=> (modifiers & ConsoleModifiers.Control) == 0 ?
			KeyToString(key) : ("<Ctrl>+" + KeyToString(key));

	#endregion

	#region Number Pad Parametrization

	/// <summary>
	/// D0 to D9 are contiguous in ConsoleKey, so a range test covers all ten.
	/// </summary>
	public bool IsKeyDigital(ConsoleKey key) => (key >= ConsoleKey.D0) && (key <= ConsoleKey.D9);

	/// <summary>
	/// NumPad0 to NumPad9 are contiguous as well.
	/// </summary>
	public bool IsKeyNumPad(ConsoleKey key) => key is >= ConsoleKey.NumPad0 and <= ConsoleKey.NumPad9;

	/// <summary>
	/// The distance between NumPad0 and D0 is subtracted; e.g. NumPad3 maps to D3. Other keys give
	/// a meaningless value, so callers test IsKeyNumPad first.
	/// </summary>
	public ConsoleKey NumPadKeyAsDigital(ConsoleKey key) => (ConsoleKey) ((int) key - (ConsoleKey.NumPad0 - ConsoleKey.D0));

	#endregion
	#endregion
	#endregion

	#region Auxiliary Enums

	#region private enum InputKey

	/// <summary>
	/// Classes of an input key; Other is zero so a default value means an unclassified key.
	/// </summary>
	private enum InputKey
	{
		Other = 0,
		NullChar,
		PrintableChar,
		Backspace,
		ClearInput,
		AcceptInput,
		CancelInput
	}
	#endregion

	#region private enum HeaderFooterType

	/// <summary>
	/// Explicit values keep the three list header and footer styles fixed.
	/// </summary>
	private enum HeaderFooterType
	{
		Normal = 0,
		Shallow = 1,
		Title = 2
	}

	#endregion
	#endregion
}
}
