#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing; // To be kept for support of compilation by VSCode
using System.IO;
using System.Threading;
using CommonHelpers.Collections.Native; // To be kept for support of compilation by VSCode
#endregion

#nullable enable

namespace CommonHelpers
{
public partial class HConsole
{
	#region Constants
	#region 0. Numbers Constants
	/// <summary>
	/// Used by the parameterless Beep: 800 Hz for 200 ms.
	/// </summary>
	public const int DefaultBeepFrequency = 800;
	public const int DefaultBeepDuration = 200;
	/// <summary>
	/// Lower bounds for NormalWidth and NormalHeight; smaller values are ignored by the setters.
	/// </summary>
	public const int MinNormalWidth = 10;
	public const int MinNormalHeight = 10;
	#endregion

	#region 2. Graphical Character Constants

	#region 2.0 Usual Decorations

	#region List Item Bullets

	/// <summary>
	/// Default for BulletChar, in the Unicode set.
	/// </summary>
	private const char BulletChar_Unicode = '◈';

	#endregion

	#endregion

	#region 2.1 Unique Decorations (Marks, Nuts, Bolts, Knicknacks)

	#region Information caption

	/// <summary>
	/// The character used to mark information captions.
	/// The default value is ▸.
	/// </summary>
	private const char INFORMATION_CAPTION_CHAR_UNICODE = '▸';
	#endregion

	#region Arrowed Caption
	/// <summary>
	/// The character used to print the lines of dashes in <b><i>arrow-aligned captions.</i></b>
	/// The default value set to  ⎯
	/// </summary>
	private const char ARROWEDCAPTION_DASHCHAR_UNICODE = '⎯';

	/// <summary>
	/// The character used to point out the result line of arrow-aligned captions.
	/// The default value be set to  ⟶
	/// Only valid in Unicode context.
	/// </summary>
	private const char ARROWEDCAPTION_POINTERCHAR_UNICODE = '⟶';
	#endregion

	#region Dialog Caption and Actions

	/// <summary>
	/// The character that starts each one of the action lines of dialogs.
	/// The default value be set to  ›  Only valid in Unicode context.
	/// </summary>
	private const char DIALOGCAPTION_CHAR_UNICODE = '›';

	#endregion

	#region Simple

	#region Item

	/// <summary>
	/// The character used by bulleted list items.
	/// The default value be set to  ◻  Only valid in Unicode context.
	/// </summary>
	private const char LIST_ITEM_BULLETCHAR_UNICODE = '◻';

	/// <summary>
	/// The character used to represent pair ligaments in both aligned and
	/// dash aligned lists (among keys and values).
	/// The default value be set to  –  If the non-graphical character set has been selected,
	/// the <see cref="DashChar"/> property value will be used instead.
	/// </summary>
	private const char LIST_ITEM_DASHCHAR_UNICODE = '–';
	#endregion

	#region Body

	/// <summary>
	/// The character used to print the splitter lines in the body of lists.
	/// The default value set to  ‗  If the non-graphical character set has been
	/// selected, the value of the
	/// <see cref="DashChar"/> property will be used instead.
	/// </summary>
	private const char SPLITTER_CHAR_UNICODE = '‗';

	/// <summary>
	/// The character used to print the double splitter lines in the body of lists.
	/// The default value set to  ═  Only valid in Unicode context.
	/// </summary>
	private const char DOUBLE_SPLITTER_CHAR_UNICODE = '═';

	/// <summary>
	/// The character used to print the shallow splitter lines in the body of lists.
	/// The default value set to  ▂  Only valid in Unicode context.
	/// </summary>
	private const char SHALLOW_SPLITTER_CHAR_UNICODE = '▂';

	/// <summary>
	/// The character used to print the shallow double splitter lines in the body of lists.
	/// The default value set to  ▄  Only valid in Unicode context.
	/// </summary>
	private const char SHALLOW_DOUBLE_SPLITTER_CHAR_UNICODE = '▄';
	#endregion

	#region List Title and Footing

	/// <summary>
	/// The character used to print the lines of dashes in the header and footer of lists.
	/// The default value set to  ⎯  If the non-graphical character set has been
	/// selected, the value of the <see cref="DashChar"/>
	/// property will be used instead.
	/// </summary>
	private const char HEADERFOOTER_CHAR_UNICODE = '⎯';

	/// <summary>
	/// The character used to print the lines of dashes in the shallow header and footer of lists.
	/// The default value set to  ▁  Only valid in Unicode context.
	/// </summary>
	private const char SHALLOW_HEADERFOOTER_CHAR_UNICODE = '▁';

