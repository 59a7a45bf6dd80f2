using Microsoft.AspNetCore.Components;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;

using CommonHelpers.WASM;

//
// TELRENEX.UConsole is a static utility class that
// provides methods to
// write messages to the debug console.
//

#pragma warning disable SA1009 // Closing parenthesis must not be preceded by a space
#pragma warning disable SA1210 // Using directives must be ordered alphabetically by namespace

namespace TELRENEX
{
  /// <summary>
  /// Class UConsole is a static utility class with debug methods.
  /// </summary>
  public static class UConsole
  {
    /// <summary>
    /// Writes the provided message to the debug console.
    /// </summary>
    public static void Print(string message) => Console.WriteLine(HString.ToWebText(message));

    /// <summary>
    /// Writes the provided format string with parameters to the debug console.
    /// </summary>
    public static void Print(string messageFmt, params object[] parameters) =>
      Print(HString.FormatAsText(messageFmt, parameters));

    /// <summary>
    /// Writes the provided error message to the debug console.
    /// </summary>
    public static void PrintError(string message) => UJS.Invoke("Console_PrintError", HString.ToWebText(message));

    /// <summary>
    /// Writes the provided error format string with parameters to the debug console.
    /// </summary>
    public static void PrintError(string messageFmt, params object[] parameters) =>
        PrintError(HString.FormatAsText(messageFmt, parameters));

    /// <summary>
    /// Writes the provided error string to the debug console.
    /// </summary>
    public static void PrintError(Exception error) => PrintError(captionLine: null, error);

    /// <summary>
    /// Writes the provided error and a detailed caption string to the debug console.
    /// </summary>
    public static void PrintError(string captionLine, Exception error)
    {
      // The caption, when given, goes on its own line above the exception text, so both reach the
      // console as one error entry.
      StringBuilder  txtBuf = new();

      // A null caption adds nothing, so the output starts directly with the exception chain; an
      // empty caption still adds a blank first line.
      if (captionLine is not null)
        txtBuf.AppendLine(captionLine);

      // The chained message is appended without a trailing newline, so the error entry ends with
      // the last exception text.
      txtBuf.Append(HException.ComposeChainedMessage(error));

      // This goes through the page's error function rather than Console.WriteLine, so the text is
      // logged as an error, not as plain output.
      PrintError(txtBuf.ToString());
    }

    /// <summary> 
    /// Writes a message to the debug console indicating that an operation is currently in progress.
    /// </summary>
    public static void PrintOperation(string message) => Console.WriteLine("* {0} ...", HString.ToWebText(message));

    /// <summary> 
    /// Writes a format message with parameters to the debug console indicating that an operation is currently in progress.
    /// </summary>
    public static void PrintOperation(string messageFmt, params object[] parameters) =>
      PrintOperation(HString.FormatAsText(messageFmt, parameters));

  } // UConsole
} // namespace
