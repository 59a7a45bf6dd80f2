/*
 * Reads a line of text from the console in place and supplies the prompt and message helpers
 * around it. InputStringModify prints an optional aligned caption and then, under the instance
 * lock, runs StringInputRoutine with the input colours passed to HConsoleColorRetention. The
 * routine echoes the initial text, then loops over keys from ReadInputKey, editing a StringBuilder
 * and the screen together until the input is accepted or cancelled. Each rejected key plays the
 * disabled sound. The prompt overloads all reduce to OutputArrowAlignedCaption, and the message
 * properties prefer resource strings over built-in English or Russian text.
 */
using System;
using System.Text;
using System.Reflection;

namespace CommonHelpers
{
///////////////////////////////////////////////////////////////////////////////
//
// Public members
//


public partial class HConsole
{
  enum HeaderFooterType
  {
    Normal,
    Shallow,
    Title
  }

  enum InputKey
  {
    Other,
    NullChar,
    PrintableChar,
    Backspace,
    ClearInput,
    AcceptInput,
    CancelInput
  }
}

//
///////////////////////////////////////////////////////////////////////////////
//
// Public partial members
//


public partial class HConsole
{
  //
  // Input methods
  //

  public bool InputStringModify( [HOptional] string caption, System.ConsoleColor? captionColor, [HOptional] int maxCaptionLength,
    [HOptional] ref string inputString, System.ConsoleColor? foregroundColor, System.ConsoleColor? backgroundColor,
    HConsoleInputOptions options, [HOptional] HValidateConsoleInputCallback validationCallback )
  {
    // Rejects the call unless the console is in native visual mode, before anything is printed or
    // locked.
    VerifyInNativeVisualMode();

    if (caption != null)
    {
      // The caption is written before the lock is taken, using InputCaptionColor when no colour is
      // given.
      OutputArrowAlignedInputPrompt( caption, captionColor ?? InputCaptionColor, maxCaptionLength );
    }

    lock (_InstanceSyncRoot_)
    {
      foregroundColor = foregroundColor ?? InputForegroundColor;
      backgroundColor = backgroundColor ?? InputBackgroundColor;

      bool accepted = false;

      try
      {
        // The retention object is handed to the routine so that backspace and clear can erase with
        // its PreviousBackgroundColor.
        using (HConsoleColorRetention colorRetention = new HConsoleColorRetention( this, foregroundColor, backgroundColor ))
        {
          string newValue = StringInputRoutine( colorRetention, inputString, options, validationCallback );

          // A null result means the input was cancelled; the caller's inputString is then left
          // unchanged and false is returned.
          if (newValue != null)
          {
            inputString = newValue;
            accepted = true;
          }
        }
      }
      catch (HAbortConsoleInputException)
      {
        // Print runs on the abort path before rethrowing, just as it does after normal completion.
        Print();
        throw;
      }

      Print();

      return accepted;
    }
  }