	/// <summary>
	/// The character used to print the lines of dashes in the title header and footer of lists.
	/// The default value set to  ▔  Only valid in Unicode context.
	/// </summary>
	private const char TITLE_HEADERFOOTER_CHAR_UNICODE = '▔';
	#endregion

	#endregion

	#endregion

	#region 2.2 Interactive (Command linish) Decorations (Arrows)

	#region Input Arrow

	/// <summary>
	/// The character used to mark the result side of the input arrows.
	/// The default value be set to  ⟶  Only valid in Unicode context.
	/// </summary>
	private const char INPUTARROW_POINTERCHAR_UNICODE = '⟶';

	#region Dash

	/// <summary>
	/// The character used to print the lines of dashes in the arrow of input prompt captions.
	/// The default value set to  ─  If the non-graphical character set has
	/// been selected, the value of the <see cref="DashChar"/>
	/// property will be used instead.
	/// </summary>
	private const char INPUTARROW_DASHCHAR_UNICODE = '─';
	#endregion

	#endregion
	#endregion

	#endregion

	#endregion

	#region Instance Members (Declarations)

	#region Static Properties

	#region Java-Style Features

	/// <summary>
	/// Created lazily by StdConIO; the check and the assignment are two steps, so two threads
	/// calling at once can each create an instance and the last one written wins.
	/// </summary>
	private static HConsole? StdCon = null;

	/// <summary>
	/// Returns the same instance on every later call once it is set.
	/// </summary>
	public static HConsole StdConIO => HConsole.StdCon ?? (HConsole.StdCon = new HConsole());

	#endregion
	#endregion

	#region Global Methods

	/// <summary>
	/// Always returns false and changes nothing.
	/// </summary>
	public bool DeleteSystemMenuCloseItem()
	{
		return false;
	}
	#endregion

	#region Instance Properties

	#region Console Text-Related

	/// <summary>
	/// Foreground colour kept for proxy mode; Gray by default.
	/// </summary>
	internal ConsoleColor ProxyForegroundColor { get; set; } = ConsoleColor.Gray;

	#endregion

	#endregion

	#region Static Properties

	/// <summary>
	/// The ten digital keys located at the top part of the keyboard, in numeric order.
	/// </summary>
	public static ConsoleKey[] DigitalKeys => new ConsoleKey[] { ConsoleKey.D0, ConsoleKey.D1, ConsoleKey.D2, ConsoleKey.D3,
												ConsoleKey.D4, ConsoleKey.D5, ConsoleKey.D6, ConsoleKey.D7,
												ConsoleKey.D8, ConsoleKey.D9 };

	/// <summary>
	/// The ten number pad keys, in numeric order.
	/// </summary>
	public static ConsoleKey[] NumPadKeys => new ConsoleKey[] {
												ConsoleKey.NumPad0,
												ConsoleKey.NumPad1,
												ConsoleKey.NumPad2,
												ConsoleKey.NumPad3,
												ConsoleKey.NumPad4,
												ConsoleKey.NumPad5,
												ConsoleKey.NumPad6,
												ConsoleKey.NumPad7,
												ConsoleKey.NumPad8,
												ConsoleKey.NumPad9
										};

	#endregion

	#region Standard Public Methods
	#region Single-Character Input

	/// <summary>
	/// Determines whether the key read from the console input is one of the keys given as arguments to the method,
	/// considering the modifier keys pressed along with it.
	/// </summary>
	/// <param name="keyArray">The array of keys by which the parsing must be performed.</param>
	/// <param name="modifierArray">The array of key modifiers by which the parsing must be performed.
	/// When <see langword="null" /> is given, no modifier key must be pressed.</param>
	/// <param name="treatNumPadAsDigital">Flag to indicate if key press is either digital or numeric part does not matter.</param>
	/// <returns>The index of the matching element in the array <paramref name="keyArray" />.
	/// If no fit is found, <c>None</c> is then returned.
	///</returns>
	public int AcceptInputKey(params ConsoleKey[] keyArray)
		=> AcceptInputKey(keyArray, null!, this.treatNumPadAsDigital);

	/// <summary>
	/// With this overload a null modifier array means no modifier may be held.
	/// </summary>
	public int AcceptInputKey(ConsoleKey[] keyArray, ConsoleModifiers[] modifierArray)
		=> AcceptInputKey(keyArray, modifierArray, this.treatNumPadAsDigital);

