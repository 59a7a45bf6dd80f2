/*
 * Serves as the program entry point and wraps the run in console setup and exit-code mapping. Main
 * first calls PrepareToStart, which marks the main thread, touches HC and switches the thread to
 * the invariant culture; if that fails, Main prints the exception and returns -1. On Windows it
 * then tries to switch console input and output to UTF-16 and restores the original encodings
 * afterwards or on Ctrl+C. Start calls Program.Run and maps the outcome to an exit code: 0 on
 * success, 1 for HAppFailureException and -1 for any other exception.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using CommonHelpers;
using HC = SqlToCsvExport.HConsole; // static faces of CommonHelpers.HConsole.StdConIO

namespace CommonHelpers {
}

// ReSharper disable once CheckNamespace

namespace SqlToCsvExport {
    internal static class Startup {

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PrepareToStart()
        {
            HProgram.SpecifyMainThread();
            HC.Access();
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int Start(string[] args)
        {
            HProgram.SpecifyMainThread();
            HC.Access();
            int exitCode = -1;
            try
            {
                Program.Run(args);
                exitCode = 0;
            }
            catch(Exception ex)
            {
                // An HAppFailureException prints its message only when HString.EmptyAsNull returns
                // non-null, and any other exception prints the composed chained message.
                exitCode = ex is HAppFailureException ? 1 : -1;
                string message = ex is HAppFailureException
                    ? HString.EmptyAsNull(ex.Message)
                    : HException.ComposeChainedMessage(ex, true);
                if(message != null) HC.PrintError(message);
            }
            return exitCode;
        }

        private static int Main(string[] args)
        {
            try
            {
                PrepareToStart();
            }
            catch(Exception ex)
            {
                // Writes through Console directly because the HC setup is part of the step that
                // failed.
                Console.WriteLine(ex);
                return -1;
            }
            bool useUnicodeConsole = OperatingSystem.IsWindows(); // elsewhere the console stays UTF-8: Encoding.Unicode there would write UTF-16 bytes
            Action restoreEncoding = null;
            if(useUnicodeConsole)
            {
                // The original encodings are captured first so a partial change can be undone. If
                // input cannot be switched, output is put back, which leaves both unchanged and
                // restoreEncoding null.
                Encoding inputEncoding = Console.InputEncoding;
                Encoding outputEncoding = Console.OutputEncoding;
                try
                {
                    Console.OutputEncoding = Encoding.Unicode;
                }
                catch
                {
                    useUnicodeConsole = false;
                }
                if(useUnicodeConsole)
                {
                    try
                    {
                        Console.InputEncoding = Encoding.Unicode;
                    }
                    catch
                    {
                        useUnicodeConsole = false;
                        Console.OutputEncoding = outputEncoding;
                    }
                }
                if(useUnicodeConsole)
                {
                    restoreEncoding = () =>
                    {
                        Console.InputEncoding = inputEncoding;
                        Console.OutputEncoding = outputEncoding;
                    };
                    // On Ctrl+C the handler waits up to 100 ms for HC.SyncRoot so that output in
                    // progress may finish. It does not check the result of that wait, so restoring
                    // and ending the line happen even after a timeout.
                    Console.CancelKeyPress += (sender, cancelEventArgs) =>
                    {
                        Monitor.TryEnter(HC.SyncRoot, 100);
                        restoreEncoding();
                        Console.WriteLine();
                    };
                }
            }
            try
            {
                return Start(args);
            }
            finally
            {
                // Runs on every way out of Start, including exceptions that escape it.
                if(restoreEncoding != null) restoreEncoding();
            }
        }
    }
}