  private string StringInputRoutine( HConsoleColorRetention colorRetention, [HOptional] string initialString,
    HConsoleInputOptions options, [HOptional] HValidateConsoleInputCallback validationCallback )
  {
    FlushPendingNewLine();

    if (System.Console.CursorLeft >= (System.Console.WindowWidth - 1))
      Print(); // for consistent behavior in all conditions

    int inputStartingLeft = System.Console.CursorLeft;
    // The input may not go past the last column. With a width of 80 and a start column of 20,
    // inputMaxRight is 79 and at most 59 characters fit.
    int inputMaxRight = System.Console.WindowWidth - 1;
    StringBuilder stringBuilder = new StringBuilder();
    int maxAcceptableLength = HArith.ConfinePositiveOrZero( inputMaxRight - inputStartingLeft );

    if (initialString != null)
    {
      // The initial text is cut to the fitting length and passed through StringToPrintable. The
      // buffer holds the converted text, so the result can differ from the caller's original
      // string.
      string outputStr = StringToPrintable( initialString.Substring( 0, Math.Min( initialString.Length, maxAcceptableLength ) ) );
      stringBuilder.Append( outputStr );

      // With PasswordMasking, only InputPasswordChar is echoed, one for each buffered character.
      OutputDefault( (options & HConsoleInputOptions.PasswordMasking) == 0 ? outputStr : new string( InputPasswordChar, outputStr.Length ) );
    }

    ResetInput();

    for (;;)
    {
      char keyChar;
      InputKey inputKey = ReadInputKey( out keyChar );

      int curLeft = System.Console.CursorLeft;

      // If the real cursor column no longer matches the tracked CursorLeft_Calculated, editing
      // keys are refused as Other. Null chars and cancel are still honoured.
      if (curLeft != CursorLeft_Calculated && !HOps.IsOneOf( inputKey, InputKey.NullChar, InputKey.CancelInput ))
        inputKey = InputKey.Other;

      switch (inputKey)
      {
      case InputKey.PrintableChar:

        // A printable key is refused once the buffer reaches the fitting length or the cursor
        // reaches the last column.
        if (stringBuilder.Length != maxAcceptableLength && curLeft < inputMaxRight)
        {
          OutputDefault( (object)((options & HConsoleInputOptions.PasswordMasking) != 0 ? InputPasswordChar : keyChar) );
          stringBuilder.Append( keyChar );
          continue;
        }

        break;

      // Keys with no character are skipped silently, without the disabled sound.
      case InputKey.NullChar: continue;

      case InputKey.Backspace:
        {
          // Erasing moves back one column, writes a space in the background colour from before
          // input began, and moves back again. The tracked column then stays in step with the real
          // one.
          int curCursorLeft = curLeft;

          if (stringBuilder.Length != 0 && curCursorLeft > inputStartingLeft)
          {
            SetCursorLeftAndCalculated( curCursorLeft - 1 );

            using (new HConsoleColorRetention( this, null, colorRetention.PreviousBackgroundColor ))
              OutputDefault( " " );

            SetCursorLeftAndCalculated( curCursorLeft - 1 );

            HStringBuilder.RemoveLastChar( stringBuilder );
            continue;
          }
        }

        break;

      case InputKey.ClearInput:
        {
          int curCursorLeft = curLeft;

          // Ctrl+Backspace blanks everything from the start column up to the cursor. For example,
          // with a start of 20 and a cursor at 25, it writes five spaces and returns to 20.
          if (stringBuilder.Length != 0 && curCursorLeft > inputStartingLeft)
          {
            SetCursorLeftAndCalculated( inputStartingLeft );

            using (new HConsoleColorRetention( this, null, colorRetention.PreviousBackgroundColor ))
              OutputDefault( new string( ' ', curCursorLeft - inputStartingLeft ) );

            SetCursorLeftAndCalculated( inputStartingLeft );

            stringBuilder.Length = 0;
            continue;
          }
        }

        break;

      case InputKey.AcceptInput:
        {
          string curString = stringBuilder.ToString();

          // Enter is accepted only if RequireNonEmpty is off or the buffer has text, and the
          // validation callback, when given, returns true.
          if ((options & HConsoleInputOptions.RequireNonEmpty) == 0 || stringBuilder.Length != 0)
          {
            if (validationCallback == null || validationCallback( curString ))
            {
              if ((options & HConsoleInputOptions.Confirm) != 0) HSound.Play( HSounds.Confirmation );
              return curString;
            }
          }
        }

        break;

      case InputKey.CancelInput:
        // Escape returns null unless DisallowCancellation is set, in which case it falls through
        // to the disabled sound.
        if ((options & HConsoleInputOptions.DisallowCancellation) == 0)
          return null;

        break;
      }

      // Every case that breaks instead of continuing or returning ends here as a rejected key.
      PlayDisabledSound();
      ResetInput();
    }
  }

  /// <summary>
  /// Maps a key press to an InputKey. Backspace, Ctrl+Backspace, Enter and Escape are special only
  /// with these exact modifiers. Any other combination falls through to the character checks, and
  /// printableChar is set only for PrintableChar.
  /// </summary>
  private InputKey ReadInputKey( out char printableChar )
  {
    // The key is read without echo; all screen output is done by StringInputRoutine.
    System.ConsoleKeyInfo keyInfo = System.Console.ReadKey( true );
    System.ConsoleModifiers modifiers = keyInfo.Modifiers;

    printableChar = '\0';

    switch (keyInfo.Key)
    {
    case System.ConsoleKey.Backspace:

      if (modifiers == 0) return InputKey.Backspace;
      if (modifiers == System.ConsoleModifiers.Control) return InputKey.ClearInput;

      break;

    case System.ConsoleKey.Enter:

      if (modifiers == 0) return InputKey.AcceptInput;

      break;

    case System.ConsoleKey.Escape:

      if (modifiers == 0) return InputKey.CancelInput;

      break;
    }

    char keyChar = keyInfo.KeyChar;

    if (keyChar == '\0')
      return InputKey.NullChar;

    // On runtime versions below 4, the two bytes of KeyChar are decoded with the console input
    // encoding and the first char is taken. A decoding failure makes the key Other.
    if (System.Environment.Version.Major < 4)
    {
      try
      {
        keyChar = System.Console.InputEncoding.GetString( BitConverter.GetBytes( keyChar ) )[0];
      }
      catch (System.Text.DecoderFallbackException)
      {
        return InputKey.Other;
      }
    }

    if (IsCharPrintable( keyChar, false ))
    {
      printableChar = keyChar;
      return InputKey.PrintableChar;
    }
    else
      return InputKey.Other;
  }