	/// <summary>
	/// One key is read with no echo; the result is the index in keyArray, or None when the key or
	/// its modifiers do not match. It blocks until a key is pressed.
	/// </summary>
	public int AcceptInputKey(ConsoleKey[] keyArray, ConsoleModifiers[]? modifierArray, bool treatNumPadAsDigital)
	{
		if (keyArray == null) throw new ArgumentNullException(nameof(keyArray));

		int index;
		ConsoleKeyInfo keyInfo = ReadKey();
		ConsoleModifiers modifiers = keyInfo.Modifiers;
		// Null modifierArray requires modifiers to be zero; otherwise some entry must contain
		// every modifier held, so {Control|Shift} accepts Control alone.
		if (((index = IndexOfKey(keyArray, keyInfo.Key, treatNumPadAsDigital)) >= 0)
				&& (((modifierArray == null) && (modifiers == 0))
					|| ((modifierArray != null) && (IndexOfModifier(modifierArray, modifiers) >= 0)))) return index;

		// The key has been consumed even when None is returned.
		return None;

		#region Auxiliary Methods

		int IndexOfKey(ConsoleKey[] keyArray, ConsoleKey key, bool treatNumPadAsDigital)
		{
			for (int i = 0; i < keyArray.Length; i++)
			{
				// With treatNumPadAsDigital, a number-pad key matches the D key of the same digit,
				// e.g. NumPad4 matches D4; top-row digits match only exact entries.
				if ((key == keyArray[i])
						|| (treatNumPadAsDigital &&
							(IsKeyDigital(key) || IsKeyNumPad(key)) &&
							((IsKeyNumPad(key) ? NumPadKeyAsDigital(key) : key) == keyArray[i]))) return i;
			}
			return -1;
		}

		static int IndexOfModifier(ConsoleModifiers[] modifierArray, ConsoleModifiers modifier)
		{
			// The search runs from the end, so with several matching entries the highest index is
			// returned.
			for (int i = modifierArray.Length - 1; i >= 0; i--) if ((modifierArray[i] & modifier) == modifier) return i;
			return -1;
		}
		#endregion
	}

	/// <summary>
	/// Fetches key streams from the input buffer of the <c>Console</c> object until
	/// an key press match the given parameters.
	/// </summary>
	/// <param name="acceptKeyCallback">A procedure through which the characteristics of a key
	/// press must be examined by its determination whether it deserves to be returned to the
	/// caller as the key input tries to get adquired.</param>
	/// <returns>The <see cref="ConsoleKeyInfo" /> instance of the accepted key press.</returns>
	/// <remarks>
	/// <para>
	/// Use <see cref="AcceptInputKey(ConsoleKey[])" /> and
	/// <see cref="AcceptInputKey(ConsoleKey[],ConsoleModifiers[])" /> if you need
	/// more general offerings to accept a special key.
	/// </para>
	/// </remarks>
	public ConsoleKeyInfo AcceptInputKey(HAcceptConsoleInputKeyCallback acceptKeyCallback)
	{
		// Keys are read without echo until the callback accepts one; all rejected keys are
		// consumed and lost.
		if (acceptKeyCallback == null) throw new ArgumentNullException(nameof(acceptKeyCallback));

		ConsoleKeyInfo keyInfo;
		do { }
		while (!acceptKeyCallback(keyInfo = ReadKey()));

		return keyInfo;
	}
	#endregion

	#region Forcefully Pause Program Execution

	/// <summary>
	/// Clears the keyboard input buffer.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This method erases any key stroke previously typed but not read yet
	/// with a regular method of the <see cref="Console" /> class such as
	/// <see cref="Console.ReadKey()" /> and <see cref="Console.ReadLine()" />.
	/// </para>
	/// </remarks>
	public void ResetInput()
	{
		while (Console.KeyAvailable) Console.ReadKey(true);
		// The cancel-key detection flag is cleared with the buffer, so a drained Escape no longer
		// counts.
		HasTestDetectedCancelKeyInInput = false;
	}

	/// <summary>
	/// Waits for the user to press a key.
	/// </summary>
	public void WaitInput()
	{
		// The buffer is always emptied first and at least one polling pause passes before the
		// first check.
		ResetInput();
		// The wait also ends when idle polling is on and its statement evaluates true; no key is
		// read either way.
		do Thread.Sleep(WaitInputPollingPause);
		while (!Console.KeyAvailable && !(listenInputIdlePolling && InputIdlePollingContext.EvaluateStatement(false)));
	}

