/*
 * Checks and expands environment-variable references in one line of text in a single character
 * scan. Instance fields hold the scan state: position, the start of the open reference and its
 * kind. %NAME% references, when enabled, must name a defined, non-empty variable and are copied
 * unchanged. $(NAME) references, when enabled, are replaced by their values. Errors report a
 * 1-based position offset by StartingPosInLine and leave ProcessVariables as operation-failed
 * exceptions. ProcessVariables resets the state on each call, so one instance can process lines
 * one after another.
 */
using System;
using System.Text;


namespace CommonHelpers
{
  //===========================================================================
  [Flags]
  public enum HLnkConverterTxtFlags
  {
    None                       = 0,
    /// <summary>
    /// Turns on checking of %NAME%: each reference must name a defined, non-empty variable, and the
    /// text is copied to the output unchanged.
    /// </summary>
    CheckVariables             = 1,
    /// <summary>
    /// Replaces each $(NAME) reference, markers included, with the variable's value.
    /// </summary>
    ExpandDollarVariables      = 2,
    /// <summary>
    /// Lets an undefined or empty $(NAME) expand to nothing instead of failing; %NAME% references
    /// still fail.
    /// </summary>
    UndefinedDollarVarsAsEmpty = 4,
  } // End of enum HLnkConverterTxtFlags


  //===========================================================================
  internal class LnkVariableProcessor
  {
    // ************************** External Access ****************************
    public LnkVariableProcessor(HLnkConverterSettings settings)
    {
      HArgChecking.VerifyNotNull(settings);
      // The flags are read from the settings on each test rather than copied here.
      ConverterSettings = settings;
    } // End of LnkVariableProcessor.LnkVariableProcessor

    public String ProcessVariables(String source, Int32 startingPosInLine)
    {
      // Calls on one instance must not overlap, because Output and VarNameBuilder are shared
      // fields.
      HArgChecking.VerifyNotNull(source);
      _Source_            = source;
      _StartingPosInLine_ = startingPosInLine;
      _Pos_               = 0;
      _VariablePos_       = -1;
      Output.Clear();
      // Clear comes first because StringBuilder.Capacity cannot be set below the current Length;
      // the capacity is only a starting size and grows when values lengthen the text.
      Output.Capacity = source.Length;
      try
      {
        Scan();
      }
      catch ( VariableProcessingException error )
      {
        // Only errors raised by this scan are wrapped here; any other exception passes through as
        // thrown.
        throw HOpFailedExceptionCreator.Create(error);
      }
      return Output.ToString();
    } // End of LnkVariableProcessor.ProcessVariables

    // ************************* Interior Surface ****************************
    private Boolean CheckVariables
    {
      get { return HFlags.Check(ConverterSettings.TxtFlags, HLnkConverterTxtFlags.CheckVariables); }
    }

    private Boolean ExpandDollarVariables
    {
      get { return HFlags.Check(ConverterSettings.TxtFlags, HLnkConverterTxtFlags.ExpandDollarVariables); }
    }

    private Boolean UndefinedDollarVarsAsEmpty
    {
      get { return HFlags.Check(ConverterSettings.TxtFlags, HLnkConverterTxtFlags.UndefinedDollarVarsAsEmpty); }
    }

    private String Source
    {
      get { return _Source_; }
    }

    private Int32 StartingPosInLine
    {
      get { return _StartingPosInLine_; }
    }

    private Int32 Pos
    {
      get { return _Pos_; }
    }

    private Char CurrentChar
    {
      get
      {
        // Reading past the end throws InvalidOperationException instead of an index error.
        VerifyNotEndOfSource();
        return Source[Pos];
      }
    }

    private Boolean EndOfSource
    {
      get { return Pos >= Source.Length; }
    }

    private Boolean NextCharIsDVOpeningBraket
    {
      get
      {
        Int32 nextPos = Pos + 1;
        // Looks one character ahead with its own bounds check, so a '$' at the end of the source
        // stays plain text.
        return nextPos < _Source_.Length && IsDVOpeningBraketCharEx(_Source_[nextPos]);
      }
    }

    private Boolean IsPercentChar
    {
      get { return IsPercentCharEx(CurrentChar); }
    }

    private Boolean IsDollarChar
    {
      get { return IsDollarCharEx(CurrentChar); }
    }

    private Boolean IsDVOpeningBraketChar
    {
      get { return IsDVOpeningBraketCharEx(CurrentChar); }
    }

    private Boolean IsDVClosingBraketChar
    {
      get { return IsDVClosingBraketCharEx(CurrentChar); }
    }

    private Boolean IsPercentVariable
    {
      get { return IsVarOpen && !IsDollarVariable; }
    }

    private Boolean IsDollarVariable
    {
      get { return IsVarOpen && _IsDollarVariable_; }
    }

    private Boolean IsVarOpen
    {
      get { return _VariablePos_ >= 0; }
    }

    private Int32 VariablePos
    {
      get
      {
        VerifyVarOpen();
        return _VariablePos_;
      }
    }

