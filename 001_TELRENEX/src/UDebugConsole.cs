using System;
using System.Diagnostics;

using CommonHelpers.WASM;

//
// TELRENEX.UDebugConsole is a static utility class that provides Debug methods.
//

#pragma warning disable SA1009 // Closing parenthesis must not be preceded by a space
#pragma warning disable SA1210 // Using directives must be ordered alphabetically by namespace

namespace TELRENEX
{
  /// <summary>
  /// Class UDebugConsole is a static utility class with debug methods.
  /// </summary>
  public static class UDebugConsole
  {
    /// <summary>
    /// Writes the provided message to the debug console.
    /// </summary>
    [Conditional("DEBUG")]
    public static void Print(string message) => UConsole.Print(message);

    /// <summary>
    /// Writes the provided format string with parameters to the debug console.
    /// </summary>
    [Conditional("DEBUG")]
    public static void Print(string messageFmt, params object[] parameters) => UConsole.Print(messageFmt, parameters);

    /// <summary>
    /// Writes the provided error message to the debug console.
    /// </summary>
    [Conditional("DEBUG")]
    public static void PrintError(string message) => UConsole.PrintError(message);

    /// <summary>
    /// Writes the provided error format string with parameters to the debug console.
    /// </summary>
    [Conditional("DEBUG")]
    public static void PrintError(string messageFmt, params object[] parameters) =>
      UConsole.PrintError(messageFmt, parameters);

    /// <summary>
    /// Writes the provided error string to the debug console.
    /// </summary>
    [Conditional("DEBUG")]
    public static void PrintError(Exception error) => UConsole.PrintError(error);

    /// <summary>
    /// Writes the provided error and a detailed caption string to the debug console.
    /// </summary>
    [Conditional("DEBUG")]
    public static void PrintError(string captionLine, Exception error) => UConsole.PrintError(captionLine, error);

    /// <summary> 
    /// Writes a message to the debug console indicating that an operation is currently in progress.
    /// </summary>
    [Conditional("DEBUG")]
    public static void PrintOperation(string message) => UConsole.PrintOperation(message);

    /// <summary> 
    /// Writes a format message with parameters to the debug console indicating that an operation is currently in progress.
    /// </summary>
    [Conditional("DEBUG")]
    public static void PrintOperation(string messageFmt, params object[] parameters) =>
      UConsole.PrintOperation(messageFmt, parameters);

  } // UDebugConsole
} // namespace