	/// <summary>
	/// Unlike the parameterless overload, this one checks before sleeping, so it returns at once
	/// when a key is already waiting.
	/// </summary>
	public void WaitInput(bool withPreliminaryInputReset = false)
	{
		if (withPreliminaryInputReset) ResetInput();
		while (!Console.KeyAvailable && !(listenInputIdlePolling && InputIdlePollingContext.EvaluateStatement(false)))
			Thread.Sleep(WaitInputPollingPause);
	}

	/// <summary>
	/// Only ends the current line; buffered keys are not read.
	/// </summary>
	public void AbortConsoleInput() => Console.WriteLine();
	#endregion
	#region Waiting and Input

	/// <summary>
	/// The key is read with intercept on, so it is never echoed to the screen.
	/// </summary>
	public ConsoleKeyInfo ReadKey() => Console.ReadKey(true);

	/// <summary>
	/// Reads the key if only such key data is available
	/// </summary>
	/// <returns>
	/// Indicate if the request in completed.
	/// </returns>
	public bool ReadKeyIfAvailable(ref ConsoleKeyInfo keyInfo)
	{
		// Only reads when output is the console, so a writer that is not the console never blocks
		// on input; keyInfo is left unchanged when false is returned.
		if ((IsOnStdOutput || (TextWriter == Console.Out)) && KeyAvailable)
		{
			keyInfo = ReadKey();
			return true;
		}
		return false;
	}
	#endregion
	#region Sound Generation
	/// <summary>
	/// Plays a disabled sound to indicate a bad input.
	/// </summary>
	public void PlayDisabledSound()
	{
		// The sound plays only on standard output, when the last beep worked and HasStaticConcern
		// holds.
		if (IsOnStdOutput && ConsoleBeep && HasStaticConcern) Beep(DefaultDisabledFrequency, DefaultDisabledDuration);
	}

	public static bool Beep()
	{
		// The result is stored in ConsoleBeep, so a failed beep turns off PlayDisabledSound.
		ConsoleBeep = Beep(HConsole.DefaultBeepFrequency, HConsole.DefaultBeepDuration);
		return ConsoleBeep;
	}

	/// <summary>
	/// Unsupported platforms and out-of-range frequency or duration give false instead of an
	/// exception; other exceptions still pass through.
	/// </summary>
	public static bool Beep(int frequency, int duration)
	{
		bool beepRes;
		try
		{
			Console.Beep(frequency, duration);
			beepRes = true;
		}
		catch (PlatformNotSupportedException) { beepRes = false; }
		catch (ArgumentOutOfRangeException) { beepRes = false; }
		// Every call overwrites ConsoleBeep with the result of this attempt.
		ConsoleBeep = beepRes;
		return ConsoleBeep;
	}

	public static bool TryBeep()
	{
		// Beeps only when HasConsoleBeepProven is false; once proven, true is returned with no
		// sound.
		return HasConsoleBeepProven || Beep();
	}

	public static bool TryBeep(int frequency, int duration)
	{
		return HasConsoleBeepProven || Beep(frequency, duration);
	}
	#endregion
	#endregion

	#region Special Printing

	#region Forcefully Print Dash Separated Prompts

	/// <summary>
	/// Forcefully prints a plain character based caption.
	/// </summary>
	/// <param name="caption">Short text to underline.</param>
	public void PrintInformationCaption(string? caption) => PrintUnderbarCaption(InformationCaptionChar, InformationCaptionColor, caption);
	public void PrintInformationCaption(string captionFmt, params object[] parameters) => PrintUnderbarCaption(InformationCaptionChar, InformationCaptionColor, captionFmt, parameters);
	public void PrintInformationCaption(bool insertBlankLine, string caption) => PrintUnderbarCaption(insertBlankLine, InformationCaptionChar, InformationCaptionColor, caption);
	public void PrintInformationCaption(bool insertBlankLine, string captionFmt, params object[] parameters) => PrintUnderbarCaption(insertBlankLine, InformationCaptionChar, InformationCaptionColor, captionFmt, parameters);