  // input prompt alignment
  public void OutputArrowAlignedInputPrompt( [HOptional] string caption, [HOptional] int maxCaptionLength )
  {
    OutputArrowAlignedInputPrompt( caption, null, maxCaptionLength );
  }

  /// <summary>
  /// The alignment overloads all end in the six-argument version.
  /// </summary>
  public void OutputArrowAlignedInputPrompt( [HOptional] string caption, System.ConsoleColor? captionColor, int maxCaptionLength )
  {
    OutputArrowAlignedInputPrompt( caption, captionColor, maxCaptionLength, null, null, null );
  }

  public void OutputArrowAlignedInputPrompt( [HOptional] string caption, [HOptional] int maxCaptionLength, char? dashChar )
  {
    OutputArrowAlignedInputPrompt( caption, maxCaptionLength, dashChar, null );
  }

  public void OutputArrowAlignedInputPrompt( [HOptional] string caption, [HOptional] int maxCaptionLength, char? dashChar, char? pointerChar )
  {
    OutputArrowAlignedInputPrompt( caption, null, maxCaptionLength, dashChar, pointerChar, null );
  }

  public void OutputArrowAlignedInputPrompt( [HOptional] string caption, System.ConsoleColor? captionColor, int maxCaptionLength,
    char? dashChar )
  {
    OutputArrowAlignedInputPrompt( caption, captionColor, maxCaptionLength, dashChar, null );
  }

  public void OutputArrowAlignedInputPrompt( [HOptional] string caption, System.ConsoleColor? captionColor, int maxCaptionLength,
    char? dashChar, char? pointerChar )
  {
    OutputArrowAlignedInputPrompt( caption, captionColor, maxCaptionLength, dashChar, pointerChar, null );
  }

  public void OutputArrowAlignedInputPrompt( [HOptional] string caption, System.ConsoleColor? captionColor, [HOptional] int maxCaptionLength,
    char? dashChar, char? pointerChar, System.ConsoleColor? arrowColor )
  {
    // Null colours and arrow characters are replaced here with the Input* defaults before the
    // caption is drawn.
    OutputArrowAlignedCaption( caption, captionColor ?? InputCaptionColor, maxCaptionLength,
      dashChar ?? InputArrowDashChar, pointerChar ?? InputArrowPointerChar, arrowColor ?? InputArrowColor );
  }

  // arrowed input prompt
  public void OutputArrowedInputPrompt( [HOptional] string caption )
  {
    OutputArrowedInputPrompt( caption, null, null, null, null );
  }

  public void OutputArrowedInputPrompt( string caption, System.ConsoleColor? captionColor )
  {
    OutputArrowedInputPrompt( caption, captionColor, null, null, null );
  }

  public void OutputArrowedInputPrompt( string caption, char? dashChar )
  {
    OutputArrowedInputPrompt( caption, dashChar, null );
  }

  public void OutputArrowedInputPrompt( string caption, char? dashChar, char? pointerChar )
  {
    OutputArrowedInputPrompt( caption, null, dashChar, pointerChar, null );
  }

  public void OutputArrowedInputPrompt( string caption, System.ConsoleColor? captionColor, char? dashChar )
  {
    OutputArrowedInputPrompt( caption, captionColor, dashChar, null );
  }

  public void OutputArrowedInputPrompt( string caption, System.ConsoleColor? captionColor,
    char? dashChar, char? pointerChar )
  {
    OutputArrowedInputPrompt( caption, captionColor, dashChar, pointerChar, null );
  }

