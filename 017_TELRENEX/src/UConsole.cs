/*
 * Each method hands its arguments straight to the same-named BRATADEXBase.UConsole method and adds
 * no formatting, filtering or checks. Null messages, bad format strings and the output target all
 * behave as that class decides.
 */
using System;

namespace TELRENEX;

/// <summary>
/// Thin pass-through to BRATADEXBase.UConsole so callers in this namespace need not reference it
/// directly; every method keeps the same arguments.
/// </summary>
public static class UConsole
{
  public static void Print(string message)
  {
    BRATADEXBase.UConsole.Print(message);
  }

  /// <summary>
  /// The parameters array is forwarded as the array itself. A call with no extra values passes an
  /// empty array, not null.
  /// </summary>
  public static void Print(string messageFmt, params object[] parameters)
  {
    BRATADEXBase.UConsole.Print(messageFmt, parameters);
  }

  public static void PrintError(string message)
  {
    BRATADEXBase.UConsole.PrintError(message);
  }

  public static void PrintError(string messageFmt, params object[] parameters)
  {
    BRATADEXBase.UConsole.PrintError(messageFmt, parameters);
  }

  public static void PrintError(Exception error)
  {
    BRATADEXBase.UConsole.PrintError(error);
  }

  public static void PrintError(string captionLine, Exception error)
  {
    BRATADEXBase.UConsole.PrintError(captionLine, error);
  }

  public static void PrintOperation(string message)
  {
    BRATADEXBase.UConsole.PrintOperation(message);
  }

  public static void PrintOperation(string messageFmt, params object[] parameters)
  {
    BRATADEXBase.UConsole.PrintOperation(messageFmt, parameters);
  }
}