	/// <summary>
	/// Forcefully prints a caption and underlines it with the given character.
	/// </summary>
	/// <param name="caption">The title or short text to underline.</param>
	public void PrintUnderbarCaption(char underbarChar, ConsoleColor? color, string? caption)
	{
		// Null or empty captions print nothing, but the output check still runs first and may
		// throw.
		VerifyOnStdOutput();
		if ((caption == null) || (caption.Length == 0)) return;
		if (color != null)
			PrintWithNewLineInBuffer(color, caption);
		else PrintWithNewLineInBuffer(caption);
		// The underline is as long as the caption in chars, e.g. "Files" gets 5; it is printed
		// only when no new line is pending.
		if (!pendingNewLine) Output(false, color, new string(underbarChar, caption.Length));
		// The pending new line is always cleared, so the next output starts on the same line.
		this.pendingNewLine = false;
	}
	public void PrintUnderbarCaption(char underbarChar, ConsoleColor? color, string captionFmt, params object[] parameters)
		=> PrintUnderbarCaption(underbarChar, color, Strs.Fmt(captionFmt, parameters));

	/// <summary>
	/// Forcefully prints a caption and underlines it with the given character.
	/// </summary>
	/// <param name="caption">The title or short text to underline.</param>
	public void PrintUnderbarCaption(bool insertBlankLine, char underbarChar, ConsoleColor? color, string? caption)
	{
		// Same as the overload above, but insertBlankLine is passed on as the flush flag.
		VerifyOnStdOutput();
		if ((caption == null) || (caption.Length == 0)) return;
		if (color != null) PrintWithNewLineInBuffer(insertBlankLine, color, caption);
		else PrintWithNewLineInBuffer(insertBlankLine, caption);
		if (!pendingNewLine) Output(false, color, new string(underbarChar, caption.Length));
		this.pendingNewLine = false;
	}
	public void PrintUnderbarCaption(bool insertBlankLine, char underbarChar, ConsoleColor? color, string captionFmt, params object[] parameters)
		=> PrintUnderbarCaption(insertBlankLine, underbarChar, color, Strs.Fmt(captionFmt, parameters));
	#endregion

	#region Forcefully Print Featured Inscriptions
	/// <summary>
	/// Prints an inscription in an emphasized fashion, framed by the <see cref="FeaturedInscriptionFormatString" /> format.
	/// </summary>
	public void PrintFeaturedInscription(string? inscription) => PrintFeaturedInscription(FeaturedInscriptionColor, inscription);
	public void PrintFeaturedInscription(string inscriptionFmt, params object[] parameters) => PrintFeaturedInscription(FeaturedInscriptionColor, inscriptionFmt, parameters);
	/// <summary>
	/// The format string must not be null, and a null inscription is passed on as the format
	/// argument.
	/// </summary>
	public void PrintFeaturedInscription(ConsoleColor? color, string? inscription)
		=> Output(color, Strs.Fmt(FeaturedInscriptionFormatString!, inscription!));
	public void PrintFeaturedInscription(ConsoleColor? color, string inscriptionFmt, params object[] parameters)
		=> Output(color, Strs.Fmt(FeaturedInscriptionFormatString!, Strs.Fmt(inscriptionFmt, parameters)));

	/// <summary>
	/// Prints an inscription in an emphasized fashion, framed by the <see cref="FeaturedInscriptionFormatString" /> format.
	/// </summary>
	public void PrintFeaturedInscription(bool insertBlankLine, string? inscription) => PrintFeaturedInscription(insertBlankLine, FeaturedInscriptionColor, inscription);
	public void PrintFeaturedInscription(bool insertBlankLine, string inscriptionFmt, params object[] parameters) => PrintFeaturedInscription(insertBlankLine, FeaturedInscriptionColor, inscriptionFmt, parameters);
	public void PrintFeaturedInscription(bool insertBlankLine, ConsoleColor? color, string? inscription)
		=> Output(insertBlankLine, color, Strs.Fmt(FeaturedInscriptionFormatString!, inscription!));
	public void PrintFeaturedInscription(bool insertBlankLine, ConsoleColor? color, string inscriptionFmt, params object[] parameters)
		=> Output(insertBlankLine, color, Strs.Fmt(FeaturedInscriptionFormatString!, Strs.Fmt(inscriptionFmt, parameters)));

	#endregion

	#region Custom Color Printing Macros

	/// <summary>
	/// Print with no arguments writes an empty string in the current colour.
	/// </summary>
	public void Print() => Print(color: null, "");
	public void Print(string? str) => Print(color: null, str);
	public void PrintDefault(string? str) => Print(this.NormalColor, str);
	public void PrintIntensive(string? str) => Print(this.IntensiveColor, str);
	public void PrintFaint(string? str) => Print(this.FaintColor, str);
	public void PrintExpressive(string? str) => Print(this.ExpressiveColor, str);
	public void PrintImportant(string? str) => Print(this.ImportantColor, str);
	public void PrintExclamation(string? str) => Print(this.ExclamationColor, str);
	public void PrintInformation(string? str) => Print(this.InformationColor, str);
	public void PrintWarning(string? str) => Print(this.WarningColor, str);
	public void PrintError(string? str) => Print(this.ErrorColor, str);
	public void PrintSuccess(string? str) => Print(this.SuccessColor, str);
	/// <summary>
	/// OperationFormatString must not be null; the operation text is its only argument.
	/// </summary>
	public void PrintOperation(string operation) => Print(this.OperationColor, this.OperationFormatString!, operation);

