/*
 * Main prepares the main thread and console, switches the console encodings to UTF-16 on Windows,
 * then Start calls Program.Run and turns the outcome into an exit code. The encodings are put back
 * when Start returns or on Ctrl+C.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

namespace SqlCatPP
{
    internal static class Startup
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PrepareToStart()
        {
            CommonHelpers.HProgram.SpecifyMainThread();
            CommonHelpers.HConsole.Access();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int Start(string[] args)
        {
            int result = -1;
            try
            {
                Program.Run(args);
                result = 0;
            }
            catch (Exception ex)
            {
                // The exit code is 0 on success, 1 for an HAppFailureException and -1 for any
                // other exception; an application failure prints only its own message, and prints
                // nothing when that message is empty.
                result = (ex is CommonHelpers.HAppFailureException) ? 1 : -1;
                string message = (ex is CommonHelpers.HAppFailureException) ? CommonHelpers.HString.EmptyAsNull(ex.Message) : CommonHelpers.HException.ComposeChainedMessage(ex, true);
                if (message != null) CommonHelpers.HConsole.StdConIO.PrintError(message);
            }
            return result;
        }

        private static int Main(string[] args)
        {
            try { PrepareToStart(); }
            catch (Exception exq) { try { Console.WriteLine(exq.ToString()); return -1; } catch { throw; } }
            bool canRestoreEncoding = OperatingSystem.IsWindows(); // elsewhere the console stays UTF-8: Encoding.Unicode there would write UTF-16 bytes
            Action restoreEncoding = null;
            if (canRestoreEncoding)
            {
                Encoding inputEncoding = Console.InputEncoding;
                Encoding outputEncoding = Console.OutputEncoding;
                try { Console.OutputEncoding = Encoding.Unicode; } catch { canRestoreEncoding = false; }
                // If the input encoding cannot be switched, the output encoding is set back so
                // that neither encoding stays changed.
                if (canRestoreEncoding) { try { Console.InputEncoding = Encoding.Unicode; } catch { canRestoreEncoding = false; Console.OutputEncoding = outputEncoding; } }
                if (canRestoreEncoding)
                {
                    restoreEncoding = () => { Console.InputEncoding = inputEncoding; Console.OutputEncoding = outputEncoding; };
                    // Waits up to 100 ms for the console lock before restoring, and restores
                    // whether or not the lock was taken.
                    Console.CancelKeyPress += (sender, cancelEventArgs) => { Monitor.TryEnter(CommonHelpers.HConsole.SyncRoot, 100); restoreEncoding(); Console.WriteLine(); };
                }
            }
            try
            {
                return Start(args);
            }
            finally
            {
                restoreEncoding?.Invoke();
            }
        }
    }
}