    private void VerifyNotEndOfSource()
    {
      if ( EndOfSource )
        throw new InvalidOperationException();
    } // End of LnkVariableProcessor.VerifyNotEndOfSource

    private void VerifyVarOpen()
    {
      if ( !IsVarOpen )
        throw new InvalidOperationException();
    } // End of LnkVariableProcessor.VerifyVarOpen

    private void Next()
    {
      VerifyNotEndOfSource();
      ++_Pos_;
    } // End of LnkVariableProcessor.Next

    private void OpenVariable(Boolean isDollarVariable = false)
    {
      VarNameBuilder.Clear();
      _VariablePos_      = Pos;
      _IsDollarVariable_ = isDollarVariable;
    } // End of LnkVariableProcessor.OpenVariable

    private void CloseVariable()
    {
      _VariablePos_      = -1;
      _IsDollarVariable_ = false;
    } // End of LnkVariableProcessor.CloseVariable

    private static Boolean IsPercentCharEx(Char ch)
    {
      return ch == PercentVariableChar;
    }

    private static Boolean IsDollarCharEx(Char ch)
    {
      return ch == DollarVariableChar;
    }

    private static Boolean IsDVOpeningBraketCharEx(Char ch)
    {
      return ch == DVOpeningBraketChar;
    }

    private static Boolean IsDVClosingBraketCharEx(Char ch)
    {
      return ch == DVClosingBraketChar;
    }

    private void Scan()
    {
      for ( ; !EndOfSource; Next() )
      {
        Char ch = CurrentChar;
        if ( IsVarOpen )
        {
          // Inside %NAME%, the closing '%' completes the reference; the '%' itself still reaches
          // the output below, so '%PATH%' comes out as '%PATH%'.
          if ( IsPercentVariable && IsPercentChar )
            CompleteVariable();
          else
          {
            // A ')' completes a $(NAME) reference and is not written, like the name characters,
            // because only the value is output.
            if ( IsDollarVariable && IsDVClosingBraketChar )
            {
              CompleteVariable();
              continue;
            } // End if
            ValidateCurrentCharAgainstOpenVarName();
            VarNameBuilder.Append(ch);
          } // End else
        } // End if
        else if ( CheckVariables && IsPercentChar )
          OpenVariable(false);
        else if ( ExpandDollarVariables && IsDollarChar && NextCharIsDVOpeningBraket )
        {
          // Opening also consumes the '(': Next moves onto it here and the loop's Next moves past
          // it, so neither '$' nor '(' is written. Example: '$(X)y' with X set to 1 gives '1y'.
          OpenVariable(true);
          Next();
          continue;
        } // End else if

        // Ordinary characters and the whole text of a %NAME% reference, signs included, are
        // copied; a $(NAME) reference writes nothing until CompleteVariable appends its value.
        if ( !IsDollarVariable )
          Output.Append(ch);
      } // End for

      // A reference still open at the end is unterminated; the error reports Pos, which now equals
      // the source length.
      if ( !IsVarOpen )
        return;
      if ( IsPercentVariable )
        throw CreateExceptionWithPosInfo(HLnkConverter.Verbose.REFERENCE_TO_ENVIRONMENT_VARIABLE_WAS_NOT_TERMINATED_BY_PERCENT_SIGN_0,
                                         PercentVariableChar);
      if ( IsDollarVariable )
        throw CreateExceptionWithPosInfo(HLnkConverter.Verbose.REFERENCE_TO_ENVIRONMENT_VARIABLE_WAS_NOT_TERMINATED_BY_PARENTHESIS_0,
                                         DVClosingBraketChar);
      // Unreachable while a reference is open, since it is either a percent or a dollar reference.
      HAssertion.FAIL();
    } // End of LnkVariableProcessor.Scan

    private void CompleteVariable()
    {
      HAssertion.Verify(IsVarOpen);
      String varName = VarNameBuilder.ToString();
      // '%%' and '$()' give an empty name, reported at the position where the reference opened.
      if ( varName == "" )
        throw CreateExceptionWithPosInfo(VariablePos, 
                IsDollarVariable ? HLnkConverter.Verbose.REFERENCE_TO_EMPTY_NAME_OF_DOLLAR_VARIABLE_OF_ENVIRONMENT_WAS_ENCOUNTERED
                                 : HLnkConverter.Verbose.REFERENCE_TO_EMPTY_NAME_OF_ENVIRONMENT_VARIABLE_WAS_ENCOUNTERED);

      String varValue;
      try
      {
        varValue = Environment.GetEnvironmentVariable(varName);
      }
      catch ( Exception error )
      {
        // A failing lookup is rethrown with the reference's position and the original message.
        throw CreateExceptionWithPosInfo(VariablePos, HLnkConverter.Verbose.CAN_NOT_EXTRACT_VALUE_OF_ENVIRONMENT_VARIABLE_0__1,
                                         varName, error.Message);
      }

      if ( String.IsNullOrEmpty(varValue) )
      {
        // An empty value counts the same as an undefined one; only a $(NAME) reference under
        // UndefinedDollarVarsAsEmpty gets past this check.
        if ( IsDollarVariable && UndefinedDollarVarsAsEmpty )
          varValue = "";
        else
          throw CreateExceptionWithPosInfo(VariablePos, HLnkConverter.Verbose.REFERENCE_TO_UNDETERMINED_OR_EMPTY_VARIABLE_OF_ENVIRONMENT_0,
                                           varName);
      } // End if

      // A percent value is only checked, never written, because its text is already in the output.
      if ( IsDollarVariable )
        Output.Append(varValue);
      CloseVariable();
    } // End of LnkVariableProcessor.CompleteVariable