	public void Print(ConsoleColor? color) => Print(color, "");
	public void Print(object obj) => Print(color: null, str: obj?.ToString());
	public void Print(string format, params object[] parameters) => Print(color: null, str: Strs.Fmt(format, parameters));
	public void Print(ConsoleColor? color, object obj) => Print(color, str: obj?.ToString());
	public void Print(ConsoleColor? color, string format, params object[] parameters) => Print(color, str: Strs.Fmt(format, parameters));
	public void PrintDefault(object obj) => Print(this.NormalColor, str: obj?.ToString());
	public void PrintDefault(string format, params object[] parameters) => Print(this.NormalColor, str: Strs.Fmt(format, parameters));
	public void PrintIntensive(object obj) => Print(this.IntensiveColor, str: obj?.ToString());
	public void PrintIntensive(string format, params object[] parameters) => Print(this.IntensiveColor, str: Strs.Fmt(format, parameters));
	public void PrintFaint(object obj) => Print(this.FaintColor, str: obj?.ToString());
	public void PrintFaint(string format, params object[] parameters) => Print(this.FaintColor, str: Strs.Fmt(format, parameters));
	public void PrintExpressive(object obj) => Print(this.ExpressiveColor, str: obj?.ToString());
	public void PrintExpressive(string format, params object[] parameters) => Print(this.ExpressiveColor, str: Strs.Fmt(format, parameters));
	public void PrintImportant(object obj) => Print(this.ImportantColor, str: obj?.ToString());
	public void PrintImportant(string format, params object[] parameters) => Print(this.ImportantColor, str: Strs.Fmt(format, parameters));
	public void PrintExclamation(object obj) => Print(this.ExclamationColor, str: obj?.ToString());
	public void PrintExclamation(string format, params object[] parameters) => Print(this.ExclamationColor, str: Strs.Fmt(format, parameters));
	public void PrintInformation(object obj) => Print(this.InformationColor, str: obj?.ToString());
	public void PrintInformation(string format, params object[] parameters) => Print(this.InformationColor, str: Strs.Fmt(format, parameters));
	public void PrintWarning(object obj) => Print(this.WarningColor, str: obj?.ToString());
	public void PrintWarning(string format, params object[] parameters) => Print(this.WarningColor, str: Strs.Fmt(format, parameters));

	public void PrintError(string format, params object[] parameters) => Print(this.ErrorColor, str: Strs.Fmt(format, parameters));
	/// <summary>
	/// Only the exception message is printed, not the type or stack trace.
	/// </summary>
	public void PrintError(Exception e) => Print(this.ErrorColor, e.Message);
	public void PrintSuccess(string format, params object[] parameters) => Print(this.SuccessColor, str: Strs.Fmt(format, parameters));
	public void PrintOperation(string operationFmt, params object[] parameters) => Print(this.OperationColor, this.OperationFormatString!, Strs.Fmt(operationFmt, parameters));

