/*
 * Wraps UConsole for plain, error and operation messages, for debug builds only.
 */
using System;
using System.Diagnostics;
using TELRENEX;
using Microsoft.JSInterop;

namespace BookRegistry.Client
{
	internal static class DebugConsole
	{
        /// <summary>
        /// With [Conditional("DEBUG")], calls to these methods, argument evaluation included, are
        /// left out of builds without the DEBUG symbol, so interpolated messages such as the
        /// page-count lines cost nothing there.
        /// </summary>
        [Conditional("DEBUG")] public static void Print(string message) => UConsole.Print(message);
        [Conditional("DEBUG")] public static void Print(string messageFmt, params object[] parameters) => UConsole.Print(messageFmt, parameters);

        [Conditional("DEBUG")] public static void PrintError(string message) => UConsole.PrintError(message);
        [Conditional("DEBUG")] public static void PrintError(string messageFmt, params object[] parameters) => UConsole.PrintError(messageFmt, parameters);
        [Conditional("DEBUG")] public static void PrintError(Exception error) => UConsole.PrintError(error);
        [Conditional("DEBUG")] public static void PrintError(string captionLine, Exception error) => UConsole.PrintError(captionLine, error);

        [Conditional("DEBUG")] public static void PrintOperation(string message) => UConsole.PrintOperation(message);
        [Conditional("DEBUG")] public static void PrintOperation(string messageFmt, params object[] parameters) => UConsole.PrintOperation(messageFmt, parameters);



    }
}
