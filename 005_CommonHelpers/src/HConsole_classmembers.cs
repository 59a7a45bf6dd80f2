/*
 * Implements the per-instance behaviour of a console helper that writes text to the standard
 * output, a proxy's callbacks or a TextWriter, and reads filtered key presses from the Windows
 * console. Output enters through the many Output* overloads. These pick a colour and funnel into
 * one core Output method, which splits the text into lines, passes each character through the
 * printable-character filter and dispatches each piece to the current sink. Key input goes through
 * AcceptInputKey, ReadKey and WaitInput, which can run an idle-polling callback while they wait.
 * Nearly all mutable state is read and written under _InstanceSyncRoot_; cancellation settings use
 * their own lock.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using System.Threading;
using CommonHelpers;

namespace CommonHelpers
{
	public partial class HConsole
	{
		/// <summary>
		/// Decides at construction whether stdout is a real console screen buffer.
		/// GetConsoleScreenBufferInfo fails with ERROR_INVALID_HANDLE when the handle is not a
		/// console, such as when output is redirected; that case leaves native visual mode off
		/// instead of throwing, while any other failure is raised as an exception.
		/// </summary>
		private HConsole()
		{
			{
				var validConsoleHandle = false;
				var stdoutHandle = Win32_Console.GetStdHandle(Win32_Console.STD_OUTPUT_HANDLE);
				if (stdoutHandle == Win32_Console.INVALID_HANDLE_VALUE)
					throw HWin32Error.CreateExceptionFromLastError();

				Win32_Console.CONSOLE_SCREEN_BUFFER_INFO bufferInfo;
				if (Win32_Console.GetConsoleScreenBufferInfo(stdoutHandle, out bufferInfo))
					validConsoleHandle = true;
				else if (HWin32Error.LastErrorCode != Win32_Console.ERROR_INVALID_HANDLE)
					throw HWin32Error.CreateExceptionFromLastError();

				lock (_InstanceSyncRoot_) {
					if (validConsoleHandle) {
						_IsInNativeVisualMode_ = true;
						// One column is kept free, so a buffer 80 columns wide gives an initial
						// width of 79, and a buffer 1 column wide gives 0 and fails the check
						// below.
						_InitialWidth_ = Console.BufferWidth - 1;
						if (_InitialWidth_ <= 0)
							throw new HOperationFailedException("Console screen buffer width must not be less than 1.");
						_InitialParentBackgroundColor_ = Console.BackgroundColor;
						#pragma warning disable 429 // We will not use '_InputBackgroundColor_' on platforms other than Windows
						// The input background colour is only captured on a non-legacy runtime on
						// Windows 10 or later; elsewhere the field keeps whatever value it already
						// held.
						if (!HCompilationCH.IsDotNetLegacy && HOperatingSystem.IsProbablyWindows10orLater)
							_InputBackgroundColor_ = _InitialParentBackgroundColor_;
						#pragma warning restore 429
					}
					_IsOnStdOutput_ = true;
					// Must run after the mode flags above are set, because it reads
					// IsInTextWriterMode and IsInNativeVisualMode to adjust the defaults.
					CorrectProperties();
				}
			}
		}

		/// <summary>
		/// Initializes the static lock and the two key tables that IsKeyDigital, IsKeyNumPad and
		/// NumPadKeyAsDigital depend on. It does this before anything else in the class can use
		/// them.
		/// </summary>
		static HConsole()
		{
			_StaticSyncRoot_ = new object();
			_DigitalKeys_ = new ConsoleKey[] {ConsoleKey.D0, ConsoleKey.D1, ConsoleKey.D2, ConsoleKey.D3, ConsoleKey.D4, ConsoleKey.D5, ConsoleKey.D6, ConsoleKey.D7, ConsoleKey.D8, ConsoleKey.D9};
			_NumPadKeys_ = new ConsoleKey[] {ConsoleKey.NumPad0, ConsoleKey.NumPad1, ConsoleKey.NumPad2, ConsoleKey.NumPad3, ConsoleKey.NumPad4, ConsoleKey.NumPad5, ConsoleKey.NumPad6, ConsoleKey.NumPad7, ConsoleKey.NumPad8, ConsoleKey.NumPad9};
			_InputIdlePollingDefaultInterval_ = 100;
			CommonHelpers_Console.Access(); // Run module initializer
		}

		[SuppressMessage("ReSharper", "ReturnValueOfPureMethodIsNotUsed")]
		private static InvalidOperationException InvOpException_NotOnStdAppConsole {
			get {
				return new InvalidOperationException("Requested operation requires standard application console.");
			}
		}

		/// <summary>
		/// Adapts the display defaults to the output mode. A TextWriter sink gets fixed bullet and
		/// header characters, and non-native modes lose the trailing whitespace of the operation
		/// format string.
		/// </summary>
		private void CorrectProperties()
		{
			if (IsInTextWriterMode) {
				BulletChar = '•';
				HeaderFooterChar = '░';
			}
			if (!IsInNativeVisualMode)
				OperationFormatString = OperationFormatString.TrimEnd();
		}

		public bool IsCharPrintable(char ch)
		{
			return IsCharPrintable(ch, true);
		}

		/// <summary>
		/// On a UTF-16 console, or when not on stdout, a character counts as printable if it lies
		/// in 0x20..0xFB17; surrogate halves are also rejected unless allowSpecial is set.
		/// Otherwise the character is round-tripped through the OEM code page, and a character that
		/// changes in the round trip is rejected unless the output encoding is a Unicode one. A
		/// character that maps to BEL, BS, HT, LF or CR is always rejected.
		/// </summary>
		public bool IsCharPrintable(char ch, bool allowSpecial)
		{
			if (ch == '\0')
				return false;
			if (!IsOnStdOutput || Console.OutputEncoding is UnicodeEncoding)
				return HOps.IsBetween((int) ch, 0x20, 0xFB17) && (allowSpecial || !Char.IsSurrogate(ch));
			var oemBuffer = new byte[1];
			var charBuffer = new char[1];
			Win32_Console.CharToOemBuff(new char[] {ch}, oemBuffer, 1u);
			Win32_Console.OemToCharBuff(oemBuffer, charBuffer, 1u);
			int oemCode = oemBuffer[0];
			// Operator precedence groups this as (round trip changed the character on a
			// non-Unicode stdout) OR (the OEM code is one of the five control codes).
			if (charBuffer[0] != ch && IsOnStdOutput && !HOps.IsOneOf(Console.OutputEncoding, new Encoding[] {Encoding.Unicode, Encoding.UTF32, Encoding.UTF7, Encoding.UTF8}) || HOps.IsOneOf(oemCode, new int[] {HAscii.BEL, HAscii.BS, HAscii.HT, HAscii.LF, HAscii.CR}))
				return false;
			if (allowSpecial) {
				return true;
			}
			// Without allowSpecial, the OEM control codes, the range 0xB0..0xDF and 0xFF are also
			// rejected.
			if (HAscii.IsControl(oemCode, true) || HOps.IsBetween(oemCode, 0xB0, 0xDF) || oemCode == 0xFF)
				return false;
			return true;
		}

		/// <summary>
		/// ExactDisplaying passes every character through unchanged. Otherwise the '•' bullet is
		/// swapped for BulletChar outside text-writer mode, and any character that IsCharPrintable
		/// rejects becomes NonDisplayableSubstChar.
		/// </summary>
		public char CharToPrintable(char ch)
		{
			return ExactDisplaying ? ch : (ch == '•' && !IsInTextWriterMode ? BulletChar : IsCharPrintable(ch) ? ch : NonDisplayableSubstChar);
		}

		public string StringToPrintable(string str)
		{
			var strBld = new StringBuilder();
			foreach (var ch in str)
				strBld.Append(CharToPrintable(ch));
			return strBld.ToString();
		}

		public bool HasUnicodeOutput {
			get {
				// UTF8Encoding is not a UnicodeEncoding subclass, so a UTF-8 console reports false
				// here; the property is also false whenever the output is not stdout.
				return IsOnStdOutput && Console.OutputEncoding is UnicodeEncoding;
			}
		}

		public static ConsoleKey[] DigitalKeys {
			get {
				lock (_StaticSyncRoot_) {
					return HArray.Duplicate(_DigitalKeys_);
				}
			}
		}
		
		public static ConsoleKey[] NumPadKeys {
			get {
				lock (_StaticSyncRoot_) {
					return HArray.Duplicate(_NumPadKeys_);
				}
			}
		}

		public HConsoleInputIdlePollingContext InputIdlePollingContext {
			get {
				lock (_InstanceSyncRoot_)
					return _InputIdlePollingContext_;
			}
		}

		public int AcceptInputKey(params ConsoleKey[] keyArray)
		{
			return AcceptInputKey(keyArray, null);
		}

		public int AcceptInputKey(ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray)
		{
			return AcceptInputKey(keyArray, modifierArray, true);
		}

		/// <summary>
		/// Blocks until a key from keyArray is pressed and returns its index. A null modifierArray
		/// means only key presses without modifiers match, and a digit key in the list also accepts
		/// its NumPad counterpart. For example, with keyArray {D1, Escape} and no modifiers,
		/// pressing NumPad1 maps to D1 and returns 0.
		/// </summary>
		public int AcceptInputKey(ConsoleKey[] keyArray, [HOptional] ConsoleModifiers[] modifierArray, bool treatNumPadAsDigital)
		{
			HArgChecking.VerifyNotNull(keyArray);
			// Precedence makes this (modifiers given with a different length) OR (no keys at all);
			// either case is rejected.
			if (modifierArray != null && keyArray.Length != modifierArray.Length || keyArray.Length == 0)
				throw HArgChecking.ArgumentException_IncorrectArguments;
			VerifyInNativeVisualMode();
			var index = -1;
			AcceptInputKey(keyInfo => {
				for (var i = 0; i < keyArray.Length; ++i) {
					var key = HArray.GetAtZeroBasedIndex(keyArray, i);
					var modifiers = modifierArray != null ? HArray.GetAtZeroBasedIndex(modifierArray, i) : (ConsoleModifiers) 0;
					if ((keyInfo.Modifiers == modifiers) && (keyInfo.Key == key || IsKeyDigital(key) && NumPadKeyAsDigital(keyInfo.Key) == key)) {
						index = i;
						return true;
					}
				}
				return false;
			});
			return index;
		}

		/// <summary>
		/// Holds the instance lock for the whole wait, so other threads calling locked members
		/// block until a key is accepted. Buffered keys are discarded before every read, so keys
		/// typed ahead are never accepted, and each rejected key plays the disabled sound before
		/// the loop waits again.
		/// </summary>
		public ConsoleKeyInfo AcceptInputKey(HAcceptConsoleInputKeyCallback acceptKeyCallback)
		{
			ConsoleKeyInfo retVal;
			lock (_InstanceSyncRoot_) {
				VerifyInNativeVisualMode();
				for (;;) {
					ResetInput();
					var keyInfo = Console.ReadKey(true);
					if (acceptKeyCallback(keyInfo)) {
						retVal = keyInfo;
						break;
					}
					PlayDisabledSound();
				}
			}
			return retVal;
		}

		public void ResetInput()
		{
			lock (_InstanceSyncRoot_) {
				VerifyInNativeVisualMode();
				// ReadKey(true) intercepts the key, so discarded keys are not echoed.
				while (Console.KeyAvailable)
					Console.ReadKey(true);
			}
		}

		public void WaitInput()
		{
			WaitInput(false);
		}

		/// <summary>
		/// The parameterless overload resolves here with false. When a polling context is set, its
		/// callback runs once immediately and then whenever at least Interval milliseconds have
		/// passed since the last call. With Interval 100, it fires at about 0 ms, then at the first
		/// check at or after 100 ms, and so on. Between checks the thread sleeps
		/// WaitInputPollingPause milliseconds.
		/// </summary>
		public void WaitInput(bool withPreliminaryInputReset = false)
		{
			lock (_InstanceSyncRoot_) {
				if (withPreliminaryInputReset)
					ResetInput();
				if (InputIdlePollingContext != null) {
					DateTime? lastPollTime = null;
					while (!Console.KeyAvailable) {
						var now = DateTime.Now;
						if (!lastPollTime.HasValue || HDateTime.ElapsedMilliseconds(lastPollTime.Value, now) >= InputIdlePollingContext.Interval) {
							InputIdlePollingContext.Callback();
							lastPollTime = now;
						}
						Thread.Sleep(WaitInputPollingPause);
					}
				} else while (!Console.KeyAvailable)
					Thread.Sleep(WaitInputPollingPause);
			}
		}

		/// <summary>
		/// Always throws. Called from inside the idle callback, the HAbortConsoleInputException
		/// unwinds through WaitInput and its caller; without a polling context it is refused with
		/// InvalidOperationException instead.
		/// </summary>
		public void AbortConsoleInput()
		{
			lock (_InstanceSyncRoot_) {
				VerifyInNativeVisualMode();
				if (InputIdlePollingContext == null)
					throw new InvalidOperationException("Input idle polling context is not active.");
				throw new HAbortConsoleInputException();
			}
		}

		public ConsoleKeyInfo ReadKey()
		{
			lock (_InstanceSyncRoot_) {
				VerifyInNativeVisualMode();
				// Waits first so the idle callback keeps running; without a context,
				// Console.ReadKey blocks on its own and no callback runs.
				if (InputIdlePollingContext != null)
					WaitInput();
				return Console.ReadKey(true);
			}
		}

		/// <summary>
		/// Never blocks: when no key is buffered it returns false and leaves keyInfo as the caller
		/// passed it.
		/// </summary>
		public bool ReadKeyIfAvailable(ref ConsoleKeyInfo keyInfo)
		{
			lock (_InstanceSyncRoot_) {
				VerifyInNativeVisualMode();
				if (!Console.KeyAvailable)
					return false;
				keyInfo = Console.ReadKey(true);
				return true;
			}
		}

		public bool IsKeyDigital(ConsoleKey key)
		{
			return HArray.Contains(_DigitalKeys_, key);
		}

		public bool IsKeyNumPad(ConsoleKey key)
		{
			return HArray.Contains(_NumPadKeys_, key);
		}

		public ConsoleKey NumPadKeyAsDigital(ConsoleKey key)
		{
			// Relies on the ConsoleKey values D0..D9 equalling the character codes '0'..'9'.
			// NumPad3 gives '0' + (NumPad3 - NumPad0) = '0' + 3, which is D3; a non-NumPad key is
			// returned unchanged.
			return (IsKeyNumPad(key) ? (ConsoleKey) ('0' + key - ConsoleKey.NumPad0) : key);
		}

		public string KeyToString(ConsoleKey key)
		{
			return KeyToString(key, (ConsoleModifiers) 0);
		}

		/// <summary>
		/// A KeyToStringCallback, when set, replaces the whole default format. Digit and NumPad
		/// keys shrink to their last character, so both D7 and NumPad7 become "7". Prefixes are
		/// added Shift first, then Alt, then Ctrl, so Control|Shift with A yields
		/// "&lt;Ctrl+Shift+A&gt;".
		/// </summary>
		public string KeyToString(ConsoleKey key, [HOptional] ConsoleModifiers modifiers)
		{
			if (KeyToStringCallback != null)
				return KeyToStringCallback(key, modifiers);
			var keyStr = key.ToString();
			if (IsKeyDigital(key) || IsKeyNumPad(key))
				keyStr = keyStr[keyStr.Length - 1].ToString();
			if ((modifiers & ConsoleModifiers.Shift) != 0)
				keyStr = "Shift+" + keyStr;
			if ((modifiers & ConsoleModifiers.Alt) != 0)
				keyStr = "Alt+" + keyStr;
			if ((modifiers & ConsoleModifiers.Control) != 0)
				keyStr = "Ctrl+" + keyStr;
			return String.Format("<{0}>", keyStr);
		}

		public void PlayDisabledSound()
		{
			HSound.PlayDisabled(true);
		}

		internal void SetInputIdlePollingContext(HConsoleInputIdlePollingContext context)
		{
			lock (_InstanceSyncRoot_)
				_InputIdlePollingContext_ = context;
		}

		public static bool Beep() => Beep(DefaultBeepFrequency, DefaultBeepDuration);

		/// <summary>
		/// On a non-Windows system this returns false without making a sound.
		/// </summary>
		public static bool Beep(int frequency, int duration)
		{
			if (!HOperatingSystem.IsWindows)
				return false;
			Console.Beep(frequency, duration);
			return true;
		}

		public static bool TryBeep()
		{
			var beepRes = false;
			// Reports true only when HOps.Try reports success and Beep itself returned true.
			return HOps.Try(() => {
				beepRes = Beep();
			}) && beepRes;
		}

		public static bool TryBeep(int frequency, int duration)
		{
			var beepRes = false;
			return HOps.Try(() => {
				beepRes = Beep(frequency, duration);
			}) && beepRes;
		}

		public bool PendingNewLine {
			get {
				lock (_InstanceSyncRoot_)
					return _PendingNewLine_;
			}
		}

		/// <summary>
		/// Only stdout and proxy sinks can be cleared; text-writer mode is refused up front. A
		/// pending newline is dropped because the screen it belonged to has been cleared.
		/// </summary>
		public void Clear()
		{
			lock (_InstanceSyncRoot_) {
				VerifyNotInTextWriterMode();
				if (IsOnStdOutput) {
					VerifyNotInStdOutputBackground();
					Console.Clear();
				} else if (ReliesOnProxy) {
					if (_ProxySettings_.ClearCallback == null)
						throw new InvalidOperationException("Console cleanup operation is not possible because the callback was not specified during creation of the proxy.");
					_ProxySettings_.ClearCallback();
				} else
					HAssertionFailure.DEAD_BRANCH();
				_PendingNewLine_ = false;
			}
		}

		/// <summary>
		/// Writes a deferred line break at most once and then clears the flag. PerformOutput calls
		/// this before each write unless _IgnoreFlushPendingNewLine_ is set.
		/// </summary>
		public void FlushPendingNewLine()
		{
			lock (_InstanceSyncRoot_) {
				if (_PendingNewLine_) {
					WriteLine();
					_PendingNewLine_ = false;
				}
			}
		}

		public string ExpandOutputText(string str)
		{
			HArgChecking.VerifyNotNull(str);
			// Swaps each em dash for the LongDash string; a null input is rejected before any
			// replacement.
			return str.Replace('—'.ToString(), LongDash);
		}

		public string ExpandOutputText(string stringFmt, params object[] parameters)
		{
			return ExpandOutputText(String.Format(stringFmt, parameters));
		}

		/// <summary>
		/// Filters every character through CharToPrintable before writing, and flushes any pending
		/// newline first. In text-writer mode with AutoFlushTextWriter set, the writer is flushed
		/// after each piece.
		/// </summary>
		private void PerformOutput(StringBuilder sb, bool feedLine)
		{
			var out_sb = new StringBuilder();
			for (var i = 0; i < sb.Length; ++i)
				out_sb.Append(CharToPrintable(sb[i]));
			var str = out_sb.ToString();
			if (!_IgnoreFlushPendingNewLine_)
				FlushPendingNewLine();
			if (!IsInNativeVisualMode) {
				WriteOrWriteLine(str, feedLine);
				if (IsInTextWriterMode && AutoFlushTextWriter)
					TextWriter.Flush();
			} else
				WriteOrWriteLine(str, feedLine);
		}

		/// <summary>
		/// Sinks are tried in a fixed order: stdout, then proxy, then TextWriter. The calculated
		/// cursor column grows by the written length, so writing "abc" at column 5 leaves it at 8.
		/// </summary>
		private void Write(string str)
		{
			if (IsOnStdOutput) {
				Console.Write(str);
			} else if (ReliesOnProxy) {
				_ProxySettings_.WriteCallback(_ProxyForegroundColor_, str);
			} else if (IsInTextWriterMode) {
				TextWriter.Write(str);
			} else
				HAssertionFailure.DEAD_BRANCH();
			CursorLeft_Calculated += str.Length;
		}

		/// <summary>
		/// Any line ending resets the calculated cursor column to 0, whichever sink received it.
		/// </summary>
		private void WriteLine(string str)
		{
			if (IsOnStdOutput) {
				Console.WriteLine(str);
			} else if (ReliesOnProxy) {
				_ProxySettings_.WriteLineCallback(_ProxyForegroundColor_, str);
			} else if (IsInTextWriterMode) {
				TextWriter.WriteLine(str);
			} else
				HAssertionFailure.DEAD_BRANCH();
			CursorLeft_Calculated = 0;
		}

		private void WriteLine()
		{
			WriteLine("");
		}

		private void WriteOrWriteLine(string str, bool feedLine)
		{
			if (feedLine)
				WriteLine(str);
			else
				Write(str);
		}

		public void Output(object obj)
		{
			Output(false, obj);
		}

		public void Output(string str)
		{
			Output(false, str);
		}

		public void Output(string format, params object[] parameters)
		{
			Output(false, format, parameters);
		}

		public void Output(ConsoleColor? color, object obj)
		{
			Output(false, color, obj);
		}

		public void Output(ConsoleColor? color, string str)
		{
			Output(false, color, str);
		}

		public void Output(ConsoleColor? color, string format, params object[] parameters)
		{
			Output(false, color, format, parameters);
		}

		public void OutputDefault(object obj)
		{
			OutputDefault(false, obj);
		}

		public void OutputDefault(string str)
		{
			OutputDefault(false, str);
		}

		public void OutputDefault(string format, params object[] parameters)
		{
			OutputDefault(false, format, parameters);
		}

		public void OutputIntensive(object obj)
		{
			OutputIntensive(false, obj);
		}

		public void OutputIntensive(string str)
		{
			OutputIntensive(false, str);
		}

		public void OutputIntensive(string format, params object[] parameters)
		{
			OutputIntensive(false, format, parameters);
		}

		public void OutputFaint(object obj)
		{
			OutputFaint(false, obj);
		}

		public void OutputFaint(string str)
		{
			OutputFaint(false, str);
		}

		public void OutputFaint(string format, params object[] parameters)
		{
			OutputFaint(false, format, parameters);
		}

		public void OutputExpressive(object obj)
		{
			OutputExpressive(false, obj);
		}

		public void OutputExpressive(string str)
		{
			OutputExpressive(false, str);
		}

		public void OutputExpressive(string format, params object[] parameters)
		{
			OutputExpressive(false, format, parameters);
		}

		public void OutputImportant(object obj)
		{
			OutputImportant(false, obj);
		}

		public void OutputImportant(string str)
		{
			OutputImportant(false, str);
		}

		public void OutputImportant(string format, params object[] parameters)
		{
			OutputImportant(false, format, parameters);
		}

		public void OutputExclamation(object obj)
		{
			OutputExclamation(false, obj);
		}

		public void OutputExclamation(string str)
		{
			OutputExclamation(false, str);
		}

		public void OutputExclamation(string format, params object[] parameters)
		{
			OutputExclamation(false, format, parameters);
		}

		public void OutputInformation(object obj)
		{
			OutputInformation(false, obj);
		}

		public void OutputInformation(string str)
		{
			OutputInformation(false, str);
		}

		public void OutputInformation(string format, params object[] parameters)
		{
			OutputInformation(false, format, parameters);
		}

		public void OutputWarning(object obj)
		{
			OutputWarning(false, obj);
		}

		public void OutputWarning(string str)
		{
			OutputWarning(false, str);
		}

		public void OutputWarning(string format, params object[] parameters)
		{
			OutputWarning(false, format, parameters);
		}
		
		/// <summary>
		/// obj.ToString() is called directly, so a null obj raises NullReferenceException.
		/// </summary>
		public void Output(bool insertBlankLine, object obj)
		{
			Output(insertBlankLine, obj.ToString());
		}

		public void Output(bool insertBlankLine, string str)
		{
			Output(insertBlankLine, null as ConsoleColor?, str);
		}

		public void Output(bool insertBlankLine, string format, params object[] parameters)
		{
			Output(insertBlankLine, null as ConsoleColor?, format, parameters);
		}

		public void Output(bool insertBlankLine, ConsoleColor? color, object obj)
		{
			Output(insertBlankLine, color, obj.ToString());
		}

		/// <summary>
		/// Core of every Output* overload. The colour falls back to NormalColor, so with both null,
		/// NormalColor.Value throws. Text is cut at each '\n', and every finished segment is
		/// written with a line break. A '\r' directly before the '\n' is dropped, so "\r\n" counts
		/// as one break, while a lone '\r' stays in the text. For example, "a\r\nb" writes "a" plus
		/// a line break and then "b" without one.
		/// </summary>
		public void Output(bool insertBlankLine, ConsoleColor? color, string str)
		{
			if (insertBlankLine)
				str = "\n" + str;
			lock (_InstanceSyncRoot_) {
				using (new HConsoleColorRetention(this, color ?? NormalColor.Value)) {
					var sb = new StringBuilder();
					char? prevCh = null;
					foreach (var ch in str) {
						if (ch == '\n') {
							if (prevCh == '\r')
								--sb.Length;
							PerformOutput(sb, true);
							sb.Length = 0;
							prevCh = null;
						} else {
							sb.Append(ch);
							prevCh = ch;
						}
					}
					// Runs even when the remainder is empty, so a pending newline is still
					// flushed.
					PerformOutput(sb, false);
				}
			}
		}

		public void Output(bool insertBlankLine, ConsoleColor? color, string format, params object[] parameters)
		{
			Output(insertBlankLine, color, String.Format(format, parameters));
		}

		/// <summary>
		/// Uses the current ForegroundColor rather than NormalColor, so the text keeps whatever
		/// colour is already active.
		/// </summary>
		public void OutputDefault(bool insertBlankLine, object obj)
		{
			Output(insertBlankLine, ForegroundColor, obj);
		}

		public void OutputDefault(bool insertBlankLine, string str)
		{
			Output(insertBlankLine, ForegroundColor, str);
		}

		public void OutputDefault(bool insertBlankLine, string format, params object[] parameters)
		{
			Output(insertBlankLine, ForegroundColor, String.Format(format, parameters));
		}

		/// <summary>
		/// Colour properties that are null fall back to NormalColor inside the core Output method.
		/// </summary>
		public void OutputIntensive(bool insertBlankLine, object obj)
		{
			Output(insertBlankLine, IntensiveColor, obj);
		}

		public void OutputIntensive(bool insertBlankLine, string str)
		{
			Output(insertBlankLine, IntensiveColor, str);
		}

		public void OutputIntensive(bool insertBlankLine, string format, params object[] parameters)
		{
			Output(insertBlankLine, IntensiveColor, format, parameters);
		}

		public void OutputFaint(bool insertBlankLine, object obj)
		{
			Output(insertBlankLine, FaintColor, obj);
		}

		public void OutputFaint(bool insertBlankLine, string str)
		{
			Output(insertBlankLine, FaintColor, str);
		}

		public void OutputFaint(bool insertBlankLine, string format, params object[] parameters)
		{
			Output(insertBlankLine, FaintColor, format, parameters);
		}

		public void OutputExpressive(bool insertBlankLine, object obj)
		{
			Output(insertBlankLine, ExpressiveColor, obj);
		}

		public void OutputExpressive(bool insertBlankLine, string str)
		{
			Output(insertBlankLine, ExpressiveColor, str);
		}

		public void OutputExpressive(bool insertBlankLine, string format, params object[] parameters)
		{
			Output(insertBlankLine, ExpressiveColor, format, parameters);
		}

		public void OutputImportant(bool insertBlankLine, object obj)
		{
			Output(insertBlankLine, ImportantColor, obj);
		}

		public void OutputImportant(bool insertBlankLine, string str)
		{
			Output(insertBlankLine, ImportantColor, str);
		}

		public void OutputImportant(bool insertBlankLine, string format, params object[] parameters)
		{
			Output(insertBlankLine, ImportantColor, format, parameters);
		}

		public void OutputExclamation(bool insertBlankLine, object obj)
		{
			Output(insertBlankLine, ExclamationColor, obj);
		}

		public void OutputExclamation(bool insertBlankLine, string str)
		{
			Output(insertBlankLine, ExclamationColor, str);
		}

		public void OutputExclamation(bool insertBlankLine, string format, params object[] parameters)
		{
			Output(insertBlankLine, ExclamationColor, format, parameters);
		}

		public void OutputInformation(bool insertBlankLine, object obj)
		{
			Output(insertBlankLine, InformationColor, obj);
		}

		public void OutputInformation(bool insertBlankLine, string str)
		{
			Output(insertBlankLine, InformationColor, str);
		}

		public void OutputInformation(bool insertBlankLine, string format, params object[] parameters)
		{
			Output(insertBlankLine, InformationColor, format, parameters);
		}

		public void OutputWarning(bool insertBlankLine, object obj)
		{
			Output(insertBlankLine, WarningColor, obj);
		}

		public void OutputWarning(bool insertBlankLine, string str)
		{
			Output(insertBlankLine, WarningColor, str);
		}

		public void OutputWarning(bool insertBlankLine, string format, params object[] parameters)
		{
			Output(insertBlankLine, WarningColor, format, parameters);
		}

		/// <summary>
		/// Cancellation settings are guarded by _CancellationSyncObject_, separate from the
		/// instance lock, so they can be read or changed while an input wait holds
		/// _InstanceSyncRoot_.
		/// </summary>
		public string CancellationFormatString {
			get {
				lock (_CancellationSyncObject_)
					return _CancellationFormatString_;
			}
			set {
				HArgChecking.VerifyNotNull(value);
				lock (_CancellationSyncObject_)
					_CancellationFormatString_ = value;
			}
		}

		public ConsoleColor? CancellationColor {
			get {
				lock (_CancellationSyncObject_)
					return _CancellationColor_;
			}
			set {
				lock (_CancellationSyncObject_)
					_CancellationColor_ = value;
			}
		}

		public int CancellationBeepFrequency {
			get {
				lock (_CancellationSyncObject_)
					return _CancellationBeepFrequency_;
			}
			set {
				// The value is checked by HBeeper before the lock is taken, so a rejected value
				// leaves the stored frequency unchanged.
				HBeeper.VerifyFrequency(value);
				lock (_CancellationSyncObject_)
					_CancellationBeepFrequency_ = value;
			}
		}

		public int CancellationBeepDuration {
			get {
				lock (_CancellationSyncObject_)
					return _CancellationBeepDuration_;
			}
			set {
				HBeeper.VerifyDuration(value);
				lock (_CancellationSyncObject_)
					_CancellationBeepDuration_ = value;
			}
		}

		[DefaultValue(false)]
		public bool ExactDisplaying {
			get {
				lock (_InstanceSyncRoot_)
					return _ExactDisplaying_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_ExactDisplaying_ = value;
			}
		}

		[DefaultValue(false)]
		public bool UsePendingNewLine {
			get {
				lock (_InstanceSyncRoot_)
					return _UsePendingNewLine_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_UsePendingNewLine_ = value;
			}
		}

		[DefaultValue(true)]
		public bool AutoFlushTextWriter {
			get {
				lock (_InstanceSyncRoot_)
					return _AutoFlushTextWriter_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_AutoFlushTextWriter_ = value;
			}
		}

		/// <summary>
		/// CorrectProperties overwrites this in text-writer mode during construction.
		/// CharToPrintable uses it in place of '•' in other modes.
		/// </summary>
		public char BulletChar {
			get {
				lock (_InstanceSyncRoot_)
					return _BulletChar_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_BulletChar_ = value;
			}
		}

		public char DashChar {
			get {
				lock (_InstanceSyncRoot_)
					return _DashChar_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_DashChar_ = value;
			}
		}

		/// <summary>
		/// Written in place of every character that IsCharPrintable rejects, unless ExactDisplaying
		/// is set.
		/// </summary>
		public char NonDisplayableSubstChar {
			get {
				lock (_InstanceSyncRoot_)
					return _NonDisplayableSubstChar_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_NonDisplayableSubstChar_ = value;
			}
		}

		public char InformationCaptionChar {
			get {
				lock (_InstanceSyncRoot_)
					return _InformationCaptionChar_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_InformationCaptionChar_ = value;
			}
		}

		public char ArrowedCaptionDashChar {
			get {
				lock (_InstanceSyncRoot_)
					return _ArrowedCaptionDashChar_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_ArrowedCaptionDashChar_ = value;
			}
		}

		public char ArrowedCaptionPointerChar {
			get {
				lock (_InstanceSyncRoot_)
					return _ArrowedCaptionPointerChar_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_ArrowedCaptionPointerChar_ = value;
			}
		}

		public char DialogCaptionChar {
			get {
				lock (_InstanceSyncRoot_)
					return _DialogCaptionChar_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_DialogCaptionChar_ = value;
			}
		}

		public char ListItemBulletChar {
			get {
				lock (_InstanceSyncRoot_)
					return _ListItemBulletChar_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_ListItemBulletChar_ = value;
			}
		}

		public char ListItemDashChar {
			get {
				lock (_InstanceSyncRoot_)
					return _ListItemDashChar_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_ListItemDashChar_ = value;
			}
		}

		/// <summary>
		/// Like BulletChar, this is overwritten by CorrectProperties in text-writer mode.
		/// </summary>
		public char HeaderFooterChar {
			get {
				lock (_InstanceSyncRoot_)
					return _HeaderFooterChar_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_HeaderFooterChar_ = value;
			}
		}

		public char ShallowHeaderFooterChar {
			get {
				lock (_InstanceSyncRoot_)
					return _ShallowHeaderFooterChar_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_ShallowHeaderFooterChar_ = value;
			}
		}

		public char TitleHeaderFooterChar {
			get {
				lock (_InstanceSyncRoot_)
					return _TitleHeaderFooterChar_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_TitleHeaderFooterChar_ = value;
			}
		}

		public char SplitterChar {
			get {
				lock (_InstanceSyncRoot_)
					return _SplitterChar_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_SplitterChar_ = value;
			}
		}

		public char DoubleSplitterChar {
			get {
				lock (_InstanceSyncRoot_)
					return _DoubleSplitterChar_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_DoubleSplitterChar_ = value;
			}
		}

		public char ShallowSplitterChar {
			get {
				lock (_InstanceSyncRoot_)
					return _ShallowSplitterChar_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_ShallowSplitterChar_ = value;
			}
		}

		public char ShallowDoubleSplitterChar {
			get {
				lock (_InstanceSyncRoot_)
					return _ShallowDoubleSplitterChar_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_ShallowDoubleSplitterChar_ = value;
			}
		}

		public char InputArrowDashChar {
			get {
				lock (_InstanceSyncRoot_)
					return _InputArrowDashChar_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_InputArrowDashChar_ = value;
			}
		}

		public char InputArrowPointerChar {
			get {
				lock (_InstanceSyncRoot_)
					return _InputArrowPointerChar_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_InputArrowPointerChar_ = value;
			}
		}

		public char InputPasswordChar {
			get {
				lock (_InstanceSyncRoot_)
					return _InputPasswordChar_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_InputPasswordChar_ = value;
			}
		}

		/// <summary>
		/// The fallback colour for every Output call whose colour is null; leaving both this and
		/// the call's colour null makes Output throw.
		/// </summary>
		public ConsoleColor? NormalColor {
			get {
				lock (_InstanceSyncRoot_)
					return _NormalColor_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_NormalColor_ = value;
			}
		}

		public ConsoleColor? FaintColor {
			get {
				lock (_InstanceSyncRoot_)
					return _FaintColor_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_FaintColor_ = value;
			}
		}

		public ConsoleColor? IntensiveColor {
			get {
				lock (_InstanceSyncRoot_)
					return _IntensiveColor_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_IntensiveColor_ = value;
			}
		}

		public ConsoleColor? ImportantColor {
			get {
				lock (_InstanceSyncRoot_)
					return _ImportantColor_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_ImportantColor_ = value;
			}
		}

		public ConsoleColor? ExpressiveColor {
			get {
				lock (_InstanceSyncRoot_)
					return _ExpressiveColor_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_ExpressiveColor_ = value;
			}
		}

		public ConsoleColor? ExclamationColor {
			get {
				lock (_InstanceSyncRoot_)
					return _ExclamationColor_;
			}
			set {
				lock (_InstanceSyncRoot_)
					_ExclamationColor_ = value;
			}
		}
	}
}
