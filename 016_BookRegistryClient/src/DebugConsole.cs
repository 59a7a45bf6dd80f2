/*
 * Console diagnostics that exist only in DEBUG builds. Each method carries [Conditional("DEBUG")],
 * so calls to them, including evaluation of their arguments, are removed from other builds. Error
 * and operation messages are framed by blank lines and rule lines under an ERROR or EXPECTED
 * banner. The format overloads apply string.Format before delegating to the plain versions.
 */
using System;
using System.Diagnostics;

namespace BookRegistry.Client
{
   internal static class DebugConsole
   {
      [Conditional("DEBUG")]
      public static void Print( string message )
      {
         Console.WriteLine( message );
      }

      [Conditional("DEBUG")]
      public static void Print( string messageFmt, params object[] parameters )
      {
         // A mismatched format string throws FormatException, but only in DEBUG builds, where the
         // call exists.
         Print( string.Format( messageFmt, parameters ) );
      }

      [Conditional("DEBUG")]
      public static void PrintError( string message )
      {
         Console.WriteLine();
         Console.WriteLine();
         Console.WriteLine( "========================================" );
         Console.WriteLine( "   E R R O R" );
         Console.WriteLine( "========================================" );
         Console.WriteLine( message );
         Console.WriteLine( "========================================" );
         Console.WriteLine();
      }

      [Conditional("DEBUG")]
      public static void PrintError( string messageFmt, params object[] parameters )
      {
         PrintError( string.Format( messageFmt, parameters ) );
      }

      [Conditional("DEBUG")]
      public static void PrintError( Exception error )
      {
         PrintError( error.ToString() );
      }

      [Conditional("DEBUG")]
      public static void PrintError( string captionLine, Exception error )
      {
         // The caption and the exception text are joined with a newline into one framed block.
         PrintError( captionLine + "\n" + error.ToString() );
      }

      [Conditional("DEBUG")]
      public static void PrintOperation( string message )
      {
         Console.WriteLine();
         Console.WriteLine();
         Console.WriteLine( "========================================" );
         Console.WriteLine( "   E X P E C T E D" );
         Console.WriteLine( "========================================" );
         Console.WriteLine( message );
         Console.WriteLine( "========================================" );
         Console.WriteLine();
      }

      [Conditional("DEBUG")]
      public static void PrintOperation( string messageFmt, params object[] parameters )
      {
         PrintOperation( string.Format( messageFmt, parameters ) );
      }
   }
}
