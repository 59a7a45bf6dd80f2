/*
 * Mirrors UConsole but forwards to BRATADEXBase.UDebugConsole. Every method carries
 * Conditional("DEBUG"), so in builds without the DEBUG symbol the compiler removes each call,
 * including the evaluation of its arguments.
 */
using System;
using System.Diagnostics;

namespace TELRENEX;

public static class UDebugConsole
{
  /// <summary>
  /// Conditional methods must return void. Any side effect placed in an argument expression, such
  /// as building the message string, runs only in DEBUG builds.
  /// </summary>
  [Conditional("DEBUG")]
  public static void Print(string message)
  {
    BRATADEXBase.UDebugConsole.Print(message);
  }

  [Conditional("DEBUG")]
  public static void Print(string messageFmt, params object[] parameters)
  {
    BRATADEXBase.UDebugConsole.Print(messageFmt, parameters);
  }

  [Conditional("DEBUG")]
  public static void PrintError(string message)
  {
    BRATADEXBase.UDebugConsole.PrintError(message);
  }

  [Conditional("DEBUG")]
  public static void PrintError(string messageFmt, params object[] parameters)
  {
    BRATADEXBase.UDebugConsole.PrintError(messageFmt, parameters);
  }

  [Conditional("DEBUG")]
  public static void PrintError(Exception error)
  {
    BRATADEXBase.UDebugConsole.PrintError(error);
  }

  [Conditional("DEBUG")]
  public static void PrintError(string captionLine, Exception error)
  {
    BRATADEXBase.UDebugConsole.PrintError(captionLine, error);
  }

  [Conditional("DEBUG")]
  public static void PrintOperation(string message)
  {
    BRATADEXBase.UDebugConsole.PrintOperation(message);
  }

  [Conditional("DEBUG")]
  public static void PrintOperation(string messageFmt, params object[] parameters)
  {
    BRATADEXBase.UDebugConsole.PrintOperation(messageFmt, parameters);
  }
}