	public void Print(bool insertBlankLine, object obj) => Print(insertBlankLine, color: null, str: obj?.ToString());
	public void Print(bool insertBlankLine, string? str) => Print(insertBlankLine, color: null, str);
	public void Print(bool insertBlankLine, string format, params object[] parameters) => Print(insertBlankLine, color: null, str: Strs.Fmt(format, parameters));
	public void Print(bool insertBlankLine, ConsoleColor? color, object obj) => Print(insertBlankLine, color, str: obj?.ToString());
	public void Print(bool insertBlankLine, ConsoleColor? color, string format, params object[] parameters) => Print(insertBlankLine, color, str: Strs.Fmt(format, parameters));
	public void PrintDefault(bool insertBlankLine, object obj) => Print(insertBlankLine, this.NormalColor, str: obj?.ToString());
	public void PrintDefault(bool insertBlankLine, string str) => Print(insertBlankLine, this.NormalColor, str);
	public void PrintDefault(bool insertBlankLine, string format, params object[] parameters) => Print(insertBlankLine, this.NormalColor, str: Strs.Fmt(format, parameters));
	public void PrintIntensive(bool insertBlankLine, object obj) => Print(insertBlankLine, this.IntensiveColor, str: obj?.ToString());
	public void PrintIntensive(bool insertBlankLine, string str) => Print(insertBlankLine, this.IntensiveColor, str);
	public void PrintIntensive(bool insertBlankLine, string format, params object[] parameters) => Print(insertBlankLine, this.IntensiveColor, str: Strs.Fmt(format, parameters));
	public void PrintFaint(bool insertBlankLine, object obj) => Print(insertBlankLine, this.FaintColor, str: obj?.ToString());
	public void PrintFaint(bool insertBlankLine, string str) => Print(insertBlankLine, this.FaintColor, str);
	public void PrintFaint(bool insertBlankLine, string format, params object[] parameters) => Print(insertBlankLine, this.FaintColor, str: Strs.Fmt(format, parameters));
	public void PrintExpressive(bool insertBlankLine, object obj) => Print(insertBlankLine, this.ExpressiveColor, str: obj?.ToString());
	public void PrintExpressive(bool insertBlankLine, string str) => Print(insertBlankLine, this.ExpressiveColor, str);
	public void PrintExpressive(bool insertBlankLine, string format, params object[] parameters) => Print(insertBlankLine, this.ExpressiveColor, str: Strs.Fmt(format, parameters));
	public void PrintImportant(bool insertBlankLine, object obj) => Print(insertBlankLine, this.ImportantColor, str: obj?.ToString());
	public void PrintImportant(bool insertBlankLine, string str) => Print(insertBlankLine, this.ImportantColor, str);
	public void PrintImportant(bool insertBlankLine, string format, params object[] parameters) => Print(insertBlankLine, this.ImportantColor, str: Strs.Fmt(format, parameters));
	public void PrintExclamation(bool insertBlankLine, object obj) => Print(insertBlankLine, this.ExclamationColor, str: obj?.ToString());
	public void PrintExclamation(bool insertBlankLine, string str) => Print(insertBlankLine, this.ExclamationColor, str);
	public void PrintExclamation(bool insertBlankLine, string format, params object[] parameters) => Print(insertBlankLine, this.ExclamationColor, str: Strs.Fmt(format, parameters));
	public void PrintInformation(bool insertBlankLine, object obj) => Print(insertBlankLine, this.InformationColor, str: obj?.ToString());
	public void PrintInformation(bool insertBlankLine, string str) => Print(insertBlankLine, this.InformationColor, str);
	public void PrintInformation(bool insertBlankLine, string format, params object[] parameters) => Print(insertBlankLine, this.InformationColor, str: Strs.Fmt(format, parameters));
	public void PrintWarning(bool insertBlankLine, object obj) => Print(insertBlankLine, this.WarningColor, str: obj?.ToString());
	public void PrintWarning(bool insertBlankLine, string str) => Print(insertBlankLine, this.WarningColor, str);
	public void PrintWarning(bool insertBlankLine, string format, params object[] parameters) => Print(insertBlankLine, this.WarningColor, str: Strs.Fmt(format, parameters));
	public void PrintError(bool insertBlankLine, string str) => Print(insertBlankLine, this.ErrorColor, str);
	public void PrintError(bool insertBlankLine, string format, params object[] parameters) => Print(insertBlankLine, this.ErrorColor, str: Strs.Fmt(format, parameters));
	public void PrintError(bool insertBlankLine, Exception e) => Print(insertBlankLine, this.ErrorColor, e.Message);
	public void PrintSuccess(bool insertBlankLine, string str) => Print(insertBlankLine, this.SuccessColor, str);
	public void PrintSuccess(bool insertBlankLine, string format, params object[] parameters) => Print(insertBlankLine, this.SuccessColor, str: Strs.Fmt(format, parameters));
	public void PrintOperation(bool insertBlankLine, string operation) => Print(insertBlankLine, this.OperationColor, this.OperationFormatString!, operation);
	public void PrintOperation(bool insertBlankLine, string operationFmt, params object[] parameters) => Print(insertBlankLine, this.OperationColor, this.OperationFormatString!, Strs.Fmt(operationFmt, parameters));
	#endregion

	#region Customizable Printing