  public void OutputArrowedInputPrompt( [HOptional] string caption, System.ConsoleColor? captionColor,
    char? dashChar, char? pointerChar, System.ConsoleColor? arrowColor )
  {
    // Passes a maximum caption length of 0 and forwards nulls unchanged, without the default
    // substitution done by the aligned version.
    OutputArrowAlignedCaption( caption, captionColor, 0, dashChar, pointerChar, arrowColor );
  }

  // arrow
  public void OutputInputArrow()
  {
    OutputInputArrow( null );
  }

  public void OutputInputArrow( char? dashChar )
  {
    OutputInputArrow( dashChar, null );
  }

  public void OutputInputArrow( char? dashChar, char? pointerChar )
  {
    OutputInputArrow( dashChar, pointerChar, null );
  }

  public void OutputInputArrow( char? dashChar, char? pointerChar, System.ConsoleColor? arrowColor )
  {
    // Draws the arrow alone: a null caption and length 0, routed through the aligned version so
    // that the default characters and colour apply.
    OutputArrowAlignedInputPrompt( null, null, 0, dashChar, pointerChar, arrowColor );
  }

  //
  // Programmatic UI messages
  //

  public string CancellationMessage
  {
    get
    {
      // The resource string is looked up by the current accessor method; only if it is missing is
      // the built-in text chosen from UILanguage.
      string sugg = HCommonHlpResources.TryGetString( MethodBase.GetCurrentMethod() );
      if (sugg != null) return sugg;

      switch (HInCodeSupportedLanguageSelector.UILanguage)
      {
      case HInCodeSupportedLanguage.English: return "Termination by <Ctrl+Break>";
      case HInCodeSupportedLanguage.Russian: return "Прерывание по <Ctrl+Break>";

      // Any UI language other than English or Russian reaches the dead-branch assertion.
      default: throw HAssertionFailure.DEAD_BRANCH();
      }
    }
  }

  public string ExitionDialogPromptMessage
  {
    get
    {
      string sugg = HCommonHlpResources.TryGetString( MethodBase.GetCurrentMethod() );

      if (sugg == null)
      {
        switch (HInCodeSupportedLanguageSelector.UILanguage)
        {
        case HInCodeSupportedLanguage.English: sugg = "Press {0} or {1} to exit"; break;
        case HInCodeSupportedLanguage.Russian: sugg = "Для выхода нажмите {0} либо {1}"; break;

        default: throw HAssertionFailure.DEAD_BRANCH();
        }
      }

      // Resource strings are formatted too, so they must take {0} and {1} for the names of the
      // Enter and Escape keys.
      return string.Format( sugg, KeyToString( ConsoleKey.Enter ), KeyToString( ConsoleKey.Escape ) );
    }
  }

  public string ContinuationDialogPromptMessage
  {
    get
    {
      string sugg = HCommonHlpResources.TryGetString( MethodBase.GetCurrentMethod() );

      if (sugg == null)
      {
        switch (HInCodeSupportedLanguageSelector.UILanguage)
        {
        case HInCodeSupportedLanguage.English: sugg = "Press {0} or {1} to continue"; break;
        case HInCodeSupportedLanguage.Russian: sugg = "Для продолжения нажмите {0} либо {1}"; break;

        default: throw HAssertionFailure.DEAD_BRANCH();
        }
      }

      return string.Format( sugg, KeyToString( ConsoleKey.Enter ), KeyToString( ConsoleKey.Escape ) );
    }
  }

  public string ConfirmationDialogActionText_Confirm
  {
    get
    {
      string sugg = HCommonHlpResources.TryGetString( MethodBase.GetCurrentMethod() );
      if (sugg != null) return sugg;

      switch (HInCodeSupportedLanguageSelector.UILanguage)
      {
      case HInCodeSupportedLanguage.English: return "Yes (confirm)";
      case HInCodeSupportedLanguage.Russian: return "Да (подтверждение)";

      default: throw HAssertionFailure.DEAD_BRANCH();
      }
    }
  }

  public string ConfirmationDialogActionText_Cancel
  {
    get
    {
      string sugg = HCommonHlpResources.TryGetString( MethodBase.GetCurrentMethod() );
      if (sugg != null) return sugg;

      switch (HInCodeSupportedLanguageSelector.UILanguage)
      {
      case HInCodeSupportedLanguage.English: return "No (cancel)";
      case HInCodeSupportedLanguage.Russian: return "Нет (отмена)";

      default: throw HAssertionFailure.DEAD_BRANCH();
      }
    }
  }
}

//
///////////////////////////////////////////////////////////////////////////////
}