    private void ValidateCurrentCharAgainstOpenVarName()
    {
      // Inside $(NAME), '%' and '(' are rejected; ')' never reaches this check because Scan
      // completes the reference on it. Percent names accept any character.
      if ( !IsVarOpen )
        return;
      if ( IsDollarVariable )
      {
        if ( IsPercentChar )
          throw CreateExceptionWithPosInfo(HLnkConverter.Verbose.NAME_OF_DOLLAR_VARIABLE_OF_ENVIRONMENT_MUST_NOT_CONTAIN_PERCENT_SIGN_CHARACTERS_0,
                                           PercentVariableChar);
        if ( IsDVOpeningBraketChar || IsDVClosingBraketChar )
          throw CreateExceptionWithPosInfo(HLnkConverter.Verbose.NAME_OF_DOLLAR_VARIABLE_OF_ENVIRONMENT_MUST_NOT_CONTAIN_PARENTHESIS_0_1,
                                           DVOpeningBraketChar, DVClosingBraketChar);
      } // End if
    } // End of LnkVariableProcessor.ValidateCurrentCharAgainstOpenVarName

    private VariableProcessingException CreateExceptionWithPosInfo(String message)
    {
      return CreateExceptionWithPosInfo(Pos, message);
    }

    private VariableProcessingException CreateExceptionWithPosInfo(String messageFmt, params Object[] parameters)
    {
      return CreateExceptionWithPosInfo(Pos, messageFmt, parameters);
    }

    private VariableProcessingException CreateExceptionWithPosInfo(Exception error)
    {
      return CreateExceptionWithPosInfo(Pos, error);
    }

    private VariableProcessingException CreateExceptionWithPosInfo(Int32 position, String message)
    {
      // Positions are 0-based within Source and reported 1-based from the start of the line: with
      // StartingPosInLine 10 and position 3, the text shows 14. The message goes in as an
      // argument, so braces in it are not read as format items.
      return VariableProcessingExceptionCreator.Create("{0}\n({1})", message, 
                String.Format(HLnkConverter.Verbose.POSITION_FROM_BEGINNING_OF_TXT_STRING_0, StartingPosInLine + position + 1));
    }

    private VariableProcessingException CreateExceptionWithPosInfo(Int32 position, String messageFmt, params Object[] parameters)
    {
      HArgChecking.VerifyNotNulls(messageFmt, parameters);
      return CreateExceptionWithPosInfo(position, String.Format(messageFmt, parameters));
    }

    private VariableProcessingException CreateExceptionWithPosInfo(Int32 position, Exception error)
    {
      HArgChecking.VerifyNotNulls(error);
      return CreateExceptionWithPosInfo(position, error.Message);
    }

    // ============================== FIELDS ==============================
    private const Char PercentVariableChar = '%';
    private const Char DollarVariableChar  = '$';
    private const Char DVOpeningBraketChar = '(';
    private const Char DVClosingBraketChar = ')';

    private readonly HLnkConverterSettings ConverterSettings;
    private String  _Source_;
    private Int32   _StartingPosInLine_;
    private Int32   _Pos_;
    /// <summary>
    /// Holds -1 while no reference is open, otherwise the index of the reference's opening '%' or
    /// '$'.
    /// </summary>
    private Int32   _VariablePos_;
    private Boolean _IsDollarVariable_;
    /// <summary>
    /// Both builders are reused across calls and cleared at the start of each use.
    /// </summary>
    private readonly StringBuilder Output         = new StringBuilder();
    private readonly StringBuilder VarNameBuilder = new StringBuilder();

    // ============================ NESTED TYPES ==========================
    private class VariableProcessingException : HException
    {
      public VariableProcessingException(String message) : base(message) { }
    } // End of class VariableProcessingException

    private static class VariableProcessingExceptionCreator
    {
      public static VariableProcessingException Create(String messageFmt, params Object[] parameters)
      {
        HArgChecking.VerifyNotNulls(messageFmt, parameters);
        // Formats the message here, so the exception carries finished text.
        return new VariableProcessingException(String.Format(messageFmt, parameters));
      }

      public static VariableProcessingException Create(Exception error)
      {
        HArgChecking.VerifyNotNulls(error);
        return new VariableProcessingException(HException.GetErrorMessage(error));
      }
    } // End of class VariableProcessingExceptionCreator
  } // End of class LnkVariableProcessor
}