	public void PrintWithExpansion(bool insertBlankLine, ConsoleColor? color, object obj) => PrintWithExpansion(insertBlankLine, color, str: obj?.ToString());
	/// <summary>
	/// Null or empty strings print nothing; otherwise the text is split on line feeds and the
	/// pending new line is then cleared.
	/// </summary>
	public void PrintWithExpansion(bool insertBlankLine, ConsoleColor? color, string? str)
	{
		if ((str == null) || (str.Length == 0)) return;
		PrintWithNewLineInBuffer(insertBlankLine, color, str);
		this.pendingNewLine = false;
	}
	public void PrintWithExpansion(bool insertBlankLine, ConsoleColor? color, string format, params object[] parameters)
		=> PrintWithExpansion(insertBlankLine, color, Strs.Fmt(format, parameters));

	#endregion

	#region New-Line-In-Buffer Safe
	#region Core Customized Newline-In-Buffer Safe Output

	public void PrintWithNewLineInBuffer(string? str) => PrintWithNewLineInBuffer(true, this.NormalColor, str);
	public void PrintWithNewLineInBuffer(string stringFmt, params object[] parameters)
		=> PrintWithNewLineInBuffer(true, this.NormalColor, Strs.Fmt(stringFmt, parameters));

	public void PrintWithNewLineInBuffer(bool flushPrevious, string? str)
		=> PrintWithNewLineInBuffer(flushPrevious, this.NormalColor, str);
	public void PrintWithNewLineInBuffer(bool flushPrevious, string stringFmt, params object[] parameters)
		=> PrintWithNewLineInBuffer(flushPrevious, this.NormalColor, Strs.Fmt(stringFmt, parameters));

	public void PrintWithNewLineInBuffer(ConsoleColor? color, string? str)
		=> PrintWithNewLineInBuffer(true, color, str);
	public void PrintWithNewLineInBuffer(ConsoleColor? color, string stringFmt, params object[] parameters)
		=> PrintWithNewLineInBuffer(true, color, Strs.Fmt(stringFmt, parameters));

	/// <summary>
	/// Each line feed becomes Environment.NewLine; a CR before it is kept, so "a\r\nb" prints
	/// "a\r", a new line, then "b".
	/// </summary>
	public void PrintWithNewLineInBuffer(bool flushPrevious, ConsoleColor? color, string? str)
	{
		// This check always runs, even for null or empty text.
		VerifyOnStdOutput();

		string remainingLines = str ?? "";
		while (remainingLines.Length > 0)
		{
			// A pending new line is flushed before each piece, but only when flushPrevious is
			// true.
			if (flushPrevious && PendingNewLine) Output(false, color, Environment.NewLine);
			int newLineIndex = remainingLines.IndexOf('\n');
			if (newLineIndex >= 0)
			{
				Output(false, color, remainingLines[..newLineIndex]);
				Output(false, color, Environment.NewLine);
				// A trailing line feed leaves an empty rest, so the loop ends after the break;
				// nothing more is written.
				remainingLines = remainingLines[(newLineIndex + 1)..];
			}
			else
			{
				Output(false, color, remainingLines);
				remainingLines = "";
			}
		}
	}

	public void PrintWithNewLineInBuffer(bool flushPrevious, ConsoleColor? color, string stringFmt, params object[] parameters)
		=> PrintWithNewLineInBuffer(flushPrevious, color, Strs.Fmt(stringFmt, parameters));

	#endregion

	#endregion

	#region Responses

	public void ReportError(string? message) => ReportError(false, message);
	public void ReportError(string messageFmt, params object[] parameters) => ReportError(false, messageFmt, parameters);
	public void ReportError(Exception e) => ReportError(false, e);

	public void ReportSuccess(string? message) => ReportSuccess(false, message);
	public void ReportSuccess(string messageFmt, params object[] parameters) => ReportSuccess(false, messageFmt, parameters);

	/// <summary>
	/// Error reports use NegColor, not ErrorColor, and success reports use PosColor.
	/// </summary>
	public void ReportError(bool insertBlankLine, string? message) => Output(insertBlankLine, NegColor, message);
	public void ReportError(bool insertBlankLine, string messageFmt, params object[] parameters) => Output(insertBlankLine, NegColor, messageFmt, parameters);
	/// <summary>
	/// Only the exception message is reported.
	/// </summary>
	public void ReportError(bool insertBlankLine, Exception e) => ReportError(insertBlankLine, e.Message);

	public void ReportSuccess(bool insertBlankLine, string? message) => Output(insertBlankLine, PosColor, message);
	public void ReportSuccess(bool insertBlankLine, string messageFmt, params object[] parameters) => Output(insertBlankLine, PosColor, messageFmt, parameters);
	#endregion

	#endregion

	#endregion
}
}
